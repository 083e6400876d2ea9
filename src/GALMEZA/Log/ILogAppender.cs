namespace GALMEZA.Log {
    /// <summary>
    /// Marks a component that writes log entries; it registers its handler with LoggerFactory.
    /// </summary>
    public interface ILogAppender {
    }
}
