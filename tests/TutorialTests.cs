/*
 * Checks when tutorials are pending, how ending one is saved, and what the first-floor pad and
 * tutorial windows show as tutorials end. Tests either call ControlManager directly or drive
 * events with "send Control" and close taps, restarting the program to see what persisted; one
 * test instead runs the program as a separate process fed commands on standard input, starting
 * from a prefs file rather than this process's state.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	[Fact]
	public void TutorialsStayPendingUntilEndedAndTheEndIsSaved()
	{
		Program.Start("sword", "Fight");
		Assert.True(ControlManager.Instance().IsShouldTutorial(TutorialName.WhenFirstBossFound));
		// Ending a tutorial directly or by closing its window both persist: after the restart
		// neither is pending, while an untouched one still is.
		ControlManager.Instance().SetEndTutorial(TutorialName.WhenFirstBossFound);
		Run("send Control WhenFirstPlayerDieBefore", "tap WhenFirstPlayerDieBeforeClose");
		Program.Start("sword", "Fight");
		Assert.False(ControlManager.Instance().IsShouldTutorial(TutorialName.WhenFirstBossFound));
		Assert.False(ControlManager.Instance().IsShouldTutorial(TutorialName.WhenFirstPlayerDieBefore));
		Assert.True(ControlManager.Instance().IsShouldTutorial(TutorialName.WhenFirstBossShield));
		// Ended tutorials are written to PlayerPrefs.txt with the value 0.
		Assert.Contains("WhenFirstPlayerDieBefore=0", File.ReadAllText("PlayerPrefs.txt"));
		// These first-time checks return true once and false after.
		Assert.True(ControlManager.Instance().WhenFirstOpenBox());
		Assert.False(ControlManager.Instance().WhenFirstOpenBox());
		Assert.True(ControlManager.Instance().WhenFirstGift());
		Assert.False(ControlManager.Instance().WhenFirstGift());
	}

	[Fact]
	public void FirstFloorPadShowsTheFirstPendingStep()
	{
		// Scene 1 and Gate 1 on fresh prefs give a pad with a zero-width settings button, no skill
		// pads and the first pointer shown.
		PlayerPrefs.SetInt("Scene", 1);
		PlayerPrefs.SetInt("Gate", 1);
		Program.Start("sword", "Fight");
		Assert.Equal(0, Find("setting").GetComponent<UIButton>().width);
		Assert.Null(Find("skillPad_1"));
		Assert.Null(Find("skillpad11"));
		Assert.NotNull(Find("point1"));
		// Ending these two tutorials restores the settings button to width 64 and shows skill 2
		// but not skill 3.
		PlayerPrefs.SetInt(TutorialName.WhenFirstGoFight, 0);
		PlayerPrefs.SetInt(TutorialName.WhenPlayerUpgrade2Level, 0);
		Program.Start("sword", "Fight");
		Assert.Equal(64, Find("setting").GetComponent<UIButton>().width);
		Assert.NotNull(Find("skillPad_2"));
		Assert.Null(Find("skillPad_3"));
		// Ending the boss tutorial adds skill 3; the gun pad appears for the long weapon but not
		// the sword.
		PlayerPrefs.SetInt(TutorialName.WhenFirstBossFound, 0);
		Program.Start("sword", "Fight");
		Assert.NotNull(Find("skillPad_3"));
		Assert.Null(Find("skillPad_gun"));
		Program.Start("long", "Fight");
		Assert.NotNull(Find("skillPad_gun"));
	}

	[Fact]
	public void AfterTheFirstRunTheFirstFloorShowsAllSkills()
	{
		// The temp folder holds the prefs file the child process starts from, with these two
		// tutorials already ended.
		string folder = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllText(Path.Combine(folder, "PlayerPrefs.txt"), "FirstOpen=0\nWhenFirstGoFight=0\n");
		ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location) { WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true };
		using Process game = Process.Start(start);
		// Goes from the shop to floor 1 and prints the scene, which must show the first weapon in
		// hand and skill pad 1.
		game.StandardInput.Write("tap BtnGo\ntap Floor1\nshow\n");
		game.StandardInput.Close();
		string shown = game.StandardOutput.ReadToEnd();
		Assert.Contains("weaponInHandName=WEAPON_1", shown);
		Assert.Contains("skillPad_1", shown);
	}

	[Fact]
	public void TutorialWindowsShowOnTheirEventsOnce()
	{
		Program.Start("sword", "Fight");
		// The level-two window appears between 1.9 and 2.1 seconds after its event, and skill 3
		// stays hidden.
		Run("send Control WhenPlayerUpgrade2Level 2", "wait 1.9");
		Assert.Null(Find("WhenPlayerUpgrade2Level"));
		Run("wait 0.2");
		Assert.NotNull(Find("WhenPlayerUpgrade2Level"));
		Assert.Null(Find("skillPad_3"));
		foreach (string tutorial in new[] { "WhenFirstBossFound", "WhenFirstBossShield", "WhenGate3BossShield", "WhenFirstPlayerDieBefore" })
		{
			// WhenGate3BossShield reuses the first boss-shield window.
			string window = tutorial == "WhenGate3BossShield" ? "WhenFirstBossShield" : tutorial;
			Run("send Control " + tutorial);
			Assert.NotNull(Find(window));
			// Once closed, sending the same event again does not reopen the window.
			Run("tap " + window + "Close", "send Control " + tutorial);
			Assert.Null(Find(window));
		}
		// Ten attacks bring up the energy bar tutorial; after it is closed, ten more do not show
		// it again.
		Attack(10);
		Run("tap WhenFirstUseEnergyBarClose");
		Attack(10);
		Assert.Null(Find("WhenFirstUseEnergyBar"));
	}
}
