/// <summary>
/// Three positions, with Middle set explicitly to 0, so Bottom is 1 and Bottom02 is 2.
/// </summary>
public enum Position {
    Middle = 0,
    Bottom,
    Bottom02,
}
