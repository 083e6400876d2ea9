namespace NLog
{
    /// <summary>
    /// Gives "[Level][LoggerName] message"; the colour form wraps it in a Unity rich-text colour tag.
    /// </summary>
    public class DefaultLogMessageFormatter
    {
        public string FormatMessage(Logger logger, LogLevel logLevel, string message)
        {
            return string.Format("[{0}][{1}] {2}", logLevel, logger.name, message);
        }

        public string FormatMessage(Logger logger, LogLevel logLevel, string message, string color)
        {
            return string.Format("<color={0}>{1}</color>", color, FormatMessage(logger, logLevel, message));
        }
    }
}
