/// <summary>
/// One value handed out by an ITestProvider to the debug test code.
/// </summary>
public class TestItem
{
}
