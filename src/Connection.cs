/*
 * Holds shared connection constants (data kind names, the server greeting and master URLs) and a
 * helper that strips ad blocks from server replies.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class Connection : MonoBehaviour
{
    public const string USER_DATA = "user",
        STATS_DATA = "stats",
        DEVICE_DATA = "device",
        LOG_DATA = "log";

    public const string GREETING = "YOUR_SERVER_GREETING";
    public const string MASTER_HOST = "http://www.master-server.example/app/web";
    public const string MASTER_URL = MASTER_HOST + "/master";
    
    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
    
    }

    public static string RemoveAd(string pText) {
        string lExpression = @"<ad>.*</ad>";
        Regex lRegEx = new Regex(lExpression);
        // Singleline lets . cross newlines and .* is greedy, so everything from the first <ad> to
        // the last </ad> is removed: "a<ad>x</ad>b<ad>y</ad>c" becomes "ac".
        return Regex.Replace(pText, lExpression, string.Empty, RegexOptions.Singleline);
    }

}
