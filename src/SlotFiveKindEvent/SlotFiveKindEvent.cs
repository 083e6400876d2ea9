/*
 * OnShowDialog carries a line count fixed at construction. OnCompleteShowDialog signals that the
 * dialog is done and carries no data.
 */
namespace SlotFiveKindEvent
{
    public class OnShowDialog : GameEvent
    {
        public OnShowDialog(int maxLine)
        {
            this.maxline = maxLine;

        }
        public int maxline { get; private set; }
    }

    public class OnCompleteShowDialog : GameEvent
    {
        public OnCompleteShowDialog()
        {

        }
    }
}
