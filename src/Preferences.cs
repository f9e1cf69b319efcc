/*
 * Keeps user preferences in an XML file, loaded lazily through INSTANCE and written back by Save.
 * Load falls back to defaults when nothing can be read and then pushes usersCnt into Config, which
 * loads Config first if needed.
 */
using UnityEngine;

public class Preferences
{
    public bool showHowTo = true, showExtraBtn = true, showSolution = true;
    public int usersCnt;
    public string lastLoginUsername = string.Empty;

    public const string PREFERECES_FILE = "Pref";

    static Preferences instance = null;
    public static Preferences INSTANCE
    {
        get
        {
            if (instance == null)
            {
                instance = Load();
                return instance;
            }
            else 
            {
                return instance;
            }
        }
        set { instance = value; }
    }

    public static Preferences Load()
    {
        Preferences lPref = XmlSerialization.DeserializeThroughText<Preferences>(DataManager.GetPathFor("spatialOrientation/") + PREFERECES_FILE);
        if (lPref == null)
        {
            lPref = new Preferences();
        }
        // Config keeps the larger of this value and UserManager.MaxCnt().
        Config.INSTANCE.MUsersCnt = lPref.usersCnt;
        return lPref;
    }

    public static void Save()
    {
        XmlSerialization.Serialize<Preferences>(DataManager.GetPathFor("spatialOrientation/") + PREFERECES_FILE, instance);
    }
}
