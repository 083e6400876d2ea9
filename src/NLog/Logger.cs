namespace NLog
{
    /// <summary>
    /// Named logger. A line is written only when the active NLogProfile lets this logger's name
    /// log and, if the logger has a level, the line is at or above it.
    /// </summary>
    public class Logger
    {
        public Logger(string name, LogLevel logLevel)
        {
            this.name = name;
            this.logLevel = logLevel;
        }

        public string name { get; private set; }
        public LogLevel logLevel { get; set; }

        /// <summary>
        /// Builds "Class.Method()" from the reflected type, as GALMEZA.Log.Logger does.
        /// </summary>
        public static string MethodName(System.Reflection.MethodBase method)
        {
            return GALMEZA.Log.Logger.MethodName(method);
        }

        /// <summary>
        /// Overloads that take args run string.Format, so literal braces must be doubled.
        /// </summary>
        public void Trace(string message, params object[] args)
        {
            log(LogLevel.Trace, string.Format(message, args));
        }

        public void Trace(string message, MsgColor color)
        {
            log(LogLevel.Trace, message, color.ToString());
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

        public void Info(string message, MsgColor color)
        {
            log(LogLevel.Info, message, color.ToString());
        }

        /// <summary>
        /// No formatting is done here, so braces pass through unchanged.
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

        private void log(LogLevel logLvl, string message, string color = "")
        {
            if (logLevel != LogLevel.Unassigned && logLvl < logLevel)
                return;

            //log profile check
            if (NLogProfileManager.Instance.GetActiveProfile().Log(this.name) == false)
                return;

            LoggerFactory.Append(this, logLvl, message, color);
        }
    }
}
