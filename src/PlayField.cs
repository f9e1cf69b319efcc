using UnityEngine;
using System.Collections.Generic;

public class PlayField : Singleton<PlayField>, ITouchable {
	
	public string Name = "Town";

	public Atom[] AtomsFlat;
	/// <summary>
	/// Grid indexing assumes AtomsFlat holds a square count; for 30 elements the edge is 5 and the
	/// last 5 are never reached.
	/// </summary>
	public FlatArrayTO2D<Atom> Atoms;

	public NavigationAvatar Avatar{ get { return NavigationAvatar.INSTANCE; }}  

	int mEdgeSize;										//how many rows and columns
	FieldPosition mLastHighlightedPosition;

	bool[] mAvailableOptions;			//dostupne pozicie VPRAVO HORE LAVA DOLE
	Vector3 mTouchPosition;
	Ray mRay;
	RaycastHit mHit;
	int mLayerMask;

	public static bool IsTouched{ get { return sIsTouched; } }
	static bool sIsTouched = false;

	bool mXCrossed;
	bool mYCrossed;
	float limitSideWaysMovement = 0.1f;

	public FieldPosition LastPosition{
		get{ return Avatar.lastPosition; }
		set{ Avatar.lastPosition = value; }
	}

	OptionHighlighting mHighLightScript;
	string mOriginalRotation;

	public int EdgeSize{ get { return mEdgeSize; }}

	public Atom FinishAtom{ get { return mFinishAtom; }}
	public FieldPosition FinishPosition{ get { if(mFinishAtom != null) return mFinishAtom.position; else return new FieldPosition(); }}



	//METODY

	void Awake(){
		mXCrossed = false;
		mYCrossed = false;
		mAvailableOptions = new bool[4];
		// Everything except layer 8, which is the layer the tiles are put on in CreateOneTile.
		mLayerMask = 1 << TouchManager.LAYER_NOT_TOUCHABLE;
		mLayerMask = ~mLayerMask;
		// Tiles must exist before restrictions read their tags and renderers, hence this order of
		// the three calls.
		Atoms = new FlatArrayTO2D<Atom>(AtomsFlat, (int) Mathf.Sqrt(AtomsFlat.Length));
		mEdgeSize = (int) Mathf.Sqrt(AtomsFlat.Length);
		
		CreateTiles();
		SetTilesRestrictionsViaModelType();
		SetFieldToAtoms();

		mHighLightScript = GetComponent<OptionHighlighting>();
		return;

	}


	Material GetDefaultMat(){
		GameObject c = GameObject.CreatePrimitive(PrimitiveType.Cube);
		c.active = false;
		Material retVal = c.GetComponent<MeshRenderer>().sharedMaterial;
		Object.DestroyImmediate(c);
		return retVal;
	}


	Atom mFinishAtom = null;

	public Atom ChooseFinish(){
		FinishOfField chosen = null;

		// The finish list is static and built only once; later calls pick again from the same
		// list.
		if(FinishOfField.AllFinishes == null){
			FinishOfField.AllFinishes = new List<FinishOfField>();

			//creating all finishes
			for(int i=0; i < AtomsFlat.Length; i++){
				if(AtomsFlat[i].Model != null)
					if(AtomsFlat[i].Model.ModelType == ModelType.POSSIBLE_FINISH){
						FinishOfField finishTemp = AtomsFlat[i].Model.GetComponent<FinishOfField>();
						if(finishTemp != null) FinishOfField.AllFinishes.Add(finishTemp);	
					}
			}

		}

		//choosing randomly one of all finishes
		if(FinishOfField.AllFinishes != null){
			if(FinishOfField.AllFinishes.Count > 0)
				chosen = FinishOfField.AllFinishes[Rand.Int(0, FinishOfField.AllFinishes.Count)];
		}

		chosen.ThisFinishWasChosen();
		// The finish model's world x and z are cast straight to grid indices, so it must sit on
		// whole tile coordinates.
		int x = (int) chosen.transform.position.x;
		int z = (int) chosen.transform.position.z;


		Atom retVal = GetAtom( new FieldPosition(x, z) );
		// A new visible tile is made for the finish because tiles under models have their renderer
		// hidden.
		retVal.tile = CreateOneTile(x, z, this.transform);
		retVal.tile.tag = "green";

		mFinishAtom = retVal;

		return retVal;
	}

