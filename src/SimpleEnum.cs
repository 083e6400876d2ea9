/// <summary>
/// Five members, A to E, numbered 0 to 4 starting from the explicit 0.
/// </summary>
public enum SimpleEnum
{
    A = 0, B, C, D, E
}
