/*
 * AudioBox pairs a clip with a name, a list of observers and the optional name of the audio that
 * follows it. AudioManager notifies those observers when the box starts and when it finishes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AudioBox
{
	public AudioClip Clip;
	public List<IAudioObserver> mObservers;
    public string Name;
    public string FollowingAudio;
	
    public AudioBox(AudioClip pClip, String pFollowingAudio = null)
	{
		Clip = pClip;
		mObservers = new List<IAudioObserver>();
        // Without a clip the name is empty, so name lookups never match this box.
        if (pClip == null)
        {
            Name = String.Empty;
        }
        else
        {
	        Name = pClip.name;
        }
        FollowingAudio = pFollowingAudio;
    }

	public AudioBox(AudioClip pClip, List<IAudioObserver> pObservers, String pFollowingAudio = null)
	{
		Clip = pClip;
		// The caller's list object itself is kept, so later changes made through either side
		// affect the same list.
		mObservers = pObservers;
        if (pClip == null)
        {
            Name = String.Empty;
        }
        else
        {
	        Name = pClip.name;
        }
        FollowingAudio = pFollowingAudio;
    }

    public AudioBox(AudioClip pClip, String pName, List<IAudioObserver> pObservers, String pFollowingAudio = null)
    {
        Clip = pClip;
        mObservers = pObservers;
        // An explicit name lets the box be found by a lookup key that differs from the clip's own
        // name.
        Name = pName;
        FollowingAudio = pFollowingAudio;
    }

	public void NotifyObserversOnPlay()
	{
        foreach (IAudioObserver observer in mObservers)
		{
			// Null entries in the list are skipped rather than notified.
			if(observer!=null)
			{
                observer.NotifyOnAudioPlay(this);
            }
		}
	}
	
	public void NotifyObserversOnFinish()
	{
        foreach (IAudioObserver observer in mObservers)
		{
			if (observer != null)
			{
                observer.NotifyOnAudioFinish(this);
            }
		}
	}

    public void RegisterObserver(IAudioObserver pObserver)
	{
        mObservers.Add(pObserver);
	}

    public void UnregisterObserver(IAudioObserver pObserver)
	{
        mObservers.Remove(pObserver);
    }

    public void UnregisterAllObservers()
    {
        mObservers.Clear();
    }
}
