// Stand-in for Unity (UnityEngine): colliders as world bounds, raycasts against them honouring layer
// masks, and trigger and collision messages when bounds start, keep or stop overlapping. No
// simulation beyond that: bodies do not fall or move by themselves.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	#region Colliders and bodies
	public class Collider : Component
	{
		bool mEnabled = true;

		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
		public bool isTrigger { get; set; }

		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }

		public Bounds bounds { get { return WorldBounds(transform, LocalCenter, LocalSize); } }

		/// <summary>The world box around a local box, through the transform's rotation and scale.</summary>
		internal static Bounds WorldBounds(Transform pTransform, Vector3 pCenter, Vector3 pSize)
		{
			Bounds b = new Bounds(pTransform.TransformPoint(pCenter), Vector3.zero);
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = pCenter + Vector3.Scale(pSize * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				b.Encapsulate(pTransform.TransformPoint(corner));
			}
			return b;
		}
	}

	public sealed class BoxCollider : Collider
	{
		Vector3 mCenter;
		Vector3 mSize = Vector3.one;

		public Vector3 center { set { mCenter = value; } }
		public Vector3 size { set { mSize = value; } }

		internal override Vector3 LocalCenter { get { return mCenter; } }
		internal override Vector3 LocalSize { get { return mSize; } }
	}

	public sealed class CapsuleCollider : Collider
	{
		Vector3 mCenter;

		public Vector3 center { get { return mCenter; } }

		internal override Vector3 LocalCenter { get { return mCenter; } }
		/// <summary>
		/// The capsule is always a 1 by 2 by 1 box here, with no radius or height to set. Unity
		/// instead sizes a capsule from its radius, height and direction.
		/// </summary>
		internal override Vector3 LocalSize { get { return new Vector3(1f, 2f, 1f); } }
	}

	public sealed class Rigidbody : Component
	{
		public bool freezeRotation { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; }

		/// <summary>No simulation: forces are not applied.</summary>
		public void AddForce(Vector3 pForce)
		{
		}
	}

	public sealed class Collision
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
	}

	public struct RaycastHit
	{
		internal Collider mCollider;
		internal Vector3 mPoint;
		internal float mDistance;

		public Collider collider { get { return mCollider; } }
		public Vector3 point { get { return mPoint; } }
		public float distance { get { return mDistance; } }
		public Transform transform { get { return mCollider == null ? null : mCollider.transform; } }
	}
	#endregion

	#region Physics
	public sealed class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		static readonly HashSet<long> sTouching = new HashSet<long>();

		public static bool Raycast(Ray pRay, out RaycastHit pHit)
		{
			return Raycast(pRay, out pHit, Mathf.Infinity, DefaultRaycastLayers);
		}

		/// <summary>The nearest enabled collider whose world bounds the ray meets.</summary>
		public static bool Raycast(Ray pRay, out RaycastHit pHit, float pDistance, int pLayerMask)
		{
			// Hits are tested against world axis-aligned bounds, and the hit point lies on that
			// box. Unity instead tests each collider's actual shape.
			pHit = new RaycastHit();
			bool found = false;
			foreach (Object o in Host.FindObjects(typeof(Collider)))
			{
				Collider c = (Collider)o;
				float d;
				// As Unity, a collider the ray starts inside is not hit.
				if (c.enabled && ((1 << c.gameObject.layer) & pLayerMask) != 0 && !c.bounds.Contains(pRay.origin) && c.bounds.IntersectRay(pRay, out d)
					&& d <= pDistance && (!found || d < pHit.mDistance))
				{
					found = true;
					pHit = new RaycastHit { mCollider = c, mDistance = d, mPoint = pRay.GetPoint(d) };
				}
			}
			return found;
		}

		public static bool Linecast(Vector3 pStart, Vector3 pEnd, out RaycastHit pHit)
		{
			return Raycast(new Ray(pStart, pEnd - pStart), out pHit, Vector3.Distance(pStart, pEnd), DefaultRaycastLayers);
		}

		static Rigidbody Body(Collider pCollider)
		{
			for (Transform t = pCollider.transform; t != null; t = t.mParent)
			{
				Rigidbody r = t.GetComponent<Rigidbody>();
				if (r != null)
				{
					return r;
				}
			}
			return null;
		}

		/// <summary>Sends OnTriggerEnter/Stay/Exit and OnCollisionEnter for pairs whose bounds meet,
		/// where one of the pair has a Rigidbody, as Unity requires.</summary>
		internal static void Simulate()
		{
			List<Collider> colliders = new List<Collider>();
			bool anyBody = false;
			foreach (Object o in Host.FindObjects(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (c.enabled)
				{
					colliders.Add(c);
					anyBody |= Body(c) != null;
				}
			}
			HashSet<long> now = new HashSet<long>();
			if (anyBody)
			{
				for (int i = 0; i < colliders.Count; i++)
				{
					for (int j = i + 1; j < colliders.Count; j++)
					{
						Collider a = colliders[i], b = colliders[j];
						Rigidbody ra = Body(a), rb = Body(b);
						if ((ra == null && rb == null) || ra == rb || !a.bounds.Intersects(b.bounds))
						{
							continue;
						}
						long key = Key(a, b);
						now.Add(key);
						bool trigger = a.isTrigger || b.isTrigger;
						// Only the enter message is sent for collisions here. OnCollisionStay and
						// OnCollisionExit are never sent, unlike Unity, which sends both.
						if (!sTouching.Contains(key))
						{
							Send(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
						}
						else if (trigger)
						{
							Send(a, b, "OnTriggerStay");
						}
					}
				}
			}
			foreach (long key in sTouching)
			{
				if (!now.Contains(key))
				{
					Collider a = Find(colliders, (int)(key >> 32)), b = Find(colliders, (int)key);
					if (a != null && b != null && (a.isTrigger || b.isTrigger))
					{
						Send(a, b, "OnTriggerExit");
					}
				}
			}
			sTouching.Clear();
			sTouching.UnionWith(now);
		}

		static long Key(Collider a, Collider b)
		{
			return ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID();
		}

		static Collider Find(List<Collider> pColliders, int pId)
		{
			return pColliders.Find(c => c.GetInstanceID() == pId);
		}

		static void Send(Collider a, Collider b, string pMessage)
		{
			bool collision = pMessage == "OnCollisionEnter";
			Deliver(a, collision ? (object)new Collision { mGameObject = b.gameObject } : b, pMessage);
			Deliver(b, collision ? (object)new Collision { mGameObject = a.gameObject } : a, pMessage);
		}

		static void Deliver(Collider pTo, object pArg, string pMessage)
		{
			if (pTo == null)
			{
				return;
			}
			Host.SendMessage(pTo.gameObject, pMessage, pArg);
			Rigidbody body = Body(pTo);
			if (body != null && body.gameObject != pTo.gameObject)
			{
				Host.SendMessage(body.gameObject, pMessage, pArg);
			}
		}
	}
	#endregion
}
