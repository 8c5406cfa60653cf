/*
 * Moves the robot toward the hero once activate has been called. It pauses while the ranged attack
 * runs and stops when the robot is no longer alive. withinDistance and activate let other code
 * decide when the chase starts.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ChaseHeroBehaviour : MonoBehaviour {

	[SerializeField]
	private GameObject hero = null;
	
	float speed = 3.0f;
	float acceleration = 6.0f;
	float startDistance = 15.0f;
	float stopDistance = 3.0f;

	Rigidbody myRigidbody { get; set; }
	Robot myRobot { get; set; }
	RangedAttackBehaviour myRangedAttackBehaviour { get; set; }

	private bool isMoving { get; set; }

	private bool isActiveCheck { get; set; }

	// Use this for initialization
	void Start() {
		myRobot = GetComponent<Robot>();
		myRangedAttackBehaviour = GetComponent<RangedAttackBehaviour>();
		myRigidbody = rigidbody;

		if(hero == null) {
			// When none is assigned, falls back to the first Hero found in the scene, or null if
			// there is none.
			hero = FindObjectOfType<Hero>() ? FindObjectOfType<Hero>().gameObject : null;
		}

		isMoving = false;
	}
	
	// Update is called once per frame
	void Update() {
		// The checks run in this order: active, both references present, robot alive, not
		// attacking.
		if(!isActiveCheck) {
			return;
		}

		if(myRobot == null || hero == null) {
			return;
		}

		if(!myRobot.isAlive()) {
			return;
		}

		if(myRangedAttackBehaviour != null && myRangedAttackBehaviour.isAttacking) {
			isMoving = false;
			return;
		}

		Quaternion lookRotation = Quaternion.LookRotation(hero.transform.position - transform.position, new Vector3(0.0f, 0.0f, -1.0f));

		// Turns at most 200 degrees per second toward the hero.
		transform.rotation = Quaternion.RotateTowards(transform.rotation, lookRotation, Time.deltaTime*200.0f);

		Vector3 distanceVector = hero.transform.position - myRobot.transform.position;

		float distance = distanceVector.magnitude;

		if(myRigidbody != null && distance > 0.5f) {
			// Requests the velocity change needed to reach full speed toward the hero, capped at
			// acceleration times the frame time. For example, 3 and 6 at 0.02 s give at most 0.12
			// per frame, so the robot reaches full speed from rest in 0.5 s.
			Vector3 attemptedVelocity = speed * distanceVector / distance;

			Vector3 requestedDeltaVelocity = attemptedVelocity - myRigidbody.velocity;

			Vector3 actualDeltaVelocity = Vector3.ClampMagnitude(requestedDeltaVelocity, acceleration * Time.deltaTime);

			myRigidbody.AddForce(actualDeltaVelocity, ForceMode.VelocityChange);
		} else {
			// Without a rigidbody, or within 0.5 units of the hero, moves the transform directly
			// at speed instead.
			transform.position = Vector3.MoveTowards(transform.position, hero.transform.position, speed * Time.deltaTime);
		}

		if(isMoving && distance <= stopDistance) {
			isMoving = false;
		}
	}

	public bool withinDistance() {
		if(hero == null || myRobot == null) {
			return false;
		}

		// True when the hero is closer than 15 units.
		return (hero.transform.position - myRobot.transform.position).magnitude < startDistance;
	}

	public bool isActive() {
		return isActiveCheck;
	}

	public void activate() {
		isActiveCheck = true;

		if(audio != null) {
			audio.Play();
		}
	}

	public void deactivate() {
		isActiveCheck = false;
	}
}
