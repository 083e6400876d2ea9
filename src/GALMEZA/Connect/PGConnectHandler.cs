/*
 * Runs one PGConnect from sending through to a single final callback. Connect stores the result
 * factory, adds the JSON input with the chosen encrypter, builds the checksum and sends. A
 * response is decoded with the same encrypter, validated and turned into a result through the
 * factory. Time-outs raise the request count and resend until the retry limit. After that the
 * time-out callback runs if it is set, otherwise the error callback runs with MAX_RETRY. Every
 * final path sets finished, which the factory uses to drop the handler.
 */
using UnityEngine;
using GALMEZA.Connect.Encryption;
using GALMEZA.Connect.Validation;
using GALMEZA.Connect.Result;
using NLog;

namespace GALMEZA.Connect
{
	public class PGConnectHandler
	{
		public enum ErrorCode
		{
			UNASSIGNED,
			TIME_OUT,
			MAX_RETRY,
			DECRYPTION_FAILED,
			VALIDATION_FAILED
		};

		PGConnect _pConnect;
		JSONObject _jsonInternalValue;
		IResultFactory _iResultFactory;
		/// <summary>
		/// These defaults stay in place when the setters receive null.
		/// </summary>
		IEncryption _iEncryption = new NoEncryption ();
		IValidation _iValidation = new NoValidation ();

		public bool finished {get; private set;}

		public PGConnectHandler()
		{
		}

		public void SetInternalValue(JSONObject json)
		{
			_jsonInternalValue = json;
		}

		public void SetEncrypter(IEncryption pEncryption)
		{
			if (pEncryption == null) {
				return;
			}

			_iEncryption = pEncryption;
		}

		public void SetValidator(IValidation pValidation)
		{
			if (pValidation == null) {
				return;
			}

			_iValidation = pValidation;
		}

		public void Connect(PGConnect pConnect, IResultFactory factory, MonoBehaviour monoBehaviour)
		{
			_iResultFactory = factory;

			_pConnect = pConnect;
			_pConnect.FinalizePGInput (_iEncryption);
			_pConnect.BuildChecksum ();

			Retry (pConnect, monoBehaviour);
		}

		void Retry(PGConnect pConnect, MonoBehaviour monoBehaviour)
		{
			// A new WWW is built from the current form on every attempt, so resends carry the
			// updated reqcount and checksum.
			WWW www = new WWW (pConnect.url, pConnect.pgWWWForm.wwwForm);

			WebRequest.Request (
				www
				, pConnect.timeout
				, monoBehaviour
				, request =>
				{
					OnRequestDone (request, monoBehaviour);
				}
			);
		}

		void OnRequestDone(WebRequest request, MonoBehaviour monoBehaviour)
		{
			string decryptedResult = string.Empty;

			switch (request.GetState ())
			{
				case WebRequest.State.DONE:
					{
						// Decoding comes before validation, so the validator sees the decrypted
						// text.
						if (_iEncryption.Decode (request.www.text, out decryptedResult) == true) 
						{
							if (_iValidation.Validate (decryptedResult) == true) {
								HandleCallbackSuccess (decryptedResult);
							} else {
								HandleCallbackError (ErrorCode.VALIDATION_FAILED.ToString());
							}
						} 
						else 
						{
							HandleCallbackError (ErrorCode.DECRYPTION_FAILED.ToString());
						}
					}
					break;
				case WebRequest.State.TIMEOUT:
					{
						_pConnect.IncreaseRequestCount ();

						if (_pConnect.isMaxRetry) 
						{
							if (_pConnect.callbackTimeOut == null)
								HandleCallbackError (ErrorCode.MAX_RETRY.ToString());
							else
								HandleCallbackTimeOut ();
						} 
						else 
						{
							Retry (_pConnect, monoBehaviour);
						}
					}
					break;
				case WebRequest.State.ERROR:
					// The transport error text is handed to the result factory as the content.
					HandleCallbackError (request.www.error);
					break;
			}
		}

		void HandleCallbackSuccess(string result)
		{
			if (_pConnect.callbackSuccess != null) {
				_pConnect.callbackSuccess(_iResultFactory.CreateResult(result, _jsonInternalValue));
			}

			// Set even when no callback is assigned, so the factory can still remove the handler.
			finished = true;
		}

		void HandleCallbackError(string result)
		{
			if (_pConnect.callbackError != null) {
				_pConnect.callbackError(_iResultFactory.CreateResult(result, _jsonInternalValue));
			}

			finished = true;
		}

		void HandleCallbackTimeOut()
		{
			if (_pConnect.callbackTimeOut != null) {
				_pConnect.callbackTimeOut ();
			}

			finished = true;
		}
	}
}
