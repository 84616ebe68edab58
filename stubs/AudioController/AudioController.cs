// Stand-in for the audio library's controller. There is no sound device: nothing plays, but a
// played sound answers with its clip length and the music now playing is kept.
using UnityEngine;

public class AudioObject
{
	public string audioID { get; internal set; }
	public float clipLength { get; internal set; }
}

public class AudioController : MonoBehaviour
{
	/// <summary>The length every clip is taken to have, in seconds.</summary>
	public const float ClipLength = 0.3f;

	/// <summary>The music now playing, or null.</summary>
	public static string Music { get; private set; }

	public static AudioObject Play(string audioID) { return new AudioObject { audioID = audioID, clipLength = ClipLength }; }

	public static AudioObject PlayMusic(string audioID)
	{
		Music = audioID;
		return Play(audioID);
	}

	public static bool StopMusic(float fadeOut)
	{
		bool playing = Music != null;
		Music = null;
		return playing;
	}

	public static bool Stop(string audioID) { return false; }

	public static bool Stop(string audioID, float fadeOutLength) { return false; }
}
