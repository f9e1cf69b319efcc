/*
 * Player profile holding name, picture name, play times, a daily time limit, the reached story
 * scene and a per-task skill table. SaveUser writes the object as XML to
 * spatialOrientation/users/<name+Cnt> and the skill table to a separate Skill file under
 * spatialOrientation/stats/<name+Cnt>. LoadUser reads both back, then clears today's time if the
 * last play fell on an earlier day. The default user's files use the bare name, without Cnt. Skill
 * levels drive GetDifficultyLevel, except for three test names that force a fixed difficulty.
 */
using System;
using System.IO;  
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

/* 
 * CONTENT: DO NOT FORGET KEEP THIS SYNCHRONIZED WITH UserModel AND Php for OC !!!!!!!!!!!!!!!!!
 */

public class User
{
	public const int START_SKILL = 0;
	public const int MAX_SKILL = 8;
	public const string SKILL_PATH = "Skill";
	

    //TESTING
    public const string SPECIAL_USER_LOW_DIFFICULTY = "TestUserLow";
    public const string SPECIAL_USER_MEDIUM_DIFFICULTY = "TestUserMedium";
    public const string SPECIAL_USER_HIGH_DIFFICULTY = "TestUserHigh";
	
	//ONLINE
	protected int mCnt = -1;
	
	//CIL
	protected string mLastGameScene = string.Empty;
	protected PlaySceneType mReachedPlayScene;
	
	protected string mName = "noName";	
	protected string mImgName = "noImage";
	protected float mTotalTime = 0;
	protected float mTodayTime = 0;
	/// <summary>
	/// Mathf.Pow(2, 4) * 15 * 60 is 16 * 900 = 14400 seconds.
	/// </summary>
	protected float mTimeLimit = Mathf.Pow( 2 , 4 )*15*60;
	protected bool mIsGirl = false;
	protected DateTime mDayOfBirth;
	protected DateTime mLastPlayedUtc;
	
	//---Skill
	protected Dictionary<string,int> mSkill;
	
	//--- email
	protected Dictionary<string, string> mEmail;	
	
	protected string phoneNumber = "123";
	
	
	//----------------------------------------------
	public User()
	{
        // Cnt stays -1 here, so no user counter in Config is consumed.
        this.mCnt = -1;

		mTotalTime = 0;
		mTodayTime = 0;
		mTimeLimit =  Mathf.Pow(2, 4) * 15 * 60;
		mLastPlayedUtc = System.DateTime.UtcNow;
		
		
		// mEmail stays null with this constructor; only the two-argument constructor creates it.
		mSkill = new Dictionary<string, int>();
		
		
		mDayOfBirth = System.DateTime.UtcNow;

		phoneNumber = "123";



	}
	
	public User(string pName, string pImageName)
	{
        // UserManager.DefaultUser builds its user with this constructor, so the default user keeps
        // Cnt -1.
        this.mCnt = -1;

		this.mName = pName;
		
		mImgName = pImageName;
		mTotalTime = 0;
		mTodayTime = 0;
		mTimeLimit =  Mathf.Pow(2, 4) * 15 * 60;
		mLastPlayedUtc = System.DateTime.UtcNow;
		
		
		mSkill = new Dictionary<string, int>();
		
		mEmail = new Dictionary<string, string>();

		phoneNumber = "123";

	}
	
	/// <summary>
	/// Takes the next number from Config.INSTANCE.MUsersCnt, keeps the raised count in
	/// Preferences.usersCnt (which Preferences.Load gives back to Config) and saves preferences right away, so
	/// every profile built this way gets a distinct Cnt even if the game quits before the profile
	/// is saved.
	/// </summary>
	public User(string pName, string pImageName, bool pIsGirl, DateTime pDayOfBirth, float pTimeLimit = 60 * 60 )
	{
		// Cnt takes the counter before the increment: with MUsersCnt at 4, this user gets Cnt 4
		// while Config and Preferences move to 5.
		this.mCnt = Config.INSTANCE.MUsersCnt;
		Preferences.INSTANCE.usersCnt = ++Config.INSTANCE.MUsersCnt;
		Preferences.Save();		
		
		this.mName = pName;
		
		mImgName = pImageName;
		mIsGirl = pIsGirl;
		mDayOfBirth = pDayOfBirth;
		mTotalTime = 0;
		mTodayTime = 0;
		// The value goes straight into the field, so the TimeLimit setter's 900-second floor does
		// not apply here; the default is 3600 seconds.
		mTimeLimit = pTimeLimit;
		mLastPlayedUtc = System.DateTime.UtcNow;
		
		
		mSkill = new Dictionary<string, int>();
		
		phoneNumber = string.Empty;
		
		// The three test users start with ReachedPlayScene set to PlaySceneType.Main.
		if( this.IsSpecialUser() )
			this.ReachedPlayScene = PlaySceneType.Main;

	}
	
