/*
 * Supplies the mistake-row task's spoken instruction. RepeatInstruction queues the same localized
 * clip with MouseMouth as observer instead of calling a base version.
 */
using UnityEngine;
using System.Collections.Generic;

public class MistakeRowTask : RowTask {

	public MistakeRowTask() { mTaskType = TaskType.MistakeRowTask; }

	public override void Instruction () {

        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(App.Language.GetAudioClip("RowGame_MistakeRowTask_Instruction"), new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE });
	}

    public override void RepeatInstruction()
    {
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(App.Language.GetAudioClip("RowGame_MistakeRowTask_Instruction"), new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE });

    }

}
