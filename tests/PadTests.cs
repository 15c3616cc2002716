/*
 * Checks the fight pad's buttons against the player's state: the gun's hold-to-fire and overheat
 * timing, skill 1's charge from attacks, each weapon's skill buttons and cooldowns, the attack
 * button, pausing and resetting cooldowns. Tests start a weapon in the Fight scene, mix taps,
 * presses and timed waits with reads of the player, the ControlManager and button states, and
 * bracket each cooldown's end by waiting just before and just after the expected moment.
 */
using UnityEngine;
using Xunit;
using static PlayerLogicManager;

public class PadTests : GameTest
{
	[Fact]
	public void GunFiresWhileHeldUntilItOverheatsAndNeverWithoutHitPoints()
	{
		Program.Start("sword", "Fight");
		GunCD gun = ControlManager.Instance().gunCd;
		Run("press skillPad_gun");
		// Pressing sets the player's shooting flag and the gun's state together; releasing clears
		// both.
		Assert.True(Player._canShoot && gun.IsShooting);
		Run("release skillPad_gun");
		Assert.False(Player._canShoot || gun.IsShooting);
		// Held for 3.1 seconds the gun overheats and cannot shoot; two more seconds of holding let
		// the player shoot again.
		Run("press skillPad_gun", "wait 3.1");
		Assert.False(Player._canShoot || gun.IsCanShoot);
		Run("wait 2");
		Assert.True(Player._canShoot);
		Run("release skillPad_gun");
		// With no hit points a press must not start shooting.
		Player.HitPoint = 0;
		Run("press skillPad_gun");
		Assert.False(Player._canShoot);
	}

	[Theory]
	[InlineData("sword")]
	[InlineData("long")]
	public void TenAttacksChargeSkillOneAndTheNextPressStartsItsCooldown(string weapon)
	{
		Program.Start(weapon, "Fight");
		// Before any charge, pressing skill 1 only sets the weapon's press flag; the button is not
		// disabled.
		Run("press skillPad_1");
		Assert.True(weapon == "sword" ? Player._swordSkill1ispress : Player._longSkill1ispress);
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, State("skillPad_1"));
		Run("release skillPad_1");
		// Nine attacks are one short of a charge; the tenth sets it.
		Attack(9);
		Assert.False(ControlManager.Instance().isInCharge);
		Attack(1);
		Assert.True(ControlManager.Instance().isInCharge);
		// Using the charge clears it and disables the button under a cooldown overlay, still
		// disabled at 4.9 seconds and ready at 5.1.
		Run("tap skillPad_1");
		Assert.False(ControlManager.Instance().isInCharge);
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, State("skillPad_1"));
		Assert.NotNull(Find("skillPad_1CD"));
		Run("wait 4.9");
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, State("skillPad_1"));
		Run("wait 0.2");
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, State("skillPad_1"));
		Assert.Null(Find("skillPad_1CD"));
	}

	[Theory]
	[InlineData("sword", "skillPad_2", LState.STATE_ATTACK_SKILL, LAction.ACTION_SKILL_4, 7)]
	[InlineData("sword", "skillPad_3", LState.STATE_ATTACK_SKILL, LAction.ACTION_SKILL_5, 8)]
	[InlineData("long", "skillPad_2", LState.STATE_ATTACK_L_SKILL, LAction.ACTION_SKILL_2, 6)]
	[InlineData("long", "skillPad_3", LState.STATE_ATTACK_L_SKILL, LAction.ACTION_SKILL_5, 8)]
	[InlineData("double", "skillPad_1", LState.STATE_ATTACK_D_SKILL, LAction.ACTION_SKILL_1, 5)]
	[InlineData("double", "skillPad_2", LState.STATE_ATTACK_D_SKILL, LAction.ACTION_SKILL_2, 6)]
	[InlineData("double", "skillPad_3", LState.STATE_ATTACK_D_SKILL, LAction.ACTION_SKILL_5, 8)]
	public void SkillButtonsChangeThePlayerAndCoolDown(string weapon, string skill, LState state, LAction action, float cd)
	{
		Program.Start(weapon, "Fight");
		// With attacking blocked the tap is ignored: the player stays idle and the button is not
		// put on cooldown.
		Player._canAttack = false;
		Run("tap " + skill);
		Assert.Equal(LState.STATE_IDLE, Player.state);
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, State(skill));
		Player._canAttack = true;
		Run("tap " + skill);
		Assert.Equal((state, action), (Player.state, Player.action));
		// Only the ACTION_SKILL_5 rows spawn a ball, MovedBall for the double weapon and
		// MissileBall otherwise.
		Assert.Equal(action == LAction.ACTION_SKILL_5, Find(weapon == "double" ? "MovedBall" : "MissileBall") != null);
		// For cd 7 the button is still disabled at 6.9 seconds and normal again at 7.1.
		Run("wait " + (cd - 0.1f));
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, State(skill));
		Run("wait 0.2");
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, State(skill));
	}

	[Theory]
	[InlineData("sword", LState.STATE_ATTACK)]
	[InlineData("long", LState.STATE_ATTACK_L)]
	[InlineData("double", LState.STATE_ATTACK_D)]
	public void AttackButtonPutsThePlayerInItsWeaponsAttack(string weapon, LState state)
	{
		Program.Start(weapon, "Fight");
		Attack(1);
		Assert.Equal((state, LAction.ACTION_ATTACK_NEXT), (Player.state, Player.action));
	}

	[Fact]
	public void PauseHidesTheJoystickAndStopsTimeUntilResumed()
	{
		Program.Start("sword", "Fight");
		// The sword's skillPad_2 starts its seven-second cooldown and the upgrade event queues its
		// window, both before the pause.
		Run("tap skillPad_2", "send Control WhenPlayerUpgrade2Level 2", "tap setting");
		Assert.Null(Find("JoyLeft"));
		// Ten seconds pass while paused, yet the cooldown does not end and the queued window does
		// not appear, so the pause holds these timers.
		Run("wait 10");
		Assert.NotNull(Find("skillPad_2CD"));
		Assert.Null(Find("WhenPlayerUpgrade2Level"));
		// After resuming, 7.1 seconds finish the cooldown and show the window, and the joystick is
		// back.
		Run("send Control ResumeGame", "wait 7.1");
		Assert.NotNull(Find("JoyLeft"));
		Assert.Null(Find("skillPad_2CD"));
		Assert.NotNull(Find("WhenPlayerUpgrade2Level"));
	}

	[Fact]
	public void ResetAllSkillCdReadiesEverythingAndTheCooldownStaysCached()
	{
		Program.Start("sword", "Fight");
		Attack(10);
		// Every skill is used and the gun overheated so the reset has something to clear.
		Run("tap skillPad_1", "tap skillPad_2", "tap skillPad_3", "press skillPad_gun", "wait 3.1", "release skillPad_gun");
		Run("send Control ResetAllSkillCd");
		Assert.True(ControlManager.Instance().gunCd.IsCanShoot);
		Assert.All(new[] { "skillPad_1", "skillPad_2", "skillPad_3" }, s => Assert.Equal(UIButton.CONTROL_STATE.NORMAL, State(s)));
		// Changing Skill4.CD after the reset does not change the next cooldown: Skill4CDtime stays
		// 7.
		Player.Skill4.CD = 1;
		Run("tap skillPad_2");
		Assert.Equal(7, Player.Skill4CDtime);
	}
}
