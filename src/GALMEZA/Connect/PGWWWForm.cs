/*
 * Collects request fields in a JSONObject and turns them into a Unity WWWForm on demand. Numbers
 * are stored as strings, floats in invariant culture, so 1.5 stays "1.5" whatever the device
 * locale. The wwwForm getter builds a new form on each read. String values are added as they are
 * and objects as compact JSON text; null values are skipped, and any other kind is dropped with a
 * warning.
 */
using UnityEngine;
using NLog;

namespace GALMEZA.Connect
{
	public class PGWWWForm
	{
		private static readonly NLog.Logger _logger = LoggerFactory.GetLogger (typeof(PGWWWForm).Name, LogLevel.Unassigned);

		JSONObject _json;
		public JSONObject json
		{
			get 
			{
				return _json;
			}

			private set
			{
				_json = value;
			}
		}

		public WWWForm wwwForm
		{
			get
			{  
				WWWForm w = new WWWForm ();
				for (int i = 0; i < _json.Count; ++i) 
				{ 
					if (_json [i].IsString == true) 
					{
						w.AddField (_json.keys [i], _json [i].str);
					} 
					else if (_json [i].IsObject == true) 
					{
						w.AddField (_json.keys [i], _json [i].Print(false));
					} 
					else 
					{
						if (_json [i].IsNull == true) {
							continue;
						}

						if (_json [i] == null) {
							continue;
						}

						_logger.Warn ("json content is not String or JSONObject. ignore\n" + _json[i].Print(false));
						continue; //ignore this
					}
				}
				return w;
			}
		}

		public PGWWWForm()
		{
			_json = new JSONObject ();
		}

		public string GetStringFromInfo(string key)
		{
			return _json.SafeString (key, string.Empty);
		}

		public string PrintFORM()
		{
			return _json.Print (true);
		}

		public void AddField(string key, JSONObject json)
		{
			_json.SetField (key, json);
		}

		public void AddField(string key, string str) 
		{
			_json.SetField (key, str);
		}

		public void AddField(string key, int value) 
		{
			_json.SetField (key, value.ToString());
		}

		public void AddField(string key, float value) 
		{
			_json.SetField (key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}
}
