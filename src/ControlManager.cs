/*
 * Connects the in-fight HUD buttons to the player's logic and runs the first-gate tutorial pads
 * and windows. Start binds one set of three skill handlers, chosen by whether the player holds a
 * sword, a long weapon or neither, and always binds the gun handler. On a press the player can act
 * on, each skill handler switches the player's state, disables the pressed button and starts the
 * cooldown in both the player and the matching cooldown widget. Tutorial steps are gated by the
 * tutorial dictionary, where 1 means still pending. Those steps reveal skill-pad buttons found by
 * name under skill2's parent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keys into the tutorial dictionary; the same strings are passed on to ShopData when a step ends
/// or is checked.
/// </summary>
public static class TutorialName
{
	public static string FirstShop = "FirstShop";
	public static string FirstSkill = "FirstSkill";
	public static string FirstGun = "FirstGun";
	public static string FirstAccessory = "FirstAccessory";
	public static string FirstPowerUp = "FirstPowerUp";
	public static string FirstBank = "FirstBank";
	public static string WhenFirstGoFight = "WhenFirstGoFight";
	public static string WhenPlayerUpgrade2Level = "WhenPlayerUpgrade2Level";
	public static string WhenFirstBossFound = "WhenFirstBossFound";
	public static string WhenFirstBossShield = "WhenFirstBossShield";
	public static string WhenGate3BossShield = "WhenGate3BossShield";
	public static string WhenFirstPlayerDieBefore = "WhenFirstPlayerDieBefore";
	public static string WhenFirstUseEnergyBar = "WhenFirstUseEnergyBar";
	public static string WhenFirstCamera = "WhenFirstCamera";
	public static string WhenFirstOpenBox = "WhenFirstOpenBox";
	public static string WhenFirstGift = "WhenFirstGift";
}
public class ControlManager : MonoBehaviour
{
	public GameObject skill1; public GameObject skill2; public GameObject skill3; public GameObject gunSkill;
	public SkillCD skillCd1; public SkillCD skillCd2; public SkillCD skillCd3; public GunCD gunCd;
	/// <summary>
	/// When true, the next press on a sword or long first skill starts that skill's cooldown and
	/// clears this flag; Start resets it to false.
	/// </summary>
	public bool isInCharge;
	private PlayerLogicManager playerController;
	/// <summary>
	/// Cooldown lengths cached on first use. A value of 0 means not yet read, so the first press
	/// copies the player's skill CD and later presses reuse it. For example, if Skill1.CD reads 5
	/// on the first press, 5 is used from then on.
	/// </summary>
	private float Skill1CD;
	private float Skill2CD;
	private float Skill3CD;
	/// <summary>
	/// Maps a tutorial name to a flag: IsShouldTutorial treats 1 as pending and SetEndTutorial
	/// writes 0. It is loaded by whichever of Instance() or Start runs first, and loaded again by
	/// Start.
	/// </summary>
	public Dictionary<string,int> tutorial;
	//tutorial window
	public UIButton gameseting;
	public WhenPlayerUpgrade2Level WhenPUpgrade2Window;
	public WhenFirstBossFound WhenBossFound;
	public WhenFirstBossShield WhenBossShield;
	public WhenFirstPlayerDieBefore WhenFirstUsingHP;
	public WhenFirstUseEnergyBar WhenFirstUsingSP;
	
	private static ControlManager _instance = null;
	
	/// <summary>
	/// Lazily finds the object tagged Control and loads its tutorial flags, so callers can use it
	/// before Start runs. If no such object exists, GetComponent is called on null and throws.
	/// </summary>
	public static ControlManager Instance ()
	{
		if (_instance == null)
		{
			_instance = GameObject.FindWithTag ("Control").GetComponent<ControlManager>();
			_instance.tutorial = ShopData.Instance.GetTutorialList();
		}
		return _instance;
	}
	
	/// <summary>
	/// Clearing the static lets the next Instance() call find the ControlManager of a newly loaded
	/// scene instead of keeping this destroyed one.
	/// </summary>
	void OnDestroy() { playerController = null;if (_instance != null) { _instance = null; } }
	
	void Start ()
	{
		isInCharge = false;
		playerController = PlayerLogicManager.Instance();
		tutorial = ShopData.Instance.GetTutorialList();
		// HANDSWORD is checked before HANDLONG, so a player with both set gets the sword handlers,
		// and a player with neither gets the double handlers. The choice is made once, here.
		EZInputDelegate[] skills = playerController.HANDSWORD ? new EZInputDelegate[] { SwordSkill1Event, SwordSkill2Event, SwordSkill3Event }
			: playerController.HANDLONG ? new EZInputDelegate[] { LongSkill1Event, LongSkill2Event, LongSkill3Event }
			: new EZInputDelegate[] { DoubleSkill1Event, DoubleSkill2Event, DoubleSkill3Event };
		skill1.GetComponent<UIButton>().AddInputDelegate(skills[0]);
		skill2.GetComponent<UIButton>().AddInputDelegate(skills[1]);
		skill3.GetComponent<UIButton>().AddInputDelegate(skills[2]);
		gunSkill.GetComponent<UIButton>().AddInputDelegate(FireWithGunEvent);
	}
	//////////////////////////////////////////
	///tutorial
	public bool IsShouldTutorial(string n)
    {
    	// The dictionary indexer throws KeyNotFoundException for a name missing from the list
    	// rather than returning false.
    	return tutorial[n] == 1;
    }
	
	public void SetEndTutorial(string n)
	{
		// Ends the step locally at once, so later IsShouldTutorial checks this session return
		// false, then hands the name to ShopData.
		tutorial[n] = 0;
		ShopData.Instance.IsFirstOpen(n);
	}
	
	public void ResetAllSkillCd()
    {
        gunCd.ResetGunCd();
        skillCd1.ResetSkillCd();
        skillCd2.ResetSkillCd();
        skillCd3.ResetSkillCd();
    }
	
	/// <summary>
	/// PRESS, DRAG and NO_CHANGE all count as the button being held, so shooting continues while
	/// the finger stays on it. Any other event, such as a release, clears both the player's shot
	/// flag and the gun widget's shooting state.
	/// </summary>
	public void FireWithGunEvent (ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS || ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG || ptr.evt == POINTER_INFO.INPUT_EVENT.NO_CHANGE)
		{
			// While the button is held, a dead player or a gun that cannot shoot yet only blocks
			// the player's shot; gunCd.IsShooting is left as it was.
			if (playerController.HitPoint > 0)
			{
				if (gunCd.IsCanShoot)
				{
					playerController._canShoot = true;
					gunCd.IsShooting = true;
				}
				else
				{
					playerController._canShoot = false;
				}
		    }
			else
			{
				playerController._canShoot = false;
			}
		}
		else
		{
			playerController._canShoot = false;
			gunCd.IsShooting = false;
		}
	}
	
	/// <summary>
	/// Charge-style skill: a press sets the held flag and any other event clears it. The cooldown
	/// starts only if isInCharge is already set when the press arrives; using it clears the flag
	/// and disables the button.
	/// </summary>
	public void SwordSkill1Event (ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			playerController._swordSkill1ispress = true;
			if (isInCharge)
			{
				playerController.Skill1isCD = false;
				if (Skill1CD == 0)
				{
					Skill1CD = playerController.Skill1.CD;
				}
			    playerController.Skill1CDtime = Skill1CD;
			    skillCd1.SetSkillCDTime(Skill1CD);
			    isInCharge = false;
			    ptr.targetObj.gameObject.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
		}
		else
		{
			playerController._swordSkill1ispress = false;
		}
	}
	
	/// <summary>
	/// The sword's second button drives the player's Skill4 slot with ACTION_SKILL_4, but caches
	/// into Skill2CD and updates skillCd2. Events other than a press, or a press while _canAttack
	/// is false, do nothing.
	/// </summary>
	public void SwordSkill2Event (ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && playerController._canAttack)
		{
			playerController.ChangeState(PlayerLogicManager.LState.STATE_ATTACK_SKILL, PlayerLogicManager.LAction.ACTION_SKILL_4);
			ptr.targetObj.gameObject.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
			playerController.Skill4isCD = false;
			if (Skill2CD == 0)
			{
				Skill2CD = playerController.Skill4.CD;
			}
		    playerController.Skill4CDtime = Skill2CD; skillCd2.SetSkillCDTime(Skill2CD);
		} 
	}
	
	/// <summary>
	/// The third button maps to the player's Skill5 slot in every weapon set, with Skill3CD as its
	/// cache and skillCd3 as its widget.
	/// </summary>
	public void SwordSkill3Event (ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && playerController._canAttack)
		{
			playerController.ChangeState(PlayerLogicManager.LState.STATE_ATTACK_SKILL, PlayerLogicManager.LAction.ACTION_SKILL_5);
			ptr.targetObj.gameObject.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
			playerController.Skill5isCD = false;
			if (Skill3CD == 0)
            {
                Skill3CD = playerController.Skill5.CD;
            }
		    playerController.Skill5CDtime = Skill3CD; skillCd3.SetSkillCDTime(Skill3CD);
		}
	}
	
	/// <summary>
	/// Same flow as SwordSkill1Event but sets the long-weapon held flag; both share Skill1CD and
	/// skillCd1.
	/// </summary>
	public void LongSkill1Event (ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			playerController._longSkill1ispress = true;
			if (isInCharge)
			{
				playerController.Skill1isCD = false;
                if (Skill1CD == 0)
                {
                    Skill1CD = playerController.Skill1.CD;
                }
			    playerController.Skill1CDtime = Skill1CD;
			    skillCd1.SetSkillCDTime(Skill1CD);isInCharge = false;
			    ptr.targetObj.gameObject.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
		}
		else
		{
			playerController._longSkill1ispress = false;
		}
	}
	
	/// <summary>
	/// The long weapon's second skill uses the L_SKILL state with the player's Skill2 slot.
	/// Skill2CD therefore caches Skill2.CD here but Skill4.CD in the sword set, depending on which
	/// set Start bound.
	/// </summary>
	public void LongSkill2Event (ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && playerController._canAttack)
		{
			playerController.ChangeState(PlayerLogicManager.LState.STATE_ATTACK_L_SKILL,PlayerLogicManager.LAction.ACTION_SKILL_2);
			ptr.targetObj.gameObject.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
			playerController.Skill2isCD = false;
            if (Skill2CD == 0)
            {
                Skill2CD = playerController.Skill2.CD;
            }
		    playerController.Skill2CDtime = Skill2CD;
		    skillCd2.SetSkillCDTime(Skill2CD);
		}
	}
	
	public void LongSkill3Event (ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && playerController._canAttack)
		{
			playerController.ChangeState(PlayerLogicManager.LState.STATE_ATTACK_L_SKILL, PlayerLogicManager.LAction.ACTION_SKILL_5);
			ptr.targetObj.gameObject.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
			playerController.Skill5isCD = false;
			if (Skill3CD == 0)
			{
				Skill3CD = playerController.Skill5.CD;
			}
			playerController.Skill5CDtime = Skill3CD;skillCd3.SetSkillCDTime(Skill3CD); 
		}
	}
	
	/// <summary>
	/// Unlike the sword and long first skills, the double-weapon first skill fires on a plain
	/// press, with no charge step and no held flag.
	/// </summary>
	public void DoubleSkill1Event (ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && playerController._canAttack)
		{
            playerController.ChangeState(PlayerLogicManager.LState.STATE_ATTACK_D_SKILL,PlayerLogicManager.LAction.ACTION_SKILL_1);
			ptr.targetObj.gameObject.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
			playerController.Skill1isCD = false;
			if (Skill1CD == 0)
			{
				Skill1CD = playerController.Skill1.CD;
			}
			playerController.Skill1CDtime = Skill1CD; skillCd1.SetSkillCDTime(Skill1CD);
		}
	}
	
	public void DoubleSkill2Event (ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && playerController._canAttack)
		{
            playerController.ChangeState(PlayerLogicManager.LState.STATE_ATTACK_D_SKILL,PlayerLogicManager.LAction.ACTION_SKILL_2);
			ptr.targetObj.gameObject.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
			playerController.Skill2isCD = false;
			if (Skill2CD == 0)
			{
				Skill2CD = playerController.Skill2.CD;
			}
			playerController.Skill2CDtime = Skill2CD;skillCd2.SetSkillCDTime(Skill2CD); 
		}
	}
	
	public void DoubleSkill3Event (ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && playerController._canAttack)
		{
            playerController.ChangeState(PlayerLogicManager.LState.STATE_ATTACK_D_SKILL,PlayerLogicManager.LAction.ACTION_SKILL_5);
			ptr.targetObj.gameObject.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
			playerController.Skill5isCD = false;
			if (Skill3CD == 0)
			{
				Skill3CD = playerController.Skill5.CD;
			}
			playerController.Skill5CDtime = Skill3CD;skillCd3.SetSkillCDTime(Skill3CD);
		}
	}
	
	/// <summary>
	/// Basic attacks each request the next combo step in the attack state for their weapon kind,
	/// and only while the player can attack.
	/// </summary>
	public void SwordAttack ()
	{
		if (playerController._canAttack)
		{
			playerController.ChangeState(PlayerLogicManager.LState.STATE_ATTACK,PlayerLogicManager.LAction.ACTION_ATTACK_NEXT);
		}
	}
	
	public void LongAttack ()
	{
		if (playerController._canAttack)
		{
			playerController.ChangeState(PlayerLogicManager.LState.STATE_ATTACK_L,PlayerLogicManager.LAction.ACTION_ATTACK_NEXT);
		}
	}
	
	public void DoubleAttack ()
	{
		if (playerController._canAttack)
		{
			playerController.ChangeState(PlayerLogicManager.LState.STATE_ATTACK_D,PlayerLogicManager.LAction.ACTION_ATTACK_NEXT);
		}
	}
    
    /// <summary>
    /// Time.timeScale 0 halts time-scaled movement and WaitForSeconds coroutines such as
    /// Player2Level until ResumeGame sets it back to 1. The left joystick is hidden first if one is
    /// assigned.
    /// </summary>
    public void PauseGame ()
	{
        if (PlayerLogicManager.Instance().moveJoyLeft != null)
        {
            PlayerLogicManager.Instance().moveJoyLeft.SetActive(false);
        }
		Time.timeScale = 0;
	}
    
    public void ResumeGame ()
	{
        PlayerLogicManager.Instance().ResumeJoy();
		Time.timeScale = 1;
    }
	
	/// <summary>
	/// Hides the three skill buttons, the gun button and each active UIButton under skill2's parent
	/// whose name contains lowercase "skillpad". Without the true argument, already inactive
	/// buttons are not returned, and Contains is case-sensitive.
	/// </summary>
	public void Level1Pad()
	{
		skill1.SetActive(false);skill2.SetActive(false);skill3.SetActive(false);gunSkill.SetActive(false);
		foreach (UIButton b in skill2.transform.parent.GetComponentsInChildren<UIButton>())
        {
            if (b.name.Contains("skillpad"))
            {
            	b.gameObject.SetActive(false);
            }
        }
	}
	
	/// <summary>
	/// Only gate 1, floor 1 with WEAPON_1 counts; "Scene" holds the gate and "Gate" the floor, as
	/// ControllerChallege stores them. There, a pending WhenFirstGoFight step shrinks the settings
	/// button to zero size and returns true. Failing that, a first open per GameGlobal returns
	/// true; otherwise all pads are shown and false is returned. Anywhere else it returns false
	/// with no change.
	/// </summary>
	public bool FirstGateTutorial()
    {
        if (PlayerPrefs.GetInt("Scene") == 1 && PlayerPrefs.GetInt("Gate") == 1 && PlayerLogicManager.Instance().weaponInHandName == "WEAPON_1")
    	{
    		if (IsShouldTutorial(TutorialName.WhenFirstGoFight))
            {
                gameseting.height = 0; gameseting.width = 0;
                return true;
            }
            else if (GameGlobal.IsFirstOpen())
    		{
    			return true;
    		}
            else
    		{
    			ShowAllSkillPoint(); //because people will not know the skill he has.
    		}
    	}
        return false;
    }
    
    public void ShowPad ()
	{
		// Nothing happens unless FirstGateTutorial returns true. Then only the earliest pending
		// stage applies: the bare pad while the level-2 step is pending, then ShowSkillPad's set,
		// then ShowBigSkillPad's larger set.
		if (!FirstGateTutorial()) //if false, that's mean it don't need pad
        {
        	return;
        }
        if (IsShouldTutorial(TutorialName.WhenPlayerUpgrade2Level))
        {
        	Level1Pad();
        }
        else if (IsShouldTutorial(TutorialName.WhenFirstBossFound))
        {
			ShowSkillPad();
        }
        else if (IsShouldTutorial(TutorialName.WhenFirstBossShield))
        {
        	ShowBigSkillPad();
        }
	}
	
    /// <summary>
    /// The true argument includes inactive buttons, so hidden pads can be switched back on. Names
    /// containing "point" are left in their current state.
    /// </summary>
    void ShowSkillPad()
    {
    	foreach (UIButton b in skill2.transform.parent.GetComponentsInChildren<UIButton>(true))
        {
            if (b.name.Contains("skillpad31") || b.name.Contains("skillpad51") || b.name == "skillPad_gun" || b.name == "skillPad_3")
            {
            	b.gameObject.SetActive(false);
            }
            else
            {
            	if (!b.name.Contains("point"))
    			{
                    b.gameObject.SetActive(true);
    			}
    		}
        }
    }
	
	/// <summary>
	/// Only exactly level 2 triggers, and only while that step is pending; Player2Level delays the
	/// reveal by two seconds of scaled time.
	/// </summary>
	public void WhenPlayerUpgrade2Level(int level)
    {
    	if (level == 2 && IsShouldTutorial(TutorialName.WhenPlayerUpgrade2Level))
        {
        	StartCoroutine(Player2Level());
        }
    }
    
	public IEnumerator Player2Level()
	{
		yield return new WaitForSeconds(2f);
		ShowSkillPad();
        WhenPUpgrade2Window.Show();
	}
	
	/// <summary>
	/// ShowBigSkillPad also reveals the 51 pad and pad 3, which ShowSkillPad hides.
	/// </summary>
	public void WhenFirstBossFound()
	{
		if (IsShouldTutorial(TutorialName.WhenFirstBossFound))
		{
			ShowBigSkillPad();
            WhenBossFound.Show();
		}
	}
	
	/// <summary>
	/// Shows every button under skill2's parent, inactive ones included, except names containing
	/// "point" or "CD", which keep their state.
	/// </summary>
	void ShowAllSkillPoint()
	{
		foreach (UIButton b in skill2.transform.parent.GetComponentsInChildren<UIButton>(true))
        {
        	if (!b.name.Contains("point") && !b.name.Contains("CD"))
        	{
        		b.gameObject.SetActive(true);
        	}
        }
	}
	
	void ShowBigSkillPad()
	{
        foreach (UIButton b in skill2.transform.parent.GetComponentsInChildren<UIButton>(true))
        {
            if (b.name.Contains("skillpad31") || b.name == "skillPad_gun")
            {
            	b.gameObject.SetActive(false);
            }
            else
            {
            	if (!b.name.Contains("point") && !b.name.Contains("CD"))
    			{
                    b.gameObject.SetActive(true);
    			}
    		}
        }
	}
	
	/// <summary>
	/// Reveals the full pad before the boss-shield window; this is the stage after ShowSkillPad and
	/// ShowBigSkillPad.
	/// </summary>
	public void WhenFirstBossShield()
    {
    	if (IsShouldTutorial(TutorialName.WhenFirstBossShield))
        {
        	ShowAllSkillPoint();
            WhenBossShield.Show();
        }
    }
    
    /// <summary>
    /// Gate 3 uses the same window object through Gate3BossShow, but has its own pending flag.
    /// </summary>
    public void WhenGate3BossShield()
    {
		if (IsShouldTutorial(TutorialName.WhenGate3BossShield))
        {
            WhenBossShield.Gate3BossShow();
        }
    }
    
    public void WhenFirstPlayerDieBefore()
    {
    	if (IsShouldTutorial(TutorialName.WhenFirstPlayerDieBefore))
        {
            WhenFirstUsingHP.Show();
        }
    }
    
    public void WhenFirstUseEnergyBar()
    {
    	if (IsShouldTutorial(TutorialName.WhenFirstUseEnergyBar))
        {
            WhenFirstUsingSP.Show();
        }
    }
    
    /// <summary>
    /// Returns ShopData's IsFirstOpen result for the key; these two steps read ShopData directly
    /// instead of the local dictionary.
    /// </summary>
    public bool WhenFirstOpenBox()
    {
    	return ShopData.Instance.IsFirstOpen(TutorialName.WhenFirstOpenBox);
    }
    
    public bool WhenFirstGift()
    {
    	return ShopData.Instance.IsFirstOpen(TutorialName.WhenFirstGift);
    }
}
