/*
 * Plays the game's sound effects and music from one persistent object: Start adds three
 * AudioSources (effects, music intro, looping music body) and starts the "Intro" track. Effects
 * are picked by SOUNDS id from the sons table, optionally with random pitch, and delayed effects
 * are queued as DelayedSound entries that FixedUpdate counts down and plays. FixedUpdate also
 * applies the music on/off flag to both music sources every fixed step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioController : MonoBehaviour
{
	public GameSoundItem[] sons;
	static AudioController instance;
	AudioSource source;
	public bool soundCD = true;
	public bool fx = true;
	public bool music = true;
	ArrayList sounds;
	public GameMusic[] musics;

	AudioSource sourceA;
	AudioSource sourceB;

	int lastMusic = -1;
	int musicAVolumePivot;
	int musicBVolumePivot;
	int musicVolume;

	public bool changePitch;
	bool dead;

	/// <summary>
	/// Falls back to a scene search while no instance is stored yet.
	/// </summary>
	public static AudioController Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<AudioController> ();
			}

			return instance;
		}
	}

	void Start ()
	{
		sounds = new ArrayList ();
		source = gameObject.AddComponent<AudioSource> ();
		source.playOnAwake = false;
		source.volume = 0.4f;
		source.loop = false;

		sourceA = gameObject.AddComponent<AudioSource> ();
		sourceA.volume = 1;
		sourceA.loop = false;
		sourceA.playOnAwake = false;

		sourceB = gameObject.AddComponent<AudioSource> ();
		sourceB.volume = 1;
		sourceB.loop = true;
		sourceB.playOnAwake = false;

		PlayMusic ("Intro");
		DontDestroyOnLoad (gameObject);
	}

	public void PlaySound (SOUNDS _id)
	{
		// HELLO always plays at normal pitch; other ids get a random pitch between 0.95 and 1.15
		// when changePitch is on.
		if (_id == SOUNDS.HELLO || !changePitch) {
			source.pitch = 1;
		} else {
			source.pitch = Random.Range (0.95f, 1.15f);
		}

		if (fx && soundCD == true) {
			source.PlayOneShot (GetRandomSound (_id));
			SoundPlayedRecently ();
		}
	}

	public void PlaySound (int _id)
	{
		if (changePitch) {
			source.pitch = Random.Range (1f, 1.1f);
		}

		if (fx && soundCD == true) {
			source.PlayOneShot (sons [_id].soundClip);
			SoundPlayedRecently ();
		}
	}

	public void PlaySound (SOUNDS _id, float _time)
	{
		if (_id == SOUNDS.HELLO || changePitch) {
			source.pitch = 1;
		} else {
			source.pitch = Random.Range (1f, 1.1f);
		}

		if (fx && soundCD == true) {
			sounds.Add (new DelayedSound (_id, _time));
			SoundPlayedRecently ();
		}
	}

	public void SoundPlayedRecently ()
	{
		soundCD = false;
		SoundCD ();
	}

	void SoundCD ()
	{
		soundCD = true;
	}

	public void FixedUpdate ()
	{
		
		//Music Control
		if (music == true) {
			musicVolume = 1;
		} else {
			musicVolume = 0;
		}
		sourceA.volume = sourceB.volume = musicVolume;

		//Sound Control
		if (sounds != null && sounds.Count > 0) {
			// Each queued sound loses one fixed step of its delay per call and is played and
			// removed once the delay reaches zero or below.
			for (int j = 0; j < sounds.Count; j++) {
				DelayedSound ds = sounds [j] as DelayedSound;
				ds.time -= Time.fixedDeltaTime;
				if (ds.time <= 0) {
					PlaySound (ds.id);
					sounds.RemoveAt (j);
				}
			}
		}
	}

	public void PlayMusic (string _name)
	{
		for (int j = 0; j < musics.Length; j++) {
			if (musics [j].musicName == _name) {
				PlayMusic (j);
				return;
			}
		}
	}

	public void PlayMusic (int _id)
	{
		lastMusic = _id;

		// Both parts are scheduled on the DSP clock so the body starts exactly when the intro
		// ends: with a 3.2 s intro, the intro starts at now + 0.5 s and the body at now + 3.7 s.
		// introFile must be set, as its length is read.
		double nextStartTime = AudioSettings.dspTime + 0.5;

		sourceA.clip = musics [_id].introFile;
		sourceA.PlayScheduled (nextStartTime);

		sourceB.clip = musics [_id].musicFile;
		sourceB.PlayScheduled (nextStartTime + sourceA.clip.length);

		sourceB.loop = true;
	}

	public void StopMusic ()
	{
		sourceA.Stop ();
		sourceB.Stop ();
	}

	public void PlayNextInGameMusic ()
	{
		int nextMusic = lastMusic + 1;
		// Wraps to index 1, not 0, so entry 0 is left out of the rotation: with four tracks and
		// track 3 last, track 1 plays next.
		if (nextMusic == musics.Length) {
			nextMusic = 1;
		}
		PlayMusic (nextMusic);
	}

	/// <summary>
	/// Picks uniformly among all entries sharing the id; at least one entry must match, or indexing
	/// the empty list throws.
	/// </summary>
	public AudioClip GetRandomSound (SOUNDS _id)
	{
		List<AudioClip> clips = new List<AudioClip> ();
		for (int j = 0; j < sons.Length; j++) {
			if (sons [j].soundID == _id) {
				clips.Add (sons [j].soundClip);
			}
		}
		return clips [Random.Range (0, clips.Count)];
	}

	public void Morreu ()
	{
		dead = true;
	}

	public void ResetarMorte ()
	{
		dead = false;
		sourceA.pitch = 1;
		sourceB.pitch = 1;
	}
}

public class DelayedSound
{
	public SOUNDS id;
	public float time;

	public DelayedSound (SOUNDS id, float time)
	{
		this.id = id;
		this.time = time;
	}
}

[System.Serializable]
public class GameSoundItem
{
	public SOUNDS soundID;
	public AudioClip soundClip;
}

[System.Serializable]
public class GameMusic
{
	public string musicName;
	public AudioClip introFile;
	public AudioClip musicFile;
}
