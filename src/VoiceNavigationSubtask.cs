/*
 * Builds and speaks navigation instructions, then grades the avatar's moves. Instruction picks a
 * standalone command, plus optional continue commands. Each command is simulated on the Pathway
 * from the avatar's future position, and the chain is played as audio. Evaluate runs on each call:
 * it counts moves, advances the Pathway on correct steps, asks for a new chain at the path's end
 * and finishes at the finish atom. When a stored chain no longer fits, silly walk mode speaks
 * single relative steps instead. Finished raises or lowers skill from the share of correct moves.
 */
using UnityEngine;
using System.Collections.Generic;
using System;



public class VoiceNavigationSubtask : NavigationSubtask
{
	/// <summary>
	/// Name given to every instruction AudioBox, so finished clips can be recognised in
	/// NotifyOnAudioFinish.
	/// </summary>
	public const string INSTRUCTION_SIGN = "InstructionStep";
	/// <summary>
	/// The comparisons are strict: above 90 percent raises skill, below 60 lowers it, and exactly
	/// 90, for example 9 of 10, changes nothing.
	/// </summary>
	public const float PERCENTAGE_OF_CORRECT_TO_INCREASE_SKILL = 90.0f;
	public const float PERCENTAGE_OF_CORRECT_TO_DECREASE_SKILL = 60.0f;
	
	/// <summary>
	/// With the default of 1, Instruction stops after the first command and the continue set is
	/// never consulted.
	/// </summary>
	public int MaxLengthCmdChain = 1;
	public float ContinueCmdProbabilty = 1.0f;
	/// <summary>
	/// ChooseCmd scans sets from the end, so later entries are tried first.
	/// </summary>
	public NavCmdType[] StandaloneCmdTypeSet = new NavCmdType[] {NavCmdType.GoStraight, NavCmdType.TurnLeft, NavCmdType.TurnRight, NavCmdType.TurnAroundAndGo,
																 NavCmdType.GoAcrossBridge, NavCmdType.GoStraightAroundFountain, NavCmdType.GoStraightAroundSmokestack, NavCmdType.GoStraightAroundChurch,
																 NavCmdType.FirstStreetLeft, NavCmdType.FirstStreetRight, NavCmdType.SecondStreetLeft, NavCmdType.SecondStreetRight, 
																 NavCmdType.ThirdStreetLeft, NavCmdType.ThirdStreetRight, NavCmdType.AfterBridgeGoLeft, NavCmdType.AfterBridgeGoRight,
																 NavCmdType.AfterPassingBusStopGoLeft, NavCmdType.AfterPassingBusStopGoRight, NavCmdType.AfterFountainGoLeft, NavCmdType.AfterFountainGoRight,
																 NavCmdType.AfterSmokestackGoLeft, NavCmdType.AfterSmokestackGoRight, NavCmdType.AfterChurchGoLeft, NavCmdType.AfterChurchGoRight}; 
	public NavCmdType[] ContinueCmdTypeSet = new NavCmdType[] {	NavCmdType.ThenGoStraight, NavCmdType.ThenLeft, NavCmdType.ThenRight, NavCmdType.ThenGoOverTheBridge, NavCmdType.ThenBeforeBridgeLeft,
																NavCmdType.ThenBeforeBridgeRight, NavCmdType.ThenGoToFountainAndGoLeft, NavCmdType.ThenGoToFountainAndGoRight, NavCmdType.ThenGoToChimneyAndGoLeft,
																NavCmdType.ThenGoToChimneyAndGoRight, NavCmdType.ThenGoToChurchAndTurnLeft, NavCmdType.ThenGoToChurchAndTurnRight, NavCmdType.ThenGoToTheStreetOppositeTheBusStop_L,
																NavCmdType.ThenGoToTheStreetOppositeTheBusStop_R, NavCmdType.ThenTakeFirstStreetLeft, NavCmdType.ThenTakeFirstStreetRight}; 

