using UnityEngine;

/// <summary>
/// Empty component; it has no behaviour of its own.
/// </summary>
public class LoadGameBalance : MonoBehaviour {
  public LoadGameBalance () {}
  // Use this for initialization
  void Start () {}
}
