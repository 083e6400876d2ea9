namespace GALMEZA.Log {
    /// <summary>
    /// Shortcut for quick lines through one shared logger named "Log".
    /// </summary>
    public static class Log {
        static readonly Logger _logger = LoggerFactory.GetLogger("Log");

        public static void Trace(string message) {
            _logger.Trace(message);
        }
    }
}
