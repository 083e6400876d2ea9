namespace GALMEZA.Dialog {
    /// <summary>
    /// The answer a dialog button gives; callers may compare its name text, e.g. "Yes".
    /// </summary>
    public enum DialogResult {
        OK,
        Yes,
        No
    }
}
