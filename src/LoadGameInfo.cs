using UnityEngine;

/// <summary>
/// Empty component; it has no behaviour of its own.
/// </summary>
public class LoadGameInfo : MonoBehaviour {
  public LoadGameInfo () {}
  // Use this for initialization
  void Start () {}

  // Update is called once per frame
  void Update () {}

}
