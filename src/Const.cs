/// <summary>
/// Shared constants: preference key strings, request address strings, the bonus hour count and
/// level cap, gameplay scene names and quest action names. Sibling classes below hold flags, item
/// ids and dialog text.
/// </summary>
public static class Const
{
    public const string kPPKEY_PLAYER_EXP = "player_exp";

    public const string kPPKEY_SOUND_VOLUMN = "setting_sound_volumn";
    public const string kPPKEY_NOTIFICATION = "setting_notification";

    public const string kPPKEY_FIRST_TIME = "setting_firsttime";
    public const string kPPKEY_DAILYBONUS = "daily_bonus";
    public const string kPPKEY_DAILYBONUS_RESET = "daily_bonus_reset";
    public const string kPPKEY_DAILYBONUS_DATE = "daily_bonus_Date";
    public const string kPPKEY_FRIEND_LIST = "friend_list";

    public const string kURL_IAP_CAN_PURCHASE = "www.google.com";
    public const string kURL_IAP_CONFIRM_PURCHASE = "www.google.com";
    public const string kURL_DAILY_BONUS = "www.google.com";

    /// <summary>
    /// Both are declared as double rather than int, so any arithmetic with them is done in floating
    /// point.
    /// </summary>
    public const double kDAILY_BONUS_HR = 4;
    public const double kMAX_LEVEL = 22;
    
    /// <summary>
    /// If these are used for loading scenes by name, each string must match a scene name exactly,
    /// including case and underscore.
    /// </summary>
    public const string kSCENE_GP_GALAXY = "GamePlay_Galaxy";
    public const string kSCENE_GP_AFRICA = "GamePlay_Africa";
    public const string kSCENE_GP_BLIT = "GamePlay_Blit";
    public const string kSCENE_GP_BURNOUT = "GamePlay_Burnout";
    public const string kSCENE_GP_NINJA = "GamePlay_Ninja";
    public const string kSCENE_GP_WESTERN = "GamePlay_Western";
    public const string kSCENE_GP_WIZARD = "GamePlay_Wizard";
    public const string kSCENE_GP_ZOMBIE = "GamePlay_Zombie";
    
    public const string kGET_DAILY_QUEST = "GetDailyQuest";
    public const string kCLAIM_DAILY_QUEST = "ClaimDailyQuest";
}

/// <summary>
/// Being const, these flags are fixed at compile time, so code that branches on them changes only
/// after a rebuild.
/// </summary>
public static class Flag
{
    public const bool kFLAG_DEBUG_USE_MOCK_UP_DAILY_REQ = true;
    public const bool kFLAG_DEBUG_USE_MOCK_UP_IAP_SERVER = true;
}

/// <summary>
/// Item ids are strings, not numbers, so comparisons with them are string matches: "02" is not
/// equal to "2".
/// </summary>
public static class ITEM_ID
{
    public const string kNON_DAILY_BONUS = "1";
    public const string kFRIEND_INVITE_REWARD = "2";
    public const string kFRIEND_GIFT = "3";
}

/// <summary>
/// Literal English button labels and message texts.
/// </summary>
public static class Msg
{
    public const string kMSG_OK = "OK";
    public const string kMSG_YES = "YES";
    public const string kMSG_NO = "NO";
    public const string kMSG_RETRY = "RETRY";

    public const string kMSG_UNABLE_TO_CONNECT_TO_SERVER = "Unable to connect server.";
    public const string kMSG_PURCHASE_FAILED = "Purchase failed.";

    public const string kMSG_FB_LOGOUT_ARE_YOU_SURE = "Do you want to log out from Facebook?";
}
