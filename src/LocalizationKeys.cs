/// <summary>
/// Holds a flat set of public string constants, each spelled exactly like its own field name and
/// grouped by name prefix into scene, game, task, feedback, storyline and menu families. The class
/// is abstract and has no other members, so nothing reads it through an instance; callers refer to
/// LocalizationKeys.Name directly. Because the members are const, each use site has the string
/// embedded at compile time, and the constants can appear in switch case labels and attribute
/// arguments. Since every value equals its field name and C# forbids two fields of the same name in
/// one class, no two constants share a value.
/// </summary>
public abstract class LocalizationKeys
{
    /// <summary>
    /// The only key with the SwitchUser_ prefix. It sits apart from the MenuStr_ keys that also
    /// deal with users (NewUser, SwitchUser, EditUser), so a search by the MenuStr_ prefix alone
    /// does not find it; its value is the text "SwitchUser_ChooseYourPicture".
    /// </summary>
    public const string SwitchUser_ChooseYourPicture = "SwitchUser_ChooseYourPicture";

    /// <summary>
    /// Seven MainScene_ keys follow. Each value is a literal copy of its name, so renaming a field
    /// without editing its string leaves the old text in place; keeping name and string in step is
    /// what keeps every value in the class distinct.
    /// </summary>
    public const string MainScene_Greetings = "MainScene_Greetings";
    public const string MainScene_LockedGame = "MainScene_LockedGame";
    public const string MainScene_ExploreModelOfCity = "MainScene_ExploreModelOfCity";
    public const string MainScene_FindGamesWithCogWheels = "MainScene_FindGamesWithCogWheels";
    /// <summary>
    /// TouchMe and TouchMeAndLetsGo are separate strings, and the first is a prefix of the second,
    /// so only an exact comparison tells them apart; a StartsWith test for "MainScene_TouchMe" is
    /// true for both values.
    /// </summary>
    public const string MainScene_TouchMe = "MainScene_TouchMe";
    public const string MainScene_TouchMeAndLetsGo = "MainScene_TouchMeAndLetsGo";
    public const string MainScene_AnotherPuppyFound = "MainScene_AnotherPuppyFound";
    

    /// <summary>
    /// General_ holds just two keys. General_EndOfDayLimit is a different string from
    /// MenuStr_DayLimitIsOver and MenuStr_DayLimit further down, so each has to be referenced by
    /// its own name; no member here maps one to another.
    /// </summary>
    public const string General_Good = "General_Good";
    public const string General_EndOfDayLimit = "General_EndOfDayLimit";

    /// <summary>
    /// Game_ here and Games_ below are different prefixes: the value "Game_HaveALook" begins with
    /// "Game" but not with "Games_", so a prefix test written for one family never matches keys of
    /// the other.
    /// </summary>
    public const string Game_HowTo_LookAtMeAndTry = "Game_HowTo_LookAtMeAndTry";
    public const string Game_HaveALook = "Game_HaveALook"; // find dog
    /// <summary>
    /// Game_RingBell and Game_RingBell2 are independent constants. The trailing 2 is part of the
    /// text rather than an index, and there is no Game_RingBell1, so appending a digit to
    /// "Game_RingBell" yields an existing value only for 2.
    /// </summary>
    public const string Game_RingBell = "Game_RingBell";
    public const string Game_RingBell2 = "Game_RingBell2";
    /// <summary>
    /// The only key that combines the singular Game_ prefix with a Solution_ segment; the other
    /// general solution phrases sit under the plural Games_ prefix below.
    /// </summary>
    public const string Game_Solution_LookThisIsCorrect = "Game_Solution_LookThisIsCorrect";


    public const string Games_DisapprovingHmm = "Games_DisapprovingHmm";
    public const string Games_WillYouTryIt = "Games_WillYouTryIt";
    /// <summary>
    /// ItShouldBeLikeThis and ItShouldBeLikeThis3 form a pair with nothing numbered 2 between them.
    /// The 3 is literal text, so "Games_Solution_ItShouldBeLikeThis" followed by "2" matches no
    /// constant in the class.
    /// </summary>
    public const string Games_Solution_ItShouldBeLikeThis = "Games_Solution_ItShouldBeLikeThis";
    public const string Games_Solution_ItShouldBeLikeThis3 = "Games_Solution_ItShouldBeLikeThis3";

    /// <summary>
    /// The voice navigation task has only this instruction key; its step phrases live in the
    /// NavigationGame_Command_ block further down, whereas the maze task below has both a hint and
    /// an instruction.
    /// </summary>
    public const string NavigationGame_VoiceNavigationTask_Instruction = "NavigationGame_VoiceNavigationTask_Instruction";

    
    /// <summary>
    /// The sole key in the class with a Hint_ segment. The maze task lists its hint before its
    /// instruction, so the order of declarations says nothing about the order in which they are
    /// shown.
    /// </summary>
    public const string NavigationGame_MazeNavigationTask_Hint_ArrowPointsToExit = "NavigationGame_MazeNavigationTask_Hint_ArrowPointsToExit";
    public const string NavigationGame_MazeNavigationTask_Instruction = "NavigationGame_MazeNavigationTask_Instruction";
    public const string NavigationGame_FinishedReached = "NavigationGame_FinishedReached";
    public const string NavigationGame_ListenWell = "NavigationGame_ListenWell";
    /// <summary>
    /// HowToNavigation_ is a separate prefix from NavigationGame_, so these two keys are not found
    /// by a NavigationGame_ prefix search; unlike Game_HowTo_ and ShelfGame_SameTask_HowTo_, the
    /// HowTo word leads the name here.
    /// </summary>
    public const string HowToNavigation_IWillTellYouWhereToGo = "HowToNavigation_IWillTellYouWhereToGo";
    public const string HowToNavigation_PuppyIsHoppingFromTileToTile = "HowToNavigation_PuppyIsHoppingFromTileToTile";


    // Voice mode commands
    public const string NavigationGame_Command_GoStraight = "NavigationGame_Command_GoStraight";
    /// <summary>
    /// TurnLeft and TurnRight form a side pair, while TurnAroundAndGo carries no side. Keys in this
    /// block that name a side come in Left and Right twins unless noted.
    /// </summary>
    public const string NavigationGame_Command_TurnLeft = "NavigationGame_Command_TurnLeft";
    public const string NavigationGame_Command_TurnRight = "NavigationGame_Command_TurnRight";
    public const string NavigationGame_Command_TurnAroundAndGo = "NavigationGame_Command_TurnAroundAndGo";
    /// <summary>
    /// After-landmark keys exist for bridge, bus stop, fountain, smokestack and church, each with a
    /// Left and a Right form. Joining "NavigationGame_Command_After" + "Fountain" + "GoLeft" yields
    /// exactly the value of AfterFountainGoLeft, but the same pattern with "BusStop" gives
    /// "NavigationGame_Command_AfterBusStopGoLeft", which matches nothing because the bus stop keys
    /// spell AfterPassingBusStop.
    /// </summary>
    public const string NavigationGame_Command_AfterBridgeGoLeft = "NavigationGame_Command_AfterBridgeGoLeft";
    public const string NavigationGame_Command_AfterBridgeGoRight = "NavigationGame_Command_AfterBridgeGoRight";
    public const string NavigationGame_Command_AfterPassingBusStopGoLeft = "NavigationGame_Command_AfterPassingBusStopGoLeft";
    public const string NavigationGame_Command_AfterPassingBusStopGoRight = "NavigationGame_Command_AfterPassingBusStopGoRight";
    public const string NavigationGame_Command_AfterFountainGoLeft = "NavigationGame_Command_AfterFountainGoLeft";
    public const string NavigationGame_Command_AfterFountainGoRight = "NavigationGame_Command_AfterFountainGoRight";
    public const string NavigationGame_Command_AfterSmokestackGoLeft = "NavigationGame_Command_AfterSmokestackGoLeft";
    public const string NavigationGame_Command_AfterSmokestackGoRight = "NavigationGame_Command_AfterSmokestackGoRight";
    public const string NavigationGame_Command_AfterChurchGoLeft = "NavigationGame_Command_AfterChurchGoLeft";
    public const string NavigationGame_Command_AfterChurchGoRight = "NavigationGame_Command_AfterChurchGoRight";
    /// <summary>
    /// Street keys cover First, Second and Third, each with Left and Right, six in all; an ordinal
    /// beyond Third has no key, so "NavigationGame_Command_FourthStreetLeft" is not a value here.
    /// </summary>
    public const string NavigationGame_Command_FirstStreetLeft = "NavigationGame_Command_FirstStreetLeft";
    public const string NavigationGame_Command_FirstStreetRight = "NavigationGame_Command_FirstStreetRight";
    public const string NavigationGame_Command_SecondStreetLeft = "NavigationGame_Command_SecondStreetLeft";
    public const string NavigationGame_Command_SecondStreetRight = "NavigationGame_Command_SecondStreetRight";
    public const string NavigationGame_Command_ThirdStreetLeft = "NavigationGame_Command_ThirdStreetLeft";
    public const string NavigationGame_Command_ThirdStreetRight = "NavigationGame_Command_ThirdStreetRight";
    /// <summary>
    /// GoAcrossBridge has no side form. The three GoStraightAround keys name fountain, smokestack
    /// and church only; the bridge has no GoStraightAround entry, and the bus stop has neither a
    /// GoAcross nor a GoStraightAround key.
    /// </summary>
    public const string NavigationGame_Command_GoAcrossBridge = "NavigationGame_Command_GoAcrossBridge";
    public const string NavigationGame_Command_GoStraightAroundFountain = "NavigationGame_Command_GoStraightAroundFountain";
    public const string NavigationGame_Command_GoStraightAroundSmokestack = "NavigationGame_Command_GoStraightAroundSmokestack";
    public const string NavigationGame_Command_GoStraightAroundChurch = "NavigationGame_Command_GoStraightAroundChurch";

