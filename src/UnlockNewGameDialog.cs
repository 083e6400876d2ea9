/*
 * Announces a newly unlocked game. DisplayDailogWithNoAnimate plays a sound, lowercases the scene
 * name, loads a matching icon sprite from Resources and shows a display title mapped from the same
 * key. currentSceneName keeps that title for the share text posted through FBManager. A
 * "unlock_newgame_close" dialog event, the back handler or OnFeedFinished raises OnExitDialog and
 * destroys the object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class UnlockNewGameDialog : MonoBehaviour {
  public delegate void OnDailogEvent ();

  public event OnDailogEvent
    OnExitDialog = delegate {};

  [SerializeField]
  private GameObject DailogObj;

  [SerializeField]
  private Text sceneNameText;

  [SerializeField]
  private Image iconScene;

  [SerializeField]
  private Animator animationDialog;

  private string[] _sceneName;
  private string currentSceneName;

  // Use this for initialization
  void Start () {
    EventManager.AddListener<Ev.Animation.DialogEvent> (OnSimpleEvent);
  }

  private void OnDestroy () {
    EventManager.RemoveListener<Ev.Animation.DialogEvent> (OnSimpleEvent);
  }

  private IEnumerator SetAcvtiveButtonOnFinishDailog () {
    yield return new WaitForSeconds (1.0F);
  }

  void OnEnable () {

  }

  void OnDisable () {}

  // Update is called once per frame
  void Update () {}

  /// <summary>
  /// Hides the dialog first, then builds the title and description from currentSceneName, so they
  /// reflect the last DisplayDailogWithNoAnimate call.
  /// </summary>
  public void OnActiveShareButton () {
    UnDisplayDailogWithNoAnimate ();
    string description = "Fun Fun Slotmachine, !!! You 're unlocked " + currentSceneName + "!!!!";

    string title = "Fun Fun Slotmachine, !!! You 're unlocked " + currentSceneName + "!!!!";

    Singleton<FBManager>.Instance.Feed (null, title, description, null);
  }

  public void OnFeedFinished () {
    UnDisplayDailogWithNoAnimate ();
    OnExitDialog ();
    Destroy (this.gameObject);
  }

  private void OnActiveBackButton () {
    UnDisplayDailogWithNoAnimate ();
    OnExitDialog ();
    Destroy (this.gameObject);
  }

  private IEnumerator finishExitMessageBox () {
    yield return new WaitForSeconds (3.0F);
    OnActiveBackButton ();
  }

  public void DisplayDailogWithNoAnimate (string sceneName) {
    Debug.Log ("UnlockNewGameDialog DisplayDailogWithNoAnimate :: " + sceneName);
    GALMEZA.Audio.AudioManager.Instance.PlaySound ("Sound/big_win_2", "SFX", Singleton<OptionData>.Instance._data.sfxVol, false, null, 0f, false);
    // Both lookups compare against lowercase keys, so "Galaxy" and "GALAXY" resolve like "galaxy";
    // a null sceneName throws here.
    LoadIconBySceneName (sceneName.ToLower ());
    // An unknown name gives an empty title, and the icon keeps its previous sprite because
    // LoadIconBySceneName then skips the load.
    sceneNameText.text = currentSceneName = ConvertSceneName (sceneName.ToLower ());
  }

  public void UnDisplayDailogWithNoAnimate () {
  }

  /// <summary>
  /// Writes fixed indices 0 to 7, so config.AMOUNT_WORLD must be at least 8 when the array is first
  /// created; an existing array is reused and overwritten.
  /// </summary>
  void InitSceneName () {
    if (_sceneName == null) {
      _sceneName = new string[config.AMOUNT_WORLD];
    }
    _sceneName[0] = "galaxy";
    _sceneName[1] = "burnout";
    _sceneName[2] = "africa";
    _sceneName[3] = "wizard";
    _sceneName[4] = "blit";
    _sceneName[5] = "western";
    _sceneName[6] = "ninja";
    _sceneName[7] = "zombie";
  }

  private void OnSimpleEvent (Ev.Animation.DialogEvent ev) {
    if (ev.message == "unlock_newgame_close") {
      OnActiveBackButton ();
    }
  }

  private void OnSetAnimationTrigger (string name) {
    if (System.String.IsNullOrEmpty (name)) {
      return;
    }
    animationDialog.SetTrigger (name);
  }

  /// <summary>
  /// Maps each of the eight lowercase keys to a sprite path under Resources. If the asset is
  /// missing or is not a Sprite, Resources.Load with "as Sprite" yields null, and that null is
  /// assigned to the image.
  /// </summary>
  void LoadIconBySceneName (string tName) {
    string tIconResourcePath = string.Empty;
    if (tName == "galaxy") {
      tIconResourcePath = "Icon/Icon_Space-War";
    } else if (tName == "burnout") {
      tIconResourcePath = "Icon/Icon_Crazy-Drive";
    } else if (tName == "africa") {
      tIconResourcePath = "Icon/Icon_Safari";
    } else if (tName == "wizard") {
      tIconResourcePath = "Icon/Icon_Mystique";
    } else if (tName == "western") {
      tIconResourcePath = "Icon/Icon_Western-Wild";
    } else if (tName == "blit") {
      tIconResourcePath = "Icon/Icon_Mafia";
    } else if (tName == "zombie") {
      tIconResourcePath = "Icon/Icon_Undead!";
    } else if (tName == "ninja") {
      tIconResourcePath = "Icon/Icon_ninja-night";
    }

    if (!string.IsNullOrEmpty (tIconResourcePath)) {
      iconScene.sprite = Resources.Load (tIconResourcePath, typeof (Sprite)) as Sprite;
    }
  }

  /// <summary>
  /// Uses the same keys as LoadIconBySceneName and maps them to the title shown in sceneNameText
  /// and reused in the share text; any other input returns an empty string.
  /// </summary>
  private string ConvertSceneName (string tName) {
    string tNewSceneName = string.Empty;

    if (tName == "galaxy") {
      tNewSceneName = "SPACE WARS";
    } else if (tName == "burnout") {
      tNewSceneName = "CRAZYDRIVE";
    } else if (tName == "africa") {
      tNewSceneName = "SAFARI";
    } else if (tName == "wizard") {
      tNewSceneName = "MYSTIQUE";
    } else if (tName == "western") {
      tNewSceneName = "WESTERN WILD";
    } else if (tName == "blit") {
      tNewSceneName = "BLIT";
    } else if (tName == "zombie") {
      tNewSceneName = "UNDEAD";
    } else if (tName == "ninja") {
      tNewSceneName = "NINJA NIGHT";
    }
    return tNewSceneName;
  }

}
