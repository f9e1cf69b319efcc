// Stand-in for Unity (UnityEngine): Object, its null semantics, Instantiate and Destroy, and the
// attributes and enums the game's scripts use. The engine loop behind it lives in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	#region Object
	public class Object
	{
		static int sNextId;
		[NonSerialized] internal int mId = ++sNextId;
		[NonSerialized] internal bool mDestroyed;
		internal string mName = string.Empty;

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		public int GetInstanceID()
		{
			return mId;
		}

		/// <summary>A destroyed object compares equal to null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.mDestroyed;
			bool bNull = ReferenceEquals(b, null) || b.mDestroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null && !(other is Object))
			{
				return false;
			}
			return this == o;
		}

		public override int GetHashCode()
		{
			return mId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static void Destroy(Object pObj)
		{
			Host.QueueDestroy(pObj);
		}

		public static void DestroyImmediate(Object pObj)
		{
			Host.DestroyNow(pObj);
		}

		public static void DontDestroyOnLoad(Object pObj)
		{
			GameObject go = pObj as GameObject;
			if (go == null && pObj is Component)
			{
				go = ((Component)pObj).gameObject;
			}
			if (go != null)
			{
				go.transform.root.gameObject.mDontDestroyOnLoad = true;
			}
		}

		public static Object FindObjectOfType(Type pType)
		{
			foreach (Object o in Host.FindObjects(pType))
			{
				return o;
			}
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in Host.FindObjects(typeof(T)))
			{
				list.Add((T)o);
			}
			return list.ToArray();
		}

		public static Object Instantiate(Object pOriginal)
		{
			return Cloner.Clone(pOriginal, null);
		}

		public static Object Instantiate(Object pOriginal, Vector3 pPosition, Quaternion pRotation)
		{
			return Cloner.Clone(pOriginal, t => { t.position = pPosition; t.rotation = pRotation; });
		}

		/// <summary>Lets assets such as materials be copied field by field.</summary>
		internal virtual Object CloneAsset()
		{
			Object copy = (Object)MemberwiseClone();
			copy.mId = ++sNextId;
			return copy;
		}
	}
	#endregion

	#region Cloning
	/// <summary>
	/// Instantiate: clones a whole hierarchy with its components. Serialized fields (public or
	/// [SerializeField]) are copied; references that point inside the cloned hierarchy are remapped to
	/// the clones, lists and arrays are copied, as Unity does.
	/// </summary>
	static class Cloner
	{
		internal static Object Clone(Object pOriginal, Action<Transform> pPlace)
		{
			if (pOriginal == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject rootGo = pOriginal as GameObject;
			if (rootGo == null && pOriginal is Component)
			{
				rootGo = ((Component)pOriginal).gameObject;
			}
			if (rootGo == null)
			{
				return pOriginal.CloneAsset();
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy;
			using (Host.Defer())
			{
				copy = CopyHierarchy(rootGo, null, map);
				copy.name = rootGo.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Key is Component)
					{
						CopyFields((Component)pair.Key, (Component)pair.Value, map);
					}
				}
				if (pPlace != null)
				{
					pPlace(copy.transform);
				}
			}
			return map[pOriginal];
		}

		static GameObject CopyHierarchy(GameObject pSource, Transform pParent, Dictionary<Object, Object> pMap)
		{
			GameObject go = new GameObject(pSource.name);
			go.mActiveSelf = pSource.mActiveSelf;
			go.tag = pSource.tag;
			go.layer = pSource.layer;
			go.isStatic = pSource.mIsStatic;
			pMap[pSource] = go;
			pMap[pSource.transform] = go.transform;
			if (pParent != null)
			{
				go.transform.SetParentLocal(pParent);
			}
			foreach (Component c in pSource.mComponents)
			{
				if (c is Transform)
				{
					continue;
				}
				pMap[c] = go.AddComponentUninitialised(c.GetType());
			}
			foreach (Transform child in pSource.transform.mChildren.ToArray())
			{
				CopyHierarchy(child.gameObject, go.transform, pMap);
			}
			return go;
		}

		static void CopyFields(Component pSource, Component pTarget, Dictionary<Object, Object> pMap)
		{
			for (Type t = pSource.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Unity serializes neither delegates nor multidimensional arrays, so clones do not get them.
					if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType) || (f.FieldType.IsArray && f.FieldType.GetArrayRank() > 1))
					{
						continue;
					}
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
					{
						continue;
					}
					f.SetValue(pTarget, Remap(f.GetValue(pSource), pMap));
				}
			}
		}

		static object Remap(object pValue, Dictionary<Object, Object> pMap)
		{
			Object o = pValue as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return pMap.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = pValue as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length && copy.Rank == 1; i++)
				{
					copy.SetValue(Remap(copy.GetValue(i), pMap), i);
				}
				return copy;
			}
			if (pValue is IList && pValue.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(pValue.GetType());
				foreach (object item in (IList)pValue)
				{
					copy.Add(Remap(item, pMap));
				}
				return copy;
			}
			// A script's own [Serializable] class held by value is copied field by field, as Unity
			// serializes it.
			Type type = pValue == null ? null : pValue.GetType();
			if (type != null && type.IsClass && (type.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(type)
				&& (type.Namespace == null || !type.Namespace.StartsWith("System")))
			{
				object copy = Activator.CreateInstance(type, true);
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null))
						{
							f.SetValue(copy, Remap(f.GetValue(pValue), pMap));
						}
					}
				}
				return copy;
			}
			return pValue;
		}
	}
	#endregion

	#region Attributes
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu path is ignored here, unlike Unity, whose attribute keeps it for the editor's
		/// component menu.
		/// </summary>
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
	#endregion

	#region Enums
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	/// <summary>
	/// Only Cube is defined here, whereas Unity's PrimitiveType also has Sphere, Capsule, Cylinder,
	/// Plane and Quad.
	/// </summary>
	public enum PrimitiveType { Cube }
	public enum LogType { Error, Assert, Warning, Log, Exception }
	/// <summary>The stand-in reports Android, the platform the game ships on.</summary>
	public enum RuntimePlatform { Android, IPhonePlayer }
	/// <summary>
	/// The members are numbered 0 and 1 here, whereas Unity's TextAnchor starts with UpperLeft, so
	/// UpperCenter is 1 and MiddleCenter is 4 there.
	/// </summary>
	public enum TextAnchor { UpperCenter, MiddleCenter }
	public enum TextureFormat { RGB24 }
	public enum AudioRolloffMode { Linear }

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
	#endregion
}