	protected bool mIsSillyWalking = false;
	protected List<Command> mCmdChain;
	protected Command[] mStandaloneCmdSet;
	protected Command[] mContinueCmdSet;
	
	#region HELPERS
	//avatar stoji a cekam na instrukci
	protected NavCmdType mLastSillyCmd = NavCmdType.NONE;
	//child toto muze pouzivat!
	//a muze to byt provazane s avatarem
	public bool IsSillyWalking {
		get{return mIsSillyWalking;}
		set{
			// Resets only on an off-to-on change. NONE differs from GoStraight, so the first step
			// of a new silly walk is always spoken.
			if(value == true && mIsSillyWalking == false) //this will turn SillyWalk on while last act wasnt
				mLastSillyCmd = NavCmdType.NONE;
			mIsSillyWalking = value;
		}
	}
	#endregion

	public VoiceNavigationSubtask ()
	{
		mSubtaskType = SubtaskType.VoiceNavigationSubtask;	
	}
	
	public override void Start ()
	{
		base.Start ();
		
		PrepareCommandSets();
		
		// The 30 percent chance of facing the avatar the other way applies only to this exact
		// subtask type, not to subclasses that set their own type.
		if(SubtaskType ==  SubtaskType.VoiceNavigationSubtask && CmdSetContainsCmdOfType(mStandaloneCmdSet, NavCmdType.TurnAroundAndGo) && Rand.IsItProbable(0.3f))
		{
			Singleton<NavigationAvatar>.INSTANCE.Turn(Directions.OppositeAbsDirecion(Singleton<NavigationAvatar>.INSTANCE.Direction));
		}
		
		Instruction();

		// Evaluation is enabled only after the first chain is built and queued.
		evaluating = true; //eval Choice (Avatar)
	}
	
	protected virtual void PrepareCommandSets()
	{
		// A null type set leaves the matching Command array unset, and ChooseCmd then returns null
		// for it.
		if(StandaloneCmdTypeSet != null)
		{
			mStandaloneCmdSet = new Command[StandaloneCmdTypeSet.Length];
			for (int i = 0; i < mStandaloneCmdSet.Length; i++) 
			{
				mStandaloneCmdSet[i] = NavCmdSetManager.GetCmd(StandaloneCmdTypeSet[i]);
			}
		}
		if(ContinueCmdTypeSet != null)
		{
			mContinueCmdSet = new Command[ContinueCmdTypeSet.Length];
			for (int i = 0; i < mContinueCmdSet.Length; i++) 
			{
				mContinueCmdSet[i] = NavCmdSetManager.GetCmd(ContinueCmdTypeSet[i]);
			}
		}
	}

	#region soundswithEvent

	public override void NotifyOnAudioFinish (AudioBox pAudioBox)
	{
		if(pAudioBox.Name == INSTRUCTION_SIGN)
		{
		}
	}

	#endregion

	public override void Instruction ()
	{
		// Each call discards the previous chain.
		mCmdChain = new List<Command>();
		Command tmpCmd = ChooseCmd(mStandaloneCmdSet, Singleton<PlayField>.INSTANCE, Singleton<NavigationAvatar>.INSTANCE);  	//choose
		INavigationAvatar tmpAvatar = Singleton<NavigationAvatar>.INSTANCE;
		while(tmpCmd != null)
		{
			mCmdChain.Add(tmpCmd);
			Pathway.Add(tmpCmd, Singleton<PlayField>.INSTANCE, tmpAvatar);											//to all & next avatar
			// ChooseCmd leaves the chosen command unrestored; it is rolled back only after
			// Pathway.Add has simulated it.
			tmpCmd.RollBack();																						//cycle the avatar
			
			if(mCmdChain.Count < MaxLengthCmdChain && Rand.IsItProbable(ContinueCmdProbabilty))						//more? so choose next, if not then end it
			{
				// The next command is chosen for the avatar as it would stand at the end of the
				// path so far.
				tmpAvatar = Pathway.GetFutureAvatarAtTheEnd(tmpAvatar);												//crucial cycle - get uptodate avatar
				// The last command's type is passed as the previous type, so a continue command
				// is checked against the command just before it.
				tmpCmd = ChooseCmd(mContinueCmdSet, Singleton<PlayField>.INSTANCE, tmpAvatar, mCmdChain[mCmdChain.Count - 1].CmdType);		//get new uptodate command from avatar on the end
			}
			else
			{
				tmpCmd = null;
				break;
			}
		}
		
		// If no standalone command qualified, the chain is empty and nothing is spoken.
		ExpressCommands(mCmdChain);
	}
	
