/*
 * Runs one round where the player must pick the single odd object on a shelf. ReplaceProxies swaps
 * each placeholder tagged ShelfObject for a freshly instantiated object, makes one of them the
 * different kind and remembers it as mDiffObj. PickLayout chooses the layout resource path from
 * the player's skill and the diff type. A wrong pick finishes the round and lowers skill, then
 * either ends it at once or queues a spoken solution whose audio callbacks point the arrow at the
 * odd object and then end the round.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DiffShelfSubtask : ShelfSubtask
{
    /// <summary>
    /// Holds the placeholders until ReplaceProxies overwrites each slot with its replacement;
    /// Finished later walks these replacements.
    /// </summary>
    protected GameObject[] mShelfObjects;

    #region Construtor
    
    public DiffShelfSubtask()
    {
        SubtaskType = global::SubtaskType.DiffShelfSubtask;
    }
    #endregion

    protected override void ReplaceProxies()
    {
        this.mShelfObjects = GameObject.FindGameObjectsWithTag("ShelfObject");

        //pick the one that will be different (Random.Range is max exclusive)
        int diffIndex = UnityEngine.Random.Range(0, this.mShelfObjects.Length);
        bool objDiffers = false;

        for (int j = 0; j < this.mShelfObjects.Length; j++)
        {
            // check layout: if this object is the one to be different, instantiate the different object instead
            GameObject replacement = null;
            objDiffers = false;
            // Example: with five placeholders and diffIndex 2, slot 2 receives
            // InstantiateDifferent and slots 0, 1, 3 and 4 the regular object.
            if (j == diffIndex)
            {
                replacement = InstantiateDifferent();
                mDiffObj = replacement;
                objDiffers = true;
            }
            else
            {
                replacement = InstantiateObject();
            }

            //add physics
            if (replacement.GetComponent<Rigidbody>() == null)
            {
                replacement.AddComponent<Rigidbody>();
            }

            //use pre-made layout
            AdjustToRefObject(replacement.transform, mShelfObjects[j].transform);

            //set if it is different
            DiffShelfObject script = replacement.GetComponent<DiffShelfObject>();
            // Each replacement must already carry a DiffShelfObject here, or script is null;
            // MSubtask links a touch on the object back to this round.
            script.MDiffers = objDiffers;
            script.MSubtask = this;

            // replace the placeholder by the new object
            GameObject.Destroy(this.mShelfObjects[j].gameObject);
            replacement.transform.parent = mLayout.transform;
            this.mShelfObjects[j] = replacement;
        }
    }

    protected override void PickLayout()
    {
        // Skill is read under the subtask type plus diff type, the key it is written under.
        int skill = UserManager.CurrentUser.GetSkill(this.SubtaskType.ToString() + this.ObjectDiffType.ToString());
        // Integer Random.Range excludes its upper bound, so the higher-skill colour branch picks
        // layout 4, 5 or 6; the part diff always uses the fixed layout 4a.
        switch (this.ObjectDiffType)
        {
            case DiffType.ColorDiff:
                if (skill < 2)
                {
                    this.layoutResPath = "shelf/layout/" + Rand.Int(4, 6);
                }
                else
                {
                    this.layoutResPath = "shelf/layout/" + UnityEngine.Random.Range(4, 7);
                }
                break;
            case DiffType.PartDiff:
                this.layoutResPath = "shelf/layout/4a";
                break;
            case DiffType.RotationHorizontalAxisDiff:
            case DiffType.RotationVerticalAxisDiff:
                this.layoutResPath = "shelf/layout/" + Rand.Int(4, 6);
                break;
            default:
                this.layoutResPath = "shelf/layout/" + Rand.Int(4, 7);
                break;
        }
    }

    public override void AttachScript(GameObject pGO)
    {
        pGO.AddComponent<DiffShelfObject>();
    }

    #region Results
    public override void Finished()
    {
        base.Finished();
        // Only the DiffShelfObject components are destroyed; the objects themselves stay in the
        // layout.
        foreach (GameObject obj in this.mShelfObjects)
        {
            GameObject.Destroy(obj.GetComponent<DiffShelfObject>());
        }
    }

    public override void FinishedCorrectly()
    {
        // The success count is raised before the base class handles the rest of the correct
        // finish.
        IncreaseSuccessful();
        base.FinishedCorrectly();
    }

    public override void FinishedIncorrectly()
    {
        // This class's Finished runs first, so the scripts are gone before the feedback and
        // solution start.
        Finished();
        // Touch stays off until HideSolution turns it back on.
        TouchManager.AllowedToTouch = false;
        DecreaseSkill();
        Singleton<FeedbackManager>.INSTANCE.NegativeFeedback(false);
        // With solutions shown, End waits for NotifyOnAudioFinish after the explanation clip;
        // otherwise the round ends at once.
        if (Preferences.INSTANCE.showSolution)
        {
            ShowSolution(0);
        }
        else
        {
            End();
        }
    }
    #endregion

    #region Solutions
    public enum Solution
    {
        ThisOneIsDifferent
    };

    public override void ShowSolution(int pChosenSolution = 0)
    {
        // Registering this as an observer lets NotifyOnAudioPlay and NotifyOnAudioFinish react to
        // this clip.
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio("ShelfGame_DiffTask_ThisOneIsDifferent", new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE, this });
    }

    public override void HideSolution(int pChosenSolution = 0)
    {
        ShelfSubtask.PushObject(this.mDiffObj);
        TouchManager.AllowedToTouch = true;
        Singleton<SolutionArrow>.INSTANCE.Hide();
    }

    public override void NotifyOnAudioPlay(AudioBox pAudioBox) 
    {
        if (pAudioBox.Name == "ShelfGame_DiffTask_ThisOneIsDifferent")
        {
            // The arrow appears as the explanation starts, on the odd object recorded in
            // ReplaceProxies.
            Singleton<SolutionArrow>.INSTANCE.PointAt(mDiffObj);
        }
    }

    public override void NotifyOnAudioFinish(AudioBox pAudioBox)
    {
        if (pAudioBox.Name == "ShelfGame_DiffTask_ThisOneIsDifferent")
        {
            End();
        }
    }
    #endregion
}
