/*
 * Keeps the set of colliders currently inside this trigger, adding them on enter and removing them
 * on exit; RangedAttackBehaviour reads this set as a hit volume.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriggerTracker : MonoBehaviour {
	public HashSet<Collider> colliders { get; private set; }

    void Awake()
    {
        colliders = new HashSet<Collider>();
    }

    void OnTriggerEnter(Collider other)
    {
        colliders.Add(other);
    }

    void OnTriggerExit(Collider other)
    {
        colliders.Remove(other);
    }
}
