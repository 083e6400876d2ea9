namespace GALMEZA.Log {
    /// <summary>
    /// Ordered from least to most severe; Unassigned means no level was given.
    /// </summary>
    public enum LogLevel {
        Unassigned,
        Trace,
        Debug,
        Info,
        Warn,
        Error,
        Fatal
    }
}
