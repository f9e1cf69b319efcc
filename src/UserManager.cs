/*
 * Keeps the static list of saved profiles and tracks which one is playing. The list loads lazily
 * on the first read of SUsers from the files in spatialOrientation/users/; the default user is
 * left out and the last logged-in user is placed first. CurrentUser falls back to a default user
 * that is made and saved on demand. Replacing the current user first credits the running play
 * timer to the outgoing user and saves that user. Cleanup helpers delete the default user's files
 * and any stats folder that has no matching user file.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class UserManager
{	
	public const string USER_DIRECTORY_PATH = "spatialOrientation/users/";
	public const string USER_PROFILE_IMAGE_PATH = "profileImg";
	public const string DEFAULT_USER = "defaultUser";
	
	public const int PROFILE_IMG_WIDTH = 150;
	public const int PROFILE_IMG_HEIGHT = 150;
		
	//Variables
	
	public static string sLastLoginUsername = string.Empty;
	
	private static LinkedList<User> sUsers;
	private static User sDefaultUser;
	private static bool sUsersLoaded = false;
	
	private static User sCurrentUser = null;
    
	private static ImgDictionary sImages;
	
	private static float sStartTimeOfPlaying = -1;
	
	//PROPERTIES
	public static LinkedList<User> SUsers 
	{
		get{
			if ( !sUsersLoaded ) 
				LoadUsers ();
			return sUsers;
		}
		set{ sUsers = value;}
	}	
	
	
	public static User DefaultUser
	{
		get{ 
		    if( sDefaultUser == null )
			{ 
				// Built with the two-argument constructor, so the default user has Cnt -1 and is
				// saved under its bare name.
				sDefaultUser = new User( DEFAULT_USER, "noImg" );
				sDefaultUser.SaveUser();
			}
			return sDefaultUser; 
		}
	}

	public static User CurrentUser
	{
		get
		{ 
			if( sCurrentUser == null )
				sCurrentUser = DefaultUser; 
			return sCurrentUser; 
		}
		set 
		{ 
			//uloz aktualni usera
			if( sCurrentUser != null )
			{
				// StopTimer runs before sCurrentUser is replaced, so the elapsed time goes to the
				// outgoing user.
				StopTimer();
				
				if( sCurrentUser.Name != DEFAULT_USER ) //neukladej defaultniho uzivatele
					sCurrentUser.SaveUser();
			}
				
			sCurrentUser = value;
			
			// The assigned user must not be null, since its Name is read here. LoadUsers uses this
			// name to pick which user goes first.
			sLastLoginUsername = sCurrentUser.Name;
		}
	}



	
	public static ImgDictionary SImages 
	{
		get { 
		    if ( sImages == null ) 
				sImages = new ImgDictionary(USER_PROFILE_IMAGE_PATH, PROFILE_IMG_WIDTH, PROFILE_IMG_HEIGHT);
			return sImages; 
		}
	}
	
	//METHODS
	
	public static void SaveUsers()
	{
		if( sUsers == null )
			return ;
		
		foreach( User u in sUsers )
			u.SaveUser();
	}

    public static void LoadUsers()
    {
		if( !sUsersLoaded )
		{
			// Wiping the stored default user first means DefaultUser creates a fresh one instead
			// of reusing old data.
			DeleteDefaultUser();  //smaz dat uzivatele, abychom si my nastavili defaultni
			
			
			User tmpCurrUser = null;
			
			sUsers = new LinkedList< User >();

    		string pathRoot = DataManager.GetPathFor( USER_DIRECTORY_PATH );
			if( Directory.Exists( pathRoot ) )
			{
				DirectoryInfo dir = new DirectoryInfo( pathRoot );
				FileInfo[] usersFiles = dir.GetFiles("?*");
				
				foreach( FileInfo finfo in usersFiles )
				{
					User u = User.LoadUser( pathRoot + finfo.Name );
					
					// An unreadable file is deleted and the default user's file is skipped. The
					// user matching sLastLoginUsername is held back so it can be put at the front
					// after the loop. The others are pushed to the front, so they end up in
					// reverse file order.
					if( u != null )
					{
						if( u.Name == DEFAULT_USER )
						{
							//do nothing
						}
						else if( u.Name == sLastLoginUsername )//sCurrentUser nesmi byt inicializovan nekde jinde
						{
							tmpCurrUser = u;
						}
						else
							sUsers.AddFirst( u );
					}
					else
						DataManager.DeleteFile( pathRoot + finfo.Name );
					
				}
				
				//delete all graphs that are not binded with user
				DeleteUnlinkedStats( usersFiles );
			}
			
			sUsersLoaded = true;
			
			
			// Because it is added last with AddFirst, the last logged-in user ends up first in the
			// list.
			if(tmpCurrUser != null)
				sUsers.AddFirst( tmpCurrUser );
			
		}
    }
	
	public static User GetUser( string pName )
	{
		foreach( User user in SUsers )
		{
			if( user.Name == pName )
				return user;
		}
		
		return null;
	}

    public static void DeleteUser( LinkedListNode<User> pUser )
    {		
		pUser.Value.DeleteMe();
		
		// The node must belong to sUsers; this overload does not clear CurrentUser.
		sUsers.Remove( pUser );
    }
	
	
	public static int GetNumberOfUsers()
	{
		// Reads the field rather than SUsers, so counting never triggers loading and gives 0
		// before loading.
		if( sUsers == null )  //because of properties!
			return 0;
		
		return sUsers.Count;
	}
	
	//Timer
	
	public static void StartTimer()
	{
		sStartTimeOfPlaying = Time.time;
	}
	public static void StopTimer()
	{
		if( sStartTimeOfPlaying > 0 )
			CurrentUser.AddTimeOfPlay( Time.time - sStartTimeOfPlaying );
		
		sStartTimeOfPlaying = -1;
	}
	
	public static void RestartTimer()
	{
		UserManager.StopTimer();
		UserManager.StartTimer();
	}
	
	
	//DELETE ORPHAN DATA
	
	public static void DeleteDefaultUser()
	{
		//statistics
		string pathStat = DataManager.GetPathFor( "spatialOrientation/stats/" + DEFAULT_USER );
		if( Directory.Exists( pathStat ) )
			Directory.Delete( pathStat, true );
		
		//play
		string pathPlay = DataManager.GetPathFor( "spatialOrientation/users/" + DEFAULT_USER );
		DataManager.DeleteFile(pathPlay);
	}
	
	
	//Smaze slozky, ktere neodpovidaji nazvum ZADNEHO nactenemu uzivateli. tzn. bud nejaky deletnul uzivatelskej filer nebo byly nejake slozky ve spatialOrientation/stats
	public static void DeleteUnlinkedStats( FileInfo[] pFileInfos )
	{
		string pathStat = DataManager.GetPathFor( "spatialOrientation/stats/" );
		

		DirectoryInfo dirStat = new DirectoryInfo( pathStat );
		
		if( dirStat.Exists )
		{
			DirectoryInfo[] dirsStats = dirStat.GetDirectories();
			//the is at least one stat files for some user...if not, make no sense to continue
			if( dirsStats.Length < 1 )
				return ;
			
			//naplnimeto do slovniku...tim se odstrani duplicity
			Dictionary<string, DirectoryInfo> statsInDir = new Dictionary<string, DirectoryInfo>();
			
			// Stats folders are named like user files (name plus Cnt), so removing each user file
			// name leaves only folders that no user owns. For example, with user file Kid3,
			// stats/Kid3 stays and every other folder is deleted.
			foreach( DirectoryInfo dirSt in dirsStats )
				statsInDir.Add( dirSt.Name, dirSt);
			
			//odstran nazvy uzivatelu ze slovniku statistik
			foreach( FileInfo usFile in pFileInfos )
				statsInDir.Remove( usFile.Name );
				
			
			//smaz nezpojene statistiky adresaru
			foreach( string name in statsInDir.Keys )
			{
				if( statsInDir[ name ].Exists )
					Directory.Delete( statsInDir[ name ].FullName, true );
			}
		}
	}
	
	
	
	
	public static void DeleteUser( User pUser )
	{
		// Clearing sCurrentUser makes the next CurrentUser read fall back to DefaultUser.
		if( pUser == CurrentUser )
			sCurrentUser = null;
			
		SUsers.Remove( pUser );
		pUser.DeleteMe();
	}
	
	
	
	//MAX CNT
	public static int MaxCnt()
	{
		// Returns one above the highest Cnt: users with Cnt 0, 2 and 5 give 6, and an empty list
		// gives 0.
		int cnt = -1;
		
		foreach( User u in SUsers )
		{
			if( u.Cnt >= cnt )
				cnt = u.Cnt;
		}
		
		return cnt + 1;
	}
	
	public static int GetMaxUsersCnt(string pUsername)
	{
		// Returns the Cnt of the first user with that name in list order, or -1 if no user
		// matches.
		int cnt = -1;
		
		foreach( User u in SUsers )
		{
			if( u.Name == pUsername )
			{
				cnt = u.Cnt;
				break;
			}
		}
		
		return cnt;
	}
	
public static void SetReachedSceneToUsers(PlaySceneType pReachedScene) {
	foreach(User u in SUsers) {
		u.ReachedThisScene(pReachedScene);	
	}
}

	public static bool IsCurrentUserDefault() {
		// Reading DefaultUser here creates and saves the default user if it doesn't exist yet.
		return CurrentUser == DefaultUser;
	}
	
}
