/*
 * Fetches the daily login bonus when an OnConnectLogInBonus event arrives. The event handler
 * passes the current user's username code to Open, which stores it and calls LoadLogInBonus to
 * send the request. On SUCCESS an OnSucessLogInBonus event carries the JSON, and its text is kept
 * on the user data. On ERROR or transport failure an OnFailLogInBonus event is queued instead.
 * When the bonus was already claimed, the boost percentage is first saved as a fraction.
 */
using DG.Tweening;
using Newtonsoft.Json.Linq;
using NLog;
using GALMEZA.Connect;
using GALMEZA.Connect.Content;
using GALMEZA.Connect.Event;
using GALMEZA.Connect.Result;
using UnityEngine;

public class LogInBonus : MonoBehaviour
{
	static NLog.Logger _logger = LoggerFactory.GetLogger ( typeof(LogInBonus).Name );
	
	void Start () {
	
	}
	
	void OnEnable(){
		EventManager.AddListener<SlotLogInBonusEvent.OnConnectLogInBonus>(ConnectLogInBonus);
	}
	
	void OnDisable(){
		EventManager.RemoveListener<SlotLogInBonusEvent.OnConnectLogInBonus>(ConnectLogInBonus);
	}
	
	void ConnectLogInBonus(SlotLogInBonusEvent.OnConnectLogInBonus tEvent){
		Open(SlotUserManager.Instance._userData.usernameCode);
	}
	
	/// <summary>
	/// Set by Open and read by LoadLogInBonus, so Open has to run before any request goes out.
	/// </summary>
	string _userID;
	public void Open( string tuserID ){
		_logger.Trace(" ---> OPEN");
		_userID = tuserID;
		
		LoadLogInBonus();
	}
	
	
	void LoadLogInBonus(){
		ServerConnect.GetLoginBonus(_userID, SlotUserManager.Instance._userData.sessionKey, Callback_GetLoginBonus_Success, Callback_GetLoginBonus_Failed);
	}
	
	/// <summary>
	/// Logs the calling method's name with the connect result and server code at trace level, then
	/// the printed JSON body at debug level.
	/// </summary>
	void Callback_GetLoginBonus_Log(System.Reflection.MethodBase method, IResult result)
    {
        string method_name = NLog.Logger.MethodName(method);
        _logger.Trace("{0} checkResult={1} serverCode=({2}){3}", method_name, result.connectResult.ToString(), result.serverCode, result.serverCode.ToString());
        _logger.Debug("{0} jsonRespond=\n{1}", MsgColor.cyan, method_name, result.jsonResult.Print(true));
    }
	
	void Callback_GetLoginBonus_Success(IResult result){
		
		_logger.Trace("ReceiveMessage Success ---> " + result.rawResult );
		
		Callback_GetLoginBonus_Log(System.Reflection.MethodBase.GetCurrentMethod(), result);
		
		if (result.connectResult == ConnectResult.SUCCESS) {
			_logger.Trace("++++++ ReceiveMessage Success +++++");
			EventManager.QueueEvent( new SlotLogInBonusEvent.OnSucessLogInBonus(result.jsonResult) ); 
			SlotUserManager.Instance._userData.logInBonusJson = result.jsonResult.ToString();
		}
		else if (result.connectResult == ConnectResult.ERROR) {
			// Code 4802 means the bonus was already taken, and the reply still carries the boost
			// percentage; for example 25 becomes 0.25. The fail event is queued either way.
			if(result.serverCode == (int)SMResult.Code.ALREADY_GOT_LOGIN_BONUS ){
				SlotUserManager.Instance._userData.boostBonus = result.jsonResult["getloginbonus"]["boost_coin_percentage"].n / 100d;
			}
			EventManager.QueueEvent( new SlotLogInBonusEvent.OnFailLogInBonus() ); 
		}
	}
	
	void Callback_GetLoginBonus_Failed(IResult result)
	{
		 _logger.Trace("ReceiveMessage Failed ---> " + result.rawResult );
		EventManager.QueueEvent( new SlotLogInBonusEvent.OnFailLogInBonus() ); 
	}
}
