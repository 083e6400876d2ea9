using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace JsonNet.PrivateSettersContractResolvers {
	/// <summary>
	/// Lets Json.NET fill properties whose setter is private, e.g. { get; private set; }.
	/// </summary>
	public class PrivateSetterContractResolver : DefaultContractResolver
	{
		protected override JsonProperty CreateProperty (MemberInfo member, MemberSerialization memberSerialization) {
			var jProperty = base.CreateProperty (member, memberSerialization);
			if (jProperty.Writable == false) {
				jProperty.Writable = member.IsPropertyWithSetter ();
			}
			return jProperty;
		}
	}
}
