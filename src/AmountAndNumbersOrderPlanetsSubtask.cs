/*
 * Sets up an ordering round whose objects come from two prefab sets: the first object for a given
 * order number is a numeral prefab, and later objects for that number come from ObjPaths[0]. The
 * instruction clip is queued before the base instruction, and its end restarts the stats. The
 * first success clears a repeat flag shared by every instance of this class.
 */
using UnityEngine;
using System.Collections.Generic;

public class AmountAndNumbersOrderPlanetsSubtask : OrderPlanetsSubtask {

	private static bool sRepeatInstrucion = true;
	public override bool MRepeatInstrucion {
		get {
			return sRepeatInstrucion;
		}
	} 
	/// <summary>
	/// Per-instance record of which order numbers already got their numeral prefab; it starts with
	/// room for 10.
	/// </summary>
	bool[] mNumberLoaded;
	
	public AmountAndNumbersOrderPlanetsSubtask() {
		mSubtaskType = SubtaskType.AmountAndNumbersOrderPlanetsSubtask;
		mNumberLoaded = new bool[10];
	}
	
	public override void Instruction() {
		AudioManager.INSTANCE.AddAudio( "PlanetsGame_AmountAndNumbersOrderSubtask_Instruction", new List<IAudioObserver>(){ MouseMouth.INSTANCE } );
		base.Instruction();
	}

	public override void NotifyOnAudioFinish( AudioBox pAudioBox ) {
		if (pAudioBox.Name == "PlanetsGame_AmountAndNumbersOrderSubtask_Instruction") {
			RestartStats();
		} else {
			base.NotifyOnAudioFinish(pAudioBox);
		}
	}

	/// <summary>
	/// Returns false the first time InstantiateObject asks for a number and true afterwards; the
	/// array doubles in length when pNumber is past its end.
	/// </summary>
	bool NumberLoaded(int pNumber) {
		if (mNumberLoaded.Length <= pNumber) {
			bool[] temp_bools = new bool[mNumberLoaded.Length * 2];
			for (int i = 0; i < mNumberLoaded.Length; i++) {
				temp_bools[i] = mNumberLoaded[i];
			}
			mNumberLoaded = temp_bools;
		}
		return mNumberLoaded[pNumber];
	}

	public override GameObject InstantiateObject(int pOrder) {
		mLoadedObjCnt++;
		GameObject objModel;
		// Example: two objects with order 3 load "planets/numbers/3" first and ObjPaths[0] + "3"
		// second.
		if (NumberLoaded(pOrder)) {
			objModel = Resources.Load(ObjPaths[0] + pOrder) as GameObject;
		} else {
			objModel = Resources.Load("planets/numbers/" + pOrder) as GameObject;
			mNumberLoaded[pOrder] = true;
		}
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
		string layoutResPathBase = "planets/order/layout/amountAndNumbers/";
		switch (UserManager.CurrentUser.GetSkill( this.SubtaskType.ToString())) {
		case 0:
			//5
			layoutResPath = layoutResPathBase + "5";
			break;
		default:
			//3 - 5
			layoutResPath = layoutResPathBase + Rand.Int(3, 6);
			break;
		}
	}
}
