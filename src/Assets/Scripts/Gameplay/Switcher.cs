/*
 * Links a pressable switch to the road objects that react to it. RoadPattern fills connectedObject
 * after spawning. pushed disables the collider, swaps the two state visuals and plays the switch
 * and open sounds, while activateSwitcher forwards activatedBySwitcher to each connected object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Switcher : RoadObject
{
    public List<RoadObject> connectedObject;
    public GameObject[] state;
    [HideInInspector]
    public List<RoadObjectElement> linkedObjects = new List<RoadObjectElement>();

    protected override void awaken()
    {
        // Created here rather than taken from the inspector, so the list starts empty on each
        // Awake until RoadPattern fills it.
        connectedObject = new List<RoadObject>();
    }

    public void activateSwitcher()
    {
        for (int i = 0; i < connectedObject.Count; i++)
        {
            connectedObject[i].activatedBySwitcher();
        }
    }

    public void pushed()
    {
        BoxCollider bc = GetComponent<BoxCollider>();
        if (bc)
        {
            bc.enabled = false;
        }
        // state needs at least two entries: 0 is the idle look and 1 the pushed look.
        state[0].SetActive(false);
        state[1].SetActive(true);

        SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.fx_SwitchOn, 1);
        StartCoroutine(playOpenSFX());
    }

    IEnumerator playOpenSFX()
    {
        bool foundGate = false;
        bool foundSpikeTrap = false;

        // Any connected object that isn't a gate counts as a spike trap, and the scan stops once
        // both kinds are found.
        for (int i = 0; i < connectedObject.Count; i++)
        {
            if (foundGate && foundSpikeTrap)
            {
                break;
            }
            if (connectedObject[i].isGate())
            {
                foundGate = true;
            }
            else
            {
                foundSpikeTrap = true;
            }
        }

        // The door sound plays at 0.2 s; the spike sound follows at 0.3 s when both kinds are
        // present, or plays at 0.2 s on its own.
        yield return new WaitForSeconds(0.2f);
        if (foundGate)
        {
            SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.fx_DoorOpen, 1);
        }
        if (foundGate && foundSpikeTrap)
        {
            yield return new WaitForSeconds(0.1f);
        }
        if (foundSpikeTrap)
        {
            SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.fx_SpikeTrap, 1);
        }
    }
}
