/*
 * Runs one round showing two objects that are either identical or differ. The player touches an
 * object to say they differ, which goes through FinishedCorrectly or FinishedIncorrectly, or rings
 * the bell to approve them as the same, which goes through Evaluate. mEvaluated marks the round as
 * judged, so the later path only lets the task move on. ShowSolution centers a highlight between
 * the pair and queues the matching audio and feedback, while static counters shared by every round
 * stop the same-or-different choice from repeating too long.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SameShelfSubtask : ShelfSubtask
{
    #region Enums
    public enum Solution
    {
        BothWereTheSame,
        TheseAreDifferent,
        Approve
    }
    #endregion

    #region Random choice

    /// <summary>
    /// Counts calls since ShouldDiffer last returned true; sLastSameDistanceCnt likewise counts
    /// calls since it last returned false. Both start at 1.
    /// </summary>
    protected static int sLastDifferentDistanceCnt = 1;
    protected static int sLastSameDistanceCnt = 1;

    /// <summary>
    /// This separated function is needed due to sLastDifferentDistance/sLastSameDistance variables.
    /// In the end they become needed to prevent too many "agreements" in sequence, but the game still has to be a little bit random.
    /// This function generates a random bool but could not return True more than twice in a sequence. And could not return FALSE more than twice consequently too.
    /// </summary>
    protected static bool ShouldDiffer()
    {
        // Trace with counts given as (different, same): from (1, 1) a random true gives (0, 2),
        // forcing false next, which gives (1, 0); one further random false gives (2, 0) and forces
        // true.
        const int MAX_REPEATED_ANSWER = 2;

        if (SameShelfSubtask.sLastDifferentDistanceCnt >= MAX_REPEATED_ANSWER)
        {
            SameShelfSubtask.sLastDifferentDistanceCnt = 0;
            SameShelfSubtask.sLastSameDistanceCnt++;
            return true;
        }

        if (SameShelfSubtask.sLastSameDistanceCnt >= MAX_REPEATED_ANSWER)
        {
            SameShelfSubtask.sLastSameDistanceCnt = 0;
            SameShelfSubtask.sLastDifferentDistanceCnt++;
            return false;
        }

        bool result = Rand.Int(0, 2) == 1;
        if (result)
        {
            SameShelfSubtask.sLastDifferentDistanceCnt = 0;
            SameShelfSubtask.sLastSameDistanceCnt++;
        }
        else
        {
            SameShelfSubtask.sLastSameDistanceCnt = 0;
            SameShelfSubtask.sLastDifferentDistanceCnt++;
        }
        return result;
    }
    #endregion

    #region Auxiliar variables
    private Vector3 mRotation;
    /// <summary>
    /// Set by whichever path judges the pair first, the touch or Evaluate; SameShelfObject reads it
    /// through Evaluated to ignore later touches.
    /// </summary>
    protected bool mEvaluated;
    public bool Evaluated { get { return this.mEvaluated; } }
    /// <summary>
    /// After ReplaceProxies, mLeftObj is the one with the smaller world x.
    /// </summary>
    protected SameShelfObject mLeftObj;
    protected SameShelfObject mRightObj;
    #endregion

    #region Construtor

    public SameShelfSubtask()
    {
        SubtaskType = global::SubtaskType.SameShelfSubtask;
    }
    #endregion

    public override void Start()
    {
        RestartStats();
        ReplaceProxies();
    }

    public override void AttachScript(GameObject pGO)
    {
        pGO.AddComponent<SameShelfObject>();
    }

    protected override void ReplaceProxies()
    {
        // The layout must hold exactly two children tagged ShelfObject: a third overflows
        // proxyObj, and fewer leave a null slot for the loop below.
        const byte NUM_OBJS = 2;

        GameObject[] proxyObj = new GameObject[NUM_OBJS];

        byte i = 0;
        Transform[] objs = mLayout.GetComponentsInChildren<Transform>();
        foreach (Transform obj in objs)
        {
            if (obj.tag == "ShelfObject")
            {
                proxyObj[i] = obj.gameObject;
                i++;
            }
        }

        // decides whether the two objects should differ - randomly.
        bool objDiffers = SameShelfSubtask.ShouldDiffer();

        i = 0;
        for (; i < NUM_OBJS; i++)
        {
            GameObject replacement = null;

            // Only the second object can be the different one; the first is always the regular
            // object, and both scripts get the pair's flag rather than a per-object one.
            if (i == 1) // second
            {
                if (objDiffers)
                {
                    replacement = InstantiateDifferent();

                }
                else
                {
                    replacement = InstantiateObject();
                }
                this.mRightObj = replacement.GetComponent<SameShelfObject>();
                this.mRightObj.MDiffers = objDiffers;
                this.mRightObj.MSubtask = this;
            }
            else //first
            {
                replacement = InstantiateObject();
                this.mLeftObj = replacement.GetComponent<SameShelfObject>();
                this.mLeftObj.MDiffers = objDiffers;
                this.mLeftObj.MSubtask = this;
            }

            //add rigidbody
            if (replacement.GetComponent<Rigidbody>() == null)
            {
                replacement.AddComponent<Rigidbody>();
            }

            //adjust to pre-made layout
            AdjustToRefObject(replacement.transform, proxyObj[i].transform);

            // replaces the placeholder by the new object
            Destroy(proxyObj[i]);
            replacement.transform.parent = mLayout.transform;
        }

        // The pair is swapped when needed so that mLeftObj is the one further left in world x,
        // whichever child was found first.
        if (this.mLeftObj.transform.position.x > this.mRightObj.transform.position.x)
        {
            var temp = this.mLeftObj;
            this.mLeftObj = this.mRightObj;
            this.mRightObj = temp;
        }
    }

    public void PushObjectFromShelf()
    {
        // Every SameShelfObject under the layout is pushed, so a touch on either object sends both
        // off the shelf.
        SameShelfObject[] scripts = mLayout.GetComponentsInChildren<SameShelfObject>();
        foreach (SameShelfObject script in scripts)
        {
            script.PushFromShelf();
        }
    }

    public override void End()
    {
        // Ending a round only resumes the parent task's stats; moving to the next round is left to
        // the task.
        Task.ResumeStats();
    }

    #region Results
    public override void Finished()
    {
        base.Finished();
        IncreasePlayed();
    }

    public override void FinishedCorrectly()
    {
        // Finished also counts the round as played, so a correct touch raises played, successful
        // and skill once each.
        Finished();
        IncreaseSuccessful();
        IncreaseSkill();
        this.mEvaluated = true;
        Singleton<FeedbackManager>.INSTANCE.PositiveFeedback(false);
        End();
        TouchManager.LockFor(PersistentSingleton<AudioManager>.INSTANCE.SecondsToFinishAllAudio);
    }

    public override void FinishedIncorrectly()
    {
        // No solution audio is queued here; the touch handler calls ShowSolution with
        // BothWereTheSame before this.
        Finished();
        this.mEvaluated = true;
        End();
        DecreaseSkill();
        TouchManager.LockFor(PersistentSingleton<AudioManager>.INSTANCE.SecondsToFinishAllAudio);
    }

    public override void Evaluate()
    {
        // Approving a pair that differs counts as a failure, approving a same pair as a success.
        if (!this.mEvaluated)
        {

            this.mEvaluated = true;
            this.Finished();
            // Both objects carry the same flag, so this is true exactly when the pair differs.
            if (this.mLeftObj.MDiffers || this.mRightObj.MDiffers)
            {
                // failed (approved a pair that was different)
                DecreaseSkill();
                this.ShowSolution(1);
            }
            else
            {
                // succeed, approved a pair that was the same
                IncreaseSkill();
                IncreaseSuccessful();
                this.ShowSolution(2);
            }
            this.End();
        }
        else
        {
            // Already judged, so the task is only asked to move on.
            base.mTask.OnSubtaskEnd();
        }
    }
    #endregion

    #region Solutions

    public override void ShowSolution(int pChosenSolution = 0)
    {
        Bounds leftbounds = this.mLeftObj.collider.bounds;
        Bounds rightbounds = this.mRightObj.collider.bounds;
        // Example: bounds centers at (0, 1, 0) and (2, 1, 0) put the highlight at (1, 1, 0).
        Vector3 center = new Vector3(
            (leftbounds.center.x + rightbounds.center.x) * 0.5f,
            (leftbounds.center.y + rightbounds.center.y) * 0.5f,
            (leftbounds.center.z + rightbounds.center.z) * 0.5f);
        int correctness = 0;

        // Only Approve, the correctly approved same pair, gets correctness 1; the other solutions
        // get -1.
        if (pChosenSolution == 2)
        {
            correctness = 1;
        }
        else
        {
            correctness = -1;
        }

        Singleton<Highlight>.INSTANCE.PrepareHighlight(center, correctness);
        // The highlight is prepared but hidden; only the TheseAreDifferent and Approve branches
        // switch it on.
        Singleton<Highlight>.INSTANCE.IsHighlighting = false;

        switch (pChosenSolution)
        {
            case (byte)Solution.BothWereTheSame:
                {
                    // Both toys were the same.
                    PersistentSingleton<AudioManager>.INSTANCE.AddAudio("ShelfGame_SameTask_ThoseWereSame", new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE, PersistentSingleton<TouchManager>.INSTANCE });
                    return;
                }
            case (byte)Solution.TheseAreDifferent:
                {
                    // selected correct sing highlighting wrongly
                    Singleton<Highlight>.INSTANCE.IsHighlighting = true;
                    PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceHalfSec);

                    // With solutions shown, the spoken explanation is padded by half-second
                    // silences; otherwise only negative feedback is given.
                    if (Preferences.INSTANCE.showSolution)
                    {
                        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceHalfSec);
                        PersistentSingleton<AudioManager>.INSTANCE.AddAudio("ShelfGame_SameTask_TheseAreDifferent", new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE, this });
                    }
                    else
                    {
                        Singleton<FeedbackManager>.INSTANCE.NegativeFeedback(false);
                    }

                    PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceHalfSec);
                    break;
                }
            case (byte)Solution.Approve:
                // both toys were supposed to be the same
                // selected correct sing highlighting wrongly
                Singleton<Highlight>.INSTANCE.IsHighlighting = true;
                PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceHalfSec);


                // correct feedback, no audio
                Singleton<FeedbackManager>.INSTANCE.PositiveFeedback(false);
                break;

            default:
                {
                    break;
                }
        }

        WaitToNotifyTaskOnEnd(2.0f, 6.5f, 1.0f);
    }

    public override void HideSolution(int pChosenSolution = 0)
    {
        Debug.Log("HideSolution");
        // Both references are set by ReplaceProxies; before it runs there is nothing to push.
        if (this.mLeftObj != null && this.mRightObj != null)
        {
            ShelfSubtask.PushObject(this.mLeftObj.gameObject);
            ShelfSubtask.PushObject(this.mRightObj.gameObject);
        }
    }
    #endregion
}
