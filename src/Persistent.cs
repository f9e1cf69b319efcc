/*
 * Marks this component to be kept across scene loads once Start runs.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Utils/Persistent")]
public class Persistent : FirstScript {

    private void Start() {
        DontDestroyOnLoad(this);
    }

}
