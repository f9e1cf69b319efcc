/// <summary>
/// An interval which has a lower bound and an upper bound.
/// </summary>
public class Interval
{
    public IntVar LowerBound;
    public IntVar UpperBound;

    /// <summary>
    /// Constructs a new empty interval.
    /// </summary>
    public Interval()
    {
        // Each bound gets its own new IntVar, so neither field starts out null.
        LowerBound = new IntVar();
        UpperBound = new IntVar();
    }

    /// <summary>
    /// Constructs an interval.
    /// </summary>
    /// <param name="lowerBound">Lower bound of the interval.</param>
    /// <param name="upperBound">Upper bound of the interval.</param>
    public Interval(IntVar lowerBound, IntVar upperBound)
    {
        LowerBound = lowerBound;
        UpperBound = upperBound;
    }

    
    /// <summary>
    /// Returns whether the value of the interval is unknown.
    /// </summary>
    /// <returns>True if the value is unknown, false otherwise.</returns>
    public bool IsUnknown
    {
        get
        {
            // The interval counts as unknown as soon as either bound is unknown.
            return LowerBound.IsUnknown || UpperBound.IsUnknown;
        }
    }

    /// <summary>
    /// Calculates and returns the difference between the upper and lower bound.
    /// </summary>
    /// <returns>The difference between the upper and lower bound.</returns>
    public int BoundDifference()
    {
        // For bounds 3 and 7 this gives 4. The order of the bounds is not checked, so an upper
        // bound below the lower one gives a negative result.
        return UpperBound.Value - LowerBound.Value;
    }

    /// <summary>
    /// Returns a string that represents the current interval.
    /// </summary>
    /// <returns>A string that represents the current interval.</returns>
    public override string ToString()
    {
        return string.Format("LowerBound " + LowerBound + ", UpperBound" + UpperBound);
    }
}
