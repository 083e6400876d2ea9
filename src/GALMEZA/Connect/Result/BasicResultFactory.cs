/*
 * Creates a plain Result from the response text and the caller's internal JSON values.
 */
using UnityEngine;

namespace GALMEZA.Connect.Result
{
	public class BasicResultFactory : IResultFactory, IPGConnect 
	{
		public IResult CreateResult(string content, JSONObject jsonInternalValues)
		{
			return new Result(content, jsonInternalValues);
		}
	}
}
