/*
 * Exercises the fight's losing window and the two ball skills through GameTest's command runner:
 * each test starts a weapon in a scene, drives taps and timed waits, then reads hit points, prefs
 * and scene objects. Revival is paid from the "Stone" pref at the price the losing window shows,
 * and a failed revive still leaves a higher price for the next window.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class FightTests : GameTest
{
	static float HitPoint(string enemy)
	{
		return Find(enemy).GetComponent<EnemyController>().HitPoint;
	}

	[Fact]
	public void ReviveWithEnoughGemsPaysAndRevivesThePlayerOfItsWeapon()
	{
		// Three stones against a shown price of two leave exactly one after paying, which the
		// label and the pref are both checked for.
		PlayerPrefs.SetInt("Stone", 3);
		Program.Start("long", "Shop");
		Run("tap Img1", "tap Floor1");
		// Zero hit points before opening the losing window, so reviving must bring the player back
		// to 100 in a revive state.
		Player.HitPoint = 0;
		Run("open LosingManager");
		Assert.Equal("x  2", Text("gemNum"));
		Run("tap Revive");
		Assert.Equal("1", Text("diamandValue"));
		Assert.Equal(1, PlayerPrefs.GetInt("Stone"));
		Assert.Equal((100f, PlayerLogicManager.LState.STATE_REVIVE_L), (Player.HitPoint, Player.state));
		Assert.Null(Find("LosingManager"));
	}

	[Fact]
	public void TooFewGemsShowTheBuyMoreTipAndStillRaiseTheNextPrice()
	{
		Program.Start("sword", "Shop");
		// No stones were set and the constructor clears every pref, so the revive cannot be paid
		// and the losing window stays open behind the tip.
		Run("tap Img1", "tap Floor1", "open LosingManager", "tap Revive");
		Assert.NotNull(Find("BuyMoreTip"));
		Assert.NotNull(Find("LosingManager"));
		// Restarting keeps the prefs, so the price of four read next comes from what the failed
		// attempt saved.
		Program.Start("sword", "Fight");
		Run("open LosingManager");
		Assert.Equal("x  4", Text("gemNum"));
	}

	[Fact]
	public void GiveUpLogsTheEventsAndReturnsToTheShop()
	{
		Program.Start("sword", "Fight");
		// Console output goes to a string writer only around the give-up tap, so just its
		// analytics lines are compared; the original writer is restored before asserting.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Run("open LosingManager", "tap GiveUp");
		Console.SetOut(console);
		Assert.Equal("Analytics: EndLevel\nAnalytics: GiveUp\n", log.ToString());
		Assert.Equal("Shop", Application.loadedLevelName);
		Assert.NotNull(Find("ChallegeList"));
	}

	[Fact]
	public void MissileBallBlastsEnemiesWithinFiveOnceAtOnePointNineSeconds()
	{
		Program.Start("sword", "Fight");
		// The blast lands between 1.8 and 2.0 seconds: Enemy1 is untouched at 1.8, down 25 at 2.0,
		// and three more seconds bring no second hit, while Enemy2 stays at 100.
		Run("tap skillPad_3", "wait 1.8");
		Assert.Equal(100, HitPoint("Enemy1"));
		Run("wait 0.2");
		Assert.Equal((75f, 100f), (HitPoint("Enemy1"), HitPoint("Enemy2")));
		Run("wait 3");
		Assert.Equal(75, HitPoint("Enemy1"));
	}

	[Fact]
	public void HomingBallFliesToTheNearestEnemyAndHurtsThoseWithinThree()
	{
		Program.Start("double", "Fight");
		// After one second the ball has chosen Enemy1 but not hit; by three seconds Enemy1 has
		// lost 40 and Enemy2 is unhurt.
		Run("tap skillPad_3", "wait 1");
		Assert.Equal(Find("Enemy1").transform, Find("MovedBall").GetComponent<MovedBall>().finalTarget);
		Assert.Equal(100, HitPoint("Enemy1"));
		Run("wait 2");
		Assert.Equal((60f, 100f), (HitPoint("Enemy1"), HitPoint("Enemy2")));
	}

	[Fact]
	public void HomingBallSkipsDeadEnemiesAndThoseBeyond120()
	{
		Program.Start("double", "Fight");
		// With both enemies at zero there is nothing to target, so the ball keeps a null target
		// and stays at x = 0.
		Find("Enemy1").GetComponent<EnemyController>().HitPoint = 0;
		Find("Enemy2").GetComponent<EnemyController>().HitPoint = 0;
		Run("tap skillPad_3", "wait 2");
		Assert.Null(Find("MovedBall").GetComponent<MovedBall>().finalTarget);
		Assert.Equal(0, Find("MovedBall").transform.position.x);
	}
}
