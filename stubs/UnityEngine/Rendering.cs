// Stand-in for Unity (UnityEngine): camera math, renderers, materials, textures, animators and audio.
// Nothing is drawn or heard: values are held, clips tell the player their names, and animator states
// send the events the player gave them once they have played for their nominal length.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	#region Camera
	/// <summary>A perspective camera with a 60 degree vertical field of view.</summary>
	public sealed class Camera : Behaviour
	{
		const float FieldOfView = 60f;
		Rect mRect = new Rect(0f, 0f, 1f, 1f);

		public Rect rect { get { return mRect; } set { mRect = value; } }
		public int pixelWidth { get { return (int)(Screen.width * mRect.width); } }
		public int pixelHeight { get { return (int)(Screen.height * mRect.height); } }

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Object o in Host.FindObjects(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.tag == "MainCamera")
					{
						return c;
					}
				}
				return null;
			}
		}

		float TanHalf { get { return Mathf.Sin(FieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(FieldOfView * 0.5f * Mathf.Deg2Rad); } }
		float Aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }

		/// <summary>Camera-space direction (z = 1) through a screen point.</summary>
		Vector3 Direction(Vector3 pScreen)
		{
			Vector3 v = ScreenToViewportPoint(pScreen);
			return new Vector3((v.x * 2f - 1f) * TanHalf * Aspect, (v.y * 2f - 1f) * TanHalf, 1f);
		}

		public Ray ScreenPointToRay(Vector3 pScreen)
		{
			return new Ray(transform.position, transform.rotation * Direction(pScreen));
		}

		public Vector3 ScreenToViewportPoint(Vector3 pScreen)
		{
			return new Vector3((pScreen.x - mRect.x * Screen.width) / pixelWidth, (pScreen.y - mRect.y * Screen.height) / pixelHeight, pScreen.z);
		}

		/// <summary>z of the screen point is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 pScreen)
		{
			return transform.position + transform.rotation * (Direction(pScreen) * pScreen.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 pWorld)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (pWorld - transform.position);
			float z = local.z == 0f ? 0.0001f : local.z;
			float vx = (local.x / (z * TanHalf * Aspect) + 1f) * 0.5f;
			float vy = (local.y / (z * TanHalf) + 1f) * 0.5f;
			return new Vector3(mRect.x * Screen.width + vx * pixelWidth, mRect.y * Screen.height + vy * pixelHeight, local.z);
		}

		/// <summary>Nothing is rendered, so there is nothing to replace.</summary>
		public void SetReplacementShader(Shader pShader, string pReplacementTag)
		{
		}
	}
	#endregion

	#region Renderers and assets
	public class Renderer : Component
	{
		bool mEnabled = true;
		Material mMaterial;

		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
		public bool castShadows { get; set; }
		public bool receiveShadows { get; set; }

		public Material material
		{
			get
			{
				if (mMaterial == null)
				{
					mMaterial = new Material { name = name };
				}
				return mMaterial;
			}
			set { mMaterial = value; }
		}

		public Material sharedMaterial { get { return material; } set { mMaterial = value; } }

		/// <summary>A unit cube at the transform, scaled with it.</summary>
		public Bounds bounds { get { return Collider.WorldBounds(transform, Vector3.zero, Vector3.one); } }
	}

	public sealed class MeshRenderer : Renderer
	{
	}

	public sealed class LineRenderer : Renderer
	{
		readonly Dictionary<int, Vector3> mPositions = new Dictionary<int, Vector3>();
		float mStartWidth, mEndWidth;

		public void SetPosition(int pIndex, Vector3 pPosition)
		{
			mPositions[pIndex] = pPosition;
		}

		public void SetWidth(float pStart, float pEnd)
		{
			mStartWidth = pStart;
			mEndWidth = pEnd;
		}
	}

	public class Material : Object
	{
		public Color color { get; set; }
		public Texture mainTexture { get; set; }

		internal Material()
		{
			color = Color.white;
		}
	}

	public sealed class Shader : Object
	{
	}

	public class Texture : Object
	{
		internal int mWidth = 1, mHeight = 1;

		public int width { get { return mWidth; } }
		public int height { get { return mHeight; } }
	}

	public sealed class Texture2D : Texture
	{
		byte[] mData;

		internal Texture2D()
		{
		}

		public Texture2D(int pWidth, int pHeight)
		{
			mWidth = pWidth;
			mHeight = pHeight;
		}

		public Texture2D(int pWidth, int pHeight, TextureFormat pFormat, bool pMipmap) : this(pWidth, pHeight)
		{
		}

		/// <summary>There is no frame buffer: the pixels read are blank.</summary>
		public void ReadPixels(Rect pSource, int pDestX, int pDestY, bool pRecalculateMipMaps)
		{
		}

		public void Apply()
		{
		}

		/// <summary>Keeps the bytes; a PNG's size is read from its header.</summary>
		public bool LoadImage(byte[] pData)
		{
			mData = pData;
			if (pData != null && pData.Length >= 24 && pData[1] == 'P' && pData[2] == 'N' && pData[3] == 'G')
			{
				mWidth = (pData[16] << 24) | (pData[17] << 16) | (pData[18] << 8) | pData[19];
				mHeight = (pData[20] << 24) | (pData[21] << 16) | (pData[22] << 8) | pData[23];
			}
			return pData != null;
		}

		public byte[] EncodeToPNG()
		{
			return mData ?? new byte[0];
		}
	}

	public sealed class TextAsset : Object
	{
		internal string mText;

		public string text { get { return mText; } }
	}

	public sealed class RenderSettings
	{
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static float fogDensity { get; set; }
	}
	#endregion

	#region Animator
	public struct AnimatorStateInfo
	{
		internal float mLength;

		public float length { get { return mLength; } }
	}

	public sealed class AnimationClip : Object
	{
	}

	/// <summary>
	/// Records the state, triggers and bools it is given. There is no animation data: a state lasts
	/// its nominal length, and an event the player gave a state is sent (SendMessage) once the state
	/// has played that long.
	/// </summary>
	public sealed class Animator : Behaviour
	{
		public const float StateLength = 1f;
		static readonly List<Animator> sAnimators = new List<Animator>();

		internal Dictionary<string, string> mEvents = new Dictionary<string, string>();
		internal Dictionary<string, string> mTransitions = new Dictionary<string, string>();
		[NonSerialized] internal List<string> mTriggers = new List<string>();
		[NonSerialized] internal Dictionary<string, bool> mBools = new Dictionary<string, bool>();
		[NonSerialized] internal string mState = string.Empty;
		[NonSerialized] float mEnteredAt;
		[NonSerialized] bool mEventSent;

		public float speed { get; set; }

		public Animator()
		{
			speed = 1f;
		}

		/// <summary>The player's part: an event a state sends, and the state a trigger leads to.</summary>
		public void AddStateEvent(string pState, string pMethod)
		{
			mEvents[pState] = pMethod;
		}

		public void AddTransition(string pTrigger, string pState)
		{
			mTransitions[pTrigger] = pState;
		}

		void Enter(string pState)
		{
			mState = pState;
			mEnteredAt = Time.time;
			mEventSent = false;
			if (!sAnimators.Contains(this))
			{
				sAnimators.Add(this);
			}
		}

		public void Play(string pState)
		{
			Enter(pState);
		}

		public void Play(string pState, int pLayer, float pNormalizedTime)
		{
			Enter(pState);
		}

		public void CrossFade(string pState, float pTransitionDuration)
		{
			Enter(pState);
		}

		public void CrossFade(string pState, float pTransitionDuration, int pLayer)
		{
			Enter(pState);
		}

		public void CrossFade(string pState, float pTransitionDuration, int pLayer, float pNormalizedTime)
		{
			Enter(pState);
		}

		public void SetTrigger(string pName)
		{
			mTriggers.Add(pName);
			string state;
			if (mTransitions.TryGetValue(pName, out state))
			{
				Enter(state);
			}
		}

		public void SetBool(string pName, bool pValue)
		{
			mBools[pName] = pValue;
			string state;
			if (pValue && mTransitions.TryGetValue(pName, out state))
			{
				Enter(state);
			}
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int pLayer)
		{
			return new AnimatorStateInfo { mLength = StateLength };
		}

		/// <summary>Sends the events of states that have played their length.</summary>
		internal static void Advance()
		{
			sAnimators.RemoveAll(a => a == null);
			foreach (Animator a in sAnimators.ToArray())
			{
				string method;
				if (!a.mEventSent && a.gameObject.activeInHierarchy && Time.time - a.mEnteredAt >= StateLength / Math.Max(a.speed, 0.0001f)
					&& a.mEvents.TryGetValue(a.mState, out method))
				{
					a.mEventSent = true;
					Host.SendMessage(a.gameObject, method, null);
				}
			}
		}
	}
	#endregion

	#region Audio
	public sealed class AudioClip : Object
	{
		internal float mLength;

		public float length { get { return mLength; } }
	}

	/// <summary>Plays for the clip's length in game time, and tells the player the clip's name.</summary>
	public sealed class AudioSource : Behaviour
	{
		[NonSerialized] float mEndTime;
		[NonSerialized] bool mPlaying;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public AudioRolloffMode rolloffMode { get; set; }
		public float volume { get; set; }

		public AudioSource()
		{
			volume = 1f;
		}

		public bool isPlaying { get { return mPlaying && clip != null && (loop || Time.time < mEndTime); } }

		public void Play()
		{
			Play(0);
		}

		/// <summary>The delay is in samples at 44.1 kHz.</summary>
		public void Play(ulong pDelay)
		{
			if (clip == null)
			{
				return;
			}
			mPlaying = true;
			mEndTime = Time.time + pDelay / 44100f + clip.length;
			Host.ReportClip(clip.name);
		}

		public void Pause()
		{
			mPlaying = false;
		}

		public void Stop()
		{
			mPlaying = false;
		}
	}
	#endregion
}
