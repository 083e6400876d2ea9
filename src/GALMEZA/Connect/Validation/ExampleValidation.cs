/*
 * Accepts a response unless its server code, read through PGServerRespond, is -1 or 111; every
 * other code passes, 222 included.
 */
using UnityEngine;

namespace GALMEZA.Connect.Validation
{
	public class ExampleValidation : IValidation, IPGConnect
	{
		public bool Validate(string text)
		{
			JSONObject json = new JSONObject(text);
			if (json == null) {
				return false;
			} else {

				int serverCode = PGServerRespond.GetServerRespondCode (json);

				if (serverCode == -1) {
					return false;
				} else if(serverCode == 111) {
					return false;
				}else if(serverCode == 222) {
				}

				return true;
			}	
		}
	}
}
