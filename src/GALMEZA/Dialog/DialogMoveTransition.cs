/*
 * Plays a dialog panel's show and hide animations with DOTween and reports when each one ends.
 * MoveIn and MoveOut first complete and kill any tween still running on the panel. They then store
 * the caller's callback and start the tween chosen in the Inspector: a slide between an off-screen
 * point and the centre, a scale between zero and one, or an instant activate or deactivate. When a
 * tween ends, its OnComplete runs the stored callback. The instant modes run the callback before
 * the call returns.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace GALMEZA.Dialog {
    /// <summary>
    /// Dialog의 애니메이션 처리를 하는 컴포넌트.
    /// </summary>
    public class DialogMoveTransition : MonoBehaviour, ITransition {
        [SerializeField]
        private RectTransform rootTransitionTarget;

        /// <summary>
        /// Passed to DOTween's SetUpdate; when true, tweens run regardless of Time.timeScale, so a
        /// dialog still animates while the game is paused.
        /// </summary>
        [SerializeField]
        private bool useIndependentTimeScale;


        /// <summary>
        /// UNASSIGNED matches no branch in MoveIn, so nothing moves and the callback is never run.
        /// </summary>
        [SerializeField, Header("MoveIn")]
        private MoveInType moveInType;

        public Ease moveInEaseType;
        public TimeSetting moveInSetting;

        [SerializeField, Header("MoveOut")]
        private MoveOutType moveOutType;

        public Ease moveOutEaseType;
        public TimeSetting moveOutSetting;


        private Action _onFinishedMoveIn;
        private Action _onFinishedMoveOut;

        /// <summary>
        /// Gives the longer of the two phases, each counted as duration plus delay: in 0.3 + 0.1 =
        /// 0.4 and out 0.5 + 0 = 0.5 give 0.5.
        /// </summary>
        public float TotalDuration() {
            return moveInSetting.totalDuration() >= moveOutSetting.totalDuration()
                ? moveInSetting.totalDuration()
                : moveOutSetting.totalDuration();
        }
        public void MoveIn(Action onFinished) {
            ///Kill tweens
            // Running tweens are completed before being killed, so they jump to their end value
            // and fire their OnComplete before the new tween starts.
            rootTransitionTarget.DOKill(true);
            // Stored only after DOKill, so a tween that DOKill force-completes still calls the
            // previous callback. A later MoveIn replaces this one.
            _onFinishedMoveIn = onFinished;

            if (moveInType == MoveInType.FromScreenBottomCenter) {
                // Starts half the panel's height below the bottom edge, centred horizontally: on a
                // 1080-wide screen a 400-high panel starts at (540, -200, 0).
                rootTransitionTarget.position = ReferancePosition.BottomCenter(rootTransitionTarget);
                // The slide ends at local position zero, which is the parent's pivot, not the
                // screen point used as the start.
                MoveInToCenter();
            }
            else if (moveInType == MoveInType.FromScreenUpperCenter) {
                rootTransitionTarget.position = ReferancePosition.UpperCenter(rootTransitionTarget);
                MoveInToCenter();
            }
            else if (moveInType == MoveInType.ScaleIn) {
                // Grows from nothing to full size after the configured delay.
                rootTransitionTarget.localScale = Vector3.zero;
                rootTransitionTarget.DOScale(1, moveInSetting.duration)
                    .SetDelay(moveInSetting.delayed)
                    .SetUpdate(useIndependentTimeScale)
                    .OnComplete(OnMoveInFinished);
            }
            else if (moveInType == MoveInType.Active) {
                // Has no tween, so the callback runs before MoveIn returns.
                rootTransitionTarget.gameObject.SetActive(true);
                OnMoveInFinished();
            }

        }
        /// <summary>
        /// Works like MoveIn, but slides in world space from where the panel is now to the
        /// off-screen point instead of starting from it.
        /// </summary>
        public void MoveOut(Action onFinished) {
            rootTransitionTarget.DOKill(true);
            _onFinishedMoveOut = onFinished;

            if (moveOutType == MoveOutType.ToScreenBottomCenter) {
                MoveOutToPosition(ReferancePosition.BottomCenter(rootTransitionTarget));
            }
            else if (moveOutType == MoveOutType.ToScreenUpperCenter) {
                MoveOutToPosition(ReferancePosition.UpperCenter(rootTransitionTarget));
            }
            else if (moveOutType == MoveOutType.ScaleIn) {
                // Despite its name, this mode shrinks the panel to zero scale.
                rootTransitionTarget.DOScale(0f, moveOutSetting.duration)
                    .SetDelay(moveOutSetting.delayed)
                    .SetUpdate(useIndependentTimeScale)
                    .OnComplete(OnMoveOutFinished);
            }
            else if (moveOutType == MoveOutType.DeActive) {
                // Hides at once and runs the callback before MoveOut returns.
                rootTransitionTarget.gameObject.SetActive(false);
                OnMoveOutFinished();
            }


        }

        private void OnMoveInFinished() {
            // Callers may pass null, as the test buttons do.
            if (_onFinishedMoveIn != null) {
                _onFinishedMoveIn();
            }
        }
        private void OnMoveOutFinished() {
            if (_onFinishedMoveOut != null) {
                _onFinishedMoveOut();
            }
        }
        private void MoveInToCenter() {
            rootTransitionTarget.DOLocalMove(Vector3.zero, moveInSetting.duration, false)
                .SetDelay(moveInSetting.delayed)
                .SetUpdate(useIndependentTimeScale)
                .OnComplete(OnMoveInFinished);
        }
        private void MoveOutToPosition(Vector3 pos) {
            rootTransitionTarget.DOMove(pos, moveOutSetting.duration, false)
                .SetDelay(moveOutSetting.delayed)
                .SetUpdate(useIndependentTimeScale)
                .OnComplete(OnMoveOutFinished);
        }

        public enum MoveInType {
            UNASSIGNED,
            Active,
            ScaleIn,
            FromScreenUpperCenter,
            FromScreenBottomCenter
        }
        public enum MoveOutType {
            UNASSIGNED,
            DeActive,
            ScaleIn,
            ToScreenUpperCenter,
            ToScreenBottomCenter
        }

        /// <summary>
        /// Builds positions in screen pixels just beyond a screen edge, using the panel's sizeDelta
        /// so that the panel starts or ends fully out of view.
        /// </summary>
        private static class ReferancePosition {
            public static Vector3 BottomCenter(RectTransform rootTransitionTarget) {
                return new Vector3(Screen.width / 2, -rootTransitionTarget.sizeDelta.y * 0.5f, 0f);
            }
            public static Vector3 UpperCenter(RectTransform rootTransitionTarget) {
                // Half the panel's height above the screen's top edge.
                return new Vector3(Screen.width / 2, Screen.height + rootTransitionTarget.sizeDelta.y * 0.5f, 0f);
            }
            public static Vector3 LeftCenter(RectTransform rootTransitionTarget) {
                return new Vector3(-rootTransitionTarget.sizeDelta.x / 2, Screen.height / 2, 0f);
            }
            public static Vector3 RightCenter(RectTransform rootTransitionTarget) {
                return new Vector3(rootTransitionTarget.sizeDelta.x / 2, Screen.height / 2, 0f);
            }
        }
    }
}
