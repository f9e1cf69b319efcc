/*
 * Holds the data and playback for places an agent can stand and for the moves between them.
 * Location picks random points in its box zone and plays a timed list of PlayAnimation entries on
 * the agent's Animator and AudioSource. Transition does the same for the move itself, and adds
 * conditions and a probability that gate it. Both StartAnimations coroutines wait before each
 * entry and skip entries once StopAnimations has cleared their flag. StopAnimations sends each
 * used layer to the no-animation state.
 */
using UnityEngine;
using System.Collections;

public class Location : FirstScript
{
    public BoxCollider Zone;
    public PlayAnimation[] Animations;
    [HideInInspector]
    public bool IsInLocation;

    /// <summary>
    /// Each axis takes the box's minimum plus its size times a Rand.Float value. A box with minimum
    /// (0,0,0) and size (4,2,6), with values of 0.5, gives (2,1,3). Without a zone, the object's
    /// own position is used.
    /// </summary>
    public Vector3 AnyPointInside()
    {
        if(Zone != null)
        {
            Bounds b = Zone.bounds;
            Vector3 v = new Vector3();
            v.x = b.size.x * Rand.Float();
            v.y = b.size.y * Rand.Float();
            v.z = b.size.z * Rand.Float();
            return b.min + v;
        }
        return transform.position;
    }

    public IEnumerator StartAnimations(Animator pAnimator, AudioSource pAudioSource = null)
    {
        IsInLocation = true;
        for(int i =0; i < Animations.Length; ++i)
        {
            PlayAnimation anim = Animations[i];
            // Waits are sequential, so delays add up: entries with 1 and 2 seconds start at 1 and
            // 3 seconds.
            yield return new WaitForSeconds(anim.SecondsToStart);
            // StopAnimations can clear the flag while this coroutine is still waiting. Later
            // entries are then skipped, though the loop still runs through their waits.
            if(IsInLocation)
            {
                pAnimator.CrossFade(anim.AnimationName, 0.02f, anim.LayerIndex);
                if(pAudioSource != null)
                {
                    PlayAudio(pAudioSource, anim);
                }
            }
        }
    }

    public void PlayAudio(AudioSource pAudioSource, PlayAnimation pAnimContainer)
    {
        if(pAudioSource != null && pAnimContainer != null && pAnimContainer.Audio != null)
        {
            pAudioSource.clip = pAnimContainer.Audio;
            // AudioDelay is in seconds; Play takes its delay in samples at 44.1 kHz.
            pAudioSource.Play((ulong)(pAnimContainer.AudioDelay * 44100));
        }
    }

    public void StopAnimations(Animator pAnimator)
    {
        IsInLocation = false;
        for(int i =0; i < Animations.Length; ++i)
        {
            pAnimator.CrossFade(Puppy.NO_ANIM, 0.02f, Animations[i].LayerIndex);
        }
    }
}

[System.Serializable]
public class PlayAnimation
{
    public string AnimationName;
    public int LayerIndex;
    public float SecondsToStart;

    public AudioClip Audio;
    public float AudioDelay;

    public PlayAnimation() {}

    public PlayAnimation(string pAnimationName, float pSecondsToStart, int pLayerIndex = -1)
    {
        AnimationName = pAnimationName;
        SecondsToStart = pSecondsToStart;
        LayerIndex = pLayerIndex;
    }
}

[System.Serializable]
public class Transition
{
    public float SecondsToGo;
    public Condition[] Conditions;
    public PlayAnimation[] Animations;
    [HideInInspector]
    public bool IsInTransition;

    public float Speed = 1f;
    public float Probability = 1f;

    public bool AreConditionsMet()
    {
        // Every condition must be met; an empty array counts as met.
        for(int i =0; i < Conditions.Length; ++i)
        {
            if(!Conditions[i].IsMet)
            {
                return false;
            }
        }
        return true;
    }

    public bool IsItProbable()
    {
        return Rand.IsItProbable(Probability);
    }

    public IEnumerator StartAnimations(Animator pAnimator, AudioSource pAudioSource = null)
    {
        IsInTransition = true;
        for(int i =0; i < Animations.Length; ++i)
        {
            PlayAnimation anim = Animations[i];
            yield return new WaitForSeconds(anim.SecondsToStart);
            if(IsInTransition)
            {
                pAnimator.CrossFade(anim.AnimationName, 0.02f, anim.LayerIndex);
                if(pAudioSource != null)
                {
                    PlayAudio(pAudioSource, anim);
                }
            }
        }
    }

    public void PlayAudio(AudioSource pAudioSource, PlayAnimation pAnimContainer)
    {
        if(pAudioSource != null && pAnimContainer != null && pAnimContainer.Audio != null)
        {
            pAudioSource.clip = pAnimContainer.Audio;
            // Uses the same conversion as Location.PlayAudio: an AudioDelay of 0.5 seconds becomes
            // 22050 samples.
            pAudioSource.Play((ulong)(pAnimContainer.AudioDelay * 44100));
        }
    }

    public void StopAnimations(Animator pAnimator)
    {
        IsInTransition = false;
        for(int i =0; i < Animations.Length; ++i)
        {
            pAnimator.CrossFade(Puppy.NO_ANIM, 0.02f, Animations[i].LayerIndex);
        }
    }

    [System.Serializable]
    public class Condition
    {
        public string Name;
        public bool IsMet;
    }
}
