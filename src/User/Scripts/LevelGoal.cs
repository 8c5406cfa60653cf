/*
 * Lets the hero finish the level by entering this trigger once every listed objective is met.
 * While all objectives hold, particles emit and a looping sound plays as a signal that the goal is
 * ready. Update runs this feedback only when a particle system is assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelGoal : MonoBehaviour {
    // List of Objective Objects... keep all true to win
    [SerializeField] private List<GameObject> objectives;
    [SerializeField] private ParticleSystem allDoneParticles;
    
    public AudioClip teleporterActiveSound;
    public AudioClip teleporterActivatedSound;
    
	private void Awake() {
        if (allDoneParticles) {
            allDoneParticles.enableEmission = false;
        }
    }

    // Are All Objectives Met?
    private bool allDone() {
        // Entries that are null or lack an Objective are skipped, so an empty list, or one with no
        // usable entries, counts as done.
        foreach (GameObject g in objectives) {
            if (g == null) continue;

            Objective tmpObj = g.GetComponent<Objective>();
            if (tmpObj == null) continue;

            if (!tmpObj.objective) {
                return false;
            }
        }

        return true;
    }

    private void OnTriggerEnter(Collider other) {
        
        // Make sure it's the hero
        if (other.tag != "Hero") {
            return;
        }


        // check to see if the goal is complete prior to making the level complete
        if (!allDone()) {
            return;
        }

        other.GetComponent<Hero>().LevelComplete();

        if (audio != null) {
            audio.clip = teleporterActivatedSound;
            audio.loop = false;
            audio.Play();
        }
    }

	private void Update() {
        if (allDoneParticles) {
            allDoneParticles.enableEmission = allDone();

            // After the one-shot activated clip ends, isPlaying turns false, and the next frame
            // switches back to the looping active clip.
            if (allDone()) {
                if (audio != null && !audio.isPlaying) {
                    audio.clip = teleporterActiveSound;
                    audio.loop = true;
                    audio.Play();
                }
            }
            else if (audio != null && audio.isPlaying && audio.clip == teleporterActiveSound) {
                audio.Stop();
            }
        }
    }
}
