/*
 * Forwards Unity's Start and Update to an ILifecycle Executive, which must be assigned before
 * Start runs, and routes delayed calls back to it by name.
 */
using UnityEngine;

[AddComponentMenu("Scripts/First Script Proxy")]
public class FirstScriptProxy : FirstScript
{
	protected ILifecycle mExecutive;

	protected string mInvokedMethodName;

	public ILifecycle Executive
	{
		get { return mExecutive; }
		set { mExecutive = value; }
	}

	private Transform trans;

	public Transform Trans
	{
		get
		{
			if (trans == null)
			{
				trans = transform;
			}
			return trans;
		}
	}

	public virtual void Start()
	{
		mExecutive.Start();
	}

	public virtual void Update()
	{
		mExecutive.Update();
	}

	public virtual void Invoke(string pMethodName, float pTime)
	{
		// Only one name is kept, so a second Invoke before the first fires replaces it.
		mInvokedMethodName = pMethodName;
		base.Invoke("InvokedMethod", pTime);
	}

	public virtual void InvokedMethod()
	{
		mExecutive.InvokeMethod(mInvokedMethodName);
	}
}
