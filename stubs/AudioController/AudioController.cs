// Stand-in for the audio library's controller. There is no sound device: nothing plays, but a
// played sound answers with its clip length.
using UnityEngine;

public class AudioObject
{
	public float clipLength { get; internal set; }
}

public class AudioController : MonoBehaviour
{
	/// <summary>The length every clip is taken to have, in seconds.</summary>
	public const float ClipLength = 0.3f;

	public static AudioObject Play(string audioID) { return new AudioObject { clipLength = ClipLength }; }

	public static AudioObject PlayMusic(string audioID) { return Play(audioID); }

	public static void StopMusic(float fadeOut) { }

	public static void Stop(string audioID) { }

	public static void Stop(string audioID, float fadeOutLength) { }
}