    /// <summary>
    /// NowForward, NowLeft and NowRight form a three-way set. This set says Forward where the block
    /// above says Straight, so "NavigationGame_Command_Now" + "Straight" builds a string that no
    /// constant holds.
    /// </summary>
    public const string NavigationGame_Command_NowForward = "NavigationGame_Command_NowForward";
    public const string NavigationGame_Command_NowLeft = "NavigationGame_Command_NowLeft";
    public const string NavigationGame_Command_NowRight = "NavigationGame_Command_NowRight";

    /// <summary>
    /// Follow-up phrases begin with And or Then. Straight ahead has two wordings
    /// (AndThenGoStraight, AndContinueForward), and each side has three: AndThen, ThenContinue and
    /// ThenTurn, so for left alone there are three different values to choose among.
    /// </summary>
    public const string NavigationGame_Command_AndThenGoStraight = "NavigationGame_Command_AndThenGoStraight";
    public const string NavigationGame_Command_AndContinueForward = "NavigationGame_Command_AndContinueForward";
    public const string NavigationGame_Command_AndThenLeft = "NavigationGame_Command_AndThenLeft";
    public const string NavigationGame_Command_ThenContinueLeft = "NavigationGame_Command_ThenContinueLeft";
    public const string NavigationGame_Command_ThenTurnLeft = "NavigationGame_Command_ThenTurnLeft";
    public const string NavigationGame_Command_ThenTurnRight = "NavigationGame_Command_ThenTurnRight";
    public const string NavigationGame_Command_AndThenRight = "NavigationGame_Command_AndThenRight";
    public const string NavigationGame_Command_ThenContinueRight = "NavigationGame_Command_ThenContinueRight";
    /// <summary>
    /// ThenTakeFirstStreet exists only for the first street, in Left and Right; there is no
    /// ThenTake form for the second or third street, unlike the plain Street keys above.
    /// </summary>
    public const string NavigationGame_Command_ThenTakeFirstStreetLeft = "NavigationGame_Command_ThenTakeFirstStreetLeft";
    public const string NavigationGame_Command_ThenTakeFirstStreetRight = "NavigationGame_Command_ThenTakeFirstStreetRight";
    /// <summary>
    /// ThenBeforeBridge has Left and Right forms while ThenGoOverTheBridge has no side.
    /// GoAcrossBridge above has similar wording but is a separate string, and both remain distinct
    /// values.
    /// </summary>
    public const string NavigationGame_Command_ThenBeforeBridgeLeft = "NavigationGame_Command_ThenBeforeBridgeLeft";
    public const string NavigationGame_Command_ThenBeforeBridgeRight = "NavigationGame_Command_ThenBeforeBridgeRight";
    public const string NavigationGame_Command_ThenGoOverTheBridge = "NavigationGame_Command_ThenGoOverTheBridge";
    /// <summary>
    /// Landmark follow-ups use different verbs by landmark: fountain and chimney take
    /// GoLeft/GoRight, the church takes TurnLeft/TurnRight. The chimney keys here and the
    /// smokestack keys above are separate families, so
    /// "NavigationGame_Command_ThenGoToSmokestackAndGoLeft" matches no constant.
    /// </summary>
    public const string NavigationGame_Command_ThenGoToFountainAndGoLeft = "NavigationGame_Command_ThenGoToFountainAndGoLeft";
    public const string NavigationGame_Command_ThenGoToFountainAndGoRight = "NavigationGame_Command_ThenGoToFountainAndGoRight";
    public const string NavigationGame_Command_ThenGoToChimneyAndGoLeft = "NavigationGame_Command_ThenGoToChimneyAndGoLeft";
    public const string NavigationGame_Command_ThenGoToChimneyAndGoRight = "NavigationGame_Command_ThenGoToChimneyAndGoRight";
    public const string NavigationGame_Command_ThenGoToChurchAndTurnLeft = "NavigationGame_Command_ThenGoToChurchAndTurnLeft";
    public const string NavigationGame_Command_ThenGoToChurchAndTurnRight = "NavigationGame_Command_ThenGoToChurchAndTurnRight";
    /// <summary>
    /// The only key naming the street opposite the bus stop; it has no Left or Right twin.
    /// </summary>
    public const string NavigationGame_Command_ThenGoToTheStreetOppositeTheBusStop = "NavigationGame_Command_ThenGoToTheStreetOppositeTheBusStop";

    public const string RowGame_Solution_SameAreStandingHere = "RowGame_Solution_SameAreStandingHere";
    /// <summary>
    /// ThisBelongsToOthers exists in three forms: plain (further down), _High and _Low. The plain
    /// value "RowGame_Solution_ThisBelongsToOthers" is a prefix of the other two, so only an exact
    /// comparison distinguishes them.
    /// </summary>
    public const string RowGame_Solution_ThisBelongsToOthers_High = "RowGame_Solution_ThisBelongsToOthers_High";
    public const string RowGame_Solution_ThisBelongsToOthers_Low = "RowGame_Solution_ThisBelongsToOthers_Low";

    /// <summary>
    /// SelectRowTask has one Instruction key and four Pattern keys, for model, house,
    /// transportation and tree patterns; a pattern name outside those four has no key.
    /// </summary>
    public const string RowGame_SelectRowTask_Instruction = "RowGame_SelectRowTask_Instruction";
    public const string RowGame_SelectRowTask_ModelPattern = "RowGame_SelectRowTask_ModelPattern";
    public const string RowGame_SelectRowTask_HousePattern = "RowGame_SelectRowTask_HousePattern";
    public const string RowGame_SelectRowTask_TransportationPattern = "RowGame_SelectRowTask_TransportationPattern";
    public const string RowGame_SelectRowTask_TreePattern = "RowGame_SelectRowTask_TreePattern";

