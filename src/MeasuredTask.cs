using System;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Class for measured task.
/// </summary>
public abstract class MeasuredTask : Measured, IAudioObserver, ILifecycle
{
	protected MeasuredTask()
	{
	
	}
	
	#region Variables
	
	/// <summary>
	/// Task script proxy.
	/// </summary>
	protected FirstScriptProxy mProxy;

	/// <summary>
	/// Task transform.
	/// </summary>
	protected Transform trans;

	/// <summary>
	/// Determins if the task is evaluating or not
	/// </summary>
	[XmlIgnore]
	public bool evaluating;

	/// <summary>
	/// True if the task is already finished.
	/// </summary>
	protected bool mFinished;
	
	public const String SETTING_EXTENTION = ".xml";

	#endregion
	
	#region Properties

	/// <summary>
	/// Gets or sets the script proxy.
	/// </summary>
	/// <value>Script proxy.</value>
	[XmlIgnore]
	public FirstScriptProxy Proxy {
		get {
			return mProxy;
		}
		set {
			mProxy = value;
		}
	}

	/// <summary>
	/// Gets the transform of the task, taken from the proxy on first access.
	/// </summary>
	[XmlIgnore]
	public Transform Trans {
		get {
			if (trans == null) {
				// The transform is cached on first read, so Proxy must be set before Trans is
				// used.
				trans = mProxy.transform;
			}
			return trans;
		}
	}

	/// <summary>
	/// Sets if the object is Finished.
	/// </summary>
	[XmlIgnore]
	public bool IsFinished {
		get {
			return mFinished;
		}
		set {
			mFinished = value;
		}
	}
	
	#endregion
	
	#region Methods

	/// <summary>
	/// Starts the task and restarts its stats.
	/// </summary>
	public virtual void Start()
	{
		RestartStats();
	}
	
	/// <summary>
	/// Called every frame.
	/// </summary>
	public virtual void Update()
	{
	
	}
	
	/// <summary>
	/// Gives the instruction of the task.
	/// </summary>
	public virtual void Instruction()
	{
	}

	/// <summary>
	/// Method is invoked when audio start playing.
	/// </summary>
	/// <param name="pAudioBox">Audio box container.</param>
	public virtual void NotifyOnAudioPlay(AudioBox pAudioBox) {}

	/// <summary>
	/// Method is invoked when audio finish playing.
	/// </summary>
	/// <param name="pAudioBox">Audio box container.</param>
	public virtual void NotifyOnAudioFinish(AudioBox pAudioBox) {}
	
	/// <summary>
	/// Repeats the instruction of the task.
	/// </summary>
	public virtual void RepeatInstruction()
	{
	}
	
	/// <summary>
	/// Evaluates the task.
	/// </summary>
	public virtual void Evaluate()
	{
	}
	
	/// <summary>
	/// Pauses the task.
	/// </summary>
	public virtual void Pause()
	{
	}
	
	/// <summary>
	/// Resumes the task.
	/// </summary>
	public virtual void Resume()
	{
	}
	
	/// <summary>
	/// Ends the task.
	/// </summary>
	public virtual void End()
	{ 
	}
	
	/// <summary>
	/// Destroys the game object of the proxy.
	/// </summary>
	public virtual void Destroy()
	{
		UnityEngine.Object.Destroy(Proxy.gameObject);
	}

	/// <summary>
	/// Delayed calls are scheduled on the proxy, which reaches this task again through InvokeMethod
	/// by name.
	/// </summary>
	public virtual void Invoke(string pMethodName, float pTime)
	{
		Proxy.Invoke(pMethodName, pTime);
	}

	public virtual void InvokeMethod(string pMethodName)
	{
		// Only the names listed here can be invoked. Any other name only logs a warning, so
		// subclasses add their own names and fall back to this method.
		switch(pMethodName) {
		case "Instruction": Instruction();
			break;
		case "Pause": Pause();
			break;
		case "End": End();
			break;
		case "Reset": Reset();
			break;
		case "Evaluate": Evaluate();
			break;
		case "RepeatInstruction": RepeatInstruction();
			break;
		default: Debug.LogWarning("Cannot invoke method named: " + pMethodName);
			break;
		}
	}	
	
	#endregion
}
