/*
 * Singleton that loads the logging profiles from the nlog_profiles JSON resource in Awake and
 * chooses the active NLogProfile by the serialized name. GetActiveProfile always returns a
 * profile: if none was chosen, it creates a "default" one with empty lists that lets every class
 * print. SetActiveProfile replaces the active profile only when a loaded profile's name matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class NLogProfileManager : Singleton<NLogProfileManager>
{
    NLog.Unity.NLogProfile _activeProfile;

    [Header("Profile name for each platform")]
    [SerializeField] string _activeProfileName = string.Empty;

    [Header("List of Avaliable Profiles")]
    [SerializeField] List<NLog.Unity.NLogProfile_Asset> _profiles = new List<NLog.Unity.NLogProfile_Asset>();

    // -- [MANAGER] ------------------------------------------------------

    public NLog.Unity.NLogProfile GetActiveProfile()
    {
        // Created lazily on first request, whether the resource was missing or no profile name
        // matched.
        if (_activeProfile == null)
        {
            _activeProfile = new NLog.Unity.NLogProfile(new NLog.Unity.NLogProfile_Asset("default", new JSONObject()));
        }

        return _activeProfile;
    }

    public NLog.Unity.NLogProfile SetActiveProfile(string profileName)
    {
        var p = _profiles.Find(p1 => p1.name == profileName);
        // If no name matches, the call returns null and leaves the current active profile in
        // place.
        if (p == null) return null;

        _activeProfile = new NLog.Unity.NLogProfile(p);
        return _activeProfile;
    }

    protected override void Awake()
    {
        base.Awake();
        // Only the instance kept by the singleton loads resources; extra copies return here.
        if (NLogProfileManager._instance != this) return;

        this.LoadFromResources();
    }

    void LoadFromResources()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("nlog_profiles");
        if (textAsset == null)
        {
            _activeProfile = null;
            return;
        }

        JSONObject joAsset = new JSONObject(textAsset.text, -2, false, false);

        var joProfiles = joAsset["profiles"];

        _profiles.Clear();
        for (int i = 0; i < joProfiles.Count; i++)
        {
            // Each key under "profiles" becomes a profile name, and its value supplies that
            // profile's lists.
            _profiles.Add(new NLog.Unity.NLogProfile_Asset(joProfiles.keys[i], joProfiles[i]));
        }

        // Runs after the list is rebuilt so the serialized name is matched against the loaded
        // profiles.
        this.SetActiveProfile(_activeProfileName);
    }
}
