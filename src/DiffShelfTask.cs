/*
 * Drives a run of odd-one-out shelf rounds: it speaks the instruction, records each round's skill
 * and setting, and after each round either ends the whole task or slides the camera to the next
 * shelf.
 */
using System.Collections.Generic;
using UnityEngine;

public class DiffShelfTask : ShelfTask, IAudioObserver
{
    #region Construtor

    public DiffShelfTask()
    {
        mTaskType = TaskType.DiffShelfTask;
    }
    #endregion

    #region Tutorial
    public override void Instruction()
    {
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio("ShelfGame_DiffTask_Instruction", new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE, PersistentSingleton<TouchManager>.INSTANCE, this });
    }

    public override void RepeatInstruction()
    {
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio("ShelfGame_DiffTask_Instruction", new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE }, true);
    }
    #endregion

    public override void NotifyOnAudioFinish(AudioBox pAudioBox)
    {
        if (pAudioBox.Name == "ShelfGame_DiffTask_Instruction")
        {
            // Stats restart when the instruction finishes, so time spent listening is not counted
            // for the task or its current round.
            this.RestartStats();
            this.CurrentSubtask.RestartStats();
        }
        else
        {
            base.NotifyOnAudioFinish(pAudioBox);
        }
    }

    public override void AddBasicInfo(Subtask pSubtask)
    {
        ShelfSubtask pShelfSubtask = (ShelfSubtask)pSubtask;

        // The skill key is the subtask type joined with the diff type, the same key PickLayout
        // reads.
        pSubtask.AddInfo("skill", UserManager.CurrentUser.GetSkill(pSubtask.SubtaskType + pShelfSubtask.ObjectDiffType.ToString()).ToString());
        pSubtask.AddInfo("diffSettingID", pSubtask.SettingIdentifier);
    }

    #region Count Functions
    public override void OnSubtaskEnd()
    {
        // Example: with three subtasks and index 2, 2 + 1 >= 3 marks the task finished.
        mFinished = (mIndexOfCurrent + 1) >= Subtasks.Length;
        if (mFinished)
        {
            StopStats();
            End();
        }

        if (!mFinished)
        {
            Camera.main.GetComponent<CameraShelfSlide>().Slide(this);
        }
    }
    #endregion
}
