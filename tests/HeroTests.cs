/*
 * Checks the hero under the stub host. It covers walking from the input axes with turning and
 * animation, a room trigger that moves the main camera, picking up and removing keys, and lives
 * lost to robot hammers.
 */
using UnityEngine;
using Xunit;

public class HeroTests : SceneTest {
	[Fact]
	public void WalksUnderTheAxesTurningTowardTheMotion() {
		Hero hero = MakeHero(0);
		Host.SetAxis("Horizontal", 1);
		for (int i = 0; i < 10; i++) {
			// Ten steps of 0.1 s are 1 s of Time with Horizontal at 1. The expected 10 on x is
			// therefore 10 units per second at full axis.
			Host.Step(0.1f);
		}

		Assert.Equal(new Vector3(10, 0, -0.5f), hero.transform.position);
		Assert.Equal(Vector3.right, hero.transform.forward);
		Assert.Equal("anim_walk", hero.animation.playing);

		Host.SetAxis("Horizontal", 0);
		Host.Step();
		Assert.Equal("anim_idle", hero.animation.playing);
	}

	[Fact]
	public void EnteringARoomMakesItCurrentAndEasesTheCameraBehindIt() {
		Hero hero = MakeHero(0);
		GameObject room = Make("room", 30, 5);
		room.GetComponent<BoxCollider>().size = new Vector3(10, 1, 1);
		// The room now has two colliders. room.collider goes through GetComponent, which returns
		// the first Collider in add order. The collider expected to be disabled is therefore the
		// first one, resized to 10, not the 6 added here.
		room.AddComponent<BoxCollider>().size = new Vector3(6, 1, 1);
		GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
		Host.Step();

		Host.Trigger("OnTriggerEnter", hero.gameObject, room);
		// A hundred default steps give the camera 2 s of Time to come within 0.1 of a point 10
		// behind the room.
		Steps(100);

		Assert.False(room.collider.enabled);
		Assert.True((camera.transform.position - new Vector3(30, 5, -10)).magnitude <= 0.1f);
	}

	[Fact]
	public void PickupGivesItsKeyAndDisappears() {
		Hero hero = MakeHero(0);
		hero.pickupSound = new AudioClip("pickup", 1);
		GameObject gear = Make("Untagged", 1, 0, typeof(PickupItem));
		Host.Fill(gear.GetComponent<PickupItem>(), ("keyName", "Gear"));
		Host.Step();

		Host.Trigger("OnTriggerEnter", hero.gameObject, gear);

		Assert.True(hero.hasKey("Gear"));
		Assert.Equal(1, hero.getKeys()["Gear"]);
		Assert.False(gear.activeSelf);
		Assert.Equal(hero.pickupSound, hero.audio.clip);
		Assert.True(hero.audio.isPlaying);
	}

	[Fact]
	public void RemovingAKeyNotHeldWarnsAndLeavesMinusOne() {
		Hero hero = MakeHero(0);
		Host.Step();

		hero.removekey("Bolt");

		Assert.Equal(-1, hero.getKeys()["Bolt"]);
		Assert.False(hero.hasKey("Bolt"));
		Assert.Contains("warning: Using a key you don't have!", Host.log);
	}

	[Fact]
	public void HammerCostsALifeAtMostEveryTwoSecondsAndTheLastReloadsTheLevel() {
		Hero hero = MakeHero(0);
		Host.Fill(hero, ("lives", 2));
		GameObject robot = MakeRobot(1, "", 0), hammer = Make("Hammer", 0, 0);
		hammer.transform.parent = robot.transform;
		Host.Step();
		Attack(robot, hero);
		// 105 steps are 2.1 s, past the two-second wait. Of the two stays sent in the same frame,
		// only the first is expected to cost a life.
		Steps(105);

		Host.Trigger("OnTriggerStay", hero.gameObject, hammer);
		Host.Trigger("OnTriggerStay", hero.gameObject, hammer);
		Assert.Equal(1, hero.getLives());
		Assert.Null(Host.levelAsked);

		Steps(105);
		Host.Trigger("OnTriggerStay", hero.gameObject, hammer);
		Assert.Equal(0, hero.getLives());
		// The last life asks for level "0". This is consistent with the stub Application recording
		// LoadLevel(0) as its index turned into a string.
		Assert.Equal("0", Host.levelAsked);
	}

	[Fact]
	public void IdleRobotsHammerCostsNoLifeWhileAnotherRobotAttacks() {
		Hero hero = MakeHero(0);
		GameObject hammer = Make("Hammer", 0, 0), robot = MakeRobot(5, "", 0);
		// The hammer hangs under a second robot at x 1 that never attacks. The robot that attacks
		// is the one at x 5, so a hammer is expected to count only for its own robot.
		hammer.transform.parent = MakeRobot(1, "", 0).transform;
		Host.Step();
		Attack(robot, hero);
		Steps(105);

		Host.Trigger("OnTriggerStay", hero.gameObject, hammer);

		Assert.Equal(3, hero.getLives());
	}
}
