/*
 * Rewrites each member name as lower-case words joined by a separator, for use by Json.NET when it
 * serializes and deserializes.
 */
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.Text;

namespace JsonNet
{
	public class DeliminatorSeparatedPropertyNamesContractResolver : DefaultContractResolver
	{
		private readonly string _separator;

		protected DeliminatorSeparatedPropertyNamesContractResolver (char separator)
			: base ()
		{
			this._separator = separator.ToString ();
		}

		protected override string ResolvePropertyName (string propertyName)
		{
			var parts = new List<string> ();
			var currentPart = new StringBuilder ();

			foreach (var c in propertyName) {
				// An upper-case letter closes the current word unless that word is empty, so
				// "thisIsName" gives this, is, name, and "URL" gives u, r, l.
				if (char.IsUpper (c) && currentPart.Length > 0) {
					parts.Add (currentPart.ToString ());
					currentPart.Length = 0;
				}

				currentPart.Append (char.ToLower (c));
			}

			if (currentPart.Length > 0) {
				parts.Add (currentPart.ToString ());
			}

			return string.Join (this._separator, parts.ToArray ());
		}
	}
}
