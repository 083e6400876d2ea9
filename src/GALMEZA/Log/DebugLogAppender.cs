/*
 * Sends log entries to the Unity console while the component is enabled. It registers its log
 * method with LoggerFactory on enable, formats each entry with the default formatter, and then
 * picks the console call by level.
 */
using UnityEngine;

namespace GALMEZA.Log {
    public class DebugLogAppender : MonoBehaviour, ILogAppender {
        private DefaultLogMessageFormatter _defaultLogMessageFormatter = new DefaultLogMessageFormatter();

        private void OnEnable() {
            Debug.Log("DebugLogAppender Enable");
            LoggerFactory.AddAppender(log);
        }

        private void OnDisable() {
            Debug.Log("DebugLogAppender Disable");
            // Removes the same method that OnEnable added, so a disabled component stops receiving
            // entries.
            LoggerFactory.RemoveAppender(log);
        }

        private void log(LogInfomation logInfo) {
            string msg = _defaultLogMessageFormatter.FormatMessage(logInfo.logger, logInfo.logLevel, logInfo.message);

            Message(logInfo.logLevel, msg);
        }

        private void Message(LogLevel logLevel, string message) {
            // Levels up to Info go to Debug.Log, Warn goes to LogWarning, and any other level goes
            // to LogError.
            if (logLevel <= LogLevel.Info) {
                Debug.Log(message);
            } else if ( logLevel == LogLevel.Warn) {
                Debug.LogWarning(message);
            } else {
                Debug.LogError(message);
            }
        }

    }
}
