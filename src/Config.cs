/*
 * Keeps one shared set of app settings (an ID, a password string, a data server URL and a user
 * count), loaded lazily from a binary file on first access to INSTANCE. When no file can be read,
 * Load creates the defaults and writes them out at once, so the next start finds a file.
 */
using System;
using UnityEngine;

[Serializable]
public class Config
{
    public const string CONFIG_FILE = "Config";

    public int mID;
    public string mPwd, mDataServerUrl;

    int mUsersCnt;

    public Config()
    {
        mID = -1;
        mPwd = "noPwd";
        mDataServerUrl = string.Empty;
        mUsersCnt = 0;
    }

    static Config instance = null;
    public static Config INSTANCE
    {
        get {
            if (instance == null)
            {
                Load();
            }
            return instance;
        }
        set { instance = value; }
    }

    public int MUsersCnt
    {
        get 
        {
            int lMaxCnt = UserManager.MaxCnt();
            // The stored count never falls below UserManager.MaxCnt(): stored 3 with MaxCnt 5
            // returns 5 and keeps 5, so even reading the property can change the field.
            mUsersCnt = mUsersCnt > lMaxCnt ? mUsersCnt : lMaxCnt;
            return mUsersCnt;
        }
        set {
            int lMaxCnt = UserManager.MaxCnt();
            mUsersCnt = value > lMaxCnt ? value : lMaxCnt;
        }
    }

    public string Print()
    {
        return "ID: " + mID.ToString() +"\nPwd: " + mPwd + "\nDataUrl: " + mDataServerUrl + "\nUsersCnt " + MUsersCnt;
    }

    public static void Load()
    {
        instance = DataManager.LoadFromBinFile<Config>(DataManager.GetPathFor("spatialOrientation/") + CONFIG_FILE);
        if (instance == null)
        {
            instance = new Config();
            Save();
        }
    }

    public static void Save()
    {
        DataManager.SaveToBinFile(DataManager.GetPathFor("spatialOrientation/") + CONFIG_FILE, instance, System.IO.FileMode.Create);
    }

}
