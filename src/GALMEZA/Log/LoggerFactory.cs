namespace GALMEZA.Log {
    /// <summary>
    /// Makes loggers whose OnLog hands each entry to every registered appender; with none
    /// registered an entry is dropped.
    /// </summary>
    public static class LoggerFactory {
        static Logger.LogDelegate _appenders;

        public static Logger GetLogger(string name, LogLevel logLevel = LogLevel.Unassigned) {
            Logger logger = new Logger(name);
            logger.logLevel = logLevel;
            logger.OnLog += Append;
            return logger;
        }

        public static void AddAppender(Logger.LogDelegate appender) {
            _appenders += appender;
        }

        public static void RemoveAppender(Logger.LogDelegate appender) {
            _appenders -= appender;
        }

        static void Append(LogInfomation logInfo) {
            if (_appenders != null) {
                _appenders(logInfo);
            }
        }
    }
}
