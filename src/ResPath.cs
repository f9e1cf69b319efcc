/// <summary>
/// Resource folder path prefixes as string constants: one base folder per game, with subfolders
/// built by concatenating onto it. Each path ends in a slash, so a file name can be appended
/// directly. The class is abstract and holds only constants, so it can't be instantiated.
/// </summary>
public abstract class ResPath {
	public const string gameSetting = "gameSetting/";

	public const string common = "common/";
	public const string buildings = common + "buildings/";

	public const string navigationGame = "navigationGame/";

	public const string rowGame = "row/";
	public const string rowGame_selectRowTask = rowGame + "selectRow/";
	/// <summary>
	/// Resolves to "row/layout/", not to a folder under selectRow.
	/// </summary>
	public const string rowGame_selectRowTask_layout = rowGame + "layout/";

	public const string panoramaGame = "panorama/";
	public const string panoramaGame_missingTopsTask_layout = panoramaGame + "layout/";

	public const string galleryGame = "gallery/";
	public const string galleryGame_orderTask_layout = galleryGame + "order/layout/";

	public const string cardsGame = "cards/";
	public const string cardsGame_context = cardsGame + "context/";

	public const string planetsGame = "planets/";
	public const string planetsGame_orderTask_layout = planetsGame + "order/layout/";
    public const string planetsGame_conceptTask_layout = planetsGame + "concept/layout/";

	public const string shelfGame = "shelf/";
	public const string shelfGame_layout = shelfGame + "layout/";
    
}
