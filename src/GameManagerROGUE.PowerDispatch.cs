/*
 * Turns a power number into its effect on the dungeon run, on the current fight or on the player.
 * Cases 1 to 20 and -2 are the player's powers. Each one is gated by the static GlobalData spell
 * flags (WallSpell, IceSpell, PowerSpell) and by the instance flags cantRun and inFight. Some of
 * them only arm a flag and a cursor particle so that a later targeted step can resolve them.
 * Others act at once, or schedule a restore through Invoke. Cases 21 to 30 summon a mob, curse the
 * player, apply a fake trap, empty a resource or force a fake teleport, and they skip the
 * spell-flag checks. All state is shared through GlobalData and LevelData statics and this class's
 * lists of monsters, hidden objects and items.
 */
using UnityEngine;
using System.Linq;
using DG.Tweening;
using System.Collections.Generic;

public partial class GameManagerROGUE : MonoBehaviour
{
	/// <summary>
	/// numPower picks the effect. Because &amp;&amp; binds tighter than ||, the entry test reads as
	/// (!cantClick &amp;&amp; !questionAsk) || isScroll, so a scroll goes through even while clicks
	/// are blocked or a question is open.
	/// </summary>
	public void LaunchSpell2 (int numPower, bool isScroll)
	{
		if (!cantClick && !GlobalData.questionAsk || isScroll) {

			// attackResolved is checked after the outer gate, so a scroll is refused too until the
			// pending attack has resolved. A number with no matching case falls through the switch
			// and does nothing, with no sound.
			if (!attackResolved) {
				AudioController.Play ("NotGood");
				return;
			}

			switch (numPower) {
			case 1:
//ACIDE SCROLL
				if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
					// Setting PowerSpell here makes every later case that tests it fail with
					// NotGood until the flag is cleared by other code. Cases 4, 6, 10, 12, 15 and
					// 17 set the same lock.
					powerActivated.SetActive (true);
					AudioController.Play ("CastSpell");
					if (GlobalData.showCursorEffect) {
						ShowParticle (2);
					}
					GlobalData.PowerSpell = true;
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			case 2:
//VACCINE
				if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
					// Vaccine takes effect as a flag alone. Cases 3 and 13 repeat the same three
					// UI steps: clear activePower, call placeBackMini, then dim SpellButton to
					// alpha 0.2 and swap the SpellSelected sprite.
					GlobalData.POWER_Vaccine = true;
					AudioController.Play ("CastSpell");
					GlobalData.activePower = 0;
					placeBackMini ();
					SpellButton.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0.2f);
					SpellSelected.GetComponent<tk2dSprite> ().spriteId = 69; //69
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			case 3:
//ANTIDOTE
				if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
					GlobalData.POWER_Antidote = true;
					AudioController.Play ("CastSpell");
					GlobalData.activePower = 0;
					placeBackMini ();
					SpellButton.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0.2f);
					SpellSelected.GetComponent<tk2dSprite> ().spriteId = 69; //69
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			case 4:
//FIREBALL SCROLL
				if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
					powerActivated.SetActive (true);
					AudioController.Play ("CastSpell");
					GlobalData.PowerSpell = true;
					if (GlobalData.showCursorEffect) {
						ShowParticle (3);
					}
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			case 5:
//REACH SCROLL
				if (!GlobalData.PowerSpell && !cantRun) {
					// This gate ignores WallSpell and IceSpell. Each successful cast adds 1 to the
					// class's range, and nothing here caps it, so two casts take a range of 2 up
					// to 4.
					GlobalData.POWER_Reach = true;
					AudioController.Play ("CastSpell");
					LevelData.playerRange [GlobalData.PLAYER_CLASSNUM] = LevelData.playerRange [GlobalData.PLAYER_CLASSNUM] + 1;
					powerActivated.SetActive (true);
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			case 6:
//SHIELD RUSH SCROLL
				if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
					powerActivated.SetActive (true);
					AudioController.Play ("CastSpell");
					GlobalData.PowerSpell = true;
					if (GlobalData.showCursorEffect) {
						ShowParticle (4);
					}
					if (cantRun) {
						ResolveShieldRush (GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
					}
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			case 7:
//DANCE OF FLAMES SCROLL
				if (!GlobalData.PowerSpell && !cantRun) {
					float xpos = 0, ypos = 0;
					AudioController.Play ("CastSpell");
					powerActivated.SetActive (true);
					// Each monster keeps its x and y but moves to z -8. BringBackMobs is called by
					// name 3 seconds later, so renaming that method would silently stop the
					// restore.
					for (int i = 0; i < listMonsters.Count; i++) {
						xpos = listMonsters [i].mob.transform.position.x;
						ypos = listMonsters [i].mob.transform.position.y;
						listMonsters [i].mob.transform.position = new Vector3 (xpos, ypos, -5f - 3f);
					}
					Invoke ("BringBackMobs", 3f);
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			case 8:
//FIRE RING SCROLL
				if (!GlobalData.PowerSpell && !cantRun) { //FireRing
					GlobalData.POWER_Regen = true;
					GlobalData.POWER_RegenRound = 4;
					AudioController.Play ("CastSpell");
					powerActivated.SetActive (true);
				} else if (!GlobalData.PowerSpell && inFight) {
					GlobalData.POWER_Regen = true;
					GlobalData.POWER_RegenRound = 4;
					AudioController.Play ("CastSpell");
					powerActivated.SetActive (true);
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			case 9:
//SPIRIT SHOT SCROLL
				if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
					// Outside a fight this only arms the shot and sets PowerSpellAttack. The
					// else-if branch instead deals damage at once inside a fight.
					GlobalData.POWER_Shot = true;
					powerActivated.SetActive (true);
					AudioController.Play ("CastSpell");
					GlobalData.PowerSpellAttack = true;
					if (GlobalData.showCursorEffect) {
						ShowParticle (5);
					}
				} else if (!GlobalData.PowerSpell && inFight) {
					AudioController.Play ("PowerSpell");
					// Damage is 30% of the mob's maximum life, then 20% of that, with each step
					// rounded up. With MOB_LIFEMAX 150 that gives 45, then 9.
					int tmpdmg = Mathf.CeilToInt (30f * GlobalData.MOB_LIFEMAX / 100f);
					tmpdmg = Mathf.CeilToInt (tmpdmg * 20f / 100f);
					GlobalData.MOB_LIFE -= tmpdmg;
					myUI.ShowMobDamages (tmpdmg);
					// When the hit kills the mob, KillTheMob runs before ModifLifeMob. Otherwise
					// the bar's Y scale becomes life/max*100; for example, 141 of 150 gives 94.
					// The *1f keeps that a float division.
					if (GlobalData.MOB_LIFE <= 0) {
						KillTheMob ();
						ModifLifeMob (tmpdmg);
					} else { //On détermine le pouvoir en fonction de la vie restante
						ModifLifeMob (tmpdmg);
						tk2dSprite sprbar = listMonsters [numMob].mobBar.transform.GetComponent<tk2dSprite> ();
						sprbar.scale = new Vector3 (100, GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f * 100f, 100f);
					}
					// ResetPower runs after the immediate hit, whether or not the mob died.
					ResetPower ();
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			case 10:
//TUMBLE SCROLL
				if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {					
					powerActivated.SetActive (true);
					AudioController.Play ("CastSpell");
					GlobalData.PowerSpell = true;
					if (GlobalData.showCursorEffect) {
						ShowParticle (6);
					}
					if (cantRun) {
						ResolveTumble (GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
					}
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			case 11:
//NOSE SCROLL
				if (!GlobalData.PowerSpell && !cantRun) {
					float xpos = 0, ypos = 0;
					AudioController.Play ("CastSpell");
					powerActivated.SetActive (true);
					// Null entries are skipped. Every other hidden object is switched on and
					// raised to z -8, and BringBackHidden is invoked by name after 3 seconds.
					for (int i = 0; i < listHidden.Count; i++) {
						if (listHidden [i].obj != null) {
							listHidden [i].obj.SetActive (true);
							xpos = listHidden [i].obj.transform.position.x;
							ypos = listHidden [i].obj.transform.position.y;
							listHidden [i].obj.transform.position = new Vector3 (xpos, ypos, -5f - 3f);
						}
					}
					Invoke ("BringBackHidden", 3f);
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			case 12:
//LIGHTNING SPEAR SCROLL
				if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
					powerActivated.SetActive (true);
					AudioController.Play ("CastSpell");
					GlobalData.PowerSpell = true;
					if (GlobalData.showCursorEffect) {
						ShowParticle (7);
					}
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			case 13:
//DIVINE LIGHT
				if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
					GlobalData.POWER_DivineLight = true;
					AudioController.Play ("CastSpell");
					GlobalData.activePower = 0;
					placeBackMini ();
					SpellButton.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0.2f);
					SpellSelected.GetComponent<tk2dSprite> ().spriteId = 69; //69
				} else if (!GlobalData.PowerSpell && inFight && GlobalData.MOB_TYPE == 5) {
					AudioController.Play ("PowerSpell");
					// Here the factor is 50% then 20%, so MOB_LIFEMAX 150 gives 75, then 15
					// damage. The kill and life-bar handling below matches Spirit Shot.
					int tmpdmg = Mathf.CeilToInt (50f * GlobalData.MOB_LIFEMAX / 100f);
					tmpdmg = Mathf.CeilToInt (tmpdmg * 20f / 100f);
					GlobalData.MOB_LIFE -= tmpdmg;
					myUI.ShowMobDamages (tmpdmg);
					if (GlobalData.MOB_LIFE <= 0) {
						KillTheMob ();
						ModifLifeMob (tmpdmg);
					} else { //On détermine le pouvoir en fonction de la vie restante
						ModifLifeMob (tmpdmg);
						tk2dSprite sprbar = listMonsters [numMob].mobBar.transform.GetComponent<tk2dSprite> ();
						sprbar.scale = new Vector3 (100, GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f * 100f, 100f);
					}
					ResetPower ();
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			case 14:
//BENEDICTION SCROLL
				if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
					powerActivated.SetActive (true);
					AudioController.Play ("Benediction");
					ResolvePeace ();
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			case 15:
//EYE OF THE WIZARD
				if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
					powerActivated.SetActive (true);
					GlobalData.POWER_WizardEye = true;
					AudioController.Play ("CastSpell");
					if (GlobalData.showCursorEffect) {
						ShowParticle (9);
					}
					GlobalData.PowerSpell = true;
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			case 16:
//FIRE MISSILE
				if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
					GlobalData.POWER_FireMissile = true;
					powerActivated.SetActive (true);
					AudioController.Play ("CastSpell");
					if (GlobalData.showCursorEffect) {
						ShowParticle (10);
					}
					GlobalData.PowerSpellAttack = true;
				} else if (!GlobalData.PowerSpell && inFight) {
					AudioController.Play ("PowerSpell");
					int tmpdmg = Mathf.CeilToInt (40f * GlobalData.MOB_LIFEMAX / 100f);
					tmpdmg = Mathf.CeilToInt (tmpdmg * 20f / 100f);
					GlobalData.MOB_LIFE -= tmpdmg;
					myUI.ShowMobDamages (tmpdmg);
					if (GlobalData.MOB_LIFE <= 0) {
						KillTheMob ();
						ModifLifeMob (tmpdmg);
					} else { //On détermine le pouvoir en fonction de la vie restante
						ModifLifeMob (tmpdmg);
						tk2dSprite sprbar = listMonsters [numMob].mobBar.transform.GetComponent<tk2dSprite> ();
						sprbar.scale = new Vector3 (100, GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f * 100f, 100f);
					}
					ResetPower ();
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			case 17:
//TELEPORT SCROLL
				if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
					powerActivated.SetActive (true);
					GlobalData.POWER_Teleport = true;
					AudioController.Play ("CastSpell");
					if (GlobalData.showCursorEffect) {
						ShowParticle (11);
					}
					GlobalData.PowerSpell = true;
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			case 18:
//EYE OF THE GOLEM
				if (!GlobalData.PowerSpell && !cantRun) {
					float xpos = 0, ypos = 0;
					AudioController.Play ("CastSpell");
					powerActivated.SetActive (true);
					// Same lift-and-restore pattern as case 11, but applied to items, and objects
					// are not activated. BringBackItems is invoked by name after 3 seconds.
					for (int i = 0; i < listItems.Count; i++) {
						if (listItems [i].obj != null) {
							xpos = listItems [i].obj.transform.position.x;
							ypos = listItems [i].obj.transform.position.y;
							listItems [i].obj.transform.position = new Vector3 (xpos, ypos, -5f - 3f);
						}
					}
					Invoke ("BringBackItems", 3f);
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			case 19:
//VANISH SCROLL
				if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
					GlobalData.POWER_Vanish = true;
					powerActivated.SetActive (true);
					AudioController.Play ("Benediction");
					ResolveVanish ();
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			case 20:
//BACKSTAB SCROLL 
				if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
					GlobalData.POWER_BackStab = true;
					powerActivated.SetActive (true);
					AudioController.Play ("CastSpell");
					if (GlobalData.showCursorEffect) {
						ShowParticle (12);
					}
					GlobalData.PowerSpellAttack = true;
				} else if (!GlobalData.PowerSpell && inFight) {
					AudioController.Play ("PowerSpell");
					// Same numbers as Fire Missile: 40% then 20%, rounded up at each step.
					int tmpdmg = Mathf.CeilToInt (40f * GlobalData.MOB_LIFEMAX / 100f);
					tmpdmg = Mathf.CeilToInt (tmpdmg * 20f / 100f);
					GlobalData.MOB_LIFE -= tmpdmg;
					myUI.ShowMobDamages (tmpdmg);
					if (GlobalData.MOB_LIFE <= 0) {
						KillTheMob ();
						ModifLifeMob (tmpdmg);
					} else { //On détermine le pouvoir en fonction de la vie restante
						ModifLifeMob (tmpdmg);
						tk2dSprite sprbar = listMonsters [numMob].mobBar.transform.GetComponent<tk2dSprite> ();
						sprbar.scale = new Vector3 (100, GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f * 100f, 100f);
					}
					ResetPower ();
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			case 21:
//MOB
				//Recherche d'une case libre autour du personnage
				bool found = true;
				// found starts true and becomes false once a neighbour qualifies, so below, !found
				// means a spawn cell exists. A cell qualifies when its object-layer code equals
				// the string that case 30 also treats as free and its tile-layer flag is false.
				int xx = 0, yy = 0;

				// Neighbours are tried in a fixed order and the first match wins: Y-1, Y+1, X+1,
				// X-1, then the diagonals (X-1,Y+1), (X+1,Y+1), (X+1,Y-1), (X-1,Y-1). None of
				// these indices is bounds-checked.
				if (LevelData.dataObjectsLayer [GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer [GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1]) {
					xx = GlobalData.PlayerPosX;
					yy = (GlobalData.PlayerPosY - 1);
					found = false;
				} else if (found && LevelData.dataObjectsLayer [GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer [GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1]) {
					xx = GlobalData.PlayerPosX;
					yy = (GlobalData.PlayerPosY + 1);
					found = false;
				} else if (found && LevelData.dataObjectsLayer [GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer [GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY]) {
					xx = (GlobalData.PlayerPosX + 1);
					yy = GlobalData.PlayerPosY;
					found = false;
				} else if (found && LevelData.dataObjectsLayer [GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer [GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY]) {
					xx = (GlobalData.PlayerPosX - 1);
					yy = GlobalData.PlayerPosY;
					found = false;
				} else if (found && LevelData.dataObjectsLayer [GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY + 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer [GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY + 1]) {
					xx = (GlobalData.PlayerPosX - 1);
					yy = (GlobalData.PlayerPosY + 1);
					found = false;
				} else if (found && LevelData.dataObjectsLayer [GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY + 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer [GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY + 1]) {
					xx = (GlobalData.PlayerPosX + 1);
					yy = (GlobalData.PlayerPosY + 1);
					found = false;
				} else if (found && LevelData.dataObjectsLayer [GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY - 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer [GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY - 1]) {
					xx = (GlobalData.PlayerPosX + 1);
					yy = (GlobalData.PlayerPosY - 1);
					found = false;
				} else if (found && LevelData.dataObjectsLayer [GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY - 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer [GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY - 1]) {
					xx = (GlobalData.PlayerPosX - 1);
					yy = (GlobalData.PlayerPosY - 1);
					found = false;
				}

				// The summon scales from the player's level plus one. Random.Range with int bounds
				// excludes the upper bound, so typeSummon is 0 to 5.
				int LevelRarity = GlobalData.PLAYER_LEVEL + 1;
				int typeSummon = UnityEngine.Random.Range (0, 6);

				if (!found) {
					AudioController.Play ("RireDemon");
					// The zone pool for the creature prefab is picked at random from 1 to 4, so it
					// does not follow the current dungeon zone.
					int xxx = UnityEngine.Random.Range (1, 5);
					int visitedZone = LevelRarity - (GlobalData.DUNGEON_MINIZONE - 1) * 20;
					// The object layer receives a MOB code built from the creature type, the
					// adjusted level, the current minizone and the random zone.
					LevelData.dataObjectsLayer [xx, yy] = "MOB-" + typeSummon + "-" + visitedZone + "-" + GlobalData.DUNGEON_MINIZONE + "-" + xxx + "-3-12-0";
					//Standard mob selection (selection based on rarity)
					int varPrefab = typeSummon * 3 + 1 + (LevelData.rapportLevel [LevelRarity - (GlobalData.DUNGEON_ZONE - 1) * 20] - 1);
					string suffix = string.Empty;
					string mobPath = "Prefabs/CreaturesZone" + xxx;
					if (GlobalData.VOID) {
						suffix = "Alt";
					}
					// The prefab path is built from the random zone and the type. For example, xxx
					// 2 and typeSummon 0 give "Prefabs/CreaturesZone2/Zone2Type1Mob3", with "Alt"
					// appended when VOID is set.
					objectsLayer [xx, yy] = Instantiate (Resources.Load (mobPath + "/Zone" + xxx + "Type" + (typeSummon + 1) + "Mob3" + suffix) as GameObject, transform.position, transform.rotation) as GameObject;
					// The mob is placed on the 64-pixel grid with depth from calcZ and named
					// mob_x_y.
					objectsLayer [xx, yy].transform.position = new Vector3 (xx * 64, yy * 64, GlobalData.calcZ (xx, yy));
					objectsLayer [xx, yy].name = "mob_" + xx + "_" + yy;
					// mobRarity is read after TestRarity runs on the new object, so the MonsterR
					// entry receives whatever value the field holds at that point.
					TestRarity (objectsLayer [xx, yy], LevelRarity);
					GameObject tmpPlayer = Instantiate (LevelData.playerPrefabs [14], objectsLayer [xx, yy].transform.position, transform.rotation) as GameObject; 
					// The life bar sits at an offset of (-31, -29) at z -4 and is parented to the
					// mob so it moves with it. It starts hidden.
					mobLifeBar = Instantiate (LevelData.mobsPrefabs [0], objectsLayer [xx, yy].transform.position, transform.rotation) as GameObject; 
					mobLifeBar.transform.position = new Vector3 (objectsLayer [xx, yy].transform.position.x - 31, objectsLayer [xx, yy].transform.position.y - 29, -4);
					mobLifeBar.name = "mobLifeBar";
					mobLifeBar.transform.parent = objectsLayer [xx, yy].transform;
					mobLifeBar.SetActive (false);
					listMonsters.Add (new MonsterR (objectsLayer [xx, yy], xx, yy, typeSummon, 3, 3, LevelRarity, LevelRarity - (GlobalData.DUNGEON_MINIZONE - 1) * 20, xxx, 3, tmpPlayer, 0, false, mobRarity, false, -1, mobLifeBar));
					// The status object of the newly added entry plays "Hunt". It is parented to
					// the mob at local offset (12, 21, -2).
					anim = listMonsters [listMonsters.Count - 1].mobStatus.GetComponent<tk2dSpriteAnimator> ();
					anim.Play ("Hunt");
					listMonsters [listMonsters.Count - 1].mobStatus.transform.parent = objectsLayer [xx, yy].transform;
					listMonsters [listMonsters.Count - 1].mobStatus.transform.localPosition = new Vector3 (12f, 21f, -2f);
					// The new cell is marked in world and the red level numbers are refreshed for
					// the summoned mob.
					world.MarkPosition (new Point3D (xx, yy, 0), true);
					UpdateRedNumbers (objectsLayer [xx, yy], LevelRarity - (GlobalData.DUNGEON_MINIZONE - 1) * 20, typeSummon, false); 
				}
				else {
					AudioController.Play ("NotGood");
				}
				break;
			case 22:
//Cursed 1
				cursed [0].SetActive (true);
				GlobalData.Cursed [0] = true;
				AudioController.Play ("RireDemon");
				myUI.UpdatePlayerStats ();
				break;
			case 23:
//Cursed 2
				cursed [1].SetActive (true);
				GlobalData.Cursed [1] = true;
				AudioController.Play ("RireDemon");
				myUI.UpdatePlayerStats ();
				break;
			case 24:
//Cursed 3
				cursed [2].SetActive (true);
				GlobalData.Cursed [2] = true;
				// Maximum and current life are both halved, so their ratio stays about the same.
				// Each further call halves them again.
				GlobalData.PLAYER_LIFEMAX /= 2;
				GlobalData.PLAYER_LIFE /= 2;
				AudioController.Play ("RireDemon");
				myUI.UpdatePlayerStats ();
				break;
			case 25:
//Cursed 4
				cursed [3].SetActive (true);
				GlobalData.Cursed [3] = true;
				// Mana is halved in the same way as life in case 24.
				GlobalData.PLAYER_MANAMAX /= 2;
				GlobalData.PLAYER_MANA /= 2;
				AudioController.Play ("RireDemon");
				myUI.UpdatePlayerStats ();
				break;
			case 26:
//Fake trap
				GlobalData.PLAYER_LIFE -= LevelData.DamageTraps [GlobalData.DUNGEON_MINIZONE - 1];
				AudioObject aud = AudioController.Play ("Ouch" + GlobalData.PLAYER_GENDER);
				// The pitch is applied only when Play returned an audio object.
				if (aud != null)
					aud.GetComponent<AudioSource> ().pitch = AudioObject.TransformPitch (GlobalData.PLAYER_PITCH);
				myUI.UpdateLife ();
				myUI.UpdateLifeBar ();
				myUI.UpdatePlayerStats ();
				AudioController.Play ("RireDemon");
				break;
			case 27:
//Piety lost
				GlobalData.PLAYER_PIETY = 0;
				AudioController.Play ("RireDemon");
				myUI.UpdatePlayerStats ();
				break;
			case 28:
//GOLD lost
				GlobalData.PLAYER_GOLD = 0;
				AudioController.Play ("RireDemon");
				myUI.UpdatePlayerStats ();
				break;
			case 29:
//XP lost
				GlobalData.PLAYER_XP = 0;
				AudioController.Play ("RireDemon");
				myUI.UpdatePlayerStats ();
				break;
			case 30:
//Fake teleport
				AudioController.Play ("Teleport");
				List<int> listX = new List<int> ();
				List<int> listY = new List<int> ();
				//S'il y a un combat en cours on l'annule
				if (inFight) {
					ColorRarity (activeMob, activeMobRarity);
					activeMob.GetComponent<tk2dSprite> ().color = Color.white;
					listMonsters [numMob].mobStatus.SetActive (true);
					anim = listMonsters [numMob].mobStatus.GetComponent<tk2dSpriteAnimator> ();
					anim.Play ("Sleeping");
					listMonsters [numMob].mobState = 1;
					listMonsters [numMob].mobLife = GlobalData.MOB_LIFE;
					RemoveDice ();
				}
				// Only interior cells are scanned; the border rows and columns are excluded. At
				// least one free cell must exist, because the list is indexed without checking its
				// count.
				for (int i = 1; i < GlobalData.COLUMNS - 1; i++) {
					for (int j = 1; j < GlobalData.ROWS - 1; j++) {
						if (LevelData.dataObjectsLayer [i, j] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer [i, j]) {
							listX.Add (i);
							listY.Add (j);
						}
					}
				}
				int xxxx = UnityEngine.Random.Range (0, listX.Count);
				// The player is moved first, then the camera is centred on the new cell and the
				// path is traced from there.
				moveDirectPosition (listX [xxxx], listY [xxxx]);
				CenterCamera (listX [xxxx], listY [xxxx]);
				TracePath ();
				AudioController.Play ("RireDemon");
				break;

			case -2:
//Curse scroll
				if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
					AudioController.Play ("CastSpell");
					// The curse scroll sets WallSpell rather than PowerSpell and turns on the
					// cursor particle, so later casts gated on WallSpell are refused until it
					// clears.
					GlobalData.WallSpell = true;
					CursorParticle.SetActive (true);
					if (GlobalData.showCursorEffect) {
						ShowParticle (0);
					}
				} else {
					AudioController.Play ("NotGood");
				}
				break;
			}
		}
	}
}
