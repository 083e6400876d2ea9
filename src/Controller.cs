/*
 * Loads the debug_json_syncgameplay text resource into a JSONObject once at Start, then prints it
 * indented to the debug log roughly every five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NLog;

public class Controller : MonoBehaviour {
  #region NLOG //----------------------------------------
  static readonly NLog.Logger _log = LoggerFactory.GetLogger(typeof(Controller).Name, LogLevel.Unassigned);
  #endregion
  JSONObject j;

  void Start () {
    j = new JSONObject(Resources.Load<TextAsset>("debug_json_syncgameplay").text, -2, false, false);


    this.StartCoroutine(this.log());
  }

  IEnumerator log()
  {
      yield return new WaitForSeconds(5f);

      _log.Debug(j.Print(true), MsgColor.blue);

      // Repeats by starting a fresh coroutine after each print instead of looping, so exactly one
      // chain stays active until the component stops.
      this.StartCoroutine(this.log());
  }
}
