/*
 * Routes messages from LoggerFactory to the Unity console. While enabled, the component registers
 * a plain callback and a colored callback with LoggerFactory. Both format through one
 * DefaultLogMessageFormatter and then share Message, which picks the console method from the log
 * level and the build type.
 */
using UnityEngine;

namespace NLog.Unity
{
    /// <summary>
    /// Targer for NLog that send to Unity.Debug
    /// </summary>
    public class DebugLogAppender : MonoBehaviour
    {
        static DebugLogAppender() { }

        /// <summary>
        /// Static, so setting it affects every instance; when true, production builds use the same
        /// level mapping as debug builds.
        /// </summary>
        public static bool allowInProduction = false;

        private DefaultLogMessageFormatter _defaultLogMessageFormatter = new DefaultLogMessageFormatter();

        private void OnEnable()
        {
            Debug.Log("DebugLogAppender Enable");
            // Registration here is paired with removal in OnDisable; without the removal, a
            // disabled or destroyed component would stay in LoggerFactory's callback list.
            LoggerFactory.AddAppender(this.log);
            LoggerFactory.AddAppender(this.logColor);
        }

        private void OnDisable()
        {
            Debug.Log("DebugLogAppender Disable");
            LoggerFactory.RemoveAppender(this.log);
            LoggerFactory.RemoveAppender(this.logColor);
        }

        private void logColor(Logger logger, LogLevel logLevel, string message, string color)
        {
            message = _defaultLogMessageFormatter.FormatMessage(logger, logLevel, message, color);
            this.Message(logLevel, message);
        }

        private void log(Logger logger, LogLevel logLevel, string message)
        {
            message = _defaultLogMessageFormatter.FormatMessage(logger, logLevel, message);
            this.Message(logLevel, message);
        }

        private void Message(LogLevel logLevel, string message)
        {
            // In debug builds, levels that compare at or below Info use Debug.Log, Warn uses
            // LogWarning, and any higher level uses LogError.
            if (Debug.isDebugBuild || allowInProduction)
            {
                if (logLevel <= LogLevel.Info) Debug.Log(message);
                else if (logLevel == LogLevel.Warn) Debug.LogWarning(message);
                else Debug.LogError(message);
            }
            else
            {
                // Outside debug builds, without allowInProduction, only Warn goes to LogWarning;
                // every other level, Info and Debug included, goes to LogError.
                if (logLevel == LogLevel.Warn) Debug.LogWarning(message);
                else Debug.LogError(message);
            }
        }
    }
}
