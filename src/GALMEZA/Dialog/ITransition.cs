namespace GALMEZA.Dialog {
    /// <summary>
    /// Marks a component that moves a dialog on and off screen.
    /// </summary>
    public interface ITransition {
    }
}
