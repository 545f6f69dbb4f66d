using UnityEngine;
using UnityEngine.UI;

public class TopInfoPanel : MonoBehaviour{

  public Text coinLbl;
  private int lastCoin = -1;

	// Use this for initialization
	void Start ()
  {
    coinLbl.text = "" + User.Instance.Coin;
    lastCoin = User.Instance.Coin;
	}
	
	// Update is called once per frame
	void Update ()
  {
    // Rewrites the label only when the coin count changes. The shown value is clamped to
    // 0..9999999, while lastCoin keeps the raw value.
    if (lastCoin != User.Instance.Coin)
    {
      coinLbl.text = "" + Mathf.Clamp(User.Instance.Coin, 0, 9999999);
      lastCoin = User.Instance.Coin;
    }
	}
}
