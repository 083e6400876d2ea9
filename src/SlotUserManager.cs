/*
 * Keeps the signed-in player's slot progress and the on-device list of known accounts, and saves
 * both to the app's persistent data folder with BinaryFormatter. On Start it reads the shared
 * account list, picks the first entry flagged active, and loads that player's per-user save file;
 * if there is no save file, it builds the player from the bundled "SMUserInfo" JSON template. The
 * two server-response parsers load the local record first, then overwrite it with server values,
 * register the user in the account list, save, and raise EventOnFinishSaveAuthInfo. The get/set
 * accessors find the current theme's index through the SlotMachine singleton's scene name. Both
 * files are written on pause and on quit.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using NLog;
using System;

public class SlotUserManager : Singleton<SlotUserManager>
{
    #region Properties
    private static readonly NLog.Logger _logger = LoggerFactory.GetLogger("SlotUserManager", LogLevel.Unassigned);
    /// <summary>
    /// _userInfoJson holds the template JSON last parsed by LoadUserInfoFromLocal.
    /// </summary>
    JSONObject _userInfoJson, _userActiveInfoJson;
    [HideInInspector]
    public string _sceneName;
    private bool _IsFirstPlay;
    /// <summary>
    /// The current player's data. Loading a save file replaces this whole object, so values
    /// assigned to it before that load are replaced by the stored ones.
    /// </summary>
    public SlotUserData _userData;
    /// <summary>
    /// The device-wide account list. It stays null until loadUserActiveJSON or CreateUserActiveList
    /// runs.
    /// </summary>
    private SlotUserActiveData _userActiveData;
    [HideInInspector]
    public bool _isUserLogedIn = false;

    public int betUM{ private set; get; }
    public int lineUM{ private set; get; }
    public int levelUM{ private set; get; }
    public int moneyUM{ private set; get; }
    /// <summary>
    /// Starts as an empty delegate so the parsers can invoke it directly even when nothing has
    /// subscribed.
    /// </summary>
    public Action EventOnFinishSaveAuthInfo = delegate(){};
    private string currentUser;
    #endregion 
    #region Private

    private void Start(){
		// The logged-in flag is true only if the account file exists and one of its entries is
		// marked active.
		_isUserLogedIn = LoadUserActiveFromLocal();
    }

    /// <summary>
    /// Chooses where the player's progress comes from. With no fileID it uses the template. With a
    /// fileID it reads the per-user save file "&lt;fileID&gt;SMUserInfo.dat", or falls back to the
    /// template when that file does not exist. Reading the template adds to or replaces the
    /// per-theme entries of the current _userData. It does not replace the object.
    /// </summary>
    void LoadUserInfoFromLocal()
    {
        if(String.IsNullOrEmpty(_userData.fileID)){
            Debug.Log("SlotMachine :: loadUserInfo :: no save data");
            TextAsset t = Resources.Load("SMUserInfo") as TextAsset;
            string objText = t.text;
            
            if (string.IsNullOrEmpty(objText))
            {
                Debug.LogError("SlotMachine :: templateInfo :: no template data");
                return;
            }
            _logger.Trace("LoadUserInfoFromLocal :: Create New User Active");
            // The template text is turned into a JSONObject here, and ParseUserInfo then reads it
            // into _userData.
            JSONObject jsonObj = new JSONObject(objText,-2,false,false);
            _userInfoJson = jsonObj;
            ParseUserInfo(jsonObj);
        }
        else{
            string path =
                Application.persistentDataPath
                + Path.DirectorySeparatorChar
                + _userData.fileID + "SMUserInfo.dat";
            _logger.Info("LoadUserInfoFromLocal :: " + path);
            if(File.Exists(path)==false)
            {
                TextAsset t = Resources.Load("SMUserInfo") as TextAsset;
                string objText = t.text;
                
                if (string.IsNullOrEmpty(objText))
                {
                    Debug.LogError("SlotMachine :: templateInfo :: no template data");
                    return;
                }
                _logger.Trace("LoadUserInfoFromLocal :: Create New User Active");
                JSONObject jsonObj = new JSONObject(objText,-2,false,false);
                _userInfoJson = jsonObj;
                ParseUserInfo(jsonObj);
            }
            else{
                _logger.Trace("LoadUserInfoFromLocal :: Load Exist File");
                LoadUserInfoFromSave();
            }
        }
    }

    /// <summary>
    /// Copies the template's user_info block into _userData. level goes to slotLevel, money goes to
    /// coin, and money_paided goes to slotExp. Then, for each theme index i from 0 to amount_theme
    /// - 1, it reads the "stage_i" entry into the per-index lists. For example, amount_theme 3
    /// fills indexes 0, 1 and 2 from stage_0, stage_1 and stage_2.
    /// </summary>
    private void ParseUserInfo(JSONObject json){
        
        _logger.Trace("ParseUserInfo :: " + json["user_info"].ToString(),MsgColor.blue);
      
        _userData.slotLevel = int.Parse(
            Psss.removeQuotes(
                json["user_info"]["level"].ToString()
            )
        );
        _userData.coin = double.Parse(
            Psss.removeQuotes(
                json["user_info"]["money"].ToString()
            )
        );

        _userData.slotExp = double.Parse(
            Psss.removeQuotes(
                json["user_info"]["money_paided"].ToString()
            )
        );
            
        // Parse Theme Info
        string levelName = string.Empty;
        string sn = string.Empty;

        for (int i = 0; i < (int)json["user_info"]["amount_theme"].n; i++)
        {
            sn = "stage_"+i;

            _userData.betList.AddOrReplace<int, double>(i,
                double.Parse(json["user_info"]["theme_infos"][sn]["bet"].ToString()));
            _userData.lineList.AddOrReplace<int, int>(i,
                int.Parse(json["user_info"]["theme_infos"][sn]["line"].ToString()));
            _userData.freespinList.AddOrReplace<int, int>(i,
                int.Parse(json["user_info"]["theme_infos"][sn]["freespin_count"].ToString()));

            _userData.freespinTotalList.AddOrReplace<int, int>(i,
                int.Parse(json["user_info"]["theme_infos"][sn]["freespin_total"].ToString()));

            _userData.freespinTotalWinList.AddOrReplace<int, double>(i, double.Parse(
                json["user_info"]["theme_infos"][sn]["freespin_total_win"].ToString()));
            
            levelName = Psss.removeQuotes(
                json["user_info"]["theme_infos"][sn]["level_name"].ToString()
            );
            
            _logger.Trace("stage :: " + sn + "  " + levelName);
            // This maps level_name to the theme index, which is the only way the accessors below
            // find a theme. They look up the lower-cased current scene name, so level_name must
            // match that lower-case form.
            _userData.sceneNameList.AddOrReplace<string, int>(levelName, i);
        }

    }

    /// <summary>
    /// Deserializes the player's save file and replaces _userData with the result. If the file is
    /// missing, it does nothing.
    /// </summary>
    private void LoadUserInfoFromSave()
    {
        _logger.Trace("LoadUserInfoFromSave");
        string path =
                Application.persistentDataPath
                + Path.DirectorySeparatorChar
                + _userData.fileID + "SMUserInfo.dat";
        _logger.Info("LoadUserInfoFromSave :: " + path);
        if(File.Exists(path))
        {
            _logger.Trace("LoadUserInfoFromSave :: Found");
            BinaryFormatter formatter = new BinaryFormatter();
            using (FileStream fs = File.Open(path,FileMode.Open))
            {
                _userData = (SlotUserData)formatter.Deserialize(fs);
            }
            _userData.PrintInfo();
        }
    }

    /// <summary>
    /// Writes two files. The shared account list goes to "SMUserActiveInfo.dat" and the player's
    /// data goes to "&lt;fileID&gt;SMUserInfo.dat". Each file is written only when its object is
    /// non-null. File.Create overwrites any existing file.
    /// </summary>
    public void SaveUserInfo()
    {
        if(_userActiveData != null){
            BinaryFormatter formatterA = new BinaryFormatter();
            FileStream streamA = File.Create(Application.persistentDataPath + Path.DirectorySeparatorChar + "SMUserActiveInfo.dat");
            formatterA.Serialize(streamA,_userActiveData);
            streamA.Close();
        }
        if(_userData != null)
        {
            _logger.Info("SaveUserInfo"); 
            _userData.PrintInfo();
            BinaryFormatter formatter = new BinaryFormatter();
            FileStream stream = File.Create(Application.persistentDataPath + Path.DirectorySeparatorChar + _userData.fileID + "SMUserInfo.dat");
            formatter.Serialize(stream,_userData);
            stream.Close();
        }
    }

	/// <summary>
	/// Order matters here: the entries are deactivated before saving, so on the next start
	/// LoadUserActiveFromLocal finds no active entry and reports the user as logged out.
	/// </summary>
	public void LogOutActive(){
        _isUserLogedIn = false;
        DisableAllUserActive();
        SaveUserInfo();
    }

    /// <summary>
    /// Returns false when there is no account file or no active entry. Otherwise it resets
    /// _userData and copies the identity fields of the first active entry it finds, including
    /// fileID. It must set fileID before calling LoadUserInfoFromLocal, because that call uses
    /// fileID to choose the save file.
    /// </summary>
    private bool LoadUserActiveFromLocal(){
        _logger.Info("LoadUserActiveFromLocal");
        if(!loadUserActiveJSON())
        {
            return false;
        }
        
        foreach(UAInfo info in _userActiveData.dataList.Values)
        {
            Debug.Log("User : " + info.usernameCode + "  isActive : " + info.isActive);
            if(info.isActive)
            {
                InitSlotUserData();
                _userData.fbName = info.fbName;
                _userData.usernameCode = info.usernameCode;
                _userData.fileID = info.fileID;
                _userData.userName = info.username;
                Debug.Log("LoadUserInfoFromLocal");
                LoadUserInfoFromLocal();
                _logger.Trace("LoadUserActiveFromLocal :: user_active_list found ",MsgColor.red);
                _userData.PrintInfo();
                return true;
            }
        }
        Debug.Log("LoadUserInfoFromLocal");
        return false;
    }

    /// <summary>
    /// Makes sure the account list exists, creating and saving an empty one if needed. Then it
    /// marks the current user active. An existing entry is updated, and its stored fileID is copied
    /// back into _userData. A new entry takes _userData's values. Other entries keep their isActive
    /// flag. login_at is stamped only when an existing entry is updated.
    /// </summary>
    public void RegisterToUserActive()
    {
        if(!loadUserActiveJSON())
        {
            CreateUserActiveList(false);
        }

        if(_userActiveData.dataList.ContainsKey(_userData.usernameCode))
        {
            _userActiveData.dataList[_userData.usernameCode].fbName = _userData.fbName;
            _userActiveData.dataList[_userData.usernameCode].fbID = _userData.fbID;
            
            _userActiveData.dataList[_userData.usernameCode].isActive = true;
            _userActiveData.dataList[_userData.usernameCode].sessionKey = _userData.sessionKey;
            _userActiveData.dataList[_userData.usernameCode].username = _userData.userName;
            _userActiveData.dataList[_userData.usernameCode].usernameCode = _userData.usernameCode;
            _userData.fileID = _userActiveData.dataList[_userData.usernameCode].fileID;
            _userActiveData.dataList[_userData.usernameCode].login_at = Psss.DateTimeNowFomated();
        }
        else
        {
            UAInfo uaInfo = new UAInfo();
            uaInfo.fbName = _userData.fbName;
            uaInfo.fbID = _userData.fbID;
            uaInfo.isActive = true;
            uaInfo.sessionKey = _userData.sessionKey;
            uaInfo.username = _userData.userName;
            uaInfo.usernameCode = _userData.usernameCode;
            uaInfo.fileID = _userData.fileID;

            _userActiveData.dataList.AddOrReplace<string, UAInfo>(_userData.usernameCode, uaInfo);
        }
    }

    /// <summary>
    /// Clears isActive on every entry in memory. The change reaches disk only when SaveUserInfo
    /// runs next, which LogOutActive does right away.
    /// </summary>
    public void DisableAllUserActive(){
        if(_userActiveData == null)
        {
            Debug.Log("User Active Info Not Found");
            return;
        }
        foreach(UAInfo info in _userActiveData.dataList.Values)
        {
            info.isActive = false;
        }
    }

    /// <summary>
    /// Updates the first active entry whose usernameCode matches the current player. Both the entry
    /// and _userData get the new fbName and sessionKey, and both are saved. Active entries for
    /// other users are logged and skipped. If nothing matches, nothing changes.
    /// </summary>
    public void BindFBWithCurrUserActive(string fbName, string sessionKey){
        if(_userActiveData == null)
            return;

        foreach(UAInfo info in _userActiveData.dataList.Values)
        {
            if(info.isActive)
            {
                if(info.usernameCode == _userData.usernameCode)
                {
                    _userData.fbName = fbName;
                    _userData.sessionKey = sessionKey;

                    info.fbName = fbName;
                    info.sessionKey = sessionKey;
                    
                    SaveUserInfo();
                    return;
                }
                else {
                    _logger.Info("User MisMatch ",MsgColor.red);
                }
            }
        }
    }

    /// <summary>
    /// Returns false without touching _userActiveData when the file is missing. Otherwise it
    /// replaces _userActiveData with the deserialized list and returns true.
    /// </summary>
    public bool loadUserActiveJSON()
    {
         string path =
                Application.persistentDataPath
                + Path.DirectorySeparatorChar
                + "SMUserActiveInfo.dat";
        
        if(File.Exists(path)==false)
        {
            _logger.Trace("loadUserActiveJSON :: CreateUserActiveList");
            return false;
        }
        else{
            _logger.Trace("loadUserActiveJSON :: LoadFromSave");
            BinaryFormatter formatter = new BinaryFormatter();
            using (FileStream stream = File.Open(path,FileMode.Open))
            {
                _userActiveData = (SlotUserActiveData)formatter.Deserialize(stream);
            }
        }
        return true;
    }

    /// <summary>
    /// Starts a new, empty account list and writes it to disk at once, so the file exists before
    /// any user is added. It also records that this is a first play.
    /// </summary>
    private void CreateUserActiveList(bool WRITEABLE_PATH)
    {
        _userActiveData = new SlotUserActiveData();

        BinaryFormatter formatter = new BinaryFormatter();
        FileStream stream = File.Create(Application.persistentDataPath + Path.DirectorySeparatorChar + "SMUserActiveInfo.dat");
        formatter.Serialize(stream,_userActiveData);
        stream.Close();

        _logger.Trace("CreateUserActiveList");
        _IsFirstPlay = true;
    }
    bool CheckIsUserExist(){
        return true;
    }
    #endregion
    #region Public
    /// <summary>
    /// Reuses the existing data object where possible and calls SlotDataClearInfo on it before a
    /// different user's data is loaded into it.
    /// </summary>
    void InitSlotUserData(){
        _logger.Trace("InitSlotUserData", MsgColor.magenta);
        if(_userData == null)
        {
            _userData = new SlotUserData();
        }
        _userData.SlotDataClearInfo();
    }

    private void OnApplicationQuit(){
        SaveUserInfo();
    }

    /// <summary>
    /// The player's data is saved every time the pause state changes, whether pausing or resuming.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        SaveUserInfo();
    }

    /// <summary>
    /// Handles a login response. If the username differs from the current player, local data is
    /// reset first. The local record is then loaded, and the server's values overwrite coin,
    /// username, session key, level and exp, where exp is 0 when the field is absent.
    /// </summary>
    public void ParseAuthenticatePlayerInfo(JSONObject json){
        _logger.Trace("ParseAuthenticatePlayerInfo");
        if(_userData.usernameCode != Psss.removeQuotes(json["username"].ToString()))
        {
            InitSlotUserData();
        }
        LoadUserInfoFromLocal();
        foreach(JSONObject item in json["mobile_user_info"]["item_list"].list)
        {
            // The quantity of item_id 1 becomes the coin balance. If several items match, the last
            // one wins. If none match, coin keeps its loaded value.
            if(item["item_id"].n == 1)
            {
                _userData.coin = item["quantity"].n;
            }
        }

        _userData.usernameCode = Psss.removeQuotes(json["username"].ToString());
        _userData.sessionKey = json["session_key"].str;
        _logger.Trace("New Session Key received");
        _userData.slotLevel = (int)json["mobile_user_info"]["lv"].n;
        
        if(!json["mobile_user_info"].HasField("exp")){
            _userData.slotExp = 0d;
        }else{
            _userData.slotExp = double.Parse(
                Psss.removeQuotes(json["mobile_user_info"]["exp"].ToString())
            );
        }

        if(string.IsNullOrEmpty(_userData.fileID))
        {
            // A fileID is derived from the username only when none was loaded.
            // RegisterToUserActive may still replace it with the fileID stored in an existing
            // account entry.
            _userData.fileID = Psss.encodeText(_userData.usernameCode);
        }

        _userData.fbID = String.Empty;

        int key = 0;
        bool isUnlock = false;
        foreach(JSONObject item in json["mobile_user_info"]["unlock_theme"].list)
        {
            key = (int)item["game_theme_id"].n;
            // A theme counts as unlocked when an is_unlock field is present, whatever its value.
            if(item.HasField("is_unlock"))
            {
                isUnlock = true;
            }
            else{
                isUnlock = false;
            }
            // Server theme ids appear to start at 1, so they are shifted down to the local index.
            // For example, game_theme_id 3 is stored at key 2.
            _userData.isUnlockWorld.AddOrReplace<int,bool>(key-1, isUnlock);
        }
        
        _logger.Info("LoadUserInfoFromLocal");
        // Registering before saving means the written account list already contains this user, and
        // the user's data is saved under the fileID the registration settled on. Listeners run
        // only after both files are written.
        RegisterToUserActive();
        SaveUserInfo();
        EventOnFinishSaveAuthInfo();
    }

    /// <summary>
    /// Handles a sign-up response the same way as a login, with two differences. It also resets
    /// when _userData is null, and coin is reset to 0 before the item list is read, so a response
    /// with no item_id 1 leaves a zero balance.
    /// </summary>
    public void ParseSignUpPlayerInfo(JSONObject json){
        if(_userData == null || _userData.usernameCode != Psss.removeQuotes(json["username"].ToString()))
        {
            InitSlotUserData();
        }
        LoadUserInfoFromLocal();
        _userData.coin = 0;
        foreach(JSONObject item in json["mobile_user_info"]["item_list"].list)
        {
            if(item["item_id"].n == 1)
            {
                _userData.coin = item["quantity"].n;
            }
        }
        _logger.Trace("ParseSignUpPlayerInfo");
        _userData.usernameCode = Psss.removeQuotes(json["username"].ToString());
        _userData.sessionKey = Psss.removeQuotes(json["session_key"].ToString());
        _userData.slotLevel = (int)json["mobile_user_info"]["lv"].n;
        if(!json["mobile_user_info"].HasField("exp")){
            _userData.slotExp = 0d;
        }else{
            _userData.slotExp = double.Parse(
                Psss.removeQuotes(json["mobile_user_info"]["exp"].ToString())
            );
        }
          if(string.IsNullOrEmpty(_userData.fileID))
        {
            _userData.fileID = Psss.encodeText(_userData.usernameCode);
        }

        _userData.fbID = string.Empty;

        int key = 0;
        bool isUnlock = false;
        foreach(JSONObject item in json["mobile_user_info"]["unlock_theme"].list)
        {
            key = (int)item["game_theme_id"].n;
            isUnlock = false;
            if(item.HasField("is_unlock"))
            {
                isUnlock = true;
            }
            _userData.isUnlockWorld.AddOrReplace<int,bool>(key-1, isUnlock);
        }

        _logger.Info("LoadUserInfoFromLocal");
        RegisterToUserActive();
        SaveUserInfo();
        EventOnFinishSaveAuthInfo();
    }
    #endregion
    #region Custom get-set

    /// <summary>
    /// Each accessor below reads the current scene name from SlotMachine, caches it in _sceneName,
    /// lower-cases it, and turns it into a theme index through sceneNameList. That scene must
    /// already have been registered by ParseUserInfo.
    /// </summary>
    public double GetSlotBet()
    {
        _sceneName = Singleton<SlotMachine>.Instance.currSceneName;
        int key = _userData.sceneNameList[_sceneName.ToLower()];
        return _userData.betList[key];
    }
 
    public int GetSlotFreespinCount()
    {
        _sceneName = Singleton<SlotMachine>.Instance.currSceneName;
        int key = _userData.sceneNameList[_sceneName.ToLower()];
        return _userData.freespinList[key];
    }

    public int GetSlotFreespinTotal()
    {
        _sceneName = Singleton<SlotMachine>.Instance.currSceneName;
        int key = _userData.sceneNameList[_sceneName.ToLower()];
        return _userData.freespinTotalList[key];
    }

    public double GetSlotFreespinTotalWin()
    {
        _sceneName = Singleton<SlotMachine>.Instance.currSceneName;
        int key = _userData.sceneNameList[_sceneName.ToLower()];
        return _userData.freespinTotalWinList[key];
    }

    public int GetSlotLine()
    {
        _sceneName = Singleton<SlotMachine>.Instance.currSceneName;
        int key = _userData.sceneNameList[_sceneName.ToLower()];
        return _userData.lineList[key];
    }

    /// <summary>
    /// Total bet is the number of lines times the bet per line. For example, 20 lines at 0.5 gives
    /// 10.
    /// </summary>
    public double GetSlotTotalBet()
    {
        _sceneName = Singleton<SlotMachine>.Instance.currSceneName;
        _logger.Trace("GetSlotTotalBet ::" + Singleton<SlotMachine>.Instance.currSceneName);
        int key = _userData.sceneNameList[_sceneName.ToLower()];        
        double totalBet = _userData.lineList[key] * _userData.betList[key];
        return totalBet;
    }

    /// <summary>
    /// The setters change only the in-memory data. The values reach disk at the next SaveUserInfo,
    /// which runs on pause, on quit, or after login.
    /// </summary>
    public void SetSlotBet(double tBet)
    {
        _sceneName = Singleton<SlotMachine>.Instance.currSceneName;
        int key = _userData.sceneNameList[_sceneName.ToLower()];
        _userData.betList[key] = tBet;
    }

    public void SetSlotLine(int tline)
    {
        _sceneName = Singleton<SlotMachine>.Instance.currSceneName;
        int key = _userData.sceneNameList[_sceneName.ToLower()];
        _userData.lineList[key] = tline;
    }
    public void SetFreeSpinCount(int tCount)
    {
       _sceneName = Singleton<SlotMachine>.Instance.currSceneName;
       int key = _userData.sceneNameList[_sceneName.ToLower()];
        _userData.freespinList[key] = tCount;
    }

    public void SetFreeSpinTotal(int tCount)
    {
        _sceneName = Singleton<SlotMachine>.Instance.currSceneName;
        int key = _userData.sceneNameList[_sceneName.ToLower()];
        _userData.freespinTotalList[key] = tCount;
    }

    public void SetFreeSpinTotalWin(double tCount)
    {
        _sceneName = Singleton<SlotMachine>.Instance.currSceneName;
        int key = _userData.sceneNameList[_sceneName.ToLower()];
        _userData.freespinTotalWinList[key] = tCount;
    }

    #endregion
}