    public const string RowGame_Solution_ThisBelongsToOthers = "RowGame_Solution_ThisBelongsToOthers";
    /// <summary>
    /// The rotate task's Instruction comes first here. IWillRotate and IWillRotateSingular are
    /// separate strings for plural and singular wording; the class holds no methods, so nothing in
    /// it picks between them by count.
    /// </summary>
    public const string RowGame_RotateTask_Instruction = "RowGame_RotateTask_Instruction";
    public const string RowGame_RotateTask_YouCanRotate = "RowGame_RotateTask_YouCanRotate";
    public const string RowGame_RotateTask_Solution_HousesFormPattern = "RowGame_RotateTask_Solution_HousesFormPattern";
    public const string RowGame_RotateTask_Solution_IWillRotate = "RowGame_RotateTask_Solution_IWillRotate";
    public const string RowGame_RotateTask_Solution_IWillRotateSingular = "RowGame_RotateTask_Solution_IWillRotateSingular";
    /// <summary>
    /// The construct task has five HowTo keys, each naming one shape combination, and its
    /// Instruction key follows them rather than leading as it does for SelectRowTask and
    /// RotateTask.
    /// </summary>
    public const string RowGame_ConstructTask_HowTo_SomeShapesComposesOfMultipleParts = "RowGame_ConstructTask_HowTo_SomeShapesComposesOfMultipleParts";
    public const string RowGame_ConstructTask_HowTo_SquareFromTriangles = "RowGame_ConstructTask_HowTo_SquareFromTriangles";
    public const string RowGame_ConstructTask_HowTo_TriangleFromTwoSmall = "RowGame_ConstructTask_HowTo_TriangleFromTwoSmall";
    public const string RowGame_ConstructTask_HowTo_TryCircleFromTwoHalfs = "RowGame_ConstructTask_HowTo_TryCircleFromTwoHalfs";
    public const string RowGame_ConstructTask_HowTo_TrySquareFromRectangles = "RowGame_ConstructTask_HowTo_TrySquareFromRectangles";
    public const string RowGame_ConstructTask_Instruction = "RowGame_ConstructTask_Instruction";
    /// <summary>
    /// MistakeRowTask has an Instruction, a SearchOnLeft/SearchOnRight pair and a fourth, separate
    /// phrase for the item that does not fit; the side pair is the only Left/Right pair in the
    /// row-game keys.
    /// </summary>
    public const string RowGame_MistakeRowTask_Instruction = "RowGame_MistakeRowTask_Instruction";
    public const string RowGame_MistakeRowTask_SearchOnLeft = "RowGame_MistakeRowTask_SearchOnLeft";
    public const string RowGame_MistakeRowTask_SearchOnRight = "RowGame_MistakeRowTask_SearchOnRight";
    public const string RowGame_MistakeRowTask_ThisOneDoesNotBelongs = "RowGame_MistakeRowTask_ThisOneDoesNotBelongs";
   

    /// <summary>
    /// PanoramaGame_ spans three tasks: MissingTops with an instruction and a solution, Shadow with
    /// an instruction only, and Memory with long and short instructions plus a solution.
    /// </summary>
    public const string PanoramaGame_MissingTopsTask_Instruction = "PanoramaGame_MissingTopsTask_Instruction";
    public const string PanoramaGame_MissingTopsTask_Solution_ToRightSpots = "PanoramaGame_MissingTopsTask_Solution_ToRightSpots";

    public const string PanoramaGame_ShadowTask_Instruction = "PanoramaGame_ShadowTask_Instruction";
    
    public const string PanoramaGame_MemoryTask_LongInstruction = "PanoramaGame_MemoryTask_LongInstruction";
    /// <summary>
    /// LongInstruction and ShortInstruction are two independent strings for the same memory task;
    /// neither is derived from the other.
    /// </summary>
    public const string PanoramaGame_MemoryTask_ShortInstruction = "PanoramaGame_MemoryTask_ShortInstruction";
    public const string PanoramaGame_MemoryTask_Solution = "PanoramaGame_MemoryTask_Solution";

    /// <summary>
    /// This prefix splits into a task Instruction, a Find key and a DirectionTask pair.
    /// SeekedObjectWasHere sits outside the DirectionTask segment, so its value does not start with
    /// the DirectionTask prefix.
    /// </summary>
    public const string HooverGame_Task_Instruction = "HooverGame_Task_Instruction";
    public const string HooverGame_Find = "HooverGame_Find";

    public const string HooverGame_DirectionTask_WeSeekedObjectInThisSection = "HooverGame_DirectionTask_WeSeekedObjectInThisSection";
    public const string HooverGame_DirectionTask_ThatIs = "HooverGame_DirectionTask_ThatIs";
    public const string HooverGame_SeekedObjectWasHere = "HooverGame_SeekedObjectWasHere";

    /// <summary>
    /// Direction keys are listed in alphabetical order, not by screen position. Of the eleven, only
    /// BottomLeft and TopRight have Corner variants, so appending "Corner" to TopLeft gives a
    /// string no constant holds; FirstOnLeft, FirstOnRight and InTheMiddle use their own wording.
    /// </summary>
    public const string HooverGame_Direction_Bottom = "HooverGame_Direction_Bottom";
    public const string HooverGame_Direction_BottomLeft = "HooverGame_Direction_BottomLeft";
    public const string HooverGame_Direction_BottomLeftCorner = "HooverGame_Direction_BottomLeftCorner";
    public const string HooverGame_Direction_BottomRight = "HooverGame_Direction_BottomRight";
    public const string HooverGame_Direction_FirstOnLeft = "HooverGame_Direction_FirstOnLeft";
    public const string HooverGame_Direction_FirstOnRight = "HooverGame_Direction_FirstOnRight";
    public const string HooverGame_Direction_InTheMiddle = "HooverGame_Direction_InTheMiddle";
    public const string HooverGame_Direction_Top = "HooverGame_Direction_Top";
    public const string HooverGame_Direction_TopLeft = "HooverGame_Direction_TopLeft";
    public const string HooverGame_Direction_TopRight = "HooverGame_Direction_TopRight";
    public const string HooverGame_Direction_TopRightCorner = "HooverGame_Direction_TopRightCorner";

    /// <summary>
    /// Each PreposSpot_ name joins a preposition (Above, Behind, Between, InFrontOf, InsideOf,
    /// NextTo, On, Under) with one or two objects; the eighteen keys are also alphabetical. One
    /// object can appear under several prepositions, as the clock does with Above, InFrontOf and
    /// BetweenHeaterAndClock, and each combination is its own value.
    /// </summary>
    public const string HooverGame_PreposSpot_AboveBooksOnShelf = "HooverGame_PreposSpot_AboveBooksOnShelf";
    public const string HooverGame_PreposSpot_AboveClock = "HooverGame_PreposSpot_AboveClock";
    public const string HooverGame_PreposSpot_AboveSink = "HooverGame_PreposSpot_AboveSink";
    public const string HooverGame_PreposSpot_BehindFlower = "HooverGame_PreposSpot_BehindFlower";
    public const string HooverGame_PreposSpot_BehindLamp = "HooverGame_PreposSpot_BehindLamp";
    public const string HooverGame_PreposSpot_BetweenChairAndTable = "HooverGame_PreposSpot_BetweenChairAndTable";
    public const string HooverGame_PreposSpot_BetweenHeaterAndClock = "HooverGame_PreposSpot_BetweenHeaterAndClock";
    public const string HooverGame_PreposSpot_InFrontOfClock = "HooverGame_PreposSpot_InFrontOfClock";
    public const string HooverGame_PreposSpot_InFrontOfRadio = "HooverGame_PreposSpot_InFrontOfRadio";
    public const string HooverGame_PreposSpot_InsideOfBath = "HooverGame_PreposSpot_InsideOfBath";
    public const string HooverGame_PreposSpot_InsideOfBox = "HooverGame_PreposSpot_InsideOfBox";
    public const string HooverGame_PreposSpot_NextToBath = "HooverGame_PreposSpot_NextToBath";
    public const string HooverGame_PreposSpot_NextToChair = "HooverGame_PreposSpot_NextToChair";
    public const string HooverGame_PreposSpot_OnChair = "HooverGame_PreposSpot_OnChair";
    public const string HooverGame_PreposSpot_OnHeater = "HooverGame_PreposSpot_OnHeater";
    public const string HooverGame_PreposSpot_UnderSink = "HooverGame_PreposSpot_UnderSink";
    public const string HooverGame_PreposSpot_UnderTable = "HooverGame_PreposSpot_UnderTable";
    public const string HooverGame_PreposSpot_UnderWindow = "HooverGame_PreposSpot_UnderWindow";

