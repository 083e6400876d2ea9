// Stand-in for the Unity engine: Animator (records the parameters, triggers and states it is given)
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		[Serializable] struct Param { public string name; public double value; }
		List<Param> _params = new List<Param>();
		/// <summary>Every trigger set on this animator, oldest first.</summary>
		public List<string> triggers = new List<string>();
		public string lastTrigger { get; private set; }
		/// <summary>The state last started with Play; null after Stop.</summary>
		public string currentState { get; private set; }
		public float speed { get; set; } = 1f;

		void Set(string name, double value)
		{
			int i = _params.FindIndex(p => p.name == name);
			if (i >= 0) _params.RemoveAt(i);
			_params.Add(new Param { name = name, value = value });
		}
		double Get(string name) { int i = _params.FindIndex(p => p.name == name); return i >= 0 ? _params[i].value : 0; }

		public void SetTrigger(string name) { triggers.Add(name); lastTrigger = name; Set(name, 1); }
		public void ResetTrigger(string name) { Set(name, 0); }
		public void SetBool(string name, bool value) { Set(name, value ? 1 : 0); }
		public bool GetBool(string name) => Get(name) != 0;
		public void SetInteger(string name, int value) { Set(name, value); }
		public int GetInteger(string name) => (int)Get(name);
		public void SetFloat(string name, float value) { Set(name, value); }
		public float GetFloat(string name) => (float)Get(name);
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { currentState = stateName; }
		public void Stop() { currentState = null; }
	}
}
