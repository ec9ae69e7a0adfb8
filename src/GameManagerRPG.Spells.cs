/*
 * Turns a spell-button press into the effect of the currently selected power, using
 * GlobalData.activePower to pick one of twenty cases. Most cases either arm a pending spell by
 * setting GlobalData.PowerSpell or PowerSpellAttack and showing powerActivated, or apply an effect
 * at once. Instant cures set a flag and clear the selection themselves, while in-fight attack
 * spells deal a share of the mob's maximum life and then call ResetPower. Three cases move objects
 * to z = -8 and use Invoke to schedule a method that runs after 3 seconds. Cross-method state
 * lives in static GlobalData fields, and ResetPower clears the power flags and the power visuals.
 */
using System;
using UnityEngine;

public partial class GameManagerRPG : MonoBehaviour
{
	/// <summary>
	/// Does nothing at all, not even an error sound, while clicks are blocked, a question is open
	/// or an alt power is active. ResetPower is what clears altActivated.
	/// </summary>
	void LaunchSpell()
	{
		if (cantClick == false && GlobalData.questionAsk == false && altActivated == false)
		{
			// activePower 0 means no power is selected. A spell is also refused until
			// attackResolved is true.
			if (GlobalData.activePower == 0 || attackResolved == false)
			{
				AudioController.Play("NotGood");
			}
			else
			{
				// The dice sprite is reset to white before the case runs, even when the case then
				// refuses the cast.
				DicePowerSprite.color = Color.white;
				switch (GlobalData.activePower)
				{
					case 1: //PowerHarm
						// Arming cases share this guard: no Wall, Ice or other pending PowerSpell,
						// and cantRun false. A failed guard goes to RestoreDicePower instead of
						// just an error sound.
						if (GlobalData.WallSpell == false && GlobalData.IceSpell == false && GlobalData.PowerSpell == false && cantRun == false)
						{
							powerActivated.SetActive(true);
							AudioController.Play("CastSpell");
							if (GlobalData.showCursorEffect)
							{
								ShowParticle(2);
							}
							// PowerSpell marks a pending spell. It blocks most other cases until
							// ResetPower clears it.
							GlobalData.PowerSpell = true;
						}
						else
						{
							RestoreDicePower();
						}
						break;
					case 2: //Remove poison (vaccine)
						if (GlobalData.WallSpell == false && GlobalData.IceSpell == false && GlobalData.PowerSpell == false && cantRun == false)
						{
							// Instant cures never set PowerSpell, so no ResetPower follows. They
							// clear activePower and dim the button themselves, with the same alpha
							// and sprite id that ResetPower uses.
							GlobalData.POWER_Vaccine = true;
							AudioController.Play("CastSpell");
							GlobalData.activePower = 0;
							placeBackMini();
							SpellButton.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.2f);
							SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
						}
						else
						{
							AudioController.Play("NotGood");
						}
						break;
					case 3: //Antidote
						if (GlobalData.WallSpell == false && GlobalData.IceSpell == false && GlobalData.PowerSpell == false && cantRun == false)
						{
							GlobalData.POWER_Antidote = true;
							AudioController.Play("CastSpell");
							GlobalData.activePower = 0;
							placeBackMini();
							SpellButton.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.2f);
							SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
						}
						else
						{
							AudioController.Play("NotGood");
						}
						break;
					case 4: //PowerLife
						if (GlobalData.WallSpell == false && GlobalData.IceSpell == false && GlobalData.PowerSpell == false && cantRun == false)
						{
							powerActivated.SetActive(true);
							AudioController.Play("CastSpell");
							GlobalData.PowerSpell = true;
							if (GlobalData.showCursorEffect)
							{
								ShowParticle(3);
							}
						}
						else
						{
							RestoreDicePower();
						}
						break;
					case 5: //Range+1
						// Reach can be cast only once while POWER_Reach stays set. Unlike most
						// cases, it does not check WallSpell or IceSpell.
						if (GlobalData.POWER_Reach)
						{
							AudioController.Play("NotGood");
						}
						else if (GlobalData.PowerSpell == false && cantRun == false)
						{
							GlobalData.POWER_Reach = true;
							AudioController.Play("CastSpell");
							// Raises the range of the current class by one, for example from 2 to
							// 3.
							LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] = LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] + 1;
							powerActivated.SetActive(true);
						}
						else
						{
							GlobalData.POWER_Reach = false;
							RestoreDicePower();
						}
						break;
					case 6: //SHIELD RUSH
						// Shield rush has no cantRun requirement. When cantRun is true, it
						// resolves at once against the mob at MOB_LOCX and MOB_LOCY.
						if (GlobalData.WallSpell == false && GlobalData.IceSpell == false && GlobalData.PowerSpell == false)
						{
							powerActivated.SetActive(true);
							AudioController.Play("CastSpell");
							GlobalData.PowerSpell = true;
							if (GlobalData.showCursorEffect)
							{
								ShowParticle(4);
							}
							if (cantRun)
							{
								ResolveShieldRush(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
							}
						}
						else
						{
							RestoreDicePower();
						}
						break;
					case 7: //Rallentement
						if (GlobalData.PowerSpell == false && cantRun == false)
						{
							float disX = 0;
							float disY = 0;
							AudioController.Play("CastSpell");
							powerActivated.SetActive(true);
							// Keeps each monster's x and y and sets z to -8. Invoke finds
							// BringBackMobs by its string name after 3 seconds, so renaming that
							// method breaks the call silently.
							for (int i = 0; i < listMonsters.Count; i++)
							{
								disX = listMonsters[i].mob.transform.position.x;
								disY = listMonsters[i].mob.transform.position.y;
								listMonsters[i].mob.transform.position = new Vector3(disX, disY, -8);
							}
							Invoke("BringBackMobs", 3);
						}
						else
						{
							AudioController.Play("NotGood");
						}	
						break;
					case 8: //Healing Power
						// Both branches have identical effects. The second lets the spell be cast
						// during a fight even when cantRun is true. The regen counter starts at 4.
						if (GlobalData.PowerSpell == false && cantRun == false)
						{
							GlobalData.POWER_Regen = true;
							GlobalData.POWER_RegenRound = 4;
							AudioController.Play("CastSpell");
							powerActivated.SetActive(true);
						}
						else if (GlobalData.PowerSpell == false && inFight == true)
						{
							GlobalData.POWER_Regen = true;
							GlobalData.POWER_RegenRound = 4;
							AudioController.Play("CastSpell");
							powerActivated.SetActive(true);
						}
						else
						{
							AudioController.Play("NotGood");
						}
						break;
					case 9: //Power Shot
						// Attack spells arm PowerSpellAttack rather than PowerSpell, and also
						// refuse if one is already armed.
						if (GlobalData.WallSpell == false && GlobalData.IceSpell == false && GlobalData.PowerSpell == false && GlobalData.PowerSpellAttack == false && cantRun == false)
						{
							GlobalData.POWER_Shot = true;
							powerActivated.SetActive(true);
							AudioController.Play("CastSpell");
							GlobalData.PowerSpellAttack = true;
							if (GlobalData.showCursorEffect)
							{
								ShowParticle(5);
							}
						} 
						else if (GlobalData.PowerSpell == false &  inFight == true)
						{
							AudioController.Play("PowerSpell");
							// The damage is 30% of max life rounded up, then 20% of that rounded
							// up. For example, max 47 gives ceil(14.1) = 15, then ceil(3.0) = 3.
							int damages = Mathf.CeilToInt((30f * GlobalData.MOB_LIFEMAX) / 100f);
							damages = Mathf.CeilToInt((damages * 20f) / 100f);
							GlobalData.MOB_LIFE -= damages;
							myUI.ShowMobDamages(damages);
							// On a kill, KillTheMob runs before ModifLifeMob. Otherwise the life
							// bar of listMonsters[numMob] is rescaled after ModifLifeMob.
							if (GlobalData.MOB_LIFE <= 0)
							{
								KillTheMob();
								ModifLifeMob(damages);
							}
							else
							{
								ModifLifeMob(damages);
								tk2dSprite monsterBar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
								// Y scale is the remaining life fraction times 100. For example,
								// 30 of 47 gives about 63.8, while x and z stay at 100.
								monsterBar.scale = new Vector3(100, ((GlobalData.MOB_LIFE * 1f) / GlobalData.MOB_LIFEMAX) * 1f * 100, 100);
							}
							// Consumes the spell: the flags, the selection and the visuals are
							// cleared.
							ResetPower();
						} 
						else
						{
							// Clears both attack flags before RestoreDicePower, so a refused cast
							// leaves nothing armed.
							GlobalData.POWER_Shot = false;
							GlobalData.PowerSpellAttack = false;
							RestoreDicePower();
						}
						break;
					case 10: //TUMBLE
						// Follows the same pattern as shield rush: no cantRun check, and it
						// resolves immediately at the mob's location when cantRun is true.
						if (GlobalData.WallSpell == false && GlobalData.IceSpell == false && GlobalData.PowerSpell == false)
						{
							powerActivated.SetActive(true);
							AudioController.Play("CastSpell");
							GlobalData.PowerSpell = true;
							if (GlobalData.showCursorEffect)
							{
								ShowParticle(6);
							}
							if (cantRun)
							{
								ResolveTumble(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
							}
						}
						else
						{
							RestoreDicePower();
						}
						break;
					case 11: //Reveal Hidden
						if (GlobalData.PowerSpell == false && cantRun == false)
						{
							float disX = 0;
							float disY = 0;
							AudioController.Play("CastSpell");
							powerActivated.SetActive(true);
							// Skips null entries. Each hidden object is activated before being
							// moved to z = -8, and BringBackHidden is scheduled for 3 seconds
							// later.
							for (int i = 0; i < listHidden.Count; i++)
							{
								if (listHidden[i].obj != null)
								{
									listHidden[i].obj.SetActive(true);
									disX = listHidden[i].obj.transform.position.x;
									disY = listHidden[i].obj.transform.position.y;
									listHidden[i].obj.transform.position = new Vector3(disX, disY, -8);
								}
							}
							Invoke("BringBackHidden", 3);
						}
						else
						{
							AudioController.Play("NotGood");
						}	
						break;
					case 12: //BLIND
						if (GlobalData.WallSpell == false && GlobalData.IceSpell == false && GlobalData.PowerSpell == false && cantRun == false)
						{
							powerActivated.SetActive(true);
							AudioController.Play("CastSpell");
							GlobalData.PowerSpell = true;
							if (GlobalData.showCursorEffect)
							{
								ShowParticle(7);
							}
						}
						else
						{
							RestoreDicePower();
						}
						break;
					case 13: //Anti-Plague
						if (GlobalData.WallSpell == false && GlobalData.IceSpell == false && GlobalData.PowerSpell == false && cantRun == false)
						{
							GlobalData.POWER_DivineLight = true;
							AudioController.Play("CastSpell");
							GlobalData.activePower = 0;
							placeBackMini();
							SpellButton.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.2f);
							SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
						}
						else if (GlobalData.PowerSpell == false &  inFight == true && GlobalData.MOB_TYPE == 5)
						{
							AudioController.Play("PowerSpell");
							int damages = Mathf.CeilToInt((50f * GlobalData.MOB_LIFEMAX) / 100f);
							damages = Mathf.CeilToInt((damages * 20f) / 100f);
							GlobalData.MOB_LIFE -= damages;
							myUI.ShowMobDamages(damages);
							if (GlobalData.MOB_LIFE <= 0)
							{
								KillTheMob();
								ModifLifeMob(damages);
							}
							else
							{
								ModifLifeMob(damages);
								tk2dSprite monsterBar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
								monsterBar.scale = new Vector3(100, ((GlobalData.MOB_LIFE * 1f) / GlobalData.MOB_LIFEMAX) * 1f * 100, 100);
							}
							ResetPower();
						} 
						else
						{
							AudioController.Play("NotGood");
						}
						break;
					case 14: //HARMONY
						// Harmony sets no PowerSpell flag and has no cantRun check. ResolvePeace
						// is called right after the sound plays.
						if (GlobalData.WallSpell == false && GlobalData.IceSpell == false && GlobalData.PowerSpell == false)
						{
							powerActivated.SetActive(true);
							AudioController.Play("Benediction");
							ResolvePeace();
						}
						else
						{
							AudioController.Play("NotGood");
						}
						break;
					case 15: //Wizard eye
						if (GlobalData.WallSpell == false && GlobalData.IceSpell == false && GlobalData.PowerSpell == false &&  cantRun == false)
						{
							powerActivated.SetActive(true);
							GlobalData.POWER_WizardEye = true;
							AudioController.Play("CastSpell");
							if (GlobalData.showCursorEffect)
							{
								ShowParticle(9);
							}
							GlobalData.PowerSpell = true;
						}
						else
						{
							GlobalData.POWER_WizardEye = false;
							RestoreDicePower();
						}
						break;
					case 16: //Missile
						if (GlobalData.WallSpell == false && GlobalData.IceSpell == false && GlobalData.PowerSpell == false && GlobalData.PowerSpellAttack == false && cantRun == false)
						{
							GlobalData.POWER_FireMissile = true;
							powerActivated.SetActive(true);
							AudioController.Play("CastSpell");
							if (GlobalData.showCursorEffect)
							{
								ShowParticle(10);
							}
							GlobalData.PowerSpellAttack = true;
						} 
						else if (GlobalData.PowerSpell == false &  inFight == true)
						{
							AudioController.Play("PowerSpell");
							// Missile uses 40% instead of 30%. For example, max 47 gives
							// ceil(18.8) = 19, then ceil(3.8) = 4.
							int damages = Mathf.CeilToInt((40f * GlobalData.MOB_LIFEMAX) / 100f);
							damages = Mathf.CeilToInt((damages * 20f) / 100f);
							GlobalData.MOB_LIFE -= damages;
							myUI.ShowMobDamages(damages);
							if (GlobalData.MOB_LIFE <= 0)
							{
								KillTheMob();
								ModifLifeMob(damages);
							}
							else
							{
								ModifLifeMob(damages);
								tk2dSprite monsterBar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
								monsterBar.scale = new Vector3(100, ((GlobalData.MOB_LIFE * 1f) / GlobalData.MOB_LIFEMAX) * 1f * 100, 100);
							}
							ResetPower();
						} 
						else
						{
							GlobalData.PowerSpellAttack = false;
							GlobalData.POWER_FireMissile = false;
							RestoreDicePower();
						}
						break;
					case 17: //Spark
						if (GlobalData.WallSpell == false && GlobalData.IceSpell == false && GlobalData.PowerSpell == false)
						{
							powerActivated.SetActive(true);
							GlobalData.POWER_Teleport = true;
							AudioController.Play("CastSpell");
							if (GlobalData.showCursorEffect)
							{
								ShowParticle(11);
							}
							GlobalData.PowerSpell = true;
						}
						else
						{
							GlobalData.POWER_Teleport = false;
							RestoreDicePower();
						}
						break;
					case 18: //RETREAT
						if (GlobalData.PowerSpell == false && cantRun == false)
						{
							float disX = 0;
							float disY = 0;
							AudioController.Play("CastSpell");
							powerActivated.SetActive(true);
							// Handles items the same way as hidden objects, except they are not
							// activated. BringBackItems is scheduled for 3 seconds later.
							for (int i = 0; i < listItems.Count; i++)
							{
								if (listItems[i].obj != null)
								{
									disX = listItems[i].obj.transform.position.x;
									disY = listItems[i].obj.transform.position.y;
									listItems[i].obj.transform.position = new Vector3(disX, disY, -8);
								}
							}
							Invoke("BringBackItems", 3);
						}
						else
						{
							AudioController.Play("NotGood");
						}	
						break;
					case 19: //VANISH
						if (GlobalData.WallSpell == false && GlobalData.IceSpell == false && GlobalData.PowerSpell == false)
						{
							// The Vanish flag is set before ResolveVanish is called.
							GlobalData.POWER_Vanish = true;
							powerActivated.SetActive(true);
							AudioController.Play("Benediction");
							ResolveVanish();
						}
						else
						{
							AudioController.Play("NotGood");
						}
						break;
					case 20: //BACKSTAB
						if (GlobalData.WallSpell == false && GlobalData.IceSpell == false && GlobalData.PowerSpell == false && GlobalData.PowerSpellAttack == false && cantRun == false)
						{
							GlobalData.POWER_BackStab = true;
							powerActivated.SetActive(true);
							AudioController.Play("CastSpell");
							if (GlobalData.showCursorEffect)
							{
								ShowParticle(12);
							}
							GlobalData.PowerSpellAttack = true;
						} 
						else if (GlobalData.PowerSpell == false &  inFight == true)
						{
							AudioController.Play("PowerSpell");
							// Backstab uses the same 40% then 20% damage as Missile.
							int damages = Mathf.CeilToInt((40f * GlobalData.MOB_LIFEMAX) / 100f);
							damages = Mathf.CeilToInt((damages * 20f) / 100f);
							GlobalData.MOB_LIFE -= damages;
							myUI.ShowMobDamages(damages);
							if (GlobalData.MOB_LIFE <= 0)
							{
								KillTheMob();
								ModifLifeMob(damages);
							}
							else
							{
								ModifLifeMob(damages);
								tk2dSprite monsterBar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
								monsterBar.scale = new Vector3(100, ((GlobalData.MOB_LIFE * 1f) / GlobalData.MOB_LIFEMAX) * 1f * 100, 100);
							}
							ResetPower();
						} 
						else
						{
							GlobalData.PowerSpellAttack = false;
							GlobalData.POWER_BackStab = false;
							RestoreDicePower();
						}
						break;
				}
			}
		}
	}

	// Clears every power flag and the power visuals (an alt power keeps the main selection).
	private void ResetPower()
	{
		// The cursor particle is hidden first, whichever spell armed it.
		CursorParticle.SetActive(false);
		GlobalData.POWER_Reach = false;
		GlobalData.POWER_Regen = false;
		GlobalData.POWER_RegenRound = 0;
		GlobalData.POWER_Shot = false;
		GlobalData.POWER_WizardEye = false;
		GlobalData.POWER_FireMissile = false;
		GlobalData.POWER_Teleport = false;
		GlobalData.POWER_Vanish = false;
		GlobalData.POWER_BackStab = false;
		// The single & evaluates inFight even when player is null. Player colours are only
		// reapplied outside a fight.
		if (player != null & !inFight) ColorRarityPlayer();
		GlobalData.PowerSpell = false;
		GlobalData.PowerSpellAttack = false;
		// Clearing altActivated here is what lets LaunchSpell accept clicks again after an alt
		// power.
		if (!altActivated)
		{
			GlobalData.activePower = 0;
			SpellButton.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.2f);
			SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
		}
		else
		{
			altActivated = false;
			GlobalData.activeAltPower = 0;
		}
		// The main indicator and all three alt animations are hidden on both branches. initFace
		// runs last.
		powerActivated.SetActive(false);
		altPowerAnim1.SetActive(false);
		altPowerAnim2.SetActive(false);
		altPowerAnim3.SetActive(false);
		initFace();
	}
}
