// The start: builds the "Shop" and "Fight" scenes as the editor would hold them, then does one
// command a line from standard input, running one frame before the first command and after each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;
using INPUT_EVENT = POINTER_INFO.INPUT_EVENT;

/// <summary>
/// Drives the game from text: the scene is rebuilt by hand whenever the loaded level name changes,
/// and each input line becomes button events, a message, an activation or a run of timed frames.
/// </summary>
public static class Program
{
	/// <summary>
	/// Index of the weapon in hand: 0 sword, 1 long, 2 double; BuildFight reads it to pick the
	/// weapon name, the skill ball and the attack method.
	/// </summary>
	static int weapon;
	/// <summary>
	/// Name of the level whose objects were last built; Frame rebuilds whenever the loaded level
	/// differs from it, and null forces a rebuild.
	/// </summary>
	static string built;
	/// <summary>
	/// Every object made by Make, keyed by name, so that "open" can reach hidden objects that
	/// GameObject.Find skips; a repeated name keeps the last object made.
	/// </summary>
	static Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
	/// <summary>
	/// Buttons pressed and not yet released; Frame feeds each one NO_CHANGE before the frame runs.
	/// </summary>
	static List<UIButton> held = new List<UIButton>();

	public static void Main(string[] args)
	{
		// With no argument the player holds the sword and starts in the shop.
		Start(args.Length > 0 ? args[0] : "sword", "Shop");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.Write(Run(line));
		}
	}

	/// <summary>Loads the level with the weapon in hand (sword, long or double) and runs its first frame.</summary>
	public static void Start(string weaponInHand, string level)
	{
		// An unknown name gives IndexOf -1, which Math.Max turns into 0: "double" gives 2, but
		// "axe" falls back to the sword.
		weapon = Math.Max(0, Array.IndexOf(new[] { "sword", "long", "double" }, weaponInHand));
		// Cleared so that Frame rebuilds even when the same level is loaded again, since LoadLevel
		// has just destroyed all of its objects.
		built = null;
		Application.LoadLevel(level);
		// A zero-second frame that builds the scene and lets each active behaviour run Start and a
		// first Update.
		Frame(0);
	}

	/// <summary>Does one command and runs a frame; returns what it prints.</summary>
	public static string Run(string line)
	{
		// Runs of spaces count as one separator, so leading or doubled spaces do not shift the
		// words.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		// Find sees only active objects in the scene, so a hidden object gives no target and the
		// commands that need one report that they cannot run.
		GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
		UIButton button = target?.GetComponent<UIButton>();
		string output = "";
		if (command == "show")
		{
			// Built before this command's frame, so it shows the state left by the previous frame.
			output = Show();
		}
		else if (command == "wait")
		{
			// Waits in frames of 0.1 s: "wait 2" runs 20 frames and "wait 0.34" rounds 3.4 to 3;
			// zero or a negative time runs none.
			for (int i = (int)Math.Round(float.Parse(words[1]) * 10); i > 0; i--)
			{
				Frame(0.1f);
			}
		}
		else if (command == "open" && objects.ContainsKey(words[1]))
		{
			// Activates by name through the objects map, which also holds objects that are hidden
			// or sit under hidden parents.
			objects[words[1]].SetActive(true);
		}
		else if (command == "send" && target != null)
		{
			// The optional fourth word is parsed as an int and passed to each component's method
			// of that name; without it null is passed, and a method with no parameter ignores the
			// value.
			target.SendMessage(words[2], words.Length > 3 ? int.Parse(words[3]) : null);
		}
		else if (button != null && (command == "tap" || command == "press"))
		{
			// Both tap and press begin with PRESS; only the TAP that follows makes the button call
			// its scripted method.
			Input(button, INPUT_EVENT.PRESS);
			if (command == "tap")
			{
				Input(button, INPUT_EVENT.TAP);
			}
		}
		else if (button != null && command == "release")
		{
			// Taken off the held list before RELEASE, so the frame below sends it no more
			// NO_CHANGE; if the button was added twice, only one entry goes.
			held.Remove(button);
			Input(button, INPUT_EVENT.RELEASE);
		}
		else
		{
			// Reached by an unknown command, a target that is missing or has no button, or "open"
			// of a name never made.
			output = "cannot: " + line + "\n";
		}
		// Every command ends with a zero-second frame, so objects it activated, or a level it
		// loaded, get their Start and Update at once.
		Frame(0);
		// A held button gets NO_CHANGE from the frame after the one it was pressed in.
		if (command == "press" && button != null)
		{
			held.Add(button);
		}
		return output;
	}

	static void Input(UIButton button, INPUT_EVENT evt)
	{
		// A fresh pointer that carries only the event; the button fills in targetObj itself.
		POINTER_INFO ptr = new POINTER_INFO { evt = evt };
		button.OnInput(ref ptr);
	}

	static void Frame(float seconds)
	{
		// A level loaded by game code has only been cleared at this point and is built here: a tap
		// that loads Fight gets the Fight objects in the frame right after it.
		if (Application.loadedLevelName != built)
		{
			built = Application.loadedLevelName;
			// The old map and the held buttons point into the destroyed scene, so both are emptied
			// before building.
			objects.Clear();
			held.Clear();
			if (built == "Fight")
			{
				BuildFight();
			}
			else
			{
				BuildShop();
			}
		}
		// Held buttons receive NO_CHANGE before the scene's Updates and coroutines run in this
		// frame.
		foreach (UIButton button in held)
		{
			Input(button, INPUT_EVENT.NO_CHANGE);
		}
		Application.RunFrame(seconds);
	}

	/// <summary>Each active object under its parent: its text, its button state and size, and the game's components' public values.</summary>
	static string Show()
	{
		StringBuilder text = new StringBuilder();
		// Only active objects come back and only roots start a walk, so each printed object is
		// reached through its active parents.
		foreach (GameObject g in Object.FindObjectsOfType(typeof(GameObject)))
		{
			if (g.transform.parent == null)
			{
				Show(g, "", text);
			}
		}
		return text.ToString();
	}

	static void Show(GameObject g, string indent, StringBuilder text)
	{
		text.Append(indent + g.name);
		SpriteText sprite = g.GetComponent<SpriteText>();
		UIButton button = g.GetComponent<UIButton>();
		// A button line reads like: attack [NORMAL 64x64]; an object with a SpriteText shows its
		// quoted text first.
		text.Append(sprite != null ? " \"" + sprite.Text + "\"" : "").Append(button != null ? $" [{button.controlState} {button.width}x{button.height}]" : "");
		// Only behaviours from the assembly that defines ControlManager are listed with their
		// fields.
		foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>().Where(m => m.GetType().Assembly == typeof(ControlManager).Assembly))
		{
			// Reference fields are left out, so only numbers, flags, enums and strings are
			// printed, e.g. EnemyController{HitPoint=100}.
			IEnumerable<FieldInfo> fields = m.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType.IsValueType || f.FieldType == typeof(string));
			text.Append(" " + m.GetType().Name + "{" + string.Join(" ", fields.Select(f => f.Name + "=" + f.GetValue(m))) + "}");
		}
		text.AppendLine();
		for (int i = 0; i < g.transform.childCount; i++)
		{
			// A hidden child is skipped together with everything below it.
			if (g.transform.GetChild(i).gameObject.activeSelf)
			{
				Show(g.transform.GetChild(i).gameObject, indent + "  ", text);
			}
		}
	}

	/// <summary>
	/// The object joins the scene unless it is parented under a prefab, and is registered by name
	/// for "open".
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.SetActive(active);
		objects[name] = g;
		return g;
	}

	/// <summary>
	/// The tag equals the name, so FindWithTag and the Instance lookups that use the tag find the
	/// object.
	/// </summary>
	static GameObject Tagged(string name)
	{
		GameObject g = Make(name);
		g.tag = name;
		return g;
	}

	static SpriteText Text(string name, GameObject parent)
	{
		return Make(name, parent).AddComponent<SpriteText>();
	}

	/// <summary>
	/// A 64 by 64 button; when a script and a method are given, a TAP calls that method on the
	/// script.
	/// </summary>
	static UIButton Button(string name, GameObject parent, MonoBehaviour script = null, string method = null, bool active = true)
	{
		UIButton button = Make(name, parent, active).AddComponent<UIButton>();
		button.scriptWithMethodToInvoke = script;
		button.methodToInvoke = method;
		button.width = button.height = 64;
		return button;
	}

	static void BuildShop()
	{
		GameObject shop = Make("ShopInit");
		shop.AddComponent<ShopInit>().SoundTap = shop.AddComponent<AudioSource>();

		MoneyBar bar = Make("MoneyBar").AddComponent<MoneyBar>();
		bar.StoneNum = Text("StoneNum", bar.gameObject);
		bar.CoinNum = Text("CoinNum", bar.gameObject);
		bar.stoneNumFly = Text("StoneNumFly", bar.gameObject).gameObject;
		bar.coinNumFly = Text("CoinNumFly", bar.gameObject).gameObject;
		// Both fly numbers carry AutoUp and start hidden.
		foreach (GameObject fly in new[] { bar.stoneNumFly, bar.coinNumFly })
		{
			fly.AddComponent<AutoUp>();
			fly.SetActive(false);
		}

		// A prefab: kept out of the scene, so no lifecycle runs on it and Find skips it, and it is
		// not in the objects map, though the children that Text makes under it are.
		GameObject row = new GameObject("AchievementItem", true);
		AchievementItem item = row.AddComponent<AchievementItem>();
		item.TxtName = Text("TxtName", row);
		item.Target = Text("Target", row);
		item.TargetCount = Text("TargetCount", row);
		item.Points = Text("Points", row);
		item.NowCount = Text("NowCount", row);
		item.IsGotIt = Make("IsGotIt", row);
		ControllerAchievementList achievements = Make("Achievements").AddComponent<ControllerAchievementList>();
		achievements.itemPrefab = row;
		achievements.list = Make("AchievementList", achievements.gameObject).AddComponent<UIScrollList>();

		GameObject stage = new GameObject("ChallegeItem", true);
		ChallegeData data = stage.AddComponent<ChallegeData>();
		data.CName = Text("CName", stage);
		data.textHandler = data.CName.gameObject.AddComponent<TextHandler>();
		data.BtnGo = Button("BtnGo", stage);
		data.Img = new[] { Button("Img1", stage, null, null, false), Button("Img2", stage, null, null, false) };
		data.ImgLock = Make("ImgLock", stage, false);
		data.ImgNew = Make("ImgNew", stage, false);
		data.ComingSoon = Make("ComingSoon", stage, false);
		GameObject challege = Make("Challege");
		ControllerChallege stages = challege.AddComponent<ControllerChallege>();
		stages.ClickEvent = challege.AddComponent<ClickOnMe>();
		// The floor panel starts hidden; the floors, the effect and the item text sit under it, so
		// they show only once it is opened.
		stages.ClickEvent.FloorPanel = Make("FloorPanel", null, false);
		stages.ChallegeItem = stage;
		stages.ChallegeList = Make("ChallegeList", challege).AddComponent<UIScrollList>();
		// Buttons Floor1 to Floor10, in that order in the array.
		stages.floors = Enumerable.Range(1, 10).Select(i => Button("Floor" + i, stages.ClickEvent.FloorPanel).gameObject).ToArray();
		stages.effect = Make("Effect", stages.ClickEvent.FloorPanel, false);
		challege.AddComponent<ControllerFloor>().GoodItem = Text("GoodItem", stages.ClickEvent.FloorPanel);
		ControllerSkill skill = challege.AddComponent<ControllerSkill>();
		skill.UpgradeTip = Make("UpgradeTip", null, false);
		skill.SkillPanel = Make("SkillPanel", null, false);
		// Both tip buttons call their methods on the ControllerChallege component, stages, on a
		// TAP.
		Button("TipNo", skill.UpgradeTip, stages, "TipUpgradeNo");
		Button("TipUpgrade", skill.UpgradeTip, stages, "UpgradeSkill");

		GameObject day = new GameObject("DayItem", true);
		day.AddComponent<Renderer>();
		Make("Today", day, false);
		ControllerDayList days = Make("DayList").AddComponent<ControllerDayList>();
		days.itemPrefab = day;
		days.DayGive = Make("DayGive");
		days.list = Make("DayScroll", days.DayGive).AddComponent<UIScrollList>();
		GameObject player = Tagged("ShowPlayerMgr");
		player.AddComponent<ShowPlayerManage>().PlayerModel = Make("PlayerModel", player);
	}

	static void BuildFight()
	{
		// Tagged Player so that PlayerLogicManager.Instance can find it.
		PlayerLogicManager player = Tagged("Player").AddComponent<PlayerLogicManager>();
		player.HitPoint = player.MaxHitPoint = 100;
		player.PlayerDamage = 10;
		player.Skill1 = new SkillData { CD = 5, SkillDamage = 2, SkillDamageAdd = 5 };
		player.Skill2 = new SkillData { CD = 6, SkillDamage = 2, SkillDamageAdd = 5 };
		player.Skill4 = new SkillData { CD = 7, SkillDamage = 2, SkillDamageAdd = 5 };
		player.Skill5 = new SkillData { CD = 8, SkillDamage = 2, SkillDamageAdd = 5 };
		player.moveJoyLeft = Make("JoyLeft");
		// WEAPON_1 for the sword, WEAPON_2 for the long weapon, WEAPON_3 for the double.
		player.weaponInHandName = "WEAPON_" + (weapon + 1);
		player.HANDSWORD = weapon == 0;
		player.HANDLONG = weapon == 1;
		// The double weapon gets a MovedBall and the others a MissileBall; the ball is a prefab,
		// so it stays out of the scene until it is copied, and it gets the component named like
		// itself.
		player.SkillBall = new GameObject(weapon == 2 ? "MovedBall" : "MissileBall", true);
		player.SkillBall.AddComponent(player.SkillBall.name);
		player.SkillBall.AddComponent<WeaponBase>().Damage = 10;

		GameObject control = Tagged("Control");
		ControlManager manager = control.AddComponent<ControlManager>();
		manager.gunCd = control.AddComponent<GunCD>();
		manager.gunCd.ShootTime = 3;
		manager.gunCd.CoolTime = 2;
		GameObject pad = Make("Pad");
		manager.skill1 = Button("skillPad_1", pad).gameObject;
		manager.skill2 = Button("skillPad_2", pad).gameObject;
		manager.skill3 = Button("skillPad_3", pad).gameObject;
		manager.gunSkill = Button("skillPad_gun", pad).gameObject;
		// The attack button calls the attack method for the weapon in hand: weapon 1 gives
		// LongAttack.
		Button("attack", pad, manager, new[] { "SwordAttack", "LongAttack", "DoubleAttack" }[weapon]);
		foreach (string name in new[] { "skillpad11", "skillpad41", "skillpad51", "skillpad31", "point1" })
		{
			Button(name, pad);
		}
		manager.skillCd1 = Cooldown(manager.skill1, pad);
		manager.skillCd2 = Cooldown(manager.skill2, pad);
		manager.skillCd3 = Cooldown(manager.skill3, pad);
		// A root button named setting that calls PauseGame on the ControlManager.
		manager.gameseting = Button("setting", null, manager, "PauseGame");
		// Each tutorial window starts hidden and has its own close button.
		manager.WhenPUpgrade2Window = Window<WhenPlayerUpgrade2Level>();
		manager.WhenBossFound = Window<WhenFirstBossFound>();
		manager.WhenBossShield = Window<WhenFirstBossShield>();
		manager.WhenFirstUsingHP = Window<WhenFirstPlayerDieBefore>();
		manager.WhenFirstUsingSP = Window<WhenFirstUseEnergyBar>();

		SceneManager scene = Tagged("SceneManager").AddComponent<SceneManager>();
		scene.diamandValue = Text("diamandValue", scene.gameObject);
		scene.BuyMoreTip = Make("BuyMoreTip", null, false);

		// The losing panel starts hidden, with Revive and GiveUp buttons that call its click
		// methods.
		LosingManager losing = Make("LosingManager", null, false).AddComponent<LosingManager>();
		losing.gemNum = Text("gemNum", losing.gameObject);
		Button("Revive", losing.gameObject, losing, "ClickRevive");
		Button("GiveUp", losing.gameObject, losing, "ClickGiveUp");

		// Enemies sit on the x axis at 4, 10 and 200, all tagged Enemy with 100 hit points; a
		// radius of 5 around the origin reaches only Enemy1.
		float[] distances = { 4, 10, 200 };
		for (int i = 0; i < distances.Length; i++)
		{
			GameObject enemy = Make("Enemy" + (i + 1));
			enemy.tag = "Enemy";
			enemy.transform.position = new Vector3(distances[i], 0, 0);
			enemy.AddComponent<EnemyController>().HitPoint = 100;
		}
	}

	/// <summary>
	/// The overlay is a hidden button named after the skill plus CD, e.g. skillPad_1CD, and it
	/// points back to the skill's button.
	/// </summary>
	static SkillCD Cooldown(GameObject skill, GameObject pad)
	{
		SkillCD overlay = Button(skill.name + "CD", pad, null, null, false).gameObject.AddComponent<SkillCD>();
		overlay.SkillButton = skill.GetComponent<UIButton>();
		return overlay;
	}

	/// <summary>
	/// The window object is named after its type and starts hidden; its close button, e.g.
	/// WhenFirstBossFoundClose, calls Close on it.
	/// </summary>
	static T Window<T>() where T : TutorialWindow
	{
		T window = Make(typeof(T).Name, null, false).AddComponent<T>();
		Button(typeof(T).Name + "Close", window.gameObject, window, "Close");
		return window;
	}
}
