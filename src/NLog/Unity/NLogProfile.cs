/*
 * Decides whether messages from a class name should print. The constructor copies one profile
 * asset's display-only and ignore arrays into hash sets, so duplicates collapse and lookups are
 * fast, and it logs both sets once. Log then tests a class name against those sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NLog.Unity
{
    /// <summary>
    /// 对应某个 NLogProfile.asset
    /// </summary>
    public class NLogProfile
    {
        HashSet<string> _listDisplayOnly = new HashSet<string>();

        HashSet<string> _listIgnore = new HashSet<string>();

        public NLogProfile(NLogProfile_Asset asset)
        {
            foreach (var ele in asset.listDisplayOnly)
            {
                _listDisplayOnly.Add(ele);
            }

            foreach (var ele in asset.listIgnore)
            {
                _listIgnore.Add(ele);
            }

            {
                var strLog = string.Format(
                    "NLogProfile: Create({0})\n_listDisplayOnly:{1}\n_listIgnore:{2}",
                    asset.name,
                    _listDisplayOnly.ToStringPretty<string>(),
                    _listIgnore.ToStringPretty<string>()
                );
                Debug.Log(strLog);
            }
        }

        /// <summary>
        /// Check if this class can be print log
        /// </summary>
        /// <param name="classname"></param>
        public bool Log(string classname)
        {
            // A non-empty display-only set takes precedence and the ignore set is not consulted.
            // For example, with displayOnly {A} and ignore {B}, "C" is rejected. With displayOnly
            // empty and ignore {B}, "C" passes and "B" does not. With both sets empty, every name
            // passes.
            if (_listDisplayOnly.Count > 0) return _listDisplayOnly.Contains(classname);
            if (_listIgnore.Count > 0) return !_listIgnore.Contains(classname);

            return true;
        }
    }
}
