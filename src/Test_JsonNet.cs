/*
 * A Unity component that, on Start, serializes and deserializes the sample types with Json.NET's
 * default settings and with the snake_case resolver. It traces each JSON string or resulting
 * object. Each test builds its own settings and shares no state with the others.
 */
using System;
using JsonNet;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class Test_JsonNet : MonoBehaviour
{
	public Test_JsonNet ()
	{
	}

	void Start(){
		Test_Serialized ();
		Test_Deserialized ();
		Test_Property ();
	}

	void Test_Property(){
		var testObj_NotMatch = new TestObj_Property {
			thisIsName = "name",
			thisIsTheNumber = 111,
		};

        var json = JsonConvert.SerializeObject (testObj_NotMatch);
		// default is: {"this_is_FUCKING_name":"name","thisIsTheNumber":111}
		GALMEZA.Log.Log.Trace ("default serialize:" + json);
		// Deserializing the same text maps the JsonProperty name back onto thisIsName, so the
		// object's ToString shows the original values.
		GALMEZA.Log.Log.Trace ("default derialize:" + JsonConvert.DeserializeObject<TestObj_Property>(json));


		// change to: snake_case
		var snakeCasePropertyNamesContractResolverSettings = new JsonSerializerSettings{
			ContractResolver = new SnakeCasePropertyNamesContractResolver()
		};
		json = JsonConvert.SerializeObject(testObj_NotMatch, snakeCasePropertyNamesContractResolverSettings);
		// default is: {"this_is_FUCKING_name":"name","this_is_the_number":111}
		GALMEZA.Log.Log.Trace("SnakeCasePropertyNamesContractResolver:" + json);
	}

	/// <summary>
	/// Serializes one populated TestObj twice, with default names and then through the snake_case
	/// resolver; only the key spelling differs.
	/// </summary>
	void Test_Serialized(){
		var testObj_Match = new TestObj {
			// normal: thisIsName
			thisIsName = "name",
			thisIsTheNumber = 111,
			this_is_underscore = 9,
		};

		// defalt: {"thisIsName":"name","thisIsTheNumber":111,"this_is_underscore":9}
		GALMEZA.Log.Log.Trace("default:" + JsonConvert.SerializeObject(testObj_Match));
		// special: thisIsName -> this_is_name
		var snakeCasePropertyNamesContractResolverSettings = new JsonSerializerSettings{
			ContractResolver = new SnakeCasePropertyNamesContractResolver()
		};
        // default is: {"this_is_name":"name","this_is_the_number":111,"this_is_underscore":9}
		GALMEZA.Log.Log.Trace("SnakeCasePropertyNamesContractResolver:" + JsonConvert.SerializeObject(testObj_Match, snakeCasePropertyNamesContractResolverSettings));
	}

    /// <summary>
    /// Under default settings the mismatched JSON leaves thisIsName null and thisIsTheNumber 0,
    /// while this_is_underscore still binds as 9. The snake_case resolver maps each field to its
    /// key, so all three values load.
    /// </summary>
    void Test_Deserialized(){
		// variable Name Exactly MatchWith JSON String, Can DeSerialized
		GALMEZA.Log.Log.Trace("default (ExactlyMatch):" + JsonConvert.DeserializeObject<TestObj>(TestObj.sampleRawJson_ExactlyMatch));
        // JSON String MisMatch, cannot DeSerialized from JSON String
        GALMEZA.Log.Log.Trace("default (MisMatch):" + JsonConvert.DeserializeObject<TestObj>(TestObj.sampleRawJson_MisMatch));
        // but variable Name Exactly MatchWith JSON String by CustomSettings
        GALMEZA.Log.Log.Trace("default (MisMatch + SnakeCasePropertyNamesContractResolver):" + JsonConvert.DeserializeObject<TestObj>(TestObj.sampleRawJson_MisMatch, new JsonSerializerSettings{
			ContractResolver = new SnakeCasePropertyNamesContractResolver()
		}));
		// The camel-case resolver only lowers the first letter, so thisIsName and thisIsTheNumber
		// still miss the snake_case keys.
		GALMEZA.Log.Log.Trace("default (MisMatch + CamelCasePropertyNamesContractResolver):" + JsonConvert.DeserializeObject<TestObj>(TestObj.sampleRawJson_MisMatch, new JsonSerializerSettings{
			ContractResolver = new CamelCasePropertyNamesContractResolver()
		}));
	}
}
