/*
 * Posts a user's email and message to the mail URL in a coroutine and reports progress through
 * Status. SendUserMessage sets SENDING, schedules Timeout and starts the request; the reply has ad
 * blocks stripped and is parsed as an XML NetMessage. Timeout only changes a status still SENDING,
 * but a reply arriving later still overwrites it.
 */
using UnityEngine;
using System.Collections;

public class UserMessageConnection : FirstScript
{
    public const string MAIL_URL = "http://www.master-server.example/app/web/userMessage";

    WWW mDownload;

    string mEmail;
    string mContent;

    ConnectionStatus mStatus;

    public ConnectionStatus Status
    {
        get { return mStatus; }
        set { mStatus = value; }
    }

    public void SendUserMessage(string pEmail, string pContent, float pTimeout)
    {
        mContent = pContent;
        mEmail = pEmail;
        mStatus = ConnectionStatus.SENDING;
        Invoke("Timeout", pTimeout);

        // Started by name, so the string must match the coroutine method below.
        StartCoroutine("MessageCoroutine");
    }

    IEnumerator MessageCoroutine()
    {
        WWWForm lForm = new WWWForm();
        lForm.AddField("greeting", Connection.GREETING);
        lForm.AddField("appID", -1);
        lForm.AddField("appCode", "spa");
        lForm.AddField("email", mEmail);
        lForm.AddField("content", mContent);

        mDownload = new WWW(MAIL_URL, lForm);

        yield return mDownload;
        if (mDownload.error != null && mDownload.error != string.Empty)
        {
            mStatus = ConnectionStatus.NOT_SENT;
            Console.Log("Error downloading: " + mDownload.error, true);
        }
        else
        {
            NetMessage lMessage = XmlSerialization.DeserializeFromText<NetMessage>(Connection.RemoveAd( mDownload.text));
            if (lMessage != null)
            {
                Console.Log(lMessage.mMessage, true);
                // A parsed reply with mOK false leaves the status as it was.
                if (lMessage.mOK)
                {
                    mStatus = ConnectionStatus.SENT;
                    // A qualifying reply upgrades SENT to BONUS_UNLOCKED.
                    if (Economy.CheckRightForBonus(lMessage))
                    {
                        mStatus = ConnectionStatus.BONUS_UNLOCKED;
                    }
                }
            } else
            {
                mStatus = ConnectionStatus.NOT_SENT;
                Console.Log(mDownload.text, true);
            }
        }
    }

    public void Timeout()
    {
        if (mStatus == ConnectionStatus.SENDING)
        {
            mStatus = ConnectionStatus.TIMEOUT;
        }
    }
}
