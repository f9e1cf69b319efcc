using UnityEngine;

/// <summary>
/// Model koji se uparuje sa svojom senkom.
/// </summary>
public class PairingModel : FirstScript
{
    public const string TAG = "green";
    /// <summary>
    /// Desni shadow.
    /// </summary>
    public GameObject RightShadow;

    /// <summary>
    /// Par od ove figure.
    /// </summary>
    public GameObject Pair;

    /// <summary>
    /// Istoimeni model.
    /// </summary>
    public GameObj model;

    /// <summary>
    /// Chunk nam je na traci
    /// </summary>
    public Chunk Chunk;

    /// <summary>
    /// Početna inicijalizacija za GameObject.
    /// </summary>
    /// <param name="pRightShadow">Desni shdaow(senka).</param>
    public void Init(GameObject pRightShadow)
    {
        RightShadow = pRightShadow;
        model = GetComponent<GameObj>();

        // The tag marks this object as a placed model, which Chunk checks to detect collisions
        // between chunks.
        tag = TAG;
        // A kinematic rigidbody lets this collider produce trigger and raycast events without
        // being moved by physics.
        Rigidbody body = gameObject.AddComponent<Rigidbody>();
        body.isKinematic = true;

        collider.isTrigger = false;
    }

    /// <summary>
    /// Da li objekat ima svog para
    /// </summary>
    public bool HasPair {
        get {
            return Pair != null;
        }
    }

    /// <summary>
    /// Da li je postavljen sa svojim parom.
    /// </summary>
    public bool IsPlacedCorrectly {
        get {
            if (HasPair) 
            {
                // A pairing is correct when the shadow has the same name as this model.
                return Pair.name == name;
            }
            return false;
        }
    }

    /// <summary>
    /// Da li objekat moze da se postavi na neko mesto
    /// </summary>
    /// <returns>
    /// Da li ima nekog na sto se moze staviti samo prednji pogled.
    /// </returns>
    public bool IsPlaceable() 
    {
        RaycastHit hit;
        hit = new RaycastHit();
        // The ray is cast along +z from the collider's center, so only what lies straight behind
        // the model in front view counts.
        Ray ray = new Ray(collider.bounds.center, Vector3.forward);
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, TouchManager.IgnoreRayMask)) 
        {
            Pair = hit.collider.gameObject;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Kada smo postavili sa svojim parom.
    /// </summary>
    public void Place()
    {
        if (HasPair)
        {
            // The occupied shadow's collider is turned off so that other raycasts cannot pair with
            // it.
            Pair.collider.enabled = false;
        }
    }

    /// <summary>
    /// Kada nije postavljen sa svojim parom.
    /// </summary>
    public void Displace()
    {
        if (HasPair) 
        {
            Pair.collider.enabled = true;
            Pair = null;
        }
    }
}
