/*
 * AudioManager plays queued AudioBoxes one at a time on mainSource and runs a background source
 * and a pool of effect sources. Update counts the current clip's length down with scaled time,
 * notifies observers at the end and dequeues the next box. RemoveAudio cancels the current or
 * queued boxes by name, and Pause, Resume and FadeOutVolume act on every source. OnLoadScene
 * restores the volumes and clears everything when a scene changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

[AddComponentMenu("Scripts/Management/Audio Manager")]
public class AudioManager : PersistentSingleton<AudioManager>
{
	#region Properties
    public float backgroundVolume = 0.25f;
	public float mainSourceVolume = 1.0f;
	
	protected List<AudioSource> mEffects;
	protected Queue<AudioBox> mAudiosToPlay;
	protected AudioBox mCurrentAudioBox;
	protected bool mIsPlaying;
	protected float mSecondsToFinishSound;
	
	public bool IsPlaying { get { return mIsPlaying; } }
	public float SecondsToFinishSound { get { return mSecondsToFinishSound; } }
	/// <summary>
	/// Example: 1.5 s left on the current clip plus queued clips of 2 s and 3 s gives 6.5; boxes
	/// without a clip add nothing.
	/// </summary>
	public float SecondsToFinishAllAudio
	{
		get
		{
			float total = mSecondsToFinishSound;
			foreach (var audio in mAudiosToPlay)
			{
				if (audio.Clip != null)
				{
					total += audio.Clip.length;
				}
			}
			return total;
		}
	}
	#endregion Properties
	
	#region Codeless Functions
	/// <summary>
	/// Built in the constructor so the collections exist before Awake, when AddAudio can already be
	/// called.
	/// </summary>
	public AudioManager()
	{
		mAudiosToPlay = new Queue<AudioBox>();
		mEffects = new List<AudioSource>();
	}
	#endregion Codeless Functions
	
	#region Monobehaviour Methods
    public AudioClip silanceOneSec;
    public AudioClip silanceHalfSec;
    public AudioClip silanceQuarterSec;
	public AudioSource background;
	public AudioSource mainSource;
	
	protected override void Awake()
	{
		SetInstance(this);
	}
	
	/// <summary>
	/// Sources not assigned in the inspector are created as children of this object.
	/// </summary>
	private void Start(){
		if(background == null){
			GameObject newObj = new GameObject();
			newObj.transform.parent = transform;
			background = newObj.AddComponent<AudioSource>();
			background.name = "BackgroundAudioSource";
		}
		if(mainSource == null){
			GameObject newObj = new GameObject();
			newObj.transform.parent = transform;
			mainSource = newObj.AddComponent<AudioSource>();
			mainSource.name = "MainAudioSource";
		}
	}
	
	private void Update()
	{
		if(mIsPlaying){
			// Time.deltaTime is scaled, so the countdown stops while App.Pause holds timeScale at
			// 0.
			mSecondsToFinishSound -= Time.deltaTime;
			
			if(mSecondsToFinishSound <= 0.0f)
			{
				mIsPlaying = false;
				mSecondsToFinishSound = 0.0f;
				
				if(mCurrentAudioBox!=null){
					mCurrentAudioBox.NotifyObserversOnFinish();
					mCurrentAudioBox = null;
				}
			}
		}else if(!App.SPaused){
			// A new box is dequeued only when nothing is playing and the app is not paused. A box
			// without a clip gets 0 seconds and finishes on the next frame, still notifying its
			// observers.
			if (mAudiosToPlay.Count > 0){
				PlayMainAudio( mAudiosToPlay.Dequeue() );
				mIsPlaying = true;
			}else{
				// When idle, the main source is left holding the quarter-second silence clip.
				mainSource.clip = silanceQuarterSec;
			}
		}
	}
	#endregion Monobehaviour Methods
	#region Methods
	
    /// <summary>
    /// Observers of the current and queued boxes are not notified here.
    /// </summary>
    public void ClearQueues()
    {
		mainSource.Stop();
		background.Stop();
        mAudiosToPlay.Clear();
		// The effect sources are released with the list, so none plays on or piles up unreachable.
		foreach(AudioSource source in mEffects){
			Destroy(source.gameObject);
		}
        mEffects.Clear();
		mIsPlaying = false;
		mSecondsToFinishSound = 0.0f;
    }

    public void Pause(){
		
		if (mainSource.isPlaying)
		{
			mainSource.Pause();
		}else{
			// Idle sources lose their clip so that the Play calls in Resume do not restart audio
			// that had already ended.
			mainSource.clip = null;
		}
		
		if(background.isPlaying){
			background.Pause();
		}else{
			background.clip = null;
		}
		
		foreach(AudioSource source in mEffects){
			if(source.isPlaying){
				source.Pause();
			}else{
				source.clip = null;
			}
		}
	}
	
	/// <summary>
	/// Play continues a paused source from where it stopped.
	/// </summary>
	public void Resume(){
		mainSource.Play();
		background.Play();
		
		foreach(AudioSource source in mEffects){
			source.Play();
		}
	}
	
	public void AddAudio(AudioBox pAudioBox)
	{
        mAudiosToPlay.Enqueue(pAudioBox);
    }

    public void AddAudio(AudioClip pAudioClip)
	{
        AddAudio(new AudioBox(pAudioClip));
    }
    /// <summary>
    /// The box name comes from the clip, so RemoveAudio has to use the clip name rather than the
    /// key.
    /// </summary>
    public void AddAudio(string pAudioName)
    {
        AddAudio(new AudioBox(App.Language.GetAudioClip(pAudioName)));
    }
	
    public void AddAudio(AudioClip pAudioClip, List<IAudioObserver> pObservers)
	{
        AddAudio(new AudioBox(pAudioClip, pObservers));
    }
    public void AddAudio(string pAudioName, List<IAudioObserver> pObservers)
    {
        // The key is stored as the box name so RemoveAudio and the once-only check can match it.
        AddAudio(new AudioBox(App.Language.GetAudioClip(pAudioName), pAudioName, pObservers));
    }

    public void RemoveAudio(string pAudioName = "defaultName", bool pNotifyObservers = true)
    {
        if (mCurrentAudioBox != null)
        {
            // "defaultName" acts as a wildcard that stops whatever box is current. The method then
            // returns, so matching boxes still in the queue are left untouched.
            if (mCurrentAudioBox.Name == pAudioName || pAudioName == "defaultName")
            {
                mSecondsToFinishSound = 0.0f;
                mIsPlaying = false;
                mainSource.Stop();
                if (pNotifyObservers)
                {
                    mCurrentAudioBox.NotifyObserversOnFinish();
                }
                if (mCurrentAudioBox.FollowingAudio != null)
                {
                    RemoveAudio(mCurrentAudioBox.FollowingAudio, pNotifyObservers);
                }
                // Cleared so that Update does not report this box's finish a second time.
                mCurrentAudioBox = null;
                return;
            }
        }

        // Queued boxes stay in the queue with their clip removed, so they later play for 0
        // seconds. Their observers get both notifications here and are then unregistered, so
        // nothing is reported a second time.
        foreach (AudioBox box in mAudiosToPlay)
        {
            if (box.Name == pAudioName && box.Clip != null)
            {
                box.Clip = null;
                if (pNotifyObservers)
                {
                    box.NotifyObserversOnPlay();
                    box.NotifyObserversOnFinish();
                }
                box.UnregisterAllObservers();
                // Each box can name a follower, and removal walks that chain recursively.
                if (box.FollowingAudio != null) 
                {
                    RemoveAudio(box.FollowingAudio, pNotifyObservers);
                }
            }
        }
    }

    /// <summary>
    /// With pOnce, the audio is skipped when the main source's clip has that name or any queued box
    /// has that name.
    /// </summary>
    public void AddAudio(string pAudioName, List<IAudioObserver> pObservers, bool pOnce )
	{
		bool ok = true;
		
		if(pOnce)
		{
			if(mainSource.clip != null && mainSource.clip.name == pAudioName){
				ok = false;
			}
			
			foreach (AudioBox box in mAudiosToPlay)
			{
				if (box.Name == pAudioName )
				{
					ok = false;
				}
			}
		}
		
		if(ok){
	        mAudiosToPlay.Enqueue(new AudioBox(App.Language.GetAudioClip(pAudioName), pAudioName, pObservers));
		}		
	}

    protected void PlayMainAudio( AudioBox pAudioBox )
	{
        mCurrentAudioBox = pAudioBox;
        
        mainSource.clip = mCurrentAudioBox.Clip;
        if (mCurrentAudioBox.Clip != null)
        {
            // The countdown in Update uses the clip length instead of polling the source.
            mSecondsToFinishSound = mCurrentAudioBox.Clip.length;
            mainSource.Play();
        }else{
			mSecondsToFinishSound = 0;
		}
        
		pAudioBox.NotifyObserversOnPlay();
    }

	public AudioSource PlayEffect(AudioClip pAudioClip, bool pLoop = false, float pVolume = 1)
	{
		AudioSource source = null;
		// The last idle source in the list is reused; a new one is created only when all are busy.
		// A looping effect never becomes idle, so it keeps its source until stopped.
		foreach(AudioSource sauce in mEffects){
			if(!sauce.isPlaying){
				source = sauce;
			}
		}
		
		if(source == null){
			GameObject newObj = new GameObject();
			newObj.name = "EffectAudioSource_" + mEffects.Count;
			newObj.transform.parent = mainSource.transform.parent;
			newObj.AddComponent<AudioSource>();
			source = newObj.audio;
			mEffects.Add(source);
		}
		
		source.loop = pLoop;
		source.volume = pVolume;
		source.clip = pAudioClip;
        source.rolloffMode = AudioRolloffMode.Linear;
		source.Play();
		
		// Returned so the caller can stop or adjust the effect, for example a looping one.
		return source;
	}
	
	public void FadeOutVolume(float pDelta)
	{
		FadeOutVolumeOfOneSource(mainSource, pDelta);
		FadeOutVolumeOfOneSource(background, pDelta);
		foreach(AudioSource source in mEffects){
			FadeOutVolumeOfOneSource(source, pDelta);
		}
	}

    private void FadeOutVolumeOfOneSource(AudioSource pSource, float pDelta)
    {
        if (pSource != null)
        {
            // Lerp moves the volume pDelta of the way toward 0, clamped to 0..1; for example, 0.8
            // with a delta of 0.25 becomes 0.6.
            pSource.volume = Mathf.Lerp(pSource.volume, 0, pDelta);
        }
    }

    /// <summary>
    /// Undoes any fade-out and empties the queue and the effect pool for the new scene.
    /// </summary>
    public void OnLoadScene()
    {
        mainSource.volume = mainSourceVolume;
        background.volume = backgroundVolume;

        ClearQueues();
    }
	#endregion Methods
}
