/*
 * Makes a pushable block move along one axis at a time and slows it with its own friction. After a
 * hard hit against another block, it briefly turns the block kinematic and heavy.
 */
using UnityEngine;

public class Block : MonoBehaviour {
	[SerializeField]
	private float friction = 3.0f;
	
	[SerializeField]
	private float lockSpeed = 0.2f;
	
	[SerializeField]
	private float unlockSpeed = 0.1f;

	[SerializeField]
	private float blockOnBlockActionThreshold = 0.1f;
	[SerializeField]
	private float blockOnBlockActionKinematicDuration = 0.2f;
	
	private float staticTimeLeft = 0.0f;
	
	
	void OnCollision(Collision collision) {
		if(collision.rigidbody != null && collision.rigidbody.GetComponent<Block>() != null) {
			// Triggers when either the closing speed or this block's own speed along the contact
			// normal exceeds the threshold. The block is then held still for the kinematic
			// duration.
			if(Mathf.Abs(Vector3.Dot(collision.relativeVelocity, collision.contacts[0].normal)) > blockOnBlockActionThreshold || Mathf.Abs(Vector3.Dot(rigidbody.velocity, collision.contacts[0].normal)) > blockOnBlockActionThreshold) {
				rigidbody.isKinematic = true;
				staticTimeLeft = blockOnBlockActionKinematicDuration;
			}
		}
	}
	
	void OnCollisionStay(Collision collision) {
		OnCollision(collision);
	}
	
	void OnCollisionEnter(Collision collision) {
		OnCollision(collision);
	}

	// Use this for initialization
	void Start () {
		// Starting far below zero means the block is non-kinematic with mass 1 from the first
		// step.
		staticTimeLeft = -1000.0f;
	}
	
	void FixedUpdate () {
		RigidbodyConstraints constraints = rigidbody.constraints;
		
		// Freezing Y is how x motion is locked, and freezing X is how y motion is locked.
		bool lockX = (constraints & RigidbodyConstraints.FreezePositionY) == RigidbodyConstraints.FreezePositionY;
		bool lockY = (constraints & RigidbodyConstraints.FreezePositionX) == RigidbodyConstraints.FreezePositionX;
		
		// An existing lock is released once speed on its axis drops below unlockSpeed. Otherwise a
		// new lock is taken for the first axis, x checked first, above lockSpeed. Example: x speed
		// 0.3 exceeds 0.2 and locks y; later x speed 0.05 is under 0.1 and releases it.
		if(lockX && Mathf.Abs(rigidbody.velocity.x) < unlockSpeed) {
			lockX = false;
			constraints = constraints & ~RigidbodyConstraints.FreezePositionY;
		} else if(lockY && Mathf.Abs(rigidbody.velocity.y) < unlockSpeed) {
			lockY = false;
			constraints = constraints & ~RigidbodyConstraints.FreezePositionX;
		} else {
			if(Mathf.Abs(rigidbody.velocity.x) > lockSpeed) {
				lockX = true;
				constraints = constraints | RigidbodyConstraints.FreezePositionY;
			} else if(Mathf.Abs(rigidbody.velocity.y) > lockSpeed) {
				lockY = true;
				constraints = constraints | RigidbodyConstraints.FreezePositionX;
			}
		}
		
		rigidbody.constraints = constraints;

		// Removes at most friction times the step from the speed: 3 × 0.02 = 0.06, so any slower
		// block stops in one step.
		rigidbody.AddForce(-Vector3.ClampMagnitude(rigidbody.velocity, friction * Time.fixedDeltaTime), ForceMode.VelocityChange);

		staticTimeLeft -= Time.fixedDeltaTime;

		if(staticTimeLeft < 0.0f) {
			rigidbody.isKinematic = false;
		} else {
			rigidbody.isKinematic = true;
		}

		// Mass is 1000 at staticTimeLeft 0 and falls to 1 at -0.2 or below; at -0.1 it is about
		// 500.
		rigidbody.mass = Mathf.Lerp(1000.0f, 1.0f, Mathf.InverseLerp(0.0f, -0.2f, staticTimeLeft));
	}
}
