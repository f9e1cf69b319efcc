/*
 * Names three difficulty levels as an enum and as matching strings; abstract with a protected
 * constructor, so only subclasses construct it.
 */
using System;

public abstract class DifficultyLevel
{
    #region Enumerator

    public enum Type { Low, Medium, High };
    #endregion

    #region Constants

    public const string Low = "Low";
    public const string Medium = "Medium";
    public const string High = "High";
    #endregion

    #region Constructor
    protected DifficultyLevel()
    {

    }
    #endregion
}
