/*
 * Defines string constants that name the ads for claiming and getting the log-in and big-win
 * bonuses.
 */
using UnityEngine.Advertisements;

public static class ADS
{
    public const string kCLAIM_LOGIN_BONUS = "ClaimLogInBonusAds";
    public const string kGET_LOGIN_BONUS = "GetLogInBonusAds";

    public const string kCLAIM_BIGWIN_BONUS = "ClaimBigWinBonusAds";
    public const string kGET_BIGWIN_BONUS = "GetBigWinBonusAds";
}
