/*
 * Records an error message, its stack trace and the creation time, and packs them into a form with
 * the fields info, stack and timestamp for upload.
 */
using System;
using UnityEngine;

[Serializable]
public class Error
{
    public int mTimestamp;
    public string mInfo = string.Empty, mStack = string.Empty;

    public Error() { }

    public Error(string pOutput, string pStack)
    {
        mInfo = pOutput;
        mStack = pStack;
        mTimestamp = Clock.TimestampNow();
    }

    public WWWForm DataToSend()
    {
        WWWForm lForm = new WWWForm();
        lForm.AddField("info", mInfo);
        lForm.AddField("stack", mStack);
        lForm.AddField("timestamp", mTimestamp);
        return lForm;
    }

}
