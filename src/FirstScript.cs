using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Interface lookups use GetComponent(Type) with as, so a missing component yields null instead of
/// throwing.
/// </summary>
public class FirstScript : MonoBehaviour
{
	public I GetInterfaceComponent<I>() where I : class
	{ 
		return GetComponent(typeof(I)) as I; 
	}

	/// <summary>
	/// Every MonoBehaviour is checked, and GetComponent returns the first match on its GameObject.
	/// A GameObject with several behaviours gives that component once.
	/// </summary>
	public static List<I> FindObjectsOfInterface<I>() where I : class
	{
		MonoBehaviour[] monoBehaviours = FindObjectsOfType<MonoBehaviour>();
		List<I> list = new List<I>();
		
		foreach(MonoBehaviour behaviour in monoBehaviours)
		{
			I component = behaviour.GetComponent(typeof(I)) as I;
			
			if(component != null && !list.Contains(component))
			{
				list.Add(component);
			}
		}
		
		return list;
	}

	/// <summary>
	/// This returns the first match in FindObjectsOfType order, or null when there is none.
	/// </summary>
	public static I FindObjectOfInterface<I>() where I : class
	{
		MonoBehaviour[] monoBehaviours = FindObjectsOfType<MonoBehaviour>();

		foreach(MonoBehaviour behaviour in monoBehaviours)
		{
			I component = behaviour.GetComponent(typeof(I)) as I;
			
			if(component != null)
			{
				return component;
			}
		}
		
		return null;
	}
}