    /// <summary>
    /// The gallery order task lists AllPhotosInFrames before its Instruction, and it has two
    /// independent solution keys, StartOnOtherSide and ThisIsRightOrder.
    /// </summary>
    public const string GalleryGame_OrderTask_AllPhotosInFrames = "GalleryGame_OrderTask_AllPhotosInFrames";
    public const string GalleryGame_OrderTask_Instruction = "GalleryGame_OrderTask_Instruction";
    public const string GalleryGame_OrderTask_Solution_StartOnOtherSide = "GalleryGame_OrderTask_Solution_StartOnOtherSide";
    public const string GalleryGame_OrderTask_Solution_ThisIsRightOrder = "GalleryGame_OrderTask_Solution_ThisIsRightOrder";
    
    /// <summary>
    /// PairTask and OppositeTask each have an Instruction, but their solution keys differ in shape:
    /// the pair solutions carry no task segment (CardsGame_Solution_), while the opposite solutions
    /// do (CardsGame_OppositeTask_Solution_), so one prefix test cannot collect both.
    /// </summary>
    public const string CardsGame_PairTask_Instruction = "CardsGame_PairTask_Instruction";
    public const string CardsGame_Solution_CorrectConnection = "CardsGame_Solution_CorrectConnection";
    public const string CardsGame_Solution_TheseCardsBelongTogether = "CardsGame_Solution_TheseCardsBelongTogether";
    public const string CardsGame_OppositeTask_Instruction = "CardsGame_OppositeTask_Instruction";
    public const string CardsGame_OppositeTask_Solution_ColdHotOpposite = "CardsGame_OppositeTask_Solution_ColdHotOpposite";
    /// <summary>
    /// A Solution_Instruction key sits inside the OppositeTask solution segment; it is a different
    /// value from CardsGame_OppositeTask_Instruction above, though both end in Instruction.
    /// </summary>
    public const string CardsGame_OppositeTask_Solution_Instruction = "CardsGame_OppositeTask_Solution_Instruction";

    /// <summary>
    /// Planets keys put a task or subtask name after the prefix; ConceptTask and OrderTask are
    /// named Task, while every other segment ends in Subtask.
    /// </summary>
    public const string PlanetsGame_ConceptSubtask_PutObjectsInWay = "PlanetsGame_ConceptSubtask_PutObjectsInWay";
    public const string PlanetsGame_ConceptTask_Instruction = "PlanetsGame_ConceptTask_Instruction";
    /// <summary>
    /// Equally and Extreme subtasks name the colours green, orange and blue in their phrases; blue
    /// appears only in the Extreme keys.
    /// </summary>
    public const string PlanetsGame_EquallySubtask_EquallyOnGreenAndOrange = "PlanetsGame_EquallySubtask_EquallyOnGreenAndOrange";
    public const string PlanetsGame_ExtremeSubtask_BlueGreenEqualMinOnOrange = "PlanetsGame_ExtremeSubtask_BlueGreenEqualMinOnOrange";
    public const string PlanetsGame_ExtremeSubtask_MinOnBlueMaxOnGreen = "PlanetsGame_ExtremeSubtask_MinOnBlueMaxOnGreen";
    /// <summary>
    /// MoreLess keys cover One and Two with More and Less in all four combinations, plus
    /// ThatOnGreen and ThatOnOrange; a difference of three has no MoreLess key.
    /// </summary>
    public const string PlanetsGame_MoreLessSubtask_OneLess = "PlanetsGame_MoreLessSubtask_OneLess";
    public const string PlanetsGame_MoreLessSubtask_OneMore = "PlanetsGame_MoreLessSubtask_OneMore";
    public const string PlanetsGame_MoreLessSubtask_ThatOnGreen = "PlanetsGame_MoreLessSubtask_ThatOnGreen";
    public const string PlanetsGame_MoreLessSubtask_ThatOnOrange = "PlanetsGame_MoreLessSubtask_ThatOnOrange";
    public const string PlanetsGame_MoreLessSubtask_TwoLess = "PlanetsGame_MoreLessSubtask_TwoLess";
    public const string PlanetsGame_MoreLessSubtask_TwoMore = "PlanetsGame_MoreLessSubtask_TwoMore";
    public const string PlanetsGame_NothingSubtask_NothingOnGreen = "PlanetsGame_NothingSubtask_NothingOnGreen";
    public const string PlanetsGame_NothingSubtask_NothingOnOrange = "PlanetsGame_NothingSubtask_NothingOnOrange";
    /// <summary>
    /// The move keys are not symmetric: one object can move either way (OneFromGreenToOrange,
    /// OneFromOrangeToGreen), but Two and Three exist only from orange to green, with an extra
    /// underscore before From, and RemoveOne names no colour. So
    /// "PlanetsGame_RemoveConceptSubtask_RemoveTwo_FromGreenToOrange" matches no constant.
    /// </summary>
    public const string PlanetsGame_RemoveConceptSubtask_OneFromGreenToOrange = "PlanetsGame_RemoveConceptSubtask_OneFromGreenToOrange";
    public const string PlanetsGame_RemoveConceptSubtask_OneFromOrangeToGreen = "PlanetsGame_RemoveConceptSubtask_OneFromOrangeToGreen";
    public const string PlanetsGame_RemoveConceptSubtask_RemoveOne = "PlanetsGame_RemoveConceptSubtask_RemoveOne";
    public const string PlanetsGame_RemoveConceptSubtask_RemoveThree_FromOrangeToGreen = "PlanetsGame_RemoveConceptSubtask_RemoveThree_FromOrangeToGreen";
    public const string PlanetsGame_RemoveConceptSubtask_RemoveTwo_FromOrangeToGreen = "PlanetsGame_RemoveConceptSubtask_RemoveTwo_FromOrangeToGreen";
    /// <summary>
    /// Four ordering subtasks each have an Instruction: amount, numbers, both combined, and size.
    /// There is a single OrderTask_Solution key among them rather than one per subtask.
    /// </summary>
    public const string PlanetsGame_AmountAndNumbersOrderSubtask_Instruction = "PlanetsGame_AmountAndNumbersOrderSubtask_Instruction";
    public const string PlanetsGame_AmountOrderSubtask_Instruction = "PlanetsGame_AmountOrderSubtask_Instruction";
    public const string PlanetsGame_NumbersOrderSubtask_Instruction = "PlanetsGame_NumbersOrderSubtask_Instruction";
    public const string PlanetsGame_OrderTask_Solution_PlaceEachObject = "PlanetsGame_OrderTask_Solution_PlaceEachObject";
    public const string PlanetsGame_SizeOrderSubtask_Instruction = "PlanetsGame_SizeOrderSubtask_Instruction";
    /// <summary>
    /// ShelfGame_ has a DiffTask and a SameTask. The SameTask HowTo keys name three objects, and
    /// its two feedback keys, TheseAreDifferent and ThoseWereSame, are independent strings.
    /// </summary>
    public const string ShelfGame_DiffTask_Instruction = "ShelfGame_DiffTask_Instruction";
    public const string ShelfGame_DiffTask_ThisOneIsDifferent = "ShelfGame_DiffTask_ThisOneIsDifferent";
    public const string ShelfGame_SameTask_HowTo_Duck = "ShelfGame_SameTask_HowTo_Duck";
    public const string ShelfGame_SameTask_HowTo_Snail = "ShelfGame_SameTask_HowTo_Snail";
    public const string ShelfGame_SameTask_HowTo_Loccomotive = "ShelfGame_SameTask_HowTo_Loccomotive";
    public const string ShelfGame_SameTask_Instruction = "ShelfGame_SameTask_Instruction";
    public const string ShelfGame_SameTask_TheseAreDifferent = "ShelfGame_SameTask_TheseAreDifferent";
    public const string ShelfGame_SameTask_ThoseWereSame = "ShelfGame_SameTask_ThoseWereSame";
    
