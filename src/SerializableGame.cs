using System;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Container class, which allows direct serialization of games.
/// </summary>
public class SerializableGame
{
	public SerializableGame()
	{
		
	}
	
	/// <summary>
	/// A Task subtype missing from this list cannot be read or written as an item here. New task
	/// types have to be added.
	/// </summary>
	[XmlArray("Tasks")]
	[XmlArrayItem("Task")]
	[XmlArrayItem("MissingTopsTask", typeof(MissingTopsTask))]
	[XmlArrayItem("MistakeRowTask", typeof(MistakeRowTask))]
	[XmlArrayItem("ConceptPlanetsTask", typeof(ConceptPlanetsTask))]
	[XmlArrayItem("OrderPlanetsTask", typeof(OrderPlanetsTask))]
	[XmlArrayItem("PairCardsTask", typeof(PairCardsTask))]
	[XmlArrayItem("OppositeCardsTask", typeof(OppositeCardsTask))]
	[XmlArrayItem("SelectRowTask", typeof(SelectRowTask))]
	[XmlArrayItem("SameShelfTask", typeof(SameShelfTask))]
	[XmlArrayItem("DiffShelfTask", typeof(DiffShelfTask))]
	[XmlArrayItem("OrderGalleryTask", typeof(OrderGalleryTask))]
	[XmlArrayItem("RotateTask", typeof(RotateTask))]
	[XmlArrayItem("ConstructTask", typeof(ConstructTask))]
	[XmlArrayItem("MapNavigationTask", typeof(MapNavigationTask))]
	[XmlArrayItem("PreposHooverTask", typeof(PreposHooverTask))]
	[XmlArrayItem("ShadowTask", typeof(ShadowTask))]
	[XmlArrayItem("VoiceNavigationTaskHowTo", typeof(VoiceNavigationTaskHowTo))]
	[XmlArrayItem("VoiceNavigationTask", typeof(VoiceNavigationTask))]
	[XmlArrayItem("MazeNavigationTask", typeof(MazeNavigationTask))]	
	[XmlArrayItem("MemoryPanoramaTask", typeof(MemoryPanoramaTask))]
	public Task[] tasks;
	
	#region Properties
		
	[XmlIgnore]
	public Task[] Tasks {
		get {
			return tasks;
		}
	}
	
	#endregion
		
	#region Methods
	
	/// <summary>
	/// Serializes itself into XML format to appointed file.
	/// </summary>
	/// <param name="pPath">
	/// The path where the file is located. This is the file that to which the process gonna write.
	/// </param>
	public void Serialize(String pPath)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(SerializableGame));
		// FileMode.Create overwrites any existing file.
		using (FileStream fileStream = new FileStream(pPath, FileMode.Create)) {
			serializer.Serialize(fileStream, this);
		}
	}

	/// <summary>
	/// Deserializes a game from XML fromat in appointed file.
	/// </summary>
	/// <returns>
	/// The deserialized game.
	/// </returns>
	/// <param name="pPath">
	/// The path where the file is located. This is the file from which process will read.
	/// </param>
	public static SerializableGame Deserialize(String pPath) 
	{
		XmlSerializer serializer = new XmlSerializer(typeof(SerializableGame));
		// FileMode.Open throws if the file is missing. The result is null when the root is not a
		// SerializableGame.
		using (FileStream fileStream = new FileStream(pPath, FileMode.Open)) {
			return serializer.Deserialize(fileStream) as SerializableGame;
		}
	}
	
	/// <summary>
	/// Deserializes the passed text.
	/// <para>This method is intended to deserialize the files containing settings of the game.</para>
	/// </summary>
	/// <returns>
	/// The <see cref="SerializableGame"/>.
	/// </returns>
	/// <param name="pText">Text.</param>
	public static SerializableGame DeserializeFromText(String pText)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(SerializableGame));
		return serializer.Deserialize(new StringReader(pText)) as SerializableGame;
	}
	
	/// <summary>
	/// It behaves the same as the <c>DeserializeFromText(String pText)</c> method except that it takes path to text file as the argument.
	/// </summary>
	/// <param name="pPath">
	/// The path to the file containing settings of the game.
	/// </param>
	public static SerializableGame DeserializeThroughText(String pPath)
	{
		return XmlSerialization.DeserializeThroughText<SerializableGame>(pPath);
	}
		
	#endregion
}
