/*
 * Provides a named Logger whose level methods build a message and pass it through the active
 * profile of LogProfileManager, then raise OnLog with a LogInfomation for subscribers to output.
 * Filtering in log goes by the logger's name only; the level is just carried along in
 * LogInfomation. MsgColor is a fixed set of color names that travel in the info's hashtable under
 * the key "color". Assert throws NLogAssertException instead of logging.
 */
using System;
using System.Collections;

namespace GALMEZA.Log
{
    /// <summary>
    /// use this class we can log with color in text file append or unity console
    /// this class will express replace of Unity Debug.Log 
    /// </summary>
    public class MsgColor
    {
        /// <summary>
        /// The private constructor limits colors to the static instances below; ToString yields the
        /// name that log stores.
        /// </summary>
        private MsgColor(string color) { _color = color; }

        public static readonly MsgColor red = new MsgColor("red");
        public static readonly MsgColor white = new MsgColor("white");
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
    /// <summary>
    /// Reference NLog ->but this is much more simple:
    /// </summary>
    public class Logger
    {
        public delegate void LogDelegate(LogInfomation logInfo);

        /// <summary>
        /// Only subscribers output anything; with no handler attached a message that passes the
        /// profile check is dropped.
        /// </summary>
        public event LogDelegate OnLog;
        public Logger(string name)
        {
            this.name = name;
        }





        /// <summary>
        /// Uses ReflectedType, the type the MethodBase was obtained through; a method Start reached
        /// through Test_Log gives "Test_Log.Start()".
        /// </summary>
        public static string MethodName(System.Reflection.MethodBase method)
        {
            string className = method.ReflectedType.Name;
            return className + "." + method.Name + "()";
        }

        public LogLevel logLevel { get; set; }
        public string name { get; private set; }

        /// <summary>
        /// message is a composite format string, so a placeholder index beyond args throws
        /// FormatException before the profile is consulted.
        /// </summary>
        public void Trace(string message, params object[] args)
        {
            log(LogLevel.Trace, string.Format(message, args));
        }

        /// <summary>
        /// This color overload skips string.Format, so braces in message stay literal.
        /// </summary>
        public void Trace(string message, MsgColor color)
        {
            log(LogLevel.Trace, message, color.ToString());
        }

        public void Trace(string message, MsgColor color, params object[] args)
        {
            log(LogLevel.Trace, string.Format(message, args), color.ToString());
        }

        public void Debug(string message, params object[] args)
        {
            log(LogLevel.Debug, string.Format(message, args));
        }

        public void Debug(string message, MsgColor color)
        {
            log(LogLevel.Debug, message, color.ToString());
        }

        public void Debug(string message, MsgColor color, params object[] args)
        {
            log(LogLevel.Debug, string.Format(message, args), color.ToString());
        }

        public void Info(string message, params object[] args)
        {
            log(LogLevel.Info, string.Format(message, args));
        }


        public void Warn(string message, params object[] args)
        {
            log(LogLevel.Warn, string.Format(message, args));
        }

        public void Error(string message, params object[] args)
        {
            log(LogLevel.Error, string.Format(message, args));
        }

        public void Fatal(string message, params object[] args)
        {
            log(LogLevel.Fatal, string.Format(message, args));
        }

        /// <summary>
        /// A call with a single string argument binds to these plain overloads rather than the
        /// params ones, so such messages are never formatted.
        /// </summary>
        public void Trace(string message)
        {
            log(LogLevel.Trace, message);
        }

        public void Debug(string message)
        {
            log(LogLevel.Debug, message);
        }

        public void Info(string message)
        {
            log(LogLevel.Info, message);
        }


        public void Warn(string message)
        {
            log(LogLevel.Warn, message);
        }

        public void Error(string message)
        {
            log(LogLevel.Error, message);
        }

        public void Fatal(string message)
        {
            log(LogLevel.Fatal, message);
        }


        /// <summary>
        /// Independent of the profile and OnLog: a false condition always throws, whether or not
        /// this logger would output.
        /// </summary>
        public void Assert(bool condition, string message)
        {
            if (condition == false)
            {
                throw new NLogAssertException(message);
            }
        }

        /// <summary>
        /// Each call reads LogProfileManager.Instance.activeProfile; before the JSON is loaded that
        /// getter returns a new default profile and may add a DebugLogAppender component.
        /// </summary>
        private void log(LogLevel logLvl, string message, string color = "")
        {
            //log profile check            
            if (LogProfileManager.Instance.activeProfile.WillLog(this.name) == false)
                return;

            //组建logInfo数据
            Hashtable hash = new Hashtable();
            // Only a non-empty color is stored, so a missing "color" key means no color was given.
            if (StringExtensions.IsNOTNullOrEmpty(color))
            { hash.Add("color", color); }

            LogInfomation logInfo = new LogInfomation(this, logLvl, message, hash);
            //输出
            if (OnLog != null) { OnLog(logInfo); }
        }
    }

    /// <summary>
    /// NLog assert function throws a NLog AssertException when the assertion fails.
    /// This is provided so you can use a NLog assertion in a unit test case and verify
    /// that it fails when it should.
    /// </summary>
    public class NLogAssertException : System.Exception
    {
        public NLogAssertException(string message)
            : base(message)
        { }
    }
}