	//VLASTNOSTI trida
	
	//CIL
    public int Cnt
    {
        set { mCnt = value; }
        get { return this.mCnt; }
    }
	
	public PlaySceneType ReachedPlayScene {
		get { return mReachedPlayScene; }
		set { mReachedPlayScene = value; }
	}
	
	public string LastGameScene {
		get { return mLastGameScene; }
		set { mLastGameScene = value; }
	}
	
	
	//zbytek
	public string Name
	{
		get { return mName; }
		set { mName = value; }
	}
	
	public string ImgName
	{
		get { return mImgName; }
		set { mImgName = value; }
	}
	
	public float TotalTime
	{
		get { return mTotalTime; }
		set { mTotalTime = value; }
	}
	
	public float TodayTime
	{
		get { return mTodayTime; }
		set { mTodayTime = value; }
	}

	public float TimeLimit
	{
		get { return mTimeLimit; }
		set 
		{
			// Values under 15 minutes are raised to 900 seconds; for example, 600 becomes 900.
			if( value < 60*15 ) value = 60*15;
			mTimeLimit = value; 
		}
	}
	
	public bool IsGirl
	{
		get { return mIsGirl; }
		set { mIsGirl = value; }
	}
	
	public DateTime DayOfBirth
	{
		get { return this.mDayOfBirth; }
		set { this.mDayOfBirth = value; }
	}
	
	public DateTime LastPlayedUtc
	{
		get { return mLastPlayedUtc; }
		set { mLastPlayedUtc = value; }
	}
	
	//---Skill	
	
	[XmlIgnore]
	public Dictionary<string, int> MSkill 
	{
		// XmlIgnore keeps the skill table out of the user XML; SaveUser and LoadUser store it in
		// its own Skill file instead.
		get { return mSkill; }
		set { mSkill = value; }
	}
	
	
	
	//--- email
	
	[XmlIgnore]
	public Dictionary<string, string> MEmail 
	{
		// Also XmlIgnore, and no save method here writes it, so this class does not persist
		// emails.
		get { return mEmail; }
		set { mEmail = value; }
	}
	
	public string PhoneNumber
	{
		get { return this.phoneNumber; }
		set { this.phoneNumber = value; }
	}
	
	
	
	//-----------------------------------------------
	//SAVE+LOAD+DELETE
	//-----------------------------------------------
	
	//dictionaries in xml
	
    public void SaveUser()
    {
    	
    	// The users folder must exist before the XML is written into it.
    	DataManager.CreateDirectory( "spatialOrientation/users/" , true );
    	
		string userName = this.mName;
		// File and folder names append Cnt so that equal names don't collide: a user "Kid" with
		// Cnt 3 is stored as "Kid3". LoadUser, DeleteMe and UserFolderPath build the same name.
		if (userName != "defaultUser")
			userName += this.Cnt;
    	
		//save user object
		XmlSerialization.Serialize( DataManager.GetPathFor( String.Empty ) + "/spatialOrientation/users/" + userName, this );
	
		DataManager.CreateDirectory( "spatialOrientation/stats/" + userName , true );
		
		//save dictionaries
		XmlSerialization.SerializeDictionary( DataManager.GetPathFor( String.Empty ) + "/spatialOrientation/stats/" + userName + "/" + User.SKILL_PATH, this.mSkill );
    }
    
    public static User LoadUser( string pPath )
    {
    	// When deserialization yields null, nothing else is loaded and null is returned;
    	// UserManager.LoadUsers deletes such files. The skill path is rebuilt from the loaded Name
    	// and Cnt, so both must match the names the files were saved under.
    	User u = XmlSerialization.DeserializeThroughText< User >( pPath );
    	
    	if( u != null )
    	{
			string userName = u.Name;
			if (userName != "defaultUser")
				userName += u.Cnt;
    		
    		//load dictionaries
		    u.MSkill = XmlSerialization.DeserializeDictionaryThroughText< string, int >( DataManager.GetPathFor( "spatialOrientation/stats/" + userName + "/" + User.SKILL_PATH ) );
			
		    u.TodayCheck( );
    	}
		
    	return u;
	}
    
