/*
 * Runs a dress-up scene where puppies sit on parallel arrays of position transforms, and
 * SpotLightPositionIndex marks the puppy on the turning chair. Start wires the touch handlers,
 * seats each puppy at its own index and gives the chair a first push. Touching another puppy walks
 * it into the spotlight. Accessory touches act only on the spotlighted puppy, and
 * AdjustAccessoriesOnDisplay keeps display items in step with the slots it has filled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParadeScene : Interlude<ParadeScene> {

  public Turnable TurningChair;
  
  public Transform[] Positions;
  public int SpotLightPositionIndex;
  public Puppy[] Puppies;
  public Accessory[] AccessoriesOnDisplay;
  public ColorCan[] Colors;
  
  protected override void Start() {
    base.Start();
    mAccessories = new Dictionary<AccessoryType, Accessory>();
    for(int i = 0; i < AccessoriesOnDisplay.Length; i++) {
      // Dictionary.Add throws on a repeated key, so each display accessory needs its own
      // AccessoryType.
      mAccessories.Add(AccessoriesOnDisplay[i].Type, AccessoriesOnDisplay[i]);
      AccessoriesOnDisplay[i].OnTouchBeganAction += OnAccessoryChosen;
    }
    for(int i = 0; i < Colors.Length; i++) {
      // Plain assignment replaces any earlier handler on the can instead of adding one.
      Colors[i].OnTouchBeganAction = ChosenColor;
    }
    mCount = Puppies.Length;
    // Puppies and positions are wired up only when both arrays have the same length; otherwise
    // mPuppyPosition stays null.
    if(mCount == Positions.Length) {
      mPuppyPosition = new Dictionary<string, int>(mCount);
      for(int i = 0; i < mCount; i++) {
        Puppies[i].OnTouchBeganAction += PuppyWasTouched;
        PutPuppyToPosition(i, i);
      }
    }
    
    ThePuppy.GetComponent<RotateWith>().ShouldRotateWith = true;
    TurningChair.GiveItAPush(-5);
    
    StartCoroutine(PostponedInstruction(0.5f));
  }
  
  IEnumerator PostponedInstruction(float pDelay) {
    yield return new WaitForSeconds(pDelay);
    PersistentSingleton<AudioManager>.INSTANCE.AddAudio("ParadeInterlude_DressUpDogsAsYouWish");
    yield return new WaitForSeconds(pDelay);
    PersistentSingleton<AudioManager>.INSTANCE.AddAudio("ParadeInterlude_TouchDogToPutHimOnTheChair");
  }
  
  protected override void RecognizeWhatWasDone() {
    // Registering this scene as an observer makes NotifyOnAudioFinish run when this line ends, and
    // that method then moves on to the next scene.
    PersistentSingleton<AudioManager>.INSTANCE.AddAudio("ParadeInterlude_TheyLookNice", new List<IAudioObserver> { this });
  }
  
  public override void NotifyOnAudioFinish(AudioBox pAudioBox) {
    base.NotifyOnAudioFinish(pAudioBox);
    if(pAudioBox.Name == "ParadeInterlude_TheyLookNice") {
      Invoke(GO_TO_NEXT_SCENE_METHOD, 1.5f);
    }
  }
  
  public void PuppyWasTouched(Puppy pPuppy) {
    // Positions are looked up by GameObject name, so puppy names must differ.
    int lPos = mPuppyPosition[pPuppy.name];
    if(lPos != SpotLightPositionIndex) {
      ThePuppy.GetComponent<RotateWith>().ShouldRotateWith = false;
      float lRotationValue = 1;
      if(lPos < SpotLightPositionIndex) lRotationValue = -1;
      int lNext = 0;
      // Each pass swaps the touched puppy with the one at the index below it, wrapping from 0 to
      // mCount - 1, until it lands on the spotlight. For example, with 4 puppies, spotlight 0 and
      // a touch at 2, it moves 2 to 1, then 1 to 0.
      do {
        lNext = lPos - 1;
        if(lNext < 0) {
          lNext = mCount - 1;
        }
        PutPuppyToPosition(lNext, lPos);
        lPos = lNext;
      } while(lPos != SpotLightPositionIndex);
      ThePuppy.GetComponent<RotateWith>().ShouldRotateWith = true;
      // Nudges the chair 4 degrees; the push is negative when the puppy started at an index below
      // the spotlight.
      TurningChair.GiveItAPush(lRotationValue * 4);
      AdjustAccessoriesOnDisplay();
    }
  }
  
  private void PutPuppyToPosition(Puppy pPuppy, int pPosIndex) {
    Puppy lPuppyInPos = Puppies[pPosIndex];
    string lPuppyName = pPuppy.name;
    // When the target slot holds another puppy, that puppy moves to the index the incoming puppy
    // held, so the two trade places.
    if(lPuppyInPos != null && lPuppyInPos != pPuppy) {
      int lPrevIndex = -1;
      if(mPuppyPosition.ContainsKey(lPuppyName)) {
        lPrevIndex = mPuppyPosition[lPuppyName];
      }
      Puppies[pPosIndex] = pPuppy;
      Puppies[lPrevIndex] = lPuppyInPos;
      mPuppyPosition[lPuppyInPos.name] = lPrevIndex;
      ParentAndReset(lPuppyInPos.Trans, Positions[lPrevIndex]);
    }
    if(mPuppyPosition.ContainsKey(lPuppyName)) {
      mPuppyPosition[lPuppyName] = pPosIndex;
    }
    else {
      mPuppyPosition.Add(lPuppyName, pPosIndex);
    }
    ParentAndReset(pPuppy.Trans, Positions[pPosIndex]);
  }
  
  private void PutPuppyToPosition(int pPuppyIndex, int pPosIndex) {
    PutPuppyToPosition(Puppies[pPuppyIndex], pPosIndex);
  }
  
  private void ParentAndReset(Transform pTrans, Transform pParent) {
    pTrans.parent = pParent;
    pTrans.localPosition = Vector3.zero;
    pTrans.localRotation = Quaternion.identity;
  }
  
  public void AdjustAccessoriesOnDisplay() {
    for(int i = 0; i < AccessoriesOnDisplay.Length; i++) {
      AccessoriesOnDisplay[i].gameObject.SetActive(true);
    }
    // Each type the spotlighted puppy already wears hides its display copy, so it can't be picked
    // twice.
    for(int j = 0; j < ThePuppy.PossibleAccessories.Length; j++) {
      if(ThePuppy.PossibleAccessories[j].IsSlotUsed) {
        mAccessories[ThePuppy.PossibleAccessories[j].Type].gameObject.SetActive(false);
      }
    }
  }
  
  public void OnAccessoryChosen(Accessory pAccessory) {
    List<Accessory> lRemoved;
    Accessory lOldAccessory;
    if(ThePuppy.Equip(pAccessory, out lOldAccessory, out lRemoved)) {
      pAccessory.gameObject.SetActive(false);
      // The accessory handed back in lOldAccessory gets RemoveAccessory as its touch handler.
      lOldAccessory.OnTouchBeganAction += RemoveAccessory;
    }
    AdjustAccessoriesOnDisplay();
  }
  
  public void ChosenColor(ColorCan pCan) {
    for(int i = 0; i < AccessoriesOnDisplay.Length; i++) {
      AccessoriesOnDisplay[i].SetMaterial(pCan.ColorMaterial);
    }
  }
  
  new void OnDestroy() {
    base.OnDestroy();
    for(int i = 0; i < AccessoriesOnDisplay.Length; i++) {
      AccessoriesOnDisplay[i].OnTouchBeganAction -= OnAccessoryChosen;
    }
  }
  
  public void RemoveAccessory(Accessory pAccessory) {
    // Only accessories worn by the spotlighted puppy are removed; the matching display item is
    // shown again.
    if(pAccessory.Owner == ThePuppy) {
      mAccessories[pAccessory.Type].gameObject.SetActive(true);
      pAccessory.OnTouchBeganAction -= RemoveAccessory;
      ThePuppy.UnsetAccessory(pAccessory);
    }
  }
  
  public Transform SpotLight {
    get { return Positions[SpotLightPositionIndex]; }
  }
  
  public Puppy ThePuppy {
    get { return Puppies[SpotLightPositionIndex]; }
  }
  
  Dictionary<AccessoryType, Accessory> mAccessories;
  Dictionary<string, int> mPuppyPosition;
  int mCount;

}
