/*
 * Checks the block scripts under the stub host. A push sent as the hero's controller-hit message
 * sets a block moving along one axis and freezes the other. A hard enough collision between two
 * blocks makes one kinematic with a heavy mass, which eases back over later frames. Each test
 * steps once before sending any message, so that Host.Step has already called Awake and Start on
 * every behaviour.
 */
using UnityEngine;
using Xunit;

public class BlockTests : SceneTest {
	[Fact]
	public void PushMovesABlockAlongTheStrongerAxisLockingTheOther() {
		Hero hero = MakeHero(0);
		Host.Fill(hero.gameObject.AddComponent<CharacterControllerPush>(), ("impulseBase", 1f));
		Rigidbody right = Make("Untagged", 1, 0, typeof(Rigidbody), typeof(Block)).GetComponent<Rigidbody>();
		Rigidbody up = Make("Untagged", 0, 1, typeof(Rigidbody), typeof(Block)).GetComponent<Rigidbody>();
		Rigidbody left = Make("Untagged", -1, 0, typeof(Rigidbody), typeof(Block)).GetComponent<Rigidbody>();
		Rigidbody down = Make("Untagged", 0, -1, typeof(Rigidbody), typeof(Block)).GetComponent<Rigidbody>();
		Host.Step();

		// Each move direction has one component of size 1 and one of 0.5, and only the stronger
		// axis is expected to carry the push: right moves on x alone and up on y alone.
		foreach ((Rigidbody block, Vector3 direction) in new[] { (right, new Vector3(1, 0.5f, 0)), (up, new Vector3(0.5f, 1, 0)),
			(left, new Vector3(-1, 0.5f, 0)), (down, new Vector3(0.5f, -1, 0)) }) {
			hero.gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit {
				collider = block.GetComponent<Collider>(), controller = hero.GetComponent<CharacterController>(), moveDirection = direction });
		}
		Assert.Equal(new Vector3(1.2f, 0, 0), right.velocity);
		Assert.Equal(new Vector3(0, 1.2f, 0), up.velocity);

		Host.Step();
		Assert.Equal(RigidbodyConstraints.FreezePositionY, right.constraints);
		Assert.Equal(RigidbodyConstraints.FreezePositionX, up.constraints);
		Assert.Equal(RigidbodyConstraints.FreezePositionY, left.constraints);
		Assert.Equal(RigidbodyConstraints.FreezePositionX, down.constraints);
		// The velocity has dropped from 1.2 to 1.14 before the body moved. In Host.Step only
		// FixedUpdate runs between the messages above and Rigidbody.Step, so the drop happens in
		// that frame's FixedUpdate.
		Assert.Equal(new Vector3(1.14f, 0, 0), right.velocity);
		// Rigidbody.Step moves the block by velocity times the default 0.02 s step, starting from
		// x 1, so x becomes 1 + 1.14 * 0.02 = 1.0228. Its frozen y axis stays at 0.
		Assert.Equal(1 + 1.14f * 0.02f, right.transform.position.x, 4);
	}

	[Fact]
	public void BlockStrikingABlockTurnsKinematicThenRegainsItsMass() {
		GameObject block = Make("Untagged", 0, 0, typeof(Rigidbody), typeof(Block));
		Rigidbody other = Make("Untagged", 1, 0, typeof(Rigidbody), typeof(Block)).GetComponent<Rigidbody>();
		Rigidbody body = block.GetComponent<Rigidbody>();
		Host.Step();
		ContactPoint[] contacts = { new ContactPoint { normal = Vector3.right } };

		block.SendMessage("OnCollisionEnter", new Collision { rigidbody = other, relativeVelocity = new Vector3(0.05f, 0, 0), contacts = contacts });
		Host.Step();
		// A relative velocity of 0.05 is expected to be too weak to change the block. The 1 sent
		// next is strong enough.
		Assert.False(body.isKinematic);

		block.SendMessage("OnCollisionEnter", new Collision { rigidbody = other, relativeVelocity = new Vector3(1, 0, 0), contacts = contacts });
		Host.Step();
		Assert.True(body.isKinematic);
		Assert.Equal(1000, body.mass);
		Steps(14);
		Assert.False(body.isKinematic);
		// After the strike's step and fourteen more, fifteen steps in all, the mass is 500.5,
		// halfway between 1000 and the stub Rigidbody's default of 1. Six further steps bring it
		// back to 1.
		Assert.Equal(500.5, body.mass, 0.01);
		Steps(6);
		Assert.Equal(1, body.mass);
	}
}
