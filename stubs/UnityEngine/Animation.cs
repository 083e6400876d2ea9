// Stand-in for the Unity engine: Animator (records the last trigger it is given)
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public string lastTrigger { get; private set; }

		public void SetTrigger(string name) { lastTrigger = name; }
		public void Stop() { }
	}
}
