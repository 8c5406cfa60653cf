/*
 * Moves this object around a looping list of waypoints while isActive is true, turning to face the
 * current waypoint each frame. With a Rigidbody it steers the velocity toward a fixed speed under
 * a capped acceleration; without one it moves the transform directly. Robot switches it on and off
 * through activate and deactivate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PatrolBehavior : MonoBehaviour {
    [SerializeField] private float speed = 2f;
    [SerializeField] private float acceleration = 3f;
    [SerializeField] private float pathTriggerDistance = 2f;
    [SerializeField] private bool m_startActive = true;

    [SerializeField] private List<GameObject> path;

    private int target;
    private int m_startTarget;

    Rigidbody myRigidbody;

    [SerializeField] GameObject hero;

    public bool isActive { get; set; }

    // Use this for initialization
    private void Start() {
        isActive = m_startActive;

        target = m_startTarget;

        myRigidbody = GetComponent<Rigidbody>();

        if (!hero) {
            hero = FindObjectOfType<Hero>() ? FindObjectOfType<Hero>().gameObject : null;
        }
    }

    private void Update() {
        if (isActive) {
            move();
        }
    }

    private void move() {
        // Does nothing when the list is empty or target is past its end.
        if (!(path.Count > target && path.Count != 0))
            return;

        this.transform.LookAt(path[target].transform, new Vector3(0, 0, -1));

        Vector3 movement = path[target].transform.position - this.transform.position;
        float distToWaypoint = movement.magnitude;

        // Coming within pathTriggerDistance advances to the next waypoint, wrapping to 0 after the
        // last one, and skips movement for that frame.
        if (distToWaypoint <= pathTriggerDistance) {
            ++target;

            if (path.Count <= target) {
                target = 0;
            }
            
            return;
        }
        
        if (myRigidbody != null) {
            // The velocity changes by at most acceleration times deltaTime per frame. With speed
            // 2, acceleration 3 and a 0.02 s frame, a body at rest gains 0.06 per frame toward the
            // 2-unit goal.
            Vector3 velocityGoal = speed * movement / distToWaypoint;

            Vector3 neededAcceleration = velocityGoal - myRigidbody.velocity;

            Vector3 movementThisStep = Vector3.ClampMagnitude(neededAcceleration, acceleration * Time.deltaTime);

            myRigidbody.AddForce(movementThisStep, ForceMode.VelocityChange);
        }
        else {
            this.transform.position = Vector3.MoveTowards(this.transform.position, path[target].transform.position, speed * Time.deltaTime);
        }
    }

    public void activate() {
        isActive = true;
    }

    public void deactivate() {
        isActive = false;
    }
}
