/*
 * Controls a puppy. It plays named animation states on the Animator layer that owns each name, may
 * bark on a fixed interval, forwards touches to assignable callbacks, and fits accessories into
 * typed slots. AnimsInLayers maps each layer index to the state names on that layer, and PlayAnim
 * looks the layer up there. Equip replaces whatever fills the slots that share the chosen slot's
 * layer, taking new instances from GOPool and returning the old ones to it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Puppy : FirstScript, ITouchable
{
    #region : Animation names:
    public const string NO_ANIM = "no_animation";
    //body animations:
    public const string WALKING_ANIM = "walking";
    public const string PLAY_STAY_ANIM = "play_stay";
    public const string PLAY_END_ANIM = "play_end";
    public const string SIT_ANIM = "sit";
    public const string BODY_NOANIM = "no_animation";

    //Head animations:
    public const string HEAD_NO_ANIM = "head_no";
    public const string HEAD_UP_ANIM = "head_up";
    public const string HEAD_NOANIM = "head_no_animation";
    public const string HEAD_BARK_ANIM = "head_bark";

    //Mouth animations;
    public const string MOUTH_NOANIM = "mouth_no_animation";

    //Tail animations;
    public const string TAIL_WAVE_ANIM = "tail_wave";
    public const string TAIL_WAVING_ANIM = "tail_waving";
    public const string TAIL_NOANIM = "tail_no_animation";
    #endregion

    /// <summary>
    /// The row index is the Animator layer. NO_ANIM and BODY_NOANIM hold the same string, so both
    /// resolve to layer 0.
    /// </summary>
    public static string[][] AnimsInLayers = new string[][]
        { new string[] { WALKING_ANIM, PLAY_STAY_ANIM, PLAY_END_ANIM, SIT_ANIM, NO_ANIM },
            new string[] { HEAD_NO_ANIM, HEAD_UP_ANIM, HEAD_NOANIM },
            new string[] { HEAD_BARK_ANIM, MOUTH_NOANIM },
            new string[] { TAIL_WAVE_ANIM, TAIL_WAVING_ANIM, TAIL_NOANIM } };

    public Animator Animator;
    public AudioSource ASource;
    public AudioClip[] Barking;
    public float ProbabilityToBark;

    public string InitialAnim = string.Empty;

    public float TimeToBark = 1f;

    public AccessoryContainer[] PossibleAccessories;

    public delegate void PuppyAction(Puppy pPuppy);

    public PuppyAction OnTouchBeganAction;
    public PuppyAction OnTouchMovedAction;
    public PuppyAction OnTouchEndedAction;

	public Transform Trans 
	{ 
		get 
		{
			return trans;
		} 
	}

	protected Transform trans;

    private void Awake()
    {
        trans = transform;
    }

	private void Start()
    {
        if(InitialAnim != string.Empty)
        {
            PlayAnim(InitialAnim);
        }
        // Bark is tried every TimeToBark seconds, starting TimeToBark seconds after Start, and
        // each try succeeds with ProbabilityToBark.
        InvokeRepeating("Bark", TimeToBark, TimeToBark);
    }

    public void PlayAnim(string pAnimName, float pCrossFadeTime = 0.02f)
    {
        Animator.CrossFade(pAnimName, pCrossFadeTime, GetLayer(pAnimName));
    }

    /// <summary>
    /// Returns the first layer whose list holds the name, or -1 when no list does; for example,
    /// head_bark gives 2.
    /// </summary>
    public int GetLayer(string pAnimStateName)
    {
        for(int i = 0; i < AnimsInLayers.Length; ++i )
        {
            for(int j = 0; j < AnimsInLayers[i].Length; ++j )
            {
                if(AnimsInLayers[i][j] == pAnimStateName)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    public void SetAnimatorSpeed(float pSpeed = 1f)
    {
        Animator.speed = pSpeed;
    }

    public void WalkingAnim()
    {
        PlayAnim(WALKING_ANIM);
    }

    public void PlayStayAnim()
    {
        PlayAnim(PLAY_STAY_ANIM);
    }

    public void PlayEndAnim()
    {
        PlayAnim(PLAY_END_ANIM);
    }

    public void SitAnim()
    {
        PlayAnim(SIT_ANIM);
    }

    public void HeadNoAnim()
    {
        PlayAnim(HEAD_NO_ANIM);
    }

    public void HeadUpAnim()
    {
        PlayAnim(HEAD_UP_ANIM);
    }

    public void BarkAnim()
    {
        PlayAnim(HEAD_BARK_ANIM);
    }

    public void TailWavingAnim()
    {
        PlayAnim(TAIL_WAVING_ANIM);
    }

    public void TailWaveAnim()
    {
        PlayAnim(TAIL_WAVE_ANIM);
    }

    public void Bark()
    {
        // A bark plays a random clip from Barking together with the head_bark state; an empty
        // Barking array means no bark.
        if(Rand.IsItProbable(ProbabilityToBark) && Barking.Length > 0)
        {
            ASource.clip = Barking[Rand.Int(0, Barking.Length)];
            ASource.Play();
            BarkAnim();
        }
    }

    #region ITouchable implementation
    public void OnTouchBegan()
    {
        if(OnTouchBeganAction != null)
        {
            OnTouchBeganAction(this);
        }
    }

    public void OnTouchMoved()
    {
        if(OnTouchMovedAction != null)
        {
            OnTouchMovedAction(this);
        }
    }

    public void OnTouchEnded()
    {
        if(OnTouchEndedAction != null)
        {
            OnTouchEndedAction(this);
        }
    }
    #endregion

    public bool Equip(Accessory pAccessoryPrefab, out Accessory pNewAccessory, out List<Accessory> pPushedOut)
    {
        AccessoryContainer container = null;
        pPushedOut = new List<Accessory>();
        int n = PossibleAccessories.Length;
        // The loop does not stop at a match, so when several slots share the type, the last one is
        // used.
        for(int i = 0; i < n; ++i)
        {
            if(PossibleAccessories[i].Type == pAccessoryPrefab.Type)
            {
                container = PossibleAccessories[i];
            }
        }
        if(container != null)
        {
            // Every occupied slot on the chosen layer is emptied, including the target slot when
            // it is occupied. The removed accessories are listed in pPushedOut after being
            // returned to the pool.
            for(int i = 0; i < n; ++i)
            {
                if(PossibleAccessories[i].Layer == container.Layer && PossibleAccessories[i].IsSlotUsed)
                {
                    pPushedOut.Add(PossibleAccessories[i].Accessory);
                    FreeAccessorySlot(PossibleAccessories[i]);
                }
            }
            container.Accessory = pNewAccessory = InstantiateAccessory(pAccessoryPrefab, container.Transformation);
            return true;
        }
        // When no slot accepts this type, the puppy plays head_no and nothing is equipped.
        pNewAccessory = null;
        HeadNoAnim();
        return false;
    }

    /// <summary>
    /// The pool key is the prefab name, plus an underscore and the colourable parts' material name
    /// when there is one; a prefab Hat with material Red uses Hat_Red. The instance is parented to
    /// the slot's transform with zero local position, identity rotation and unit scale, and the
    /// puppy becomes its Owner.
    /// </summary>
    private Accessory InstantiateAccessory(Accessory pAccessoryPrefab, Transform pTransformation)
    {
        string materialName = string.Empty;
        Material mat = pAccessoryPrefab.CurrentMaterialOfColorableParts();
        if(mat != null)
        {
            materialName = "_" + mat.name;
        }
        Accessory newInst = GOPool.INSTANCE.InstantiateRequest<Accessory>(pAccessoryPrefab, pAccessoryPrefab.name + materialName);
        newInst.Trans.parent = pTransformation;
        newInst.Trans.localPosition = Vector3.zero;
        newInst.Trans.localRotation = Quaternion.identity;
        newInst.Trans.localScale = Vector3.one;
        newInst.Owner = this;
        return newInst;
    }

    private void FreeAccessorySlot(AccessoryContainer pContainer)
    {
        if(pContainer.IsSlotUsed)
        {
            GOPool.INSTANCE.PutToPool(pContainer.Accessory.gameObject, true);
            pContainer.Accessory = null;
        }
    }

    /// <summary>
    /// Clears every slot of the accessory's type and destroys its object rather than returning it
    /// to GOPool.
    /// </summary>
    public void UnsetAccessory(Accessory pAccessory)
    {
        for(int i = 0; i < PossibleAccessories.Length; ++i)
        {
            if(PossibleAccessories[i].Type == pAccessory.Type)
            {
                PossibleAccessories[i].Accessory = null;
            }
        }
        Destroy(pAccessory.gameObject);
    }
}
