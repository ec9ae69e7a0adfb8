/*
 * Drives the campaign board's heads-up display and the selection overlay of the cell under the
 * cursor. The code shares nearly all of its state through the static GlobalData fields.
 * FirstInitUI runs once to find the hero and reset the panels and caches. refreshInfo (or
 * RefreshInfoFight at a fight start) calls ReadMob to turn a cell string into the MOB_* globals.
 * ShowDetectedMob then builds the overlay, adds the bonus steps and hands off to UpdateMobStats.
 * UpdateLife and UpdateLifeMob handle the two ends of a fight: the hero's death sequence, or the
 * rewards and possible level-up after a kill.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using DG.Tweening;
using System.Collections;



public partial class UIManagerCAMPAIGN : MonoBehaviour
{
	/// <summary>
	/// While true, refreshInfo ignores the cursor, UpdateLifeBar also refreshes the two fight bars,
	/// and the ResistPoison defence steps against type 4 mobs apply; FirstInitUI and a mob's death
	/// set it back to false.
	/// </summary>
	public static bool inFight;
	/// <summary>
	/// Makes the death sequence in UpdateLife run only once, however often UpdateLife is called
	/// with life at zero; FirstInitUI resets it.
	/// </summary>
	bool alreadyDead;
	/// <summary>
	/// Separator used to split the dash-separated cell strings of LevelData.dataObjectsLayer.
	/// </summary>
	char[] chArray = { '-' };
	/// <summary>
	/// lastCell holds the key of the cell refreshInfo last handled, so the overlay is rebuilt only
	/// when that key changes; detectedBefore holds a key made from fields 1 and 2 of the shown
	/// mob's cell.
	/// </summary>
	string detectedBefore = "", lastCell = "";
	/// <summary>
	/// Divides the mob's level for the drain-life readout: at level 7 it shows ceil(7 / 2) = 4, or
	/// 7 when FirstInitUI set it to 1 in VOID mode.
	/// </summary>
	float diviseur = 2f;
	/// <summary>
	/// Raw fields of the last cell read; field 0 is compared as text, the rest are parsed into
	/// values.
	/// </summary>
	string[] indexValues = new string[8];
	/// <summary>
	/// Indices 1 to 7 are filled by ReadMob; index 0 is never written here.
	/// </summary>
	int[] values = new int[8];
	/// <summary>
	/// Index into GameManagerCAMPAIGN.listMonsters of the mob at the read cell, or -1 when there is
	/// none.
	/// </summary>
	int numMob;
	GameObject detectedStuff, player, playerLifeBar;
	public GameObject itemSelected, myDad, lifeBar1, XPBar1, manaBar1, playerATT, playerATTBonus, playerATTTotal, playerDEF, playerDEFBonus, playerDEFTotal;
	public GameObject playerGold, playerHP, playerLevel, playerPiety, playerXP, playerMana, tooltip, savePoint, endDetails, deathPanel, victoryPanel, poisonMalus, weaknessMalus, fightBarPlayer, fightBarMob;
	/// <summary>
	/// Mob readouts; UpdateMobStats looks them up by name on every call, and UpdateLifeMob reuses
	/// the cached mobHP.
	/// </summary>
	GameObject mobHP, mobHP2, mobAtt, mobAtt2, mobAtt3, mobDef, mobDef2, mobDef3;
	public tk2dTextMesh txtDaggers, tooltipTxt, endDetailsTxt;
	public GameObject wallActivated, iceActivated;

	/// <summary>
	/// Requires ReadMob to have just succeeded, because the bonus steps written back at the end
	/// start from the globals that ReadMob reset to zero. Running it twice without ReadMob would
	/// add the same steps again.
	/// </summary>
	void ShowDetectedMob()
	{
		// The old overlay goes first, so at most one overlay object is tracked in detectedStuff.
		DestroyImmediate(detectedStuff);
		// Types 6 and 7 show a single fixed prefab unless the hero's class matches or running away
		// is blocked. These two branches leave the mob bonuses and readouts untouched.
		if (values[1] == 6 && GlobalData.PLAYER_CLASSNUM != 4 && !GameManagerCAMPAIGN.cantRun) {
			detectedStuff = Instantiate(GameData.gamePrefabs[28], itemSelected.transform.position, transform.rotation) as GameObject;
			detectedStuff.transform.parent = myDad.transform;
		} else if (values[1] == 7 && GlobalData.PLAYER_CLASSNUM != 0 && !GameManagerCAMPAIGN.cantRun) {
			detectedStuff = Instantiate(GameData.gamePrefabs[22], itemSelected.transform.position, transform.rotation) as GameObject;
			detectedStuff.transform.parent = myDad.transform;

		}
		else { 
			// Bosses and common mobs get the same overlay and readouts. Only a boss gets
			// showMobPrefabs[0] stacked on top of it.
			if (GameManagerCAMPAIGN.listMonsters [numMob].isBoss) {
				// The prefab path comes from the cell fields. With values[4] = 2, values[1] = 2
				// and values[5] = 1, it loads "Prefabs/GameUI/MobSelectedZone2/Type3Mob1Selected",
				// with "alt" added in VOID mode.
				string pref = string.Empty + values [4] + "/";
				string lasterMob = string.Empty;
				if (GlobalData.VOID) {
					lasterMob = "alt";
				}
				if (values [1] != 10) {
					detectedStuff = Instantiate (Resources.Load ("Prefabs/GameUI/MobSelectedZone" + pref + "Type" + (values [1] + 1) + "Mob" + values [5] + "Selected" + lasterMob) as GameObject, itemSelected.transform.position, transform.rotation) as GameObject;
				} else {
					// Type 10 takes its overlay from showMobPrefabs, offset by field 3, instead of
					// the Resources path.
					detectedStuff = Instantiate (GameData.showMobPrefabs [31 + values [3]], itemSelected.transform.position, transform.rotation) as GameObject;
				}
				detectedStuff.transform.parent = myDad.transform;
			
				// Type 2 drains life. The "DrainLife" label found in the scene shows
				// ceil(MOB_REALLEVEL / diviseur).
				if (values [1] == 2) {
					GameObject DrainLife = GameObject.Find ("DrainLife");
					int damage = Mathf.CeilToInt (GlobalData.MOB_REALLEVEL / diviseur);
					DrainLife.GetComponent<tk2dTextMesh> ().text = "+ " + damage;
					DrainLife.GetComponent<tk2dTextMesh> ().Commit ();
				}
				if (values [1] == 4) {
					GameObject DrainLife = GameObject.Find ("PoisonEfect");
					// The poison index is rapportLevel[ceil(level / 20)] + 3 * (minizone - 1) - 1.
					// For level 25 in minizone 2, that gives rapportLevel[2] + 2.
					int damage = LevelData.DamagePoison [LevelData.rapportLevel [Mathf.CeilToInt (GlobalData.MOB_REALLEVEL / 20f)] + 3 * (GlobalData.DUNGEON_MINIZONE - 1) - 1];
					DrainLife.GetComponent<tk2dTextMesh> ().text = "- " + damage;
					DrainLife.GetComponent<tk2dTextMesh> ().Commit ();
				}
			
			
			
			
				// Child of the overlay at local z -5, so it moves and is destroyed with the
				// overlay.
				GameObject detectedBoss = Instantiate (GameData.showMobPrefabs [0], detectedStuff.transform.position, detectedStuff.transform.rotation) as GameObject;
			
				detectedBoss.transform.parent = detectedStuff.transform;
				detectedBoss.transform.localPosition = new Vector3 (detectedBoss.transform.localPosition.x, detectedBoss.transform.localPosition.y, -5);
			} else {
				string pref = string.Empty + values [4] + "/";
				string lasterMob = string.Empty;
				if (GlobalData.VOID) {
					lasterMob = "alt";
				}
				if (values [1] != 10) {
					detectedStuff = Instantiate (Resources.Load ("Prefabs/GameUI/MobSelectedZone" + pref + "Type" + (values [1] + 1) + "Mob" + values [5] + "Selected" + lasterMob) as GameObject, itemSelected.transform.position, transform.rotation) as GameObject;
				} else {
					detectedStuff = Instantiate (GameData.showMobPrefabs [31 + values [3]], itemSelected.transform.position, transform.rotation) as GameObject;
				}
				detectedStuff.transform.parent = myDad.transform;
			
				if (values [1] == 2) {
					GameObject DrainLife = GameObject.Find ("DrainLife");
					int damage = Mathf.CeilToInt (GlobalData.MOB_REALLEVEL / diviseur);
					DrainLife.GetComponent<tk2dTextMesh> ().text = "+ " + damage;
					DrainLife.GetComponent<tk2dTextMesh> ().Commit ();
				}
				if (values [1] == 4) {
					GameObject DrainLife = GameObject.Find ("PoisonEfect");
					int damage = LevelData.DamagePoison [LevelData.rapportLevel [Mathf.CeilToInt (GlobalData.MOB_REALLEVEL / 20f)] + 3 * (GlobalData.DUNGEON_MINIZONE - 1) - 1];
					DrainLife.GetComponent<tk2dTextMesh> ().text = "- " + damage;
					DrainLife.GetComponent<tk2dTextMesh> ().Commit ();
				}
			}
		
		
		
		
			// ReadMob zeroed the bonus globals, so this starts at minus any malus. Each unit is
			// one 10 % step in UpdateMobStats.
			int attackBonus = GlobalData.MOB_ATTACK_BONUS - GlobalData.MOB_ATTACK_MALUS;
			int defenseBonus = GlobalData.MOB_DEFENSE_BONUS - GlobalData.MOB_DEFENSE_MALUS;
			// A boss gets two extra steps on both stats, so +20 % before the other modifiers.
			attackBonus = (GameManagerCAMPAIGN.listMonsters [numMob].isBoss) ? attackBonus + 2 : attackBonus;
			defenseBonus = (GameManagerCAMPAIGN.listMonsters [numMob].isBoss) ? defenseBonus + 2 : defenseBonus;
			// A non-boss of the dungeon's boss type in VOID mode gets +1 step and the boss-type
			// marker. The non-short-circuit & evaluates all three operands.
			if (values [1] == GlobalData.DUNGEON_BOSSTYPE & !GameManagerCAMPAIGN.listMonsters [numMob].isBoss & GlobalData.VOID) {
				attackBonus++;
				defenseBonus++;
				GameObject boss = Instantiate (GameData.showMobPrefabs [31], detectedStuff.transform.position, detectedStuff.transform.rotation) as GameObject;
			
				boss.transform.parent = detectedStuff.transform;
				boss.transform.localPosition = new Vector3 (boss.transform.localPosition.x, boss.transform.localPosition.y, -5);
			}
		
		
			// One step less on both stats when field 2 is 1 and campaignPosi is 1.
			if (values [2] == 1 & GlobalData.campaignPosi == 1) {
				attackBonus -= 1;
				defenseBonus -= 1;
			}
		
			// Types 1 and 3 answer the hero's damage type in opposite ways. Type 1 loses two
			// defence steps against damage type 1 and gains two against type 0; type 3 does the
			// reverse. A type 1 boss hit with type 1 damage ends at 2 - 2 = 0 defence steps.
			if (GlobalData.MOB_TYPE == 1 & GlobalData.PLAYER_DAMAGES_TYPE == 1) {
				defenseBonus -= 2;
			}
		
			if (GlobalData.MOB_TYPE == 1 & GlobalData.PLAYER_DAMAGES_TYPE == 0) {
				defenseBonus += 2;
			}
		
			if (GlobalData.MOB_TYPE == 3 & GlobalData.PLAYER_DAMAGES_TYPE == 1) {
				defenseBonus += 2;
			}
		
			if (GlobalData.MOB_TYPE == 3 & GlobalData.PLAYER_DAMAGES_TYPE == 0) {
				defenseBonus -= 2;
			}
			// The net steps are written back before UpdateMobStats, which reads them from
			// GlobalData.
			GlobalData.MOB_DEFENSE_BONUS = defenseBonus;
			GlobalData.MOB_ATTACK_BONUS = attackBonus;
			UpdateMobStats ();
			detectedBefore = "mob" + indexValues [1] + "-" + indexValues [2];
		}
	}
	
	
	
	/// <summary>
	/// Ends at once while the hero is dead, so nothing is redrawn after the death sequence.
	/// </summary>
	public void UpdatePlayerStats()
	{
		if(GlobalData.PLAYER_LIFE <= 0 ) return;
		UpdateLifeBar();
		UpdateManaBar();
		UpdateXPBar();

		// The dagger counter is refreshed only for class 4 or when poison is in use.
		if (GlobalData.PLAYER_CLASSNUM == 4 ||GlobalData.usePOISON) {
			txtDaggers.text = "+"+GlobalData.thiefPoison;
			txtDaggers.Commit();
		}
		
		// GOLD LOGIC---------------------------------------------------------
		GlobalData.PLAYER_GOLD = (GlobalData.PLAYER_GOLD > 999)?999:GlobalData.PLAYER_GOLD;
		// Gold and piety are clamped to 0..999 in GlobalData itself, not just on screen.
		GlobalData.PLAYER_GOLD = (GlobalData.PLAYER_GOLD < 0)?0:GlobalData.PLAYER_GOLD;
		playerGold.GetComponent<tk2dTextMesh>().text = string.Empty + GlobalData.PLAYER_GOLD;
		playerGold.GetComponent<tk2dTextMesh>().Commit();
		
		
		// PIETY LOGIC---------------------------------------------------------
		GlobalData.PLAYER_PIETY = (GlobalData.PLAYER_PIETY > 999)?999:GlobalData.PLAYER_PIETY;
		GlobalData.PLAYER_PIETY = (GlobalData.PLAYER_PIETY < 0)?0:GlobalData.PLAYER_PIETY;
		playerPiety.GetComponent<tk2dTextMesh>().text = string.Empty + GlobalData.PLAYER_PIETY;
		playerPiety.GetComponent<tk2dTextMesh>().Commit();
		
		playerLevel.GetComponent<tk2dTextMesh>().text = "Lvl: "+ GlobalData.PLAYER_LEVEL;
        playerLevel.GetComponent<tk2dTextMesh>().Commit();
		
		// UPDATING ALL STATS (Stats * modifer in % =sum)
		
		if (GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP < 0f) {
			// Lifts a negative equipment bonus so that base plus equipment is not below zero. With
			// attack 5 and equipment -7, the bonus becomes -5 and the sum 0.
			GlobalData.PLAYER_ATTACK_BONUS_EQUIP = Mathf.CeilToInt (-GlobalData.PLAYER_ATTACK);
		} 
		
		if (GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP < 0f) {
			GlobalData.PLAYER_DEFENSE_BONUS_EQUIP = Mathf.CeilToInt (-GlobalData.PLAYER_DEFENSE);
		}
		
		float realAttackP = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP;
		// A curse halves the stat before the steps apply: 9 becomes 4.5, shown as 5.
		if (GlobalData.Cursed [0]) {
			realAttackP -= 50f * realAttackP / 100f;
		}
        playerATT.GetComponent<tk2dTextMesh>().text = string.Empty + Mathf.CeilToInt(realAttackP);
        playerATT.GetComponent<tk2dTextMesh>().Commit();
		
		float realDefenseP = GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP;
		if (GlobalData.Cursed [1]) {
			realDefenseP -= 50f * realDefenseP / 100f;
		}
        playerDEF.GetComponent<tk2dTextMesh>().text = string.Empty + Mathf.CeilToInt(realDefenseP);
        playerDEF.GetComponent<tk2dTextMesh>().Commit();
		
		//xp
        playerXP.GetComponent<tk2dTextMesh>().text = "XP : " + GlobalData.PLAYER_XP + "/" + GlobalData.PLAYER_XPTOLEVEL;
        playerXP.GetComponent<tk2dTextMesh>().Commit();

		
		//OTHER
		
		int doubleDefenseNecro = 0; 
		// Poison resistance against a type 4 mob during a fight adds two defence steps.
		if (GlobalData.ResistPoison && GlobalData.MOB_TYPE == 4 && inFight) {
			doubleDefenseNecro = 2;
		}
		
		// Steps from the fight manager and from GlobalData are summed; each step is 10 % of the
		// stat.
		int playerAttackBonusTotal = GameManagerCAMPAIGN.modif_PlayerAttack+GlobalData.PLAYER_ATTACK_BONUS;
		int playerDefenseBonusTotal = GameManagerCAMPAIGN.modif_PlayerDefense+GlobalData.PLAYER_DEFENSE_BONUS+doubleDefenseNecro;
    	if(playerAttackBonusTotal>0)
    	{
    		// A gain rounds up and a loss rounds down, so any non-zero step changes the total.
    		// Attack 12 with +1 step gives 12 + ceil(1.2) = 14; with -1 step it gives 12 +
    		// floor(-1.2) = 10.
    		GlobalData.PLAYER_ATTACK_TOTAL = realAttackP + Mathf.CeilToInt(realAttackP * playerAttackBonusTotal * 10f / 100f);
    	}
    	else
    	{
    		GlobalData.PLAYER_ATTACK_TOTAL = realAttackP + Mathf.FloorToInt(realAttackP * playerAttackBonusTotal * 10f / 100f);
    	}
    	
    	if(playerDefenseBonusTotal>0)
    	{
    		GlobalData.PLAYER_DEFENSE_TOTAL = realDefenseP + Mathf.CeilToInt(realDefenseP * playerDefenseBonusTotal * 10f / 100f);
    	}
    	else
    	{
    		GlobalData.PLAYER_DEFENSE_TOTAL = realDefenseP + Mathf.FloorToInt(realDefenseP * playerDefenseBonusTotal * 10f / 100f);
    	}
		
		
		// Totals can go negative with enough negative steps, so they are floored at zero.
		if (GlobalData.PLAYER_ATTACK_TOTAL < 0f) {
			GlobalData.PLAYER_ATTACK_TOTAL = 0f;
		}
		if (GlobalData.PLAYER_DEFENSE_TOTAL < 0f) {
			GlobalData.PLAYER_DEFENSE_TOTAL = 0f;
		}
		
    	if (playerAttackBonusTotal > 0)
    	{
			playerATTBonus.GetComponent<tk2dTextMesh>().color = new Color(0.24f,0.87f,0.2f,1f);
			
			// The label appends "0%" to the step count, so 3 steps read "+30%" and -2 read "-20%".
			// A positive count is drawn green, a negative one red.
			playerATTBonus.GetComponent<tk2dTextMesh>().text = "+"+playerAttackBonusTotal+"0%";
            playerATTBonus.GetComponent<tk2dTextMesh>().Commit();
			playerATTTotal.GetComponent<tk2dTextMesh>().text = "=" +Mathf.CeilToInt(GlobalData.PLAYER_ATTACK_TOTAL);
            playerATTTotal.GetComponent<tk2dTextMesh>().Commit();
   		}
    	else if (playerAttackBonusTotal < 0)
    	{
			playerATTBonus.GetComponent<tk2dTextMesh>().color = new Color(0.85f,0.07f,0.07f,1f);
			playerATTBonus.GetComponent<tk2dTextMesh>().text = playerAttackBonusTotal+"0%";
            playerATTBonus.GetComponent<tk2dTextMesh>().Commit();
			playerATTTotal.GetComponent<tk2dTextMesh>().text = "=" +Mathf.CeilToInt(GlobalData.PLAYER_ATTACK_TOTAL);
            playerATTTotal.GetComponent<tk2dTextMesh>().Commit();
   		}
   		else
   		{
   			// With no steps, both labels are emptied and the colour is left as it was.
   			playerATTBonus.GetComponent<tk2dTextMesh>().text = string.Empty;
   			playerATTBonus.GetComponent<tk2dTextMesh>().Commit();
   			playerATTTotal.GetComponent<tk2dTextMesh>().text = string.Empty;
   			playerATTTotal.GetComponent<tk2dTextMesh>().Commit();
   		}


		if (playerDefenseBonusTotal > 0)
		{
			playerDEFBonus.GetComponent<tk2dTextMesh>().color = new Color(0.24f,0.87f,0.2f,1f);
			playerDEFBonus.GetComponent<tk2dTextMesh>().text = "+"+playerDefenseBonusTotal+"0%";
			playerDEFBonus.GetComponent<tk2dTextMesh>().Commit();
			playerDEFTotal.GetComponent<tk2dTextMesh>().text = "=" +Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL);
			playerDEFTotal.GetComponent<tk2dTextMesh>().Commit();
		}
		else if (playerDefenseBonusTotal < 0)
		{
			playerDEFBonus.GetComponent<tk2dTextMesh>().color = new Color(0.85f,0.07f,0.07f,1f);
			playerDEFBonus.GetComponent<tk2dTextMesh>().text = playerDefenseBonusTotal+"0%";
			playerDEFBonus.GetComponent<tk2dTextMesh>().Commit();
			playerDEFTotal.GetComponent<tk2dTextMesh>().text = "=" +Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL);
			playerDEFTotal.GetComponent<tk2dTextMesh>().Commit();
		}
		else
		{
		    playerDEFBonus.GetComponent<tk2dTextMesh>().text = string.Empty;
			playerDEFBonus.GetComponent<tk2dTextMesh>().Commit();
			playerDEFTotal.GetComponent<tk2dTextMesh>().text = string.Empty;
			playerDEFTotal.GetComponent<tk2dTextMesh>().Commit();
		}
    }
	
	
	/// <summary>
	/// If "MobCurrentHP" is not in the scene, nothing is drawn and MOB_ATTACK_TOTAL and
	/// MOB_DEFENSE_TOTAL are not recomputed. The other seven labels are then used without a null
	/// check.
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
		
		if ( mobHP != null)
		{
			
			int Life = GlobalData.MOB_LIFE;
			mobHP.GetComponent<tk2dTextMesh>().text = string.Empty + Life;
			mobHP.GetComponent<tk2dTextMesh>().Commit();
			
			mobHP2.GetComponent<tk2dTextMesh>().text = "/"+GlobalData.MOB_LIFEMAX;
			mobHP2.GetComponent<tk2dTextMesh>().Commit();
			
			mobAtt.GetComponent<tk2dTextMesh>().text = string.Empty + GlobalData.MOB_ATTACK;
			mobAtt.GetComponent<tk2dTextMesh>().Commit();
			
			// Despite their names, these hold the mob's steps: the GameManagerRPG modifiers plus
			// the bonuses written by ShowDetectedMob.
			int playerAttackBonusTotal = GameManagerRPG.modif_MobAttack+GlobalData.MOB_ATTACK_BONUS;
			int playerDefenseBonusTotal = GameManagerRPG.modif_MobDefense+GlobalData.MOB_DEFENSE_BONUS;
			int MID;
			if ( GlobalData.MOB_DEFENSE_BONUS + GameManagerRPG.modif_MobDefense > 0) {
				// Same rounding rule as the hero's. Defence 8 with +2 steps gives ceil(8 + 1.6) =
				// 10; with -1 step it gives floor(7.2) = 7.
				MID = Mathf.CeilToInt (GlobalData.MOB_DEFENSE + GlobalData.MOB_DEFENSE * ((GlobalData.MOB_DEFENSE_BONUS + GameManagerRPG.modif_MobDefense) * 10f) / 100f);
			} else {
				MID = Mathf.FloorToInt (GlobalData.MOB_DEFENSE + GlobalData.MOB_DEFENSE * ((GlobalData.MOB_DEFENSE_BONUS + GameManagerRPG.modif_MobDefense) * 10f) / 100f);
			}
			GlobalData.MOB_DEFENSE_TOTAL = MID;
			
			int MIA;
			if (GlobalData.MOB_ATTACK_BONUS + GameManagerRPG.modif_MobAttack > 0) {
				MIA = Mathf.CeilToInt (GlobalData.MOB_ATTACK + GlobalData.MOB_ATTACK * ((GlobalData.MOB_ATTACK_BONUS + GameManagerRPG.modif_MobAttack) * 10f) / 100f);
			} else {
				MIA = Mathf.FloorToInt (GlobalData.MOB_ATTACK + GlobalData.MOB_ATTACK * ((GlobalData.MOB_ATTACK_BONUS + GameManagerRPG.modif_MobAttack) * 10f) / 100f);
			}
			GlobalData.MOB_ATTACK_TOTAL = MIA;
			
			
			
		
			// Positive steps show green, negative ones dark red, and the total orange. With no
			// steps, both labels are emptied.
			if(playerAttackBonusTotal>0)
			{
				mobAtt3.GetComponent<tk2dTextMesh>().color = new Color(0.24f,0.87f,0.2f,1f);
				mobAtt2.GetComponent<tk2dTextMesh>().color = new Color(0.92f,0.51f,0.01f,1f);
				mobAtt3.GetComponent<tk2dTextMesh>().text = "+"+playerAttackBonusTotal+"0%";
				mobAtt3.GetComponent<tk2dTextMesh>().Commit();
				mobAtt2.GetComponent<tk2dTextMesh>().text = "= " +GlobalData.MOB_ATTACK_TOTAL;
				mobAtt2.GetComponent<tk2dTextMesh>().Commit();
   			}
    		else if (playerAttackBonusTotal<0)
    		{
				mobAtt3.GetComponent<tk2dTextMesh>().color = new Color(0.34f,0f,0f,1f);
				mobAtt2.GetComponent<tk2dTextMesh>().color = new Color(0.92f,0.51f,0.01f,1f);
				mobAtt3.GetComponent<tk2dTextMesh>().text = playerAttackBonusTotal+"0%";
                mobAtt3.GetComponent<tk2dTextMesh>().Commit();
                mobAtt2.GetComponent<tk2dTextMesh>().text = "= " +GlobalData.MOB_ATTACK_TOTAL;
                mobAtt2.GetComponent<tk2dTextMesh>().Commit();
   			}
   			else
   			{
   				mobAtt3.GetComponent<tk2dTextMesh>().text = string.Empty;
   				mobAtt3.GetComponent<tk2dTextMesh>().Commit();
   				mobAtt2.GetComponent<tk2dTextMesh>().text = string.Empty;
   				mobAtt2.GetComponent<tk2dTextMesh>().Commit();

			}
			mobDef.GetComponent<tk2dTextMesh>().text = string.Empty + GlobalData.MOB_DEFENSE;
			mobDef.GetComponent<tk2dTextMesh>().Commit();
			if(playerDefenseBonusTotal>0)
			{
				mobDef3.GetComponent<tk2dTextMesh>().color = new Color(0.24f,0.87f,0.2f,1f);
				mobDef2.GetComponent<tk2dTextMesh>().color = new Color(0.92f,0.51f,0.01f,1f);
				mobDef3.GetComponent<tk2dTextMesh>().text = "+"+playerDefenseBonusTotal+"0%";
				mobDef3.GetComponent<tk2dTextMesh>().Commit();
				mobDef2.GetComponent<tk2dTextMesh>().text = "= " + GlobalData.MOB_DEFENSE_TOTAL;
				mobDef2.GetComponent<tk2dTextMesh>().Commit();
			}
			else if (playerDefenseBonusTotal<0)
			{
				mobDef3.GetComponent<tk2dTextMesh>().color = new Color(0.34f,0f,0f,1f);
				mobDef2.GetComponent<tk2dTextMesh>().color = new Color(0.92f,0.51f,0.01f,1f);
				mobDef3.GetComponent<tk2dTextMesh>().text = playerDefenseBonusTotal+"0%" ;
				mobDef3.GetComponent<tk2dTextMesh>().Commit();
				mobDef2.GetComponent<tk2dTextMesh>().text = "= " + GlobalData.MOB_DEFENSE_TOTAL;
				mobDef2.GetComponent<tk2dTextMesh>().Commit();
			}
			else
			{

				mobDef3.GetComponent<tk2dTextMesh>().text = string.Empty;
				mobDef3.GetComponent<tk2dTextMesh>().Commit();
				mobDef2.GetComponent<tk2dTextMesh>().text = string.Empty;
				mobDef2.GetComponent<tk2dTextMesh>().Commit();
			}
		}
	}
	
	
	/// <summary>
	/// Every call with life at zero or below removes the death dice and flags the fight as
	/// finishing. The tomb, sound and panel run once, and only while the hero object still exists.
	/// </summary>
	public void UpdateLife()
	{
		
		playerHP.GetComponent<tk2dTextMesh>().text = "LIFE : " + Mathf.CeilToInt(GlobalData.PLAYER_LIFE ) + "/" +Mathf.CeilToInt(GlobalData.PLAYER_LIFEMAX);
		playerHP.GetComponent<tk2dTextMesh>().Commit();
		if(GlobalData.PLAYER_LIFE <= 0){GameManagerCAMPAIGN.Instance.RemoveDiceDeath();GameManagerCAMPAIGN.finishingFight=true;}

		if (GlobalData.PLAYER_LIFE <= 0 & player != null & !alreadyDead) {
			alreadyDead = true;
            // The death sound uses the hero's gender in its name and the hero's stored pitch.
            AudioObject playing_player_death = AudioController.Play("PlayerDeath" + GlobalData.PLAYER_GENDER);
            if (playing_player_death != null)
            {
                AudioSource source = playing_player_death.GetComponent<AudioSource>();
                source.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
            }
			GameObject faceP = GameObject.Find("PlayerFace");
			
			if(GlobalData.PLAYER_GENDER == "Male")
			{
				// The face sprite switches to 11 for "Male" and 12 for any other gender string.
				faceP.GetComponent<tk2dSprite>().spriteId = 11;
			}else
			{
				faceP.GetComponent<tk2dSprite>().spriteId = 12;
			}
			GlobalData.questionAsk = true;
			GameObject Tombe = Instantiate(LevelData.playerPrefabs[1],player.transform.position,transform.rotation) as GameObject;
			// The tomb keeps the hero's x and y at z -2.
			Tombe.transform.position = new Vector3(player.transform.position.x,player.transform.position.y,-2);
			// Tweens are completed and then killed before the hero is destroyed. This ends every
			// running tween, including those that could still drive the hero's transform.
			DG.Tweening.DOTween.CompleteAll();
			DG.Tweening.DOTween.KillAll();
			Destroy(player);
			
			// Every object tagged "path" is removed along with the hero.
			GameObject[] GosParticle = (GameObject.FindGameObjectsWithTag("path"));
			
			foreach(GameObject goP in GosParticle)
			{
				Destroy(goP);
			}
			
			GlobalData.questionAsk = true;
			// TetedeMort waits two seconds and then opens the death panel.
			StartCoroutine(TetedeMort());
		}
	}
	
	public void UpdateLifeMob()
	{

		// Re-reads the fought mob's cell from MOB_LOCX/MOB_LOCY and parses only fields 1 to 3.
		indexValues = LevelData.dataObjectsLayer[GlobalData.MOB_LOCX,GlobalData.MOB_LOCY].Split(chArray);
        values[1] = int.Parse(indexValues[1]);
		values[2] = int.Parse(indexValues[2]);
		values[3] = int.Parse(indexValues[3]);
		
		// mobHP is the label cached by the last UpdateMobStats, so it stays null until that has
		// found it.
		if (mobHP != null)
		{
			mobHP.GetComponent<tk2dTextMesh>().text = string.Empty + GlobalData.MOB_LIFE;
			mobHP.GetComponent<tk2dTextMesh>().Commit();
		}
		if(GlobalData.MOB_LIFE <= 0)
		{	
            AudioObject playing_mob_death = AudioController.Play("MobDeath" + GlobalData.MOB_TYPE);
            if (playing_mob_death != null)
            {
                // Random.Range with int arguments excludes the upper bound, so the pitch step is
                // between -10 and 10.
                int random_pitch = UnityEngine.Random.Range(-10, 11);
                AudioSource source = playing_mob_death.GetComponent<AudioSource>();
                source.pitch = AudioObject.TransformPitch(random_pitch);
            }
		
			
			// The board object named mob_x_y gets a ZoomIcon1 component and is destroyed one
			// second later.
			GameObject particleMob = GameObject.Find(("mob_"+GlobalData.MOB_LOCX+"_"+GlobalData.MOB_LOCY));
			if(particleMob != null)
			{
				ZoomIcon1 component = particleMob.AddComponent<ZoomIcon1>() as ZoomIcon1;
			}
			Destroy ( particleMob,1f);
			DestroyImmediate(detectedStuff);
			inFight = false;
			// Gold rises by 10 for class 4 and by 5 otherwise, plus 10 more with the gold pouch.
			GlobalData.PLAYER_GOLD = (GlobalData.PLAYER_CLASSNUM == 4)? GlobalData.PLAYER_GOLD + 10: GlobalData.PLAYER_GOLD + 5;
			if (GlobalData.GOLDPOUCH) {
				GlobalData.PLAYER_GOLD	+= 10;
			}
			
			// Piety is +10 for class 2 and +5 otherwise, then +5 for a type 5 mob, then another +5
			// if both hold. Class 2 against type 5 thus earns 20.
			GlobalData.PLAYER_PIETY = (GlobalData.PLAYER_CLASSNUM == 2)? GlobalData.PLAYER_PIETY + 10: GlobalData.PLAYER_PIETY + 5;
			GlobalData.PLAYER_PIETY = (GlobalData.MOB_TYPE == 5)? GlobalData.PLAYER_PIETY + 5: GlobalData.PLAYER_PIETY;
			GlobalData.PLAYER_PIETY = (GlobalData.MOB_TYPE == 5 & GlobalData.PLAYER_CLASSNUM == 2)? GlobalData.PLAYER_PIETY + 5: GlobalData.PLAYER_PIETY;
			
			// XP is five times the mob's level: a level 6 mob gives 30.
			GlobalData.PLAYER_XP += GlobalData.MOB_REALLEVEL*5;
			
			// At most one level per kill. With 130 XP against a step of 100, the surplus is 30 and
			// the next step 150; a surplus larger than the new step waits for the next kill.
			if(GlobalData.PLAYER_XP >= GlobalData.PLAYER_XPTOLEVEL & GlobalData.PLAYER_LIFE > 0)
			{
				GlobalData.PLAYER_XPSURPLUS = GlobalData.PLAYER_XP - GlobalData.PLAYER_XPTOLEVEL;
				PlayerLevelUp();
				DestroyImmediate(detectedStuff);
			}
			else
			{
				// PlayerLevelUp redraws the stats itself, so only the branch without a level-up
				// calls this.
				UpdatePlayerStats();
			}
		}
	}
	
	/// <summary>
	/// Width is XP divided by the step, capped at 1 and scaled to 320: 45 of 100 gives 144. XP of
	/// zero or less gives width 0.
	/// </summary>
	private void UpdateXPBar()
	{
		
		if(GlobalData.PLAYER_XP > 0)
		{
			float xpF =(float) GlobalData.PLAYER_XP * 1f;
			float xpFMAX = (float) GlobalData.PLAYER_XPTOLEVEL * 1f;
			
			float result = xpF / xpFMAX;

			if(result>1){result = 1;}
			
			tk2dSprite pivot = (XPBar1.transform).GetComponent<tk2dSprite>();
    	   	pivot.scale = new Vector3(result*320,320,320);
		}
		else
		{
			tk2dSprite pivot = (XPBar1.transform).GetComponent<tk2dSprite>();
        	pivot.scale = new Vector3(0,320,320);
		}
	}
	
	
	/// <summary>
	/// Works only if FirstInitUI found "PlayerLifeBar". Life above its maximum is cut back here,
	/// after the life text has been written.
	/// </summary>
	public void UpdateLifeBar()
	{
		
		if(playerLifeBar != null)
		{
			if (inFight) {
				UpdateCombatBar ();
			}
			playerHP.GetComponent<tk2dTextMesh>().text = "LIFE : " + Mathf.CeilToInt(GlobalData.PLAYER_LIFE) + "/" +Mathf.CeilToInt(GlobalData.PLAYER_LIFEMAX);
			playerHP.GetComponent<tk2dTextMesh>().Commit();

			if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
			{
				GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
			}	
			//IMPORTANT LIFE BAR TEXTURE CERTAIN LOGIC PLAYER
			if(GlobalData.PLAYER_LIFE > 0)
			{
				float LifeF =(float) GlobalData.PLAYER_LIFE * 1f;
				float LifeFMAX = (float) GlobalData.PLAYER_LIFEMAX * 1f;
				
				float result1 = LifeF / LifeFMAX;
				
				tk2dSprite pivot = (lifeBar1.transform).GetComponent<tk2dSprite>();
				
    	    	pivot.scale = new Vector3(result1*320,320,320);
			}
			else
			{
				tk2dSprite pivot = (lifeBar1.transform).GetComponent<tk2dSprite>();
        	   	pivot.scale = new Vector3(0,320,320);
			}
			
			if(playerLifeBar != null)
			{
				tk2dSprite pivot2 = (playerLifeBar.transform).GetComponent<tk2dSprite>();
				// The hero's own bar scales on y: 30 of 60 life gives 50.
				pivot2.scale = new Vector3(100,(GlobalData.PLAYER_LIFE*1f/GlobalData.PLAYER_LIFEMAX*1f)*100f,100);
			}
			
			
			
		
		}
		

	}

	/// <summary>
	/// Once, at the end of the board's Start: the hero and his bar, the divisor of the drain (2, or 1 in VOID), all readouts.
	/// </summary>
	public void FirstInitUI()
	{
		player = GameObject.Find("player");
		playerLifeBar = GameObject.Find("PlayerLifeBar");
		diviseur = GlobalData.VOID ? 1f : 2f;
		alreadyDead = false;
		inFight = false;
		victoryPanel.SetActive(false);
		deathPanel.SetActive(false);
		savePoint.SetActive(false);
		tooltip.SetActive(false);
		endDetails.SetActive(false);
		// Clearing both keys makes the first refreshInfo rebuild the overlay.
		detectedBefore = lastCell = "";
		UpdatePlayerStats();
		UpdateLife();
	}

	/// <summary>
	/// Every frame: what is under the cursor. A mob fills the MOB_* globals and shows its overlay, once per cell.
	/// </summary>
	public void refreshInfo()
	{
		if (inFight) return;
		int x = GlobalData.boardX, y = GlobalData.boardY;
		// The key joins the cell's content and its position. Moving the cursor, or a change in the
		// cell string, both count as a new cell.
		string here = LevelData.dataObjectsLayer[x, y] + "@" + x + "_" + y;
		if (here == lastCell) return;
		lastCell = here;
		if (ReadMob(x, y)) ShowDetectedMob();
		else {
			// An empty cell, a hidden mob or a mob missing from the list clears the overlay and
			// the detected flag.
			detectedBefore = "";
			DestroyImmediate(detectedStuff);
			GlobalData.MobDetected = false;
		}
	}

	// The fight start: the mob on (x, y) is the one fought, whatever the cursor shows.
	public void RefreshInfoFight(int x, int y)
	{
		// Clearing lastCell makes the first refreshInfo after the fight read the cursor's cell
		// again. If no mob is found at (x, y), the current overlay stays.
		lastCell = "";
		if (ReadMob(x, y)) ShowDetectedMob();
	}

	// Reads the cell into indexValues/values; a visible mob fills numMob and the MOB_* globals (life, attack and defence from LevelData, +10 % a rank).
	bool ReadMob(int x, int y)
	{
		indexValues = LevelData.dataObjectsLayer[x, y].Split(chArray);
		// Every cell string must have at least eight dash-separated parts, with parts 1 to 7
		// numeric, or int.Parse throws.
		for (int i = 1; i < 8; i++) values[i] = int.Parse(indexValues[i]);
		numMob = -1;
		// A cell under darkness never yields a mob. If two list entries share the cell, the last
		// one wins.
		if (indexValues[0] == "MOB" && !LevelData.dataDarksLayer[x, y] && GameManagerCAMPAIGN.listMonsters != null)
			for (int i = 0; i < GameManagerCAMPAIGN.listMonsters.Count; i++)
				if (GameManagerCAMPAIGN.listMonsters[i].locX == x && GameManagerCAMPAIGN.listMonsters[i].locY == y) numMob = i;
		if (numMob == -1) return false;
		MonsterR m = GameManagerCAMPAIGN.listMonsters[numMob];
		GlobalData.MobDetected = true;
		GlobalData.MOB_TYPE = m.mobType;
		GlobalData.MOB_RANK = m.mobRank;
		GlobalData.MOB_REALRANK = m.realRank;
		GlobalData.MOB_LEVEL = m.mobLevel;
		GlobalData.MOB_REALLEVEL = m.mobLevel;
		GlobalData.MOB_ZONE = m.mobZone;
		GlobalData.MOB_isBOSS = m.isBoss;
		GlobalData.MOB_LOCX = x;
		GlobalData.MOB_LOCY = y;
		GlobalData.MOB_ATTACK_BONUS = 0;
		GlobalData.MOB_DEFENSE_BONUS = 0;
		// The level is clamped to the table's columns: level 0 uses column 0, and a level past the
		// table uses its last column.
		int level = Mathf.Clamp(m.mobLevel - 1, 0, LevelData.mobHP.GetLength(1) - 1);
		// Rank 3 gives 1.2, so a table life of 50 becomes 60.
		float rank = 1f + (m.mobRank - 1) * 0.1f;
		GlobalData.MOB_LIFEMAX = Mathf.CeilToInt(LevelData.mobHP[m.mobType, level] * rank);
		// A stored life of -1 means a mob that has not been hurt yet.
		GlobalData.MOB_LIFE = m.mobLife == -1 ? GlobalData.MOB_LIFEMAX : m.mobLife;
		GlobalData.MOB_ATTACK = Mathf.CeilToInt(LevelData.mobATT[m.mobType, level] * rank);
		GlobalData.MOB_DEFENSE = Mathf.CeilToInt(LevelData.mobDEF[m.mobType, level] * rank);
		// The totals equal the base until UpdateMobStats applies the bonus steps.
		GlobalData.MOB_ATTACK_TOTAL = GlobalData.MOB_ATTACK;
		GlobalData.MOB_DEFENSE_TOTAL = GlobalData.MOB_DEFENSE;
		return true;
	}

	/// <summary>
	/// The mob's number is drawn over its board object, found by position name; nothing is shown if
	/// that object is gone.
	/// </summary>
	public void ShowMobDamages(int damages) { ShowNumber(GameObject.Find("mob_" + GlobalData.MOB_LOCX + "_" + GlobalData.MOB_LOCY), "-" + damages, Color.red); }

	public void ShowPlayerDamages(int damages) { ShowNumber(player, "-" + damages, Color.red); }

	public void ShowOverLife(int life) { ShowNumber(player, "+" + life, Color.green); }

	public void ShowMobLife(int life) { ShowNumber(GameObject.Find("mob_" + GlobalData.MOB_LOCX + "_" + GlobalData.MOB_LOCY), "+" + life, Color.green); }

	// A gold (80) or piety (11) icon rising over the hero.
	public void ShowOverBonus(int spriteId)
	{
		if (player == null) return;
		GameObject bonus = Instantiate(GameData.inBoardPrefabs[5], player.transform.position, transform.rotation) as GameObject;
		bonus.GetComponent<tk2dSprite>().spriteId = spriteId;
		// Rises 48 units in 0.8 s and is destroyed after 1 s, so it disappears just after the
		// tween ends.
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
		// Starts 16 units above the target at z -10, rises 48 more in 0.8 s, and is removed after
		// 1 s.
		number.transform.position = target.transform.position + new Vector3(0, 16, -10);
		number.transform.DOMove(number.transform.position + new Vector3(0, 48, 0), 0.8f, false);
		Destroy(number, 1f);
	}

	/// <summary>
	/// The poison icon follows isPoisoned both ways, while the weakness icon is only ever switched
	/// on here.
	/// </summary>
	public void PoisonMalus() { poisonMalus.SetActive(GlobalData.isPoisoned); UpdatePlayerStats(); }

	public void WeaknessMalus() { weaknessMalus.SetActive(true); UpdatePlayerStats(); }

	public void ShowSavePoint()
	{
		savePoint.SetActive(true);
		// Shows the saves remaining minus one.
		savePoint.GetComponent<tk2dTextMesh>().text = "SAVED (" + (GlobalData.saveLeft - 1) + " left)";
		savePoint.GetComponent<tk2dTextMesh>().Commit();
	}

	public void ShowDetectedButton(string message) { ShowTooltip(message); }

	public void ShowDetectedEquip(string message) { ShowTooltip(message); }

	void ShowTooltip(string message)
	{
		tooltip.SetActive(true);
		tooltipTxt.text = message;
		tooltipTxt.Commit();
	}

	// The end of the campaign: kills by type, spells, damages dealt and received, walls broken.
	public void ShowEndDetails()
	{
		int kills = 0;
		// Kills sum every entry of statMobKilled; spells add only the first three entries of
		// statSpells.
		for (int i = 0; i < GlobalData.statMobKilled.Length; i++) kills += GlobalData.statMobKilled[i];
		endDetails.SetActive(true);
		endDetailsTxt.text = "Level " + GlobalData.PLAYER_LEVEL + "\nMonsters killed: " + kills + "\nSpells: " + (GlobalData.statSpells[0] + GlobalData.statSpells[1] + GlobalData.statSpells[2])
			+ "\nDamages dealt: " + GlobalData.statTotalDamages + "\nDamages received: " + GlobalData.statTotalReceive + "\nWalls broken: " + GlobalData.statTotalWalls;
		endDetailsTxt.Commit();
	}

	public void ReloadDeath()
	{
		// Both end panels also set questionAsk.
		GlobalData.questionAsk = true;
		deathPanel.SetActive(true);
	}

	public void ReloadVictory()
	{
		GlobalData.questionAsk = true;
		victoryPanel.SetActive(true);
	}

	// The hero's new level: the XP surplus carries over, the next step is 50 % more, life and mana grow.
	void PlayerLevelUp()
	{
		AudioController.Play("Benediction");
		GlobalData.PLAYER_LEVEL++;
		GlobalData.PLAYER_XP = GlobalData.PLAYER_XPSURPLUS;
		GlobalData.PLAYER_XPSURPLUS = 0;
		// Each step is 1.5 times the last, rounded up: 100 becomes 150, and 111 becomes 167.
		GlobalData.PLAYER_XPTOLEVEL = Mathf.CeilToInt(GlobalData.PLAYER_XPTOLEVEL * 1.5f);
		GlobalData.PLAYER_LIFEMAX += 10 + GlobalData.LifeBonus;
		GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
		GlobalData.PLAYER_MANAMAX += 5 + GlobalData.ManaBonus;
		GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
		GlobalData.PLAYER_ATTACK += 1;
		GlobalData.PLAYER_DEFENSE += 1;
		UpdatePlayerStats();
		UpdateLife();
		// The game manager is told by message to run its own InitLevelPlayer after the UI has been
		// redrawn.
		GameManagerCAMPAIGN.Instance.SendMessage("InitLevelPlayer");
	}

	// After the tomb: a moment, then the death panel.
	IEnumerator TetedeMort()
	{
		yield return new WaitForSeconds(2f);
		ReloadDeath();
	}

	// The two life bars of the fight.
	public void UpdateCombatBar()
	{
		fightBarPlayer.GetComponent<tk2dSprite>().scale = new Vector3(Mathf.Clamp01(GlobalData.PLAYER_LIFE / GlobalData.PLAYER_LIFEMAX) * 320, 320, 320);
		// A mob maximum of zero is replaced by 1, so the bar is never divided by zero. Both widths
		// are clamped to 0..320.
		float mobMax = GlobalData.MOB_LIFEMAX > 0 ? GlobalData.MOB_LIFEMAX : 1;
		fightBarMob.GetComponent<tk2dSprite>().scale = new Vector3(Mathf.Clamp01(GlobalData.MOB_LIFE / mobMax) * 320, 320, 320);
	}

	void UpdateManaBar()
	{
		// A mana maximum of zero gives an empty bar.
		float result = GlobalData.PLAYER_MANAMAX > 0 ? Mathf.Clamp01(GlobalData.PLAYER_MANA / GlobalData.PLAYER_MANAMAX) : 0;
		manaBar1.GetComponent<tk2dSprite>().scale = new Vector3(result * 320, 320, 320);
		playerMana.GetComponent<tk2dTextMesh>().text = "MANA : " + Mathf.CeilToInt(GlobalData.PLAYER_MANA) + "/" + Mathf.CeilToInt(GlobalData.PLAYER_MANAMAX);
		playerMana.GetComponent<tk2dTextMesh>().Commit();
	}
}
