/*
 * Singleton keeps one scene instance of T. INSTANCE finds one lazily and warns when none exists.
 * Awake destroys the GameObject of any duplicate, and OnDestroy frees the slot.
 */
using UnityEngine;

public class Singleton<T> : FirstScript where T : FirstScript 
{
	protected static T instance;
	
	public static T INSTANCE
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));

				if (instance == null)
				{
					Console.Warning("An instance of " + typeof(T) + " is needed in the scene, but there is none.");
				}
			}
			return instance;
		}
		set
		{
			instance = value;
		}
	}
	
	protected virtual void Awake()
	{
		// The first object to wake owns the slot; later objects of the same type destroy their
		// GameObject.
		if(instance == null){
			instance = INSTANCE;
		}else if(this != instance){
			Destroy(gameObject);
			return;
		}
	}
	
	protected virtual void OnDestroy(){
		// A destroyed duplicate leaves the living instance in place.
		if(instance == this){
			instance = null;
		}
	}
	
	/// <summary>
	/// Checks the stored instance only, without the scene search that INSTANCE performs.
	/// </summary>
	public static bool Exists(){
		return instance != null;	
	}
}
