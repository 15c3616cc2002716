/*
 * Covers the shop scene's lists and bars as they read and write PlayerPrefs: achievement rows, the
 * stage list with its new marks and scroll, stage and floor taps, the upgrade tip, the daily login
 * strip and the money bar. Each test seeds prefs, starts the shop and compares texts, active
 * flags, button states and scroll positions; several restart the program mid-test, which keeps the
 * prefs written so far.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	[Fact]
	public void AchievementListHasARowPerLineWithItsCounts()
	{
		// A count of ten meets the second row's target of ten, so that row shows its got-it mark
		// while the first does not.
		PlayerPrefs.SetInt("Achievement2", 10);
		Program.Start("sword", "Shop");
		AchievementItem[] rows = Find("AchievementList").GetComponentsInChildren<AchievementItem>();
		Assert.Equal(3, rows.Length);
		AchievementItem row = rows[1];
		Assert.Equal(new[] { "Survivor", "Clear floors", "10", "20", "10" }, new[] { row.TxtName.Text, row.Target.Text, row.TargetCount.Text, row.Points.Text, row.NowCount.Text });
		Assert.True(row.IsGotIt.activeSelf);
		Assert.False(rows[0].IsGotIt.activeSelf);
	}

	[Fact]
	public void StageListNamesTwoStagesAndMarksTheNewOne()
	{
		Program.Start("sword", "Shop");
		UIScrollList list = Find("ChallegeList").GetComponent<UIScrollList>();
		ChallegeData[] stages = list.GetComponentsInChildren<ChallegeData>();
		Assert.Equal(new[] { "Forest", "Desert" }, stages.Select(s => s.CName.Text));
		// With nothing unlocked the first stage carries the new mark.
		Assert.Equal(new[] { true, false }, stages.Select(s => s.ImgNew.activeSelf));
		// The list starts scrolling between 0.9 and 1.1 seconds after opening, moving from 0 to
		// 0.005.
		Run("wait 0.9");
		Assert.Equal(0, list.scrollPosition);
		Run("wait 0.2");
		Assert.Equal(0.005f, list.scrollPosition);
		// All ten floors of stage one plus floor 1 of stage two move the new mark to the second
		// stage, and the list scrolls to position 1.
		PlayerPrefs.SetString("UnlockFloor1", "1,2,3,4,5,6,7,8,9,10");
		PlayerPrefs.SetString("UnlockFloor2", "1");
		Program.Start("sword", "Shop");
		list = Find("ChallegeList").GetComponent<UIScrollList>();
		Assert.Equal(new[] { false, true }, list.GetComponentsInChildren<ChallegeData>().Select(s => s.ImgNew.activeSelf));
		Run("wait 1.1");
		Assert.Equal(1, list.scrollPosition);
	}

	[Fact]
	public void StageTapOpensItsFloorsWithTheNewestHighlighted()
	{
		// With floors 1 and 2 unlocked both are active, floor 3 is disabled and the highlight sits
		// on floor 2, the newest.
		PlayerPrefs.SetString("UnlockFloor1", "1,2");
		Program.Start("sword", "Shop");
		Run("tap Img1");
		Assert.True(ShopInit.Instance.SoundTap.isPlaying);
		// The tapped stage's number is saved under Scene.
		Assert.Equal(1, PlayerPrefs.GetInt("Scene"));
		Assert.Equal(new[] { "ACTIVE", "ACTIVE", "DISABLED" }, new[] { "Floor1", "Floor2", "Floor3" }.Select(f => State(f).ToString()));
		Assert.Equal("Floor2", Find("Effect").transform.parent.name);
		Assert.Equal("Coin", Text("GoodItem"));
	}

	[Fact]
	public void StageTwoOpensOnlyAfterStageOneAndTheHighlightEndsWhenAllIsCleared()
	{
		Program.Start("sword", "Shop");
		// Before stage one is fully unlocked, stage two's first floor is disabled and nothing is
		// highlighted.
		Run("tap Img2");
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, State("Floor1"));
		Assert.Null(Find("Effect"));
		Run("tap Img1");
		// Tapping stage one with fresh prefs unlocks only its first floor.
		Assert.Equal(new[] { 1 }, ShopData.Instance.GetUnlockFloorByGateID(1));
		PlayerPrefs.SetString("UnlockFloor1", "1,2,3,4,5,6,7,8,9,10");
		Run("tap Img2");
		Assert.Equal(UIButton.CONTROL_STATE.ACTIVE, State("Floor1"));
		Assert.Equal("Elixir", Text("GoodItem"));
		// Once all ten floors of stage one are unlocked there is no newest floor left to highlight
		// there.
		Run("tap Img1");
		Assert.Null(Find("Effect"));
	}

	[Fact]
	public void FloorTapSavesTheFloorAndStartsTheFight()
	{
		Program.Start("sword", "Shop");
		// Floor 2 is still locked, so its tap stays in the shop; floor 1 saves 1 under Gate and
		// loads the fight.
		Run("tap Img1", "tap Floor2");
		Assert.Equal("Shop", Application.loadedLevelName);
		Run("tap Floor1");
		Assert.Equal(1, PlayerPrefs.GetInt("Gate"));
		Assert.Equal("Fight", Application.loadedLevelName);
		Assert.NotNull(Find("Pad"));
	}

	[Fact]
	public void UpgradeTipNoHidesItAndUpgradeOpensTheSkillPanel()
	{
		Program.Start("sword", "Shop");
		Run("open UpgradeTip", "tap TipNo");
		Assert.Null(Find("UpgradeTip"));
		Assert.Null(Find("SkillPanel"));
		Run("open UpgradeTip", "tap TipUpgrade");
		Assert.Null(Find("UpgradeTip"));
		Assert.NotNull(Find("SkillPanel"));
	}

	[Fact]
	public void LoginTheNextDayCountsUpAndShowsTheStrip()
	{
		// Last login was yesterday, so day 6 advances to 7; the date is stored as the current
		// culture's short date string.
		PlayerPrefs.SetString("loginday", DateTime.Today.AddDays(-1).ToShortDateString());
		PlayerPrefs.SetInt("daycount", 6);
		Program.Start("sword", "Shop");
		Assert.Equal(7, PlayerPrefs.GetInt("daycount"));
		UIScrollList list = Find("DayScroll").GetComponent<UIScrollList>();
		Renderer[] icons = list.GetComponentsInChildren<Renderer>();
		// The eighth icon uses texture 8, and only index 6, the seventh day, has its child mark
		// active for a count of seven.
		Assert.Equal("Others/Texture/Day/8", icons[7].material.mainTexture.name);
		Assert.Equal(new[] { 6 }, Enumerable.Range(0, 8).Where(i => icons[i].transform.GetChild(0).gameObject.activeSelf));
		// The strip is scrolled to its end and the gift panel is at full scale on the 1280 by 720
		// screen, with the player model hidden.
		Assert.Equal(1, list.scrollPosition);
		Assert.Equal(1, Find("DayGive").transform.localScale.x);
		Assert.Null(Find("PlayerModel"));
	}

	[Fact]
	public void LoginOnTheSameDayOrAfterAGapShowsNothingAndDaysPastEightUseTheLast()
	{
		// A same-day login shows no gift panel and leaves the count at 3.
		PlayerPrefs.SetString("loginday", DateTime.Today.ToShortDateString());
		PlayerPrefs.SetInt("daycount", 3);
		Program.Start("sword", "Shop");
		Assert.Null(Find("DayGive"));
		Assert.Equal(3, PlayerPrefs.GetInt("daycount"));
		// A two-day gap resets the count to 1 and still shows nothing.
		PlayerPrefs.SetString("loginday", DateTime.Today.AddDays(-2).ToShortDateString());
		Program.Start("sword", "Shop");
		Assert.Null(Find("DayGive"));
		Assert.Equal(1, PlayerPrefs.GetInt("daycount"));
		PlayerPrefs.SetString("loginday", DateTime.Today.AddDays(-1).ToShortDateString());
		// Day 8 plus one runs past the eight icons, so the last one, index 7, is marked; on a 1024
		// by 768 screen the gift panel is scaled to 0.75.
		PlayerPrefs.SetInt("daycount", 8);
		Screen.width = 1024;
		Screen.height = 768;
		Program.Start("sword", "Shop");
		Renderer[] icons = Find("DayScroll").GetComponentsInChildren<Renderer>();
		Assert.True(icons[7].transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(0.75f, Find("DayGive").transform.localScale.x);
	}

	[Fact]
	public void MoneyBarShowsCountsAndFliesSignedNumbers()
	{
		PlayerPrefs.SetInt("Coin", 50);
		PlayerPrefs.SetInt("Stone", 7);
		Program.Start("sword", "Shop");
		Assert.Equal(("50", "7"), (Text("CoinNum"), Text("StoneNum")));
		// Spending two of seven stones leaves five, which the bar only shows after
		// RefreshStoneNum.
		ShopData.Instance.ConsumeStone(2, out int left, false);
		Run("send MoneyBar RefreshStoneNum", "send MoneyBar ShowCoinNumFly 30", "send MoneyBar ShowStoneNumFly -3");
		// Fly texts are signed: a positive amount gets a plus, a negative one keeps its minus.
		Assert.Equal(("5", "+30", "-3"), (Text("StoneNum"), Text("CoinNumFly"), Text("StoneNumFly")));
		Vector3 start = Find("CoinNumFly").transform.localPosition;
		// The coin fly text rises during its first half second and is gone by 1.1 seconds.
		Run("wait 0.5");
		Assert.True(Find("CoinNumFly").transform.localPosition.y > start.y);
		Run("wait 0.6");
		Assert.Null(Find("CoinNumFly"));
		// Zero is shown without a sign.
		Run("send MoneyBar ShowCoinNumFly 0");
		Assert.Equal("0", Text("CoinNumFly"));
	}
}
