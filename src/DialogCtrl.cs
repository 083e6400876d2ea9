/*
 * Keeps one persistent DialogCtrl and at most one open dialog, built from an OK prefab or a YES/NO
 * prefab. Each push first destroys any open dialog, then fills in the texts and wires each button
 * to SendMessage a method name to a given object, so handlers can be private methods. Buttons do
 * not close the dialog themselves; the handler must call PopScreenBlocker, which destroys the
 * tracked dialog or logs a warning if none is open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DialogCtrl : MonoBehaviour
{
        /// <summary>
        /// Set by the first Awake; later copies remove themselves.
        /// </summary>
        public static DialogCtrl instance { get; private set; }

        [SerializeField]
        private GameObject prefebDialogYESNO;

        [SerializeField]
        private GameObject prefebDialogOK;

        /// <summary>
        /// The one open dialog; null when none is open.
        /// </summary>
        private GameObject _dialog;

        void Awake()
        {
                // Destroy(this) removes only the extra component and leaves its GameObject in
                // place, so callers keep using the first instance.
                if (instance != null)
                {
                        Destroy(this);
                        return;
                }
                instance = this;
                // Keeps the dialog host alive across scene loads, such as the PreScene load in
                // OnClickOKLogOutFB.
                DontDestroyOnLoad(gameObject);
        }


        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }


        /// <summary>
        /// Any open dialog is replaced. The OK button sends message to targetObj.
        /// </summary>
        public void PushDialogOK(string body, string btnStr, GameObject targetObj, string message)
        {
                // If opend dialog is shown :: pop first.
                if (_dialog)
                {
                        PopScreenBlocker(string.Empty);
                }

                _dialog = GameObject.Instantiate(prefebDialogOK);
                _dialog.SetActive(true);

                // The prefab needs children named TextMesh0 and btn_ok, and btn_ok needs its own
                // TextMesh0. Otherwise Transform.Find returns null and the GetComponent call
                // fails.
                Text tmBody = _dialog.transform.Find("TextMesh0").GetComponent<Text>();
                tmBody.text = body;

                Transform trBtn = _dialog.transform.Find("btn_ok");
                Text tmBtn = trBtn.Find("TextMesh0").GetComponent<Text>();
                tmBtn.text = btnStr;
                // Captures targetObj and message; SendMessage looks the method up by name at click
                // time.
                trBtn.GetComponent<Button>().onClick.AddListener(() => targetObj.SendMessage(message));
        }

        /// <summary>
        /// Same flow as PushDialogOK, with a header and two buttons that each send their own
        /// message to their own target. Children named TextMeshHead, TextMeshBody, btn_yes and
        /// btn_no must exist.
        /// </summary>
        public void PushDialogYESNO(string head, string body, string btnStr_yes, GameObject targetObj_yes, string message_yes, string btnStr_no, GameObject targetObj_no, string message_no)
        {

                // If opend dialog is shown :: pop first.
                if (_dialog)
                {
                        PopScreenBlocker(string.Empty);
                }

                _dialog = GameObject.Instantiate(prefebDialogYESNO);
                _dialog.SetActive(true);

                Text tmHead = _dialog.transform.Find("TextMeshHead").GetComponent<Text>();
                tmHead.text = head;

                Text tmBody = _dialog.transform.Find("TextMeshBody").GetComponent<Text>();
                tmBody.text = body;

                Transform trBtnYes = _dialog.transform.Find("btn_yes");
                Text tmBtnYes = trBtnYes.Find("TextMeshYes").GetComponent<Text>();
                tmBtnYes.text = btnStr_yes;
                trBtnYes.GetComponent<Button>().onClick.AddListener(() => targetObj_yes.SendMessage(message_yes));


                Transform trBtnNo = _dialog.transform.Find("btn_no");
                Text tmBtnNO = trBtnNo.Find("TextMeshNo").GetComponent<Text>();
                tmBtnNO.text = btnStr_no;
                trBtnNo.GetComponent<Button>().onClick.AddListener(() => targetObj_no.SendMessage(message_no));


        }


        public void PopScreenBlocker(string debugMsg = "")
        {
                if (_dialog)
                {
                        Destroy(_dialog);
                        _dialog = null;
                }
                else
                {
                        Debug.LogWarning("try popScreenBlocker but no _blocker instance found, " + debugMsg);
                }
        }

}
