// Replacement for the AudioController sound library, not the library: own code with the members the
// scripts call. Placed in the scene, it holds the sound items (an item's id is its clip's name) and plays
// the one asked for on an AudioSource of its own.
using System;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	public AudioClip[] items = new AudioClip[0];

	public static void Play(string id) => Play(id, 1f, 0f, 0f);

	public static void Play(string id, float volume, float delay, float startTime)
	{
		var controller = FindObjectOfType(typeof(AudioController)) as AudioController;
		AudioClip clip = controller ? Array.Find(controller.items, c => c.name == id) : null;
		if (clip == null)
		{
			Debug.Log("AudioController: no sound item \"" + id + "\" in the scene");
			return;
		}
		var source = controller.gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.time = startTime;
		source.PlayDelayed(delay);
	}
}
