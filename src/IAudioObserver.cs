/// <summary>
/// Callbacks an observer receives when an AudioBox starts or finishes playing.
/// </summary>
public interface IAudioObserver
{
    void NotifyOnAudioPlay (AudioBox pAudioBox);
    void NotifyOnAudioFinish (AudioBox pAudioBox);
}
