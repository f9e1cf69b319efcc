/// <summary>
/// Uses the shared menu unchanged; its Awake only registers this object as the instance.
/// </summary>
public class SimpleMainMenu : MainMenuPattern<SimpleMainMenu>
{
	protected override void Awake ()
	{
		instance = this;
	}
}
