/*
 * Checks level exits under the stub host. A goal with all objectives met lights its particles,
 * loops its active sound, and when the hero enters, turns him back and asks for the next scene.
 * Two linked portals move the hero to the other one and wait until he leaves.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GoalTests : SceneTest {
	[Fact]
	public void MetObjectivesOpenTheGoalAndTheHeroBacksAwayIntoTheNextScene() {
		Hero hero = Host.Fill(MakeHero(0), ("nextScene", "Level2"));
		Objective objective = Make("Untagged", 0, -30, typeof(Objective)).GetComponent<Objective>();
		GameObject goal = Make("Untagged", 1, 0, typeof(AudioSource), typeof(ParticleSystem), typeof(LevelGoal));
		AudioClip active = new AudioClip("active", 1);
		// The null entry checks that a missing objective does not hold the goal shut. The goal
		// opens once the one real objective is met.
		Host.Fill(goal.GetComponent<LevelGoal>(), ("objectives", new List<GameObject> { objective.gameObject, null }),
			("allDoneParticles", goal.GetComponent<ParticleSystem>()), ("teleporterActiveSound", active));
		Host.Step();
		Assert.False(goal.GetComponent<ParticleSystem>().enableEmission);
		Host.Trigger("OnTriggerEnter", hero.gameObject, goal);
		Host.Step();
		// The hero entering while the objective is unmet is expected to leave him where he is.
		Assert.Equal(0, hero.transform.position.z);

		objective.objective = true;
		Host.Step();
		AudioSource audio = goal.GetComponent<AudioSource>();
		Assert.True(goal.GetComponent<ParticleSystem>().enableEmission);
		Assert.True(audio.clip == active && audio.loop && audio.isPlaying);

		Host.Trigger("OnTriggerEnter", hero.gameObject, goal);
		Host.Step();
		Assert.Equal(-0.04f, hero.transform.position.z, 3);
		Assert.Equal(340, hero.transform.eulerAngles.y, 2);
		// 250 default steps add 5 s of Time before the scene request is read.
		Steps(250);
		Assert.Equal("Level2", Host.levelAsked);
	}

	[Fact]
	public void PortalMovesTheHeroBehindTheOtherAndBothWaitTillHeLeaves() {
		Hero hero = MakeHero(0);
		GameObject a = Make("Untagged", 0, 0, typeof(Renderer), typeof(Portal)), b = Make("Untagged", 20, 0, typeof(Renderer), typeof(Portal));
		b.transform.localScale = new Vector3(1, 1, 2);
		Host.Fill(a.GetComponent<Portal>(), ("otherPortal", b));
		Host.Fill(b.GetComponent<Portal>(), ("otherPortal", a));
		Host.Step();

		// Both triggers come without a step between. The hero is expected to land at b, set back
		// along z, with neither portal acting again until he exits b.
		Host.Trigger("OnTriggerEnter", hero.gameObject, a);
		Host.Trigger("OnTriggerEnter", hero.gameObject, b);

		Assert.Equal(new Vector3(20, 0, -2), hero.transform.position);
		Assert.False(a.GetComponent<Portal>().isActive() || b.GetComponent<Portal>().isActive());
		Host.Trigger("OnTriggerExit", hero.gameObject, b);
		Assert.True(b.GetComponent<Portal>().isActive());
	}
}
