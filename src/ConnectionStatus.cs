/// <summary>
/// Connection states; IDLE is zero, so it is the default value.
/// </summary>
public enum ConnectionStatus
{
	IDLE,
	SENDING,
	SENT,
	NOT_SENT,
	TIMEOUT,
	BONUS_UNLOCKED
}
