/*
 * Saves objects to XML files and loads them back with XmlSerializer, logging failures through
 * Unity's Debug log instead of throwing. Serialize writes UTF-8 XML to a file. Deserialize reads
 * straight from a file stream, while DeserializeThroughText reads the whole file into a string and
 * passes it to DeserializeFromText. Dictionaries are flattened into a list of Entry key/value
 * pairs before writing and rebuilt from that list when loading. Failed loads return default(T), or
 * an empty or partly filled dictionary for the dictionary readers.
 */
using UnityEngine;
using System; 
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;


public class XmlSerialization {		
	/// <summary>
	/// Uses FileMode.Create, so an existing file at pPath is overwritten.
	/// </summary>
	public static void Serialize<T>(string pPath, T obj ) {
		Serialize(pPath, obj, FileMode.Create);
	}
	public static void Serialize<T>(string pPath, T obj, FileMode pFileMode ) {
		FileStream fs;

		XmlSerializer xs = new XmlSerializer(typeof(T));			
															 
		// If the file cannot be opened, the error is logged and the method returns without writing
		// anything.
		try{
			fs = new FileStream(pPath, pFileMode);
		}catch(Exception e){	 
			Debug.LogWarning(e.Message);
			return;
		}
		try{	
			StreamWriter w = new StreamWriter(fs, Encoding.UTF8);
			try{
				xs.Serialize(w, obj);

				fs.Close();

			}catch(Exception e){
				Debug.LogWarning("Serialize(): Failed to serialize to a file "+pPath+" (Reason: "+e.ToString()+")");
				fs.Close();
			}
			return;
		}catch(Exception ex){
			Debug.LogWarning(ex.Message);
			return;
		}
		
	}
	
	/// <summary>
	/// Returns default(T), which is null for reference types, when the file cannot be opened or its
	/// XML does not match T.
	/// </summary>
	public static T Deserialize<T>(string pPath) {
		FileStream fs;
		
		XmlSerializer xs = new XmlSerializer(typeof(T)); 
			
		try{
			fs = new FileStream(pPath, FileMode.Open);
		}
		catch(Exception e)
		{	 
			Debug.LogWarning(e.Message);
			return default(T);
		}
		try{
			T t = (T)xs.Deserialize(XmlReader.Create(fs));
			fs.Close();
			return t;
		}catch(Exception e){
			Debug.LogWarning("Deserialize(): Failed to deserialize a file "+pPath+" (Reason: "+e.ToString()+")");
			fs.Close();
		}	   
	 
		return default(T);
		
	}

	public static T DeserializeThroughText<T>(string pPath)
	{ 
		string _xmltext = string.Empty;
		FileInfo fi = new FileInfo(pPath);
		
		// A missing file yields default(T) without any log message.
		if (fi.Exists)
		{
			FileStream fs = null;
			StreamReader sr = null;
			
			try
			{
				fs = new FileStream(pPath,FileMode.Open,FileAccess.Read);
				sr = new StreamReader(fs);
				
				_xmltext = sr.ReadToEnd();
				
				sr.Close();
				fs.Close();
				
				return DeserializeFromText<T>(_xmltext);
			}
			catch(IOException ex)
			{
				// Only IOException is caught here, so other exception types from opening or
				// reading reach the caller; XML parse errors are handled inside
				// DeserializeFromText.
				Debug.Log(ex.Message);
				
				if(sr!=null)
					sr.Close();
				
				if(fs != null)
					fs.Close();
				
				return default(T);
			}
		}
		
		return default(T);
	}
	
	public static T DeserializeFromText<T>(string pText) 
	{
		try
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));			
			T result = (T) serializer.Deserialize(XmlReader.Create(new StringReader(pText)));
			
			return result;
		}
		catch(Exception e)
		{
			Debug.LogWarning("DeserializeFromText(): Failed to deserialize from a text (Reason: "+e.ToString()+")");
		}
		
		return default(T);
	}
	
	public static void SerializeDictionary(string pPath, IDictionary dictionary)
	{
		// XmlSerializer cannot write an IDictionary, so each pair is copied into an Entry and the
		// list is written instead; both dictionary readers expect this list format.
		List<Entry> list = new List<Entry>(dictionary.Count);
		
		foreach( var key in dictionary.Keys )
			list.Add(new Entry(key, dictionary[key]));

		FileStream fs; 
				
		XmlSerializer xs = new XmlSerializer(typeof(List<Entry>));
			
		try{
			fs = new FileStream(pPath, FileMode.Create);
		}
		catch(Exception e)
		{	 
			Debug.LogWarning(e.Message);
			return;
		}
		try{
			
			StreamWriter w = new StreamWriter(fs, Encoding.UTF8);
			try{
				xs.Serialize(w, list);
				
				fs.Close();
				
			}catch(Exception e){
				Debug.LogWarning("SerializeDictionary(): Failed to serialize to a file "+pPath+" (Reason: "+e.ToString()+")");
				fs.Close();
			}

			return;
		}catch(Exception ex){
			Debug.LogWarning(ex.Message);
			return;
		}
	}
	
	
	public static Dictionary<T,S> DeserializeDictionary<T,S>(string pPath)
	{
		FileStream fs;
		
		XmlSerializer xs = new XmlSerializer(typeof(List<Entry>));  	
		Dictionary<T,S> newDictionary = new Dictionary<T, S>();

		try{
			fs = new FileStream(pPath, FileMode.Open);
		}
		catch(Exception e)
		{	 
			Debug.LogWarning(e.Message);
			return newDictionary;
		}
		try{
			List<Entry> list = (List<Entry>)xs.Deserialize(XmlReader.Create(fs));
			fs.Close();
			
			// Keys are assigned through the indexer, so a duplicated key keeps its last value. A
			// failed cast jumps to the catch, and the dictionary filled so far is returned.
			foreach( var kvp in list )
				newDictionary[(T)kvp.Key] = (S)kvp.Value;
			
		}catch(Exception e){
			Debug.LogWarning("DeserializeDictionary(): Failed to deserialize a file "+pPath+" (Reason: "+e.ToString()+")");
			fs.Close();
		}	   
		
		return newDictionary;
		
	}
	
	public static Dictionary<T,S> DeserializeDictionaryThroughText<T,S>(string pPath) {
                Dictionary<T,S> newDictionary = new Dictionary<T, S>();
                var obj = DeserializeThroughText<List<Entry>>(pPath);
                if (obj != null) {
                        // These casts are outside any try, so a stored key or value that cannot be
                        // cast to T or S throws to the caller.
                        foreach( var kvp in obj )
                                newDictionary[(T)kvp.Key] = (S)kvp.Value;
                }

                return newDictionary;
        }

	/// <summary>
	/// Holds one pair as object fields, so any key and value types can share one list layout.
	/// </summary>
	public class Entry
	{
		public object Key;
		public object Value;
		
		/// <summary>
		/// XmlSerializer needs this parameterless constructor to create entries while reading.
		/// </summary>
		public Entry() {}
		public Entry( object key, object value )
		{
			Key = key;
			Value = value;
		}
	}
		
}
