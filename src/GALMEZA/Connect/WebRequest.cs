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
			UNASSIGNED,
			DONE,
			ERROR,
			TIMEOUT
		}

		public WWW www {get; private set;}
		State _state = State.UNASSIGNED;

		WebRequest(WWW www)
		{
			this.www = www;
		}

		public State GetState()
		{
			return _state;
		}

		public static WebRequest Request(WWW www, float timeout, MonoBehaviour launcher, Action<WebRequest> f)
		{
			WebRequest request = new WebRequest(www);
			launcher.StartCoroutine(request.Wait(timeout, f));
			return request;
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
