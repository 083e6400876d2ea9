// Stand-in for the Unity engine: coroutines, yield instructions and simulated Time
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A running coroutine: a stack of iterators (nested IEnumerators) and what the top one waits for.</summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal double until;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	/// <summary>Simulated time: every frame lasts Engine.Step seconds (times timeScale for the scaled clock).</summary>
	public static class Time
	{
		internal static double now, real;
		public static float time => (float)now;
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime => deltaTime;
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup => (float)real;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			deltaTime = step * timeScale;
			now += deltaTime;
			real += step;
		}
		internal static void Reset()
		{
			now = real = 0;
			deltaTime = unscaledDeltaTime = 0;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