	/// <summary>
	/// Returns the first command, scanning backwards, that can be used, reaches an atom strictly
	/// closer to the finish and is an efficient way. For example, a current DistanceToFinish of 7
	/// rejects a milestone at 7 but passes one at 5. Rejected commands are rolled back. If none
	/// qualifies, null is returned and the chain ends.
	/// </summary>
	protected virtual Command ChooseCmd(Command[] pSetOfCommands, PlayField pPlayField, INavigationAvatar pAvatar, NavCmdType pPrevCmdType = NavCmdType.NONE)
	{
		if(pSetOfCommands == null)
			return null;

		//first find possible way to use
		for (int i = pSetOfCommands.Length - 1; i >= 0; i--) 
		{
			Command cmd = pSetOfCommands[i];
			cmd.MakeBackup(); //we have to keep avatard safe

			if(cmd.CanBeUsed(pAvatar, pPlayField,pPrevCmdType))
			{
				Console.Log("Cmd: "+cmd.CmdType+" can be used: "+cmd.Solution.Print());
				
				Atom actualPos = pPlayField.GetAtom(pAvatar.Position); 
				Atom milestone = cmd.MilestoneAtom(pPlayField, pAvatar);
				if(actualPos != null && milestone != null)
				{
					Console.Log("actualPos: "+actualPos.position+", milestone: "+milestone.position);
					if(actualPos.DistanceToFinish > milestone.DistanceToFinish) //test with distance
					{
						if(cmd.IsItEfficientWay(pPlayField, pAvatar)) //is it also the shortest way?
						{
							Console.Log("Cmd: "+cmd.CmdType+" get you closer to the finish "+actualPos.DistanceToFinish+" > "+milestone.DistanceToFinish);
							return cmd;  //we found it! go by it
						}
						else
						{
							Console.Log("Cmd: "+cmd.CmdType+" is not getting you closer efficiently");
						}
					}
					else
					{
						Console.Log("Cmd: "+cmd.CmdType+" is not getting you closer "+actualPos.DistanceToFinish+" <= "+milestone.DistanceToFinish);
					}
				}
				else
				{
					Console.Log("actual is null "+(actualPos == null) +" finish is null "+ (milestone == null));
				}
			}
			else
			{
				Console.Log("Cmd: "+cmd.CmdType+" can NOT be used: "+cmd.Solution.Print());
			}
			
			//catch bad case
			cmd.RollBack(); //back to start state
		}

		return null;
	}

	public override void RepeatInstruction ()
	{
		// In silly walk mode, repeats the current step with its last wording. Otherwise the chain
		// is replayed only if it still leads from the avatar to the Pathway's last atom; if not,
		// silly walk mode starts.
		if(mCmdChain.Count > 0)
		{
			if(IsSillyWalking)
			{
				SillyWalkInstruction(true);
			}
			else if(!CheckIfChainCanBeUsed(Pathway.Last.Value.position, mCmdChain, Singleton<PlayField>.INSTANCE, Singleton<NavigationAvatar>.INSTANCE))
			{
				IsSillyWalking = true;
				SillyWalkInstruction();
			}
			else
			{
				ExpressCommands(mCmdChain, true);
			}
		}
	}

