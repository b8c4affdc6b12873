/*
 * Plays the map scene reached with ToMap: stage colours and juliett's place for the level, the
 * line drawn between stages, walking to a stage and its confirm panel, and the deck popup, where
 * members are dropped into slots, moved, freed and saved.
 */
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
	[Fact]
	public void MapShowsLevelStagesAndLines()
	{
		ToMap(3);
		// At level 3, Jamaica is grey, Brazil white and SouthAfrica black, and juliett waits
		// hidden on Jamaica.
		Assert.Equal("LEVEL : 3", Get<UILabel>("Level").text);
		Assert.Equal(Color.grey, Get<SpriteRenderer>("Jamaica").color);
		Assert.Equal(Color.white, Get<SpriteRenderer>("Brazil").color);
		Assert.Equal(Color.black, Get<SpriteRenderer>("SouthAfrica").color);
		GameObject juliett = GameObject.Find("juliett");
		Assert.Equal(GameObject.Find("Jamaica").transform.position, juliett.transform.position);
		Assert.False(juliett.GetComponent<Renderer>().enabled);
		Game.Wait(0.3f);
		// A line named 2 is up by 0.3 s; by 2.3 s that object is gone and another named 2 has
		// taken its place.
		GameObject line = GameObject.Find("2");
		Assert.Null(GameObject.Find("3"));
		Game.Wait(1.7f);
		Assert.True(line);
		Game.Wait(0.3f);
		Assert.False(line);
		Assert.True(GameObject.Find("2"));
	}

	[Fact]
	public void TappingTheStageWalksJuliettThereAndOpensTheConfirmPanel()
	{
		ToMap(2);
		GameObject juliett = GameObject.Find("juliett");
		Vector3 start = juliett.transform.position;
		Game.Tap("USA");
		Game.Tap("Brazil");
		// At level 2, taps on USA and Brazil change nothing; Jamaica shows juliett, plays her clip
		// once and shrinks DeckBtn to zero.
		Assert.Equal(start, juliett.transform.position);
		Assert.False(juliett.GetComponent<Renderer>().enabled);
		Game.Tap("Jamaica");
		Assert.True(juliett.GetComponent<Renderer>().enabled);
		Assert.Equal("juliett", Assert.Single(juliett.GetComponent<AudioSource>().oneShots).name);
		Assert.Equal(Vector3.zero, GameObject.Find("DeckBtn").transform.localScale);
		Game.Wait(1.3f);
		Assert.Equal(Vector3.zero, GameObject.Find("confirmation").transform.position);
		Assert.Equal("Jamaica", Get<UILabel>("country").text);
		Assert.Contains("「MOUSE」をデッキにセット", Get<UILabel>("confirmLable").text);
		Assert.EndsWith("1. KYOHEI \n", Get<UILabel>("obj").text);
	}

	[Fact]
	public void DeckTakesOneMemberASlotFreesThemAndComesBackOnReload()
	{
		Score score = ToMap(3);
		Assert.Equal(Vector3.one, GameObject.Find("rosalind").transform.localScale);
		Assert.Equal(Vector3.zero, GameObject.Find("minagawa").transform.localScale);
		Game.Tap("DeckBtn");
		Game.Wait(0.3f);
		Assert.Equal(new Vector3(1000, 1000, 1), GameObject.Find("popup").transform.localScale);
		Game.Drop("gosLolli", "button01");
		// A slot holds one member, so rosalind dropped on the filled button01 stays unset.
		Game.Drop("rosalind", "button01");
		Move gosLolli = Get<Move>("gosLolli"), rosalind = Get<Move>("rosalind");
		Assert.True(gosLolli.isSet);
		Assert.Equal(1, gosLolli.number);
		Assert.False(rosalind.isSet);
		Assert.Equal(GameObject.Find("button01").transform.position, GameObject.Find("gosLolliImage").transform.position);
		GameObject member = GameObject.Find("gosLolli"), image = GameObject.Find("gosLolliImage");
		// A manual press and drag moves the image by the drag offset and draws it in front;
		// dropping on button02 renumbers her and empties button01.
		member.SendMessage("OnPress", true);
		member.SendMessage("OnDrag", new Vector2(4, 0));
		Engine.Frame();
		Assert.Equal(GameObject.Find("button01").transform.position + new Vector3(4, 0, 0), image.transform.position);
		Assert.Equal(2, image.GetComponent<SpriteRenderer>().sortingOrder);
		GameObject.Find("button02").SendMessage("OnDrop", member);
		member.SendMessage("OnPress", false);
		Assert.Equal(2, gosLolli.number);
		Assert.True(Get<Drop>("button01").isEmpty);
		Game.Tap("gosLolli");
		Assert.False(gosLolli.isSet);
		Game.Drop("rosalind", "button01");
		Assert.True(rosalind.isSet);
		Game.Tap("cancel");
		Assert.False(rosalind.isSet);
		Assert.True(Get<Drop>("button01").isEmpty);
		Game.Drop("rosalind", "button03");
		Game.Tap("popupClose");
		Assert.Equal(Vector3.zero, GameObject.Find("popup").transform.localScale);
		Game.Tap("Brazil");
		Game.Wait(1.3f);
		Game.Tap("confirm");
		Game.Wait(2.1f);
		Assert.Equal("main", Engine.sceneName);
		// After a trip to the battle, reloading the map restores rosalind in slot 3, and gosLolli
		// cannot take that filled slot.
		Application.LoadLevel("map");
		Game.Wait(0.1f);
		Assert.True(Get<Move>("rosalind").isSet);
		Assert.Equal(GameObject.Find("button03").transform.position, GameObject.Find("rosalindImage").transform.position);
		Game.Drop("gosLolli", "button03");
		Assert.False(Get<Move>("gosLolli").isSet);
		Assert.True(Get<Move>("rosalind").isSet);
	}

	[Fact]
	public void ConfirmSavesTheDeckAndLoadsTheBattleAndCloseGoesBack()
	{
		Score score = ToMap(2);
		Game.Tap("DeckBtn");
		Game.Drop("gosLolli", "button02");
		Game.Tap("popupClose");
		Game.Tap("Jamaica");
		Game.Wait(1.3f);
		Assert.Contains("3. MOUSE", Get<UILabel>("obj").text);
		Game.Tap("close");
		Game.Wait(0.3f);
		// Close moves the panel to y 10000 and juliett back to USA.
		Assert.Equal(new Vector3(0, 10000, 0), GameObject.Find("confirmation").transform.position);
		Assert.Equal(GameObject.Find("USA").transform.position, GameObject.Find("juliett").transform.position);
		Game.Tap("Jamaica");
		Game.Wait(1.3f);
		Assert.Equal(Vector3.zero, GameObject.Find("confirmation").transform.position);
		Game.Tap("confirm");
		// Confirm stores gosLolli at slot 2 and keeps rosalind's key with a null slot.
		Assert.Equal(2, score.memberList["gosLolli"]);
		Assert.True(score.memberList.ContainsKey("rosalind"));
		Assert.Null(score.memberList["rosalind"]);
		Assert.True(GameObject.Find("loadingPanel(Clone)"));
		Game.Wait(1.9f);
		Assert.Equal("map", Engine.sceneName);
		Game.Wait(0.2f);
		Assert.Equal("main", Engine.sceneName);
	}
}