	void SetTilesRestrictionsViaModelType(){
		for(int x=0; x < mEdgeSize; x++){
			for(int z=0; z < mEdgeSize; z++){

				if(Atoms[x, z].ModelType == ModelType.NONE)
					Atoms[x,z].tile.tag = "green";
				else{
					// Tiles under a model are hidden; only bridges stay walkable through the green
					// tag.
					Atoms[x, z].tile.renderer.enabled = false;

					
					if(IsWalkable(Atoms[x, z].ModelType))
						Atoms[x, z].tile.tag = "green";
				}
			}	
		}
	}

	void CreateTiles(){
		GameObject group = new GameObject("tiles");
		group.transform.parent = this.transform;

		for(int x=0; x < mEdgeSize; x++)
			for(int z=0; z < mEdgeSize; z++){
				TO.DO++;
				// A null slot gets a new Atom whose constructor receives the tile; the local
				// itself is not used afterwards.
				if(Atoms[x,z] == null){
					Atom temp = new Atom(this, new FieldPosition(x, z), CreateOneTile(x, z, group.transform));	
				}
				else Atoms[x,z].tile = CreateOneTile(x, z, group.transform);
			}
	}

	GameObject CreateOneTile(int x, int z, Transform parent){
		GameObject newTile = GameObject.CreatePrimitive(PrimitiveType.Cube);

		//remove collider
		Object.Destroy(newTile.GetComponent<Collider>());

		
		//set transform
		newTile.transform.localScale = new Vector3(1, 0.01f, 1);
		newTile.transform.parent = parent;
		newTile.transform.position = new Vector3(x, 0, z);
		newTile.layer = TouchManager.LAYER_NOT_TOUCHABLE;

		//nastavit material
		if(z % 2 == x % 2){
			if(MaterialHolder.INSTANCE != null)	newTile.renderer.material = MaterialHolder.INSTANCE.GetColor("GrayDark");
		}
		else{
			if(MaterialHolder.INSTANCE != null)	newTile.renderer.material = MaterialHolder.INSTANCE.GetColor("White");
		}

		return newTile;
	}


	void SetTypesToAtoms(){
		for(int x=0; x < mEdgeSize; x++)
			for(int z=0; z < mEdgeSize; z++){
				Atoms[x, z].SetType();
			}
	}

	void SetFieldToAtoms(){
		for(int x=0; x < mEdgeSize; x++)
			for(int z=0; z < mEdgeSize; z++){
				Atoms[x, z].PlayField = this;
			}		
	}

	// Update is called once per frame
	void Update () {
		if(Avatar != null){
			if(Avatar.IsTouched){
				HighLightCurrent();
				AdjustPosition();

				if(TouchManager.TouchEnded){
					OnTouchEnded();
				}
			}
		}
	}
		
	bool IsWalkable(ModelType pModelType){
		switch(pModelType){
		case ModelType.NONE:
			return true;
		case ModelType.BRIDGE:
			return true;
		default:
			return false;
		}
	}


	public void SetupPositions(){
		LastPosition = new FieldPosition(Avatar.Position);
		mLastHighlightedPosition = new FieldPosition(Avatar.Position);
		return;
	}

	void LockToGrid(){
		int newX = Mathf.RoundToInt(Avatar.transform.position.x);
		int newZ = Mathf.RoundToInt(Avatar.transform.position.z);

		// Height is half the avatar's scale so it stands on the board surface.
		Avatar.transform.position = new Vector3(newX, Avatar.transform.localScale.y / 2, newZ);

		LastPosition.x = newX;
		LastPosition.z = newZ;
		return;
	}

	void ReturnToGround(){
		mXCrossed = false;
		mYCrossed = false;
		StopHighLightCurrent();
		LockToGrid();
		Avatar.UserMoveAvatar(new FieldPosition(this.LastPosition));
		return;
	}