    /// <summary>
    /// Every GameObj_ key ends in _Accusative, seventeen in all, one per object. No other
    /// grammatical form is defined, so a key built as "GameObj_Apple" without the suffix has no
    /// constant.
    /// </summary>
    public const string GameObj_Apple_Accusative = "GameObj_Apple_Accusative";
    public const string GameObj_Ball_Accusative = "GameObj_Ball_Accusative";
    public const string GameObj_Bottle_Accusative = "GameObj_Bottle_Accusative";
    public const string GameObj_Car_Accusative = "GameObj_Car_Accusative";
    public const string GameObj_Glasses_Accusative = "GameObj_Glasses_Accusative";
    public const string GameObj_Guitar_Accusative = "GameObj_Guitar_Accusative";
    public const string GameObj_Hairbrush_Accusative = "GameObj_Hairbrush_Accusative";
    public const string GameObj_Hammer_Accusative = "GameObj_Hammer_Accusative";
    public const string GameObj_Horse_Accusative = "GameObj_Horse_Accusative";
    public const string GameObj_Lamb_Accusative = "GameObj_Lamb_Accusative";
    public const string GameObj_Mug_Accusative = "GameObj_Mug_Accusative";
    public const string GameObj_Pinguin_Accusative = "GameObj_Pinguin_Accusative";
    public const string GameObj_Pram_Accusative = "GameObj_Pram_Accusative";
    public const string GameObj_Scissors_Accusative = "GameObj_Scissors_Accusative";
    public const string GameObj_Star_Accusative = "GameObj_Star_Accusative";
    public const string GameObj_Swan_Accusative = "GameObj_Swan_Accusative";
    public const string GameObj_Telephone_Accusative = "GameObj_Telephone_Accusative";

    /// <summary>
    /// Two naming schemes sit side by side: Feedback_Positive and Feedback_Negative with an
    /// underscore after Feedback, and FeedbackPositive_ and FeedbackNegative_ without it. Appending
    /// "_Level2" to the value of Feedback_Positive gives "Feedback_Positive_Level2", which differs
    /// from FeedbackPositive_Level2 and matches nothing.
    /// </summary>
    public const string Feedback_Positive = "Feedback_Positive";
    public const string Feedback_Negative = "Feedback_Negative";
    /// <summary>
    /// Levels run from 1 to 3 for each polarity; there is no Level0 or Level4, so a level number
    /// outside that range has no key to form.
    /// </summary>
    public const string FeedbackPositive_Level1 = "FeedbackPositive_Level1";
    public const string FeedbackPositive_Level2 = "FeedbackPositive_Level2";
    public const string FeedbackPositive_Level3 = "FeedbackPositive_Level3";
    public const string FeedbackNegative_Level1 = "FeedbackNegative_Level1";
    public const string FeedbackNegative_Level2 = "FeedbackNegative_Level2";
    public const string FeedbackNegative_Level3 = "FeedbackNegative_Level3";

    /// <summary>
    /// Instruction keys are numbered by phase from 2 to 4, while the first step is named by action
    /// rather than Phase1; a key starting "Telephone_Instruction_Phase1" has no constant.
    /// </summary>
    public const string Telephone_Instruction_PressGreenButton = "Telephone_Instruction_PressGreenButton";
    public const string Telephone_Instruction_Phase2LightedButtons = "Telephone_Instruction_Phase2LightedButtons";
    public const string Telephone_Instruction_Phase3CalledNumbers = "Telephone_Instruction_Phase3CalledNumbers";
    public const string Telephone_Instruction_Phase4Remember = "Telephone_Instruction_Phase4Remember";

    /// <summary>
    /// Ten keys cover the digits 0 to 9 once each. They hold text, not numbers: "Telephone_Number_"
    /// followed by 7 gives the value of Telephone_Number_7, while a two-digit number such as 10
    /// builds "Telephone_Number_10", which matches none.
    /// </summary>
    public const string Telephone_Number_0 = "Telephone_Number_0";
    public const string Telephone_Number_1 = "Telephone_Number_1";
    public const string Telephone_Number_2 = "Telephone_Number_2";
    public const string Telephone_Number_3 = "Telephone_Number_3";
    public const string Telephone_Number_4 = "Telephone_Number_4";
    public const string Telephone_Number_5 = "Telephone_Number_5";
    public const string Telephone_Number_6 = "Telephone_Number_6";
    public const string Telephone_Number_7 = "Telephone_Number_7";
    public const string Telephone_Number_8 = "Telephone_Number_8";
    public const string Telephone_Number_9 = "Telephone_Number_9";

    /// <summary>
    /// StickWrong1 and StickWrong2 both carry a numeric suffix and there is no unsuffixed
    /// StickWrong, unlike Game_RingBell, whose first form has no digit.
    /// </summary>
    public const string FetchInterlude_StickWrong1 = "FetchInterlude_StickWrong1";
    public const string FetchInterlude_StickWrong2 = "FetchInterlude_StickWrong2";
    public const string FetchInterlude_ThrowStickAsFarAsYouCan = "FetchInterlude_ThrowStickAsFarAsYouCan";

    /// <summary>
    /// Each of the three interlude families (fetch, painting, parade) has three keys, and each also
    /// has a store name among the MenuStr_Store_InterludeName_ keys; those store names are separate
    /// strings, not built from these.
    /// </summary>
    public const string PaintingInterlude_HouseIsALotPrettier = "PaintingInterlude_HouseIsALotPrettier";
    public const string PaintingInterlude_IPreparedColors = "PaintingInterlude_IPreparedColors";
    public const string PaintingInterlude_PaintWithYourFinger = "PaintingInterlude_PaintWithYourFinger";

    public const string ParadeInterlude_DressUpDogsAsYouWish = "ParadeInterlude_DressUpDogsAsYouWish";
    public const string ParadeInterlude_TheyLookNice = "ParadeInterlude_TheyLookNice";
    public const string ParadeInterlude_TouchDogToPutHimOnTheChair = "ParadeInterlude_TouchDogToPutHimOnTheChair";

    /// <summary>
    /// Storyline_ keys carry a scene segment followed by a phrase. Declaration order of constants
    /// has no meaning at runtime, so any sequence in which these lines are used is not expressed by
    /// this class.
    /// </summary>
    public const string Storyline_RestlessPuppies_GladToSeeYou = "Storyline_RestlessPuppies_GladToSeeYou";
    public const string Storyline_RestlessPuppies_SoMuchNoise = "Storyline_RestlessPuppies_SoMuchNoise";
    public const string Storyline_RestlessPuppies_HavingPetIsJoyBut = "Storyline_RestlessPuppies_HavingPetIsJoyBut";
    public const string Storyline_RestlessPuppies_NivaAskedMeForFavor = "Storyline_RestlessPuppies_NivaAskedMeForFavor";
    public const string Storyline_RestlessPuppies_HelenWhatWillWeDo = "Storyline_RestlessPuppies_HelenWhatWillWeDo";
    public const string Storyline_RestlessPuppies_LetsFlyInOurAirship = "Storyline_RestlessPuppies_LetsFlyInOurAirship";

    /// <summary>
    /// Journey keys come in two kinds: placement phrases (on left, on right, from left to right, a
    /// request to move) and Toward phrases naming one target each.
    /// </summary>
    public const string Storyline_Journey_AirshipIsOnLeft = "Storyline_Journey_AirshipIsOnLeft";
    public const string Storyline_Journey_FromLeftToRight = "Storyline_Journey_FromLeftToRight";
    public const string Storyline_Journey_GreatAirshipIsOnRight = "Storyline_Journey_GreatAirshipIsOnRight";
    public const string Storyline_Journey_PleaseMoveAirship = "Storyline_Journey_PleaseMoveAirship";
    public const string Storyline_Journey_TowardBlueBuilding = "Storyline_Journey_TowardBlueBuilding";
    public const string Storyline_Journey_TowardOrangePlanet = "Storyline_Journey_TowardOrangePlanet";

