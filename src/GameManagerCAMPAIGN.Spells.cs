/*
 * Handles the player's request to use the power chosen in GlobalData.activePower. LaunchSpell
 * reads shared static flags (WallSpell, IceSpell, PowerSpell, PowerSpellAttack, cantRun) and the
 * instance field inFight to decide one of four outcomes: arm a pending power, apply one at once,
 * briefly reveal objects, or, during a fight, deal direct damage. Arming sets PowerSpell or
 * PowerSpellAttack and shows a cursor particle when showCursorEffect is on, which blocks most
 * other arming until those flags are cleared. Refused casts play "NotGood" or call
 * RestoreDicePower, and some also clear their own POWER_ flag.
 */
using UnityEngine;

public partial class GameManagerCAMPAIGN : MonoBehaviour
{
	private void LaunchSpell()
	{
		// Any of these three flags makes the call a silent no-op, with no sound and no state
		// change.
		if (!GameManagerCAMPAIGN.cantClick && !GlobalData.questionAsk && !altActivated)
		{
			// activePower 0 means no power is selected. While attackResolved is false every cast
			// is refused here, before any per-power check.
			if (GlobalData.activePower == 0 || !GameManagerCAMPAIGN.attackResolved)
			{
				AudioController.Play("NotGood");
			}
			else
			{
				// The dice sprite is reset for every selected power, even refused ones. An
				// activePower of 14 or above 20 matches no case, so this reset is all that
				// happens.
				DicePowerSprite.color = Color.white;
				switch (GlobalData.activePower)
				{
				case 1:
					// Only one targeted power may be pending at a time. It is also blocked while a
					// wall or ice spell is active or movement is locked (cantRun).
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
					{
						powerActivated.SetActive(value: true);
						AudioController.Play("CastSpell");
						if (GlobalData.showCursorEffect)
						{
							ShowParticle(2);
						}
						GlobalData.PowerSpell = true;
					}
					else
					{
						// A refusal here returns the dice power through RestoreDicePower instead
						// of only playing a sound.
						RestoreDicePower();
					}
					break;
				case 2:
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
					{
						// The power applies at once: activePower drops to 0, and the spell button
						// is dimmed to alpha 0.2 with sprite 69 shown. A repeat click then hits
						// the activePower == 0 refusal.
						GlobalData.POWER_Vaccine = true;
						AudioController.Play("CastSpell");
						GlobalData.activePower = 0;
						placeBackMini();
						SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
						SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
					}
					else
					{
						AudioController.Play("NotGood");
					}
					break;
				case 3:
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
					{
						// Same immediate-apply pattern as case 2, setting the antidote flag
						// instead.
						GlobalData.POWER_Antidote = true;
						AudioController.Play("CastSpell");
						GlobalData.activePower = 0;
						placeBackMini();
						SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
						SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
					}
					else
					{
						AudioController.Play("NotGood");
					}
					break;
				case 4:
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
					{
						powerActivated.SetActive(value: true);
						AudioController.Play("CastSpell");
						if (GlobalData.showCursorEffect)
						{
							ShowParticle(3);
						}
						GlobalData.PowerSpell = true;
					}
					else
					{
						RestoreDicePower();
					}
					break;
				case 5:
					// Unlike the targeted powers, this guard ignores WallSpell and IceSpell.
					if (!GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
					{
						// The prior flag limits the range bonus to one per activation. For
						// example, range 2 becomes 3 on the first cast and stays 3 on a repeat.
						bool reachAlreadyApplied = GlobalData.POWER_Reach;
						GlobalData.POWER_Reach = true;
						AudioController.Play("CastSpell");
						// Range grows once for the current class only and does not set PowerSpell, so
						// it stacks with a pending targeted power.
						if (!reachAlreadyApplied)
						{
							LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]++;
						}
						powerActivated.SetActive(value: true);
					}
					else
					{
						// This clears POWER_Reach even if an earlier cast set it. Any range
						// already added to playerRange is not taken back here.
						GlobalData.POWER_Reach = false;
						RestoreDicePower();
					}
					break;
				case 6:
					// The guard omits cantRun. When movement is locked, the shield rush resolves
					// at once against the stored mob cell.
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
					{
						powerActivated.SetActive(value: true);
						AudioController.Play("CastSpell");
						if (GlobalData.showCursorEffect)
						{
							ShowParticle(4);
						}
						GlobalData.PowerSpell = true;
						if (GameManagerCAMPAIGN.cantRun)
						{
							ResolveShieldRush(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
						}
					}
					else
					{
						RestoreDicePower();
					}
					break;
				case 7:
					// The cast sets no pending flag and leaves activePower unchanged. It only
					// pulls the monsters forward.
					if (!GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
					{
						float posX = 0f;
						float posY = 0f;
						AudioController.Play("CastSpell");
						powerActivated.SetActive(value: true);
						// Each monster keeps its x and y but moves to z = -8, which changes its
						// depth for three seconds.
						for (int j = 0; j < listMonsters.Count; j++)
						{
							posX = listMonsters[j].mob.transform.position.x;
							posY = listMonsters[j].mob.transform.position.y;
							listMonsters[j].mob.transform.position = new Vector3(posX, posY, -8f);
						}
						// Invoke finds BringBackMobs by name at runtime, so renaming that method
						// stops the restore without a compile error.
						Invoke("BringBackMobs", 3f);
					}
					else
					{
						AudioController.Play("NotGood");
					}
					break;
				case 8:
					// Regeneration lasts 4 rounds. The second branch lets it be cast while
					// movement is locked, as long as a fight is in progress.
					if (!GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
					{
						GlobalData.POWER_Regen = true;
						GlobalData.POWER_RegenRound = 4;
						AudioController.Play("CastSpell");
						powerActivated.SetActive(value: true);
					}
					else if (!GlobalData.PowerSpell && inFight)
					{
						GlobalData.POWER_Regen = true;
						GlobalData.POWER_RegenRound = 4;
						AudioController.Play("CastSpell");
						powerActivated.SetActive(value: true);
					}
					else
					{
						AudioController.Play("NotGood");
					}
					break;
				case 9:
					// Outside a locked fight this arms the shot through PowerSpellAttack. Inside a
					// fight the next branch deals damage at once.
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GlobalData.PowerSpellAttack && !GameManagerCAMPAIGN.cantRun)
					{
						GlobalData.POWER_Shot = true;
						powerActivated.SetActive(value: true);
						AudioController.Play("CastSpell");
						if (GlobalData.showCursorEffect)
						{
							ShowParticle(5);
						}
						GlobalData.PowerSpellAttack = true;
					}
					else if (!GlobalData.PowerSpell && inFight)
					{
						AudioController.Play("PowerSpell");
						// Damage is 30% of max life rounded up, then 20% of that rounded up. For
						// MOB_LIFEMAX 57: 17.1 becomes 18, then 3.6 becomes 4. Any positive max
						// life yields at least 1.
						int shotDamage = Mathf.CeilToInt(30f * GlobalData.MOB_LIFEMAX / 100f);
						shotDamage = Mathf.CeilToInt(shotDamage * 20f / 100f);
						GlobalData.MOB_LIFE -= shotDamage;
						myUI.ShowMobDamages(shotDamage);
						// A lethal hit refreshes the life display before KillTheMob. Otherwise the
						// life is updated and the mob's bar is rescaled.
						if (GlobalData.MOB_LIFE <= 0)
						{
							myUI.UpdateLifeMob();
							KillTheMob();
						}
						else
						{
							ModifLifeMob(shotDamage);
							tk2dSprite shotBar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
							// The bar's y scale is life as a percentage of max life, for example
							// 40 of 57 gives about 70.2. The bar is taken from
							// listMonsters[numMob], so numMob must index the mob being fought.
							shotBar.scale = new Vector3(100f, (float)GlobalData.MOB_LIFE * 1f / ((float)GlobalData.MOB_LIFEMAX * 1f) * 1f * 100f, 100f);
						}
						// A damage cast ends the power right away rather than leaving it armed.
						ResetPower();
					}
					else
					{
						// This also cancels a shot armed by an earlier click, because both of its
						// flags are cleared before the dice power is restored.
						GlobalData.PowerSpellAttack = false;
						GlobalData.POWER_Shot = false;
						RestoreDicePower();
					}
					break;
				case 10:
					// Same structure as case 6. When movement is locked, the tumble resolves at
					// once against the stored mob cell.
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
					{
						powerActivated.SetActive(value: true);
						AudioController.Play("CastSpell");
						if (GlobalData.showCursorEffect)
						{
							ShowParticle(6);
						}
						GlobalData.PowerSpell = true;
						if (GameManagerCAMPAIGN.cantRun)
						{
							ResolveTumble(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
						}
					}
					else
					{
						RestoreDicePower();
					}
					break;
				case 11:
					if (!GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
					{
						float hiddenX = 0f;
						float hiddenY = 0f;
						AudioController.Play("CastSpell");
						powerActivated.SetActive(value: true);
						// Null entries are skipped. Each remaining hidden object is switched on
						// and moved to z = -8 until BringBackHidden runs three seconds later.
						for (int m = 0; m < listHidden.Count; m++)
						{
							if (listHidden[m].obj != null)
							{
								listHidden[m].obj.SetActive(value: true);
								hiddenX = listHidden[m].obj.transform.position.x;
								hiddenY = listHidden[m].obj.transform.position.y;
								listHidden[m].obj.transform.position = new Vector3(hiddenX, hiddenY, -8f);
							}
						}
						Invoke("BringBackHidden", 3f);
					}
					else
					{
						AudioController.Play("NotGood");
					}
					break;
				case 12:
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
					{
						powerActivated.SetActive(value: true);
						AudioController.Play("CastSpell");
						if (GlobalData.showCursorEffect)
						{
							ShowParticle(7);
						}
						GlobalData.PowerSpell = true;
					}
					else
					{
						RestoreDicePower();
					}
					break;
				case 13:
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
					{
						// Outside a locked fight, divine light applies at once like case 2.
						GlobalData.POWER_DivineLight = true;
						AudioController.Play("CastSpell");
						GlobalData.activePower = 0;
						placeBackMini();
						SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
						SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
					}
					else if (!GlobalData.PowerSpell && inFight && GlobalData.MOB_TYPE == 5)
					{
						// The direct-damage branch exists only against MOB_TYPE 5 and starts from
						// 50%. For max life 57: 28.5 becomes 29, then 5.8 becomes 6.
						AudioController.Play("PowerSpell");
						int lightDamage = Mathf.CeilToInt(50f * GlobalData.MOB_LIFEMAX / 100f);
						lightDamage = Mathf.CeilToInt(lightDamage * 20f / 100f);
						GlobalData.MOB_LIFE -= lightDamage;
						myUI.ShowMobDamages(lightDamage);
						if (GlobalData.MOB_LIFE <= 0)
						{
							myUI.UpdateLifeMob();
							KillTheMob();
						}
						else
						{
							ModifLifeMob(lightDamage);
							tk2dSprite lightBar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
							lightBar.scale = new Vector3(100f, (float)GlobalData.MOB_LIFE * 1f / ((float)GlobalData.MOB_LIFEMAX * 1f) * 1f * 100f, 100f);
						}
						ResetPower();
					}
					else
					{
						AudioController.Play("NotGood");
					}
					break;
				case 15:
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
					{
						powerActivated.SetActive(value: true);
						// The wizard-eye flag is set together with PowerSpell. A refusal clears
						// it, including one set by an earlier cast.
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
				case 16:
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GlobalData.PowerSpellAttack && !GameManagerCAMPAIGN.cantRun)
					{
						GlobalData.POWER_FireMissile = true;
						powerActivated.SetActive(value: true);
						AudioController.Play("CastSpell");
						if (GlobalData.showCursorEffect)
						{
							ShowParticle(10);
						}
						GlobalData.PowerSpellAttack = true;
					}
					else if (!GlobalData.PowerSpell && inFight)
					{
						AudioController.Play("PowerSpell");
						// Same two-step rounding as the shot, starting from 40%. For max life 57:
						// 22.8 becomes 23, then 4.6 becomes 5.
						int missileDamage = Mathf.CeilToInt(40f * GlobalData.MOB_LIFEMAX / 100f);
						missileDamage = Mathf.CeilToInt(missileDamage * 20f / 100f);
						GlobalData.MOB_LIFE -= missileDamage;
						myUI.ShowMobDamages(missileDamage);
						if (GlobalData.MOB_LIFE <= 0)
						{
							myUI.UpdateLifeMob();
							KillTheMob();
						}
						else
						{
							ModifLifeMob(missileDamage);
							tk2dSprite missileBar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
							missileBar.scale = new Vector3(100f, (float)GlobalData.MOB_LIFE * 1f / ((float)GlobalData.MOB_LIFEMAX * 1f) * 1f * 100f, 100f);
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
				case 17:
					// Teleport, like cases 6 and 10, can be armed while movement is locked. A
					// refusal clears its flag.
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
					{
						powerActivated.SetActive(value: true);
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
				case 18:
					if (!GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
					{
						float itemX = 0f;
						float itemY = 0f;
						AudioController.Play("CastSpell");
						powerActivated.SetActive(value: true);
						// Unlike hidden objects, items are not activated, only pulled forward to z
						// = -8 until BringBackItems runs.
						for (int k = 0; k < listItems.Count; k++)
						{
							if (listItems[k].obj != null)
							{
								itemX = listItems[k].obj.transform.position.x;
								itemY = listItems[k].obj.transform.position.y;
								listItems[k].obj.transform.position = new Vector3(itemX, itemY, -8f);
							}
						}
						Invoke("BringBackItems", 3f);
					}
					else
					{
						AudioController.Play("NotGood");
					}
					break;
				case 19:
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
					{
						// Vanish resolves at once without setting PowerSpell. Its guard ignores
						// cantRun.
						GlobalData.POWER_Vanish = true;
						powerActivated.SetActive(value: true);
						AudioController.Play("Benediction");
						ResolveVanish();
					}
					else
					{
						AudioController.Play("NotGood");
					}
					break;
				case 20:
					if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GlobalData.PowerSpellAttack && !GameManagerCAMPAIGN.cantRun)
					{
						GlobalData.POWER_BackStab = true;
						powerActivated.SetActive(value: true);
						AudioController.Play("CastSpell");
						if (GlobalData.showCursorEffect)
						{
							ShowParticle(12);
						}
						GlobalData.PowerSpellAttack = true;
					}
					else if (!GlobalData.PowerSpell && inFight)
					{
						AudioController.Play("PowerSpell");
						// Uses the same 40% then 20% rounding as the fire missile. For max life 57
						// the result is 5.
						int stabDamage = Mathf.CeilToInt(40f * GlobalData.MOB_LIFEMAX / 100f);
						stabDamage = Mathf.CeilToInt(stabDamage * 20f / 100f);
						GlobalData.MOB_LIFE -= stabDamage;
						myUI.ShowMobDamages(stabDamage);
						if (GlobalData.MOB_LIFE <= 0)
						{
							myUI.UpdateLifeMob();
							KillTheMob();
						}
						else
						{
							ModifLifeMob(stabDamage);
							tk2dSprite stabBar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
							stabBar.scale = new Vector3(100f, (float)GlobalData.MOB_LIFE * 1f / ((float)GlobalData.MOB_LIFEMAX * 1f) * 1f * 100f, 100f);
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
}
