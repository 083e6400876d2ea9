/*
 * Holds the profile list and active profile name edited in the inspector, and on a button press
 * copies them into a LogProfileManager_Info, serializes it with Json.NET and writes it as a JSON
 * file under Assets/Resources.
 */
using FullInspector;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

namespace GALMEZA.Log
{
    /// <summary>
    /// This is used for inspector Editor only,other classes do not use this
    /// </summary>
    public class LogProfileManager_Editor : BaseBehavior<FullSerializerSerializer>
    {

        #region infomations store in json file

        public string activeProfileName { get; private set; }

        [InspectorCollectionShowItemDropdown]
        public List<LogProfile> listProfiles { get; private set; }

        #endregion


        #region generate json for runtime use

        [InspectorButton]
        public void SaveToResourcedFolder()
        {
            LogProfileManager_Info info = new LogProfileManager_Info();
            info.activeProfileName = activeProfileName;
            info.listProfiles = listProfiles;
            var json = JsonConvert.SerializeObject(info);
            Debug.Log("SaveResource:" + json);

            // Resources.Load takes a path without its extension, so this file is what
            // LogProfileManager loads as "LogProfileManager"; a changed name or folder here must
            // also change there.
            json.SaveTo("Assets/Resources/LogProfileManager.json");

            Debug.Log("LogProfileManager: SaveToResourcedFolder() complete.");
        }

        #endregion
    }
}
