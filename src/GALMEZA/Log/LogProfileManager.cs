using Newtonsoft.Json;
using GALMEZA.Log;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GALMEZA.Log
{
    /// <summary>
    /// Singleton that holds the loaded profiles. Until the bundled JSON has been loaded,
    /// activeProfile falls back to a default profile.
    /// </summary>
    public class LogProfileManager : Singleton<LogProfileManager>
    {
        #region fields & properities

        private LogProfile _activeProfile;
        private List<ILogAppender> _listAppenders = new List<ILogAppender>();
        private List<LogProfile> _listProfiles = new List<LogProfile>();
        public LogProfile activeProfile
        {
            get
            {
                //如果没有指定激活的profile 时,创建一个新的单一的debug log 输出 为了测试方便
                if (_activeProfile == null)
                {
                    //if any appender was no register the LogProfileManager will add DebugLogAppenders to this profile for test
                    //also this will generate a new profile unnecessasarily 
                    if (_listAppenders == null || _listAppenders.Count == 0)
                    {
                        // This runs only while no appender is registered. The new appender is
                        // added to the list, so later calls skip this step.
                        DebugLogAppender appender = this.gameObject.AddComponent<DebugLogAppender>();
                        _listAppenders.Add(appender);
                    }

                    return LogProfile.DefaultProfile();                    
                }
                return _activeProfile;
            }
        }

        /// <summary>
        /// Load progress. UNASSIGNED lasts until Awake, unInited means ready to load or the
        /// resource was missing, onProgress means the load has started, and Inited means the
        /// profiles are set.
        /// </summary>
        public enum InitState
        {
            UNASSIGNED,
            ///<summary>准备开始初始化</summary>
            unInited,
            ///<summary>正在初始化</summary>
            onProgress,
            ///<summary>初始化完成</summary>
            Inited,
        }

        public InitState initState { get; private set; }
        #endregion


        #region unity

        protected override void Awake()
        {
            base.Awake();
            if (_instance != this)
            {
                //instance!=this -> means this component is not first awake 
                //ans just only assign the last instance to _instance while running Awake() is dangerous
                //DO NOT DO ANYTHING !!
                return;
            }

            //return if initState is not UNASSIGNED
            if (initState != InitState.UNASSIGNED)
            {
                return;
            }
            initState = InitState.unInited;

            //This is just a start of coroutine 
            // ANd the code of routine will run at SomeWhere check location  Coroutine Lifecycle!!
            StartCoroutine(LoadFromResourcesFolder());
        }

        /// <summary>
        /// The state guard stops a second run from starting while one is in progress. The actual
        /// read happens one frame after Awake.
        /// </summary>
        IEnumerator LoadFromResourcesFolder()
        {
            if (initState != InitState.unInited)
                yield break;

            initState = InitState.onProgress;
            yield return null;

            // Resources.Load takes the path without its extension, so this reads
            // Resources/LogProfileManager.json, the file the editor tool writes.
            TextAsset t = Resources.Load<TextAsset>("LogProfileManager");
            if (t == null)
            {
                // With no resource the state goes back to unInited and activeProfile keeps
                // returning the default profile.
                initState = InitState.unInited;
                yield break;
            }
            else
            {
                LogProfileManager_Info info = JsonConvert.DeserializeObject<LogProfileManager_Info>(t.text, new JsonSerializerSettings { ContractResolver = new JsonNet.PrivateSettersContractResolvers.PrivateSetterContractResolver() });

                Init(info);
                initState = InitState.Inited;
                //init end 
                //   ->there we do not  stop the coroutine just let it finish
            }
        }

        void Init(LogProfileManager_Info info)
        {
            _listProfiles = info.listProfiles;
            // This is null when no profile matches activeProfileName, and activeProfile then keeps
            // returning the default profile.
            _activeProfile = info.ActiveProfile();
        }
        #endregion

        #region  do not use this before all struct is determind
        /// <summary>
        /// An unknown name leaves the current profile unchanged. Before loading finishes the list
        /// is empty, so nothing switches, and a later Init replaces the profile from the file.
        /// </summary>
        public void SwitchProfile(string profileName)
        {
            LogProfile pf = _listProfiles.Find((LogProfile p) => { return p.name == profileName; });
            if (pf != null)
            {
                _activeProfile = pf;
            }
        }
        #endregion
    }

}
