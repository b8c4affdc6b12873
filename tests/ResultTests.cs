/*
 * Covers the result scene, reached either by playing a battle out or by loading it directly on a
 * set Score, and checks the level change, sound, screens, text and the back button.
 */
using UnityEngine;
using Xunit;

public class ResultTests : GameTest
{
	/// <summary>
	/// Sets level and outcome on the Score and loads result directly; the two frames let the scene
	/// load and start.
	/// </summary>
	static Score ToResultAt(int level, bool win)
	{
		Score score = Get<Score>("Score");
		score.playerLevel = level;
		score.isWin = win;
		Application.LoadLevel("result");
		Engine.Frame();
		Engine.Frame();
		Assert.Equal("result", Engine.sceneName);
		return score;
	}

	[Fact]
	public void WinningStageOneRaisesTheLevelAndWinsMouse()
	{
		Main main = ToBattle(1);
		PlayWithHeals(main, 50, () => Engine.sceneName == "result");
		Engine.Frame();
		// Winning stage 1 raises the level to 2, plays the win clip once and shows the MOUSE
		// reward.
		Assert.Equal(2, main.scoreScript.playerLevel);
		Assert.Equal("win", Assert.Single(Get<AudioSource>("Result").oneShots).name);
		Assert.True(Get<Renderer>("Game_Clear_Screen").enabled);
		Assert.False(Get<Renderer>("Game_Over_Screen").enabled);
		UILabel label = Get<UILabel>("result");
		Assert.StartsWith("\n 「MOUSE」を獲得！！\n\n所持スキル：貫通攻撃", label.text);
		Assert.Equal(-1, Get<SpriteRenderer>("gosLolli(Clone)").sortingOrder);
		Assert.Equal(new Vector3(3, 0, 0), label.transform.position);
		Assert.Equal(20, label.fontSize);
	}

	[Fact]
	public void WinsPastFiveUnlockCoursesAndElevenCongratulates()
	{
		ToResultAt(6, true);
		Assert.StartsWith("中級編が解放されました。", Get<UILabel>("result").text);
		SpriteRenderer boss = Get<SpriteRenderer>("boss(Clone)");
		Assert.Equal(Color.gray, boss.color);
		Assert.Equal(new Vector3(2, 2, 2), boss.transform.localScale);
		// A win at level 10 shows the congratulation text, keeps the level at 10 and shows no
		// boss.
		Score score = ToResultAt(10, true);
		Assert.StartsWith("CONGRATULATIONS!!", Get<UILabel>("result").text);
		Assert.Equal(10, score.playerLevel);
		Assert.Null(GameObject.Find("boss(Clone)"));
	}

	[Fact]
	public void LosingKeepsTheLevelAndShowsGameOver()
	{
		Main main = ToBattle(1);
		WaitFor(() => Engine.sceneName == "result", 45);
		Engine.Frame();
		Assert.Equal(1, main.scoreScript.playerLevel);
		Assert.Equal("lose", Assert.Single(Get<AudioSource>("Result").oneShots).name);
		Assert.True(Get<Renderer>("Game_Over_Screen").enabled);
		Assert.False(Get<Renderer>("Game_Clear_Screen").enabled);
		Assert.Equal("YOU LOSE!!\nPLEASE TRY AGAIN!!", Get<UILabel>("result").text);
	}

	[Fact]
	public void BackLoadsTheMapOnceASecondLater()
	{
		ToResultAt(1, false);
		int loads = 0;
		Engine.SceneLoaded += name => loads++;
		Game.Tap("back");
		Assert.True(GameObject.Find("loadingPanel(Clone)"));
		// A second tap during the wait adds no load: result holds at 0.95 s, map arrives by 1.05
		// s, and only one load happens.
		Game.Wait(0.5f);
		Game.Tap("back");
		Game.Wait(0.45f);
		Assert.Equal("result", Engine.sceneName);
		Game.Wait(0.1f);
		Assert.Equal("map", Engine.sceneName);
		Game.Wait(2);
		Assert.Equal(1, loads);
	}
}
