/*
 * Shows the connection-error dialog. DisplayDailogWithNoAnimate moves the panel to x = 0, y = 0
 * and keeps its z. The retry handler raises OnExitDialog, moves the panel to x = 8000 and destroys
 * the object 0.5 seconds later.
 */
using UnityEngine;
using System.Collections;

public class UnableToConnectDialog : MonoBehaviour {
  public delegate void OnDailogEvent ();

  [SerializeField]
  private GameObject
    DailogObj;

  public event OnDailogEvent
    OnExitDialog = delegate {};

  // Use this for initialization
  void Start () {}

  private void OnActiveRetryButton () {
    OnExitDialog ();
    StartCoroutine (finishExitMessageBox ());
  }

  private IEnumerator finishExitMessageBox () {
    DailogObj.transform.position = new Vector3 (8000f, 0, -60);
    yield return new WaitForSeconds (0.5F);
    Destroy (this.gameObject);
  }

  public void DisplayDailogWithNoAnimate () {
    DailogObj.transform.position = new Vector3 (0, 0, DailogObj.transform.position.z);
  }

}