    public void DeleteMe()
    {
		// Removes the stats folder recursively, then the user file; a missing folder or file is
		// tolerated. UserManager's list is left as it is; UserManager.DeleteUser handles that.
		string userName = Name;
		if (userName != "defaultUser")
			userName += this.Cnt;
		
		//statistics
		string pathStat = DataManager.GetPathFor( "spatialOrientation/stats/" + userName );
		if( System.IO.Directory.Exists( pathStat ) )
			System.IO.Directory.Delete( pathStat, true );
		
		//play
		DataManager.DeleteFile(DataManager.GetPathFor( "spatialOrientation/users/" + userName ));
				
    }
    
    
    
    
    
	public void ChangeSkillBy( string pTaskType, int pDifference )
	{		
		// Adds the difference and clamps the result to 0..8: skill 7 changed by +3 becomes 8, and
		// skill 1 changed by -4 becomes 0. An unknown task is added at START_SKILL, and the
		// difference is not applied.
		if( this.mSkill.ContainsKey( pTaskType ) )
		{			
			int val = this.mSkill[ pTaskType ] + pDifference;
			
            if (val > User.MAX_SKILL)
                val = User.MAX_SKILL;
            if (val < User.START_SKILL)
                val = User.START_SKILL;
			
			this.mSkill[ pTaskType ] = val;
		}
		else
			this.mSkill.Add( pTaskType, User.START_SKILL );
	}
	
	public void IncreaseSkill( string pTaskType )
	{		
		// Steps up by one, to at most MAX_SKILL; an unknown task starts at START_SKILL without the
		// step.
		if( this.mSkill.ContainsKey( pTaskType ) )
		{			
			if( this.mSkill[ pTaskType ] < User.MAX_SKILL )
				this.mSkill[ pTaskType ] = this.mSkill[ pTaskType ]+1;
		}
		else
			this.mSkill.Add( pTaskType, User.START_SKILL );
	}
	
	public void DecreaseSkill( string pTaskType )
	{		
		if( this.mSkill.ContainsKey( pTaskType ) )
		{
			int val = this.mSkill[ pTaskType ];
			
			// Lowering stops at 1, not 0: skill 2 drops to 1, while a skill of 1 or 0 stays as it
			// is.
			if( val > User.START_SKILL+1 )    //+1 z duvodu zaokrouhlovani
				this.mSkill[ pTaskType ] = val-1;
		}
		else
			this.mSkill.Add( pTaskType, User.START_SKILL );
	}

	
	public void SetSkill( string pTaskType, int pValue )
	{
		// Only negative values are rejected. Nothing caps the top, and GetDifficultyLevel maps a
		// skill above MAX_SKILL to Low.
		if( pValue < User.START_SKILL )
			return;
		
		if( this.mSkill.ContainsKey( pTaskType ) )
			this.mSkill[ pTaskType ] = pValue;
		else 
			this.mSkill.Add( pTaskType, pValue );
	}
	

	
	
	public int GetSkill( SubtaskType pSubtaskType )
	{
		return GetSkill( pSubtaskType.ToString() );
	}
	
