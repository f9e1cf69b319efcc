using System;
using UnityEngine;
using SmartLocalization;
 
public static class Clock{
	
	private static float sTime;
	
	private static float sRealDelta;
	public static float RealDelta { get{ return sRealDelta; } }
	
	
	public static void Start(){
		sTime = Time.realtimeSinceStartup;
		sRealDelta = 0;
	}
	
	
	public static void Update(){
		// Real (unscaled) seconds since the last Update. Start must run first, or the first delta
		// counts from startup.
		sRealDelta = Time.realtimeSinceStartup - sTime;
		sTime = Time.realtimeSinceStartup;
	}
	
	
	/// <summary>
	/// Now time as timestamp...can be used ex for score or others key in dictionary.
	/// </summary>
	public static int TimestampNow()
	{
		//zatim pouzivame nejpodobnejsi timestamp od php time()
		return((int)(System.DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1))).TotalSeconds);

	}
	
	public static int TimestampFrom( DateTime pDateTime )
	{
		
		int secs = 0;
		
		if( pDateTime > new DateTime(1970, 1, 1) )
			secs = (int)(pDateTime.ToUniversalTime().Subtract(new DateTime(1970, 1, 1))).TotalSeconds;
		
		return secs;
	}

}
 
public static class Console
{
	public static void Log( string pMessage, bool LogFlag = true ) {
	}
	
	public static void Warning( string pMessage ) {
	}
	
}
