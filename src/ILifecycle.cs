/// <summary>
/// Lifecycle hooks from Start to Destroy, plus two hooks that invoke methods by name.
/// </summary>
public interface ILifecycle
{
	void Start ();
	void Update ();
	void Pause ();
    void End();
    void Reset();
	void Destroy ();
	void Invoke (string pMethodName, float pTime);
	void InvokeMethod (string pMethodName);
}
