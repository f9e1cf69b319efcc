/*
 * Holds a polymorphic array of subtasks that XmlSerializer writes to and reads from XML files or
 * strings, and hands out one random element through the Subtask property. The attribute list on
 * the array decides which element name maps to which subtask class, so both reading and writing
 * depend on it. The loading methods differ only in their source: a file, an in-memory string, or
 * the XmlSerialization helper.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

public class ArrayOfSubtasks
{
	/// <summary>
	/// Each XmlArrayItem pairs an element name with a derived class; XmlSerializer throws when
	/// writing a subtask whose runtime class is not listed here, so a new subtask class needs its
	/// own line.
	/// </summary>
	[XmlArrayItem("OppositeCardsSubtask", typeof(OppositeCardsSubtask))]
	[XmlArrayItem("PairCardsSubtask", typeof(PairCardsSubtask))]
	[XmlArrayItem("SizeOrderPlanetsSubtask", typeof(SizeOrderPlanetsSubtask))]
	[XmlArrayItem("OrderGallerySubtask", typeof(OrderGallerySubtask))]


	[XmlArrayItem("PreposHooverSubtask", typeof(PreposHooverSubtask))]
	[XmlArrayItem("MistakeRowSubtask", typeof(MistakeRowSubtask))]
	[XmlArrayItem("ConstructSubtask", typeof(ConstructSubtask))]
	[XmlArrayItem("MazeNavigationSubtask", typeof(MazeNavigationSubtask))]
	[XmlArrayItem("VoiceNavigationSubtaskHowTo", typeof(VoiceNavigationSubtaskHowTo))]
	[XmlArrayItem("VoiceNavigationSubtask", typeof(VoiceNavigationSubtask))]
	[XmlArrayItem("MapNavigationSubtask", typeof(MapNavigationSubtask))]

	[XmlArrayItem("AmountOrderPlanetsSubtask", typeof(AmountOrderPlanetsSubtask))]
	[XmlArrayItem("SelectRowSubtask", typeof(SelectRowSubtask))]
	[XmlArrayItem("NumberOrderPlanetsSubtask", typeof(NumberOrderPlanetsSubtask))]
	[XmlArrayItem("RotateSubtask", typeof(RotateSubtask))]

	[XmlArrayItem("AmountAndNumbersOrderPlanetsSubtask", typeof(AmountAndNumbersOrderPlanetsSubtask))]
	[XmlArrayItem("MemoryPanoramaSubtask", typeof(MemoryPanoramaSubtask))]

	[XmlArrayItem("EqualConceptPlanetsSubtask", typeof(EqualConceptPlanetsSubtask))]
	[XmlArrayItem("ExtremeConceptPlanetsSubtask", typeof(ExtremeConceptPlanetsSubtask))]
	[XmlArrayItem("NothingConceptPlanetsSubtask", typeof(NothingConceptPlanetsSubtask))]
	[XmlArrayItem("MoreLessConceptPlanetsSubtask", typeof(MoreLessConceptPlanetsSubtask))]

	[XmlArrayItem("DiffShelfSubtask", typeof(DiffShelfSubtask))]
	[XmlArrayItem("SameShelfSubtask", typeof(SameShelfSubtask))]
	[XmlArrayItem("ShadowSubtask", typeof(ShadowSubtask))]
	[XmlArrayItem("MissingTopsSubtask", typeof(MissingTopsSubtask))]
	[XmlArray("Subtasks")]
	[XmlArrayItem("Subtask")]
	public Subtask[] Subtasks;

	/// <summary>
	/// XmlSerializer needs this parameterless constructor to build the object while reading.
	/// </summary>
	public ArrayOfSubtasks() {}

	public ArrayOfSubtasks(List<Subtask> pSubtasks)
	{
		// ToArray copies the list, so later changes to pSubtasks do not reach this object; a null
		// list throws.
		Subtasks = pSubtasks.ToArray();
	}

	[XmlIgnore]
	public Subtask Subtask
	{
		// Indexes the array with Rand.Int over 0 and Length; a null array throws before Rand is
		// called.
		get { return Subtasks[Rand.Int(0, Subtasks.Length)]; }
	}


	public void Serialize(string pPath)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(ArrayOfSubtasks));
		// FileMode.Create replaces any existing file at pPath.
		using (FileStream stream = new FileStream(pPath, FileMode.Create))
		{
			serializer.Serialize(stream, this);
		}
	}

	public static ArrayOfSubtasks Deserialize(string pPath)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(ArrayOfSubtasks));
		// FileMode.Open throws if pPath does not exist.
		using (FileStream stream = new FileStream(pPath, FileMode.Open))
		{
			return serializer.Deserialize(stream) as ArrayOfSubtasks;
		}
	}

	public static ArrayOfSubtasks DeserializeFromText(string pText)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(ArrayOfSubtasks));
		using (StringReader reader = new StringReader(pText))
		{
			return serializer.Deserialize(reader) as ArrayOfSubtasks;
		}
	}

	public static ArrayOfSubtasks DeserializeThroughText(string pPath)
	{
		return XmlSerialization.DeserializeThroughText<ArrayOfSubtasks>(pPath);
	}
}
