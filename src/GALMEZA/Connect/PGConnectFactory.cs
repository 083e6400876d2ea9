/*
 * Singleton entry point that turns a configured PGConnect into a running request. Post wraps the
 * request in a PGConnectHandler and prefers a per-call validator and encrypter over the factory
 * defaults. It creates a BasicResultFactory on first need, keeps the handler in a list and starts
 * it, with this component running the coroutine. A self-restarting coroutine removes finished
 * handlers every five seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GALMEZA.Connect.Result;
using GALMEZA.Connect.Validation;
using GALMEZA.Connect.Encryption;

namespace GALMEZA.Connect
{
	public class PGConnectFactory : Singleton<PGConnectFactory>
	{
		private IResultFactory resultFactory;
		private IValidation validater;
		private IEncryption encrypter;

		public List<PGConnectHandler> _listConnection = new List<PGConnectHandler>();

		public PGConnectFactory ()
		{
			
		}

		public void Post(PGConnect pConnect, JSONObject jsonInternalValue = null, IValidation validater_ = null, IEncryption encrypter_ = null)
		{
			var handler = new PGConnectHandler ();
			handler.SetInternalValue (jsonInternalValue);

			if (validater_ == null) {
				handler.SetValidator (validater);
			} else {
				handler.SetValidator (validater_);
			}

			if (encrypter_ == null) {
				handler.SetEncrypter (encrypter);
			} else {
				handler.SetEncrypter (encrypter_);
			}

			if (resultFactory == null) {
				resultFactory = new BasicResultFactory ();
			}

			_listConnection.Add (handler);
			handler.Connect (pConnect, resultFactory, this);
		}

		public bool isResultFactorySet()
		{
			return resultFactory == null ? false : true;
		}

		public void SetResultFactory(IResultFactory newResultFactory)
		{
			resultFactory = newResultFactory;
		}

		void Start()
		{
			// Only the singleton instance starts the cleanup and resets the defaults. Start also
			// clears any result factory that was set before it ran.
			if (_instance != this)return;

			StartCoroutine (CleanUp ());

			//set everything to default
			resultFactory = null;
			validater = new NoValidation ();
			encrypter = new NoEncryption ();
		}

		IEnumerator CleanUp()
		{
			yield return new WaitForSeconds (5);
			_listConnection.RemoveAll (x => x.finished);
			StartCoroutine (CleanUp ());
		}

	}
}
