namespace NLog
{
    /// <summary>
    /// Makes loggers and hands their lines to the registered appenders. Lines with a colour go to
    /// the colour appenders, the others to the plain ones; with none registered a line is dropped.
    /// </summary>
    public static class LoggerFactory
    {
        public delegate void LogAppender(Logger logger, LogLevel logLevel, string message);
        public delegate void LogColorAppender(Logger logger, LogLevel logLevel, string message, string color);

        static LogAppender _appenders;
        static LogColorAppender _colorAppenders;

        public static Logger GetLogger(string name, LogLevel logLevel = LogLevel.Unassigned)
        {
            return new Logger(name, logLevel);
        }

        public static void AddAppender(LogAppender appender)
        {
            _appenders += appender;
        }

        public static void AddAppender(LogColorAppender appender)
        {
            _colorAppenders += appender;
        }

        public static void RemoveAppender(LogAppender appender)
        {
            _appenders -= appender;
        }

        public static void RemoveAppender(LogColorAppender appender)
        {
            _colorAppenders -= appender;
        }

        internal static void Append(Logger logger, LogLevel logLevel, string message, string color)
        {
            if (string.IsNullOrEmpty(color))
            {
                if (_appenders != null) _appenders(logger, logLevel, message);
            }
            else if (_colorAppenders != null)
            {
                _colorAppenders(logger, logLevel, message, color);
            }
        }
    }
}
