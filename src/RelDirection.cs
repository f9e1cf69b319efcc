/// <summary>
/// Turns relative to a heading; values 1 to 4 follow AbsDirection's order.
/// </summary>
public enum RelDirection
{
    NONE,
    STRAIGHT,
    LEFT,
    BACKWARD,
    RIGHT
}
