/*
 * The task side of row selection. It finds the option-area arrows and the question-mark marker in
 * the scene, and plays a pattern clip chosen by model type before the general instruction. The
 * current subtask observes the instruction so that it can react when that clip plays.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectRowTask : RowTask
{
    Animator mOptionAreaArrows;
    Transform mQuestionMarkPositioner;

    bool mWasInstructed = false;

    public SelectRowTask()
    {
        mTaskType = TaskType.SelectRowTask;
    }

    public override void Start()
    {
        base.Start();
        // Both scene objects are looked up by name and may be missing, in which case the arrow and
        // question-mark methods do nothing. The marker starts hidden until PlaceQuestionMark is
        // called.
        GameObject obj = GameObject.Find("ArrowsOption");
        if (obj != null)
        {
            mOptionAreaArrows = obj.GetComponent<Animator>();
        }

        obj = GameObject.Find("QuestionMarkPositioner");
        if (obj != null)
        {
            mQuestionMarkPositioner = obj.transform;
            obj.SetActive(false);
        }
    }

    public override void Instruction(TypeOfModelsInRow pType)
    {
        // The first call plays the pattern clip, then the instruction observed by the mouth and
        // the current subtask. Later calls only queue a box of that name with a null clip and the
        // subtask as its sole observer.
        if (!mWasInstructed)
        {
            ChooseInstruction(pType);
            mWasInstructed = true;
            PersistentSingleton<AudioManager>.INSTANCE.AddAudio("RowGame_SelectRowTask_Instruction", new List<IAudioObserver> { Singleton<MouseMouth>.INSTANCE, CurrentSubtask });
        }

        else
        {
            AudioBox box = new AudioBox(null, "RowGame_SelectRowTask_Instruction", new List<IAudioObserver> { CurrentSubtask });
            PersistentSingleton<AudioManager>.INSTANCE.AddAudio(box);
        }

        lastTypeInstructed = pType;
    }

    public override void RepeatInstruction()
    {
        ChooseInstruction(lastTypeInstructed);
        // CurrentSubtask is left out here, so a repeat does not reach the subtask's
        // NotifyOnAudioPlay and does not trigger options or arrows again.
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio("RowGame_SelectRowTask_Instruction", new List<IAudioObserver> {Singleton<MouseMouth>.INSTANCE } );
    }

    void ChooseInstruction(TypeOfModelsInRow pType)
    {
        string audioName = string.Empty;
        // Any model type not listed falls back to the generic model-pattern clip.
        switch (pType)
        {
            case TypeOfModelsInRow.Transportation:
                audioName = "RowGame_SelectRowTask_TransportationPattern";
            break;
            case TypeOfModelsInRow.Trees:
                audioName = "RowGame_SelectRowTask_TreePattern";
            break;
            case TypeOfModelsInRow.Houses:
                audioName = "RowGame_SelectRowTask_HousePattern";
            break;

            default:
                audioName = "RowGame_SelectRowTask_ModelPattern";
            break;
        }

        if (audioName != string.Empty)
        {
            AudioClip audioClip = App.Language.GetAudioClip(audioName);
            AudioBox box = new AudioBox(audioClip, new List<IAudioObserver> { Singleton<MouseMouth>.INSTANCE });
            PersistentSingleton<AudioManager>.INSTANCE.AddAudio(box);
        }

        lastTypeInstructed = pType;
    }

    public void AnimateOptionAreaArrows(bool pShouldShow)
    {
        if (mOptionAreaArrows != null)
        {
            if (pShouldShow)
            {
                mOptionAreaArrows.SetTrigger("Show");
            }
            else
            {
                mOptionAreaArrows.SetTrigger("Hide");
            }
        }
    }

    public void PlaceQuestionMark(Vector3 pPosition)
    {
        if (mQuestionMarkPositioner != null)
        {
            mQuestionMarkPositioner.position = pPosition;
            mQuestionMarkPositioner.gameObject.SetActive(true);
        }
    }

    public void HideQuestionMark()
    {
        if (mQuestionMarkPositioner != null)
        {
            mQuestionMarkPositioner.gameObject.SetActive(false);
        }
    }
}
