/*
 * Runs one find-and-suck round. It loads a spot layout chosen by the task's context path and spot
 * type, fills the spots with copies of one object, and voices "find X at spot" instructions.
 * SuckingObject judges each pick, and Ruined marks a subtask whose right object was sucked while
 * another subtask was current. The solution flow shows an arrow and then sucks the right object
 * itself. Touch stays off during audio and results, and comes back when the spot name finishes
 * playing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class HooverSubtask : ReplacingSubtask {
    public const string HOOVER_RIGHT_SPOT_TAG = "HooverRightSpot";
    public const string HOOVER_WRONG_SPOT_TAG = "HooverWrongSpot";

    public string[] ObjPaths;
	public SpotType SpotType;
    public int MaxNumberOfWrong;
    
    protected bool mRuined;
    protected GameObject mObj;
    protected string mPathToObj = string.Empty;

    [XmlIgnore]
    public bool Ruined
    {
        get { return mRuined; }
        set { mRuined = value; }
    }

    [XmlIgnore]
    public override Task Task
    {
        get
        {
            return mTask;
        }
        set
        {
            mTask = value;
            mCreationTimestamp = mTask.CreationTimestamp;

            // Setting Task also builds the layout path from the MultiTask context path, the spot
            // type's name and "/spotLayout_0", so Task must be a MultiTask and must be set before
            // Start.
            layoutResPath = ((MultiTask)Task).MContextResPath + SpotType.ToString() + "/spotLayout_0";
        }
    }

    [XmlIgnore]
    public static LineRenderer sLine = null;

    public HooverSubtask()
    {
        ObjPaths = new string[0];
    }

    public override void Start()
    {
        // Order matters: ReplaceProxies reads the Layout made by CreateLayout.
        RestartStats();
        CreateLayout();
        ReplaceProxies();
    }

    protected override void CreateLayout()
    {
        AddInfo("layoutPath", layoutResPath);
        GameObject layout = Resources.Load(layoutResPath) as GameObject;

        layout = Instantiate(layout) as GameObject;
        layout.transform.parent = Proxy.transform;

        Layout = layout.AddComponent<Layout>();
    }
	
	// Instruction is a start of game and it begins with subtask name instruction: indirect object -> destination
    public override void Instruction()
    {
        if (mFinished) {
            // A finished subtask only asks the task to move on after one second.
            mTask.Invoke("OnSubtaskEnd", 1.0f);            
        } else if (mObj != null) {
            TouchManager.AllowedToTouch = false;
            AudioManager.INSTANCE.AddAudio("HooverGame_Find", new List<IAudioObserver>() { MouseMouth.INSTANCE });
            AudioManager.INSTANCE.AddAudio(mObj.GetComponent<GOAppellation>().Accusative, new List<IAudioObserver>() { MouseMouth.INSTANCE });
            // Only the last clip lists this subtask as observer, so its NotifyOnAudioFinish
            // restores touch once the spot name has played.
            AudioManager.INSTANCE.AddAudio(mObj.GetComponent<HooverObject>().mRightSpotName, new List<IAudioObserver>() { MouseMouth.INSTANCE, this });
            
            RestartStats();
        } else {            
            // Without an object yet, the instruction retries every half second until
            // ReplaceProxies has set mObj.
            TO.DO++;
            Invoke("Instruction", 0.5f);
        }
    }

    public override void RepeatInstruction()
    {
        if(mObj != null)
        {
            AudioManager.INSTANCE.AddAudio("HooverGame_Find", new List<IAudioObserver>() { MouseMouth.INSTANCE });
            AudioManager.INSTANCE.AddAudio(mObj.GetComponent<GOAppellation>().Accusative, new List<IAudioObserver>() { MouseMouth.INSTANCE });
            AudioManager.INSTANCE.AddAudio(mObj.GetComponent<HooverObject>().mRightSpotName, new List<IAudioObserver>() { MouseMouth.INSTANCE });
        }
    }

    public override void FinishedCorrectly()
    {        
        Finished();
        IncreasePlayed();
        IncreaseSuccessful();

        Singleton<FeedbackManager>.INSTANCE.PositiveFeedback(false);
        End();
    }

    public override void FinishedIncorrectly()
    {
        // Finished and counted on the current subtask, which may differ from this one when the
        // wrong subtask's object was sucked.
        Task.CurrentSubtask.Finished();
        Singleton<FeedbackManager>.INSTANCE.NegativeFeedback(false);
        Task.CurrentSubtask.IncreasePlayed();

        if (Preferences.INSTANCE.showSolution)
        {
            ShowSolution(0);
        }
        else {
            End();
        }
    }

    public override void ShowSolution(int pChosenSolution)
    {
        TouchManager.AllowedToTouch = false;

        GameObject hooverRightSpot = null;
        // Iterating a Transform walks its direct children. The objects that ReplaceProxies
        // parented under the layout carry the spot tags, and the last right-tagged one found wins.
        foreach (Transform child in ((HooverSubtask)Task.CurrentSubtask).mLayout.GetComponentInChildren<Transform>())
        {
            if (child.tag == HooverSubtask.HOOVER_RIGHT_SPOT_TAG)
            {
                hooverRightSpot = child.gameObject;
            }
        }

        HooverObject.sChosenByGod = true;

        PointArrowAt(hooverRightSpot);

        // The arrow is placed but hidden. NotifyOnAudioPlay shows it when the clip starts, and the
        // clip's finish ends the current subtask.
        mShouldShowArrow = false;

        AudioManager.INSTANCE.AddAudio("HooverGame_SeekedObjectWasHere", new List<IAudioObserver>() { MouseMouth.INSTANCE, this });
    }

    public override void HideSolution(int pChosenSolution)
    {
        SuckTheRightOne();        
    }

    public override void NotifyOnAudioPlay(AudioBox pAudioBox)
    {
        if (pAudioBox.Name == "HooverGame_SeekedObjectWasHere")
        {
			mShouldShowArrow = true;
        }
        else if(pAudioBox.Name == mObj.GetComponent<HooverObject>().mRightSpotName){
        	RestartStats();
        }
    }

    public override void NotifyOnAudioFinish(AudioBox pAudioBox)
    {
        if (pAudioBox.Name == "HooverGame_SeekedObjectWasHere")
        {
            Task.CurrentSubtask.End();
        }
        else if (pAudioBox.Name == mObj.GetComponent<HooverObject>().mRightSpotName)
        {
            RestartStats();
            TouchManager.AllowedToTouch = true;
        }
    }

    protected bool mShouldShowArrow
    {
        get { return Singleton<HooverGame>.INSTANCE.SolutionArrow.activeSelf; }
        set { Singleton<HooverGame>.INSTANCE.SolutionArrow.SetActive(value); }
    }

	protected void PointArrowAt(GameObject pGO)
    {
        // Raises the target point by the full box height and projects it to the screen. It then
        // projects back into the world using the arrow's z gap to the camera as depth; for
        // example, arrow z 5 and camera z -10 give 15.
        BoxCollider targetBound = (BoxCollider) pGO.collider;

        //позиция цели в скриновых координатах чуть выше коробки
        Vector3 screenPosAboveGameObject = Camera.main.WorldToScreenPoint(pGO.transform.position + new Vector3(0, targetBound.bounds.extents.y * 2, 0));
        
        //позиция в мировых координатах на том же уровне что и стрелка
        Vector3 arrowWithSameDepth = Singleton<HooverGame>.INSTANCE.SolutionArrow.transform.position;
        arrowWithSameDepth = Camera.main.ScreenToWorldPoint(new Vector3(screenPosAboveGameObject.x, screenPosAboveGameObject.y, 
            arrowWithSameDepth.z - Camera.main.transform.position.z));

        Singleton<HooverGame>.INSTANCE.SolutionArrow.transform.position = arrowWithSameDepth;        
    }

    public virtual void AttachScript(GameObject pGO)
    {
        pGO.AddComponent<HooverObject>();
    }

    public virtual GameObject InstantiateObject()
    {
        if (mPathToObj == null || mPathToObj == string.Empty)
        {
            // The path is picked once per subtask and cached, so every spot in this subtask gets a
            // copy of the same object; this path is only the fallback when no paths exist.
            mPathToObj = "gameObjects/fruits/appleGreen";

            HooverTask task = (HooverTask)Task;

            // Merges this subtask's paths into the task's shared unused pool, skipping any path
            // already unused or used.
            for (int i = 0; i < ObjPaths.Length; i++)
            {
                if (!task.UnusedObjPaths.Contains(ObjPaths[i]) && !task.UsedObjPahts.Contains(ObjPaths[i]))
                {
                    task.UnusedObjPaths.Add(ObjPaths[i]);
                }
            }

            // Prefers an unseen object and moves it to the used list. For example, ObjPaths {a, b}
            // with a already used adds b and picks it; a used path is repeated only when none are
            // unused.
            if (task.UnusedObjPaths.Count > 0)
            {
                mPathToObj = task.UnusedObjPaths[Rand.Int(0, task.UnusedObjPaths.Count)];
                task.UnusedObjPaths.Remove(mPathToObj);
                task.UsedObjPahts.Add(mPathToObj);
            }
            else if (task.UsedObjPahts.Count > 0)
            {
                mPathToObj = task.UsedObjPahts[Rand.Int(0, task.UsedObjPahts.Count)];
            }
        }

        mObj = Resources.Load(mPathToObj) as GameObject;
        mObj = (GameObject)Instantiate(mObj);

        AddInfo("object", mObj.name);
        AttachScript(mObj);
		// Each instance gets a HooverObject through AttachScript and a Rigidbody that SuckMe makes
		// kinematic.
		mObj.AddComponent<Rigidbody>();

        return mObj;
    }
	
	public virtual void SuckingObject(GameObject pSuckedObject)
    {
        TouchManager.AllowedToTouch = false;

        // A right-tagged object ends the round; if it belongs to the current subtask, matched by
        // proxy instance id, the pick is correct.
        if (!mFinished && pSuckedObject.tag == HOOVER_RIGHT_SPOT_TAG)
        {
            Task.CurrentSubtask.IsFinished = true;

            mFinished = true;
            if (Task.CurrentSubtask.Proxy.GetInstanceID() == Proxy.GetInstanceID())
            {
                //finished correctly
                FinishedCorrectly();
                return; 
            }

            // Another subtask's right object was sucked, so this subtask is Ruined and left out of
            // task statistics.
            Ruined = true;
        }

        // Every other pick counts as a failure of the current subtask, with the sucked object and
        // its spot name recorded.
        Task.CurrentSubtask.IsFinished = true;
        
        Task.CurrentSubtask.AddInfo("suckedObject", pSuckedObject.name);
        Task.CurrentSubtask.AddInfo("suckedObjectSpot", pSuckedObject.GetComponent<HooverObject>().mRightSpotName);

		FinishedIncorrectly();
    }

    protected void SuckTheRightOne()
    {
        GameObject hooverRightSpot = null;
        foreach (Transform child in ((HooverSubtask)Task.CurrentSubtask).mLayout.GetComponentInChildren<Transform>())
        {
            if (child.tag == HooverSubtask.HOOVER_RIGHT_SPOT_TAG)
            {
                hooverRightSpot = child.gameObject;
            }
        }

        if (hooverRightSpot != null)
        {
            // The right object is sucked from its own screen position, as if it had been touched
            // there.
            hooverRightSpot.GetComponent<HooverObject>().SuckMe(Camera.main.WorldToScreenPoint(hooverRightSpot.transform.position));
        }

        // Clears the touch block and hides the arrow together.
        HooverObject.sChosenByGod = mShouldShowArrow = false;
	}

	public override void End()
	{
		base.End ();

		TouchManager.AllowedToTouch = false;
		WaitToNotifyTaskOnEnd (2.5f, 3f, 2.5f);
	}

}
