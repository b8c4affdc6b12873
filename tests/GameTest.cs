using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: tests run one at a time, each from a freshly built game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Game.Out = TextWriter.Null;
		Game.Start();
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
}
