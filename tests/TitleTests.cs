/*
 * Checks the title scene through the game-test helpers: the stage label, the looping background
 * music with a single one-shot voice, the Start sprite flashing between gray and white, the Start
 * taps that lead into the map scene, and the Button that cycles stages.
 */
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	[Fact]
	public void TitleScreenShowsStagePlaysSoundsAndFlashesStart()
	{
		Assert.Equal("STAGE 1", GameObject.Find("Label").GetComponent<UILabel>().text);
		AudioSource audio = GameObject.Find("Title").GetComponent<AudioSource>();
		Assert.True(audio.isPlaying && audio.loop);
		Assert.Equal("BGM", audio.clip.name);
		Assert.Equal("VOICE", Assert.Single(audio.oneShots).name);
		UISprite start = GameObject.Find("Start").GetComponent<UISprite>();
		// At 0.55 s the sprite is gray. Each further 0.5 s wait flips the colour, so every check
		// falls in the middle of a phase.
		Game.Wait(0.55f);
		Assert.Equal(Color.gray, start.color);
		Game.Wait(0.5f);
		Assert.Equal(Color.white, start.color);
		Game.Wait(0.5f);
		Assert.Equal(Color.gray, start.color);
	}

	[Fact]
	public void StartShowsLoadingThenKeepsScoreIntoMapOnce()
	{
		Score score = GameObject.Find("Score").GetComponent<Score>();
		Game.Tap("Button");
		// Button was tapped first, which sets playerLevel to 2. The test later checks that this
		// value is kept in the map scene.
		Game.Tap("Start");
		GameObject image = GameObject.Find("juliett(Clone)");
		Assert.Equal(new Vector3(0, -5, 0), image.transform.position);
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), image.transform.localScale);
		Assert.Equal(11, image.GetComponent<SpriteRenderer>().sortingOrder);
		Assert.Equal(Color.green, image.GetComponent<SpriteRenderer>().color);
		Game.Wait(1);
		Game.Tap("Start");
		// Exactly one loading panel exists after both Start taps.
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "loadingPanel(Clone)");
		Game.Wait(0.9f);
		// The scene is still title at 0.9 s and is map by 1.0 s.
		Assert.Equal("title", Engine.sceneName);
		Game.Wait(0.1f);
		Assert.Equal("map", Engine.sceneName);
		// The same Score object is found after loading, so it outlives the scene change and keeps
		// playerLevel 2.
		Assert.Same(score.gameObject, GameObject.Find("Score"));
		Assert.Equal(2, score.playerLevel);
	}

	[Fact]
	public void ButtonStepsStagesOneToTenAndBack()
	{
		UILabel label = GameObject.Find("Label").GetComponent<UILabel>();
		Score score = GameObject.Find("Score").GetComponent<Score>();
		for (int stage = 2; stage <= 10; stage++)
		{
			Game.Tap("Button");
			Assert.Equal(stage, score.playerLevel);
			Assert.Equal("STAGE " + stage, label.text);
		}
		// At stage 10, another tap wraps back to stage 1.
		Game.Tap("Button");
		Assert.Equal(1, score.playerLevel);
		Assert.Equal("STAGE 1", label.text);
	}
}
