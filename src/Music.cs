/*
 * Plays the assigned clip on a loop at full volume and keeps this object alive across scene loads.
 */
using UnityEngine;

public class Music : MonoBehaviour 
{
	public static Music instance;
	private bool played;

	public AudioClip music;

	[HideInInspector]
	public AudioSource audio;

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad (gameObject);

		audio = GetComponent<AudioSource> ();
		audio.Play ();

		// Swapping the clip and calling Play again restarts playback with music.
		audio.clip = music;
		audio.Play ();
		audio.loop = true;
		audio.volume = 1;
	}
}