	void AdjustPosition(){		//adjust pos sets the avatar position based on touch pos
		CalculateAvailableOptions();

		/*a je x hodnota na ktoru sa avatar moze posunut*/
		float a = Mathf.Clamp(TouchManager.Hit.point.x, LastPosition.x - OptionsBoolToFloat(mAvailableOptions[2]), LastPosition.x + OptionsBoolToFloat(mAvailableOptions[0]));
		float b = Mathf.Clamp(TouchManager.Hit.point.z, LastPosition.z - OptionsBoolToFloat(mAvailableOptions[3]), LastPosition.z + OptionsBoolToFloat(mAvailableOptions[1]));
		
		/*ak sa taha do strany v hodnote vacsej ako 0.5 nastav mXCcrossed na true*/
		if(Mathf.Abs(a - LastPosition.x) > 0.5f && mYCrossed == false){
			mXCrossed = true;
			mYCrossed = false;
		}
		if(Mathf.Abs(b - LastPosition.z) > 0.5f && mXCrossed == false){
			mYCrossed = true;
			mXCrossed = false;
		}

		/*ak mXCrossed,YCrossed potom nastav b, a na hodnotu mLast.z - limit(0.1), mLast.z + limit(0.1) (X, Y-ova suradnica)*/
		if(mXCrossed)
			b = Mathf.Clamp(b, LastPosition.z - limitSideWaysMovement, LastPosition.z + limitSideWaysMovement);
		if(mYCrossed)
			a = Mathf.Clamp(a, LastPosition.x - limitSideWaysMovement, LastPosition.x + limitSideWaysMovement);

		/*ak sme este na hociktorom poli z vyznacenych nulujeme nastavenia zakazy pohybu*/
		if(mLastHighlightedPosition.x == LastPosition.x && LastPosition.z == mLastHighlightedPosition.z){
			mXCrossed = false;
			mYCrossed = false;
		}

		/*polohujeme avatara*/
		Avatar.Trans.position = new Vector3(a, Avatar.Trans.position.y, b);

		return;
	}

	/*poloha sa meni o 1.2 alebo 0*/
	float OptionsBoolToFloat(bool pOption){
		if(pOption == true) return 1.2f;
		else return 0;
	}

	/*Vyplni zoznam dostupnych pozicii (true/false) podla dostupnosti susednych poli (0-3) = (vpravo, hore, vlavo, dole)*/
	void CalculateAvailableOptions(){
		if(IsFieldAvailable(LastPosition.x + 1, LastPosition.z) == true) mAvailableOptions[0] = true;
		else mAvailableOptions[0] = false;
		if(IsFieldAvailable(LastPosition.x, LastPosition.z + 1) == true) mAvailableOptions[1] = true;
		else mAvailableOptions[1] = false;

		if(IsFieldAvailable(LastPosition.x - 1, LastPosition.z) == true) mAvailableOptions[2] = true;
		else mAvailableOptions[2] = false;
		if(IsFieldAvailable(LastPosition.x, LastPosition.z - 1) == true) mAvailableOptions[3] = true;
		else mAvailableOptions[3] = false;
	}

	bool IsNeighbourOfLastPosition(FieldPosition pPosition){
		if(pPosition.x == LastPosition.x + 1 && pPosition.z == LastPosition.z)	return true;
		if(pPosition.x == LastPosition.x && pPosition.z == LastPosition.z + 1) return true;
		if(pPosition.x == LastPosition.x - 1 && pPosition.z == LastPosition.z) return true;
		if(pPosition.x == LastPosition.x && pPosition.z == LastPosition.z - 1) return true;

		return false;
	}
	
	bool IsFieldAvailable(FieldPosition pPosition){		//check the availability (true) na pojdenom policku vrati ci je to policko v poli a ci je green tag
		return IsFieldAvailable(pPosition.x, pPosition.z);
	}

	bool IsFieldAvailable(int pX, int pY){
		// Coordinates outside 0..edge-1 count as unavailable, so edge tiles need no special case.
		if(pX >= 0 && pX <= mEdgeSize - 1 && pY >= 0 && pY <= mEdgeSize - 1){
			if(Atoms[pX, pY].tile.tag == "green") return true;
			else return false;
		}else return false;
	}


