/*
 * Runs an ordering round built only from amount prefabs at ObjPaths[0] plus the order number, with
 * a layout under planets/order/layout/amount/ picked by the current user's skill. The end of its
 * instruction clip restarts the stats, and the first success clears a flag shared by every
 * instance, so MRepeatInstrucion reports false from then on.
 */
using System.Collections.Generic;
using UnityEngine;

public class AmountOrderPlanetsSubtask : OrderPlanetsSubtask {

	/// <summary>
	/// Static, so one success in any instance turns it off for all later instances.
	/// </summary>
	private static bool sRepeatInstrucion = true;
	public override bool MRepeatInstrucion {
		get {
			return sRepeatInstrucion;
		}
	} 
	
	public AmountOrderPlanetsSubtask() {
		mSubtaskType = SubtaskType.AmountOrderPlanetsSubtask;
	}
	
	public override void Instruction() {
		AudioManager.INSTANCE.AddAudio( "PlanetsGame_AmountOrderSubtask_Instruction", new List<IAudioObserver>(){ MouseMouth.INSTANCE } );
		base.Instruction();
	}

	public override void NotifyOnAudioFinish( AudioBox pAudioBox ) {
		if (pAudioBox.Name == "PlanetsGame_AmountOrderSubtask_Instruction") {
			RestartStats();
		} else {
			base.NotifyOnAudioFinish(pAudioBox);
		}
	}

	public override GameObject InstantiateObject(int pOrder) {
		mLoadedObjCnt++;
		// Order 4 loads ObjPaths[0] + "4".
		GameObject objModel = Resources.Load(ObjPaths[0] + pOrder) as GameObject;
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
		string layoutResPathBase = "planets/order/layout/amount/";
		switch (UserManager.CurrentUser.GetSkill( this.SubtaskType.ToString())) {
		case 0:
			layoutResPath = layoutResPathBase + Rand.Int(4, 6);
			break;
		default:
			layoutResPath = layoutResPathBase + Rand.Int(4, 7);
			break;
		}
	}
}
