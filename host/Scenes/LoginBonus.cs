public static partial class SceneTable
{
	static void LoginBonus()
	{
	}
}
