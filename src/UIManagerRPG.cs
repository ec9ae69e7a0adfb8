/*
 * Keeps the board game's HUD in step with the static values in GlobalData: text meshes, the life,
 * mana, XP and combat bar sprites, and one-line pop-ups. Alongside the display it writes derived
 * values back into GlobalData: clamped gold, piety and life, the attack and defense totals, and
 * the rewards, XP and level-ups from a monster kill. Win and death each run once per level,
 * guarded by won and alreadyDead, which FirstInitUI resets. Both save the profile, show a panel,
 * wait three seconds and load the map page from MapPage.
 */
using System.Collections;
using UnityEngine;

// The board game's HUD: player and monster stats, life bars, pop-ups, the win and the death.
public class UIManagerRPG : MonoBehaviour
{
	/// <summary>
	/// Static and shared with other scripts: while true, UpdateLifeBar also refreshes the combat
	/// bar and the poison defense bonus can apply. A monster's death and FirstInitUI clear it.
	/// </summary>
	public static bool inFight;

	public GameObject iceActivated, wallActivated, lifeBar1, XPBar1, manaBar1, combatBar, detectedStuff, victoryPanel, deathPanel;
	public tk2dTextMesh playerHP, playerMana, playerGold, playerPiety, playerLevel, playerATT, playerDEF, playerXP, playerATTTotal, playerDEFTotal;
	public tk2dTextMesh mobHP, mobAtt, mobDef, mobName, infoText, popPlayer, popMob, popBonus;

	GameObject player;
	bool alreadyDead, won;
	/// <summary>
	/// Cell entries are dash-separated; indexValues stays a field because ShowDetectedMob reads the
	/// split that refreshInfo leaves in it.
	/// </summary>
	char[] chArray = new char[] { '-' };
	string[] indexValues = new string[4];
	int[] values = new int[4];

	/// <summary>
	/// Skips unassigned meshes instead of throwing; Commit pushes the new text to the mesh.
	/// </summary>
	static void Put(tk2dTextMesh t, string text) { if (t != null) { t.text = text; t.Commit(); } }

	public void FirstInitUI()
	{
		alreadyDead = false;
		won = false;
		inFight = false;
		iceActivated.SetActive(false);
		wallActivated.SetActive(false);
		victoryPanel.SetActive(false);
		deathPanel.SetActive(false);
		UpdatePlayerStats();
	}

	// Info panel for the hovered cell: a monster, an item or nothing.
	public void refreshInfo()
	{
		int x = GlobalData.boardX, y = GlobalData.boardY;
		// Out-of-board or empty cells return without clearing, so the previous info text stays.
		if (x < 0 || y < 0 || x >= GlobalData.COLUMNS || y >= GlobalData.ROWS || LevelData.dataObjectsLayer[x, y] == null) return;
		// A dark cell blanks the text, so its content is not shown.
		if (LevelData.dataDarksLayer[x, y]) { Put(infoText, ""); return; }
		// For example "ITEM-3-7" splits into ITEM, 3 and 7 and shows as "Item 3-7".
		indexValues = LevelData.dataObjectsLayer[x, y].Split(chArray);
		if (indexValues[0] == "MOB") ShowDetectedMob(x, y);
		else if (indexValues[0] == "ITEM") Put(infoText, "Item " + indexValues[1] + "-" + indexValues[2]);
		else Put(infoText, "");
	}

	void ShowDetectedMob(int x, int y)
	{
		// Looks for a live monster at the cell. If none matches, it falls back to the level in the
		// cell's own entry, which refreshInfo must have split first.
		foreach (GameManagerRPG.Monster m in GameManagerRPG.listMonsters)
			if (m.locX == x && m.locY == y)
			{
				Put(infoText, (m.mobType < 6 ? System.Enum.GetName(typeof(GameManagerRPG.MobType), m.mobType) : "Monster") + " lvl " + m.mobLevel);
				return;
			}
		Put(infoText, "Monster lvl " + indexValues[2]);
	}

