// Stand-in for the SmartLocalization plug-in: texts come from Resources/Localization/<language>.txt.
using System.Collections.Generic;

namespace SmartLocalization
{
	/// <summary>
	/// The language file has one "key=value" a line, split at the first '='. Blank lines and lines
	/// starting with '#' are skipped; "\n" in a value stands for a line break.
	/// </summary>
	public class LanguageManager
	{
		private const string DEFAULT_LANGUAGE = "cs-CZ";

		private static LanguageManager sInstance;

		private readonly Dictionary<string, string> mTexts = new Dictionary<string, string>();

		public static LanguageManager Instance
		{
			get
			{
				if (sInstance == null)
				{
					sInstance = new LanguageManager();
					sInstance.ChangeLanguage(DEFAULT_LANGUAGE);
				}
				return sInstance;
			}
		}

		/// <summary>
		/// The plug-in keeps its GameObject across scene loads; this stand-in is no GameObject, so
		/// there is nothing to keep alive.
		/// </summary>
		public static void SetDontDestroyOnLoad()
		{
		}

		public void ChangeLanguage(string languageCode)
		{
			mTexts.Clear();

			UnityEngine.TextAsset file = UnityEngine.Resources.Load("Localization/" + languageCode) as UnityEngine.TextAsset;
			if (file == null)
			{
				UnityEngine.Debug.LogWarning("LanguageManager: no language file Localization/" + languageCode);
				return;
			}

			foreach (string rawLine in file.text.Split('\n'))
			{
				string line = rawLine.TrimEnd('\r');
				if (line.Trim().Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				int split = line.IndexOf('=');
				if (split < 0)
				{
					UnityEngine.Debug.LogWarning("LanguageManager: line without '=' in " + languageCode + ": " + line);
					continue;
				}
				mTexts[line.Substring(0, split).Trim()] = line.Substring(split + 1).Replace("\\n", "\n");
			}
		}

		/// <summary>
		/// An unknown key gives the key itself rather than null, so callers that concatenate or
		/// Replace the text still work, and the missing key shows on screen.
		/// </summary>
		public string GetTextValue(string key)
		{
			string value;
			if (key != null && mTexts.TryGetValue(key, out value))
			{
				return value;
			}
			UnityEngine.Debug.LogWarning("LanguageManager: no text for key " + key);
			return key;
		}

		/// <summary>
		/// There are no recordings: every key gives a blank placeholder clip named after it.
		/// </summary>
		public UnityEngine.AudioClip GetAudioClip(string key)
		{
			return UnityEngine.Host.PlaceholderClip(key);
		}
	}
}
