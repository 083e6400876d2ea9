/*
 * Holds one log call: its logger, level, message text and a hashtable of extra data. The
 * constructor sets these once, and DebugLogAppender formats from the first three.
 */
using System.Collections;

namespace GALMEZA.Log {
    public class LogInfomation {

        public readonly Logger logger;
        public readonly LogLevel logLevel;
        public readonly string message;
        public readonly Hashtable extraInfo;

        public LogInfomation(Logger logger,  LogLevel logLevel, string message, Hashtable extraInfo) {
            this.logger = logger;
            this.logLevel = logLevel;
            this.message = message;
            this.extraInfo = extraInfo;
        }
    }
}
