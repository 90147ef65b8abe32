// Stand-in for Unity.
namespace UnityEngine;

/// <summary>
/// Plays nothing aloud; it keeps what it was last told to play.
/// </summary>
public class AudioSource : Behaviour
{
    public bool isPlaying;
    public AudioClip lastOneShot;

    public void Play() => isPlaying = true;

    public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
}