	/// <summary>
	/// Simulates the chain on a fresh Pathway from the avatar's atom, with no previous command type
	/// given, and rolls back each command. It is true only if every command is usable and the path
	/// ends at pTargetPosition. An empty chain compares the start atom itself.
	/// </summary>
	protected bool CheckIfChainCanBeUsed(FieldPosition pTargetPosition, List<Command> pChain, PlayField pPlayfield, INavigationAvatar pAvatar)
	{
		bool works = true;
		INavigationAvatar tmpAvatar = pAvatar;
		Pathway tmpPath = new Pathway();
		
		tmpPath.Add(pPlayfield.GetAtom(pAvatar.Position)); //firts position
		
		for (int i = 0; i < pChain.Count; i++) //for all commands
		{
			Command cmd = pChain[i];
			cmd.MakeBackup(); //we have to keep avatard safe

			if(cmd.CanBeUsed(tmpAvatar, pPlayfield))
			{													
				//cool
				tmpPath.Add(cmd,pPlayfield, tmpAvatar);
				tmpAvatar = tmpPath.GetFutureAvatarAtTheEnd(tmpAvatar); //challenging
			}
			else
			{
				works = false; // bad commands - new mode will start
			}
			
			cmd.RollBack();//"normal position"
			
			if(works == false)
			{
				return false; //stop it 
			}
		}
				
		if(tmpPath.Last.Value.position != pTargetPosition)
		{
			return false;
		}
		
		return works;
	}

	//usage
	public void ExpressCommands(List<Command> pCmdChain, bool pRepeating = false)
	{
		for (int i = 0; i < pCmdChain.Count; i++) 
		{
			AudioBox tmpAudioBox = null;
			// When repeating, the last used wording is kept; otherwise any representation may be
			// picked.
			string tmpKey = pRepeating ? pCmdChain[i].LastRepresentationKeyUsed : pCmdChain[i].AnyRepresentationKey;
			AudioClip tmpClip = App.Language.GetAudioClip(tmpKey);
			// Commands without an audio clip for the current language are skipped.
			if(tmpClip != null)
			{
				tmpAudioBox = new AudioBox(tmpClip, INSTRUCTION_SIGN,	//key pro poznani ktery skoncil
				                                                    new List<IAudioObserver>(){ this,  Singleton<NavigationAvatar>.INSTANCE, Singleton<MouseMouth>.INSTANCE});
				PersistentSingleton<AudioManager>.INSTANCE.AddAudio(tmpAudioBox);
			}
		}
	}

	public void SillyWalkInstruction(bool pIsRepeating = false)
	{
		if(IsSillyWalking == true)
		{
			if(Pathway.Current.Next != null)
			{
				NavCmdType tmpCmdType = NavCmdType.GoStraight;
				// Forward and any other relative direction fall to the default and give
				// GoStraight.
				switch (Pathway.Current.Value.InWhichRelDirectionIs(Pathway.Current.Next.Value, Singleton<NavigationAvatar>.INSTANCE.Direction)) 
				{
				case RelDirection.LEFT:
					tmpCmdType = NavCmdType.TurnLeft;
					break;
				case RelDirection.RIGHT:
					tmpCmdType = NavCmdType.TurnRight;
					break;
				case RelDirection.BACKWARD:
					tmpCmdType = NavCmdType.TurnAroundAndGo;
					break;
				default: // if not then detect correct method by neighbours
					tmpCmdType = NavCmdType.GoStraight;
					break;
				}
	
				// Repeated GoStraight steps stay silent unless repeating. For example, GoStraight
				// after GoStraight is not spoken, but GoStraight after TurnLeft is.
				if (pIsRepeating || tmpCmdType != NavCmdType.GoStraight || mLastSillyCmd != NavCmdType.GoStraight)
				{
					List<Command> tmpChain = new List<Command>();
					tmpChain.Add(NavCmdSetManager.GetCmd(tmpCmdType));
					ExpressCommands(tmpChain, pIsRepeating);
				}
				mLastSillyCmd = tmpCmdType;

			}
		}
	}	

