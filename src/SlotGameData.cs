/// <summary>
/// Declares only two private fields, a float bet and an int line count.
/// </summary>
internal class SlotGameData
{
	private float bet;
	private int line;
}
