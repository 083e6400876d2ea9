/*
 * A named logging profile with a level and class-name filters. DefaultProfile lazily creates and
 * shares a Trace profile with no filters, and WillLog decides whether a class name passes the
 * filters.
 */
using System.Collections.Generic;

namespace GALMEZA.Log {
    public class LogProfile {

        /// <summary>
        /// Created on the first DefaultProfile call, then returned on every later call.
        /// </summary>
        private static LogProfile _defaultProfile = null;

        public string name { get; private set; }
        public LogLevel logLevel { get; private set; }
        public HashSet<string> listAppenders { get; private set; }
        public HashSet<string> listIgnoreClasses { get; private set; }
        public HashSet<string> listDisplayOnlyClasses { get; private set; }

        public LogProfile() {
        }

        public LogProfile(string name, LogLevel logLevel = LogLevel.Trace, HashSet<string> listIgnoreClasses = null, HashSet<string> listDisplayOnlyClasses = null) {
            this.name = name;
            this.logLevel = logLevel;
            this.listIgnoreClasses = listIgnoreClasses;
            this.listDisplayOnlyClasses = listDisplayOnlyClasses;
        }

        public static LogProfile DefaultProfile() {
            if ( _defaultProfile == null ) {
                _defaultProfile = new LogProfile("Default", LogLevel.Trace, null, null);
            }

            return _defaultProfile;
        }

        public bool WillLog(string className) {
            // A non-empty display-only set decides alone and skips the ignore set, so a class
            // named in both sets is still logged.
            if ( listDisplayOnlyClasses != null && listDisplayOnlyClasses.Count > 0) {
                return listDisplayOnlyClasses.Contains(className);
            }

            // Without a display-only filter, a class logs unless the ignore set names it; a null
            // ignore set lets every class log.
            if (listIgnoreClasses != null && listIgnoreClasses.Contains(className)) {
                return false;
            }

            return true;
        }
    }
}
