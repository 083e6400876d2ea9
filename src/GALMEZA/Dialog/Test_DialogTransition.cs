/*
 * Button handlers that play the linked dialog's move-in and move-out animations with no completion
 * callback, for trying them in a scene.
 */
using UnityEngine;

namespace GALMEZA.Dialog {
    public class Test_DialogTransition : MonoBehaviour {
        [SerializeField]
        private DialogMoveTransition _dialogTransition;

        public void OnClicked_MoveIn() {
            _dialogTransition.MoveIn(null);
        }
        public void OnClicked_MoveOut() {
            _dialogTransition.MoveOut(null);
        }
    }
}
