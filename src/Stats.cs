/*
 * Holds one play result (time, success fraction, info and creation timestamp) together with the
 * user, game, task and subtask it belongs to. SaveStats fills in the owner fields and queues the
 * object in StatsManager. SaveStatsToDevice appends it to an XML list file that rolls over at the
 * per-file limit, and DataToSend turns the fields into a WWWForm. ArrayForStats formats arrays as
 * bracketed text, and Print gives a readable summary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

[Serializable]
public class Stats
{
    #region Constants
    /// <summary>
    /// Max stats per file limit. For subtask.
    /// </summary>
    public const int STATS_PER_FILE_LIMIT = 300;
    #endregion

    #region Protected Variables
    protected DateTime mSaveDateTimeUtc;
    protected float mTime;
    protected float mSuccess;
    protected int mUserCnt;
    protected string mUsername;
    protected string mGameType;
    protected string mTaskType;
    protected string mSubtaskType;
    protected string mInfo;
    protected int mCreationTimestamp;
    #endregion

    #region Constructors
    /// <summary>
    /// Owner fields stay null and the save time is DateTime's default value; info starts as the
    /// same "noInfo" marker that the four-argument constructor passes on.
    /// </summary>
    public Stats()
    {
        mSaveDateTimeUtc = new DateTime();
        mTime = 0;
        mSuccess = 0;
        mInfo = "noInfo"; //save in stats with message only
        mCreationTimestamp = 0;
    }

    public Stats(int pCreationTimestamp, DateTime pSaveDateTimeUtc, float pTime, float pSuccess)
        : this(pCreationTimestamp, pSaveDateTimeUtc, pTime, pSuccess, "noInfo")
    {
    }

    public Stats(int pCreationTimestamp, DateTime pSaveDateTimeUtc, float pTime, float pSuccess, string pInfo)
    {
        mSaveDateTimeUtc = pSaveDateTimeUtc;
        mTime = pTime;
        mSuccess = pSuccess;
        mInfo = pInfo;
        mCreationTimestamp = pCreationTimestamp;
    }

    //not used anymore for serialization
    public Stats(string pLoadedDatetime, string pLoadedValue)
    {
        // Parses a value such as "12.5#0.8" into time 12.5 and success 0.8, using the invariant
        // culture so the decimal separator is always a dot; a value without '#' throws, and info
        // stays null.
        string[] _parseStats = null;
        char[] separator = { '#' };
        _parseStats = pLoadedValue.Split(separator);

        mSaveDateTimeUtc = Convert.ToDateTime(pLoadedDatetime);
        mTime = float.Parse(_parseStats[0], CultureInfo.InvariantCulture.NumberFormat);
        mSuccess = float.Parse(_parseStats[1], CultureInfo.InvariantCulture.NumberFormat);
    }
    #endregion

    #region Get and Set
    public DateTime SaveDateTimeUtc
    {
        get { return mSaveDateTimeUtc; }
        set { mSaveDateTimeUtc = value; }
    }

    public float TimeOfPlay
    {
        get { return mTime; }
        set { mTime = value; }
    }

    public float Success
    {
        get { return mSuccess; }
        set { mSuccess = value; }
    }

    public int UserCnt
    {
        get { return mUserCnt; }
        set { mUserCnt = value; }
    }

    public string Username
    {
        get { return mUsername; }
        set { mUsername = value; }
    }

    public string GameType
    {
        get { return mGameType; }
        set { mGameType = value; }
    }

    public string TaskType
    {
        get { return mTaskType; }
        set { mTaskType = value; }
    }

    public string SubtaskType
    {
        get { return mSubtaskType; }
        set { mSubtaskType = value; }
    }

    public string Info
    {
        get { return mInfo; }
        set { mInfo = value; }
    }

    public int CreationTimestamp
    {
        get { return mCreationTimestamp; }
        set { mCreationTimestamp = value; }
    }
    #endregion

    #region Stats management
    public void SaveStats(string pUsername, string pGameName, string pTaskName)
    {
        // A call for "defaultUser" returns before any field is set, so that account is never
        // queued.
        if (pUsername == "defaultUser")
            return;

        // UserCnt is looked up by user name and is later sent as the userCnt form field.
        UserCnt = UserManager.GetMaxUsersCnt(pUsername);

        // The object itself is queued only after these fields are set; this overload leaves
        // SubtaskType as it was.
        Username = pUsername;
        GameType = pGameName;
        TaskType = pTaskName;

        //save object to send list
        StatsManager.AddToSend(this);
    }

    /// <summary>
    /// Also records the subtask, which DataToSend includes only when it is non-empty.
    /// </summary>
    public void SaveStats(string pUsername, string pGameName, string pTaskName, string pSubtaskName)
    {
        if (pUsername == "defaultUser")
            return;

        UserCnt = UserManager.GetMaxUsersCnt(pUsername);
        SubtaskType = pSubtaskName;

        Username = pUsername;
        GameType = pGameName;
        TaskType = pTaskName;
        SubtaskType = pSubtaskName;

        //save object to send list
        StatsManager.AddToSend(this);
    }

    /// <summary>
    /// Saves to device in directory structure. Stats array grows upto artificial STATS_PER_FILE_LIMIT
    /// </summary>
    /// <param name='pDirPath'>
    /// Directory path.
    /// </param>
    /// <param name='pFilename'>
    /// Filename.
    /// </param>
    public virtual void SaveStatsToDevice(string pDirPath, string pFilename)
    {
        // pDirPath is appended directly to the stats root, so it needs a trailing slash:
        // "user2/game/" with "task" gives spatialOrientation/stats/user2/game/task.stats, which is
        // the path GetStats reads.
        string _path = StatsManager.STATS_DIRECTORY_PATH + pDirPath;

        //create directory for stats if it's not created
        DataManager.CreateDirectory(_path, true);

        //load old data from xml file or create new list of stats
        List<Stats> _loaded = XmlSerialization.Deserialize<List<Stats>>(DataManager.GetPathFor(_path + pFilename + StatsManager.STATS_EXTENSION));
        // A null load starts a fresh, empty list.
        if (_loaded == null)
        {
            _loaded = new List<Stats>();
        }
        else if (_loaded.Count >= STATS_PER_FILE_LIMIT)
        {
            // At 300 or more entries, the full list is written to a side file named with the
            // current timestamp and a random number, and the main file restarts with only this
            // entry.
            string _name = Clock.TimestampNow() + "_randInt" + Rand.Int(0, 100000);
            XmlSerialization.Serialize(DataManager.GetPathFor(_path + pFilename + "_" + _name + StatsManager.STATS_EXTENSION), _loaded);
            _loaded.Clear();
        }

        //add new stat and save all
        _loaded.Add(this);
        // The whole list is rewritten on every call.
        XmlSerialization.Serialize(DataManager.GetPathFor(_path + pFilename + StatsManager.STATS_EXTENSION), _loaded);
    }

    /// <summary>
    /// Subtask is left out when null or empty and info when null; success and time use
    /// current-culture ToString, and the save time becomes a Clock timestamp.
    /// </summary>
    public WWWForm DataToSend()
    {
        WWWForm form = new WWWForm();
        form.AddField("userCnt", UserCnt);
        form.AddField("username", Username);
        form.AddField("gameType", GameType);
        form.AddField("taskType", TaskType);
        if (SubtaskType != null && SubtaskType != string.Empty)
        {
          form.AddField("subtaskType", SubtaskType);
        }
        if (Info != null)
        {
            form.AddField("info", Info);
        }
        form.AddField("success", Success.ToString());
        form.AddField("time", TimeOfPlay.ToString());
        form.AddField("dateOfSave", Clock.TimestampFrom(SaveDateTimeUtc).ToString());
        form.AddField("creationTimestamp", CreationTimestamp.ToString());
        return form;
    }

    #endregion

    #region Static methods
    /// <summary>
    /// Joins object names as "[a,b,c]"; an empty array gives "[]", and a null array throws.
    /// </summary>
    public static string ArrayForStats(GameObject[] pArray)
    {
        string _returnedString = "[";
        for (int i = 0; i < pArray.Length; i++)
        {
            _returnedString += pArray[i].name;
            if (i != pArray.Length - 1)
                _returnedString += ",";
        }
        _returnedString += "]";
        return _returnedString;
    }

    public static string ArrayForStats(string[] pArray)
    {
        string _returnedString = "[";
        for (int i = 0; i < pArray.Length; i++)
        {
            _returnedString += pArray[i].ToString();
            if (i != pArray.Length - 1)
                _returnedString += ",";
        }
        _returnedString += "]";
        return _returnedString;
    }

    /// <summary>
    /// Integer version: {3, 1, 4} gives "[3,1,4]".
    /// </summary>
    public static string ArrayForStats(int[] pArray)
    {
        string _returnedString = "[";
        for (int i = 0; i < pArray.Length; i++)
        {
            _returnedString += pArray[i].ToString();
            if (i != pArray.Length - 1)
                _returnedString += ",";
        }
        _returnedString += "]";
        return _returnedString;
    }
    #endregion

    /// <summary>
    /// Time and success are rounded up, so 12.2 seconds shows as 13 and a success of 0.834 as 84
    /// percent; the save time is shown in local time.
    /// </summary>
    public string Print() {
      return "Task " + TaskType + " Subtask " + SubtaskType + "\nHrano " + mSaveDateTimeUtc.ToLocalTime() + 
      "\n Cas na ukol: " + Mathf.Ceil(mTime) + "s\n" +
      " Uspesnost: " + Mathf.Ceil(mSuccess*100) + "%";
    }
}
