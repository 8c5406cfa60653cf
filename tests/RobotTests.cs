/*
 * checks robots and the interact prompt: installing held keys into broken robots, the space-press
 * and its label, and a working robot's patrol, chase, attack and cooldown, and its hammer breaking
 * a door. robots come from MakeRobot and are started either by a key press near them or by calling
 * interact directly.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RobotTests : SceneTest {
	[Fact]
	public void SpaceNearABrokenRobotInstallsTheKeyAndStartsIt() {
		Hero hero = MakeHero(0);
		GameObject robot = MakeRobot(1, "Gear", 1);
		Robot r = robot.GetComponent<Robot>();
		r.activateSound = new AudioClip("activate", 1);
		// three frames run before the key is added and the trigger is entered
		Steps(3);
		hero.addkey("Gear");
		Host.Trigger("OnTriggerEnter", hero.gameObject, robot);
		// the hero holds the one gear needed, so the tooltip still counts one missing until space
		// is pressed
		Assert.Equal("Install Gear (1 Missing)", robot.GetComponent<Interact>().tooltipText);

		Press("Space");

		Assert.True(r.isAlive());
		Assert.False(hero.hasKey("Gear"));
		Assert.True(robot.GetComponent<Objective>().objective);
		Assert.Equal("", robot.GetComponent<Interact>().tooltipText);
		Assert.True(robot.GetComponent<ChaseHeroBehaviour>().isActive());
		Assert.Contains(r.activateSound, r.audio.played);
	}

	[Fact]
	public void EachPressInstallsOneHeldKeyAndNothingWithoutIt() {
		Hero hero = MakeHero(0);
		// the hero will hold a single gear, which neither the bolt robot nor the two-gear robot
		// can be fully started with
		GameObject needsBolt = MakeRobot(1, "Bolt", 1), needsTwoGears = MakeRobot(1, "Gear", 2);
		Steps(3);
		hero.addkey("Gear");
		Host.Trigger("OnTriggerEnter", hero.gameObject, needsBolt);
		Host.Trigger("OnTriggerEnter", hero.gameObject, needsTwoGears);

		Press("Space");

		Assert.False(needsBolt.GetComponent<Robot>().isAlive());
		Assert.Equal("Install Gear (1 Missing)", needsBolt.GetComponent<Interact>().tooltipText);
		Assert.False(needsTwoGears.GetComponent<Robot>().isAlive());
		Assert.Equal("Install Gear (1 Missing)", needsTwoGears.GetComponent<Interact>().tooltipText);
		// one press installs one gear: the count goes from 1 to 0 and the two-gear robot still
		// misses one
		Assert.Equal(0, hero.getKeys()["Gear"]);
	}

	[Fact]
	public void InteractTakesSpaceOnceWithinTwoUnitsAndShowsItsTooltip() {
		Hero hero = MakeHero(0);
		// the sign stands 1.5 from the hero at 0, inside the two-unit reach
		GameObject sign = Make("Untagged", 1.5f, 0, typeof(Interact));
		Interact interact = sign.GetComponent<Interact>();
		interact.defaultTooltipText = "Read";
		Steps(1);
		Host.Trigger("OnTriggerEnter", hero.gameObject, sign);

		Press("Space");

		// the press is reported once; the next call returns false
		Assert.True(interact.Interacted());
		Assert.False(interact.Interacted());
		// the label's screen place is worked from the point half a unit above the sign; the y
		// below is flipped, since screen y grows up and the label's rect grows down
		Vector3 point = Camera.main.WorldToScreenPoint(new Vector3(1.5f, 0.5f, -2));
		Rect label = Assert.Single(Host.drawn, d => "Read".Equals(d.content)).rect;
		Assert.Equal(point.x - 100, label.x, 3);
		Assert.Equal(Screen.height - point.y - 100, label.y, 3);

		// the hero now stands 3.5 away, out of reach, so this press is not taken
		hero.transform.position = new Vector3(5, 0, 0);
		Press("Space");
		Assert.False(interact.Interacted());
	}

	[Fact]
	public void WorkingRobotPatrolsThenChasesAndAttacksTheHeroInItsTrigger() {
		// the hero starts far off at 100, so the robot first patrols
		Hero hero = MakeHero(100);
		GameObject robot = MakeRobot(0, "", 0);
		// both path points lie left of the robot at 0, so patrolling moves it toward negative x
		Host.Fill(robot.GetComponent<PatrolBehavior>(), ("path", new List<GameObject> { Make("Untagged", -1, 0), Make("Untagged", -10, 0) }));
		// these override the long attack MakeRobot sets, so the attack ends and the cooldown runs
		// within the frames below
		RangedAttackBehaviour attack = Host.Fill(robot.GetComponent<RangedAttackBehaviour>(), ("firstCooldownTime", 0.1f),
			("attackDuration", 0.5f), ("cooldownTime", 1f), ("hitSound", new AudioClip("hit", 1)));
		attack.audio.clip = new AudioClip("chase", 5);
		Host.Step();
		robot.GetComponent<Robot>().interact();
		Steps(10);
		Assert.True(attack.rigidbody.velocity.x < 0);
		Assert.True(robot.GetComponent<PatrolBehavior>().isActive);

		// the hero now stands to the robot's right, so chasing moves it toward positive x
		hero.transform.position = new Vector3(10, 0, 0);
		Steps(10);
		Assert.False(robot.GetComponent<PatrolBehavior>().isActive);
		Assert.True(attack.rigidbody.velocity.x > 0);
		Assert.True(attack.audio.isPlaying);

		// the hero stays in the robot's trigger, which starts the attack
		Host.Trigger("OnTriggerStay", hero.gameObject, robot);
		Steps(3);
		Assert.True(attack.isAttacking);
		Assert.Equal("anim_mchammer_attack", robot.GetComponent<Animator>().playing);
		Assert.Contains(attack.hitSound, attack.audio.played);

		// after the short attack it goes back to walking, then stays idle through the cooldown
		// before attacking again
		Steps(25);
		Assert.False(attack.isAttacking);
		Assert.Equal("anim_mchammer_walk", robot.GetComponent<Animator>().playing);
		Steps(40);
		Assert.False(attack.isAttacking);
		Steps(15);
		Assert.True(attack.isAttacking);
	}

	[Fact]
	public void AttackingRobotsHammerBreaksTheDoor() {
		Hero hero = MakeHero(0);
		GameObject door = Make("Untagged", 3, 0, typeof(BreakableDoor), typeof(Objective));
		// the hammer object is tagged Hammer and placed on the door
		GameObject robot = MakeRobot(1, "", 0), hammer = Make("Hammer", 3, 0);
		Host.Fill(door.GetComponent<BreakableDoor>(), ("robot", robot));
		Host.Step();
		Host.Trigger("OnTriggerEnter", hammer, door);
		// the hammer touching the door before the robot attacks leaves the door standing
		Assert.True(door.activeSelf);

		// the robot now attacks, so the same hammer contact breaks the door and marks its
		// objective
		Attack(robot, hero);
		Host.Trigger("OnTriggerEnter", hammer, door);

		Assert.False(door.activeSelf);
		Assert.True(door.GetComponent<Objective>().objective);
	}
}
