// Stand-in for the asynchronous answers of the plug-in SDKs (Facebook, OpenIAB): their calls answer on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

// Runs the queued calls from one kept object; a new one is made when Engine.Reset has destroyed the old one.
class NextFrame : MonoBehaviour
{
	static NextFrame pump;
	readonly Queue<Action> pending = new Queue<Action>();
	void Update() { for (int k = pending.Count; k > 0; k--) pending.Dequeue()(); }

	internal static void Run(Action a)
	{
		if (pump == null) {
			var go = new GameObject("[NextFrame]");
			UnityEngine.Object.DontDestroyOnLoad(go);
			pump = go.AddComponent<NextFrame>();
		}
		pump.pending.Enqueue(a);
	}
}
