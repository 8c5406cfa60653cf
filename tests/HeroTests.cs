using UnityEngine;
using Xunit;

// the scene is static, as the engine's is
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HeroTests {
	public HeroTests() {
		Host.NewScene();
	}

	[Fact]
	public void HeroWalksRightUnderHorizontalInput() {
		GameObject room = new GameObject("room") { tag = "room" };
		room.AddComponent<BoxCollider>();
		GameObject camera = new GameObject("camera");
		GameObject hero = new GameObject("hero") { tag = "Hero" };
		hero.AddComponent<CharacterController>();
		hero.AddComponent<Animation>();
		Host.Fill(hero.AddComponent<Hero>(), ("room", room), ("camera", camera));

		Host.SetAxis("Horizontal", 1);
		for (int i = 0; i < 10; i++) {
			Host.Step(0.1f);
		}

		Assert.Equal(10, hero.transform.position.x, 3);
		Assert.Equal(-0.5f, hero.transform.position.z, 3);
		Assert.Equal("anim_walk", hero.GetComponent<Animation>().playing);
	}
}
