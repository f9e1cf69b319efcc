/// <summary>
/// Callbacks for the begin, move and end phases of a touch.
/// </summary>
public interface ITouchable
{
	void OnTouchBegan ();
	void OnTouchMoved ();
	void OnTouchEnded ();
}