	/// <summary>
	/// pTrackType - need to use subtargettype cause the group of one tasktype has different skill
	/// </summary>
	public int GetSkill( string pTaskType )
	{
		// Reading an unknown task adds it at START_SKILL, so a later SaveUser writes that entry
		// too.
		if( !this.mSkill.ContainsKey( pTaskType ) )
			this.mSkill.Add( pTaskType, User.START_SKILL );
		
		
		return this.mSkill[ pTaskType ];
	}
	
	
	//used in Task.cs
	public DifficultyLevel.Type GetDifficultyLevel( string pTaskType )
	{
		// The three test names return a fixed difficulty regardless of skill.
		if( this.Name == SPECIAL_USER_LOW_DIFFICULTY )
			return DifficultyLevel.Type.Low;
		else if( this.Name == SPECIAL_USER_MEDIUM_DIFFICULTY )
			return DifficultyLevel.Type.Medium;
		else if( this.Name == SPECIAL_USER_HIGH_DIFFICULTY )
			return DifficultyLevel.Type.High;
		
		
		
		
		//!!!!! ten kdo to implementoval predtim to mel nejada (zalezi na TASKTYPE ne na velikosti pole)
		int skill = this.GetSkill(pTaskType);
		DifficultyLevel.Type diff;

		// Skill 0-2 gives Low, 3-5 Medium and 6-8 High; anything above 8 falls back to Low. A
		// negative skill is Low through the first test.
		if (skill < 3)
		{
			diff = DifficultyLevel.Type.Low; 
		}
		else if (skill < 6)
		{
			diff = DifficultyLevel.Type.Medium;
		}
		else if (skill < User.MAX_SKILL + 1)
		{
			diff = DifficultyLevel.Type.High;
		}
		else diff = DifficultyLevel.Type.Low;

		return diff;
		
	}
	
	public string GetDifficultyLevelString( string pTaskType )
	{
		return this.GetDifficultyLevel( pTaskType ).ToString();
	}
	

	
	public void AddTimeOfPlay( float pAddTime )
	{
		mTotalTime += pAddTime;
		mTodayTime += pAddTime;
	}
	
	public bool IsOverTimeLimit()
	{
		// Resetting first makes the first check on a new day start from zero played time.
		TodayCheck();
		return ( mTodayTime >= this.TimeLimit );
	}
	
	public void TodayCheck()
	{
		// Compares the local calendar days of the last play and of now. Only TodayTime is zeroed;
		// LastPlayedUtc is left unchanged.
		if( DateTime.Compare( mLastPlayedUtc.ToLocalTime().Date, System.DateTime.UtcNow.ToLocalTime().Date ) < 0 )
			mTodayTime = 0;
	}
	
	public bool IsSpecialUser() {
		if( Name == SPECIAL_USER_LOW_DIFFICULTY )
			return true;
		if( Name == SPECIAL_USER_MEDIUM_DIFFICULTY )
			return true;
		if( Name == SPECIAL_USER_HIGH_DIFFICULTY )
			return true;
		
		return false;
	}
	
	public string UserFolderPath
	{
		get{
			string folder = string.Empty;
			// Only the default user's folder is the bare name, as SaveUser, LoadUser and DeleteMe
			// build it.
			if( Name != "defaultUser" )
				folder = Cnt.ToString();
		
			return DataManager.GetPathFor( "spatialOrientation/stats/" + Name + folder ) + "/";
		}
	}
	
	public override string ToString()
	{
		return "jmeno: " + mName + "\nnaposled hral: " + mLastPlayedUtc + "\ncelkem hral sekund: " + mTotalTime;
	}
	
	public void ReachedThisScene( PlaySceneType pType )
	{
		// Only a scene further along the story, as SceneManager judges it, replaces the reached
		// one, and only then is the profile saved.
		if( SceneManager.IsSceneFurtherInTheStory( ReachedPlayScene, pType ) )
		{
			ReachedPlayScene = pType;
			SaveUser();
		}
	}
	
	public string Print()
	{
		StringBuilder sb = new StringBuilder();
		
		sb.Append("Name " + Name + "\n");
		sb.Append("TimeLimit " + TimeLimit + "\n");
		sb.Append("TodayTime " + mTodayTime + "\n");
		sb.Append("TotalTime " + mTotalTime + "\n");
		sb.Append("ImgName " + mImgName + "\n");
		sb.Append("LastPlayedUtc " + LastPlayedUtc + "\n");
		
		return sb.ToString();
	}
	
	public WWWForm DataToSend()
	{
		WWWForm form = new WWWForm();
		form.AddField("cnt", Cnt);
		form.AddField("username", Name);
		form.AddField("imgName", ImgName);
		form.AddField("isGirl", IsGirl.ToString() );
		// The birth day is sent as Unix seconds through Clock.TimestampFrom, which gives 0 for a
		// value not after the epoch.
		form.AddField("dayOfBirth", Clock.TimestampFrom( DayOfBirth ).ToString() );
		form.AddField("timeLimit", TimeLimit.ToString() );
		form.AddField("totalTime", TotalTime.ToString() );
		
		form.AddField("todayTime", TodayTime.ToString() );
		
		return form;
	}
}
