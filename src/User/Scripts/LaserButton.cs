/*
 * When its Interact component reports an interaction, rotates each listed mirror, then recomputes
 * every beam tagged laser and plays its sound. The mirrors are flipped first so that the
 * recomputed beams use the new faces, and null entries in either list are skipped.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class LaserButton : MonoBehaviour {
    // Mirrors List
    [SerializeField] private List<GameObject> mirrors;

    // Interaction
    Interact interact;

    private void Awake() {
        interact = GetComponent<Interact>();
    }

    private void Start() { }

    private void Update() {
        if (interact.Interacted()) {
            // Flip Mirrors
            foreach (GameObject g in mirrors) {
                // Doesn't Exist
                if (!g) continue;

                // Flip
                g.GetComponent<Mirror>().Flip();
            }

            // Update Lasers
            GameObject[] shooters = GameObject.FindGameObjectsWithTag("laser");
            foreach (GameObject g in shooters) {
                // Doesn't Exist
                if (!g) continue;

                // Update Beam
                g.GetComponent<Laser>().UpdateLaser();
            }

            // Play the noise
            audio.Play();
        }
    }
}
