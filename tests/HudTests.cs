/*
 * Checks the HUD through what Host.drawn records. One lives image is chosen by the count, one gear
 * image is drawn per key, and a pause menu's buttons answer the click of the step they are drawn
 * in.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests : SceneTest {
	[Fact]
	public void ShowsLivesAndGearsAndPausesAfterItsCooldown() {
		Hero hero = Host.Fill(MakeHero(0), ("lives", 2));
		Texture2D two = new Texture2D(128, 64), one = new Texture2D(128, 64), gear = new Texture2D(64, 64);
		Host.Fill(new GameObject("hud").AddComponent<HUD>(), ("livesThree", new Texture2D(128, 64)), ("livesTwo", two), ("livesOne", one), ("gearImage", gear));
		Host.Step();
		hero.addkey("Gear");
		hero.addkey("Gear");
		Host.Step();
		Assert.Equal(new object[] { two, gear, gear }, Host.drawn.Select(d => d.content));
		Assert.Equal(96, Host.drawn[2].rect.x);

		Host.Press("Escape");
		// Escape is held through seven steps with no menu drawn. The eighth step shows it, so the
		// pause waits out a cooldown.
		Steps(7);
		Assert.DoesNotContain(Host.drawn, d => "Resume Game".Equals(d.content));
		Host.Step();
		Host.Release("Escape");
		Assert.Equal(new object[] { "Resume Game", "Quit Game" }, Host.drawn.Select(d => d.content));

		// GUI.Button tests the click with Rect.Contains, so a point 61 below the centre is
		// expected to fall in Quit and one 1 below it in Resume.
		Host.Click(Screen.width / 2 + 1, Screen.height / 2 + 61);
		Host.Step();
		Assert.True(Host.quitAsked);
		Host.Click(Screen.width / 2 + 1, Screen.height / 2 + 1);
		Steps(2);
		Assert.Equal(two, Host.drawn[0].content);
	}
}
