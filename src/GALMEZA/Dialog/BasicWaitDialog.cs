using UnityEngine;
using UnityEngine.UI;

namespace GALMEZA.Dialog {
    /// <summary>
    /// At most one wait dialog, an object named "BasicWaitDialog" with a Text child. Showing again
    /// only changes its message; CloseActiveDialog removes it.
    /// </summary>
    public class BasicWaitDialog : MonoBehaviour {
        private static BasicWaitDialog _activeDialog;
        private Text _text;

        public static void Show() {
            Show("Please Wait ...");
        }

        public static void Show(string message) {
            if (_activeDialog == null) {
                _activeDialog = new GameObject("BasicWaitDialog").AddComponent<BasicWaitDialog>();
                GameObject g = new GameObject("Message");
                g.transform.SetParent(_activeDialog.transform, false);
                _activeDialog._text = g.AddComponent<Text>();
            }
            _activeDialog._text.text = message;
        }

        public static void CloseActiveDialog() {
            if (_activeDialog != null) {
                Destroy(_activeDialog.gameObject);
                _activeDialog = null;
            }
        }
    }
}
