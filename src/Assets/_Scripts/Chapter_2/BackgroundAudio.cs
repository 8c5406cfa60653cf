/*
 * Plays the tracks in list order and starts again from the first after the last ends; the list
 * must hold at least one clip.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class BackgroundAudio : MonoBehaviour {

	[SerializeField]
	private List<AudioClip> tracks;
	private int currentTrack = 0;

	// Use this for initialization
	void Start () {
		PlayCurrentTrack();
	}
	
	// Update is called once per frame
	void Update () {
		if(!audio.isPlaying)
		{
			// With three tracks the play order is 0, 1, 2, 0, and so on.
			if(currentTrack < (tracks.Count-1))
			{
				currentTrack++;
			}
			else
			{
				currentTrack = 0;
			}

			PlayCurrentTrack();
		}
	}

	void PlayCurrentTrack()
	{
		audio.clip = tracks[currentTrack];
		audio.Play();
	}
}
