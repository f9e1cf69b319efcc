// Stand-in for Unity (UnityEngine): Resources (text assets from the Resources folder, prefabs the
// player registered, blank placeholder art for image and audio files) and WWW/WWWForm, which do a
// real HTTP request (the standard http_proxy setting is honoured).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	#region Resources
	public sealed class Resources
	{
		static readonly Dictionary<string, Func<GameObject>> sPrefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> sPrefabs = new Dictionary<string, GameObject>();
		static readonly string[] sImages = { ".png", ".jpg", ".jpeg" };
		static readonly string[] sAudio = { ".wav", ".ogg", ".mp3" };

		internal static void RegisterPrefab(string pPath, Func<GameObject> pBuild)
		{
			sPrefabBuilders[pPath] = pBuild;
			sPrefabs.Remove(pPath);
		}

		static GameObject Prefab(string pPath)
		{
			GameObject go;
			if (!sPrefabs.TryGetValue(pPath, out go))
			{
				go = Host.BuildAsset(sPrefabBuilders[pPath]);
				go.name = Path.GetFileName(pPath);
				sPrefabs[pPath] = go;
			}
			return go;
		}

		/// <summary>A prefab, a TextAsset (.xml, .txt), a placeholder texture or clip; null if none.</summary>
		public static Object Load(string pPath)
		{
			if (sPrefabBuilders.ContainsKey(pPath))
			{
				return Prefab(pPath);
			}
			string full = Path.Combine(Host.ResourcesPath, pPath);
			foreach (string ext in new[] { ".xml", ".txt" })
			{
				if (File.Exists(full + ext))
				{
					return new TextAsset { name = Path.GetFileName(pPath), mText = File.ReadAllText(full + ext) };
				}
			}
			foreach (string ext in sImages.Concat(sAudio))
			{
				if (File.Exists(full + ext))
				{
					return Asset(full + ext);
				}
			}
			return null;
		}

		static Object Asset(string pFile)
		{
			string name = Path.GetFileNameWithoutExtension(pFile);
			if (sAudio.Contains(Path.GetExtension(pFile).ToLowerInvariant()))
			{
				return Host.PlaceholderClip(name);
			}
			return new Texture2D { name = name };
		}

		/// <summary>Every asset of type T in the folder and its subfolders, by name.</summary>
		public static T[] LoadAll<T>(string pPath) where T : Object
		{
			List<Object> found = new List<Object>();
			string prefix = pPath.TrimEnd('/') + "/";
			foreach (string key in sPrefabBuilders.Keys.OrderBy(k => k, StringComparer.Ordinal))
			{
				if (key.StartsWith(prefix))
				{
					found.Add(Prefab(key));
				}
			}
			string dir = Path.Combine(Host.ResourcesPath, pPath);
			if (Directory.Exists(dir))
			{
				foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
				{
					string ext = Path.GetExtension(file).ToLowerInvariant();
					if (sImages.Contains(ext) || sAudio.Contains(ext))
					{
						found.Add(Asset(file));
					}
				}
			}
			return found.OfType<T>().ToArray();
		}

		/// <summary>Nothing is held in memory beyond the objects in use.</summary>
		public static void UnloadUnusedAssets()
		{
		}
	}
	#endregion

	#region WWW
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();

		public void AddField(string pName, string pValue)
		{
			mFields.Add(new KeyValuePair<string, string>(pName, pValue ?? string.Empty));
		}

		public void AddField(string pName, int pValue)
		{
			AddField(pName, pValue.ToString());
		}
	}

	/// <summary>POSTs the form in the background; isDone, text and error as Unity's.</summary>
	public sealed class WWW
	{
		static readonly HttpClient sClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		/// <summary>Requests in flight: while there are any, the Host keeps frames to real time.</summary>
		internal static int sPending;
		readonly Task<string> mRequest;
		string mError;

		public WWW(string pUrl, WWWForm pForm)
		{
			System.Threading.Interlocked.Increment(ref sPending);
			mRequest = Send(pUrl, pForm);
		}

		async Task<string> Send(string pUrl, WWWForm pForm)
		{
			try
			{
				HttpResponseMessage response = await sClient.PostAsync(pUrl, new FormUrlEncodedContent(pForm.mFields)).ConfigureAwait(false);
				string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
				if (!response.IsSuccessStatusCode)
				{
					mError = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				return body;
			}
			catch (Exception e)
			{
				mError = e.Message;
				return string.Empty;
			}
			finally
			{
				System.Threading.Interlocked.Decrement(ref sPending);
			}
		}

		internal bool isDone { get { return mRequest.IsCompleted; } }
		public string error { get { return isDone ? mError : null; } }
		public string text { get { return isDone ? mRequest.Result : string.Empty; } }
	}
	#endregion
}
