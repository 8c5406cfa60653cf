/*
 * checks the smaller scene components one test at a time: cut-off ends, looping background music,
 * player sounds, key locks and a trigger tracker. each test builds its objects with the shared
 * helpers, runs frames with Host.Step and fires trigger messages through Host.Trigger.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MiscTests : SceneTest {
	[Fact]
	public void CutOffTurnsItsEndsRedAndTheHeroActivatesThem() {
		Hero hero = MakeHero(0);
		GameObject entry = Make("Untagged", -5, 0, typeof(Renderer)), exit = Make("Untagged", 5, 0, typeof(Renderer));
		// the ends start hidden, so the later check shows the hero's trigger is what turns them on
		entry.SetActive(false);
		exit.SetActive(false);
		GameObject cut = Make("Untagged", 0, 0, typeof(CutOff));
		Host.Fill(cut.GetComponent<CutOff>(), ("entry", entry), ("exit", exit));
		// one frame runs before the colour is read, so the red is set by the running component
		Host.Step();
		Assert.Equal(Color.red, exit.renderer.material.color);

		// the hero enters the cut-off's own trigger, not either end
		Host.Trigger("OnTriggerEnter", hero.gameObject, cut);

		Assert.True(entry.activeSelf && exit.activeSelf);
	}

	[Fact]
	public void BackgroundAudioPlaysItsTracksInOrderThenFromTheFirst() {
		// both clips are short, so eleven frames are enough to finish both and start the first
		// again
		AudioClip first = new AudioClip("first", 0.09f), second = new AudioClip("second", 0.09f);
		GameObject music = Make("Untagged", 0, 0, typeof(BackgroundAudio));
		Host.Fill(music.GetComponent<BackgroundAudio>(), ("tracks", new List<AudioClip> { first, second }));

		Steps(11);

		Assert.Equal(new[] { first, second, first }, music.GetComponent<AudioSource>().played);
	}

	[Fact]
	public void PlayerSoundsPlayTheirClips() {
		PlayerSounds sounds = Make("Untagged", 0, 0, typeof(PlayerSounds)).GetComponent<PlayerSounds>();
		sounds.mirrorTurnSound = new AudioClip("mirror", 1);
		sounds.doorOpenSound = new AudioClip("door", 1);

		sounds.PlayMirrorTurnSound();
		Assert.Equal(sounds.mirrorTurnSound, sounds.audio.clip);
		sounds.PlayDoorOpenSound();
		Assert.Equal(sounds.doorOpenSound, sounds.audio.clip);
		Assert.True(sounds.audio.isPlaying);
	}

	[Fact]
	public void GameLockTradesTheHerosKeyOncePerUse() {
		Hero hero = MakeHero(0);
		GameLock locked = Make("Untagged", 0, 0, typeof(GameLock)).GetComponent<GameLock>(), unlocked = Make("Untagged", 0, 0, typeof(GameLock)).GetComponent<GameLock>();
		Host.Fill(locked, ("keyName", "Key"));
		Host.Fill(unlocked, ("keyName", "Key"));
		Host.Step();
		// the hero holds one key before any lock is used
		hero.addkey("Key");
		unlocked.setUnlocked();

		// key count goes 1 to 0 here; the second use below leaves it at 0, so a lock takes the key
		// only once
		locked.interact(hero);
		Assert.Equal(0, hero.getKeys()["Key"]);
		locked.interact(hero);
		Assert.Equal(0, hero.getKeys()["Key"]);
		// the unlocked lock gives a key back, so the count returns from 0 to 1
		unlocked.interact(hero);
		Assert.Equal(1, hero.getKeys()["Key"]);
	}

	[Fact]
	public void GameLockWithNoKeyNameFlipsOnceAndIsThenSpent() {
		Hero hero = MakeHero(0);
		GameLock gameLock = Make("Untagged", 0, 0, typeof(GameLock)).GetComponent<GameLock>();
		// the flag is private, so it is read by reflection
		FieldInfo locked = typeof(GameLock).GetField("locked", BindingFlags.Instance | BindingFlags.NonPublic);
		Host.Step();

		gameLock.interact(hero);
		Assert.False((bool)locked.GetValue(gameLock));
		// a second use leaves the flag false, so the lock does not flip back
		gameLock.interact(hero);
		Assert.False((bool)locked.GetValue(gameLock));
	}

	[Fact]
	public void TriggerTrackerHoldsTheCollidersInside() {
		Hero hero = MakeHero(0);
		TriggerTracker tracker = Make("Untagged", 0, 0, typeof(TriggerTracker)).GetComponent<TriggerTracker>();
		Host.Step();

		Host.Trigger("OnTriggerEnter", hero.gameObject, tracker.gameObject);
		Assert.Contains(hero.GetComponent<Collider>(), tracker.colliders);
		// leaving removes the hero's collider, and with nothing else inside the set is empty
		Host.Trigger("OnTriggerExit", hero.gameObject, tracker.gameObject);
		Assert.Empty(tracker.colliders);
	}
}
