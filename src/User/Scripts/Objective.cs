/*
 * A flag that Laser and Robot set and LevelGoal reads to tell whether this objective is met.
 */
using UnityEngine;

public class Objective : MonoBehaviour {
    public bool objective = false;
}
