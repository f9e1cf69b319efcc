/*
 * PersistentSingleton extends Singleton so that its instance survives scene loads. Duplicates that
 * appear in later scenes destroy their own GameObject.
 */
using UnityEngine;

public class PersistentSingleton<T> : Singleton<T> where T : FirstScript
{
	public static T INSTANCE
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));

				if (instance == null)
				{
					Debug.LogWarning("An instance of " + typeof(T) + " is needed in the scene, but there is none.");
				}else{
					// An instance found by lookup is also kept across scene loads.
					DontDestroyOnLoad(instance.gameObject);
				}
			}
			return instance;
		}
	}
	
	// Call at the beginning of the child's Awake() virtual function
	protected override void Awake()
	{
		SetInstance(null);
	}
	
	/// <summary>
	/// The first caller claims the slot, and a null argument means the instance is looked up in the
	/// scene. Any other object destroys its own GameObject.
	/// </summary>
	protected void SetInstance(T pInstance)
	{
		if(instance == null)
		{
            if(pInstance == null) {
                instance = INSTANCE;
            } else {
                instance = pInstance;
            }
			DontDestroyOnLoad(instance);
		}else if(this != instance){
			Destroy(gameObject);
			return;
		}
	}
}
