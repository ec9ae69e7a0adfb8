/*
 * Dispatches a numbered power to its effect when the player activates a spell, potion or scroll,
 * or when a hostile effect is triggered. One guard at the top covers every case: input must be
 * allowed unless the call comes from a scroll, and the previous attack must be resolved. Most
 * targeted powers only arm themselves: they show powerActivated and raise a GlobalData flag that
 * other code acts on later. Others take effect at once, such as stat changes, damage, summoning a
 * monster, curses or teleporting. The GlobalData flags WallSpell, IceSpell and PowerSpell act as a
 * mutual lock, so while one is raised most other powers fail with the "NotGood" sound.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.UI;
using DG.Tweening;

public partial class GameManagerRPG : MonoBehaviour
{
	/// <summary>
	/// numPower selects the case, and a number with no case does nothing. isScroll lets the cast
	/// skip the click and question checks, but not the attackResolved check.
	/// </summary>
	public void LaunchSpell2(int numPower, bool isScroll)
	{
		// Because && binds tighter than ||, isScroll alone is enough to pass, even while cantClick
		// or questionAsk is set.
		if (!cantClick && !GlobalData.questionAsk || isScroll)
		{
			// This check sits inside the outer one, so it applies to scrolls too: an unresolved
			// attack rejects every power with the error sound.
			if (!attackResolved)
			{
				AudioController.Play("NotGood");
				return;
			}
			switch (numPower)
			{
				case 1: //POWER VIE
					// Cases with this guard fail while any of the three lock flags is raised or
					// cantRun is true. Setting PowerSpell below then blocks the next locked power
					// until other code clears the flag.
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
					{
						powerActivated.SetActive(true);
						AudioController.Play("CastSpell");

						//Show Particle
						if (GlobalData.showCursorEffect)
							ShowParticle(2);

						GlobalData.PowerSpell = true;
					}
					else
						AudioController.Play("NotGood"); 
					break;
				case 2: //Potion Healing
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
					{
						// Cases 2, 3 and 13 take effect at once and do not hold the lock. They
						// raise their own flag, clear activePower, put the mini display back and
						// fade SpellButton to 0.2 alpha, so the power is deselected straight away.
						GlobalData.POWER_Vaccine = true;
						AudioController.Play("CastSpell");
						//desactive
						GlobalData.activePower = 0;
						placeBackMini();
						SpellButton.GetComponent<tk2dSprite>().color = new Color(1.0F, 1.0F, 1.0F, 0.2f);
						SpellSelected.GetComponent<tk2dSprite>().spriteId = 69; 
					}
					else
						AudioController.Play("NotGood");
					break;
				case 3: //Potion Mana
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
					{
						GlobalData.POWER_Antidote = true;
						AudioController.Play("CastSpell");
						//desactive
						GlobalData.activePower = 0;
						placeBackMini();
						SpellButton.GetComponent<tk2dSprite>().color = new Color(1.0F, 1.0F, 1.0F, 0.2f);
						SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
					}
					else
						AudioController.Play("NotGood");
					break;
				case 4: //POWER Invisibility
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
					{
						powerActivated.SetActive(true);
						AudioController.Play("CastSpell");
						GlobalData.PowerSpell = true;

						//Show Particle
						if (GlobalData.showCursorEffect)
							ShowParticle(3);
					}
					else
						AudioController.Play("NotGood"); 
					break;
				case 5: //REACH
					// Reach never sets PowerSpell, so this guard does not stop a second cast, and
					// each successful cast adds one more to the current class's range.
					if (!GlobalData.PowerSpell && !cantRun)
					{
						GlobalData.POWER_Reach = true;
						AudioController.Play("CastSpell");
						LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] = LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] + 1;
						powerActivated.SetActive(true);
					}
					else
						AudioController.Play("NotGood");
					break;
				case 6: //POWER SHIELD
					// Unlike most cases, this guard leaves out cantRun, so the shield can be cast
					// in a fight. There it resolves against the monster at MOB_LOCX/MOB_LOCY at
					// once.
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
					{
						powerActivated.SetActive(true);
						AudioController.Play("CastSpell");
						GlobalData.PowerSpell = true;

						//Show Particle
						if (GlobalData.showCursorEffect)
							ShowParticle(4);

						//if shield on fight
						if (cantRun)
							ResolveShieldRush(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
					}
					else
						AudioController.Play("NotGood");
					break;
				case 7: //Freeze
					if (!GlobalData.PowerSpell && !cantRun)
					{
						float xvoisin = 0f;
						float yvoisin = 0f;

						AudioController.Play("CastSpell");
						powerActivated.SetActive(true);

						// Every monster keeps its x and y and is moved to z -8, which puts it in
						// front for the moment.
						for (int i = 0; i < listMonsters.Count; i++)
						{
							xvoisin = listMonsters[i].mob.transform.position.x;
							yvoisin = listMonsters[i].mob.transform.position.y;
							listMonsters[i].mob.transform.position = new Vector3(xvoisin, yvoisin, -8f);
						}

						// Invoke looks up the method by its string name, so renaming BringBackMobs
						// makes this silently do nothing. The monsters stay moved for three
						// seconds.
						Invoke("BringBackMobs", 3);
					}
					else
						AudioController.Play("NotGood");
					break;
				case 8: //Regen
					if (!GlobalData.PowerSpell && !cantRun)
					{
						GlobalData.POWER_Regen = true;
						GlobalData.POWER_RegenRound = 4;
						AudioController.Play("CastSpell");
						powerActivated.SetActive(true);
					}
					else if (!GlobalData.PowerSpell && inFight)
                    {
						GlobalData.POWER_Regen = true;
						GlobalData.POWER_RegenRound = 4;
						AudioController.Play("CastSpell");
						powerActivated.SetActive(true);
					}
					else
						AudioController.Play("NotGood");
					break;
				case 9: //POWER Magic Missile (= attack : 30% du total)
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
					{
						// Outside a fight, the missile only arms itself and raises
						// PowerSpellAttack instead of PowerSpell. The lock checks in other cases
						// do not look at PowerSpellAttack.
						GlobalData.POWER_Shot = true;
						powerActivated.SetActive(true);
						AudioController.Play("CastSpell");
						GlobalData.PowerSpellAttack = true;

						//Show Particle
						if (GlobalData.showCursorEffect)
							ShowParticle(5);						
					}
					else if (!GlobalData.PowerSpell && inFight)
					{
						AudioController.Play("PowerSpell");
						// Damage is ceil(30% of max life), then ceil(20% of that). With
						// MOB_LIFEMAX 47: 14.1 becomes 15, then 3.0 gives 3. With MOB_LIFEMAX 10:
						// 3, then 0.6 becomes 1, so any positive max life deals at least 1.
						int damage = Mathf.CeilToInt((30f * GlobalData.MOB_LIFEMAX) / 100f);
						damage = Mathf.CeilToInt((damage * 20f) / 100f);
						GlobalData.MOB_LIFE = GlobalData.MOB_LIFE - damage;
						myUI.ShowMobDamages(damage);
						// On a kill, KillTheMob runs before ModifLifeMob. Otherwise the life bar
						// of listMonsters[numMob] is rescaled on y to the remaining life in
						// percent.
						if (GlobalData.MOB_LIFE <= 0)
							{ KillTheMob(); ModifLifeMob(damage); }
						else
						{
							ModifLifeMob(damage);
							tk2dSprite mbar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
							mbar.scale = new Vector3(100f, (GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX) * 100f, 100f);
						}

						// ResetPower runs whether or not the monster died, so the power is used up
						// either way.
						ResetPower();
					}
					else
						AudioController.Play("NotGood");
					break;
				case 10: //Ice Missile
					// Like the shield, the ice missile leaves out cantRun. When cast on a blocking
					// cell, the tumble resolves at the monster's location at once.
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
				    {
				        powerActivated.SetActive(true);
						AudioController.Play("CastSpell");
				        GlobalData.PowerSpell = true;

						//Show Particle
						if (GlobalData.showCursorEffect)
							ShowParticle(6);

						//If there is mob group on a blocking case ?
						if (cantRun)
							ResolveTumble(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
				    }
				    else
				        AudioController.Play("NotGood");
					break;
                case 11: //Seek Objects
                    if (!GlobalData.PowerSpell && !cantRun)
                    {
						float xvoisin = 0f;
						float yvoisin = 0f;
                        AudioController.Play("CastSpell");
                        powerActivated.SetActive(true);

						// Hidden objects are switched on and moved forward to z -8. Entries whose
						// object is null are skipped, and BringBackHidden undoes the change after
						// three seconds.
						for (int i = 0; i < listHidden.Count; i++)
						{
							if (listHidden[i].obj != null)
							{
								listHidden[i].obj.SetActive(true);

								xvoisin = listHidden[i].obj.transform.position.x;
								yvoisin = listHidden[i].obj.transform.position.y;
								listHidden[i].obj.transform.position = new Vector3(xvoisin, yvoisin, -8f);
							}
						}

						Invoke("BringBackHidden", 3);
					}
					else
						AudioController.Play("NotGood");
					break;
				case 12: //POWER INFRAVISION
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
					{
						powerActivated.SetActive(true);
						AudioController.Play("CastSpell");
						GlobalData.PowerSpell = true;

						//Show Particle
						if (GlobalData.showCursorEffect)
							ShowParticle(7);
					}
					else
						AudioController.Play("NotGood"); 
					break;
				case 13: //POWER Send Dice
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
					{
						GlobalData.POWER_DivineLight = true;
						AudioController.Play("CastSpell");
						//desactive
						GlobalData.activePower = 0;
						placeBackMini();
						SpellButton.GetComponent<tk2dSprite>().color = new Color(1.0F, 1.0F, 1.0F, 0.2f);
						SpellSelected.GetComponent<tk2dSprite>().spriteId = 69; 
					}
					else if (!GlobalData.PowerSpell && inFight && GlobalData.MOB_TYPE == 5)
					{
						AudioController.Play("PowerSpell");
						int damage = Mathf.CeilToInt((50f * GlobalData.MOB_LIFEMAX) / 100f);
						damage = Mathf.CeilToInt((damage * 20f) / 100f);
						GlobalData.MOB_LIFE = GlobalData.MOB_LIFE - damage;
						myUI.ShowMobDamages(damage);
						if (GlobalData.MOB_LIFE <= 0)
							{ KillTheMob(); ModifLifeMob(damage); }
						else
						{
							ModifLifeMob(damage);
							tk2dSprite mbar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
							mbar.scale = new Vector3(100f, (GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX) * 100f, 100f);
						}

						ResetPower();
					}
					else
						AudioController.Play("NotGood");
					break;
				case 14: //BENEDICTION
					// Benediction skips the cantRun check and never takes the lock. ResolvePeace
					// carries out its whole effect.
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
					{
						powerActivated.SetActive(true);
						AudioController.Play("Benediction");
						ResolvePeace();
					}
					else
						AudioController.Play("NotGood");
					break;
				case 15: //POWER WIZARDLIGHT (= treasures)
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
					{
						powerActivated.SetActive(true);
						GlobalData.POWER_WizardEye = true;
						AudioController.Play("CastSpell");

						//Show Particle
						if (GlobalData.showCursorEffect)
							ShowParticle(9);

						GlobalData.PowerSpell = true;
					}
					else
						AudioController.Play("NotGood"); 
					break;
				case 16: //POWER Fire Missile (= attack : 40% du total)
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
					{
						GlobalData.POWER_FireMissile = true;
						powerActivated.SetActive(true);
						AudioController.Play("CastSpell");

						//Show Particle
						if (GlobalData.showCursorEffect)
							ShowParticle(10);

						GlobalData.PowerSpellAttack = true;
					}
					else if (!GlobalData.PowerSpell && inFight)
					{
						AudioController.Play("PowerSpell");
						// Fire Missile and Backstab use the same 40% formula. With MOB_LIFEMAX 47:
						// 18.8 becomes 19, then 3.8 gives 4 damage.
						int damage = Mathf.CeilToInt((40f * GlobalData.MOB_LIFEMAX) / 100f);
						damage = Mathf.CeilToInt((damage * 20f) / 100f);
						GlobalData.MOB_LIFE = GlobalData.MOB_LIFE - damage;
						myUI.ShowMobDamages(damage);
						if (GlobalData.MOB_LIFE <= 0)
							{ KillTheMob(); ModifLifeMob(damage); }
						else
						{
							ModifLifeMob(damage);
							tk2dSprite mbar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
							mbar.scale = new Vector3(100f, (GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX) * 100f, 100f);
						}

						ResetPower();
					}
					else
						AudioController.Play("NotGood");
					break;
				case 17: //POWER SWAP
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
					{
						powerActivated.SetActive(true);
						GlobalData.POWER_Teleport = true;
						AudioController.Play("CastSpell");

						//Show Particle
						if (GlobalData.showCursorEffect)
							ShowParticle(11);

						GlobalData.PowerSpell = true;
					}
					else
						AudioController.Play("NotGood");
					break;
				case 18: //Seek Items
					if (!GlobalData.PowerSpell && !cantRun)
					{
						float xvoisin = 0f;
						float yvoisin = 0f;
						AudioController.Play("CastSpell");
						powerActivated.SetActive(true);

						// Unlike the hidden-object case, items are only moved forward, not
						// activated. BringBackItems restores them after three seconds.
						for (int i = 0; i < listItems.Count; i++)
						{
							if (listItems[i].obj != null)
							{
								xvoisin = listItems[i].obj.transform.position.x;
								yvoisin = listItems[i].obj.transform.position.y;
								listItems[i].obj.transform.position = new Vector3(xvoisin, yvoisin, -8f);
							}
						}

						Invoke("BringBackItems", 3);
					}
					else
						AudioController.Play("NotGood");
					break;
				case 19: //Vanish
					// Vanish can be cast in a fight, since there is no cantRun check.
					// ResolveVanish acts straight away and never takes the lock.
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
					{
						GlobalData.POWER_Vanish = true;
						powerActivated.SetActive(true);
						AudioController.Play("Benediction");
						ResolveVanish();
					}
					else
						AudioController.Play("NotGood");
					break;
				case 20: //POWER BACKSTAB
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
					{
						GlobalData.POWER_BackStab = true;
						powerActivated.SetActive(true);
						AudioController.Play("CastSpell");

						//Show Particle
						if (GlobalData.showCursorEffect)
							ShowParticle(12);

						GlobalData.PowerSpellAttack = true;
					}
					else if (!GlobalData.PowerSpell && inFight)
					{
						AudioController.Play("PowerSpell");
						int damage = Mathf.CeilToInt((40f * GlobalData.MOB_LIFEMAX) / 100f);
						damage = Mathf.CeilToInt((damage * 20f) / 100f);
						GlobalData.MOB_LIFE = GlobalData.MOB_LIFE - damage;
						myUI.ShowMobDamages(damage);
						if (GlobalData.MOB_LIFE <= 0)
							{ KillTheMob(); ModifLifeMob(damage); }
						else
						{
							ModifLifeMob(damage);
							tk2dSprite mbar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
							mbar.scale = new Vector3(100f, (GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX) * 100f, 100f);
						}

						ResetPower();
					}
					else
						AudioController.Play("NotGood");
					break;
				case 21:  //DECY: new mob 
						  //test if a free case is next to the player
					bool ok = true;
					int x = 0; int y = 0;
					// The eight neighbours are checked in a fixed order: y-1, y+1, x+1, x-1, then
					// the diagonals (x-1,y+1), (x+1,y+1), (x+1,y-1) and (x-1,y-1). The first cell
					// with object code "0-0-0-1" and a false tile entry is taken, and ok turns
					// false to mark that a cell was found.
					if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] == "0-0-0-1" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1])
					{
						x = GlobalData.PlayerPosX; y = GlobalData.PlayerPosY - 1;
						ok = false;
					}
					else if (ok == true && LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] == "0-0-0-1" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1])
					{
						x = GlobalData.PlayerPosX; y = GlobalData.PlayerPosY + 1;
						ok = false;
					}
					else if (ok == true && LevelData.dataObjectsLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] == "0-0-0-1" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY])
					{
						x = GlobalData.PlayerPosX + 1; y = GlobalData.PlayerPosY;
						ok = false;
					}
					else if (ok == true && LevelData.dataObjectsLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] == "0-0-0-1" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY])
					{
						x = GlobalData.PlayerPosX - 1; y = GlobalData.PlayerPosY;
						ok = false;
					}
					else if (ok == true && LevelData.dataObjectsLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY + 1] == "0-0-0-1" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY + 1])
					{
						x = GlobalData.PlayerPosX - 1; y = GlobalData.PlayerPosY + 1;
						ok = false;
					}
					else if (ok == true && LevelData.dataObjectsLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY + 1] == "0-0-0-1" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY + 1])
					{
						x = GlobalData.PlayerPosX + 1; y = GlobalData.PlayerPosY + 1;
						ok = false;
					}
					else if (ok == true && LevelData.dataObjectsLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY - 1] == "0-0-0-1" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY - 1])
					{
						x = GlobalData.PlayerPosX + 1; y = GlobalData.PlayerPosY - 1;
						ok = false;
					}
					else if (ok == true && LevelData.dataObjectsLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY - 1] == "0-0-0-1" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY - 1])
					{
						x = GlobalData.PlayerPosX - 1; y = GlobalData.PlayerPosY - 1;
						ok = false;
					}

					// numcase is the player level plus one, and randomm is a monster kind from 0
					// to 5, because the int Range excludes its upper bound.
					int numcase = GlobalData.PLAYER_LEVEL + 1; //DecY mobs
					int randomm = UnityEngine.Random.Range(0, 6); //0-5

					if (!ok)
					{
						AudioController.Play("RireDemon");
						// rapport is the level relative to the current zone. With PLAYER_LEVEL 24
						// and DUNGEON_ZONE 2, numcase is 25 and rapport is 25 - 20 = 5. The cell's
						// string entry records kind, rapport and minizone.
						int rapport = numcase - ((GlobalData.DUNGEON_ZONE - 1) * 20);
						LevelData.dataObjectsLayer[x, y] = "MOB-" + randomm + "-" + rapport + "-" + GlobalData.DUNGEON_MINIZONE;

						// Each kind owns three prefab slots after index 0, picked by rapportLevel.
						// With randomm 2 and rapportLevel 3, num is 6 + 1 + 2 = 9. Index 0 of
						// mobsPrefabs is the life-bar prefab used below.
						int num = (randomm * 3) + 1 + (LevelData.rapportLevel[numcase - ((GlobalData.DUNGEON_ZONE - 1) * 20)] - 1);
						objectsLayer[x, y] = Instantiate(LevelData.mobsPrefabs[num], transform.position, transform.rotation) as GameObject;
						// Grid cells are 64 units apart, and depth comes from calcZ for the cell.
						objectsLayer[x, y].transform.position = new Vector3(x * 64, y * 64, GlobalData.calcZ(x, y));
						objectsLayer[x, y].name = "mob_" + x + "_" + y;

						//Rarity
						TestRarity(objectsLayer[x, y], numcase);

						GameObject spellCanvasLife = Instantiate(LevelData.playerPrefabs[14], objectsLayer[x, y].transform.position, transform.rotation) as GameObject;

						//old lifebar
						mobLifeBar = Instantiate(LevelData.mobsPrefabs[0], objectsLayer[x, y].transform.position, transform.rotation) as GameObject;
						// The life bar sits 31 left and 29 below the monster at z -4. It is
						// parented to the monster so it moves with it, and it stays hidden until
						// other code shows it.
						mobLifeBar.transform.position = new Vector3(objectsLayer[x, y].transform.position.x - 31, objectsLayer[x, y].transform.position.y - 29, -4f);
						mobLifeBar.name = "mobLifeBar";
						mobLifeBar.transform.parent = objectsLayer[x, y].transform;
						mobLifeBar.SetActive(false);

						// The new monster goes to the end of listMonsters, so the next lines reach
						// its mobStatus through Count - 1. It is attached at local offset (12, 21,
						// -2) and plays "Hunt".
						listMonsters.Add(new Monster(objectsLayer[x, y], x, y, randomm, LevelData.rapportLevel[numcase - ((GlobalData.DUNGEON_ZONE - 1) * 20)], numcase - ((GlobalData.DUNGEON_ZONE - 1) * 20), GlobalData.DUNGEON_MINIZONE, 3, spellCanvasLife, 0, false, mobRarity, false, -1, mobLifeBar));
						anim = listMonsters[listMonsters.Count - 1].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Hunt");
						listMonsters[listMonsters.Count - 1].mobStatus.transform.parent = objectsLayer[x, y].transform;
						listMonsters[listMonsters.Count - 1].mobStatus.transform.localPosition = new Vector3(12f, 21f, -2f);

						//Create fake block
						world.MarkPosition(new Point3D(x, y, 0), true);

						//Numbers
						UpdateRedNumbers(objectsLayer[x, y], numcase - ((GlobalData.DUNGEON_ZONE - 1) * 20), randomm);
					}
					else
						AudioController.Play("NotGood");
					break;
				case 22: //DECY: Apparition d'un curse
					// Cases 22 to 29 pass no lock check. They apply as soon as attackResolved
					// allows, and each shows its curse object and sets the matching Cursed slot.
					cursed[0].SetActive(true);
					GlobalData.Cursed[0] = true;
					AudioController.Play("RireDemon");
					myUI.UpdatePlayerStats();
					break;
				case 23: //DECY: Apparition d'un curse : Invisibilité
					cursed[1].SetActive(true);
					GlobalData.Cursed[1] = true;
					AudioController.Play("RireDemon");
					myUI.UpdatePlayerStats();
					break;
				case 24: //DECY: Apparition d'un curse : 1/2 de la vie
					cursed[2].SetActive(true);
					GlobalData.Cursed[2] = true;
					// The halving does not check whether Cursed[2] is already set, so each trigger
					// halves again. Max 100 and life 80 become 50 and 40.
					GlobalData.PLAYER_LIFEMAX = GlobalData.PLAYER_LIFEMAX / 2f;
					GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFE / 2f;
					AudioController.Play("RireDemon");
					myUI.UpdatePlayerStats();
					break;
				case 25: //DECY: Apparition d'un curse : 1/2 du mana
					cursed[3].SetActive(true);
					GlobalData.Cursed[3] = true;
					// The mana curse halves in the same repeatable way as the life curse.
					GlobalData.PLAYER_MANAMAX = GlobalData.PLAYER_MANAMAX / 2f;
					GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANA / 2f;
					AudioController.Play("RireDemon");
					myUI.UpdatePlayerStats();
					break;
				case 26: //DECY: dégâts de piège
					// Trap damage is read per zone, with index DUNGEON_ZONE - 1. The scream clip
					// name adds the player's gender, and its pitch is only changed when Play
					// returns an object.
					GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFE - LevelData.DamageTraps[GlobalData.DUNGEON_ZONE - 1];
					AudioObject ScreamPlayer = AudioController.Play("Ouch" + GlobalData.PLAYER_GENDER);
					if (ScreamPlayer != null)
					{
						ScreamPlayer.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
					}
					myUI.UpdateLife();
					myUI.UpdateLifeBar();
					myUI.UpdatePlayerStats();
					AudioController.Play("RireDemon");
					break;
				case 27: //DECY: mise à 0 de la Piété
					GlobalData.PLAYER_PIETY = 0;
					AudioController.Play("RireDemon");
					myUI.UpdatePlayerStats();
					break;
				case 28: //DECY: mise à 0 de l'or
					GlobalData.PLAYER_GOLD = 0;
					AudioController.Play("RireDemon");
					myUI.UpdatePlayerStats();
					break;
				case 29: //DECY: mise à 0 xp
					GlobalData.PLAYER_XP = 0;
					AudioController.Play("RireDemon");
					myUI.UpdatePlayerStats();
					break;
				case 30: //Téléportation
					AudioController.Play("Teleport");
					List<int> x2 = new List<int>();
					List<int> y2 = new List<int>();
					// When teleporting out of a fight, the monster is put to sleep with mobState 1
					// and keeps its current MOB_LIFE, so the damage it took remains. The fight
					// dice are then removed.
					if (inFight)
					{
						//calmer le monstre
						ColorRarity(activeMob, activeMobRarity);
						activeMob.GetComponent<tk2dSprite>().color = Color.white;

						listMonsters[numMob].mobStatus.SetActive(true);
						anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");
						listMonsters[numMob].mobState = 1;
						listMonsters[numMob].mobLife = GlobalData.MOB_LIFE;

						RemoveDice();
					}

					//Les coordonnées où l'on peut aller
					for (int i = 1; i < GlobalData.COLUMNS - 1; i++)
					{
						for (int j = 1; j < GlobalData.ROWS - 1; j++)
						{
							if (LevelData.dataObjectsLayer[i, j] == "0-0-0-1" && !LevelData.dataTilesLayer[i, j])
							{
								x2.Add(i);
								y2.Add(j);
							}
						}
					}
					//Choix aléatoire des coordonnées
					int num2 = UnityEngine.Random.Range(0, x2.Count);

					//teleport
					moveDirectPosition(x2[num2], y2[num2]);
					// The player is moved first, so the camera centres on the new cell and
					// TracePath runs from there.
					CenterCamera(x2[num2], y2[num2]);
					TracePath();

					AudioController.Play("RireDemon");
					break;
				case -2: //Wall
					// Wall takes its own WallSpell lock rather than PowerSpell and shows the
					// cursor particle object.
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
					{
						AudioController.Play("CastSpell");
						GlobalData.WallSpell = true;
						CursorParticle.SetActive(true);

						//Show Particle
						if (GlobalData.showCursorEffect)
							ShowParticle(0);
					}
					else
						AudioController.Play("NotGood");
					break;
			}
		
		}
	}

}
