// The start: does the engine's part for one level. It builds the level in code, as the scene loader
// would, from the real components (art and sounds are blank placeholders), then plays it through the
// engine's stand-in and prints what the components report after each step.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static class Program {
	static GameObject hero, robot, laser, goal;
	static Door door;

	// a thing the hero can reach: a box collider at (x, y)
	static GameObject Thing(string name, string tag, float x, float y) {
		GameObject thing = new GameObject(name) { tag = tag };
		thing.transform.position = new Vector3(x, y, 0);
		thing.AddComponent<BoxCollider>();
		return thing;
	}

	static void Main() {
		GameObject room = Thing("room", "room", 10, 0);
		// The room's box is 40 by 20 around x = 10, so it spans x from -10 to 30 and y from -10 to
		// 10.
		room.GetComponent<BoxCollider>().size = new Vector3(40, 20, 1);
		GameObject camera = new GameObject("camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(10, 0, -22);
		camera.AddComponent<Camera>();

		hero = new GameObject("hero") { tag = "Hero" };
		hero.AddComponent<CharacterController>();
		hero.AddComponent<Animation>();
		hero.AddComponent<AudioSource>();
		// Fill sets each field by name and throws ArgumentException when the component has no
		// public or [SerializeField] field of that name, so these names must match the field names
		// in Hero.
		Host.Fill(hero.AddComponent<Hero>(), ("room", room), ("camera", camera), ("nextScene", "Level2"), ("lives", 3),
			("pickupSound", new AudioClip("pickup", 0.5f)));
		hero.AddComponent<CharacterControllerPush>();

		GameObject gear = Thing("gear", "Untagged", 5, 0);
		Host.Fill(gear.AddComponent<PickupItem>(), ("keyName", "Gear"));

		robot = Thing("robot", "Robot", 10, 0);
		Host.Fill(robot.AddComponent<Robot>(), ("requiredKeys", "Gear"), ("noRequiredKeys", 1));
		robot.AddComponent<Interact>();
		// The two waypoints sit at (8, 4) and (12, 4), on either side of the robot's x of 10.
		Host.Fill(robot.AddComponent<PatrolBehavior>(), ("path", new List<GameObject> { Thing("waypoint", "Untagged", 8, 4), Thing("waypoint", "Untagged", 12, 4) }));
		robot.AddComponent<ChaseHeroBehaviour>();
		robot.AddComponent<RangedAttackBehaviour>();
		robot.AddComponent<Rigidbody>();
		robot.AddComponent<Animation>();
		robot.AddComponent<Animator>();
		robot.AddComponent<Objective>();

		// the beam runs along +x to the mirror, which sends it down, off the goal above it, until it is flipped
		laser = Thing("laser", "laser", 40, 10);
		laser.transform.eulerAngles = new Vector3(0, 90, 0);
		laser.AddComponent<Laser>();
		laser.AddComponent<Objective>();
		GameObject mirror = Thing("mirror", "Untagged", 50, 10);
		Host.Fill(mirror.AddComponent<Mirror>(), ("face", false));
		Thing("target", "laserGoal", 50, 15);
		GameObject button = Thing("button", "Untagged", 15, 0);
		button.AddComponent<Interact>();
		Host.Fill(button.AddComponent<LaserButton>(), ("mirrors", new List<GameObject> { mirror }));

		door = new GameObject("door").AddComponent<Door>();
		door.laserGoals = new[] { laser.GetComponent<Objective>() };

		goal = Thing("goal", "Untagged", 20, 0);
		goal.AddComponent<AudioSource>();
		Host.Fill(goal.AddComponent<LevelGoal>(), ("objectives", new List<GameObject> { robot, laser }),
			("allDoneParticles", goal.AddComponent<ParticleSystem>()), ("teleporterActiveSound", new AudioClip("teleporter", 2)));

		Host.Fill(new GameObject("hud").AddComponent<HUD>(), ("livesThree", new Texture2D(128, 64) { name = "three lives" }),
			("livesTwo", new Texture2D(128, 64) { name = "two lives" }), ("livesOne", new Texture2D(128, 64) { name = "one life" }),
			("gearImage", new Texture2D(64, 64) { name = "gear" }));

		// This first Step calls Awake on every behaviour, then Start on each of them, before any
		// FixedUpdate or Update, so the first report shows the state right after setup.
		Host.Step();
		Report("The level starts");
		WalkTo(gear);
		Report("The hero walks to the gear and takes it");
		WalkTo(robot);
		Press("Space");
		Report("The hero walks to the robot and presses Space");
		// WalkTo sends only OnTriggerEnter, so the hero leaving the robot's trigger is sent here
		// by hand before walking on.
		Host.Trigger("OnTriggerExit", hero, robot);
		WalkTo(button);
		Press("Space");
		Report("The hero walks to the button and presses Space");
		WalkTo(goal);
		Report("The hero walks into the level goal");
		// Frames are stepped until some component calls Application.LoadLevel, which records the
		// requested scene in Host.levelAsked.
		while (Host.levelAsked == null) {
			Host.Step();
		}
		Report("The hero backs away");
	}

	static void WalkTo(GameObject thing) {
		// Sign gives +1 for a zero or positive gap and -1 otherwise: with the hero at x 0 and the
		// gear at 5, the axis is +1 and the hero moves right.
		Host.SetAxis("Horizontal", Mathf.Sign(thing.transform.position.x - hero.transform.position.x));
		// Only the x distance is checked, so a target is reached once the hero is within 1 unit of
		// it on x, whatever their y.
		while (Mathf.Abs(thing.transform.position.x - hero.transform.position.x) > 1) {
			Host.Step();
		}
		Host.SetAxis("Horizontal", 0);
		// The stub physics sends no trigger messages, so arrival is sent as OnTriggerEnter to both
		// sides, and the following Step lets Update react to it.
		Host.Trigger("OnTriggerEnter", hero, thing);
		Host.Step();
	}

	static void Press(string key) {
		// The key is held and down for the first Step, so GetKeyDown sees it once. Step then
		// clears down, and after Release the second Step sees the key up.
		Host.Press(key);
		Host.Step();
		Host.Release(key);
		Host.Step();
	}

	static void Report(string step) {
		Console.WriteLine("== " + step);
		// Each held key is printed as its Key, then " x" and its Value.
		Console.WriteLine("keys held: " + string.Join(", ", hero.GetComponent<Hero>().getKeys().Select(k => k.Key + " x" + k.Value)));
		Console.WriteLine("robot: tooltip \"" + robot.GetComponent<Interact>().tooltipText + "\", works: " + robot.GetComponent<Robot>().isAlive());
		Console.WriteLine("laser on its goal: " + laser.GetComponent<Objective>().objective + ", door open: " + door.isOpen
			+ ", level goal emits: " + goal.GetComponent<ParticleSystem>().enableEmission);
		// Step clears Host.drawn before OnGUI runs, so this lists only the last frame's draws.
		// Textures print by name and text prints as is.
		Console.WriteLine("HUD drew: " + string.Join(", ", Host.drawn.Select(d => d.content is Texture2D t ? t.name : d.content)));
		// "none" is printed while no scene load has been requested.
		Console.WriteLine("scene loaded: " + (Host.levelAsked ?? "none") + ", hero at " + hero.transform.position);
	}
}
