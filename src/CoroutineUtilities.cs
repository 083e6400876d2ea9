using System.Collections;
using UnityEngine;

public static class CoroutineUtilities
{
	/// <summary>
	/// Waits on real time, so the wait runs on while Time.timeScale is 0.
	/// </summary>
	public static IEnumerator WaitForRealTime(float delay)
	{
		float pauseEndTime = Time.realtimeSinceStartup + delay;
		while (Time.realtimeSinceStartup < pauseEndTime)
		{
			yield return null;
		}
	}
}
