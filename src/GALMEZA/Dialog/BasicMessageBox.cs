/*
 * Show builds the whole box at once from a BasicMessageBoxInfo and keeps that info and the
 * callback on the new component, so that OnClicked_Button can later map a button index back to its
 * result.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GALMEZA.Dialog {
    /// <summary>
    /// A message box object named "BasicMessageBox" with Text children Header, Body and Button0,
    /// Button1, ... OnClicked_Button(index) closes it and hands that button's result to the callback.
    /// </summary>
    public class BasicMessageBox : MonoBehaviour {
        private BasicMessageBoxInfo _info;
        private Action<DialogResult> _callback;

        public static void Show(BasicMessageBoxInfo info, Action<DialogResult> callback = null) {
            BasicMessageBox box = new GameObject("BasicMessageBox").AddComponent<BasicMessageBox>();
            box._info = info;
            box._callback = callback;

            AddText(box.transform, "Header", info.headerText);
            AddText(box.transform, "Body", info.bodyText);
            // Adds one Text child per entry of info.btns, so the child ButtonN matches
            // info.btns[N], the entry that OnClicked_Button reads.
            for (int i = 0; i < info.btns.Length; i++) {
                AddText(box.transform, "Button" + i, info.btns[i].text);
            }
            Debug.Log("BasicMessageBox: " + info.headerText + " " + info.bodyText);
        }

        private static void AddText(Transform parent, string name, string text) {
            GameObject g = new GameObject(name);
            g.transform.SetParent(parent, false);
            g.AddComponent<Text>().text = text;
        }

        public void OnClicked_Button(int index) {
            // Destroy takes effect only at the end of the frame, so _info and _callback can still
            // be read below.
            Destroy(gameObject);
            if (_callback != null) {
                _callback(_info.btns[index].result);
            }
        }
    }
}
