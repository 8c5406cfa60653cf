/*
 * Checks the laser puzzle. The beam's path is built from box colliders on layer 2, which the stub
 * Physics.Raycast skips. The laser's Objective is met only while the beam ends on the goal. A
 * button flips its mirrors, and a door stays open while its goals are unmet.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LaserTests : SceneTest {
	readonly GameObject laser, mirror, wall;

	// a laser at (0, 10) shooting along +x onto a mirror at (10, 10), with the goal above the mirror and a wall below
	public LaserTests() {
		laser = Make("laser", 0, 10, typeof(Laser), typeof(Objective));
		laser.transform.eulerAngles = new Vector3(0, 90, 0);
		mirror = Make("Untagged", 10, 10, typeof(Mirror));
		Make("laserGoal", 10, 15);
		wall = Make("Untagged", 10, 5);
	}

	static BoxCollider[] Legs() {
		return Object.FindObjectsOfType<BoxCollider>().Where(c => c.gameObject.layer == 2).ToArray();
	}

	[Fact]
	public void BeamBouncesOffTheMirrorOntoTheGoal() {
		Host.Step();

		Assert.True(laser.GetComponent<Objective>().objective);
		BoxCollider[] legs = Legs();
		Assert.Equal(2, legs.Length);
		// The first leg runs from the laser at x 0 to the mirror at x 10, giving centre x 5 and
		// length 10.
		Assert.Equal(new Vector3(5, 10, 0), legs[0].center);
		Assert.Equal(new Vector3(10, 0.2f, 1), legs[0].size);
		// The second leg rises from the mirror at y 10 to the goal's box face at 14.5, half a unit
		// below its centre at 15. That gives length 4.5 and centre 12.25.
		Assert.Equal(new Vector3(10, 12.25f, 0), legs[1].center);
		Assert.Equal(new Vector3(0.2f, 4.5f, 1), legs[1].size);
	}

	[Fact]
	public void ButtonFlipsItsMirrorsAndTheBeamEndingOffTheGoalUnmeetsIt() {
		Hero hero = MakeHero(0, -20);
		GameObject button = Make("Untagged", 1, -20, typeof(Interact), typeof(LaserButton));
		Host.Fill(button.GetComponent<LaserButton>(), ("mirrors", new List<GameObject> { mirror, null }));
		button.GetComponent<AudioSource>().clip = new AudioClip("click", 1);
		Host.Step();
		Host.Trigger("OnTriggerEnter", hero.gameObject, button);

		Press("Space");

		Assert.False(mirror.GetComponent<Mirror>().Face);
		Assert.Equal(90, mirror.transform.eulerAngles.z, 3);
		Assert.False(laser.GetComponent<Objective>().objective);
		// The flipped mirror sends the beam down to the wall's face at y 5.5. That gives length
		// 4.5 and centre 7.75.
		Assert.Equal(new Vector3(10, 7.75f, 0), Legs()[1].center);
		Assert.True(button.GetComponent<AudioSource>().isPlaying);

		Press("Space");
		Assert.True(laser.GetComponent<Objective>().objective);
		wall.SetActive(false);
		// An inactive object's colliders drop out of FindObjectsOfType, so the beam pointed down
		// now ends on nothing and the goal is unmet again.
		Press("Space");
		Assert.False(laser.GetComponent<Objective>().objective);
	}

	[Fact]
	public void DoorOpensWhileItsGoalsAreUnmetSkippingNullOnes() {
		Objective goal = Make("Untagged", 0, -30, typeof(Objective)).GetComponent<Objective>();
		Door door = Make("Untagged", 5, -30, typeof(Door)).GetComponent<Door>();
		door.laserGoals = new[] { goal, null };

		Steps(10);
		Assert.True(door.isOpen);
		Assert.Equal(-2, door.transform.position.z, 3);
		Steps(10);
		Assert.Equal(-3, door.transform.position.z, 3);

		goal.objective = true;
		Steps(10);
		Assert.False(door.isOpen);
		Assert.Equal(-1, door.transform.position.z, 3);
	}
}
