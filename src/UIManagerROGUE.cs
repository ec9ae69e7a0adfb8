/*
 * Drives the screen readouts of a dungeon run: the hero's life, mana, XP, gold, piety and attack
 * and defense panels, the overlay for the mob under the cursor, floating numbers, and the death
 * and kill sequences. State passes through the static GlobalData fields. refreshInfo copies the
 * pointed mob's stats into the MOB_* globals, ShowDetectedMob adds its bonus points, and
 * UpdateMobStats turns those into totals and labels; UpdatePlayerStats does the same for the hero.
 * Until FirstInitUI has found the hero and his life bar, UpdateLifeBar draws nothing and
 * UpdateLife cannot start the death sequence. A kill goes through UpdateLifeMob, which pays
 * rewards and may call PlayerLevelUp; a hero at zero life runs the death sequence once, and
 * TetedeMort ends the run.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections;

public partial class UIManagerROGUE : MonoBehaviour
{
	/// <summary>
	/// Static, so every script reads it. While true, refreshInfo ignores the cursor, UpdateLifeBar
	/// also redraws the combat bars, and resist-poison can add defense. It is set false on init and
	/// when a mob dies.
	/// </summary>
	public static bool inFight;
	/// <summary>
	/// Set in Awake to the instance that woke last; other scripts reach this UI through it.
	/// </summary>
	public static UIManagerROGUE Instance;
	/// <summary>
	/// Guards the death sequence in UpdateLife so it runs once, even if life stays at or below zero
	/// over several calls; FirstInitUI resets it.
	/// </summary>
	bool alreadyDead;
	/// <summary>
	/// Separator for the cell strings of dataObjectsLayer, which hold a tag followed by numeric
	/// parts joined by '-'.
	/// </summary>
	char[] chArray = { '-' };
	/// <summary>
	/// Key of the last cell refreshInfo handled: the cell string, '@' and the coordinates. Empty
	/// forces the next refreshInfo to run.
	/// </summary>
	string detectedBefore = "";
	/// <summary>
	/// Read only by ShowDetectedMob, for the drain figure.
	/// </summary>
	float diviseur = 2f;
	/// <summary>
	/// Holds the split parts of the last cell string read.
	/// </summary>
	string[] indexValues = new string[8];
	/// <summary>
	/// Holds parts 1 to 7 parsed as int; refreshInfo never writes values[0].
	/// </summary>
	int[] values = new int[8];
	/// <summary>
	/// Index into GameManagerROGUE.listMonsters of the mob under the cursor, or -1 when there is
	/// none.
	/// </summary>
	int numMob;
	/// <summary>
	/// player and playerLifeBar are found by name in FirstInitUI. detectedStuff is the current
	/// overlay and is replaced or destroyed on each detection.
	/// </summary>
	GameObject detectedStuff, player, playerLifeBar;
	public GameObject itemSelected, myDad, lifeBar1, XPBar1, manaBar1, playerATT, playerATTBonus, playerATTTotal, playerDEF, playerDEFBonus, playerDEFTotal;
	public GameObject playerGold, playerHP, playerLevel, playerPiety, playerXP, playerMana, poisonMalus, weaknessMalus, fightBarPlayer, fightBarMob, endDetails;
	/// <summary>
	/// These labels are found by name again on every UpdateMobStats call; UpdateLifeMob reuses the
	/// cached mobHP.
	/// </summary>
	GameObject mobHP, mobHP2, mobAtt, mobAtt2, mobAtt3, mobDef, mobDef2, mobDef3;
	public tk2dTextMesh txtDaggers, endDetailsTxt;
	public GameObject wallActivated, iceActivated, fadePanel;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Once, at the end of the board's Start: the hero and his bar, the divisor of the drain (2, or 1 in VOID), all readouts.
	/// </summary>
	public void FirstInitUI()
	{
		player = GameObject.Find("player");
		playerLifeBar = GameObject.Find("PlayerLifeBar");
		// Example: a mob of real level 7 shows a drain of +4 with divisor 2, and +7 with divisor
		// 1.
		diviseur = GlobalData.VOID ? 1f : 2f;
		alreadyDead = false;
		inFight = false;
		fadePanel.SetActive(false);
		poisonMalus.SetActive(GlobalData.isPoisoned);
		weaknessMalus.SetActive(GlobalData.WEAKNESS_FORCE > 0);
		// Cleared so the first refreshInfo after init always processes the cell under the cursor.
		detectedBefore = "";
		// Stats come before life. UpdatePlayerStats draws nothing for a hero at zero life, while
		// UpdateLife still handles that case.
		UpdatePlayerStats();
		UpdateLife();
	}

	/// <summary>
	/// Every frame: what is under the cursor. A mob fills the MOB_* globals and shows its overlay, once per cell.
	/// </summary>
	public void refreshInfo()
	{
		int x = GlobalData.boardX, y = GlobalData.boardY;
		// A cursor outside the board leaves the previous overlay and the MOB_* values untouched.
		if (x < 0 || y < 0 || x >= GlobalData.COLUMNS || y >= GlobalData.ROWS) return;
		string here = LevelData.dataObjectsLayer[x, y] + "@" + x + "_" + y;
		// Skips when the cell string and position are unchanged, or during a fight, so a fight
		// keeps the fought mob's globals.
		if (here == detectedBefore || inFight) return;
		detectedBefore = here;
		// The split needs at least eight parts, since parts 1 to 7 are parsed. int.Parse throws
		// FormatException on a non-numeric part, so every cell string, mob or not, must follow
		// this shape.
		indexValues = LevelData.dataObjectsLayer[x, y].Split(chArray);
		for (int i = 1; i < 8; i++) values[i] = int.Parse(indexValues[i]);
		numMob = -1;
		// A mob is matched by position among the listed monsters, and a cell under darkness counts
		// as no mob. The loop does not stop at a match, so with two monsters on one cell the last
		// one wins.
		if (indexValues[0] == "MOB" && !LevelData.dataDarksLayer[x, y] && GameManagerROGUE.listMonsters != null)
			for (int i = 0; i < GameManagerROGUE.listMonsters.Count; i++)
				if (GameManagerROGUE.listMonsters[i].locX == x && GameManagerROGUE.listMonsters[i].locY == y) numMob = i;
		// With no mob, the overlay goes and MobDetected drops; the MOB_* values keep their
		// previous contents.
		if (numMob == -1) {
			DestroyImmediate(detectedStuff);
			GlobalData.MobDetected = false;
			return;
		}
		MonsterR m = GameManagerROGUE.listMonsters[numMob];
		GlobalData.MobDetected = true;
		GlobalData.MOB_TYPE = m.mobType;
		GlobalData.MOB_RANK = m.mobRank;
		GlobalData.MOB_REALRANK = m.realRank;
		GlobalData.MOB_LEVEL = m.mobBaseLevel;
		GlobalData.MOB_REALLEVEL = m.mobLevel;
		GlobalData.MOB_ZONE = m.mobZone;
		GlobalData.MOB_isBOSS = m.isBoss;
		// Bonuses are reset to zero here; ShowDetectedMob then rebuilds them from malus, boss,
		// type and floor rules.
		GlobalData.MOB_ATTACK_BONUS = 0;
		GlobalData.MOB_DEFENSE_BONUS = 0;
		// The type is clamped into the rows of mobHP and the level becomes a zero-based column.
		// mobLevel must therefore be 1 or more and fit the table, and mobATT and mobDEF are read
		// with the same indexes.
		int type = Mathf.Clamp(m.mobType, 0, LevelData.mobHP.GetLength(0) - 1);
		int level = m.mobLevel - 1;
		// Each rank above 1 adds 10% to max life, rounded up: a table value of 15 at rank 2 gives
		// ceil(15 × 1.1) = 17.
		GlobalData.MOB_LIFEMAX = Mathf.CeilToInt(LevelData.mobHP[type, level] * (1f + (m.mobRank - 1) * 0.1f));
		// A mobLife of -1 marks a mob that has not lost life yet, so it starts full.
		GlobalData.MOB_LIFE = m.mobLife == -1 ? GlobalData.MOB_LIFEMAX : m.mobLife;
		GlobalData.MOB_ATTACK = LevelData.mobATT[type, level];
		GlobalData.MOB_DEFENSE = LevelData.mobDEF[type, level];
		ShowDetectedMob();
	}

	// The fight start: the mob on (x, y) is the one fought, whatever the cursor shows.
	public void RefreshInfoFight(int x, int y)
	{
		// Moves the cursor globals onto the mob and clears the key, so refreshInfo cannot skip the
		// cell. refreshInfo still returns early if inFight is already true, so this must run
		// before that flag is set.
		GlobalData.boardX = x;
		GlobalData.boardY = y;
		detectedBefore = "";
		refreshInfo();
	}

	/// <summary>
	/// The mob's board object is looked up by the name mob_X_Y, built from MOB_LOCX and MOB_LOCY.
	/// If no object is found, ShowNumber does nothing.
	/// </summary>
	public void ShowMobDamages(int damages) { ShowNumber(GameObject.Find("mob_" + GlobalData.MOB_LOCX + "_" + GlobalData.MOB_LOCY), "-" + damages, Color.red); }

	public void ShowPlayerDamages(int damages) { ShowNumber(player, "-" + damages, Color.red); }

	public void ShowOverLife(int life) { ShowNumber(player, "+" + life, Color.green); }

	public void ShowMobLife(int life) { ShowNumber(GameObject.Find("mob_" + GlobalData.MOB_LOCX + "_" + GlobalData.MOB_LOCY), "+" + life, Color.green); }

	// A gold (80) or piety (11) icon rising over the hero.
	public void ShowOverBonus(int spriteId)
	{
		// Does nothing before FirstInitUI has found the hero, or after the death sequence has
		// destroyed him.
		if (player == null) return;
		GameObject bonus = Instantiate(GameData.inBoardPrefabs[5], player.transform.position, transform.rotation) as GameObject;
		bonus.GetComponent<tk2dSprite>().spriteId = spriteId;
		// The icon rises 48 units in 0.8 s, and the destroy after 1 s lets the tween finish first.
		bonus.transform.DOMove(player.transform.position + new Vector3(0, 48, -10), 0.8f, false);
		Destroy(bonus, 1f);
	}

	// A floating number over target that rises and goes.
	void ShowNumber(GameObject target, string text, Color color)
	{
		if (target == null) return;
		GameObject number = Instantiate(GameData.inBoardPrefabs[4], target.transform.position, transform.rotation) as GameObject;
		tk2dTextMesh mesh = number.GetComponent<tk2dTextMesh>();
		mesh.text = text;
		mesh.color = color;
		mesh.Commit();
		// The number is spawned at the target, then moved 16 up and to z -10 relative to it, so
		// the 48-unit rise starts from there.
		number.transform.position = target.transform.position + new Vector3(0, 16, -10);
		number.transform.DOMove(number.transform.position + new Vector3(0, 48, 0), 0.8f, false);
		// It lives 1 s, as in ShowOverBonus, which outlasts the 0.8 s tween.
		Destroy(number, 1f);
	}

	/// <summary>
	/// Shows or hides the poison icon according to isPoisoned, then redraws the stats.
	/// </summary>
	public void PoisonMalus() { poisonMalus.SetActive(GlobalData.isPoisoned); UpdatePlayerStats(); }

	/// <summary>
	/// Only shows the weakness icon. Within this class, only FirstInitUI's WEAKNESS_FORCE check
	/// hides it again.
	/// </summary>
	public void WeaknessMalus() { weaknessMalus.SetActive(true); UpdatePlayerStats(); }

	public void FadePanel() { fadePanel.SetActive(true); }

	// The hero's new level: the XP surplus carries over, the next step follows the ladder of the board's
	// Start (15 at level 1, 45 at level 2, else 30 x level), life and mana grow.
	void PlayerLevelUp()
	{
		AudioController.Play("Benediction");
		GlobalData.PLAYER_LEVEL++;
		// XP restarts from the surplus that UpdateLifeMob computed: 50 XP against a step of 45
		// leaves 5. Only one level is gained per call, even if the surplus already passes the new
		// step.
		GlobalData.PLAYER_XP = GlobalData.PLAYER_XPSURPLUS;
		GlobalData.PLAYER_XPSURPLUS = 0;
		// Reaching level 3 sets the step to 90, and level 4 to 120.
		GlobalData.PLAYER_XPTOLEVEL = GlobalData.PLAYER_LEVEL == 2 ? 45 : 30 * GlobalData.PLAYER_LEVEL;
		// The life and mana maxima grow by 10 plus LifeBonus and by 5 plus ManaBonus, and both
		// pools refill to the new maxima.
		GlobalData.PLAYER_LIFEMAX += 10 + GlobalData.LifeBonus;
		GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
		GlobalData.PLAYER_MANAMAX += 5 + GlobalData.ManaBonus;
		GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
		// Base attack and defense gain one point each; the redraws that follow recompute the
		// totals.
		GlobalData.PLAYER_ATTACK += 1;
		GlobalData.PLAYER_DEFENSE += 1;
		UpdatePlayerStats();
		UpdateLife();
	}

	/// <summary>
	/// The end of the run: its score (100 a floor reached, 10 a hero level, 1 a kill) is kept, the save point
	/// is gone, and the run ends in the hall of fame.
	/// </summary>
	IEnumerator TetedeMort()
	{
		// Waits 2 s after the death sequence before the score panel appears.
		yield return new WaitForSeconds(2f);
		int kills = 0;
		for (int i = 0; i < GlobalData.statMobKilled.Length; i++) kills += GlobalData.statMobKilled[i];
		// Example: dying on dungeon index 2 (shown as 3) at level 5 with 12 kills scores 300 + 50
		// + 12 = 362.
		GlobalData.RogueMark = (GlobalData.actualRogueLevel + 1) * 100 + GlobalData.PLAYER_LEVEL * 10 + kills;
		GlobalData.RogueToMark = true;
		// Clears the save point and the reload and next-floor flags before SavePlayerPrefs runs
		// below.
		GlobalData.ExistSavePointROGUE = false;
		GlobalData.loadbackRogue = false;
		GlobalData.nextRogueLevel = false;
		endDetails.SetActive(true);
		endDetailsTxt.text = GlobalData.RogueName + " - DUNGEON " + (GlobalData.actualRogueLevel + 1) + " - LEVEL " + GlobalData.PLAYER_LEVEL + " - KILLS " + kills + " - SCORE " + GlobalData.RogueMark;
		endDetailsTxt.Commit();
		Debug.Log("Rogue run over: " + endDetailsTxt.text);
		SaveLevel.SavePlayerPrefs();
		yield return new WaitForSeconds(3f);
		// After 3 more seconds on the panel, the HallOfFame scene loads.
		Application.LoadLevel("HallOfFame");
	}

	// The two life bars of the fight.
	public void UpdateCombatBar()
	{
		// Each bar scales its x from 0 to 320 by the life ratio, clamped to 0..1 so life above max
		// or below zero cannot push it past 320 or under 0.
		fightBarPlayer.GetComponent<tk2dSprite>().scale = new Vector3(Mathf.Clamp01(GlobalData.PLAYER_LIFE / GlobalData.PLAYER_LIFEMAX) * 320, 320, 320);
		// A max of zero or less falls back to 1, which avoids a division by zero; the ratio is
		// then MOB_LIFE itself, clamped.
		float mobMax = GlobalData.MOB_LIFEMAX > 0 ? GlobalData.MOB_LIFEMAX : 1;
		fightBarMob.GetComponent<tk2dSprite>().scale = new Vector3(Mathf.Clamp01(GlobalData.MOB_LIFE / mobMax) * 320, 320, 320);
	}

	void UpdateManaBar()
	{
		// Zero max mana gives an empty bar instead of a division by zero. Both text figures round
		// up, so 4.2 of 10 reads 5/10.
		float result = GlobalData.PLAYER_MANAMAX > 0 ? Mathf.Clamp01(GlobalData.PLAYER_MANA / GlobalData.PLAYER_MANAMAX) : 0;
		manaBar1.GetComponent<tk2dSprite>().scale = new Vector3(result * 320, 320, 320);
		playerMana.GetComponent<tk2dTextMesh>().text = "MANA : " + Mathf.CeilToInt(GlobalData.PLAYER_MANA) + "/" + Mathf.CeilToInt(GlobalData.PLAYER_MANAMAX);
		playerMana.GetComponent<tk2dTextMesh>().Commit();
	}


	/// <summary>
	/// Builds the overlay for the mob that refreshInfo found and sets its bonus points, relying on
	/// the values, indexValues and numMob just set there. When part 1 is 6 or 7, under class and
	/// cantRun conditions, a fixed prefab is shown and the stats are skipped. Every other mob gets
	/// a zone prefab, optional markers, its drain or poison figure, and then its attack and defense
	/// points.
	/// </summary>
	private void ShowDetectedMob()
	{
		// Removes the previous overlay first, so only one exists at a time.
		DestroyImmediate(detectedStuff);

		// Part 1 equal to 6 shows gamePrefabs[28] without mob stats, unless the class number is 4
		// or running is blocked; in those cases it falls through to the normal overlay.
		if(values[1] == 6 && GlobalData.PLAYER_CLASSNUM != 4 && !GameManagerROGUE.cantRun)
		{
			detectedStuff = Instantiate(GameData.gamePrefabs[28], itemSelected.transform.position, transform.rotation) as GameObject;
			detectedStuff.transform.parent = myDad.transform;
		}
		else if(values[1] == 7 && GlobalData.PLAYER_CLASSNUM != 0 && !GameManagerROGUE.cantRun)
		{
			// Part 1 equal to 7 does the same with gamePrefabs[22], unless the class number is 0.
			detectedStuff = Instantiate(GameData.gamePrefabs[22], itemSelected.transform.position, transform.rotation) as GameObject;
			detectedStuff.transform.parent = myDad.transform;
		}
		else
		{
			if(GameManagerROGUE.listMonsters[numMob].isBoss)
			{
				// Path example: zone part 2, part 1 equal to 3 and part 5 equal to 1 load
				// Prefabs/GameUI/MobSelectedZone2/Type4Mob1Selected, with alt appended in VOID
				// mode. The prefab must exist there, because Instantiate throws on the null that
				// Resources.Load returns otherwise.
				string zoneFolder = "" + values[4] + "/";
				string altSuffix = "";
				if(GlobalData.VOID) altSuffix = "alt";

				// Part 1 equal to 10 uses showMobPrefabs at 31 plus part 3 instead of a Resources
				// path.
				if(values[1] != 10)
				{
					detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/MobSelectedZone" + zoneFolder + "Type" + (values[1] + 1) + "Mob" + values[5] + "Selected" + altSuffix) as GameObject, itemSelected.transform.position, transform.rotation) as GameObject;
				}
				else detectedStuff = Instantiate(GameData.showMobPrefabs[31 + values[3]], itemSelected.transform.position, transform.rotation) as GameObject;
				// Parented under myDad, so the overlay follows that object's transform.
				detectedStuff.transform.parent = myDad.transform;

				if(values[1] == 2)
				{
					// GameObject.Find searches the whole scene for an active object of that name,
					// so an active DrainLife must exist at this point; a null result throws on
					// GetComponent.
					GameObject drainLife = GameObject.Find("DrainLife");
					// Example: real level 7 gives ceil(3.5) = 4, or 7 in VOID, where the divisor
					// is 1.
					int drainValue = Mathf.CeilToInt(GlobalData.MOB_REALLEVEL / diviseur);
					drainLife.GetComponent<tk2dTextMesh>().text = "+ " + drainValue;
					drainLife.GetComponent<tk2dTextMesh>().Commit();
				}

				if(values[1] == 4)
				{
					GameObject poisonEffect = GameObject.Find("PoisonEfect");
					// Levels are grouped by twenties into rapportLevel, then shifted three entries
					// per minizone. Real level 25 reads rapportLevel[2], and in minizone 2 that
					// entry plus 2 indexes DamagePoison. In minizone 1 the offset is -1, so the
					// rapportLevel entry must be at least 1.
					int poisonDamage = LevelData.DamagePoison[LevelData.rapportLevel[Mathf.CeilToInt(GlobalData.MOB_REALLEVEL / 20.0f)] + 3 * (GlobalData.DUNGEON_MINIZONE - 1) - 1];
					poisonEffect.GetComponent<tk2dTextMesh>().text = "- " + poisonDamage;
					poisonEffect.GetComponent<tk2dTextMesh>().Commit();
				}

				// The boss marker from showMobPrefabs[0] is parented to the overlay at local z -5,
				// keeping its x and y.
				GameObject bossIcon = Instantiate(GameData.showMobPrefabs[0], detectedStuff.transform.position, detectedStuff.transform.rotation) as GameObject;
				bossIcon.transform.parent = detectedStuff.transform;
				bossIcon.transform.localPosition = new Vector3(bossIcon.transform.localPosition.x, bossIcon.transform.localPosition.y, -5.0f);
			}
			else
			{
				// Non-boss path: the same prefab choice and drain and poison figures as for a
				// boss, without the marker.
				string zoneFolder = "" + values[4] + "/";
				string altSuffix = "";
				if(GlobalData.VOID) altSuffix = "alt";

				if(values[1] != 10)
				{
					detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/MobSelectedZone" + zoneFolder + "Type" + (values[1] + 1) + "Mob" + values[5] + "Selected" + altSuffix) as GameObject, itemSelected.transform.position, transform.rotation) as GameObject;
				}
				else
				{
					detectedStuff = Instantiate(GameData.showMobPrefabs[31 + values[3]], itemSelected.transform.position, transform.rotation) as GameObject;
				}
				detectedStuff.transform.parent = myDad.transform;

				if(values[1] == 2)
				{
					GameObject drainLife = GameObject.Find("DrainLife");
					int drainValue = Mathf.CeilToInt(GlobalData.MOB_REALLEVEL / diviseur);
					drainLife.GetComponent<tk2dTextMesh>().text = "+ " + drainValue;
					drainLife.GetComponent<tk2dTextMesh>().Commit();
				}

				if(values[1] == 4)
				{
					GameObject poisonEffect = GameObject.Find("PoisonEfect");
					int poisonDamage = LevelData.DamagePoison[LevelData.rapportLevel[Mathf.CeilToInt(GlobalData.MOB_REALLEVEL / 20.0f)] + 3 * (GlobalData.DUNGEON_MINIZONE - 1) - 1];
					poisonEffect.GetComponent<tk2dTextMesh>().text = "- " + poisonDamage;
					poisonEffect.GetComponent<tk2dTextMesh>().Commit();
				}
			}

			// Starts from bonus minus malus. Coming from refreshInfo, the bonus is 0, so this is
			// minus the malus. Each point later counts as 10% in UpdateMobStats.
			int mobBonusAtt = GlobalData.MOB_ATTACK_BONUS - GlobalData.MOB_ATTACK_MALUS;
			int mobBonusDef = GlobalData.MOB_DEFENSE_BONUS - GlobalData.MOB_DEFENSE_MALUS;
			// Bosses get 2 extra points on both stats.
			mobBonusAtt = GameManagerROGUE.listMonsters[numMob].isBoss ? mobBonusAtt + 2 : mobBonusAtt;
			mobBonusDef = GameManagerROGUE.listMonsters[numMob].isBoss ? mobBonusDef + 2 : mobBonusDef;

			// In VOID, a non-boss whose part 1 equals the dungeon's boss type gets one point on
			// each stat and the showMobPrefabs[31] marker.
			if(values[1] == GlobalData.DUNGEON_BOSSTYPE && !GameManagerROGUE.listMonsters[numMob].isBoss && GlobalData.VOID)
			{
				mobBonusAtt++;
				mobBonusDef++;
				GameObject bossTypeIcon = Instantiate(GameData.showMobPrefabs[31], detectedStuff.transform.position, detectedStuff.transform.rotation) as GameObject;
				bossTypeIcon.transform.parent = detectedStuff.transform;
				bossTypeIcon.transform.localPosition = new Vector3(bossTypeIcon.transform.localPosition.x, bossTypeIcon.transform.localPosition.y, -5.0f);
			}

			// On the first dungeon, mobs whose part 2 is 1 or less lose a point on each stat.
			if(values[2] <= 1 && GlobalData.actualRogueLevel == 0)
			{
				mobBonusAtt--;
				mobBonusDef--;
			}

			// Mob type against damage type shifts defense by 2 points: type 1 gains 2 against
			// damage type 0 and loses 2 against type 1, and type 3 the reverse. Trace: a VOID
			// non-boss of MOB_TYPE 3 whose part 1 matches the boss type, with part 2 equal to 1,
			// on the first dungeon, hit by damage type 1 with no malus, ends at attack 0 and
			// defense 2.
			if(GlobalData.MOB_TYPE == 1 && GlobalData.PLAYER_DAMAGES_TYPE == 1) mobBonusDef -= 2;
			if(GlobalData.MOB_TYPE == 1 && GlobalData.PLAYER_DAMAGES_TYPE == 0) mobBonusDef += 2;
			if(GlobalData.MOB_TYPE == 3 && GlobalData.PLAYER_DAMAGES_TYPE == 1) mobBonusDef += 2;
			if(GlobalData.MOB_TYPE == 3 && GlobalData.PLAYER_DAMAGES_TYPE == 0) mobBonusDef -= 2;

			GlobalData.MOB_DEFENSE_BONUS = mobBonusDef;
			GlobalData.MOB_ATTACK_BONUS = mobBonusAtt;

			// Labels are drawn from the globals just written, so those writes must come first.
			UpdateMobStats();
			// Replaces the cell key that refreshInfo stored with one built from parts 1 and 2.
			detectedBefore = "mob" + indexValues[1] + "-" + indexValues[2];
		}
	}

		/// <summary>
		/// Redraws the hero's bars and panel and recomputes PLAYER_ATTACK_TOTAL and
		/// PLAYER_DEFENSE_TOTAL. Nothing happens at zero life or below, so the totals keep their
		/// last values after death.
		/// </summary>
		public void UpdatePlayerStats()
	{
		if(GlobalData.PLAYER_LIFE > 0)
		{
			UpdateLifeBar ();
			UpdateManaBar ();
			UpdateXPBar ();

			// The daggers figure shows for class number 4 or with usePOISON; otherwise the label
			// keeps its previous text.
			if(GlobalData.PLAYER_CLASSNUM == 4 || GlobalData.usePOISON)
			{
				txtDaggers.text = "+" + GlobalData.thiefPoison;
				txtDaggers.Commit();
			}

			// Gold and piety are clamped to 0..999 in the globals themselves, not only on screen,
			// on every redraw.
			GlobalData.PLAYER_GOLD = GlobalData.PLAYER_GOLD > 999 ? 999 : GlobalData.PLAYER_GOLD;
			GlobalData.PLAYER_GOLD = GlobalData.PLAYER_GOLD < 0 ? 0 : GlobalData.PLAYER_GOLD;
			(playerGold.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "" + GlobalData.PLAYER_GOLD;
			(playerGold.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
			GlobalData.PLAYER_PIETY = GlobalData.PLAYER_PIETY > 999 ? 999 : GlobalData.PLAYER_PIETY; 
			GlobalData.PLAYER_PIETY = GlobalData.PLAYER_PIETY < 0 ? 0 : GlobalData.PLAYER_PIETY;
			(playerPiety.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "" + GlobalData.PLAYER_PIETY;
			(playerPiety.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
			
			(playerLevel.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "Lvl: " + GlobalData.PLAYER_LEVEL;
			(playerLevel.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
			
			// The equipment bonus is raised so that base plus equipment is not below zero: attack
			// 3 with -5 becomes -3, a sum of 0.
			if(GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP < 0) GlobalData.PLAYER_ATTACK_BONUS_EQUIP = Mathf.CeilToInt(-GlobalData.PLAYER_ATTACK);
			if(GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP < 0) GlobalData.PLAYER_DEFENSE_BONUS_EQUIP = Mathf.CeilToInt(-GlobalData.PLAYER_DEFENSE);

			float playerATTACK = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP;
			// A curse halves the stat before bonuses apply: 7 becomes 3.5, shown as 4.
			if(GlobalData.Cursed[0]) playerATTACK = playerATTACK - 50.0f * playerATTACK / 100.0f;		
			(playerATT.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "" + Mathf.CeilToInt(playerATTACK);
			(playerATT.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
			
			float playerDEFENSE = GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP;
			if(GlobalData.Cursed[1]) playerDEFENSE = playerDEFENSE - 50.0f * playerDEFENSE / 100.0f;	
			(playerDEF.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "" + Mathf.CeilToInt(playerDEFENSE);
			(playerDEF.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
			
			(playerXP.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "XP : " + GlobalData.PLAYER_XP + "/" + GlobalData.PLAYER_XPTOLEVEL;
			(playerXP.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();

			int resistPoisonBonus = 0;
			// Resist poison adds 2 defense points, only in a fight and only against MOB_TYPE 4.
			if(GlobalData.ResistPoison && GlobalData.MOB_TYPE == 4  && inFight) resistPoisonBonus = 2;
			int totalPlayerBonusAtt = GameManagerROGUE.modif_PlayerAttack + GlobalData.PLAYER_ATTACK_BONUS;
			int totalPlayerBonusDef = GameManagerROGUE.modif_PlayerDefense + GlobalData.PLAYER_DEFENSE_BONUS + resistPoisonBonus;
			
			
				// Each point is 10%. The extra rounds up when the points are positive and down
				// otherwise: attack 7 with 2 points gives 7 + ceil(1.4) = 9, and with -1 it gives
				// 7 + floor(-0.7) = 6.
				if(totalPlayerBonusAtt > 0)GlobalData.PLAYER_ATTACK_TOTAL = playerATTACK + Mathf.CeilToInt(playerATTACK * totalPlayerBonusAtt * 10 / 100);
				else GlobalData.PLAYER_ATTACK_TOTAL = playerATTACK + Mathf.FloorToInt(playerATTACK * totalPlayerBonusAtt * 10 / 100);
				
				if(totalPlayerBonusDef > 0)GlobalData.PLAYER_DEFENSE_TOTAL = playerDEFENSE + Mathf.CeilToInt(playerDEFENSE * totalPlayerBonusDef * 10 / 100);
				else GlobalData.PLAYER_DEFENSE_TOTAL = playerDEFENSE + Mathf.FloorToInt(playerDEFENSE * totalPlayerBonusDef * 10 / 100);
			
			// Totals are kept at zero or above: -11 points on 7 gives 7 + floor(-7.7) = -1, which
			// is stored as 0.
			if(GlobalData.PLAYER_ATTACK_TOTAL < 0) GlobalData.PLAYER_ATTACK_TOTAL = 0;
			if(GlobalData.PLAYER_DEFENSE_TOTAL < 0) GlobalData.PLAYER_DEFENSE_TOTAL = 0;
				
					
			// The percent label is the point count followed by "0%", so 2 points read +20% in
			// green and -1 reads -10% in red. At zero, both the percent and total labels are
			// blanked.
			if(totalPlayerBonusAtt > 0)
			{
					(playerATTBonus.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).color = new Color(62.0F / 255.0F, 223.0f / 255.0f, 51.0f / 255.0f, 255.0f / 255.0f);
					(playerATTBonus.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "+" + totalPlayerBonusAtt + "0%";
					(playerATTBonus.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
					
					(playerATTTotal.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "=" + Mathf.CeilToInt(GlobalData.PLAYER_ATTACK_TOTAL);
					(playerATTTotal.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
					
			}
			else if(totalPlayerBonusAtt < 0)
			{
					(playerATTBonus.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).color = new Color(217.0F / 255.0F, 18.0f / 255.0f, 18.0f / 255.0f, 255.0f / 255.0f);
					(playerATTBonus.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = totalPlayerBonusAtt + "0%";
					(playerATTBonus.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
							
					(playerATTTotal.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "=" + Mathf.CeilToInt(GlobalData.PLAYER_ATTACK_TOTAL);
					(playerATTTotal.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
					
			}
			
			else
			{
					(playerATTBonus.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "";
					(playerATTBonus.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
					(playerATTTotal.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "";
					(playerATTTotal.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();		
			}		
			
			// Defense labels follow the same rules as attack.
			if(totalPlayerBonusDef > 0)
			{
					(playerDEFBonus.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).color = new Color(62.0F / 255.0F, 223.0f / 255.0f, 51.0f / 255.0f, 255.0f / 255.0f);
					(playerDEFBonus.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "+" + totalPlayerBonusDef + "0%";
					(playerDEFBonus.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
							
					(playerDEFTotal.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "=" + Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL);
					(playerDEFTotal.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
			}
			else if(totalPlayerBonusDef < 0)
			{
					(playerDEFBonus.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).color = new Color(217.0F / 255.0F, 18.0f / 255.0f, 18.0f / 255.0f, 255.0f / 255.0f);
					(playerDEFBonus.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = totalPlayerBonusDef + "0%";
					(playerDEFBonus.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
							
					(playerDEFTotal.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "=" + Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL);
					(playerDEFTotal.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
			}
			else
			{
					(playerDEFBonus.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "";
					(playerDEFBonus.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
					(playerDEFTotal.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "";
					(playerDEFTotal.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
			}
			
		}
		
	}
	
    /// <summary>
    /// Finds the mob labels by name on each call. When MobCurrentHP exists, it writes
    /// MOB_ATTACK_TOTAL, MOB_DEFENSE_TOTAL and all labels, and the other seven labels must then
    /// exist too. When MobCurrentHP is missing, the totals keep their old values.
    /// </summary>
    public void UpdateMobStats()
    {
		
		mobHP = GameObject.Find("MobCurrentHP");
		mobHP2 = GameObject.Find("MobMaxHP");
		mobAtt = GameObject.Find("MobCurrentATT");	
		mobDef = GameObject.Find("MobCurrentDEF");
		mobAtt2 = GameObject.Find("MobTotalATT");	
		mobDef2 = GameObject.Find("MobTotalDEF");
		mobAtt3 = GameObject.Find("MobBonusATT");	
		mobDef3 = GameObject.Find("MobBonusDEF");
		
		if(mobHP != null)
		{
			int realMobLife = GlobalData.MOB_LIFE;
			(mobHP.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "" + realMobLife;
			(mobHP.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
			
			(mobHP2.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "" + "/" + GlobalData.MOB_LIFEMAX;
			(mobHP2.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
			
			(mobAtt.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "" + GlobalData.MOB_ATTACK;
			(mobAtt.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
			
			// Points are GameManagerRPG's modifiers plus the bonus that ShowDetectedMob set.
			int totalMobBonusAtt = GameManagerRPG.modif_MobAttack + GlobalData.MOB_ATTACK_BONUS;
			int totalMobBonusDef = GameManagerRPG.modif_MobDefense + GlobalData.MOB_DEFENSE_BONUS;
			
			
			int ff;
			// Same 10%-per-point rule as for the hero: defense 5 with 2 points gives ceil(6) = 6,
			// and with -1 gives floor(4.5) = 4. Unlike the hero's totals, these are not floored at
			// zero.
			if(GlobalData.MOB_DEFENSE_BONUS + GameManagerRPG.modif_MobDefense > 0)ff = Mathf.CeilToInt(GlobalData.MOB_DEFENSE + (GlobalData.MOB_DEFENSE * ((GlobalData.MOB_DEFENSE_BONUS + GameManagerRPG.modif_MobDefense) * 10.0f )/ 100.0f));
			else ff = Mathf.FloorToInt(GlobalData.MOB_DEFENSE + (GlobalData.MOB_DEFENSE  * ((GlobalData.MOB_DEFENSE_BONUS + GameManagerRPG.modif_MobDefense) * 10.0f )/ 100.0f));
			
			GlobalData.MOB_DEFENSE_TOTAL = ff;
			
			int ee;
			if(GlobalData.MOB_ATTACK_BONUS + GameManagerRPG.modif_MobAttack > 0) ee = Mathf.CeilToInt(GlobalData.MOB_ATTACK + (GlobalData.MOB_ATTACK * ((GlobalData.MOB_ATTACK_BONUS + GameManagerRPG.modif_MobAttack) * 10.0f )/ 100.0f));
			else ee = Mathf.FloorToInt(GlobalData.MOB_ATTACK + (GlobalData.MOB_ATTACK  * ((GlobalData.MOB_ATTACK_BONUS + GameManagerRPG.modif_MobAttack) * 10.0f )/ 100.0f));
			
			GlobalData.MOB_ATTACK_TOTAL = ee;
			
			// Mob percent labels are green above zero and dark red below, with the total in
			// orange; at zero both are blanked.
			if(totalMobBonusAtt > 0)
			{
					(mobAtt3.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).color = new Color(62.0F / 255.0F, 223.0f / 255.0f, 51.0f / 255.0f, 255.0f / 255.0f);
					(mobAtt2.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).color = new Color(235.0F / 255.0F, 130.0f / 255.0f, 3.0f / 255.0f, 255.0f / 255.0f);
					(mobAtt3.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "+" + totalMobBonusAtt + "0%";
					(mobAtt3.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
					(mobAtt2.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "= " + GlobalData.MOB_ATTACK_TOTAL;
					(mobAtt2.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
			}
			else if(totalMobBonusAtt < 0)
			{
					(mobAtt3.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).color = new Color(87.0F / 255.0F, 0.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f);
					(mobAtt2.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).color = new Color(235.0F / 255.0F, 130.0f / 255.0f, 3.0f / 255.0f, 255.0f / 255.0f);
					(mobAtt3.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = totalMobBonusAtt + "0%";
					(mobAtt3.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
					(mobAtt2.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "= " + GlobalData.MOB_ATTACK_TOTAL;
					(mobAtt2.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
			}	
			else
			{
					(mobAtt3.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "";
					(mobAtt3.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
					(mobAtt2.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "";
					(mobAtt2.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
				
			}
			
			(mobDef.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "" + GlobalData.MOB_DEFENSE;
			(mobDef.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
			
			if(totalMobBonusDef > 0)
			{
					(mobDef3.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).color = new Color(62.0F / 255.0F, 223.0f / 255.0f, 51.0f / 255.0f, 255.0f / 255.0f);
					(mobDef2.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).color = new Color(235.0F / 255.0F, 130.0f / 255.0f, 3.0f / 255.0f, 255.0f / 255.0f);
					(mobDef3.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "+" + totalMobBonusDef + "0%";
					(mobDef3.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
					(mobDef2.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "= " + GlobalData.MOB_DEFENSE_TOTAL;
					(mobDef2.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
			}
			else if(totalMobBonusDef < 0)
			{
					(mobDef3.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).color = new Color(87.0F / 255.0F, 0.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f);
					(mobDef2.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).color = new Color(235.0F / 255.0F, 130.0f / 255.0f, 3.0f / 255.0f, 255.0f / 255.0f);
					(mobDef3.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = totalMobBonusDef + "0%";
					(mobDef3.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
					(mobDef2.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "= " + GlobalData.MOB_DEFENSE_TOTAL;
					(mobDef2.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
			}
			else
			{
					(mobDef3.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "";
					(mobDef3.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
					(mobDef2.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "";
					(mobDef2.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
			}
		}
	}
	
	public void UpdateLife()
	{
		(playerHP.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "LIFE : " + Mathf.CeilToInt(GlobalData.PLAYER_LIFE) + "/" + Mathf.CeilToInt(GlobalData.PLAYER_LIFEMAX);
		(playerHP.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
		
		
		// Every call with life at or below zero calls RemoveDiceDeath and sets finishingFight,
		// even after the death sequence has run.
		if(GlobalData.PLAYER_LIFE <= 0)
		{
			GameManagerROGUE.Instance.RemoveDiceDeath();
			GameManagerROGUE.finishingFight = true;
		}
		
		// The death sequence needs the hero object and runs only once, guarded by alreadyDead.
		if(GlobalData.PLAYER_LIFE <= 0 && player != null && !alreadyDead)
		{

			alreadyDead = true;

			AudioObject playerSound = AudioController.Play ("PlayerDeath" + GlobalData.PLAYER_GENDER);
			// The pitch comes from PLAYER_PITCH; when Play returns null, the pitch step is
			// skipped.
			if(playerSound != null) playerSound.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);

			GameObject ItemFace = GameObject.Find("PlayerFace");
			if(GlobalData.PLAYER_GENDER == "Male") (ItemFace.GetComponent(typeof(tk2dSprite)) as tk2dSprite).spriteId = 11;
			else (ItemFace.GetComponent(typeof(tk2dSprite)) as tk2dSprite).spriteId = 12;

			GlobalData.questionAsk = true;
				
			// The prefab playerPrefabs[1] is placed at the hero's x and y with z -2 before the
			// hero object is destroyed.
			GameObject hero = Instantiate(LevelData.playerPrefabs[1], player.transform.position, transform.rotation) as GameObject;
			hero.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, -2.0f);
			
			// Every running tween is completed and then killed before the hero is destroyed, so
			// none keeps driving his transform.
			DOTween.CompleteAll(false);
			DOTween.KillAll(false);
			Destroy(player);
			
			// All objects tagged path are removed as well.
			GameObject[] allPaths = GameObject.FindGameObjectsWithTag("path");
			foreach (GameObject go in allPaths)
			{
				Destroy(go);
			}
			
			GlobalData.questionAsk = true;
			
			// The coroutine runs on this object, so it continues after the hero is gone.
			StartCoroutine( TetedeMort() );
		}
	}

	/// <summary>
	/// Redraws the fought mob's life and, at zero or below, plays its death and pays out the kill.
	/// </summary>
	public void UpdateLifeMob()
	{
		// Reads the fought cell at MOB_LOCX, MOB_LOCY, which needs at least three numeric parts
		// after the tag.
		indexValues = LevelData.dataObjectsLayer[GlobalData.MOB_LOCX, GlobalData.MOB_LOCY].Split(chArray);
		values[1] = int.Parse(indexValues[1]);
		values[2] = int.Parse(indexValues[2]);
		values[3] = int.Parse(indexValues[3]);
		
		// mobHP is the label cached by the last UpdateMobStats call.
		if(mobHP != null)
		{
			(mobHP.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "" + GlobalData.MOB_LIFE;
			(mobHP.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
		}
		
		if(GlobalData.MOB_LIFE <= 0)
		{
			AudioObject mobSound = AudioController.Play ("MobDeath" + GlobalData.MOB_TYPE);
			if(mobSound != null) 
			{
				// Random.Range with ints excludes its upper bound, so the pitch step runs from -10
				// to 10 inclusive.
				int randomPitch = UnityEngine.Random.Range (-10,10+1);
				mobSound.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(randomPitch);
			}


				GameObject curObj = GameObject.Find("mob_" + GlobalData.MOB_LOCX + "_" + GlobalData.MOB_LOCY);
				
				if(curObj != null)
				{
					// ZoomIcon1 is added to the mob's board object, which is destroyed one second
					// later.
					ZoomIcon1 lvTemp = (ZoomIcon1)curObj.AddComponent( typeof(ZoomIcon1) );
				}

				Destroy (curObj,1.0f);
				// The overlay goes at once and the fight flag drops, so refreshInfo reads the
				// cursor again.
				DestroyImmediate(detectedStuff);
				inFight = false;
				// Gold: +10 for class number 4, otherwise +5, plus 10 more with GOLDPOUCH. Piety:
				// +10 for class 2, otherwise +5, with +5 for MOB_TYPE 5 and +5 more when both
				// hold, so class 2 killing type 5 gains 20.
				GlobalData.PLAYER_GOLD = GlobalData.PLAYER_CLASSNUM == 4 ? GlobalData.PLAYER_GOLD + 10 : GlobalData.PLAYER_GOLD + 5;
				if(GlobalData.GOLDPOUCH) GlobalData.PLAYER_GOLD += 10;
				GlobalData.PLAYER_PIETY = GlobalData.PLAYER_CLASSNUM == 2 ? GlobalData.PLAYER_PIETY + 10 : GlobalData.PLAYER_PIETY + 5;
				GlobalData.PLAYER_PIETY = GlobalData.MOB_TYPE == 5 ? GlobalData.PLAYER_PIETY + 5 : GlobalData.PLAYER_PIETY;
				GlobalData.PLAYER_PIETY = GlobalData.MOB_TYPE == 5 && GlobalData.PLAYER_CLASSNUM == 2 ? GlobalData.PLAYER_PIETY + 5 : GlobalData.PLAYER_PIETY;
				// XP gain is three times the real level, so a level 4 mob gives 12.
				GlobalData.PLAYER_XP = GlobalData.PLAYER_XP + (GlobalData.MOB_REALLEVEL * 3);
				
				// Level-up happens only for a living hero. Both branches end in UpdatePlayerStats,
				// which also clamps the new gold and piety.
				if(GlobalData.PLAYER_XP >= GlobalData.PLAYER_XPTOLEVEL && GlobalData.PLAYER_LIFE > 0)
				{
					GlobalData.PLAYER_XPSURPLUS = GlobalData.PLAYER_XP - GlobalData.PLAYER_XPTOLEVEL;
					PlayerLevelUp();
					DestroyImmediate(detectedStuff);
				}
				else
				{
					UpdatePlayerStats();	
				}
			}
	}

	
	private void UpdateXPBar()
	{
		
		// XP of zero or less gives an empty bar. Otherwise the ratio is capped at 1: 30 of 45
		// draws 213.3 of 320, and a step of 0 gives an infinite ratio that is capped to a full
		// bar.
		if(GlobalData.PLAYER_XP > 0)
		{
				float hh = GlobalData.PLAYER_XP * 1.0f / GlobalData.PLAYER_XPTOLEVEL * 1.0f;
				if(hh > 1) hh = 1;
				tk2dSprite playerZone = ((Transform)XPBar1.transform).GetComponent<tk2dSprite>();
				playerZone.scale = new Vector3(hh * 320,320,320);
		}
		else
		{
				tk2dSprite playerZone = ((Transform)XPBar1.transform).GetComponent<tk2dSprite>();
				playerZone.scale = new Vector3(0,320,320);
		}
				
	}
	
	public void UpdateLifeBar()
	{
		// Nothing is drawn until FirstInitUI has found PlayerLifeBar.
		if(playerLifeBar != null)
		{
				if(inFight)UpdateCombatBar();
				
				(playerHP.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).text = "LIFE : " + Mathf.CeilToInt(GlobalData.PLAYER_LIFE) + "/" + Mathf.CeilToInt(GlobalData.PLAYER_LIFEMAX);
				(playerHP.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh).Commit();
		
				// Life above max is cut down here, after the label is written, so this call's
				// label can still show the excess.
				if(GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
			
				if(GlobalData.PLAYER_LIFE > 0)
				{
						// The main bar width is life over max times 320; zero life or less gives
						// width 0.
						float uu = GlobalData.PLAYER_LIFE * 1.0f / GlobalData.PLAYER_LIFEMAX * 1.0f;
						
					
						tk2dSprite playerZone = ((Transform)lifeBar1.transform).GetComponent<tk2dSprite>();
						playerZone.scale = new Vector3(uu * 320,320,320);
				}
				else
				{
						tk2dSprite playerZone = ((Transform)lifeBar1.transform).GetComponent<tk2dSprite>();
						playerZone.scale = new Vector3(0,320,320);
				}
				
				if(playerLifeBar != null)
				{
						tk2dSprite playerZone = ((Transform)playerLifeBar.transform).GetComponent<tk2dSprite>();
						// The bar over the hero scales its y to the life ratio times 100, with x
						// fixed at 100.
						playerZone.scale = new Vector3(100,GlobalData.PLAYER_LIFE * 1.0f / GlobalData.PLAYER_LIFEMAX * 1.0f * 100,100);
				}
		}
	}
}
