// Stand-in for Unity (UnityEngine): GameObject, Component, Transform, Behaviour and MonoBehaviour,
// with the hierarchy, activation and lifecycle the game's scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	#region GameObject
	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> mComponents = new List<Component>();
		[NonSerialized] internal bool mActiveSelf = true;
		[NonSerialized] internal bool mDontDestroyOnLoad;
		/// <summary>Prefab assets live outside the scene: no lifecycle, not found by Find.</summary>
		[NonSerialized] internal bool mIsAsset;
		[NonSerialized] internal bool mIsStatic;
		string mTag = "Untagged";
		int mLayer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string pName)
		{
			mName = pName;
			mIsAsset = Host.BuildingAsset;
			mComponents.Add(new Transform());
			mComponents[0].mGameObject = this;
			Host.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)mComponents[0]; } }
		/// <summary>
		/// This stub accepts any string, while Unity throws for a tag that is not defined in the
		/// Tag Manager.
		/// </summary>
		public string tag { get { return mTag; } set { mTag = value; } }
		public int layer { get { return mLayer; } set { mLayer = value; } }
		public bool isStatic { set { mIsStatic = value; } }
		public bool activeSelf { get { return mActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.mParent)
				{
					if (!t.gameObject.mActiveSelf)
					{
						return false;
					}
				}
				return !mDestroyed;
			}
		}

		/// <summary>The Unity 3 property: setting it activates the whole hierarchy.</summary>
		public bool active
		{
			set
			{
				foreach (Transform t in transform.GetComponentsInChildren<Transform>(true))
				{
					t.gameObject.mActiveSelf = value;
				}
				Host.RefreshHierarchy(this);
			}
		}

		public void SetActive(bool pValue)
		{
			if (mActiveSelf != pValue)
			{
				mActiveSelf = pValue;
				Host.RefreshHierarchy(this);
			}
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type pType)
		{
			Component c = AddComponentUninitialised(pType);
			Host.Refresh(c);
			return c;
		}

		internal Component AddComponentUninitialised(Type pType)
		{
			Component c = (Component)Activator.CreateInstance(pType, true);
			c.mGameObject = this;
			mComponents.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type pType)
		{
			foreach (Component c in mComponents)
			{
				if (pType.IsInstanceOfType(c) && !c.mDestroyed)
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return transform.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool pIncludeInactive) where T : Component
		{
			return transform.GetComponentsInChildren<T>(pIncludeInactive);
		}

		public static GameObject CreatePrimitive(PrimitiveType pType)
		{
			// Every primitive here gets a BoxCollider and no MeshFilter. Unity adds a MeshFilter
			// with the shape's mesh and a collider that matches the shape, such as a
			// SphereCollider for a sphere.
			GameObject go = new GameObject(pType.ToString());
			go.AddComponent<MeshRenderer>();
			go.AddComponent<BoxCollider>();
			return go;
		}

		/// <summary>Finds an active object by name, or by a path "a/b" from a root.</summary>
		public static GameObject Find(string pName)
		{
			string[] parts = pName.Trim('/').Split('/');
			foreach (GameObject go in Host.LiveObjects())
			{
				if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy)
				{
					continue;
				}
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i > 0 && t.mParent != null && t.mParent.name == parts[i - 1])
				{
					t = t.mParent;
					i--;
				}
				if (i == 0 && (!pName.StartsWith("/") || t.mParent == null))
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string pTag)
		{
			GameObject[] all = FindGameObjectsWithTag(pTag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string pTag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Host.LiveObjects())
			{
				if (go.tag == pTag && go.activeInHierarchy)
				{
					list.Add(go);
				}
			}
			return list.ToArray();
		}
	}
	#endregion

	#region Component
	public class Component : Object
	{
		[NonSerialized] internal GameObject mGameObject;

		public override string name
		{
			get { return mGameObject.name; }
			set { mGameObject.name = value; }
		}

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }
		public Renderer renderer { get { return mGameObject.renderer; } }
		public Collider collider { get { return mGameObject.collider; } }
		public Rigidbody rigidbody { get { return mGameObject.rigidbody; } }

		public T GetComponent<T>() where T : Component
		{
			return mGameObject.GetComponent<T>();
		}

		public Component GetComponent(Type pType)
		{
			return mGameObject.GetComponent(pType);
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = transform.GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return transform.GetComponentsInChildren<T>(false);
		}

		/// <summary>Calls the method on every MonoBehaviour of this GameObject, by reflection.</summary>
		public void SendMessage(string pMethodName, SendMessageOptions pOptions)
		{
			// pOptions is ignored here. Unity, given SendMessageOptions.RequireReceiver and no
			// receiving method, logs an error.
			Host.SendMessage(mGameObject, pMethodName, null);
		}
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled != value)
				{
					mEnabled = value;
					Host.Refresh(this);
				}
			}
		}
	}
	#endregion

	#region Transform
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform mParent;
		[NonSerialized] internal List<Transform> mChildren = new List<Transform>();
		Vector3 mLocalPosition;
		Quaternion mLocalRotation = Quaternion.identity;
		Vector3 mLocalScale = Vector3.one;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				// This stub keeps world position and rotation but leaves localScale as it was,
				// while Unity's parent setter also changes localScale so that the world scale
				// stays the same.
				Vector3 pos = position;
				Quaternion rot = rotation;
				SetParentLocal(value);
				position = pos;
				rotation = rot;
				Host.RefreshHierarchy(gameObject);
			}
		}

		internal void SetParentLocal(Transform pParent)
		{
			if (mParent != null)
			{
				mParent.mChildren.Remove(this);
			}
			mParent = pParent;
			if (pParent != null)
			{
				pParent.mChildren.Add(this);
			}
		}

		internal Transform root
		{
			get
			{
				Transform t = this;
				while (t.mParent != null)
				{
					t = t.mParent;
				}
				return t;
			}
		}

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }

		public Vector3 localEulerAngles { get { return mLocalRotation.eulerAngles; } }

		public Vector3 position
		{
			get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
			set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Vector3 lossyScale
		{
			get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		internal Vector3 TransformPoint(Vector3 pLocal)
		{
			return position + rotation * Vector3.Scale(lossyScale, pLocal);
		}

		internal Vector3 InverseTransformPoint(Vector3 pWorld)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (pWorld - position);
			Vector3 scale = lossyScale;
			return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
		}

		static float Divide(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		public void Rotate(Vector3 pEulerAngles)
		{
			mLocalRotation = mLocalRotation * Quaternion.Euler(pEulerAngles);
		}

		public void Rotate(float pX, float pY, float pZ)
		{
			Rotate(new Vector3(pX, pY, pZ));
		}

		public void Rotate(Vector3 pAxis, float pAngle)
		{
			mLocalRotation = mLocalRotation * Quaternion.AngleAxis(pAngle, pAxis);
		}

		public void LookAt(Vector3 pTarget)
		{
			Vector3 dir = pTarget - position;
			if (dir != Vector3.zero)
			{
				rotation = Quaternion.LookRotation(dir);
			}
		}

		public Transform FindChild(string pName)
		{
			Transform t = this;
			foreach (string part in pName.Split('/'))
			{
				t = t.mChildren.Find(c => c.name == part);
				if (t == null)
				{
					return null;
				}
			}
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			return mChildren.ToArray().GetEnumerator();
		}

		internal T[] GetComponentsInChildren<T>(bool pIncludeInactive) where T : Component
		{
			List<T> list = new List<T>();
			Collect(list, pIncludeInactive);
			return list.ToArray();
		}

		void Collect<T>(List<T> pList, bool pIncludeInactive) where T : Component
		{
			if (!pIncludeInactive && !gameObject.mActiveSelf)
			{
				return;
			}
			foreach (Component c in gameObject.mComponents)
			{
				if (c is T && !c.mDestroyed)
				{
					pList.Add((T)c);
				}
			}
			foreach (Transform child in mChildren)
			{
				child.Collect(pList, pIncludeInactive);
			}
		}
	}
	#endregion

	#region MonoBehaviour
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool mAwoken;
		[NonSerialized] internal bool mLive;
		[NonSerialized] internal bool mStarted;

		public void Invoke(string pMethodName, float pTime)
		{
			Host.AddInvoke(this, pMethodName, pTime, -1f);
		}

		public void InvokeRepeating(string pMethodName, float pTime, float pRepeatRate)
		{
			Host.AddInvoke(this, pMethodName, pTime, pRepeatRate);
		}

		public void CancelInvoke(string pMethodName)
		{
			Host.CancelInvoke(this, pMethodName);
		}

		public Coroutine StartCoroutine(IEnumerator pRoutine)
		{
			return Host.StartCoroutine(this, pRoutine);
		}

		public Coroutine StartCoroutine(string pMethodName)
		{
			return Host.StartCoroutine(this, (IEnumerator)Host.Call(this, pMethodName));
		}

		public void StopAllCoroutines()
		{
			Host.StopCoroutines(this);
		}

		public static void print(object pMessage)
		{
			Debug.Log(pMessage);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal object mWaitingFor;
		internal bool mDone;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;

		public WaitForSeconds(float pSeconds)
		{
			mSeconds = pSeconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
	#endregion
}
