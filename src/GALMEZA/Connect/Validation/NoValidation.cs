/*
 * Accepts every response text, always returning true.
 */
using UnityEngine;

namespace GALMEZA.Connect.Validation
{
	public class NoValidation : IValidation, IPGConnect 
	{
		public bool Validate(string text)
		{
			return true;
		}
	}
}
