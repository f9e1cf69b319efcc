/*
 * Reads and writes files under a per-platform root from GetPathFor: string-to-string and
 * string-to-int dictionaries as one "key,value" text line per entry, PNG textures, and objects
 * serialized with BinaryFormatter. Dictionary and texture methods resolve their names through
 * GetPathFor, while DeleteFile and the binary methods open the path exactly as given. Missing
 * files give back an empty dictionary, a null texture or default(T). The binary methods log errors
 * and swallow them; the dictionary loaders close the file and let errors reach the caller.
 */
using System;
using UnityEngine; 
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections.Generic;

public static class DataManager
{
	public const string SERIALIZE_EXTENTION = ".xml";
	
	
	/// <summary>
	///	Saves the dictionary.
	/// </summary>
	/// <param name='Data'>
	///	Data.
	/// </param>
	/// <param name='Filename'>
	///	Filename.
	/// </param>
	public static void SaveDictionary( Dictionary< string, string > pData, string pFilename )
	{
		SaveDictionary( pData, pFilename, FileMode.Create );
	}


	/// <summary>
	/// With FileMode.Append the new lines join those already in the file. A key written twice makes
	/// LoadDictionary throw, because it adds each line with Add.
	/// </summary>
	public static void SaveDictionary( Dictionary< string, string > pData, string pFilename, FileMode pFileMode )
	{
		string path = GetPathFor( pFilename );
		FileStream stream = new FileStream( path, pFileMode, FileAccess.Write );
		StreamWriter lWriter = new StreamWriter( stream );
		foreach( string key in pData.Keys )
		{
			// One "key,value" line per entry. A comma inside a key breaks reloading, because the
			// line is split at its first comma.
			lWriter.WriteLine( key + "," + pData[ key ] );
		}

		// Closing the writer flushes its buffered lines into the file; the stream is closed after
		// it.
		lWriter.Close();
		stream.Close();
	}

	public static void SaveDictionary( Dictionary< string, int > pData, string pFilename )
	{
		SaveDictionary( pData, pFilename, FileMode.Create );
	}
	
