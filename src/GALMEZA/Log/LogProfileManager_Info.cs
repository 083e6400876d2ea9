/*
 * JSON shape written by the editor and read by LogProfileManager; ActiveProfile returns the first
 * profile whose name matches, or null.
 */
using System.Collections.Generic;
using GALMEZA.Log;

namespace GALMEZA.Log
{
    public class LogProfileManager_Info {
        public string activeProfileName;
        public List<LogProfile> listProfiles;

        public LogProfile ActiveProfile() {
            return listProfiles.Find((LogProfile p) => { return p.name == activeProfileName; });
        }
    }
}
