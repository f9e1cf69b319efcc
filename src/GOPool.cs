/*
 * Keeps inactive GameObjects in string-keyed lists so they can be reused instead of cloned again.
 * A request looks up its key, which is the prefab's name unless one is passed. If that list holds
 * an object, the request reactivates it; otherwise it clones the prefab and names the clone after
 * the key. PutToPool files an object back under its current name, so that name links a returned
 * object to the list it is later taken from. INSTANCE creates the pool's own GameObject on first
 * use.
 */
using UnityEngine;
using System.Collections.Generic;

public class GOPool : Singleton<GOPool> {

    private Dictionary<string, List<GameObject>> mObjectPool;

    public Dictionary<string, List<GameObject>> ObjectPool {
        get {
            if (mObjectPool == null) {
                mObjectPool = 
                    new Dictionary<string, List<GameObject>>();
            }
            return mObjectPool;
        }
    }

    private Transform mObjectPoolParent;

    public Transform ObjectPoolParent {
        get {
            if (mObjectPoolParent == null) {
                mObjectPoolParent = this.transform;
            }
            return mObjectPoolParent;
        }
    }

    /// <summary>
    /// Builds a GameObject carrying this component when none is set, so callers need not place a
    /// pool in the scene.
    /// </summary>
    public static GOPool INSTANCE {
        get {
            if (instance == null) {
                instance = new GameObject("GameObjectPool")
                    .AddComponent<GOPool>();
            }
            return instance;
        }
        set {
            instance = value;
        }
    }
    
	public GameObject InstantiateGORequest(GameObject pPrefab, 
                                           string pDicKey = "") {
        GameObject instanceObj = null;
        if (pDicKey == string.Empty) {
            pDicKey = pPrefab.name;
        }           
        if (ObjectPool.ContainsKey(pDicKey)) {
            List<GameObject> GOList = ObjectPool[pDicKey];
            // Lists are kept after they empty, so a known key with nothing stored falls through to
            // a fresh clone; index 0 is the object returned longest ago, since PutToPool appends.
            if (GOList.Count > 0) {
                instanceObj = GOList[0];
                GOList.RemoveAt(0);
                instanceObj.gameObject.SetActive(true);
            }
        }
        if (instanceObj == null) {                               
            instanceObj = Instantiate(pPrefab) as GameObject;
            instanceObj.name = pDicKey;
            // A hidden prefab gives a hidden clone, so it is shown as a pooled object is.
            instanceObj.SetActive(true);
        }
        return instanceObj;
    }
    
    public T InstantiateRequest<T>(T pPrefab, string pDicKey = "") 
        where T: MonoBehaviour {
        T instanceObj = null;
        if (pDicKey == string.Empty) {
            pDicKey = pPrefab.name;
        }           
        if (ObjectPool.ContainsKey(pDicKey)) {
            List<GameObject> GOList = ObjectPool[pDicKey];
            if (GOList.Count > 0) {
                instanceObj = GOList[0].GetComponent<T>();
                GOList.RemoveAt(0);
                instanceObj.gameObject.SetActive(true);
            }
        }
        if (instanceObj == null) {                               
            instanceObj = Instantiate(pPrefab) as T;
            instanceObj.name = pDicKey;
        }
        return instanceObj;
    }
    
    public void PutToPool(GameObject pGameObject, 
                          bool pResetTransValue = true) {
        pGameObject.SetActive(false);
        Transform t = pGameObject.transform;
        t.parent = ObjectPoolParent;
        if (pResetTransValue) {
            t.position = Vector3.zero;
            t.localScale = Vector3.one;
            t.rotation = Quaternion.identity;
        }
        List<GameObject> GOList = null;
        // The lookup uses the object's name, so an object renamed after its request goes into a
        // different list.
        if (ObjectPool.ContainsKey(pGameObject.name)) {
            GOList = ObjectPool[pGameObject.name];
        } else {
            GOList = new List<GameObject>();
            ObjectPool.Add(pGameObject.name, GOList);
        }
        // Returning the same object twice leaves one entry, so it cannot be handed out to two
        // requests.
        if (!GOList.Contains(pGameObject)) {
            GOList.Add(pGameObject);
        }
    }

    /// <summary>
    /// Drops the lookup and the static instance, then destroys this component, so a later INSTANCE
    /// access builds a new pool.
    /// </summary>
    public void Clear() {
        ObjectPool.Clear();
        instance = null;
        Destroy(this);
    }

}
