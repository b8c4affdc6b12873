/*
 * Plays whole battles: each test reaches the main scene with ToBattle, then runs simulated frames
 * with Game.Wait, WaitFor or PlayWithHeals and checks positions, HP, labels and scene changes.
 * Time moves only while frames run, so each expected value is the state after a known span of
 * seconds. WaitFor's second argument caps how long a condition may take before the test fails.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
	[Fact]
	public void BattleStartsWithSpTimerWeakBossTilesAndTheDeckInLine()
	{
		// Level 2 with gosLolli in slot 1: the battle opens with 140 SP, a 59-second timer, the
		// boss 80 units in with 1600 HP, and no mid boss.
		Main main = ToBattle(2, "gosLolli");
		Assert.Equal(140, main.scoreScript.SP);
		Assert.Equal("140", Get<UILabel>("SP").text);
		Assert.Equal("Jamaica", Get<UILabel>("playerLevel").text);
		Assert.Equal("残り 59秒", Get<UILabel>("timeText").text);
		Assert.Equal(80, GameObject.Find("boss").transform.position.x);
		Assert.Equal(1600, Get<Boss>("boss").HP);
		Assert.Null(GameObject.Find("semi_boss"));
		GameObject[] tiles = Engine.Live().Where(g => g.name == "Backgroung(Clone)").ToArray();
		Assert.Equal(14, tiles.Length);
		Assert.All(tiles, t => Assert.Equal(new Color(0.5f, 0.5f, 0.5f), t.GetComponent<SpriteRenderer>().color));
		Assert.True(main.getChara01());
		Vector3 juliett = GameObject.Find("juliett").transform.position;
		// Placement is relative to juliett: the slot-1 member 4 units ahead, and rosalind, who is
		// not in the deck, 50 units below.
		Assert.Equal(juliett + new Vector3(4, 0, 0), GameObject.Find("gosLolli").transform.position);
		Assert.Equal(juliett - new Vector3(0, 50, 0), GameObject.Find("rosalind").transform.position);
	}

	[Fact]
	public void FromLevelFiveTheBossComesWithMidBossesOnTheProgressBar()
	{
		Main main = ToBattle(8);
		Assert.Equal(320, GameObject.Find("boss").transform.position.x);
		Assert.Equal(3000, Get<Boss>("boss").HP);
		Semi_Boss[] semis = GameObject.FindGameObjectsWithTag("Semiboss").Select(g => g.GetComponent<Semi_Boss>()).ToArray();
		Assert.Equal(new[] { 80f, 160f, 240f }, semis.Select(s => s.transform.position.x).OrderBy(x => x));
		// Each mid boss icon sits on the progress bar at 6 + 5·x/320, so the mid boss at 160 has
		// its icon at 8.5, to three decimals.
		Assert.All(semis, s => Assert.Equal(6 + 5 * s.transform.position.x / 320, s.semi_icon.transform.position.x, 3));
		Assert.True(GameObject.Find("goal"));
	}

	[Fact]
	public void EnemiesComeInWavesAndTheHeroFightsThem()
	{
		Main main = ToBattle(1);
		Transform anchor = main.player;
		float x = anchor.position.x;
		Game.Wait(1);
		// One second of play moves the anchor 4 units, a scroll of 4 per second.
		Assert.Equal(x + 4, anchor.position.x, 1);
		WaitFor(() => GameObject.FindGameObjectWithTag("Enemy"), 5);
		GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
		Assert.Equal(anchor.position.x + 30, enemy.transform.position.x, 0);
		Assert.Contains(enemy.transform.position.y, new[] { -3.5f, -1.5f, 0.5f });
		WaitFor(() => main.isPause, 5);
		float paused = anchor.position.x;
		// Once the scroll pauses, the enemy has come within about 16 units of the anchor.
		Assert.True(enemy.transform.position.x < paused + 16.1f);
		Chara01 hero = main.getChara01();
		WaitFor(() => hero.HP < 1000, 3);
		// The first hit costs 23 HP, and exactly one damage label reads 23; that label is gone
		// 0.45 s later.
		Assert.Equal(1000 - 23, hero.HP);
		Assert.True(main.scoreScript.SP > 120);
		GameObject label = Engine.Live().Single(g => g.name == "damageLabel(Clone)" && g.GetComponent<UILabel>().text == "23");
		Game.Wait(0.45f);
		Assert.False(label);
		WaitFor(() => enemy.name == "dead", 3);
		// The anchor stays where it paused until the enemy dies, the dead enemy is removed 0.55 s
		// later, and Main's first two one-shots are explode, then cry.
		Assert.Equal(paused, anchor.position.x, 1);
		Game.Wait(0.55f);
		Assert.False(enemy);
		Assert.Equal(new[] { "explode", "cry" }, GameObject.Find("Main").GetComponent<AudioSource>().oneShots.Take(2).Select(c => c.name));
	}

	[Fact]
	public void AHeroUnderOneHpIsDestroyedAndItsButtonCallsAgain()
	{
		Main main = ToBattle(2, "gosLolli");
		Game.Tap("gosLolli");
		Assert.True(main.getChara02());
		UILabel level = Get<UILabel>("level1");
		Assert.Equal("2", level.text);
		Chara01 hero = main.getChara01();
		// At 1 HP the hero is destroyed within 20 s, yet the battle goes on: her level label
		// clears and tapping juliett calls her back.
		hero.HP = 1;
		WaitFor(() => !hero, 20);
		Game.Wait(0.1f);
		Assert.Equal("main", Engine.sceneName);
		Assert.Equal("", level.text);
		Game.Tap("juliett");
		Assert.True(main.getChara01());
	}

	[Fact]
	public void TheBossPausesTheScrollShowsItsHpAndItsDeathWins()
	{
		Main main = ToBattle(1);
		float start = Time.time;
		Boss boss = Get<Boss>("boss");
		// Heals keep juliett alive until the boss drops under 800; the extra frame lets the pause
		// and the boss HP label catch up.
		PlayWithHeals(main, 30, () => boss.HP < 800);
		Engine.Frame();
		Assert.True(main.isPause);
		Assert.True(main.player.position.x + 20 > 40);
		Assert.Matches(@"^\d+ / 800$", Get<UILabel>("boss_HP").text);
		Assert.True(GameObject.Find("BossHealthBar").transform.localScale.x < 1);
		PlayWithHeals(main, 20, () => boss.HP <= 0);
		Assert.Equal("dead", boss.name);
		Assert.True(boss);
		Game.Wait(2.1f);
		Assert.Equal("result", Engine.sceneName);
		Assert.True(main.scoreScript.isWin);
		Assert.True(Time.time - start < 40);
	}

	[Fact]
	public void PastTheWavesEnemiesAreTintedAndBossesCallYellowOnes()
	{
		Main main = ToBattle(6);
		Random.InitState(6);
		main.player.position = new Vector3(220, main.player.position.y, 0);
		Game.Wait(3);
		Enemy[] enemies = GameObject.FindGameObjectsWithTag("Enemy").Select(g => g.GetComponent<Enemy>()).ToArray();
		Assert.Contains(enemies, e => e.name.StartsWith("enemy_") && e.GetComponent<SpriteRenderer>().color == Color.yellow && e.ATTACK == 90);
		Assert.Contains(enemies, e => e.GetComponent<SpriteRenderer>().color == new Color(1, 0, 1) && e.ATTACK == 70);
		Assert.Contains(enemies, e => e.GetComponent<SpriteRenderer>().color == new Color(0, 1, 1) && e.ATTACK == 100);
		Assert.Contains(enemies, e => e.HP == 300);
	}

	[Fact]
	public void TimeRunningOutLosesAndTheTimerTurnsRedFirst()
	{
		// Set on the Score before the battle loads; the timer is expected red at double scale by
		// 2.5 s and the loss 10.5 to 11.5 s after the start.
		Get<Score>("Score").limitTime = -28;
		Main main = ToBattle(1);
		float start = Time.time;
		UILabel time = Get<UILabel>("timeText");
		Assert.Equal(Color.white, time.color);
		Game.Wait(2.5f);
		Assert.Equal(Color.red, time.color);
		Assert.Equal(new Vector3(2, 2, 0), time.transform.localScale);
		Chara01 hero = main.getChara01();
		WaitFor(() => Engine.sceneName == "result", 10);
		Assert.False(main.scoreScript.isWin);
		Assert.InRange(Time.time - start, 10.5f, 11.5f);
	}

	[Fact]
	public void EveryHeroDeadLoses()
	{
		Main main = ToBattle(1);
		Chara01 hero = main.getChara01();
		WaitFor(() => !hero, 40);
		Engine.Frame();
		Engine.Frame();
		Assert.Equal("result", Engine.sceneName);
		Assert.False(main.scoreScript.isWin);
	}

	[Fact]
	public void CameraGaugeMarkerAndViewportFollow()
	{
		Main main = ToBattle(1);
		Game.Wait(4);
		float x = main.player.position.x;
		// The camera leads the anchor by 12 and the marker sits at 6 + 5·(x + 12)/40, so 10 when x
		// is 20.
		Assert.Equal(x + 12, Camera.main.transform.position.x, 3);
		Chara01 hero = main.getChara01();
		Assert.Equal(hero.transform.position + new Vector3(0, 4, 0), GameObject.Find("ui_hp(Clone)").transform.position);
		Assert.Equal(6 + 5 * (x + 12) / 40, GameObject.Find("heroine").transform.position.x, 3);
		Camera viewport = Get<Camera>("Viewport Camera");
		// The viewport spans 56 and 256 pixels of the 1136-pixel stub screen across, starting 0.75
		// up with height 0.2 and orthographic size 1.
		Assert.Equal(new Rect(56 / 1136f, 0.75f, 256 / 1136f, 0.2f), viewport.rect);
		Assert.Equal(1, viewport.orthographicSize, 3);
		GameObject.Find("bottomRight").transform.localPosition = new Vector3(-4, 3.5f, 0);
		Game.Wait(0.1f);
		Assert.Equal(0.1f, viewport.rect.height, 3);
		Assert.Equal(0.5f, viewport.orthographicSize, 3);
	}
}
