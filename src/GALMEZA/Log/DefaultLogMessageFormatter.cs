/*
 * Formats GALMEZA.Log lines, with the level printed by its enum name, e.g. "[Warn][Net] retry".
 */
namespace GALMEZA.Log {
    /// <summary>
    /// Gives "[Level][LoggerName] message".
    /// </summary>
    public class DefaultLogMessageFormatter {
        public string FormatMessage(Logger logger, LogLevel logLevel, string message) {
            return string.Format("[{0}][{1}] {2}", logLevel, logger.name, message);
        }
    }
}
