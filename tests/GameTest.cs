using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: tests run one at a time, each from a freshly built game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected GameTest() { Restart(); }

	// A fresh game on the title screen, quiet and with the same random numbers each time.
	protected static void Restart()
	{
		Game.Out = TextWriter.Null;
		Game.Start();
		UnityEngine.Random.InitState(1);
	}

	// No script may have thrown while the test played.
	public void Dispose() { Assert.Empty(Engine.errors); }

	protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	// From the title screen: the stage button stepped to level, Start, and the load.
	protected static Score ToMap(int level)
	{
		for (int i = 1; i < level; i++) Game.Tap("Button");
		Game.Tap("Start");
		Game.Wait(2.1f);
		Assert.Equal("map", Engine.sceneName);
		return Get<Score>("Score");
	}

	// On to the battle of that stage, with each named member set in slots 1, 2 … of the deck.
	protected static Main ToBattle(int level, params string[] deck)
	{
		ToMap(level);
		Game.Tap("DeckBtn");
		for (int i = 0; i < deck.Length; i++) Game.Drop(deck[i], "button0" + (i + 1));
		Game.Tap("popupClose");
		Game.Tap(Scenes.stages[level]);
		Game.Wait(1.3f);
		Game.Tap("confirm");
		Game.Wait(2.1f);
		Assert.Equal("main", Engine.sceneName);
		return Get<Main>("Main");
	}

	// Runs frames until the condition holds, for at most the given seconds.
	protected static void WaitFor(Func<bool> condition, float seconds)
	{
		for (int frames = (int)(seconds * 60); !condition(); frames--)
		{
			Assert.True(frames > 0, "timed out");
			Engine.Frame();
		}
	}

	// The player heals juliett whenever she is under half her HP.
	protected static void PlayWithHeals(Main main, float seconds, Func<bool> until)
	{
		WaitFor(() =>
		{
			if (main.getChara01() && main.getChara01().HP < 500 && main.scoreScript.SP >= 50) Game.Tap("juliett");
			return until();
		}, seconds);
	}
}