	//return the proper atom from the playfield, if the position is out of field, return null
	public Atom GetAtom(FieldPosition pPosition){

		if(IsInField(pPosition)){
			return Atoms[pPosition.x, pPosition.z];
		}else
			return null;
	}
	public bool IsInField(FieldPosition pPosition){
		if(pPosition != null){
			if(pPosition.x >= 0 && pPosition.z >= 0 && pPosition.x < mEdgeSize && pPosition.z < mEdgeSize)
				return true;
		}
		return false;
	}

	public FieldPosition RandomGreenTileInDistanceFrom(FieldPosition pStart){
		// Start guess is the mirrored corner; e.g. edge 8 and start (2,3) gives (6,5). With x or z
		// equal to 0 the guess is out of field and random tiles are tried instead.
		FieldPosition retVal = new FieldPosition(Mathf.Abs(pStart.x - mEdgeSize), Mathf.Abs(pStart.z - mEdgeSize));

		// Keeps drawing until an in-field green tile is found; the loop never ends if no tile is
		// green.
		while(retVal != pStart && (GetAtom(retVal) == null || GetAtom(retVal).tile.tag != "green")){
			retVal.x = Rand.Int(0, mEdgeSize);
			retVal.z = Rand.Int(0, mEdgeSize);
		}

		return retVal;
	}

	//returns atom by relative input, avatars info is taken from navigationAvatar
	public Atom GetAtom(RelDirection pInDirection, int pInNumberOfSteps, INavigationAvatar pAvatar){
		return GetAtom(GetFieldPosition(pInDirection, pInNumberOfSteps, pAvatar));
	}

	public FieldPosition GetFieldPosition(RelDirection pInDirection, int pInNumberOfSteps, INavigationAvatar pAvatar){
		// Direction is read from the avatar before the null check below, so a null avatar throws
		// here first.
		FieldPosition step = GetStep(pAvatar.Direction, pInDirection);
		step.Multiply(pInNumberOfSteps);	//zide pomocny flexibilny krok

		FieldPosition retVal;
		if(pAvatar != null)
			retVal = new FieldPosition(pAvatar.Position);
		else {
			Console.Log("Avar is null. WTF?", true);
			retVal = new FieldPosition();
		}
		retVal.AddTogether(step);

		return retVal;
	}

	//get the atom from the playfield by straight predpoklada straight zonu / potrebujeme jej dlzku teda pocet straight krokov a vyklada to na relativny smer vektor pohybu * -1
	public Atom GetAtomInStraightZone(RelDirection pInDirection, int pInNumberOfSteps, INavigationAvatar pAvatar){
		return GetAtom(FieldPositionInStraightZone(pInDirection, pInNumberOfSteps, pAvatar));
	}

	public FieldPosition FieldPositionInStraightZone(RelDirection pInDirection, int pInNumberOfSteps, INavigationAvatar pAvatar, bool pPrintFlag = false){
		// Walks steps minus one straight ahead, then one step in the requested relative direction;
		// e.g. 3 steps RIGHT means two straight plus one to the right.
		FieldPosition sum = GetFieldPosition(RelDirection.STRAIGHT, pInNumberOfSteps - 1, pAvatar);
		FieldPosition realStep = GetStep(pAvatar.Direction, pInDirection);

		sum.AddTogether(realStep);
		return sum;
	}

	public FieldPosition GetStep(AbsDirection pAbsDir, RelDirection pDesiredRel){
		int sum = 0;

		int first = (int) pAbsDir-1;
		int second = (int) pDesiredRel-1;
		
		// Both enums are shifted down by one and summed modulo 4, giving the grid step: 0 forward
		// z, 1 minus x, 2 minus z, 3 plus x.
		sum = (first + second) % Directions.COUNT;
		switch(sum){
		case 0: return new FieldPosition(0, 1);
		case 1: return new FieldPosition(-1, 0);
		case 2: return new FieldPosition(0, -1);
		case 3: return new FieldPosition(1, 0);
		default: return new FieldPosition();
		}
	}



