/*
 * A gate obstacle that activatedBySwitcher opens: open disables its box collider and starts a
 * coroutine that slides state[0] down from its current local y toward -2 with SmoothStep.
 */
using UnityEngine;
using System.Collections;

public class Gate : Obstacle
{
    public GameObject[] state;
    const float eDuration = 1f;
    const float animSpeed = 0.3f;
    float startY;

    public void open() {
        startY = state[0].transform.localPosition.y;
        BoxCollider bc = GetComponent<BoxCollider>();
        if (bc) { bc.enabled = false; }
        StartCoroutine(_openGate());
    }

    IEnumerator _openGate() {
        float t = 0;
        while (t < eDuration) {
            // t rises 0.3 per second, so the slide takes about 3.3 seconds.
            t += Time.deltaTime * animSpeed;

            if (t < eDuration) {
                float smoothT = Mathf.SmoothStep(startY, -2f, t);
                state[0].transform.localPosition = new Vector3(state[0].transform.localPosition.x, smoothT, state[0].transform.localPosition.z);
            }

            yield return null;
        }
    }

    public override void activatedBySwitcher() {
        open();
    }

    void OnDestroy() {
        StopAllCoroutines();
    }
}
