/*
 * Value record pairing a game ID with a URL and a reward amount, set through its constructor.
 */
using UnityEngine;

public struct MoreGameData {
  public Constants.eGalnoDexGames ID;
  public string URL;
  public int reward;

  public MoreGameData(Constants.eGalnoDexGames id, string url, int rew){
    ID = id;
    URL = url;
    reward = rew;
  }
}
