/// <summary>
/// Settable field position and compass heading of a navigating avatar.
/// </summary>
public interface INavigationAvatar
{
	FieldPosition Position { get; set; }
	AbsDirection Direction { get; set; }
}