	public void UpdatePlayerStats()
	{
		// Once the player is dead, nothing here is refreshed.
		if (GlobalData.PLAYER_LIFE <= 0) return;
		UpdateLifeBar();
		UpdateManaBar();
		UpdateXPBar();
		// The clamped values are written back to GlobalData, not only displayed.
		GlobalData.PLAYER_GOLD = Mathf.Clamp(GlobalData.PLAYER_GOLD, 0, 999);
		GlobalData.PLAYER_PIETY = Mathf.Clamp(GlobalData.PLAYER_PIETY, 0, 999);
		Put(playerGold, "" + GlobalData.PLAYER_GOLD);
		Put(playerPiety, "" + GlobalData.PLAYER_PIETY);
		Put(playerLevel, "Lvl: " + GlobalData.PLAYER_LEVEL);

		float playerATTACK = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP;
		// A curse halves the stat: an attack of 7 becomes 3.5 and is shown as 4.
		if (GlobalData.Cursed[0]) playerATTACK = playerATTACK - 50.0f * playerATTACK / 100.0f;
		float playerDEFENSE = GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP;
		if (GlobalData.Cursed[1]) playerDEFENSE = playerDEFENSE - 50.0f * playerDEFENSE / 100.0f;
		Put(playerATT, "" + Mathf.CeilToInt(playerATTACK));
		Put(playerDEF, "" + Mathf.CeilToInt(playerDEFENSE));
		Put(playerXP, "XP : " + GlobalData.PLAYER_XP + "/" + GlobalData.PLAYER_XPTOLEVEL);

		// Two extra defense steps apply only in a fight against MOB_TYPE 4 with ResistPoison.
		int resistPoisonBonus = (GlobalData.ResistPoison && GlobalData.MOB_TYPE == 4 && inFight) ? 2 : 0;
		int totalAtt = GameManagerRPG.modif_PlayerAttack + GlobalData.PLAYER_ATTACK_BONUS;
		int totalDef = GameManagerRPG.modif_PlayerDefense + GlobalData.PLAYER_DEFENSE_BONUS + resistPoisonBonus;
		// Each step adds or removes 10%, rounded away from zero. With attack 7 and 2 steps, 1.4
		// rounds up to 2, giving 9. With -1 step, -0.7 rounds down to -1, giving 6.
		GlobalData.PLAYER_ATTACK_TOTAL = playerATTACK + (totalAtt > 0 ? Mathf.CeilToInt(playerATTACK * totalAtt * 10 / 100) : Mathf.FloorToInt(playerATTACK * totalAtt * 10 / 100));
		GlobalData.PLAYER_DEFENSE_TOTAL = playerDEFENSE + (totalDef > 0 ? Mathf.CeilToInt(playerDEFENSE * totalDef * 10 / 100) : Mathf.FloorToInt(playerDEFENSE * totalDef * 10 / 100));
		if (GlobalData.PLAYER_ATTACK_TOTAL < 0) GlobalData.PLAYER_ATTACK_TOTAL = 0;
		if (GlobalData.PLAYER_DEFENSE_TOTAL < 0) GlobalData.PLAYER_DEFENSE_TOTAL = 0;
		// The "=" total shows only when some step is active; otherwise the field is blanked.
		Put(playerATTTotal, totalAtt != 0 ? "=" + Mathf.CeilToInt(GlobalData.PLAYER_ATTACK_TOTAL) : "");
		Put(playerDEFTotal, totalDef != 0 ? "=" + Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL) : "");
	}

	public void UpdateMobStats()
	{
		int bonusAtt = GameManagerRPG.modif_MobAttack + GlobalData.MOB_ATTACK_BONUS;
		int bonusDef = GameManagerRPG.modif_MobDefense + GlobalData.MOB_DEFENSE_BONUS;
		// The same 10% per step, but rounding applies to the whole sum: defense 5 becomes 6 with
		// one step (5.5 rounded up) and 4 with minus one (4.5 rounded down).
		GlobalData.MOB_DEFENSE_TOTAL = bonusDef > 0 ? Mathf.CeilToInt(GlobalData.MOB_DEFENSE + GlobalData.MOB_DEFENSE * bonusDef * 10.0f / 100.0f) : Mathf.FloorToInt(GlobalData.MOB_DEFENSE + GlobalData.MOB_DEFENSE * bonusDef * 10.0f / 100.0f);
		GlobalData.MOB_ATTACK_TOTAL = bonusAtt > 0 ? Mathf.CeilToInt(GlobalData.MOB_ATTACK + GlobalData.MOB_ATTACK * bonusAtt * 10.0f / 100.0f) : Mathf.FloorToInt(GlobalData.MOB_ATTACK + GlobalData.MOB_ATTACK * bonusAtt * 10.0f / 100.0f);
		Put(mobHP, GlobalData.MOB_LIFE + "/" + GlobalData.MOB_LIFEMAX);
		Put(mobAtt, "" + GlobalData.MOB_ATTACK_TOTAL);
		Put(mobDef, "" + GlobalData.MOB_DEFENSE_TOTAL);
	}

	public void UpdateLife()
	{
		Put(playerHP, "LIFE : " + Mathf.CeilToInt(GlobalData.PLAYER_LIFE) + "/" + Mathf.CeilToInt(GlobalData.PLAYER_LIFEMAX));
		// This branch runs on every call at zero life; the death sequence below is guarded by
		// alreadyDead, so it runs once.
		if (GlobalData.PLAYER_LIFE <= 0)
		{
			GameManagerRPG.Instance.RemoveDiceDeath();
			GameManagerRPG.finishingFight = true;
		}
		player = GameObject.Find("player");
		if (GlobalData.PLAYER_LIFE <= 0 && !alreadyDead)
		{
			alreadyDead = true;
			AudioController.Play("PlayerDeath" + GlobalData.PLAYER_GENDER);
			GlobalData.questionAsk = true;
			if (player != null) Destroy(player);
			// Removes every object tagged "path", along with the player object found by name.
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("path")) Destroy(go);
			StartCoroutine(TetedeMort());
		}
	}

	public void UpdateLifeBar()
	{
		if (inFight) UpdateCombatBar();
		// Overhealed life is cut back to the maximum in GlobalData.
		if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX) GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
		Put(playerHP, "LIFE : " + Mathf.CeilToInt(GlobalData.PLAYER_LIFE) + "/" + Mathf.CeilToInt(GlobalData.PLAYER_LIFEMAX));
		// The sprite's x scale is the life fraction times 320: 15 of 30 life gives 160.
		float uu = GlobalData.PLAYER_LIFE > 0 ? GlobalData.PLAYER_LIFE / GlobalData.PLAYER_LIFEMAX : 0;
		lifeBar1.GetComponent<tk2dSprite>().scale = new Vector3(uu * 320, 320, 320);
	}

	void UpdateManaBar()
	{
		Put(playerMana, "MANA : " + Mathf.CeilToInt(GlobalData.PLAYER_MANA) + "/" + Mathf.CeilToInt(GlobalData.PLAYER_MANAMAX));
		// A zero maximum gives an empty bar instead of a division by zero.
		float mm = GlobalData.PLAYER_MANAMAX > 0 ? Mathf.Clamp01(GlobalData.PLAYER_MANA / GlobalData.PLAYER_MANAMAX) : 0;
		manaBar1.GetComponent<tk2dSprite>().scale = new Vector3(mm * 320, 320, 320);
	}

	void UpdateXPBar()
	{
		// The 1.0f factor makes the division floating point even for integer XP.
		float hh = GlobalData.PLAYER_XPTOLEVEL > 0 ? Mathf.Clamp01(GlobalData.PLAYER_XP * 1.0f / GlobalData.PLAYER_XPTOLEVEL) : 0;
		XPBar1.GetComponent<tk2dSprite>().scale = new Vector3(hh * 320, 320, 320);
	}

	// The fight bar under the board: both lives during a fight.
	public void UpdateCombatBar()
	{
		float pp = GlobalData.PLAYER_LIFEMAX > 0 ? Mathf.Clamp01(GlobalData.PLAYER_LIFE / GlobalData.PLAYER_LIFEMAX) : 0;
		// The combat bar uses 100 as its full scale, not 320.
		combatBar.GetComponent<tk2dSprite>().scale = new Vector3(pp * 100, 100, 100);
		Put(mobHP, GlobalData.MOB_LIFE + "/" + GlobalData.MOB_LIFEMAX);
	}

	// Monster life after a hit; at death: gold, piety and XP, and a level up when the XP is reached.
	public void UpdateLifeMob()
	{
		Put(mobHP, GlobalData.MOB_LIFE + "/" + GlobalData.MOB_LIFEMAX);
		if (GlobalData.MOB_LIFE > 0) return;
		AudioController.Play("MobDeath" + GlobalData.MOB_TYPE);
		// The monster's object is found by a name built from its cell; it gets ZoomIcon1 and is
		// destroyed after one second.
		GameObject curObj = GameObject.Find("mob_" + GlobalData.MOB_LOCX + "_" + GlobalData.MOB_LOCY);
		if (curObj != null) curObj.AddComponent<ZoomIcon1>();
		Destroy(curObj, 1.0f);
		inFight = false;
		// Rewards go in unclamped; UpdatePlayerStats, reached on both branches below, clamps them
		// to 999.
		GlobalData.PLAYER_GOLD = GlobalData.PLAYER_CLASSNUM == 4 ? GlobalData.PLAYER_GOLD + 10 : GlobalData.PLAYER_GOLD + 5;
		if (GlobalData.GOLDPOUCH) GlobalData.PLAYER_GOLD += 10;
		GlobalData.PLAYER_PIETY = GlobalData.PLAYER_CLASSNUM == 2 ? GlobalData.PLAYER_PIETY + 10 : GlobalData.PLAYER_PIETY + 5;
		if (GlobalData.MOB_TYPE == 5) GlobalData.PLAYER_PIETY += 5;
		// Three XP per real level: a level 4 monster gives 12.
		GlobalData.PLAYER_XP = GlobalData.PLAYER_XP + GlobalData.MOB_REALLEVEL * 3;
		// At most one level per kill. With 25 XP and 20 needed, 5 carries over and the next
		// threshold is 30; a larger surplus waits for the next kill.
		if (GlobalData.PLAYER_XP >= GlobalData.PLAYER_XPTOLEVEL && GlobalData.PLAYER_LIFE > 0)
		{
			// Computed before PlayerLevelUp, which copies it into the XP.
			GlobalData.PLAYER_XPSURPLUS = GlobalData.PLAYER_XP - GlobalData.PLAYER_XPTOLEVEL;
			PlayerLevelUp();
		}
		else UpdatePlayerStats();
	}

	// One level up: the surplus XP carries over, life and mana grow and refill.
	void PlayerLevelUp()
	{
		AudioController.Play("LevelUp");
		GlobalData.PLAYER_LEVEL++;
		GlobalData.PLAYER_XP = GlobalData.PLAYER_XPSURPLUS;
		GlobalData.PLAYER_XPTOLEVEL += 10;
		GlobalData.PLAYER_LIFEMAX += 10;
		GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
		GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
		GlobalData.PLAYER_ATTACK += 1;
		GlobalData.PLAYER_DEFENSE += 1;
		Put(popBonus, "LEVEL UP");
		UpdatePlayerStats();
	}

	public void ShowMobDamages(int dmg) { Put(popMob, "-" + dmg); }
	public void ShowPlayerDamages(int dmg) { Put(popPlayer, "-" + dmg); }
	public void ShowMobLife(int heal) { Put(popMob, "+" + heal); }
	public void ShowOverLife(int heal) { Put(popPlayer, "+" + heal); }
	/// <summary>
	/// Icon 80 shows gold; any other id shows piety.
	/// </summary>
	public void ShowOverBonus(int iconId) { Put(popBonus, iconId == 80 ? "+GOLD" : "+PIETY"); }
	public void PoisonMalus() { Put(popPlayer, "POISONED"); }
	public void WeaknessMalus() { Put(popPlayer, "WEAKENED"); }
	public void TakeAttackBoost() { Put(popBonus, "+ATTACK"); }
	public void TakeDefenseBoost() { Put(popBonus, "+DEFENSE"); }

	// The level is won: the next level opens, the profile is saved, the map page follows.
	public void WinLevel()
	{
		// Guards against a second win, for example from a repeated call in the same level.
		if (won) return;
		won = true;
		// Progress is stored per mode, index 2 for VOID and 1 otherwise, and is only ever raised.
		// Winning level 5 with 9 reached leaves 9; with 5 reached it becomes 6.
		int mode = GlobalData.VOID ? 2 : 1;
		if (GlobalData.LevelReached[mode] < GlobalData.numberLevelToLoad + 1) GlobalData.LevelReached[mode] = GlobalData.numberLevelToLoad + 1;
		// Cleared before SavePlayerPrefs so the saved profile keeps no save point.
		GlobalData.ExistSavePointRPG = false;
		GlobalData.ReloadSavePointRPG = false;
		GlobalData.questionAsk = true;
		SaveLevel.SavePlayerPrefs();
		AudioController.Play("Victory");
		victoryPanel.SetActive(true);
		Put(popBonus, "VICTORY");
		// Invoke finds GoOn by its name string, so renaming the method stops the scene change
		// without a compile error.
		Invoke("GoOn", 3f);
	}

	void GoOn()
	{
		// Set by both win and death and cleared just before the scene loads.
		GlobalData.questionAsk = false;
		Application.LoadLevel(MapPage());
	}

	// The map page of the level, by DiceManager's rule.
	static string MapPage()
	{
		int l = GlobalData.numberLevelToLoad;
		// The lite version always uses page 1. Otherwise level 40 gives "SelectLevelRPG2", 63
		// gives page 3, and 94 or above gives page 4.
		return l < 32 || GlobalData.isLiteVersion ? "SelectLevelRPG1" : l < 63 ? "SelectLevelRPG2" : l < 94 ? "SelectLevelRPG3" : "SelectLevelRPG4";
	}

	// The hero is dead: the death panel, then back to the map page.
	IEnumerator TetedeMort()
	{
		deathPanel.SetActive(true);
		Put(popBonus, "YOU DIED");
		// Unlike a win, death leaves ReloadSavePointRPG and LevelReached as they are.
		GlobalData.ExistSavePointRPG = false;
		SaveLevel.SavePlayerPrefs();
		yield return new WaitForSeconds(3f);
		GlobalData.questionAsk = false;
		Application.LoadLevel(MapPage());
	}
}
