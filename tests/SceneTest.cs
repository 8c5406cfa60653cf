using System;
using UnityEngine;
using Xunit;

// the scene is static, as the engine's is
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test plays a new scene, set up as a level sets it up
public abstract class SceneTest {
	protected SceneTest() {
		Host.NewScene();
	}

	// an object with its tag, place, box collider and components
	protected static GameObject Make(string tag, float x, float y, params Type[] components) {
		GameObject thing = new GameObject(tag) { tag = tag };
		thing.transform.position = new Vector3(x, y, 0);
		thing.AddComponent<BoxCollider>();
		foreach (Type component in components) {
			thing.AddComponent(component);
		}
		return thing;
	}

	protected static void Steps(int frames) {
		for (int i = 0; i < frames; i++) {
			Host.Step();
		}
	}

	protected static void Press(string key) {
		Host.Press(key);
		// Each state gets its own frame, so the key reads as down for exactly one step and then
		// up; without the second step the release is never seen.
		Host.Step();
		Host.Release(key);
		Host.Step();
	}

	protected static Hero MakeHero(float x, float y = 0) {
		GameObject camera = Make("MainCamera", 0, 0, typeof(Camera));
		// Make leaves everything on the z = 0 plane; the camera is moved 10 units back so it does
		// not share a depth with the objects.
		camera.transform.position = new Vector3(0, 0, -10);
		GameObject hero = Make("Hero", x, y, typeof(CharacterController), typeof(Animation), typeof(AudioSource));
		// The room lies 50 units below the origin.
		return Host.Fill(hero.AddComponent<Hero>(), ("room", Make("room", 0, -50)), ("camera", camera), ("lives", 3));
	}

	// a broken robot; once working, it attacks at once and for long
	protected static GameObject MakeRobot(float x, string key, int count) {
		GameObject robot = Make("Robot", x, 0, typeof(Rigidbody), typeof(Animation), typeof(Animator), typeof(AudioSource),
			typeof(Objective), typeof(Interact), typeof(PatrolBehavior), typeof(ChaseHeroBehaviour), typeof(RangedAttackBehaviour), typeof(Robot));
		Host.Fill(robot.GetComponent<Robot>(), ("requiredKeys", key), ("noRequiredKeys", count));
		Host.Fill(robot.GetComponent<RangedAttackBehaviour>(), ("firstCooldownTime", 0f), ("attackDuration", 10f));
		return robot;
	}

	// the robot starts working and attacks the hero, who stays in its trigger
	protected static void Attack(GameObject robot, Hero hero) {
		robot.GetComponent<Robot>().interact();
		Host.Trigger("OnTriggerStay", hero.gameObject, robot);
		Steps(2);
	}
}
