// Replacement for the JSONObject plug-in: a JSON tree that parses and prints through Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject : IEnumerable
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	public List<JSONObject> list;
	public List<string> keys;
	public string str;
	public float n;
	public bool useInt;
	public long i;
	public bool b;

	public int Count { get { return list == null ? -1 : list.Count; } }
	public bool IsNull { get { return type == Type.NULL; } }
	public bool IsString { get { return type == Type.STRING; } }
	public bool IsObject { get { return type == Type.OBJECT; } }

	public static JSONObject nullJO { get { return new JSONObject(Type.NULL); } }

	public JSONObject() { }
	public JSONObject(Type t)
	{
		type = t;
		if (t == Type.ARRAY || t == Type.OBJECT) list = new List<JSONObject>();
		if (t == Type.OBJECT) keys = new List<string>();
	}
	public JSONObject(bool v) { type = Type.BOOL; b = v; }
	public JSONObject(int v) { Set(v); }
	public JSONObject(double v) { Set(v); }
	// Text that is not JSON gives a NULL object; depth and strictness are not used.
	public JSONObject(string text, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false) { Parse(text); }

	double num; // the exact value behind n, for printing
	void Set(long v) { type = Type.NUMBER; useInt = true; i = v; n = v; num = v; }
	void Set(double v) { type = Type.NUMBER; num = v; n = (float)v; i = (long)v; useInt = v == Math.Floor(v) && Math.Abs(v) < 9e18; }

	static JSONObject CreateStringObject(string val) { var j = new JSONObject(Type.STRING); j.str = val; return j; }

	void Parse(string text)
	{
		if (string.IsNullOrEmpty(text)) return;
		JToken tok;
		try {
			using (var r = new JsonTextReader(new System.IO.StringReader(text)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double })
				tok = JToken.ReadFrom(r);
		}
		catch (JsonException) { return; }
		From(tok);
	}

	void From(JToken tok)
	{
		switch (tok.Type) {
			case JTokenType.Object:
				type = Type.OBJECT; list = new List<JSONObject>(); keys = new List<string>();
				foreach (var p in ((JObject)tok).Properties()) { keys.Add(p.Name); list.Add(Wrap(p.Value)); }
				break;
			case JTokenType.Array:
				type = Type.ARRAY; list = new List<JSONObject>();
				foreach (var v in (JArray)tok) list.Add(Wrap(v));
				break;
			case JTokenType.Integer:
				var iv = ((JValue)tok).Value;
				if (iv is long) Set((long)iv); else Set((double)(System.Numerics.BigInteger)iv);
				break;
			case JTokenType.Float: Set(tok.Value<double>()); break;
			case JTokenType.Boolean: type = Type.BOOL; b = tok.Value<bool>(); break;
			case JTokenType.Null: case JTokenType.Undefined: type = Type.NULL; break;
			default: type = Type.STRING; str = tok.Value<string>(); break;
		}
	}
	static JSONObject Wrap(JToken tok) { var j = new JSONObject(); j.From(tok); return j; }

	JToken ToToken()
	{
		switch (type) {
			case Type.OBJECT:
				var o = new JObject();
				for (int k = 0; k < list.Count; k++) o[keys[k]] = list[k] == null ? JValue.CreateNull() : list[k].ToToken();
				return o;
			case Type.ARRAY:
				var a = new JArray();
				foreach (var e in list) a.Add(e == null ? JValue.CreateNull() : e.ToToken());
				return a;
			case Type.STRING: return new JValue(str);
			case Type.NUMBER: return useInt ? new JValue(i) : new JValue(num);
			case Type.BOOL: return new JValue(b);
			default: return JValue.CreateNull();
		}
	}

	public JSONObject Copy()
	{
		var c = (JSONObject)MemberwiseClone();
		if (list != null) c.list = list.ConvertAll(e => e == null ? null : e.Copy());
		if (keys != null) c.keys = new List<string>(keys);
		return c;
	}

	public string Print(bool pretty = false) { return ToToken().ToString(pretty ? Formatting.Indented : Formatting.None); }
	public override string ToString() { return Print(); }

	public JSONObject this[int index]
	{
		get { return list != null && index >= 0 && index < list.Count ? list[index] : null; }
		set { if (list != null && index >= 0 && index < list.Count) list[index] = value; }
	}
	public JSONObject this[string key]
	{
		get { int k = type == Type.OBJECT ? keys.IndexOf(key) : -1; return k < 0 ? null : list[k]; }
		set { SetField(key, value); }
	}

	public bool HasField(string name) { return type == Type.OBJECT && keys.Contains(name); }

	/// <summary>
	/// Switching a value of another type to an object or array here drops whatever list it held,
	/// whereas the plug-in keeps the existing elements (its AddField on an array gives them their
	/// indexes as keys).
	/// </summary>
	void MakeObject() { if (type != Type.OBJECT) { type = Type.OBJECT; list = new List<JSONObject>(); keys = new List<string>(); } }
	void MakeArray() { if (type != Type.ARRAY) { type = Type.ARRAY; list = new List<JSONObject>(); keys = null; } }

	/// <summary>
	/// A null obj is stored here as a NULL value, whereas the plug-in's AddField and Add skip a
	/// null and add nothing.
	/// </summary>
	public void AddField(string name, JSONObject obj) { MakeObject(); keys.Add(name); list.Add(obj ?? nullJO); }
	public void AddField(string name, string val) { AddField(name, CreateStringObject(val)); }
	public void AddField(string name, bool val) { AddField(name, new JSONObject(val)); }
	public void AddField(string name, int val) { AddField(name, new JSONObject(val)); }

	// Replaces the field in place when present, else adds it.
	public void SetField(string name, JSONObject obj)
	{
		if (!HasField(name)) { AddField(name, obj); return; }
		list[keys.IndexOf(name)] = obj ?? nullJO;
	}
	public void SetField(string name, string val) { SetField(name, CreateStringObject(val)); }
	public void SetField(string name, bool val) { SetField(name, new JSONObject(val)); }
	public void SetField(string name, int val) { SetField(name, new JSONObject(val)); }
	public void SetField(string name, float val) { SetField(name, new JSONObject(val)); }
	public void SetField(string name, double val) { SetField(name, new JSONObject(val)); }

	public void RemoveField(string name)
	{
		if (!HasField(name)) return;
		int k = keys.IndexOf(name);
		keys.RemoveAt(k); list.RemoveAt(k);
	}

	public void Add(JSONObject obj) { MakeArray(); list.Add(obj ?? nullJO); }
	public void Add(string val) { Add(CreateStringObject(val)); }

	public IEnumerator GetEnumerator() { return (list ?? new List<JSONObject>()).GetEnumerator(); }
}
