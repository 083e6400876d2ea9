namespace NLog
{
    /// <summary>
    /// Ordered from least to most severe, so levels compare with &lt; and &gt;. Unassigned sits
    /// below Trace and means the logger sets no level of its own.
    /// </summary>
    public enum LogLevel
    {
        Unassigned,
        Trace,
        Debug,
        Info,
        Warn,
        Error,
        Fatal
    }
}