    /// <summary>
    /// NeedToReturn and BackForSnack are scene segments with a single key each.
    /// </summary>
    public const string Storyline_NeedToReturn_IamMoronINeedToReturn = "Storyline_NeedToReturn_IamMoronINeedToReturn";
    public const string Storyline_BackForSnack_NowWeHaveEverything = "Storyline_BackForSnack_NowWeHaveEverything";
    public const string Storyline_OutsideAtelier_LetsFindOutWhatsInside = "Storyline_OutsideAtelier_LetsFindOutWhatsInside";
    public const string Storyline_OutsideAtelier_NotAllOfThemAreIn = "Storyline_OutsideAtelier_NotAllOfThemAreIn";
    public const string Storyline_OutsideAtelier_PleaseCatchDogs = "Storyline_OutsideAtelier_PleaseCatchDogs";
    public const string Storyline_OutsideAtelier_WalkYourselvesAndWecanEnter = "Storyline_OutsideAtelier_WalkYourselvesAndWecanEnter";
    public const string Storyline_OutsideAtelier_WelcomeHere = "Storyline_OutsideAtelier_WelcomeHere";
    /// <summary>
    /// Firework has five keys and LightTurnedOn three, all under their own segments; sharing a
    /// theme does not link their values.
    /// </summary>
    public const string Storyline_Firework_CalmDownIHaveCandles = "Storyline_Firework_CalmDownIHaveCandles";
    public const string Storyline_Firework_FireworkNotACandle = "Storyline_Firework_FireworkNotACandle";
    public const string Storyline_Firework_LetThereBeLight = "Storyline_Firework_LetThereBeLight";
    public const string Storyline_Firework_SoDarkHere = "Storyline_Firework_SoDarkHere";
    public const string Storyline_Firework_OhNo = "Storyline_Firework_OhNo";
    public const string Storyline_LightTurnedOn_DogsWereScaredOff = "Storyline_LightTurnedOn_DogsWereScaredOff";
    public const string Storyline_LightTurnedOn_LuckilyNoOneWasHarmed = "Storyline_LightTurnedOn_LuckilyNoOneWasHarmed";
    public const string Storyline_LightTurnedOn_SuchABigFireWork = "Storyline_LightTurnedOn_SuchABigFireWork";
    public const string Storyline_FreedHelen_PlansOfTowns = "Storyline_FreedHelen_PlansOfTowns";
    public const string Storyline_FreedHelen_ThereSheIsThanks = "Storyline_FreedHelen_ThereSheIsThanks";
    public const string Storyline_FreedHelen_OtherPuppiesAreHiding = "Storyline_FreedHelen_OtherPuppiesAreHiding";
    /// <summary>
    /// The Pre scenes reuse words from other families, such as MissingTops, Painting, Fetch and
    /// Parade, but the shared words create no link between constants; each remains a standalone
    /// string.
    /// </summary>
    public const string Storyline_PreLogicRow_FirstPuppyFound = "Storyline_PreLogicRow_FirstPuppyFound";
    public const string Storyline_PreLogicRow_SomeBuildingsAreDamaged = "Storyline_PreLogicRow_SomeBuildingsAreDamaged";
    public const string Storyline_PreMissingTops_GreatFeelingRepairingSecondDogFound = "Storyline_PreMissingTops_GreatFeelingRepairingSecondDogFound";
    public const string Storyline_PreMissingTops_RepairTops = "Storyline_PreMissingTops_RepairTops";
    /// <summary>
    /// PrePainting has four keys, the most of the Pre scenes; PreFetch has just one.
    /// </summary>
    public const string Storyline_PrePainting_AnotherRobopuppyFound = "Storyline_PrePainting_AnotherRobopuppyFound";
    public const string Storyline_PrePainting_DecorateNewDogHouse = "Storyline_PrePainting_DecorateNewDogHouse";
    public const string Storyline_PrePainting_LookWhoWasBetweenFallenRoofTops = "Storyline_PrePainting_LookWhoWasBetweenFallenRoofTops";
    public const string Storyline_PrePainting_WeWillSeekTheOthersToo = "Storyline_PrePainting_WeWillSeekTheOthersToo";
    public const string Storyline_SearchForBones_MoreTasksForYou = "Storyline_SearchForBones_MoreTasksForYou";
    public const string Storyline_PreFetch_LetsGoOutside = "Storyline_PreFetch_LetsGoOutside";
    public const string Storyline_PreParade_LetsMakeParade = "Storyline_PreParade_LetsMakeParade";
    public const string Storyline_PreParade_WeAreAllTogetherThanks = "Storyline_PreParade_WeAreAllTogetherThanks";
    /// <summary>
    /// The phone-call scene is the largest Storyline_ group, thirteen keys. Some of its keys add a
    /// further segment, repeating the first word of the scene segment, between the scene and the
    /// phrase, so a prefix test on the scene segment alone collects both kinds.
    /// </summary>
    public const string Storyline_NivaCall_AreYouComingTomorrow = "Storyline_NivaCall_AreYouComingTomorrow";
    public const string Storyline_NivaCall_EnjoyYourselfNiva = "Storyline_NivaCall_EnjoyYourselfNiva";
    public const string Storyline_NivaCall_GreatWeHaveSnackForEveryone = "Storyline_NivaCall_GreatWeHaveSnackForEveryone";
    public const string Storyline_NivaCall_LookItIsNivaCalling = "Storyline_NivaCall_LookItIsNivaCalling";
    public const string Storyline_NivaCall_Niva_ArentTheyBotheringYou = "Storyline_NivaCall_Niva_ArentTheyBotheringYou";
    public const string Storyline_NivaCall_Niva_GoodbyeAdam = "Storyline_NivaCall_Niva_GoodbyeAdam";
    public const string Storyline_NivaCall_Niva_HiThereAdam = "Storyline_NivaCall_Niva_HiThereAdam";
    public const string Storyline_NivaCall_Niva_IPlanToStayHereForThreeWeeksMore = "Storyline_NivaCall_Niva_IPlanToStayHereForThreeWeeksMore";
    public const string Storyline_NivaCall_Niva_WhatAreTheyDoingNow = "Storyline_NivaCall_Niva_WhatAreTheyDoingNow";
    public const string Storyline_NivaCall_SilentlyWeMadeThemTired = "Storyline_NivaCall_SilentlyWeMadeThemTired";
    public const string Storyline_NivaCall_TheyAreSweetNoWorries = "Storyline_NivaCall_TheyAreSweetNoWorries";
    public const string Storyline_NivaCall_TheyWereSleepingMomentAgo = "Storyline_NivaCall_TheyWereSleepingMomentAgo";
    public const string Storyline_NivaCall_WhoTheHellIsCalling = "Storyline_NivaCall_WhoTheHellIsCalling";
    /// <summary>
    /// Farewell holds the final two Storyline_ keys.
    /// </summary>
    public const string Storyline_Farewell_DaddyOfThePack = "Storyline_Farewell_DaddyOfThePack";
    public const string Storyline_Farewell_IfWasPerfectThanks = "Storyline_Farewell_IfWasPerfectThanks";

