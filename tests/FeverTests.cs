/*
 * Covers the fever gauge: kills fill it towards the button's cost, a full gauge lets the button
 * start ten seconds of fever, and a part-filled gauge drains.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FeverTests : GameTest
{
	[Fact]
	public void KillsFillTheGaugeAndTheFullButtonPulses()
	{
		Main main = ToBattle(2, "gosLolli");
		Game.Tap("gosLolli");
		addFeverBtn button = Get<addFeverBtn>("feverBtn");
		// At level 2 the cost is 3, so the early tap starts nothing and the gauge scale is
		// beatEnemyNum / 3.
		Assert.Equal(3, button.cost);
		Game.Tap("feverBtn");
		Assert.False(main.isFever);
		WaitFor(() => main.beatEnemyNum >= 1, 20);
		Engine.Frame();
		Assert.Equal(main.beatEnemyNum / 3, GameObject.Find("FeverGauze").transform.localScale.x, 3);
		WaitFor(() => Get<Renderer>("full_gauge").enabled, 20);
		Assert.Equal(Color.white, button.GetComponent<SpriteRenderer>().color);
		float scale = button.transform.localScale.x;
		Game.Wait(0.55f);
		// The pulse swaps the scale for 65 minus its old value, so the two sizes always sum to 65.
		Assert.Equal(65 - scale, button.transform.localScale.x);
		Assert.Equal(1, GameObject.Find("FeverGauze").transform.localScale.x, 3);
	}

	[Fact]
	public void TheCostDependsOnTheLevelAndAPartGaugeDrains()
	{
		// Level 7 costs 8 and level 6 costs 6; a gauge set to 4 kills drains to about 3 within one
		// second.
		Assert.Equal(8, ToBattleCost(7));
		Main main = Get<Main>("Main");
		main.beatEnemyNum = 4;
		Game.Wait(1);
		Assert.Equal(3, main.beatEnemyNum, 1);
		Assert.Equal(6, ToBattleCost(6));
	}

	int ToBattleCost(int level)
	{
		Restart();
		ToBattle(level);
		return Get<addFeverBtn>("feverBtn").cost;
	}

	[Fact]
	public void TenSecondsOfFeverDoubleAttacksPlayTheFeverClipAndCountHits()
	{
		Main main = ToBattle(2, "gosLolli");
		Game.Tap("gosLolli");
		WaitFor(() => Get<Renderer>("full_gauge").enabled, 20);
		AudioSource music = Get<AudioSource>("myCharactor");
		Game.Tap("feverBtn");
		Assert.True(main.isFever);
		Assert.Equal(0, main.beatEnemyNum);
		Assert.Equal("FEVER", music.clip.name);
		Assert.True(Get<Renderer>("fever_bg00").enabled && Get<Renderer>("fever_outline").enabled);
		Game.Wait(0.6f);
		Color flash = Get<SpriteRenderer>("fever_bg01").color;
		Assert.NotEqual(Color.white, flash);
		Assert.Equal(flash, main.getChara01().GetComponent<SpriteRenderer>().color);
		// Fever doubles attack, which shows as damage labels of 180 or 220.
		WaitFor(() => Engine.Live().Any(g => g.name == "damageLabel(Clone)" && (g.GetComponent<UILabel>().text == "180" || g.GetComponent<UILabel>().text == "220")), 8);
		WaitFor(() => main.currentHits > 0, 5);
		Engine.Frame();
		Assert.Equal(main.currentHits + " / 30", Get<UILabel>("feverText").text);
		Assert.InRange(GameObject.Find("bgmGauze").transform.localScale.x, 0.01f, 0.99f);
		// With hits forced to 31, the label caps at 30 / 30 and the clear sprite appears.
		main.currentHits = 31;
		Engine.Frame();
		Assert.True(Get<Renderer>("fever_clear").enabled);
		Assert.Equal("30 / 30", Get<UILabel>("feverText").text);
		Game.Wait(10);
		Assert.False(main.isFever);
		Assert.Equal("BGM", music.clip.name);
		Assert.True(music.loop && music.isPlaying);
		Assert.Equal(0, main.currentHits);
		Assert.False(Get<Renderer>("fever_bg00").enabled);
	}
}
