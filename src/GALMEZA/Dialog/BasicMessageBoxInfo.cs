namespace GALMEZA.Dialog {
    /// <summary>
    /// Header, body and buttons of a message box, buttons in display order.
    /// </summary>
    public class BasicMessageBoxInfo {
        public readonly string headerText;
        public readonly string bodyText;
        public readonly ButtonEntryInfo[] btns;

        public BasicMessageBoxInfo(string headerText, string bodyText, params ButtonEntryInfo[] btns) {
            this.headerText = headerText;
            this.bodyText = bodyText;
            this.btns = btns;
        }
    }
}