    /// <summary>
    /// Every key from here to the end of the class begins with MenuStr_, so a MenuStr_ prefix test
    /// separates the menu text from the scene and game keys above.
    /// </summary>
    public const string MenuStr_Footer = "MenuStr_Footer";
    public const string MenuStr_GoToGame = "MenuStr_GoToGame";
    public const string MenuStr_Back = "MenuStr_Back";
    public const string MenuStr_Quit = "MenuStr_Quit";
    public const string MenuStr_TheEnd = "MenuStr_TheEnd";
    public const string MenuStr_ToStart = "MenuStr_ToStart";
    public const string MenuStr_Stats = "MenuStr_Stats";
    public const string MenuStr_NewUser = "MenuStr_NewUser";
    public const string MenuStr_SwitchUser = "MenuStr_SwitchUser";
    public const string MenuStr_EditUser = "MenuStr_EditUser";
    public const string MenuStr_Options = "MenuStr_Options"; // Menu LHS
    public const string MenuStr_AboutApp = "MenuStr_AboutApp";
    public const string MenuStr_RestartStory = "MenuStr_RestartStory";
    public const string MenuStr_ContinueWithStory = "MenuStr_ContinueWithStory";
    /// <summary>
    /// MenuStr_DayLimitIsOver and General_EndOfDayLimit both concern a day limit yet are different
    /// strings; the class defines no mapping between them.
    /// </summary>
    public const string MenuStr_DayLimitIsOver = "MenuStr_DayLimitIsOver";
    public const string MenuStr_StatsOverviewHeadline = "MenuStr_StatsOverviewHeadline";
    public const string MenuStr_HelpAndSupport = "MenuStr_HelpAndSupport";
    public const string MenuStr_Why = "MenuStr_Why";
    public const string MenuStr_ChangeDayLimit = "MenuStr_ChangeDayLimit";
    public const string MenuStr_NoResults = "MenuStr_NoResults";
    public const string MenuStr_NoUser = "MenuStr_NoUser";
    public const string MenuStr_CommentButton = "MenuStr_CommentButton";
    public const string MenuStr_CommentHeadline = "MenuStr_CommentHeadline";
    /// <summary>
    /// GeneralStatsComment does not follow the MenuStr_ plus category plus Comment shape used
    /// below, so it is not found by building a key from a category name.
    /// </summary>
    public const string MenuStr_GeneralStatsComment = "MenuStr_GeneralStatsComment";

    /// <summary>
    /// Six categories each get the same four suffixes: Button, Headline, Comment and Reason. For
    /// visual perception the values are "MenuStr_VisualPerception" plus a suffix, and the same
    /// shape holds for the other five, so a category name and a suffix, spelled as here, always
    /// form one of these twenty-four constants.
    /// </summary>
    public const string MenuStr_VisualPerceptionButton = "MenuStr_VisualPerceptionButton";
    public const string MenuStr_VisualPerceptionHeadline = "MenuStr_VisualPerceptionHeadline";
    public const string MenuStr_VisualPerceptionComment = "MenuStr_VisualPerceptionComment";
    public const string MenuStr_VisualPerceptionReason = "MenuStr_VisualPerceptionReason";

    public const string MenuStr_HearingPerceptionButton = "MenuStr_HearingPerceptionButton";
    public const string MenuStr_HearingPerceptionHeadline = "MenuStr_HearingPerceptionHeadline";
    public const string MenuStr_HearingPerceptionComment = "MenuStr_HearingPerceptionComment";
    public const string MenuStr_HearingPerceptionReason = "MenuStr_HearingPerceptionReason";

    public const string MenuStr_SpatialOrientationButton = "MenuStr_SpatialOrientationButton";
    public const string MenuStr_SpatialOrientationHeadline = "MenuStr_SpatialOrientationHeadline";
    public const string MenuStr_SpatialOrientationComment = "MenuStr_SpatialOrientationComment";
    public const string MenuStr_SpatialOrientationReason = "MenuStr_SpatialOrientationReason";

    public const string MenuStr_TemporalOrientationButton = "MenuStr_TemporalOrientationButton";
    public const string MenuStr_TemporalOrientationHeadline = "MenuStr_TemporalOrientationHeadline";
    public const string MenuStr_TemporalOrientationComment = "MenuStr_TemporalOrientationComment";
    public const string MenuStr_TemporalOrientationReason = "MenuStr_TemporalOrientationReason";

    public const string MenuStr_MathematicalConceptsButton = "MenuStr_MathematicalConceptsButton";
    public const string MenuStr_MathematicalConceptsHeadline = "MenuStr_MathematicalConceptsHeadline";
    public const string MenuStr_MathematicalConceptsComment = "MenuStr_MathematicalConceptsComment";
    public const string MenuStr_MathematicalConceptsReason = "MenuStr_MathematicalConceptsReason";
    
    public const string MenuStr_MindAndLanguageButton = "MenuStr_MindAndLanguageButton";
    public const string MenuStr_MindAndLanguageHeadline = "MenuStr_MindAndLanguageHeadline";
    public const string MenuStr_MindAndLanguageComment = "MenuStr_MindAndLanguageComment";
    public const string MenuStr_MindAndLanguageReason = "MenuStr_MindAndLanguageReason";
    
    /// <summary>
    /// Email keys cover entry, an invalid-address message, send and sending states and a not-sent
    /// message; they are message identifiers only, and no email pattern or check is defined here.
    /// </summary>
    public const string MenuStr_EnterEmail = "MenuStr_EnterEmail";
    public const string MenuStr_EmailNotValid = "MenuStr_EmailNotValid";
    public const string MenuStr_Send = "MenuStr_Send";
    public const string MenuStr_Sending = "MenuStr_Sending";
    public const string MenuStr_EmailNotSent = "MenuStr_EmailNotSent";
    /// <summary>
    /// ImportantNote has a headline key followed by points 1 to 3; a point number of 4 builds a
    /// string with no constant.
    /// </summary>
    public const string MenuStr_ImportantNote = "MenuStr_ImportantNote";
    public const string MenuStr_ImportantNote_Point_1 = "MenuStr_ImportantNote_Point_1";
    public const string MenuStr_ImportantNote_Point_2 = "MenuStr_ImportantNote_Point_2";
    public const string MenuStr_ImportantNote_Point_3 = "MenuStr_ImportantNote_Point_3";

    /// <summary>
    /// SumUpLvl suffixes run from 1 to 4 with an underscore before the digit, so 0 or 5 yields no
    /// key. Lvl differs from the Level spelling of the feedback keys, and "MenuStr_SumUpLevel_2" is
    /// not a value here.
    /// </summary>
    public const string MenuStr_HowMuchSupport = "MenuStr_HowMuchSupport";
    public const string MenuStr_SumUp = "MenuStr_SumUp";
    public const string MenuStr_SumUpLvl_1 = "MenuStr_SumUpLvl_1";
    public const string MenuStr_SumUpLvl_2 = "MenuStr_SumUpLvl_2";
    public const string MenuStr_SumUpLvl_3 = "MenuStr_SumUpLvl_3";
    public const string MenuStr_SumUpLvl_4 = "MenuStr_SumUpLvl_4";
    public const string MenuStr_MoreInfoWWW = "MenuStr_MoreInfoWWW";
    public const string MenuStr_OverviewOfAllCategories = "MenuStr_OverviewOfAllCategories";

    public const string MenuStr_SaveProfile = "MenuStr_SaveProfile";
    /// <summary>
    /// Despite its name, this constant holds only the identifier text "MenuStr_RegexUserName"; no
    /// pattern is defined in this class.
    /// </summary>
    public const string MenuStr_RegexUserName = "MenuStr_RegexUserName";
    public const string MenuStr_ProfileSaved = "MenuStr_ProfileSaved";
    /// <summary>
    /// Birthday format, name format, a taken username and a missing sex selection each have their
    /// own message key, so every such case maps to a distinct value.
    /// </summary>
    public const string MenuStr_WrongFormatOfBirthday = "MenuStr_WrongFormatOfBirthday";
    public const string MenuStr_UsernameExists = "MenuStr_UsernameExists";
    public const string MenuStr_WrongFormatOfName = "MenuStr_WrongFormatOfName";
    public const string MenuStr_NoSexSelected = "MenuStr_NoSexSelected";
    public const string MenuStr_Girl = "MenuStr_Girl";
    public const string MenuStr_Boy = "MenuStr_Boy";
    public const string MenuStr_User = "MenuStr_User";
    public const string MenuStr_NewProfile = "MenuStr_NewProfile";
    public const string MenuStr_EnterUsername = "MenuStr_EnterUsername";

    /// <summary>
    /// These are strings, not durations: MenuStr_15Min holds the text "MenuStr_15Min", not the
    /// number 15, and minutes or hours for a day limit have to be computed from something other
    /// than these values.
    /// </summary>
    public const string MenuStr_15Min = "MenuStr_15Min";
    public const string MenuStr_30Min = "MenuStr_30Min";
    public const string MenuStr_1Hour = "MenuStr_1Hour";
    public const string MenuStr_2Hours = "MenuStr_2Hours";

