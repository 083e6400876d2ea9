/// <summary>
/// Holds compile-time constants: a world count of 8, the resource and save file names for level,
/// point, user, slot, product and balance data, a version string, and a payout cap of 5.
/// </summary>
public class config
{
	public const int AMOUNT_WORLD = 8;
	public const string FILENAME_LEVEL_INFO  = "SMLevelInfo";
	public const string FILENAME_POINT_INFO  = "SMPointInfo";
	public const string FILENAME_TEMPLATE_USER_INFO  = "SMUserInfo";
    public const string FILENAME_SLOT_INFO  = "SMSlotInfo";

	public const string FILENAME_USER_INFO = "SMUserInfo.dat";
	public const string FILENAME_USER_ACTIVE_INFO = "SMUserActiveInfo.dat";
	public const string FILENAME_PRODUCT_INFO = "SMProductInfo.txt";
	public const string FILENAME_BALANCE_INFO = "SMBalance.txt";

	public const string GAME_VERSION = "0.01";
	public const int MAX_PAYOUT = 5;
}
