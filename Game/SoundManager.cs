using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's sounds from Resources/Sound through two AudioSources on Main's object: one
/// for background music, one for sound effects. The two on/off switches are kept in PlayerPrefs.
/// </summary>
public class SoundManager
{
	const string KEY_MUSIC = "SOUND_MUSIC_OPEN";
	const string KEY_SOUND = "SOUND_EFFECT_OPEN";

	private AudioSource music;
	private AudioSource effect;
	private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	public SoundManager(GameObject _go)
	{
		music = _go.AddComponent<AudioSource>();
		music.mute = !GetIsOpen(true);
		effect = _go.AddComponent<AudioSource>();
		effect.mute = !GetIsOpen(false);
	}

	/// <summary>
	/// true asks about the music, false about the sound effects.
	/// </summary>
	public bool GetIsOpen(bool _isMusic)
	{
		return PlayerPrefs.GetInt(_isMusic ? KEY_MUSIC : KEY_SOUND, 1) == 1;
	}

	public void SetSoundEnable(bool _enable, bool _isMusic)
	{
		PlayerPrefs.SetInt(_isMusic ? KEY_MUSIC : KEY_SOUND, _enable ? 1 : 0);
		PlayerPrefs.Save();
		(_isMusic ? music : effect).mute = !_enable;
	}

	public void PlayBtnAudio()
	{
		PlayAudio("ButtonDown");
	}

	/// <summary>
	/// Plays a named sound once on the music source (the stage music after a result jingle, and
	/// some clicks), so the music switch and StopBgMusic govern it.
	/// </summary>
	public void Play(string _name)
	{
		AudioClip clip = GetClip(_name);
		if (clip != null)
		{
			music.PlayOneShot(clip);
		}
	}

	public void PlayAudio(string _name)
	{
		PlayAudioAndGetLength(_name);
	}

	/// <summary>
	/// Returns the clip's length in seconds, 0 when there is no such clip.
	/// </summary>
	public float PlayAudioAndGetLength(string _name)
	{
		AudioClip clip = GetClip(_name);
		if (clip == null)
		{
			return 0f;
		}
		effect.PlayOneShot(clip);
		return clip.length;
	}

	/// <summary>
	/// Each further match in one chain plays the next, higher destroy sound, up to the fifth.
	/// </summary>
	public void PlayGemDestory(int _serialCount)
	{
		PlayAudio("GemDestory" + Mathf.Clamp(_serialCount, 0, 4));
	}

	public void StopBgMusic()
	{
		music.Stop();
	}

	private AudioClip GetClip(string _name)
	{
		if (!clips.ContainsKey(_name))
		{
			clips[_name] = Resources.Load<AudioClip>("Sound/" + _name);
		}
		return clips[_name];
	}
}
