/*
 * Reads and writes the static GlobalData and LevelData fields directly, then shows them through
 * tk2d text meshes and sprite scales. FirstInitUI must run once after the board exists: it finds
 * the hero objects by name, hides the panels and mirrors the carried items from GlobalData. After
 * that the board calls the Update and Show methods as events happen. A mob's death runs
 * UpdateLifeMob, which hands out rewards and then goes through PlayerLevelUp or straight to
 * UpdatePlayerStats. The hero's death runs once from UpdateLife, guarded by alreadyDead, and opens
 * the death panel two seconds later through a coroutine.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The puzzle board's HUD and dialogs (scene DungeonBoard, beside GameManager): life, mana and XP
/// bars, stats with their bonus, gold and piety, keys, the carried spells, chicken and mana
/// charms, bought items and blessings, number pop-ups, the shop, temple, info-sign and help panels,
/// and the victory and death screens.
/// </summary>
public class UIManager : MonoBehaviour
{
	/// <summary>
	/// Nothing in this class assigns these public fields, so they must be set on the component in
	/// the scene, or the calls that use them fail.
	/// </summary>
	public tk2dTextMesh playerHP, playerMana, playerGold, playerPiety, playerLevel, playerXP;
	public tk2dTextMesh playerATT, playerDEF, playerATTBonus, playerDEFBonus, playerATTTotal, playerDEFTotal;
	public tk2dTextMesh keyText1, keyText2, keyText3, spellText, chickenText, manaCharmText, benedictionText;
	public tk2dTextMesh mobHP, mobATT, mobDEF, infoText, messageText;
	public GameObject lifeBar1, manaBar1, XPBar1;
	public GameObject iceActivated, wallActivated, cureActivated;
	public GameObject poisonIcon, weaknessIcon, weaponIcon, armor1Icon, armor2Icon;
	public GameObject victoryPanel, deathPanel, fadePanel;

	/// <summary>
	/// These are found by name in FirstInitUI; player is looked up again in UpdateLife if it is
	/// missing.
	/// </summary>
	private GameObject player, playerLifeBar;
	/// <summary>
	/// Set on the first death and never cleared in this class, so the death sequence runs at most
	/// once for this component.
	/// </summary>
	private bool alreadyDead;
	private int helpPage;
	/// <summary>
	/// The last cell string shown; refreshInfo compares against it to leave the text alone while
	/// the cursor stays over the same content.
	/// </summary>
	private string hovered = string.Empty;

	/// <summary>
	/// Call it after the board and hero exist, because "player" and "PlayerLifeBar" are looked up
	/// by name; the icons follow the GlobalData flags, so a reloaded save point shows what was
	/// already bought.
	/// </summary>
	public void FirstInitUI()
	{
		player = GameObject.Find("player");
		playerLifeBar = GameObject.Find("PlayerLifeBar");
		victoryPanel.SetActive(false);
		deathPanel.SetActive(false);
		fadePanel.SetActive(false);
		iceActivated.SetActive(false);
		wallActivated.SetActive(false);
		cureActivated.SetActive(false);
		weaponIcon.SetActive(GlobalData.buyItem1);
		armor1Icon.SetActive(GlobalData.buyItem2);
		armor2Icon.SetActive(GlobalData.buyItem3);
		if (GlobalData.buyItem4) ShowPotion();
		poisonIcon.SetActive(GlobalData.isPoisoned);
		weaknessIcon.SetActive(GlobalData.WEAKNESS_FORCE > 0);
		ShowKey(1);
		ShowKey(2);
		ShowKey(3);
		ShowCounters();
		ShowBenediction();
		// Runs last, so the clamped gold and piety and the attack and defence totals are computed
		// once the counters are shown.
		UpdatePlayerStats();
	}

	// Hover info: what stands on the cell under the cursor.
	public void refreshInfo()
	{
		// A dark cell reports "dark" instead of its object, so hovering does not reveal what it
		// hides; boardX and boardY must be inside both layers.
		string cell = LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] ? "dark" : LevelData.dataObjectsLayer[GlobalData.boardX, GlobalData.boardY];
		if (cell == hovered) return;
		hovered = cell;
		// Cells are dash-separated: "MOB-2-7" gives type 2 and level 7, and "ITEM-23" gives item
		// 23.
		string[] v = cell.Split('-');
		if (v[0] == "MOB")
		{
			int type = int.Parse(v[1]);
			// The level is clamped into the table's range and made zero-based: level 7 with 10
			// columns gives index 6, level 0 gives index 0, and level 15 gives index 9; the text
			// still shows the raw level.
			int lvl = Mathf.Clamp(int.Parse(v[2]), 1, LevelData.mobHP.GetLength(1)) - 1;
			infoText.text = "MOB LEVEL " + v[2] + "  HP " + LevelData.mobHP[type, lvl] + "  ATT " + LevelData.mobATT[type, lvl] + "  DEF " + LevelData.mobDEF[type, lvl];
		}
		else if (v[0] == "ITEM") infoText.text = "ITEM " + v[1];
		else infoText.text = string.Empty;
		infoText.Commit();
	}

	/// <summary>
	/// Each text change is paired with Commit here, as refreshInfo does by hand.
	/// </summary>
	static void SetText(tk2dTextMesh mesh, string text)
	{
		mesh.text = text;
		mesh.Commit();
	}

	/// <summary>
	/// Bars, gold and piety (kept within 0..999), level, XP and the attack/defence totals, 10 %
	/// of the base per bonus point.
	/// </summary>
	public void UpdatePlayerStats()
	{
		// When the hero is dead nothing is refreshed, so the bars and texts keep their last
		// values.
		if (GlobalData.PLAYER_LIFE <= 0) return;
		UpdateLifeBar();
		UpdateManaBar();
		UpdateXPBar();

		// The clamps write back into GlobalData, so the stored gold and piety stay within 0..999,
		// not only the displayed numbers.
		GlobalData.PLAYER_GOLD = Mathf.Clamp(GlobalData.PLAYER_GOLD, 0, 999);
		GlobalData.PLAYER_PIETY = Mathf.Clamp(GlobalData.PLAYER_PIETY, 0, 999);
		SetText(playerGold, "" + GlobalData.PLAYER_GOLD);
		SetText(playerPiety, "" + GlobalData.PLAYER_PIETY);
		SetText(playerLevel, "Lvl: " + GlobalData.PLAYER_LEVEL);
		SetText(playerXP, "XP : " + GlobalData.PLAYER_XP + "/" + GlobalData.PLAYER_XPTOLEVEL);

		// Each bonus point adds 10 % of the base: attack 20 with bonus 3 gives 20 + 20·3·10/100 =
		// 26; with bonus -12 it gives 20 - 24 = -4, which Max turns into 0.
		GlobalData.PLAYER_ATTACK_TOTAL = Mathf.Max(0, GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK * GlobalData.PLAYER_ATTACK_BONUS * 10f / 100f);
		GlobalData.PLAYER_DEFENSE_TOTAL = Mathf.Max(0, GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE * GlobalData.PLAYER_DEFENSE_BONUS * 10f / 100f);
		SetText(playerATT, "" + Mathf.CeilToInt(GlobalData.PLAYER_ATTACK));
		SetText(playerDEF, "" + Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE));
		ShowBonus(playerATTBonus, playerATTTotal, GlobalData.PLAYER_ATTACK_BONUS, GlobalData.PLAYER_ATTACK_TOTAL);
		ShowBonus(playerDEFBonus, playerDEFTotal, GlobalData.PLAYER_DEFENSE_BONUS, GlobalData.PLAYER_DEFENSE_TOTAL);
	}

	static void ShowBonus(tk2dTextMesh bonus, tk2dTextMesh total, int points, float value)
	{
		if (points == 0)
		{
			SetText(bonus, string.Empty);
			SetText(total, string.Empty);
			return;
		}
		// Green for a positive bonus and red for a negative one; a zero bonus returned above with
		// both texts blanked.
		bonus.color = points > 0 ? new Color(62f / 255f, 223f / 255f, 51f / 255f, 1f) : new Color(217f / 255f, 18f / 255f, 18f / 255f, 1f);
		// A "0" is appended to the point count: 3 shows "+30%", and -2 shows "-20%", its minus
		// coming from the number itself.
		SetText(bonus, (points > 0 ? "+" : "") + points + "0%");
		SetText(total, "=" + Mathf.CeilToInt(value));
	}

	/// <summary>
	/// Life text; at 0 life the hero dies once: tomb, tweens stopped, hero and path gone, then the
	/// death screen.
	/// </summary>
	public void UpdateLife()
	{
		SetText(playerHP, "LIFE : " + Mathf.CeilToInt(GlobalData.PLAYER_LIFE) + "/" + Mathf.CeilToInt(GlobalData.PLAYER_LIFEMAX));
		if (player == null) player = GameObject.Find("player");
		// Life at or below zero with the hero still in the scene starts the death once; later
		// calls only refresh the text.
		if (GlobalData.PLAYER_LIFE <= 0 && player != null && !alreadyDead)
		{
			alreadyDead = true;
			AudioObject death = AudioController.Play("PlayerDeath" + GlobalData.PLAYER_GENDER);
			// When the sound does not start, death is null and the pitch change is skipped.
			if (death != null) death.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
			GlobalData.questionAsk = true;
			// The tomb takes the hero's position, then gets z = -2.
			GameObject tomb = Instantiate(LevelData.playerPrefabs[1], player.transform.position, transform.rotation) as GameObject;
			tomb.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, -2.0f);
			tomb.name = "tomb";
			// All running tweens are completed and then killed before the hero and path objects
			// are destroyed, so none is left driving a destroyed object.
			DOTween.CompleteAll(false);
			DOTween.KillAll(false);
			Destroy(player);
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("path")) Destroy(go);
			// The death panel appears two seconds later, leaving the tomb on screen first.
			StartCoroutine(TetedeMort());
		}
	}

	IEnumerator TetedeMort()
	{
		yield return new WaitForSeconds(2f);
		print("The hero is dead");
		deathPanel.SetActive(true);
	}

	public void UpdateLifeBar()
	{
		// Life above the maximum is cut back in GlobalData itself before drawing.
		if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX) GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
		SetText(playerHP, "LIFE : " + Mathf.CeilToInt(GlobalData.PLAYER_LIFE) + "/" + Mathf.CeilToInt(GlobalData.PLAYER_LIFEMAX));
		// Life 15 of 60 gives 0.25: the HUD bar's x scale becomes 80 and the hero's own bar's y
		// scale 25; life at or below 0 gives an empty bar.
		float part = GlobalData.PLAYER_LIFE > 0 ? GlobalData.PLAYER_LIFE / GlobalData.PLAYER_LIFEMAX : 0;
		lifeBar1.GetComponent<tk2dSprite>().scale = new Vector3(part * 320, 320, 320);
		if (playerLifeBar != null) playerLifeBar.GetComponent<tk2dSprite>().scale = new Vector3(100, part * 100, 100);
	}

	void UpdateManaBar()
	{
		SetText(playerMana, "MANA : " + Mathf.CeilToInt(GlobalData.PLAYER_MANA) + "/" + Mathf.CeilToInt(GlobalData.PLAYER_MANAMAX));
		// A zero maximum gives an empty bar instead of dividing by zero, and Clamp01 keeps mana
		// above the maximum from overflowing the bar.
		float part = GlobalData.PLAYER_MANAMAX > 0 ? Mathf.Clamp01(GlobalData.PLAYER_MANA / GlobalData.PLAYER_MANAMAX) : 0;
		manaBar1.GetComponent<tk2dSprite>().scale = new Vector3(part * 320, 320, 320);
	}

	void UpdateXPBar()
	{
		// Multiplying by 1f makes the division a float one: XP 45 of 60 gives 0.75 and a scale of
		// 240; Min caps a full or overfull bar at 1.
		float part = GlobalData.PLAYER_XP > 0 ? Mathf.Min(1f, GlobalData.PLAYER_XP * 1f / GlobalData.PLAYER_XPTOLEVEL) : 0;
		XPBar1.GetComponent<tk2dSprite>().scale = new Vector3(part * 320, 320, 320);
	}

	public void UpdateMobStats()
	{
		// Only a living mob shows its numbers; at zero life or below all three texts are blanked.
		bool inFight = GlobalData.MOB_LIFE > 0;
		SetText(mobHP, inFight ? GlobalData.MOB_LIFE + "/" + GlobalData.MOB_LIFEMAX : string.Empty);
		SetText(mobATT, inFight ? "" + GlobalData.MOB_ATTACK_TOTAL : string.Empty);
		SetText(mobDEF, inFight ? "" + GlobalData.MOB_DEFENSE_TOTAL : string.Empty);
	}

	/// <summary>
	/// The mob's life; a dead mob vanishes and pays: gold and piety 5, XP 10 per mob level. No
	/// source gives these amounts.
	/// </summary>
	public void UpdateLifeMob()
	{
		SetText(mobHP, GlobalData.MOB_LIFE > 0 ? GlobalData.MOB_LIFE + "/" + GlobalData.MOB_LIFEMAX : string.Empty);
		// Everything below runs only once the mob's life has reached zero or less.
		if (GlobalData.MOB_LIFE > 0) return;

		AudioController.Play("MobDeath" + GlobalData.MOB_TYPE);
		// The mob is found by its cell name "mob_x_y" and renamed so a lookup for that cell no
		// longer finds it during the second before Destroy removes it.
		GameObject mob = GameObject.Find("mob_" + GlobalData.MOB_LOCX + "_" + GlobalData.MOB_LOCY);
		if (mob != null)
		{
			mob.AddComponent<ZoomIcon1>();
			mob.name = "deadmob";
			Destroy(mob, 1.0f);
		}
		// A mob of level 3 gives 5 gold, 5 piety and 30 XP.
		GlobalData.PLAYER_GOLD += 5;
		GlobalData.PLAYER_PIETY += 5;
		GlobalData.PLAYER_XP += GlobalData.MOB_LEVEL * 10;
		// XP 50 toward 60 plus a level-2 kill gives 70, so the surplus is 10; a kill grants at
		// most one level, even when the surplus passes the next threshold.
		if (GlobalData.PLAYER_XP >= GlobalData.PLAYER_XPTOLEVEL && GlobalData.PLAYER_LIFE > 0)
		{
			GlobalData.PLAYER_XPSURPLUS = GlobalData.PLAYER_XP - GlobalData.PLAYER_XPTOLEVEL;
			PlayerLevelUp();
		}
		else
		{
			UpdatePlayerStats();
		}
	}

	/// <summary>
	/// A level up: XP over the threshold carries on, life is filled; +10 life, +2 attack, +1
	/// defence (plain values: no source gives them).
	/// </summary>
	void PlayerLevelUp()
	{
		GlobalData.PLAYER_LEVEL++;
		GlobalData.PLAYER_XP = GlobalData.PLAYER_XPSURPLUS;
		GlobalData.PLAYER_XPSURPLUS = 0;
		// The threshold grows with the new level: level 2 needs 60 XP and level 3 needs 90.
		GlobalData.PLAYER_XPTOLEVEL = 30 * GlobalData.PLAYER_LEVEL;
		GlobalData.PLAYER_LIFEMAX += 10;
		GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
		GlobalData.PLAYER_ATTACK += 2;
		GlobalData.PLAYER_DEFENSE += 1;
		AudioController.Play("LevelUp");
		// SendMessage calls InitLevelPlayer by name on the GameManager's object; renaming that
		// method breaks the call without a compile error.
		GameManager.Instance.SendMessage("InitLevelPlayer");
		UpdatePlayerStats();
	}

	/// <summary>
	/// Every pop-up writes the same messageText, so each one replaces the one before.
	/// </summary>
	void Popup(string text)
	{
		SetText(messageText, text);
	}

	public void ShowPlayerDamages(int damage) { Popup("-" + damage); }
	public void ShowMobDamages(int damage) { Popup("HIT " + damage); }
	public void ShowOverLife(int life) { Popup("+" + life + " LIFE"); }
	/// <summary>
	/// The amount is fixed text; gold is not changed here, only redrawn by UpdatePlayerStats.
	/// </summary>
	public void ShowOverGold() { Popup("+80 GOLD"); UpdatePlayerStats(); }
	public void ShowDetectedButton(string message) { SetText(infoText, message); }
	public void ShowSavePoint() { Popup("SAVE POINT"); }

	public void WeaknessMalus() { weaknessIcon.SetActive(true); UpdatePlayerStats(); }
	public void PoisonMalus() { poisonIcon.SetActive(true); }
	public void RemovePoison() { poisonIcon.SetActive(false); }
	public void TakeAttackBoost() { Popup("ATTACK UP"); UpdatePlayerStats(); }
	public void TakeDefenseBoost() { Popup("DEFENSE UP"); UpdatePlayerStats(); }

	public void TakeSpell()
	{
		GlobalData.spellTaken++;
		ShowCounters();
	}

	public void TakeChicken()
	{
		GlobalData.chikenTaken++;
		ShowCounters();
	}

	public void TakeManaCharm()
	{
		GlobalData.manaTaken++;
		ShowCounters();
	}

	public void ShowCounters()
	{
		SetText(spellText, "BOOKS " + GlobalData.spellTaken);
		SetText(chickenText, "x" + GlobalData.chikenTaken);
		SetText(manaCharmText, "x" + GlobalData.manaTaken);
	}

	public void ShowKey(int key)
	{
		// Keys are numbered 1 to 3 and map to index 0 to 2 of both the texts and doorsKey; any
		// other number is out of range.
		tk2dTextMesh[] texts = { keyText1, keyText2, keyText3 };
		SetText(texts[key - 1], "x" + GlobalData.doorsKey[key - 1]);
	}

	// A dialog of the board: ToCancel closes it by its name "QUESTION".
	GameObject Dialog(string prefab, string text)
	{
		// The prefab is loaded from the Resources folder under Prefabs/GameUI and must carry a
		// tk2dTextMesh for the text below.
		GameObject dialog = Instantiate(Resources.Load("Prefabs/GameUI/" + prefab) as GameObject, transform.position, transform.rotation) as GameObject;
		dialog.name = "QUESTION";
		SetText(dialog.GetComponent<tk2dTextMesh>(), text);
		return dialog;
	}

	// The info sign num (ITEM-23, read as the help is): its panel is "INFO" + num, which the panel's
	// ToCancel2(num) closes, showing the hidden UI again.
	public void ShowPanel(int num)
	{
		GlobalData.questionAsk = true;
		// A GameManager is expected on this same GameObject, whose UI holder is hidden and camera
		// blur turned on while the panel is open.
		GameManager game = GetComponent<GameManager>();
		game.UIHOLD.SetActive(false);
		game.camSprite.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
		GameObject panel = Instantiate(Resources.Load("Prefabs/GameUI/InfoPanel" + num) as GameObject, transform.position, transform.rotation) as GameObject;
		panel.name = "INFO" + num;
		SetText(panel.GetComponent<tk2dTextMesh>(), "INFO " + num);
	}

	public void ShowTemple() { Dialog("Temple", "TEMPLE"); }
	public void ShowShop() { Dialog("Shop", "SHOP"); }

	public void ShowWeapon1() { weaponIcon.SetActive(true); }
	public void ShowArmor1() { armor1Icon.SetActive(true); }
	public void ShowArmor2() { armor2Icon.SetActive(true); }

	// The potion's icons carry the names DrinkHeal removes.
	public void ShowPotion()
	{
		// The item's name carries the player's class, so it differs between classes.
		GameObject item = Instantiate(Resources.Load("Prefabs/GameUI/ShopItem4") as GameObject, transform.position, transform.rotation) as GameObject;
		item.name = "ShopItem4" + GlobalData.PLAYER_CLASS;
		GameObject button = Instantiate(Resources.Load("Prefabs/GameUI/ButtonPotion") as GameObject, transform.position, transform.rotation) as GameObject;
		button.name = "buttonUI6";
	}

	public void ShowBenediction()
	{
		SetText(benedictionText, GlobalData.BenedictionChosen == 0 ? string.Empty : "BLESSING " + GlobalData.BenedictionChosen);
	}

	public void ActiveSpell2()
	{
		cureActivated.SetActive(true);
		// Invoke calls EndSpell2 by name one second later to hide the cure icon again.
		Invoke("EndSpell2", 1f);
	}

	void EndSpell2() { cureActivated.SetActive(false); }

	// The help panel is "INFO1": ToCancel2(1) closes it.
	public void ShowHelp()
	{
		// Opening the help always starts at page 1, whatever page was shown last.
		helpPage = 1;
		GameObject help = Instantiate(Resources.Load("Prefabs/GameUI/Help") as GameObject, transform.position, transform.rotation) as GameObject;
		help.name = "INFO1";
		SetText(help.GetComponent<tk2dTextMesh>(), "HELP " + helpPage);
	}

	public void ShowHelpMore(int page) { ShowHelpPage(page + 1); }
	public void ShowHelpLess(int page) { ShowHelpPage(page - 1); }

	void ShowHelpPage(int page)
	{
		GameObject help = GameObject.Find("INFO1");
		// Paging does nothing if the help panel is closed, and pages below 1 are refused; there is
		// no upper bound here.
		if (help == null || page < 1) return;
		helpPage = page;
		SetText(help.GetComponent<tk2dTextMesh>(), "HELP " + helpPage);
	}

	/// <summary>
	/// The level is won: victory screen, the next level is reached, the save point of this level
	/// is spent and the profile saved.
	/// </summary>
	public void WinLevel()
	{
		GlobalData.questionAsk = true;
		AudioController.Play("Victory");
		print("Level won: " + GlobalData.levelToLoad);
		victoryPanel.SetActive(true);
		// Only NORMAL mode moves progress forward, and never backward: level 4 won with
		// LevelReached[0] at 3 sets it to 5, while a value of 9 stays 9.
		if (GlobalData.GameMode == "NORMAL" && GlobalData.LevelReached[0] < GlobalData.numberLevelToLoad + 1)
			GlobalData.LevelReached[0] = GlobalData.numberLevelToLoad + 1;
		// The flag is cleared before SavePlayerPrefs runs, so the profile is saved with it
		// cleared.
		GlobalData.ExistSavePointPUZZLE = false;
		SaveLevel.SavePlayerPrefs();
	}

	/// <summary>
	/// These show the panels on their own, without the sound, progress or saving that UpdateLife
	/// and WinLevel perform.
	/// </summary>
	public void ReloadDeath() { deathPanel.SetActive(true); }
	public void ReloadVictory() { victoryPanel.SetActive(true); }
	public void FadePanel() { fadePanel.SetActive(true); }
}