    public static void SaveDictionary(Dictionary<string, int> pData, string pFilename, FileMode pFileMode)
    {
		string path = GetPathFor( pFilename );
		FileStream stream = new FileStream( path, pFileMode, FileAccess.Write );
		StreamWriter lWriter = new StreamWriter( stream );
		foreach( string key in pData.Keys )
		{
			lWriter.WriteLine( key + "," + pData[ key ] );
		}

		lWriter.Close();
		stream.Close();
    }

	
    public static Dictionary<string, string> LoadDictionary(string pFilename)
    {
	    string path = GetPathFor( pFilename );
		
	    Dictionary< string, string > Data = new Dictionary<string, string>();

	    if ( File.Exists (path) ) {
			FileStream stream = new FileStream( path, FileMode.Open, FileAccess.Read );
			StreamReader lReader = new StreamReader( stream );
			// The closes run even when a line throws, so the file is never left open.
			try {
				string lInput = lReader.ReadLine();
				string[] iData = null;
				char[] delimiters = new char[]{ ',' };
	
				while ( lInput != null ) {
					// The limit of 2 splits only at the first comma, so a value may hold commas:
					// "a,b,c" gives key "a" and value "b,c". A line with no comma, including an
					// empty one, yields one element and is skipped.
					iData = lInput.Split( delimiters, 2 );
					if ( iData.Length >= 2 )
					{
						Data.Add (iData[0], iData[1]);
					}
	
					lInput = lReader.ReadLine();
				}
			} finally {
				lReader.Close();
				stream.Close();
			}
			
			return Data;
		}
		return Data;
	}

	
    public static Dictionary<string, int> LoadStringIntDictionary(string pFilename)
    {
	    string path = GetPathFor( pFilename );
		
	    Dictionary< string, int > Data = new Dictionary< string, int >();

	    if ( File.Exists (path) ) {
			FileStream stream = new FileStream( path, FileMode.Open, FileAccess.Read );
			StreamReader lReader = new StreamReader( stream );
			// The closes run even when a line throws, so the file is never left open.
			try {
				string lInput = lReader.ReadLine();
				string[] iData = null;
				char[] delimiters = new char[]{ ',' };
	
				while ( lInput != null ) {
					// With no split limit, "a,5,x" yields three parts and only "a" and "5" are
					// used. A line like "a,x" makes int.Parse throw, which leaves the method after
					// the finally has closed the file.
					iData = lInput.Split( delimiters );
					if ( iData.Length >= 2 )
					{
						Data.Add ( iData[0], int.Parse( iData[1] ) );
					}
	
					lInput = lReader.ReadLine();
				}
			} finally {
				lReader.Close();
				stream.Close();
			}
			
			return Data;
		}
		return Data;
	}
	
	
	/// <summary>
	/// Creates every folder along the path, one prefix at a time. For "spatialOrientation/users/"
	/// the prefixes are "spatialOrientation", then "spatialOrientation/users", then the whole
	/// string. Each prefix goes through GetPathFor unless pIsRelative is false.
	/// </summary>
	public static void CreateDirectory( string pPath, bool pIsRelative = true )
	{
		int i = 0;
		string path = String.Empty;
		string fullPath = String.Empty;
		do
		{
			// The search starts at i + 1, so a slash at index 0 never produces an empty prefix.
			// When no slash is left, the whole string becomes the last prefix and the loop ends.
			i = pPath.IndexOf( '/', i + 1 );
			if( i == -1 )
				i = pPath.Length;
			
			path = pPath.Substring( 0, i );
			
			if( pIsRelative )
				fullPath = GetPathFor( path );
			else
				fullPath = path;
			
			if( !Directory.Exists( fullPath ) )
				Directory.CreateDirectory( fullPath );
		}while( path != pPath );
	}
	
	/// <summary>
	///	Gets the path for.
	/// </summary>
	/// <returns>
	///	The path for.
	/// </returns>
	/// <param name='pFilename'>
	///	Filename.
	/// </param>
	public static string GetPathFor( string pFilename )
	{
		string sdRoot = String.Empty;
		
		// Android and iOS root files in persistentDataPath; other platforms use the folder one
		// level above dataPath.
		if( Application.platform == RuntimePlatform.Android )
		{
			sdRoot = Application.persistentDataPath;
			
			string path = sdRoot.Substring( 0, sdRoot.LastIndexOf( '/' ) );
		}
		else if ( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			sdRoot = Application.persistentDataPath;
		}
		else
		{
			sdRoot = Application.dataPath;
			// NOTE remove the last part - "Assets" of the Application.dataPath string
			sdRoot = sdRoot.Substring(0, sdRoot.LastIndexOf ('/'));
		}
		
		// Combining with String.Empty returns the root itself, which SaveUser relies on before
		// appending its own "/spatialOrientation/..." part.
		return Path.Combine( sdRoot, pFilename );
	}
	
	
	
	/// <summary>
	/// A missing folder is only logged; other exceptions reach the caller.
	/// </summary>
	public static void DeleteFile( string pPath )
	{
        try
        {
        	File.Delete( pPath );
		}
        catch( FileNotFoundException ex )
        {
        	Debug.Log( ex.StackTrace );
        }
        catch( DirectoryNotFoundException ex )
        {
        	Debug.Log( ex.StackTrace );
        }
	}
	
	
	public static void SaveTextureToFile( string pFilename, Texture2D pTexture )
	{
		string path = GetPathFor( pFilename );
		
		File.WriteAllBytes( path, pTexture.EncodeToPNG() );
	}

