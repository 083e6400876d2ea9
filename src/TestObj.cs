/*
 * Sample types for testing Json.NET name mapping: one with public fields and two JSON strings, one
 * with an explicit JsonProperty name, and one whose properties have private setters.
 */
using Newtonsoft.Json;

public class TestObj{
	public string thisIsName;
	public int thisIsTheNumber;
	public int this_is_underscore;

	public TestObj(){}

	public static string sampleRawJson_ExactlyMatch {
		get { return "{\"thisIsName\":\"name\",\"thisIsTheNumber\":111,\"this_is_underscore\":9}"; }
	}
	/// <summary>
	/// These keys are the snake_case forms of the field names, so they bind only under a resolver
	/// that maps names that way; this_is_underscore matches either way.
	/// </summary>
	public static string sampleRawJson_MisMatch {
		get { return "{\"this_is_name\":\"name\",\"this_is_the_number\":111,\"this_is_underscore\":9}"; }
	}

	public override string ToString(){
		return string.Format ("[TestObj: thisIsName={0}, thisIsTheNumber={1}, this_is_underscore={2}]", thisIsName, thisIsTheNumber, this_is_underscore);
	}
}

public class TestObj_Property{
	[JsonProperty("this_is_FUCKING_name")]
	public string thisIsName;
	public int thisIsTheNumber;

	public TestObj_Property(){}

	public override string ToString(){
		return string.Format ("[TestObj_Property: thisIsName={0}, thisIsTheNumber={1}]", thisIsName, thisIsTheNumber);
	}
}

public class TestObj_PrivateSetter{
	public string thisIsName { get; private set; }

	public int thisIsTheNumber { get; private set; }

	public int this_is_underscore { get; private set; }

	public TestObj_PrivateSetter(){}

	public override string ToString(){
		return string.Format ("[TestObj_PrivateSetter: thisIsName={0}, thisIsTheNumber={1}, this_is_underscore={2}]", thisIsName, thisIsTheNumber, this_is_underscore);
	}
}
