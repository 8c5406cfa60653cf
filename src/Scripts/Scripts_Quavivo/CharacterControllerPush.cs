/*
 * When the character controller runs into a Block, pushes it along the axis the move mostly
 * followed. The push is one impulse and one force. Each is a base amount in the move's direction
 * plus a share of the relative velocity on that axis.
 */
using UnityEngine;

public class CharacterControllerPush : MonoBehaviour {
	[SerializeField]
	private float impulsePerRelativeVelocity;

	[SerializeField]
	private float impulseBase;

	[SerializeField]
	private float forcePerRelativeVelocity;

	[SerializeField]
	private ForceMode impulseMode = ForceMode.VelocityChange;

	[SerializeField]
	private float forceBase = 10.0f;

	[SerializeField]
	private ForceMode forceMode = ForceMode.Acceleration;

	void OnControllerColliderHit(ControllerColliderHit hit) {
		if(hit.collider.GetComponent<Block>() == null) {
			return;
		}

		// Controller velocity minus block velocity, so a block already keeping pace adds nothing
		// through the per-velocity terms.
		Vector3 relativeVelocity = hit.controller.velocity - hit.collider.attachedRigidbody.velocity;

		// When both components are equal in size, the vertical branch is taken.
		if(Mathf.Abs(hit.moveDirection.x) > Mathf.Abs(hit.moveDirection.y)) {
			// horizontal push
			float xImpulse = impulseBase * Mathf.Sign(hit.moveDirection.x) + relativeVelocity.x * impulsePerRelativeVelocity;
			hit.rigidbody.AddForce(new Vector3(xImpulse, 0.0f, 0.0f), impulseMode);
			
			// Example: with the default forceBase of 10 and zero forcePerRelativeVelocity, a move
			// to the right gives a force of (10, 0, 0) in Acceleration mode whatever the speed.
			float xForce = forceBase * Mathf.Sign(hit.moveDirection.x) + relativeVelocity.x * forcePerRelativeVelocity;
			hit.rigidbody.AddForce(new Vector3(xForce, 0.0f, 0.0f), forceMode);
		} else {
			// vertical push
			float yImpulse = impulseBase * Mathf.Sign(hit.moveDirection.y) + relativeVelocity.y * impulsePerRelativeVelocity;
			hit.rigidbody.AddForce(new Vector3(0.0f, yImpulse, 0.0f), impulseMode);

			float yForce = forceBase * Mathf.Sign(hit.moveDirection.y) + relativeVelocity.y * forcePerRelativeVelocity;
			hit.rigidbody.AddForce(new Vector3(0.0f, yForce, 0.0f), forceMode);
		}
	}
}
