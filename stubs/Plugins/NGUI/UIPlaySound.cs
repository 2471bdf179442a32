// Stand-in of NGUI's UIPlaySound: plays its clip when its button is clicked.
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1f;

	void OnClick()
	{
		if (!enabled || audioClip == null) return;
		AudioSource source = GetComponent<AudioSource>();
		if (source == null) source = gameObject.AddComponent<AudioSource>();
		source.PlayOneShot(audioClip, volume);
	}
}