	public Atom GetGoodStart(float pFromTopPercentOfMostDistant = 20f){
		Atom[] array = new Atom[AtomsFlat.Length];
		//from toOneDimensional
		for(int i=0; i < array.Length; i++)	array[i] = AtomsFlat[i];
		//sort DistanceToFinish
		System.Array.Sort(array, (x,y) => x.DistanceToFinish - y.DistanceToFinish); 

		int cnt = 0;		//counting good tiles
		for(int i=0; i < array.Length; i++){
			// cnt ends as the index of the last reachable tile, not a count; with none reachable
			// it stays 0.
			if(array[i].DistanceToFinish < int.MaxValue)	//the atom is reachable from finish
				cnt = i;
			else break;		//everything left should be unreachable
		}

		//separate the given percent of the most distant atoms
		float percent = pFromTopPercentOfMostDistant;	//just local var copy so we can correct it
		percent = percent > 100 ? 100 : percent;	//correct 1
		percent = percent < 0 ? 0 : percent;	//correct 2
		// E.g. 20 percent with cnt 50 gives from = 0.8 * 50 = 40, and the start is drawn from
		// indices 40 through 50.
		percent = (100 - percent) / 100f;
		int from = (int)(percent * cnt);	//get the real number

		//random select from the rest
		int to = cnt;
		if(from < cnt)
			to = Rand.Int(from, cnt+1);

		return array[to];
	}

	public void OnTouchBegan(){
		/*initializing of the raycasthit hit object info*/
		Ray ray = Camera.main.ScreenPointToRay(TouchManager.TouchPosition);
		RaycastHit hit;
		Physics.Raycast(ray, out hit, float.PositiveInfinity, TouchManager.INSTANCE.NotTouchableLayerMask);

		if(hit.transform != null){
			// Only touches on the board start a drag, and only on a green tile next to the avatar.
			if(hit.transform == this.transform){

				FieldPosition pos = new FieldPosition(Mathf.RoundToInt(hit.point.x), Mathf.RoundToInt(hit.point.z));
				
				if(IsFieldAvailable(pos) && IsNeighbourOfLastPosition(pos)){
					Avatar.OnTouchBeganPuppy(Avatar.Puppy);
				}
			}
		}
	}

	public void OnTouchMoved(){
	}

	public void OnTouchEnded(){
		if(Avatar.IsTouched) {

			Avatar.OnTouchEndedPuppy(Avatar.Puppy);

			// Snaps to the nearest tile before reporting the move, so the reported position is
			// always whole.
			ReturnToGround();		//hides outline of available fields and locks avatar to new position
		}
	}




	public void HighLightCurrent(){
		int newX = Mathf.RoundToInt(Avatar.transform.position.x);
		int newZ = Mathf.RoundToInt(Avatar.transform.position.z);

		/*ak sme sa posunuli na novu poziciu z oznacenych pozicii treba story poziciu vymazat =(pohyb na poslednu oznacenu poziciu. nie updated sa oznacenie pozicie)*/
		if(mLastHighlightedPosition.x != newX || mLastHighlightedPosition.z != newZ){
			// Non-green tiles are never recoloured, so hidden tiles under models stay as they are.
			if(Atoms[mLastHighlightedPosition.x, mLastHighlightedPosition.z].tile.tag == "green"){
				// Odd x plus z restores white, even restores dark, matching the CreateOneTile
				// checkerboard.
				if((mLastHighlightedPosition.x + mLastHighlightedPosition.z) % 2 == 1){
					mHighLightScript.ChangeColorCurrent(new Vector2(mLastHighlightedPosition.x, mLastHighlightedPosition.z), "White");
				}else mHighLightScript.ChangeColorCurrent(new Vector2(mLastHighlightedPosition.x, mLastHighlightedPosition.z), "GrayDark");
			}
		}
		if(Atoms[newX, newZ].tile.tag == "green") mHighLightScript.ChangeColorCurrent(new Vector2(newX, newZ), "Yellow");
	

		/*redo the lastlighted position to new one*/
		mLastHighlightedPosition.x = newX;
		mLastHighlightedPosition.z = newZ;

	}

	public void StopHighLightCurrent(){
		if((mLastHighlightedPosition.x + mLastHighlightedPosition.z) % 2 == 1){
			mHighLightScript.ChangeColorCurrent(new Vector2(mLastHighlightedPosition.x, mLastHighlightedPosition.z), "White");
		}else mHighLightScript.ChangeColorCurrent(new Vector2(mLastHighlightedPosition.x, mLastHighlightedPosition.z), "GrayDark");
	}


}
