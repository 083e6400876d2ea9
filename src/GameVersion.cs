/*
 * Shows the running assembly's version on a UI label, prefixed with "v", or blanks the label when
 * that option is off. The text is built once on first read and then cached. It is either the raw
 * version number or a build timestamp decoded from it.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class GameVersion : Singleton<GameVersion>
{
    [SerializeField]
    private Text _labelVersion;

    [SerializeField]
    private bool ShowVersionInformation = true;
    
    [SerializeField]
    private bool _humanReadable;

	private string version;
	public string Version
	{
		get
		{
			if(version == null)
			{
				if(_humanReadable)
				{
					Version version = Assembly.GetExecutingAssembly().GetName().Version;

					DateTime startDate = new DateTime(year: 2000, month: 1, day: 1, hour: 0, minute: 0, second: 0);
					TimeSpan buildSpan = new TimeSpan(version.Build, 0, 0, seconds: version.Revision * 2);
					DateTime buildDate = startDate.Add(buildSpan);

					this.version = buildDate.ToString();
				}
				else
				{
					this.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
				}
			}			

			return version;
		}
	}
	
	private void Start()
	{
		Debug.Log(string.Format("Currently running version is {0}", Version));

		if(ShowVersionInformation)
			_labelVersion.text = "v" + Version;
		else
			_labelVersion.text = string.Empty;
	}
}
