namespace NLog
{
    /// <summary>
    /// Fixed colour names for coloured log lines; ToString gives the name handed to the appenders.
    /// </summary>
    public class MsgColor
    {
        private MsgColor(string color) { _color = color; }

        public static readonly MsgColor red = new MsgColor("red");
        public static readonly MsgColor blue = new MsgColor("blue");
        public static readonly MsgColor yellow = new MsgColor("yellow");
        public static readonly MsgColor green = new MsgColor("green");
        public static readonly MsgColor magenta = new MsgColor("magenta");
        public static readonly MsgColor cyan = new MsgColor("cyan");
        public static readonly MsgColor lightblue = new MsgColor("lightblue");
        private string _color = string.Empty;

        public override string ToString()
        {
            return _color;
        }
    }
}