	public override void Evaluate ()
	{
		if(evaluating == true) //allow
		{
			Atom actual = Singleton<PlayField>.INSTANCE.GetAtom(Singleton<NavigationAvatar>.INSTANCE.Position);
			
			// Only a change of atom counts as a move; each one raises Played.
			if(actual != Pathway.Current.Value) //position change
			{
				Played++;
				
				// When the path is fully walked and the next chain is not chosen yet, Current has
				// no Next and any move is a wrong step.
				if(Pathway.Current.Next != null && actual == Pathway.Current.Next.Value) //teacher way
				{
					Successful++;
					Singleton<NavigationGame>.INSTANCE.cameraMover.FocusCamera();

					if(Pathway.MoveNext()) //can  move!
					{
						// Reaching the last atom of the path ends the chain and silly walk mode,
						// and gives positive feedback.
						if(Pathway.Current.Next == null) //success end
						{
							//delete all
							mCmdChain.Clear();
							//new mode
							IsSillyWalking = false;
							
							Singleton<FeedbackManager>.INSTANCE.PositiveFeedback();

						}
					}
					
					mFinished = actual.position.Equals(Singleton<PlayField>.INSTANCE.FinishPosition);
					if(mFinished)
					{
						evaluating = false;
						Console.Log("Skoncili jsme, jasna zprava...",true);
						Finished();
						End();
					}
					else if(Pathway.Current.Next ==  null)
					{
						// At the path's end, short of the finish, a new chain is built after 0.3
						// seconds.
						Proxy.Invoke("Instruction", 0.3f);
					}
					else if(IsSillyWalking == true)
					{
						SillyWalkInstruction();
					}
				}
				else //student wrong
				{
					Singleton<FeedbackManager>.INSTANCE.NegativeFeedback();
					Proxy.Invoke("PutAvatarOnRightTrack", 1.0f);
					
					string stringCmdChain = string.Empty;
					for (int i = 0; i < mCmdChain.Count; i++) 
					{
						// Command types are joined with underscores, for example
						// "GoStraight_TurnLeft".
						stringCmdChain += mCmdChain[i].CmdType.ToString();
						if (i != mCmdChain.Count-1)
							stringCmdChain += "_";
					}
					
					AddInfo("wrongStep", "pos-"+actual.position+"_cmdChain-"+ stringCmdChain);
				}
			}
		}
	}

	#region HELPERS

	public bool CmdSetContainsCmdOfType(Command[] pCmdSet, NavCmdType pCmdType)
	{
		bool tmpContains = false;
		// A null set gives false.
		if(pCmdSet != null)
		{
			for (int i = 0; i < pCmdSet.Length; i++) 
			{
				if(pCmdSet[i].CmdType == pCmdType)
				{
					tmpContains = true;
					break;
				}
			}
		}
		return tmpContains;
	}

	#endregion

	public override void Finished ()
	{
		// Converted to float so the ratio is not integer division. For example, 8 correct of 10
		// gives 80, which changes no skill.
		float tmpSuccessful = Successful;
		float tmpPlayed = Played;

		if(tmpPlayed > 0)
		{
			float tmpPercentOfCorrect = tmpSuccessful / tmpPlayed * 100f;
			if(tmpPercentOfCorrect > PERCENTAGE_OF_CORRECT_TO_INCREASE_SKILL )
			{
				IncreaseSkill();
			}
			else if( tmpPercentOfCorrect < PERCENTAGE_OF_CORRECT_TO_DECREASE_SKILL)
			{
				DecreaseSkill();
			}
		}

		base.Finished ();
	}
	
	public override void End () //End callback pro subtask
	{
		// Does not call base End; the task is notified only through this delayed call.
		WaitToNotifyTaskOnEnd(2.0f, 3.0f, 1.0f);//for last word express
	}

}
