/// <summary>
/// Carries a server reply: a success flag and a message text.
/// </summary>
public class NetMessage
{
    public bool mOK;
    public string mMessage = string.Empty;

    public NetMessage() { }
}
