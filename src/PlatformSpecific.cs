/*
 * Creates instances of the MobileSpecificScripts and AndroidSpecificPrefabs entries as children of
 * this object at start, then removes only this component, leaving the created children in place.
 */
using UnityEngine;

[AddComponentMenu("Scripts/PlatformSpecific")]
public class PlatformSpecific : FirstScript
{
    public GameObject[] MobileSpecificScripts;
    public GameObject[] AndroidSpecificPrefabs;
    public GameObject[] IOSSpecificPrefabs;

	// Use this for initialization
	void Start ()
    {
        InstantiatePrefabs(MobileSpecificScripts);
        InstantiatePrefabs(AndroidSpecificPrefabs);
        Destroy(this);
	}
    
    /// <summary>
    /// Instantiates the prefabs.
    /// </summary>
    /// <returns><c>true</c>, if prefabs was instantiated, <c>false</c> otherwise.</returns>
    /// <param name="pPlatformSpecificPrefabs">P platform specific prefabs.</param>
    bool InstantiatePrefabs(GameObject[] pPlatformSpecificPrefabs)
    {
        // Null arrays and null entries are skipped; the result is true when at least one instance
        // was created, judged by the last one made.
        GameObject retInstance = null;
        Transform lTransform = transform;
        if (pPlatformSpecificPrefabs != null)
        {
            foreach (GameObject platformSpecificPrefab in pPlatformSpecificPrefabs)
            {
                if (platformSpecificPrefab != null)
                {
                    retInstance = Instantiate(platformSpecificPrefab) as GameObject;
                    retInstance.transform.parent = lTransform;
                }
            }
        }
        return retInstance != null;
    }
}
