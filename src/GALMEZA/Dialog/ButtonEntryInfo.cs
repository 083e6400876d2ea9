namespace GALMEZA.Dialog {
    /// <summary>
    /// One message-box button: its label and the result it reports.
    /// </summary>
    public class ButtonEntryInfo {
        public readonly string text;
        public readonly DialogResult result;

        public ButtonEntryInfo(string text, DialogResult result) {
            this.text = text;
            this.result = result;
        }
    }
}
