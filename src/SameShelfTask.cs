/*
 * Runs up to six same-or-different shelf rounds as one task. Start builds the shelf context, pairs
 * each listed subtask with a layout tagged LayoutShelf1, LayoutShelf2 and so on, and speaks the
 * instruction. On a first showing it also plays a demonstration whose audio callbacks highlight
 * and push example pairs and finally re-enable touch. OnSubtaskEnd advances through the rounds;
 * after the last, End records played and successful counts, splits playing time across the rounds,
 * saves all stats and tells the game one second later that the task has ended.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SameShelfTask : MultiTask, IAudioObserver
{
    #region Static Constants

    public const int NUMBER_OF_SUBTASKS = 6;
    #endregion

    #region Static Auxiliar Variables

    /// <summary>
    /// Static, so ShowHowTo clearing it holds until the next task is constructed; the constructor
    /// recomputes it from the preference and whether the how-to line was said recently.
    /// </summary>
    protected static bool sShowHowTo = true;
    #endregion

    #region Constructor

    public SameShelfTask()
    {
        if (Subtasks == null)
        {
            // An empty array keeps the foreach in CreateSubtask working when no subtasks were
            // assigned.
            Subtasks = new Subtask[0];
        }

        mTaskType = TaskType.SameShelfTask;
        sShowHowTo = Preferences.INSTANCE.showHowTo && !DontRepeat.WasLineSaidRecently(this.TaskType.ToString() + "HowTo");
    }
    #endregion

    public override void Start()
    {
        base.Start();

        // The how-to box replaces any context path set earlier; the plain box is only a fallback
        // for an empty path.
        if (sShowHowTo)
        {
            mContextResPath = "shelf/layout/shelfBoxHowTo";
        }

        if (mContextResPath == string.Empty)
        {
            mContextResPath = "shelf/layout/shelfBox";
        }

        // CreateSubtask runs after CreateContext and looks its layouts up by tag in the scene.
        CreateContext();

        CreateSubtask();

        Instruction();
    }

    public override void Instruction()
    {
        if (sShowHowTo)
        {
            // With this as an observer, NotifyOnAudioPlay turns touch off while the instruction
            // plays; touch returns only at the end of the demonstration.
            PersistentSingleton<AudioManager>.INSTANCE.AddAudio("ShelfGame_SameTask_Instruction", new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE, this });
            ShowHowTo();
        }
        else
        {
            // Without the demonstration, touch is on at once and the bell prompt follows the
            // instruction.
            TouchManager.AllowedToTouch = true;
            PersistentSingleton<AudioManager>.INSTANCE.AddAudio("ShelfGame_SameTask_Instruction", new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE, PersistentSingleton<TouchManager>.INSTANCE });
            PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Game_RingBell", new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE});
        }
    }

    public override void RepeatInstruction()
    {
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio("ShelfGame_SameTask_Instruction", new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE }, true);
    }

    public override void CreateSubtask()
    {
        int subtaskCounter = 0;
        List<Subtask> subTasks = new List<Subtask>();
        foreach (Subtask listedSubtask in Subtasks)
        {
            subtaskCounter++;
            // Layouts are numbered from 1, so the first listed subtask uses LayoutShelf1.
            GameObject layoutObj = GameObject.FindGameObjectWithTag("LayoutShelf" + subtaskCounter);
            Layout layout = null;
            if (layoutObj != null)
            {
                layout = layoutObj.GetComponent<Layout>();
            }

            if (layout == null)
            {
                // The counter is stepped back so it equals the number of subtasks actually paired;
                // the rest of the list is dropped.
                subtaskCounter--;
                break;
            }

            Subtask subtask = listedSubtask;

            if (!subtask.IsContentSet)
            {
                // Subtasks without content are replaced by the object AdjustToSkill returns, and
                // that object is linked back to this task.
                subtask = subtask.AdjustToSkill();
                subtask.Task = this;
            }

            ((ReplacingSubtask)subtask).Layout = layout;
            AddBasicInfo(subtask);

            GameObject subtaskObj = new GameObject("Subtask " + subtaskCounter);
            // Each subtask gets its own proxy object under the task's proxy, so destroying the
            // task proxy removes them too.
            FirstScriptProxy subtaskProxy = subtaskObj.AddComponent<FirstScriptProxy>();
            subtaskProxy.Executive = subtask;
            subtaskProxy.transform.parent = Proxy.transform;

            subtask.Proxy = subtaskProxy;
            subTasks.Add(subtask);
        }
        this.Subtasks = subTasks.ToArray();

        // Example: with four subtasks paired, LayoutShelf5 and LayoutShelf6 are removed from the
        // scene.
        while (subtaskCounter < SameShelfTask.NUMBER_OF_SUBTASKS)
        {
            subtaskCounter++;

            GameObject layoutObj = GameObject.FindGameObjectWithTag("LayoutShelf" + subtaskCounter);
            if (layoutObj != null)
            {
                UnityEngine.Object.Destroy(layoutObj);
            }
        }

    }

    public override void AddBasicInfo(Subtask pSubtask)
    {
        ShelfSubtask pShelfSubtask = (ShelfSubtask)pSubtask;

        pSubtask.AddInfo("skill", UserManager.CurrentUser.GetSkill(pSubtask.SubtaskType + pShelfSubtask.ObjectDiffType.ToString()).ToString());
        pSubtask.AddInfo("diffSettingID", pSubtask.SettingIdentifier);
    }

    #region Count Functions
    public override void OnSubtaskEnd()
    {
        TouchManager.AllowedToTouch = false;

        // if finished (all subtasks were played)
        if (mFinished)
        {
            // mFinished was set on the previous call, so the call after the last round ends the
            // task.
            TouchManager.LockFor(1.2f);
            TouchManager.AllowedToTouch = true;
            End();
            return;
        }

        Subtask currentSubtask = CurrentSubtask; // store the object because we must enable the next before disabling this one (beyound that, this object will be destroyed with one layout
        mIndexOfCurrent++;
        // Example: with six rounds, moving from index 5 to 6 sets mFinished.
        mFinished = mIndexOfCurrent >= Subtasks.Length;
        // The index moves on before the stored round is evaluated; if that round was already
        // judged, its Evaluate calls its task's OnSubtaskEnd.
        currentSubtask.Evaluate();

    }

    public override void End()
    {
        Singleton<Highlight>.INSTANCE.IsHighlighting = false;

        StopStats();

        foreach (Subtask subtask in mSubtasks)
        {
            // Every round counts as played, but as successful only if it recorded at least one
            // success.
            IncreasePlayed();
            if (subtask.Successful >= 1) IncreaseSuccessful();
            // Example: 60 seconds over six rounds gives each round a share of 10.
            subtask.AlreadyPlayedTime = this.AlreadyPlayedTime / mSubtasks.Length;
        }
        SaveStats();

        foreach (Subtask subtask in mSubtasks)
        {
            subtask.SaveStats();
        }

        // The game is told through Invoke with a one-second delay, after all stats are saved.
        App.CurrentGame.This.Invoke("OnTaskEnd", 1.0f);

    }

    public virtual void ShowHowTo()
    {
        // Marking the line as said lets the constructor of a later task skip the demonstration.
        DontRepeat.SayingNow(this.TaskType.ToString() + "HowTo");

        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceHalfSec);

        PersistentSingleton<AudioManager>.INSTANCE.AddAudio("ShelfGame_SameTask_HowTo_Duck", new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE, this });

        PersistentSingleton<AudioManager>.INSTANCE.AddAudio("ShelfGame_SameTask_HowTo_Snail", new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE, this });
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceOneSec);

        PersistentSingleton<AudioManager>.INSTANCE.AddAudio("ShelfGame_SameTask_HowTo_Loccomotive", new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE, this });
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceOneSec);

        sShowHowTo = false;
    }

    public override void NotifyOnAudioPlay(AudioBox pAudioBox)
    {     
        if (pAudioBox.Name == "ShelfGame_SameTask_Instruction")
        {
            TouchManager.AllowedToTouch = false;
        }
        else if (pAudioBox.Name == "ShelfGame_SameTask_HowTo_Duck")
        {
            // The snail pair gets correctness 1, as ShowSolution gives an approved same pair; the
            // duck and locomotive pairs get -1.
            HowToHighlight("Duck", -1);
        }
        else if (pAudioBox.Name == "ShelfGame_SameTask_HowTo_Snail")
        {
            HowToHighlight("Snail", 1);
        }
        else if (pAudioBox.Name == "ShelfGame_SameTask_HowTo_Loccomotive")
        {
            HowToHighlight("Loccomotive", -1);
        }
        else
        {
            base.NotifyOnAudioPlay(pAudioBox);
        }
    }

    public override void NotifyOnAudioFinish(AudioBox pAudioBox)
    {
        if (pAudioBox.Name == "ShelfGame_SameTask_HowTo_Duck")
        {
            Singleton<Highlight>.INSTANCE.IsHighlighting = false;
            // Only the duck pair is pushed when its line ends; the snail pair stays, and the
            // locomotives go two seconds after their line.
            PushObject(GameObject.Find("leftDuck"));
            PushObject(GameObject.Find("rightDuck"));
        }
        else if (pAudioBox.Name == "ShelfGame_SameTask_HowTo_Snail")
        {
            Singleton<Highlight>.INSTANCE.IsHighlighting = false;
        }
        else if (pAudioBox.Name == "ShelfGame_SameTask_HowTo_Loccomotive")
        {
            // The name must match a case in InvokeMethod, which runs WaitWithLoccomotives.
            Invoke("WaitWithLoccomotives", 2.0f);
        }
        else
        {
            base.NotifyOnAudioFinish(pAudioBox);
        }
    }
    #endregion

    private void HowToHighlight(string pObjName, int pCorrectenss = 0)
    {
        // puts the highlight at the center of itens
        Bounds leftbounds = GameObject.Find("left" + pObjName).collider.bounds;
        // Both objects must exist and be active, as GameObject.Find returns null otherwise and the
        // bounds lookup fails.
        Bounds rightbounds = GameObject.Find("right" + pObjName).collider.bounds;
        Vector3 center = new Vector3(
            (leftbounds.center.x + rightbounds.center.x) * 0.5f,
            (leftbounds.center.y + rightbounds.center.y) * 0.5f,
            (leftbounds.center.z + rightbounds.center.z) * 0.5f);

        Singleton<Highlight>.INSTANCE.PrepareHighlight(center, pCorrectenss);
        Singleton<Highlight>.INSTANCE.IsHighlighting = true;
    }

    private void PushObject(GameObject go)
    {
        const int pushForce = 400;

        // Unlike SameShelfObject.PushFromShelf, this push skips missing objects and leaves the
        // object's layer unchanged.
        if (go != null)
        {
            float diffHorizontal = UnityEngine.Random.Range(-3, 4) / 10.0f;
            Vector3 force = Camera.main.transform.forward + Camera.main.transform.up * .2f + Camera.main.transform.right * diffHorizontal;
            go.rigidbody.AddForce(force * pushForce);
        }
    }

    #region Aux Functions
    public override void Destroy()
    {
        // DestroyImmediate removes the proxy and its children, including the subtask proxies, at
        // once rather than at frame end.
        UnityEngine.Object.DestroyImmediate(Proxy.gameObject);
    }


    #endregion

    #region Override for Methods that use Invoke function

    public override void InvokeMethod(string pMethodName)
    {
        switch (pMethodName)
        {
            case "WaitWithLoccomotives":
                WaitWithLoccomotives();
                break;               
            default:
                base.InvokeMethod(pMethodName);
                break;
        }
    }

    private void WaitWithLoccomotives()
    {
        Singleton<Highlight>.INSTANCE.IsHighlighting = false;
        PushObject(GameObject.Find("leftLoccomotive"));
        PushObject(GameObject.Find("rightLoccomotive"));

        RestartStats(); // set statts to start clicking again because now the TTS is done
        TouchManager.AllowedToTouch = true;
        // The bell prompt closes the demonstration, once touch is allowed again.
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Game_RingBell", new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE });
    }


    #endregion
}
