/// <summary>
/// Raised when the log-in ad boost was claimed, so the boost is evaluated again.
/// </summary>
public class CheckBoostLogInBonus : Singleton<CheckBoostLogInBonus>
{
	public bool isCheckBoostBonus;
}
