/*
 * Keeps the queues of Stats and Error records waiting to be sent. Each queue is loaded lazily from
 * a binary file on first access, capped in size, and written back on SaveToSend. It also reads a
 * user's per-task stats list from XML, and exports a user's stats files as semicolon-separated CSV
 * copies under the export folder.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public static class StatsManager
{
	public const string EXPORT_STATS_DIRECTORY_PATH = "spatialOrientation/export/"; //internal use only
	public const string STATS_DIRECTORY_PATH = "spatialOrientation/stats/";
    public const string TO_SEND = "sts.bst";
	public const string ERROR_TO_SEND = "ets.ber";
	public const string EXPORT_STATS_EXTENSION = ".csv";
	public const string STATS_EXTENSION = ".stats";

	/// <summary>
	/// Dokud se nepristoupi na server avtomaticky se maze starsi poslednici.
	/// </summary>
	public const int SEND_LIMIT = 1000;
	/// <summary>
	/// When the stats queue holds more than SEND_LIMIT entries, the oldest REMOVE_SOME are dropped
	/// before adding: 1001 entries become 901, then 902.
	/// </summary>
	public const int REMOVE_SOME = 100;

	//is send to WWW form.
	static List<Stats> sStatsToSend = null;
	public static List<Stats> SStatsToSend {
		get {
			// The queue is loaded once, on first use; the setter replaces the cached list that
			// later adds and saves work on.
			if (sStatsToSend == null) {
				sStatsToSend = DataManager.LoadListFromBinFile<Stats>(DataManager.GetPathFor(STATS_DIRECTORY_PATH + TO_SEND));
			}
			return sStatsToSend;
		}
		set {
			sStatsToSend = value;
		}
	}

	static List<Error> sErrorsToSend;
	public static List<Error> SErrorsToSend {
		get {
			if (sErrorsToSend == null) {
				sErrorsToSend = DataManager.LoadListFromBinFile<Error>(DataManager.GetPathFor("spatialOrientation/" + ERROR_TO_SEND));
			}
			return sErrorsToSend;
		}
		set {
			sErrorsToSend = value;
		}
	}

	public static void AddToSend(Stats pStat) {
		if (SStatsToSend.Count > SEND_LIMIT) {
			SStatsToSend.RemoveRange(0, REMOVE_SOME);
		}
		SStatsToSend.Add(pStat);
	}

	public static void AddErrorToSend(Error pError) {
		// Errors are capped harder: past 20 entries the two oldest are removed, so 21 becomes 19
		// and then 20.
		if (SErrorsToSend.Count > 20) {
			SErrorsToSend.RemoveRange(0, 2);
		}
		SErrorsToSend.Add(pError);
	}

	public static void SaveToSend() {
		DataManager.CreateDirectory(STATS_DIRECTORY_PATH, true);
		if (SStatsToSend.Count >= 0) {
			// FileMode.Create overwrites the file with the whole queue; errors are then saved
			// under the shared root, not the stats folder.
			DataManager.SaveList<Stats>(DataManager.GetPathFor(STATS_DIRECTORY_PATH + TO_SEND), SStatsToSend, FileMode.Create);
		}
		SaveErrorsToSend();
	}

	public static void SaveErrorsToSend() {
		DataManager.CreateDirectory("spatialOrientation/", true);
		if (SErrorsToSend.Count >= 0) {
			DataManager.SaveList<Error>(DataManager.GetPathFor("spatialOrientation/" + ERROR_TO_SEND), SErrorsToSend, FileMode.Create);
		}
	}

	public static List<Stats> GetStats(string pUsername, string pGameName, string pTaskName)
	{
		// The user folder is the name followed directly by its user count, e.g. "user" with count
		// 2 gives spatialOrientation/stats/user2/game/task.stats; a null load returns an empty
		// list.
		string _path = STATS_DIRECTORY_PATH + pUsername + UserManager.GetMaxUsersCnt(pUsername) +
			"/" + pGameName + "/" + pTaskName + STATS_EXTENSION;
		List<Stats> _loaded = XmlSerialization.DeserializeThroughText<List<Stats>>(DataManager.GetPathFor(_path));
		if (_loaded == null)
		{
			return new List<Stats>();
		}
		else
		{
			return _loaded;
		}
	}

	public static bool ExportStats(User pUser) {
		// Looks in the user's own stats folder, the one SaveUser makes.
		string _pathToDataFolder = pUser.UserFolderPath;
		string _newDirPath = EXPORT_STATS_DIRECTORY_PATH + pUser.Name + "/";
		string _filePath = string.Empty;

		//jsou staty?
		if (Directory.Exists(_pathToDataFolder)) {
			DataManager.CreateDirectory(_newDirPath, true);

			DirectoryInfo _pathToDataFolderDI = new DirectoryInfo(_pathToDataFolder);
			// Searches every subfolder for .stats files, and the method returns true whether or
			// not the user folder exists.
			foreach (FileInfo _fi in _pathToDataFolderDI.GetFiles("*" + STATS_EXTENSION, SearchOption.AllDirectories)) {
				// Files from all subfolders land in one folder, so each name starts with its
				// subfolder's, and files with the same name in two games both stay.
				_filePath = _newDirPath + _fi.Directory.Name + "_" + _fi.Name.Replace(STATS_EXTENSION, EXPORT_STATS_EXTENSION);
				string fileContent = FileExportContent(_fi);
				ExportToFile(fileContent, _filePath);
			}
		}

		return true;
	}

	public static string FileExportContent(FileInfo pFI) {
		FileStream _data = pFI.OpenRead();
		StreamReader _streamReader = new StreamReader(_data);
		string content = _streamReader.ReadToEnd();

		//replace any unwanted string
		content = content.Replace ("NaN", " ");
		// NaN values become blanks, and both ',' and '#' become ';', so the output is separated by
		// semicolons.
		content = content.Replace (",", ";");
		content = content.Replace ("#", ";");

		_streamReader.Close();
		_data.Close();

		return content;
	}

	public static void ExportToFile(string pContent, string pFilename) {
		string _pathSave = DataManager.GetPathFor(pFilename);
		// FileMode.Create replaces any existing export of the same name.
		FileStream _data = new FileStream(_pathSave, FileMode.Create, FileAccess.Write);
		StreamWriter _streamWriter = new StreamWriter(_data);
		_streamWriter.Write(pContent);
		_streamWriter.Close();
		_data.Close();
	}
}
