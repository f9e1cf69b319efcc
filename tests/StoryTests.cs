/*
 * Plays the story scenes through Play commands and checks the scene lines, clips and objects they
 * produce. Trial starts a fresh user on the trial path, and Full loads a single scene for a user
 * who has bought everything. Since cuts the printed text from the latest load of a scene, so
 * earlier runs of that scene cannot satisfy a check. A few tests build bricks, cans, puppies and
 * story parts by hand to check index pairing, seat order, delays, distances and turns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests : System.IDisposable
{
	/// <summary>The purchase stays in the statics; later tests start from an unpaid store.</summary>
	public void Dispose()
	{
		new Play();
	}

	/// <summary>A new user on the trial path, sent to its first story scene, journeyThereAgain.</summary>
	static Play Trial()
	{
		// Twenty seconds pass the start. The name, girl and save make the user, and ten more
		// seconds reach its first scene.
		return new Play().Do("wait 20", "type Ema", "click Holka", "click Uložit", "wait 10");
	}

	/// <summary>A new user, the whole content bought, then a scene opened as the hub opens it.</summary>
	static Play Full(PlaySceneType pScene)
	{
		// The scene is requested directly, skipping the story before it, and two seconds let it
		// load.
		Play play = Play.WithUser(true);
		SceneManager.RequestToLoad(pScene);
		return play.Do("wait 2");
	}

	/// <summary>What the player printed since the scene was last loaded.</summary>
	static string Since(Play pPlay, string pScene)
	{
		string text = pPlay.Text;
		// LastIndexOf takes the latest load. The trailing newline keeps "scene: main" from
		// matching a longer scene name, and the assertion fails with the scene's name if it never
		// loaded.
		int at = text.LastIndexOf("scene: " + pScene + "\n");
		Assert.True(at >= 0, pScene + " was not loaded");
		return text.Substring(at);
	}

	[Theory]
	[InlineData(PlaySceneType.JourneyThereTrial, "journeyThereAgain", "BlueBuilding", "outsideAtelier")]
	[InlineData(PlaySceneType.JourneyThere, "journeyThere", "BlueBuilding", "needToReturn")]
	[InlineData(PlaySceneType.JourneyBack, "journeyBack", "OrangePlanet", "backForSnack")]
	public void AirshipDraggedToItsGoalMovesTheStoryOn(PlaySceneType pType, string pScene, string pGoal, string pNext)
	{
		Play play = pType == PlaySceneType.JourneyThereTrial ? Trial() : Full(pType);

		// Dragging the airship anywhere in the scene must not move the story on. Only a drag to
		// the goal does, within 15 s.
		play.Do("drag Airship Scene", "wait 5");
		Assert.DoesNotContain("scene: " + pNext, Since(play, pScene));
		play.Do("drag Airship " + pGoal, "wait 15");

		Assert.Contains("scene: " + pNext, Since(play, pScene));
		Assert.DoesNotContain("exception:", play.Text);
	}

	[Fact]
	public void DogsCaughtThroughTheDoorEndTheTrialsOutsideScene()
	{
		// After the landing and the scene's lines, the four other dogs through the entrance are
		// not enough; the scene returns to main only once the pug goes through too.
		Play play = Trial().Do("drag Airship BlueBuilding", "wait 12", "wait 16", "drag Pug Mastiff");
		foreach (string dog in new[] { "Mastiff", "Dachshund", "Poodle", "Wolfdog" })
		{
			play.Do("drag " + dog + " Entrance");
		}
		play.Do("wait 5");
		Assert.DoesNotContain("scene: main", Since(play, "outsideAtelier"));

		play.Do("drag Pug Entrance", "wait 5");
		Assert.Contains("scene: main", Since(play, "outsideAtelier"));
		Assert.DoesNotContain("exception:", play.Text);
	}

	[Theory]
	[InlineData(PlaySceneType.RestlessPuppies, "restlessPuppies", "Storyline_RestlessPuppies_LetsFlyInOurAirship", "journeyThere", 60)]
	[InlineData(PlaySceneType.NeedToReturn, "needToReturn", "Storyline_NeedToReturn_IamMoronINeedToReturn", "journeyBack", 10)]
	[InlineData(PlaySceneType.BackForSnack, "backForSnack", "Storyline_BackForSnack_NowWeHaveEverything", "journeyThereAgain", 15)]
	[InlineData(PlaySceneType.Firework, "firework", "Storyline_Firework_FireworkNotACandle", "lightTurnedOn", 50)]
	[InlineData(PlaySceneType.LightTurnedOn, "lightTurnedOn", "Storyline_LightTurnedOn_DogsWereScaredOff", "howToNavigate", 35)]
	[InlineData(PlaySceneType.NivaCall, "nivaCall", "Storyline_NivaCall_Niva_GoodbyeAdam", "main", 60)]
	public void CutScenePlaysItsLinesThenMovesOn(PlaySceneType pType, string pScene, string pLastLine, string pNext, int pSeconds)
	{
		// pSeconds is each scene's time to play its lines. Within that run, the last line's clip
		// must come before the next scene's line.
		Play play = Full(pType).Do("wait " + pSeconds);

		string run = Since(play, pScene);
		Assert.Contains("clip: " + pLastLine, run);
		Assert.True(run.IndexOf("clip: " + pLastLine) < run.IndexOf("scene: " + pNext), run);
		Assert.DoesNotContain("exception:", play.Text);
	}

	static string Colour(string pBrick)
	{
		// The brick's material name stands for its colour, e.g. Blue, or Plaster while unpainted.
		return GameObject.Find(pBrick).renderer.material.name;
	}

	[Fact]
	public void PaintingIsSavedOnTheBellAndLoadedNextTime()
	{
		// Touching Blue picks that can, and dragging from Brick1 to Brick3 paints the three bricks
		// it covers, leaving Brick4.
		Play play = Full(PlaySceneType.Painting).Do("touch Blue", "drag Brick1 Brick3", "wait 1");
		Assert.Equal(new[] { "Blue", "Blue", "Blue", "Plaster" }, new[] { "Brick1", "Brick2", "Brick3", "Brick4" }.Select(Colour));
		Assert.Contains("clip: PaintingInterlude_IPreparedColors", Since(play, "painting"));

		play.Do("click BellImg", "wait 3");
		Assert.Contains("scene: main", Since(play, "painting"));

		// On reload, Brick4 comes back Red, not Plaster. An unpainted brick is stored as index 0,
		// which pairs with the first can, as the next test's last assertion shows; the colours
		// interlude is also not replayed.
		SceneManager.RequestToLoad(PlaySceneType.Painting);
		play.Do("wait 4");
		Assert.Equal(new[] { "Blue", "Blue", "Blue", "Red" }, new[] { "Brick1", "Brick2", "Brick3", "Brick4" }.Select(Colour));
		Assert.DoesNotContain("clip: PaintingInterlude_IPreparedColors", Since(play, "painting"));
		Assert.DoesNotContain("exception:", play.Text);
	}

	[Theory]
	[InlineData(new[] { 1, 2 }, new[] { "Blue", "Yellow", "Plaster" })]
	[InlineData(new[] { 2, 0, 1, 2 }, new[] { "Yellow", "Red", "Blue" })]
	[InlineData(new[] { 7, 1, 3 }, new[] { "Plaster", "Blue", "Plaster" })]
	public void StoredBrickColoursPairWithBricksAndCansByIndex(int[] pStored, string[] pExpected)
	{
		new Play();
		// Cans are made in the order Red, Blue, Yellow, each with a material named for its colour.
		// The three bricks start as Plaster.
		ColorCan[] cans = new[] { "Red", "Blue", "Yellow" }.Select(c =>
		{
			ColorCan can = new GameObject(c).AddComponent<ColorCan>();
			can.ColorMaterial = new GameObject(c).AddComponent<MeshRenderer>().material;
			return can;
		}).ToArray();
		Brick[] bricks = Enumerable.Range(0, 3).Select(i =>
		{
			Brick b = new GameObject("Plaster").AddComponent<Brick>();
			b.gameObject.AddComponent<MeshRenderer>();
			return b;
		}).ToArray();

		// Stored ids pair with bricks by position and pick cans by index. With {1,2}, only two
		// bricks are painted; {2,0,1,2} uses its first three; in {7,1,3}, 7 and 3 match no can, so
		// those bricks stay Plaster.
		new BrickHouse { BrickColorId = pStored }.PaintTheseBricks(bricks, cans);

		Assert.Equal(pExpected, bricks.Select(b => b.renderer.material.name));
		// Reading back maps each colour to its can index, with Plaster taken as 0 through Max. For
		// example, Plaster, Blue, Plaster gives 0, 1, 0.
		Assert.Equal(pExpected.Select(c => System.Math.Max(0, System.Array.IndexOf(new[] { "Red", "Blue", "Yellow" }, c))), new BrickHouse(bricks, cans).BrickColorId);
	}

	[Fact]
	public void ParadeDressesThePuppyInTheSpotlight()
	{
		// Touching the poodle seats it at Seat0. Touching the glasses moves them from the scene
		// onto its first accessory slot.
		Play play = Full(PlaySceneType.Parade).Do("touch Poodle", "touch sunGlasses", "wait 1");
		AccessoryContainer eyes = Singleton<ParadeScene>.INSTANCE.ThePuppy.PossibleAccessories[0];
		Assert.Equal("Seat0", GameObject.Find("Poodle").transform.parent.name);
		Assert.Equal("Poodle", eyes.Accessory.Owner.name);
		Assert.Null(GameObject.Find("sunGlasses"));

		// Touching the worn accessory frees the slot and puts the glasses back into the scene.
		play.Do("touch " + eyes.Accessory.name, "wait 1");
		Assert.False(eyes.IsSlotUsed);
		Assert.NotNull(GameObject.Find("sunGlasses"));

		play.Do("click BellImg", "wait 3");
		Assert.Contains("scene: main", Since(play, "parade"));
		Assert.DoesNotContain("exception:", play.Text);
	}

	[Theory]
	[InlineData("Mastiff", "Mastiff Dachshund Poodle Wolfdog Pug")]
	[InlineData("Pug", "Pug Mastiff Dachshund Poodle Wolfdog")]
	public void TouchedPuppyComesToTheSpotlightAndTheOthersMoveOneSeatOn(string pTouched, string pSeats)
	{
		// The touched puppy goes to Seat0, and those before it move one seat on. Touching Pug,
		// last, gives Pug Mastiff Dachshund Poodle Wolfdog, while touching Mastiff, already first,
		// changes nothing.
		Full(PlaySceneType.Parade).Do("touch " + pTouched);

		Assert.Equal(pSeats, string.Join(" ", Singleton<ParadeScene>.INSTANCE.Puppies.Select(p => p.name)));
		// Rebuilds the order from the seat parents Seat0 to Seat4, so the Puppies list and the
		// scene must agree.
		Assert.Equal(pSeats, string.Join(" ", Enumerable.Range(0, 5).Select(i => pSeats.Split(' ').First(n => GameObject.Find(n).transform.parent.name == "Seat" + i))));
	}

	[Fact]
	public void DogFetchesTheThrownStick()
	{
		// Just after the throw the stick has no parent. Fifteen seconds later it sits in the dog's
		// mouth, with the dog back at GoodDogSpot.
		Play play = Full(PlaySceneType.Fetch).Do("drag Stick BackPlane", "wait 1");
		Assert.Null(GameObject.Find("Stick").transform.parent);

		play.Do("wait 15");
		Assert.Equal("SpotInMouth", GameObject.Find("Stick").transform.parent.name);
		Assert.Equal(GameObject.Find("GoodDogSpot").transform.position, GameObject.Find("Dog").transform.position);

		play.Do("click BellImg", "wait 3");
		Assert.Contains("scene: main", Since(play, "fetch"));
		Assert.DoesNotContain("exception:", play.Text);
	}

	[Fact]
	public void HelenLeavingTheLandingPlaceStopsItsAnimations()
	{
		// At 32 s Helen is at the landing place. Seven seconds on she is at the gate zone, and the
		// landing place no longer counts her in.
		Play play = Full(PlaySceneType.RestlessPuppies).Do("wait 32");
		Location landing = GameObject.Find("LandingPlaceLocation").GetComponent<Location>();
		Assert.True(landing.IsInLocation);

		play.Do("wait 7");
		Assert.True(GameObject.Find("GateZoneLocation").GetComponent<Location>().IsInLocation);
		Assert.False(landing.IsInLocation);
	}

	[Fact]
	public void LightTurnedOnShowsTheSceneButtons()
	{
		Play play = Full(PlaySceneType.LightTurnedOn).Do("gui");
		Assert.Contains("button \"mPrevImg\"", Since(play, "lightTurnedOn"));
		Assert.Contains("button \"mNextImg\"", Since(play, "lightTurnedOn"));
	}

	/// <summary>Story parts with input no player scene gives: a sound delayed a second,
	/// a wall before the orbit camera, a slower follower of a backward turn, a quiet mouth told to
	/// hush.</summary>
	[Fact]
	public void StoryPartsKeepTheirDelaysDistancesAndTurns()
	{
		// Both speakers get the same line with a 1 s delay. The total wait of 0.5 s plus one clip
		// length ends before 1 s plus that length, so a delayed line must still be playing.
		Play play = new Play().Do("wait 20");
		AudioSource[] speakers = { new GameObject("A").AddComponent<AudioSource>(), new GameObject("B").AddComponent<AudioSource>() };
		PlayAnimation line = new PlayAnimation { Audio = Host.PlaceholderClip("Bark"), AudioDelay = 1f };
		new GameObject("Place").AddComponent<Location>().PlayAudio(speakers[0], line);
		new Transition().PlayAudio(speakers[1], line);

		Transform target = new GameObject("Target").transform;
		// A default unit box centred at z = -2 has its near face 1.5 from the target at the
		// origin, and the orbit distance must shrink to that.
		new GameObject("Wall").AddComponent<BoxCollider>().transform.position = new Vector3(0f, 0f, -2f);
		OrbitCamera orbit;
		RotateWith follower;
		using (Host.Defer())
		{
			orbit = new GameObject("Orbit").AddComponent<OrbitCamera>();
			orbit.target = target;
			follower = new GameObject("Follower").AddComponent<RotateWith>();
			follower.OtherTrans = target;
			follower.RotationFactor = new Vector3(1f, 0.5f, 1f);
		}
		play.Do("wait 0.5");
		// A -10° turn of the target, with a y factor of 0.5, must leave the follower at -5°.
		target.Rotate(0f, -10f, 0f);
		play.Do("wait " + Host.PlaceholderClipLength);

		Assert.All(speakers, s => Assert.True(s.isPlaying));
		Assert.Equal(1.5f, orbit.distance, 3);
		Assert.Equal(-5f, Mathf.DeltaAngle(0f, follower.transform.eulerAngles.y), 3);
		// ShutUp on a mouth that has its Animator must leave it not talking.
		MouseMouth mouth = new GameObject("Mouth").AddComponent<MouseMouth>();
		mouth.mMouthAnim = mouth.gameObject.AddComponent<Animator>();
		mouth.ShutUp();
		Assert.False(mouth.IsTalking);
	}
}