    public const string MenuStr_Name = "MenuStr_Name";
    public const string MenuStr_ChooseImage = "MenuStr_ChooseImage";
    public const string MenuStr_Birthday = "MenuStr_Birthday";
    /// <summary>
    /// BirthdayDefault is separate from Birthday; both are plain keys and neither holds a date.
    /// </summary>
    public const string MenuStr_BirthdayDefault = "MenuStr_BirthdayDefault";
    public const string MenuStr_DayLimit = "MenuStr_DayLimit";
    

    public const string MenuStr_DeleteUser = "MenuStr_DeleteUser";
    public const string MenuStr_TurnOn = "MenuStr_TurnOn"; // switch on
    public const string MenuStr_TurnOff = "MenuStr_TurnOff"; // switch off
    public const string MenuStr_ShowHowTo = "MenuStr_ShowHowTo"; // Show instructions
    public const string MenuStr_ShowSolution = "MenuStr_ShowSolution"; // Show solution button

    public const string MenuStr_ShowExtraBtn = "MenuStr_ShowExtraBtn"; // Show extra solution buttons to help parents with evaluation

    /// <summary>
    /// About keys close with an Acknowledgement headline and Ack_1 to Ack_4; unlike the
    /// ImportantNote points these use Ack rather than Point and stop at 4.
    /// </summary>
    public const string MenuStr_About_DevelopedBy = "MenuStr_About_DevelopedBy";
    public const string MenuStr_About_Goal = "MenuStr_About_Goal";
    public const string MenuStr_About_GoodForParents = "MenuStr_About_GoodForParents";
    public const string MenuStr_About_MailUsPrompt = "MenuStr_About_MailUsPrompt"; // Did you discover a bug or have a suggestion?
    public const string MenuStr_About_YourMessage = "MenuStr_About_YourMessage";
    /// <summary>
    /// SentSuccess sits in the About block, while the not-sent message is MenuStr_EmailNotSent in
    /// the email block; the two share no prefix beyond MenuStr_.
    /// </summary>
    public const string MenuStr_About_SentSuccess = "MenuStr_About_SentSuccess";
    public const string MenuStr_About_BonusUnlocked = "MenuStr_About_BonusUnlocked"; // Bonus tasks unlocked!
    public const string MenuStr_About_Acknowledgement = "MenuStr_About_Acknowledgement";
    public const string MenuStr_About_Ack_1 = "MenuStr_About_Ack_1";
    public const string MenuStr_About_Ack_2 = "MenuStr_About_Ack_2";
    public const string MenuStr_About_Ack_3 = "MenuStr_About_Ack_3";
    public const string MenuStr_About_Ack_4 = "MenuStr_About_Ack_4";

    public const string MenuStr_Store = "MenuStr_Store"; // Menu LHS
    public const string MenuStr_Store_Buy = "MenuStr_Store_Buy"; // Main menu

    public const string MenuStr_Store_GetMore = "MenuStr_Store_GetMore"; // In the headline

    // Window for buy VR treasure gate
    public const string MenuStr_Store_Offer = "MenuStr_Store_Offer"; // Button name "Would you like to offer parents access to the following educational activities?"
    public const string MenuStr_Store_Offer_CallToAction = "MenuStr_Store_Offer_CallToAction"; // Button name for actual purchase
    public const string MenuStr_Store_Offer_ItIsYours = "MenuStr_Store_Offer_ItIsYours"; // After successful purchase

    // Window for IAP buy tasks
    public const string MenuStr_Store_Unlock = "MenuStr_Store_Unlock"; // In the headline - "Would you like to unlock following educational tasks?"
    /// <summary>
    /// GetWholeContent and RestorePurchases pair by name with the purchase and restore messages
    /// further down; the class stores no purchase state, only the key strings.
    /// </summary>
    public const string MenuStr_Store_GetWholeContent = "MenuStr_Store_GetWholeContent";
    public const string MenuStr_Store_RestorePurchases = "MenuStr_Store_RestorePurchases";
    public const string MenuStr_Store_EducationTasks = "MenuStr_Store_EducationTasks";

    /// <summary>
    /// Nine task names match by wording keys above (voice navigation, select, missing tops, rotate,
    /// shadow, maze, memory, construct, mistake), but they are separate strings, so renaming a task
    /// key leaves these untouched.
    /// </summary>
    public const string MenuStr_Store_TaskName_VoiceNavigation = "MenuStr_Store_TaskName_VoiceNavigation";
    public const string MenuStr_Store_TaskName_Select = "MenuStr_Store_TaskName_Select";
    public const string MenuStr_Store_TaskName_MissingTops = "MenuStr_Store_TaskName_MissingTops";
    public const string MenuStr_Store_TaskName_Rotate = "MenuStr_Store_TaskName_Rotate";
    public const string MenuStr_Store_TaskName_Shadow = "MenuStr_Store_TaskName_Shadow";
    public const string MenuStr_Store_TaskName_Maze = "MenuStr_Store_TaskName_Maze";
    public const string MenuStr_Store_TaskName_Memory = "MenuStr_Store_TaskName_Memory";
    public const string MenuStr_Store_TaskName_Construct = "MenuStr_Store_TaskName_Construct";
    public const string MenuStr_Store_TaskName_Mistake = "MenuStr_Store_TaskName_Mistake";

    /// <summary>
    /// Interludes has a headline key followed by three interlude names, one for each of the
    /// painting, parade and fetch families.
    /// </summary>
    public const string MenuStr_Store_Interludes = "MenuStr_Store_Interludes";
    public const string MenuStr_Store_InterludeName_Painting = "MenuStr_Store_InterludeName_Painting";
    public const string MenuStr_Store_InterludeName_Parade = "MenuStr_Store_InterludeName_Parade";
    public const string MenuStr_Store_InterludeName_Fetch = "MenuStr_Store_InterludeName_Fetch";

    /// <summary>
    /// The purchase messages form two pairs: made or not made, and restored or not restored, with
    /// HandlingRequest between them as a separate in-progress message.
    /// </summary>
    public const string MenuStr_Store_PurchaseSuccesful_Msg = "MenuStr_Store_PurchaseSuccesful_Msg";
    public const string MenuStr_Store_PurchaseNotMade_Msg = "MenuStr_Store_PurchaseNotMade_Msg";

    public const string MenuStr_Store_HandlingRequest_Msg = "MenuStr_Store_HandlingRequest_Msg";
    public const string MenuStr_Store_PurchaseNotRestored_Msg = "MenuStr_Store_PurchaseNotRestored_Msg";
    public const string MenuStr_Store_PurchaseRestored_Msg = "MenuStr_Store_PurchaseRestored_Msg";

    /// <summary>
    /// WholeContent and WholeContentPremium are distinct strings, and the first is a prefix of the
    /// second, so only exact equality tells them apart.
    /// </summary>
    public const string MenuStr_Store_WholeContent = "MenuStr_Store_WholeContent";
    public const string MenuStr_Store_WholeContentPremium = "MenuStr_Store_WholeContentPremium";
    

    /// <summary>
    /// StoreGate keys hold message identifiers only; no equation, operand or expected answer is
    /// stored in this class.
    /// </summary>
    public const string MenuStr_StoreGate_SolveEquation = "MenuStr_StoreGate_SolveEquation"; // Task (math problem)
    public const string MenuStr_StoreGate_NewEquation = "MenuStr_StoreGate_NewEquation"; // Button - you can click to generate another equation
    public const string MenuStr_StoreGate_RestartEquation = "MenuStr_StoreGate_RestartEquation"; // Button - restart equation when unsolved

    public const string MenuStr_StoreGate_OnCorrect_Msg = "MenuStr_StoreGate_OnCorrect_Msg"; // Successful feedback when you solved the equation correctly
    public const string MenuStr_StoreGate_OnIncorrect_Msg = "MenuStr_StoreGate_OnIncorrect_Msg"; // Unsuccessful feedback message

}