	public static Texture2D LoadPNG( string pFilepath )
	{
		Texture2D lTexture = null;

		string path;
		path = GetPathFor( pFilepath );
		if( File.Exists( path ) )
		{
			byte[] lPicture = File.ReadAllBytes( path );
			// The 2x2 size is only a starting size; LoadImage resizes the texture to the decoded
			// image.
			lTexture = new Texture2D( 2, 2 );
			lTexture.LoadImage( lPicture );
		}
		return lTexture;
	}

	public static void SaveToBinFile( string pFilename, object pObj )
	{
		// Appending by default means each call adds another object after those already in the
		// file. LoadFromBinFile reads back only the first object; LoadListFromBinFile reads them
		// all.
		SaveToBinFile( pFilename, pObj, FileMode.Append );
	}
	
	public static void SaveToBinFile( string pFilename, object pObj, FileMode pFileMode )
	{
		FileStream stream = null;
	
	    try
		{
	        Debug.Log( "Writing Stream to Disk." );
	        stream = File.Open ( pFilename, pFileMode );
	
	        BinaryFormatter bformatter = new BinaryFormatter();
	        bformatter.Serialize( stream, pObj );
	
	        stream.Close();
		}
	    catch(Exception e)
		{
	        // Any failure, including failing to open the file, is logged and swallowed, so the
	        // caller gets no sign that nothing was written.
	        Debug.LogWarning ( "Save.SaveFile(): Failed to serialize object to a file " + pFilename + " (Reason: " + e.ToString () + ")" );
	        if (stream != null)
				stream.Close();
		}
	}


	public static T LoadFromBinFile< T >( string pFilename )
	{
		FileStream stream = null;

		try
		{
	        Debug.Log( "Reading Stream from Disk." );
	        stream = File.Open( pFilename, FileMode.Open, FileAccess.Read );
	
	        BinaryFormatter bformatter = new BinaryFormatter();
	        // A stored object of another type fails the cast; that exception is caught below and
	        // default(T) is returned, as for a missing file.
	        T obj = (T)bformatter.Deserialize( stream );
	
	        stream.Close();
			
			return obj;
		}
	    catch(Exception e)
		{
	        Debug.LogWarning ( "SaveLoad.LoadFile(): Failed to deserialize a file " + pFilename + " (Reason: " + e.ToString () + ")" );
	        if (stream != null)
				stream.Close();
		}

        return default( T );
	}
	
	public static void SaveList< T >( string pFilename, List< T > pObjects, FileMode pFileMode )
	{
		FileStream stream = null;
	
	    try
		{
	        Debug.Log( "Writing Stream to Disk." );
	        stream = File.Open ( pFilename, pFileMode );
	
	        BinaryFormatter bformatter = new BinaryFormatter();
	        
	        // Items are written back to back as separate objects, which is the layout
	        // LoadListFromBinFile reads one at a time.
	        foreach( object item in pObjects )
		        bformatter.Serialize( stream, item );
	
	        stream.Close();
		}
	    catch(Exception e)
		{
	        Debug.LogWarning ( "Save.SaveFile(): Failed to serialize object to a file " + pFilename + " (Reason: " + e.ToString () + ")" );
	        if (stream != null)
				stream.Close();
		}
	}

	public static List< T > LoadListFromBinFile< T >( string pFilename )
	{
		List< T > lOutput = new List< T >();
		FileStream stream = null;

		try
		{
	        Debug.Log( "Reading Stream from Disk." );
	        stream = File.Open( pFilename, FileMode.Open, FileAccess.Read );
	
	        BinaryFormatter bformatter = new BinaryFormatter();
	        // Reads objects until the stream position reaches its length. If one read fails, the
	        // list keeps the items read before it and is still returned.
	        while( stream.Position != stream.Length )
				lOutput.Add( (T)bformatter.Deserialize( stream ) );
	
	        stream.Close();
		}
	    catch(Exception e)
		{
	        Debug.LogWarning ( "SaveLoad.LoadFile(): Failed to deserialize a file " + pFilename + " (Reason: " + e.ToString () + ")" );
	        if (stream != null)
				stream.Close();
		}
		
		return lOutput;
	}
}
