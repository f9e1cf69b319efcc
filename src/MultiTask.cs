using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Class abstracting task with multiple subtasks .
/// </summary>
public class MultiTask : Task
{
	protected GameObject mContext;
	
	protected string mContextResPath = string.Empty;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="MultiTask"/> class.
	/// </summary>
	public MultiTask()
	{
	}
	
	#region Properties
	
	public string MContextResPath
	{
		get {
			return mContextResPath;
		}
		set {
			mContextResPath = value;
		}
	}
	
	[XmlIgnore]
	public GameObject MContext
	{
		get {
			return mContext;
		}
		set {
			mContext = value;
		}
	}	
	
	#endregion
		
	#region Methods
	
	protected virtual void CreateContext()
	{
		// Resources.Load returns null for an unknown path, so the instantiate after it needs a
		// valid mContextResPath.
		GameObject prefab = (GameObject)Resources.Load(mContextResPath);
		MContext = (GameObject)GameObject.Instantiate(prefab);
		// Parenting to the proxy means the context is destroyed together with the task's game
		// object.
		MContext.transform.parent = Proxy.transform;
	}

	#endregion
}
