using System;

namespace GALMEZA.Dialog {
    /// <summary>
    /// Moves a dialog on and off screen and calls onFinished when the move ends.
    /// </summary>
    public interface ITransition {
        void MoveIn(Action onFinished);
        void MoveOut(Action onFinished);
    }
}
