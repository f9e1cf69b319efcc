/*
 * Holds one log line's output text and stack trace, empty by default.
 */
using UnityEngine;

public class LogSave
{
    public string mLogOutput = string.Empty, mLogStack = string.Empty;

    public LogSave() { }
    public LogSave(string pOutput, string pStack)
    {
        mLogOutput = pOutput;
        mLogStack = pStack;
    }
    
}
