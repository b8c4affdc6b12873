/*
 * Covers the members who join juliett in battle: calling one from the deck, healing her with a
 * repeat tap, dragging a skill button upward to fire a skill after its cut-in, the level scaling
 * of stats, and the separate effect of each member's skill.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PartyTests : GameTest
{
	[Fact]
	public void CallingAMemberSpendsCostAndBringsHerInBehindAtDoubleSpeed()
	{
		Main main = ToBattle(2, "gosLolli");
		Renderer ready = Engine.Live().First(g => g.name == "ready(Clone)" && g.transform.position == GameObject.Find("gosLolli").transform.position).GetComponent<Renderer>();
		Assert.True(ready.enabled);
		Assert.False(Get<Renderer>("HPgauge02").enabled);
		Game.Tap("gosLolli");
		// The call costs 60 SP (140 to 80); she enters 5 behind the anchor and covers 4 units in
		// 0.5 s, twice the anchor's 4 per second.
		Assert.Equal(80, main.scoreScript.SP);
		Chara02 member = main.getChara02();
		Assert.Equal(main.player.position.x - 5, member.transform.position.x, 0);
		float x = member.transform.position.x;
		Game.Wait(0.5f);
		Assert.Equal(x + 4, member.transform.position.x, 1);
		Assert.Equal("2", Get<UILabel>("level2").text);
		Assert.Equal("80", Get<UILabel>("skillCost2").text);
		Assert.True(Get<Renderer>("HPgauge02").enabled && Get<Renderer>("SPgauge02").enabled);
		Assert.False(ready.enabled);
		// daddy is not in the deck, so the tap calls nobody and spends nothing.
		Game.Tap("daddy");
		Assert.Null(main.getChara05());
		Assert.Equal(80, main.scoreScript.SP);
	}

	[Fact]
	public void HealingGivesThreeHundredUpToTheHpTheMemberCameWith()
	{
		Main main = ToBattle(2, "gosLolli");
		Game.Tap("gosLolli");
		Chara02 member = main.getChara02();
		// A heal adds 300 for 60 SP: 100 becomes 400 and 80 SP becomes 20. From 700 it stops at
		// 800.
		member.HP = 100;
		Game.Tap("gosLolli");
		Assert.Equal(400, member.HP);
		Assert.Equal(20, main.scoreScript.SP);
		member.HP = 700;
		main.scoreScript.SP = 60;
		Game.Tap("gosLolli");
		Assert.Equal(800, member.HP);
		Assert.Equal(0, main.scoreScript.SP);
	}

	[Fact]
	public void DraggingUpFiresTheSkillAfterTheCutinAndTheChargeStartsAgain()
	{
		Main main = ToBattle(1);
		Chara01 hero = main.getChara01();
		Vector3 place = GameObject.Find("juliett").transform.position;
		// Dragging 2 units up spends SP down to 60, freezes play for the cut-in and starts the
		// skill by 0.9 s, moving the hero more than 3 units.
		Game.Drag("juliettBtnFlt", 0, 2);
		Assert.Equal(60, main.scoreScript.SP);
		Assert.Equal(place, GameObject.Find("juliett").transform.position);
		Assert.True(main.isStop);
		Assert.Equal("中攻撃", Get<UILabel>("skill_name").text);
		float x = hero.transform.position.x;
		Game.Wait(0.5f);
		Assert.Equal(x, hero.transform.position.x);
		Assert.False(hero.isSkill);
		Game.Wait(0.4f);
		Assert.False(main.isStop);
		Assert.True(hero.isSkill);
		Assert.Equal("", Get<UILabel>("skill_name").text);
		Assert.True(hero.transform.position.x - x > 3);
		Game.Drag("juliettBtnFlt", 0, 2);
		Assert.Equal(60, main.scoreScript.SP);
		// After the charge time, 59 SP is refused and 100 SP drops to 40, so the skill costs 60.
		Game.Wait(9.5f);
		main.scoreScript.SP = 59;
		Game.Drag("juliettBtnFlt", 0, 2);
		Assert.Equal(59, main.scoreScript.SP);
		main.scoreScript.SP = 100;
		Game.Drag("juliettBtnFlt", 0, 2);
		Assert.Equal(40, main.scoreScript.SP);
	}

	[Fact]
	public void TheLevelRaisesEachMembersAttackAndDefenceAsSheComesIn()
	{
		Main main = ToBattle(3, "gosLolli", "rosalind");
		Game.Tap("gosLolli");
		Game.Tap("rosalind");
		Game.Wait(0.1f);
		// At level 3: gosLolli 80 + 15·3 = 125 attack and 10 + 7·3 = 31 defence, rosalind 20
		// defence, juliett 105 attack.
		Assert.Equal(80 + 15 * 3, main.getChara02().ATTACK);
		Assert.Equal(10 + 7 * 3, main.getChara02().DEFFENCE);
		Assert.Equal(5 + 5 * 3, main.getChara03().DEFFENCE);
		Assert.Equal(60 + 15 * 3, main.getChara01().ATTACK);
	}

	[Fact]
	public void EachMembersSkillDoesItsOwnWork()
	{
		Main main = ToBattle(5, "gosLolli", "rosalind", "minagawa", "daddy");
		main.scoreScript.SP = 10000;
		foreach (string member in new[] { "gosLolli", "rosalind", "minagawa", "daddy" }) Game.Tap(member);
		Chara02 gosLolli = main.getChara02();
		Chara04 minagawa = main.getChara04();
		Chara05 daddy = main.getChara05();
		WaitFor(() => GameObject.FindGameObjectsWithTag("Enemy").Count(e => e.name != "dead") >= 3, 20);
		Enemy[] enemies = GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.GetComponent<Enemy>()).Where(e => e.name != "dead").ToArray();
		float[] hp = enemies.Select(e => e.HP).ToArray();
		minagawa.isSkill = false;
		Game.Drag("minagawaBtnFlt", 0, 2);
		Game.Wait(0.8f);
		Assert.True(minagawa.isSkill);
		// Each of at least three live enemies loses at least twice minagawa's attack, from a bomb
		// 14 to 15 units ahead.
		Assert.All(enemies.Zip(hp), p => Assert.True(p.First.HP <= p.Second - 2 * minagawa.ATTACK));
		Assert.InRange(minagawa.bomb.transform.position.x - minagawa.transform.position.x, 14, 15);

		main.getChara01().HP = 100;
		Game.Drag("rosalindBtnFlt", 0, 2);
		Game.Wait(0.8f);
		Assert.Equal(1000, main.getChara01().HP);

		float y = daddy.transform.position.y;
		Game.Drag("daddyBtnFlt", 0, 2);
		Game.Wait(0.9f);
		Assert.True(daddy.isSkill);
		Assert.Equal(y + 2.5f, daddy.transform.position.y, 3);
		Assert.Equal(new Vector3(1.3f, 1.3f, 0), daddy.transform.localScale);

		Game.Drag("gosLolliBtnFlt", 0, 2);
		Game.Wait(0.8f);
		Assert.True(gosLolli.isSkill);
		Assert.True(gosLolli.fire.GetComponent<Renderer>().enabled);

		GameObject square = daddy.magicSquare, square2 = daddy.magicSquare2;
		// Once daddy is killed, both of his magic squares are destroyed with him.
		daddy.HP = 0;
		WaitFor(() => !daddy, 10);
		Assert.False(square);
		Assert.False(square2);
	}
}
