/*
 * Runs an ordering round where every object is a numeral prefab from planets/numbers/ named by its
 * order number, with a numbers layout picked by the parity of the user's skill. The end of the
 * instruction clip restarts the stats, and the first success clears the repeat flag shared by all
 * instances of this class.
 */
using UnityEngine;
using System.Collections.Generic;

public class NumberOrderPlanetsSubtask : OrderPlanetsSubtask {

	private static bool sRepeatInstrucion = true;
	public override bool MRepeatInstrucion {
		get {
			return sRepeatInstrucion;
		}
	} 
	
	public NumberOrderPlanetsSubtask() {
		mSubtaskType = SubtaskType.NumberOrderPlanetsSubtask;
	}
	
	public override void Instruction() {
		AudioManager.INSTANCE.AddAudio( "PlanetsGame_NumbersOrderSubtask_Instruction", new List<IAudioObserver>(){ MouseMouth.INSTANCE } );
		base.Instruction();
	}

	public override void NotifyOnAudioFinish( AudioBox pAudioBox ) {
		if (pAudioBox.Name == "PlanetsGame_NumbersOrderSubtask_Instruction") {
			RestartStats();
		} else {
			base.NotifyOnAudioFinish(pAudioBox);
		}
	}

	public override GameObject InstantiateObject(int pOrder) {
		mLoadedObjCnt++;
		GameObject objModel = Resources.Load("planets/numbers/" + pOrder) as GameObject;
		objModel = Instantiate(objModel) as GameObject;

		AddInfo( "object", objModel.name );
		AttachScript(objModel);
		return objModel;
	}

	public override void IncreaseSuccessful() {
		base.IncreaseSuccessful();
		sRepeatInstrucion = false;
	}

	protected override void PickLayout() {
		string layoutResPathBase = "planets/order/layout/numbers/";
		// Even skill uses a whole-number layout name and odd skill a "3_" variant; skill 3 gives 3
		// % 2 = 1 and a path ending in "3_" plus a random suffix.
		switch (UserManager.CurrentUser.GetSkill( this.SubtaskType.ToString()) % 2) {
		case 0:
			//5 - 6
			layoutResPath = layoutResPathBase + (Rand.Int(5, 7));
			break;
		case 1:
			layoutResPath = layoutResPathBase + "3_" + (Rand.Int(1, 3));
			break;
		default:
			layoutResPath = layoutResPathBase + (Rand.Int(4, 7));
			break;
		}
	}
}
