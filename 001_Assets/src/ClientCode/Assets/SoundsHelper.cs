using UnityEngine;

/*
 * One sound of a unit, building, battle card or of the game in general: its clips (one is picked at random unless the
 * caller asks for one), the shortest time between two plays of it, its volume and whether it loops. It plays through
 * its own audio source, made under the SoundManager the first time it is played.
 */
public class SoundsHelper {
	public string[] clipPaths;
	public SoundManager.SoundType soundType;
	public float interval;
	public float volume;
	public bool loop;

	public AudioClip[] audioClips;
	public AudioSource audioSource;

	private float lastPlayTime = float.MinValue;

	public SoundsHelper(string[] newClipPaths, SoundManager.SoundType newSoundType, float newInterval, float newVolume, bool newLoop) {
		clipPaths = newClipPaths;
		soundType = newSoundType;
		interval = newInterval;
		volume = newVolume;
		loop = newLoop;
	}

	public void LoadClips() {
		audioClips = new AudioClip[clipPaths.Length];
		for (int i = 0; i < clipPaths.Length; i++) {
			audioClips[i] = Resources.Load<AudioClip>(clipPaths[i]);
		}
	}

	// Plays the clip at index (a random one when the index is -1 or out of range), unless this sound played less than
	// its interval ago. Returns whether it played.
	public bool Play(Transform parent, int index, float volumeFactor) {
		if (audioClips == null || audioClips.Length == 0) {
			return false;
		}
		if (Time.time - lastPlayTime < interval) {
			return false;
		}
		if (index < 0 || index >= audioClips.Length) {
			index = Random.Range(0, audioClips.Length);
		}
		if (audioClips[index] == null) {
			return false;
		}

		if (audioSource == null) {
			GameObject audioSourceObject = new GameObject(soundType.ToString() + "AudioSource");
			audioSourceObject.transform.parent = parent;
			audioSource = audioSourceObject.AddComponent<AudioSource>();
			audioSource.playOnAwake = false;
		}
		audioSource.Stop();
		audioSource.clip = audioClips[index];
		audioSource.loop = loop;
		audioSource.volume = volume * volumeFactor;
		audioSource.Play();

		lastPlayTime = Time.time;
		return true;
	}
}
