/*
 * Runs the size-ordering planets subtask. It adds its own spoken instruction, resets statistics
 * after that audio, and picks a layout from the user's skill. The static flag sRepeatInstrucion is
 * shared by all instances and stays false after the first success.
 */
using UnityEngine;

public class SizeOrderPlanetsSubtask : OrderPlanetsSubtask {
    public SizeOrderPlanetsSubtask()
        : base()
    {
        mSubtaskType = SubtaskType.SizeOrderPlanetsSubtask;
    }

    private static bool sRepeatInstrucion = true;
    public override bool MRepeatInstrucion {
        get { return sRepeatInstrucion; }
    }

    public override void Instruction() {
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(
		    "PlanetsGame_SizeOrderSubtask_Instruction",
		    new System.Collections.Generic.List<IAudioObserver>() {
                Singleton<MouseMouth>.INSTANCE
            }
        );

        base.Instruction();
    }

    public override void NotifyOnAudioFinish(AudioBox pAudioBox) {
        // Finishing this instruction clip resets statistics and is not passed to the base class.
        if (pAudioBox.Name == "PlanetsGame_SizeOrderSubtask_Instruction") {
            RestartStats();
        }
        else {
            base.NotifyOnAudioFinish(pAudioBox);
        }
    }

    public override void IncreaseSuccessful() {
        base.IncreaseSuccessful();

        sRepeatInstrucion = false;
    }

	protected override void PickLayout(){
		string path = "planets/order/layout/size/";
		// The layout is chosen by the skill modulo 3. A skill of 4 gives 1 and uses layout "3",
		// and a negative remainder falls to "5a".
		switch(UserManager.CurrentUser.GetSkill(this.SubtaskType.ToString()) % 3){
		case 0:
			this.layoutResPath = path+"4";
			break;
		case 1:
			this.layoutResPath = path+"3";
			break;
		default:
			this.layoutResPath = path+ "5a";
			break;
		}
	}
}
