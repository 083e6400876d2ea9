using System;
using System.Collections;
using UnityEngine;

namespace PG
{
}

namespace GALMEZA.Connect
{
	/// <summary>
	/// Waits for a WWW in a coroutine of the launcher and reports DONE, ERROR (the WWW has an
	/// error), or TIMEOUT when timeout seconds pass first; a timed-out WWW is disposed.
	/// </summary>
	public class WebRequest
	{
		public enum State
		{
			DONE,
			ERROR,
			TIMEOUT
		}

		public WWW www {get; private set;}
		State _state;

		WebRequest(WWW www)
		{
			this.www = www;
		}

		public State GetState()
		{
			return _state;
		}

		public static void Request(WWW www, float timeout, MonoBehaviour launcher, Action<WebRequest> f)
		{
			launcher.StartCoroutine(new WebRequest(www).Wait(timeout, f));
		}

		IEnumerator Wait(float timeout, Action<WebRequest> f)
		{
			float endTime = Time.time + timeout;
			while (!www.isDone && Time.time < endTime)
				yield return null;

			if (!www.isDone)
			{
				_state = State.TIMEOUT;
				www.Dispose();
			}
			else if (!string.IsNullOrEmpty(www.error))
				_state = State.ERROR;
			else
				_state = State.DONE;

			if (f != null)
				f(this);
		}
	}
}
