using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Phone prop: ringing sound, vibration animator triggers, and moving between Helen's hand and
/// mouth. Its methods are public so animation events can call them.
/// </summary>
public class RingingPhone : FirstScript
{
    /// <summary>
    /// Phone's transform
    /// </summary>
    public Transform PhoneTrans;
    /// <summary>
    /// Called when user accepted call.
    /// </summary>
    public Action OnCallAccepted;
    /// <summary>
    /// Node at Helen Rabbit's mouth
    /// </summary>
    public Transform MouthSpot;
    /// <summary>
    /// Node in the Helen Rabbit's hand
    /// </summary>
    public Transform HandSpot;
    public float TimeToMoveToHand = 0.3f;
    /// <summary>
    /// Animation of the phone vibrating
    /// </summary>
    public Animator Animator;
    /// <summary>
    /// Speaker playing cancert :)
    /// </summary>
    public AudioSource Speaker;

    /// <summary>
    /// Starting ringing and vibrating
    /// </summary>
    public void StartRinging()
    {
        // Both the ringing sound and the vibration start together; CallAccepted stops both.
        Animator.SetTrigger("vibrate");
        Speaker.Play();
    }

    /// <summary>
    /// Stop vibrating
    /// </summary>
    public void StopVibrating()
    {
        Animator.SetTrigger("idle");
    }

    /// <summary>
    /// Call accepted and disabled ringing
    /// </summary>
    public void CallAccepted()
    {
        StopVibrating();
        Speaker.Stop();
        // Accepting with no subscriber still stops the ring; the callback is optional.
        if (OnCallAccepted != null)
        {
            OnCallAccepted();
        }
    }

    public void ItIsNivaCalling()
    {
		// Observer is the call scene, whose finish handler starts Helen's calling animation after
		// this line.
		Mouse3D.SpeakS("Storyline_NivaCall_LookItIsNivaCalling", new List<IAudioObserver>() { Singleton<NivaCallScene>.INSTANCE });
    }

    /// <summary>
    /// While Helen is speaking
    /// </summary>
    public void PutToMouthSpot()
    {
        // Reparenting first and then zeroing local pose snaps the phone exactly onto the mouth
        // node.
        PhoneTrans.parent = MouthSpot;
        PhoneTrans.localPosition = Vector3.zero;
        PhoneTrans.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Phone is moving to hand's palm
    /// </summary>
    public void StartMovingToHand()
    {
        StartCoroutine(MoveToHand());
    }

    IEnumerator MoveToHand()
    {
        // Start pose is captured once so the interpolation runs from a fixed origin, not the
        // moving current pose.
        float timer = 0f;
        Vector3 origPos = PhoneTrans.position;
        Quaternion origRot = PhoneTrans.rotation;
        // The last step can overshoot past 1; Slerp clamps its t, so the phone ends on the hand
        // node. With TimeToMoveToHand at zero the loop is skipped and the phone is parented
        // without moving.
        while (timer < TimeToMoveToHand)
        {
            timer += Time.deltaTime;
            PhoneTrans.position = Vector3.Slerp(origPos, HandSpot.position, timer / TimeToMoveToHand);
            PhoneTrans.rotation = Quaternion.Slerp(origRot, HandSpot.rotation, timer / TimeToMoveToHand);
            yield return null;
        }
        // Parenting only after the move keeps the phone following the hand from then on.
        PhoneTrans.parent = HandSpot;
    }

    /// <summary>
    /// Animation of vibrating while talking
    /// </summary>
    public void StartTalking()
    {
        Animator.SetTrigger("vibrateOnCalling");
    }
}
