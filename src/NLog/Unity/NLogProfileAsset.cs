/*
 * Holds the serializable settings for one logging profile: a name plus display-only and ignore
 * lists of class names. It can be built from a JSON object that has "display_only" and "ignore"
 * arrays and written back to the same shape. NLogProfileList groups these settings into a
 * ScriptableObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NLog.Unity
{
    /// <summary>
    /// Just a configuration
    /// </summary>
    [Serializable]
    public class NLogProfile_Asset
    {
        /// <summary>
        /// profile name, for identify when want to set active
        /// </summary>
        public string name = string.Empty;

        /// <summary>
        /// Class names allowed to print; when non-empty, every other class name is suppressed.
        /// </summary>
        public string[] listDisplayOnly = new string[] { };

        /// <summary>
        /// List of script name that will not be print out to the console
        /// </summary>
        public string[] listIgnore = new string[] { };

        public NLogProfile_Asset()
        {
        }

        /// <summary>
        /// A field missing from the JSON leaves that list as its empty default, so an empty
        /// JSONObject yields a profile that suppresses nothing.
        /// </summary>
        public NLogProfile_Asset(string name, JSONObject json)
        {
            this.name = name;
            if (json.HasField("display_only")) listDisplayOnly = json["display_only"].ToStringArray();
            if (json.HasField("ignore")) listIgnore = json["ignore"].ToStringArray();
        }

        public JSONObject ExportToJson()
        {
            JSONObject joResult = new JSONObject(JSONObject.Type.OBJECT);

            // Writes at most one list: display_only when it is non-empty, otherwise ignore.
            // Because a non-empty display-only list makes NLogProfile.Log skip the ignore list,
            // the result matches how the profile filters.
            if (listDisplayOnly.Length > 0)
            {
                JSONObject jaList = new JSONObject();
                foreach (var ele in listDisplayOnly)
                {
                    jaList.Add(ele);
                }
                joResult.AddField("display_only", jaList);
            }
            else
            if (listIgnore.Length > 0)
            {
                JSONObject jaList = new JSONObject();
                foreach (var ele in listIgnore)
                {
                    jaList.Add(ele);
                }
                joResult.AddField("ignore", jaList);
            }

            return joResult;
        }
    }


    /// <summary>
    /// ScriptableObject wrapper so a list of profile settings can live in an asset.
    /// </summary>
    public class NLogProfileList : ScriptableObject
    {
        public List<NLogProfile_Asset> itemList;
    }
}
