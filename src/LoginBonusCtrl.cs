/*
 * Runs the login bonus screen and its optional ad boost. Start plays the theme, parses the bonus
 * data, fills five day labels and fires the animation trigger for the current streak day, then
 * queues a server request for ad info. When the dialog event "loginBonus_close" arrives, a
 * coroutine waits one second. It then either offers the ad boost, if the ad id has arrived, or
 * shows the continue buttons. After the ad, CloseAdsEvent leads to a claim request carrying that
 * id, and the claim reply shows the buttons again.
 */
using Ev.Animation;
using GALMEZA.Audio;
using GALMEZA.Dialog;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoginBonusCtrl : MonoBehaviour {

    // -- Editor

    [SerializeField]
    GameObject rootOfLogInBonus;
    [SerializeField]
    Animator logInBonusAnimator;
    [SerializeField]
    Text[] logInBonusTextList;
    [SerializeField]
    GameObject layerBtn;
    [SerializeField]
    GameObject rootofLoading;
    // -- private

    JSONObject loginBonusList;

    int dayCount;

    /// <summary>
    /// Set only by the GetLogInBonusAds reply. If that reply comes later than the one-second wait,
    /// no boost is offered.
    /// </summary>
    bool isFinishGetLogInBonusAd = false;
    int adID;
    /// <summary>
    /// The number of day labels filled, read from keys "1" to "5"; logInBonusTextList needs at
    /// least this many entries.
    /// </summary>
    int maxEntry = 5;

    // Use this for initialization
    void Start () {

        AudioManager.Instance.PlaySound("Sound/select_theme", channel: "BGMMain", volume: Singleton<OptionData>.Instance._data.soundVol, loop: true).Play();


        GameObject normalmode = GameObject.Find("NORMAL MODE");
        JSONObject json=null;
        bool isGetJSONFromServer=true;
        // Without the "NORMAL MODE" object the data comes from a bundled resource and boostBonus
        // is left untouched; with it, the user data's stored JSON is used.
        if (normalmode == null)
        {

            TextAsset fileContent=Resources.Load<TextAsset>("DummyData/GetLogInBonusInfo");
            Debug.Log("LoginBonusCtrl :: "+fileContent.ToString());
            json = new JSONObject(fileContent.ToString());
            isGetJSONFromServer = false;
            Debug.Log("LoginBonusCtrl :: " + json.ToString());

        }
        else
        {
            Debug.Log("LoginBonusCtrl :: " + Singleton<SlotUserManager>.Instance._userData.logInBonusJson.ToString());
            json = new JSONObject(Singleton<SlotUserManager>.Instance._userData.logInBonusJson);
        }
       OnParseLogInBonus(json, isGetJSONFromServer);

       isFinishGetLogInBonusAd = false;
       // The reply comes back through Callback_SuccessfulServerAds with the message
       // GetLogInBonusAds.
       EventManager.QueueEvent(new Ev.ServerAds.ConnectServerEvent("GetLogInBonusAds", 0));
    }

    // Update is called once per frame
    void Update () {
		
	}
    private void OnEnable()
    {
        // Each listener added here is removed in OnDisable, so a disabled screen no longer reacts
        // to dialog, ad or server events.
        EventManager.AddListener<Ev.Animation.DialogEvent>(Callback_LogInBonus);
        EventManager.AddListener<Ev.ServerAds.SucessfulEvent>(Callback_SuccessfulServerAds);
        EventManager.AddListener<Ev.Ads.CloseAdsEvent>(Callback_CloseAds);
    }
    private void OnDisable()
    {
        EventManager.RemoveListener<Ev.Animation.DialogEvent>(Callback_LogInBonus);
        EventManager.RemoveListener<Ev.ServerAds.SucessfulEvent>(Callback_SuccessfulServerAds);
        EventManager.RemoveListener<Ev.Ads.CloseAdsEvent>(Callback_CloseAds);
    }
    void Callback_SuccessfulServerAds(Ev.ServerAds.SucessfulEvent tEvent)
    {    
        if (tEvent.message == "GetLogInBonusAds")
        {
            Debug.Log("Result LogIn --> "+tEvent._result.ToString());

            // The id arrives as a string and is parsed here; int.Parse throws if the string is not
            // a whole number, and the flag then stays false.
            adID =int.Parse(tEvent._result["transaction_watch_ads_id"].str);
            Debug.Log("ADS ID --> "+adID);
            isFinishGetLogInBonusAd = true;

        }
        else if(tEvent.message== "ClaimLogInBonusAds")
        {
            rootofLoading.SetActive(false);
            layerBtn.SetActive(true);
        }

    }
    IEnumerator GetLogInAdsWithDelay()
    {
        // Gives the ad info request one extra second after the dialog closes.
        yield return new WaitForSeconds(1);
        
        if (isFinishGetLogInBonusAd)
        {
            ShowDialogBoost();
        }
        else
        {
           
            layerBtn.SetActive(true);
        }

    }
    void Callback_CloseAds(Ev.Ads.CloseAdsEvent tEvent)
    {
        rootofLoading.SetActive(true);
        // Uses the id stored from the GetLogInBonusAds reply; the loading layer stays visible
        // until the ClaimLogInBonusAds reply hides it.
        EventManager.QueueEvent(new Ev.ServerAds.ConnectServerEvent("ClaimLogInBonusAds", adID));
    }
    void Callback_LogInBonus(Ev.Animation.DialogEvent tEvent)
    {

         if (tEvent.message == "loginBonus_close")
         {
             StartCoroutine(GetLogInAdsWithDelay());
         }
    }
    void ShowDialogBoost()
    {
   GALMEZA.Dialog.BasicMessageBox.Show(
   new GALMEZA.Dialog.BasicMessageBoxInfo(
   headerText: "!!! GOT EXTRA BONUS !!!",
   bodyText: "You got extra boost",
   btns: new[]
   {
                     new GALMEZA.Dialog.ButtonEntryInfo("WATCH    AD", GALMEZA.Dialog.DialogResult.Yes),
                     new GALMEZA.Dialog.ButtonEntryInfo("NO", GALMEZA.Dialog.DialogResult.No),
   }
   ),
   callback: (r) =>
   {
       Debug.Log("Btn Clicked:" + r.ToString());
       // Compares the result's name, so only DialogResult.Yes opens the ad; any other choice shows
       // the buttons.
       if (r.ToString() == "Yes")
       {
           EventManager.QueueEvent(new Ev.Ads.OpenAdsEvent());

       }else
        {
            layerBtn.SetActive(true);
        }
       
       return;
   }

   );
    }

   
    void OnParseLogInBonus(JSONObject result,bool normalMode)
    {
        if (normalMode)
        {
            // Stored as a fraction: a percentage of 20 becomes 0.2.
            Singleton<SlotUserManager>.Instance._userData.boostBonus = result["loginbonus"]["getloginbonus"]["boost_coin_percentage"].n / 100;
        }

        dayCount = (int)result["loginbonus"]["getloginbonus"]["combo_login_day"].n;
        for (int i = 1; i <= maxEntry; i++)
        {
            JSONObject jsonday = result["loginbonus"]["loginbonus_item_list"][i.ToString()];

            // Here the value is scaled up instead: 0.2 becomes 20 and the label reads "20%". The
            // cast drops any fraction.
            int boostPercent = (int)(jsonday["boost_coin_percentage"].n * 100);

            logInBonusTextList[i - 1].text = boostPercent.ToString() + "%";


        }

        rootOfLogInBonus.SetActive(true);
        // Streak day 3 fires the trigger "Day3", so the animator needs a trigger for each possible
        // day count.
        logInBonusAnimator.SetTrigger("Day" + dayCount.ToString());
    }
  

    public void ClickContinue()
    {
        Helper.SFX.ClickSound();
        AudioManager.Instance.StopSound("Sound/select_theme");
        AudioManager.Instance.StopSound("Sound/main_theme_loop");
        Loading.Load("MainMenu");
    }

}
