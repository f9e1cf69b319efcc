using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// This class make sure ana instruction is not repeated soon again after is was said.
/// 
/// Constant: If it is more than X seconds after it was said, then can be repeated.
/// </summary>
public class DontRepeat
{
	/// <summary>
	/// The second to forget instruction - afterwards it can be said again
	/// </summary>
	public const float SECOND_TO_FORGET_INSTRUCTION = 60*15; //  15 minutes
	
	
	/// <summary>
	/// Key: localizationKey + userName, 
	/// Value: last time said
	/// </summary>
	protected static Dictionary< string, DateTime > sLastTimeInstructionWasSaid;
	
	
	
	public DontRepeat()
	{
	}
	

	
	/// <summary>
	/// Gets the last time a line says.
	/// </summary>
	public static Dictionary< string, DateTime > SLastTimeInstructionWasSaid {
		get { 
				if( sLastTimeInstructionWasSaid == null )
					sLastTimeInstructionWasSaid = new Dictionary< string, DateTime >();
			
				return sLastTimeInstructionWasSaid; 
			}
	}
	
	
	
	public static void SayingNow( string pLocalizationKey  )
	{
		//get user name
		string userName = UserManager.CurrentUser.Name;
		
		// The key is the user name followed by the localization key, so each profile has its own
		// repeat history. Entries live only in memory.
		string keyLocaKeyAndUserName = userName + pLocalizationKey;
		
		if( SLastTimeInstructionWasSaid.ContainsKey( keyLocaKeyAndUserName ) )
			SLastTimeInstructionWasSaid[ keyLocaKeyAndUserName ] = DateTime.Now;
		else
			SLastTimeInstructionWasSaid.Add( keyLocaKeyAndUserName, DateTime.Now );
			
	}
	
	public static bool WasLineSaidRecently( string pLocalizationKey, float pTimeToForget = SECOND_TO_FORGET_INSTRUCTION ) //So you can overwrite the default time
	{
		string userName = UserManager.CurrentUser.Name;
		
		string keyLocaKeyAndUserName = userName + pLocalizationKey;

		if( SLastTimeInstructionWasSaid.ContainsKey( keyLocaKeyAndUserName ) )
		{
			// Uses local time. Exactly at the limit still counts as recent.
			if( (DateTime.Now - SLastTimeInstructionWasSaid[ keyLocaKeyAndUserName ] ).TotalSeconds > pTimeToForget )
			{
				return false;
			}
			else
			{
				return true;
			}
			
		}
		else
		{
			return false;
		}
		
		
	}
	
}
