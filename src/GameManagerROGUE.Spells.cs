/*
 * Handles a click on the spell button. After checking that input is open and the last attack has
 * resolved, it branches on GlobalData.activePower. Depending on the case, it arms a spell flag in
 * GlobalData to be handled later, uses up a one-shot power on the spot, or, inside a fight,
 * damages the current monster at once. Almost all state passes through static GlobalData fields
 * and the static flags declared here, so each outcome depends on which of WallSpell, IceSpell,
 * PowerSpell, PowerSpellAttack and cantRun are already set. A refused cast plays NotGood or hands
 * the die back through RestoreDicePower.
 */
using UnityEngine;
using System.Collections.Generic;


public partial class GameManagerROGUE : MonoBehaviour
{             
	/// <summary>
	/// Here it is used only to show the damage number when a spell hits the current monster
	/// directly.
	/// </summary>
	private UIManagerROGUE myUI;
	/// <summary>
	/// Tinted white on every attempt that gets past the activePower and attackResolved check,
	/// whichever case follows.
	/// </summary>
	public tk2dSprite DicePowerSprite;
	
	/// <summary>
	/// While true, LaunchSpell ignores clicks without any sound.
	/// </summary>
	private bool altActivated;
	/// <summary>
	/// Lets cases 8, 9, 13, 16 and 20 use their in-fight branch when their normal guard fails.
	/// </summary>
	private bool inFight;
	
	/// <summary>
	/// Dimmed to 20% alpha when a one-shot power (cases 2, 3 and the first branch of 13) is used
	/// up.
	/// </summary>
	public GameObject SpellButton;
	public GameObject SpellSelected;
	/// <summary>
	/// Shown when a spell is armed or takes effect; it is never hidden in this method.
	/// </summary>
	public GameObject powerActivated;
	
	/// <summary>
	/// Static, so every instance shares it; numMob indexes it for the life bar, and case 7 walks
	/// all of it.
	/// </summary>
	public static List<MonsterR> listMonsters;
	/// <summary>
	/// Index of the monster being fought, used to find its life bar after a direct hit; it must be
	/// valid in listMonsters whenever an in-fight branch can run.
	/// </summary>
	private int numMob;
	/// <summary>
	/// Walked by case 11; entries whose obj is null are skipped.
	/// </summary>
	private List<Hidden> listHidden;
	private List<Item> listItems;
		    
	/// <summary>
	/// These statics are read here but set elsewhere; attackResolved false blocks every power, and
	/// cantRun true rejects most arming branches.
	/// </summary>
	public static bool attackResolved;
	public static bool cantClick;
	public static bool cantRun;
	
	
    void LaunchSpell()
    {
		// Any blocking flag makes the click a silent no-op, with no sound and no state change.
		if(!cantClick && GlobalData.questionAsk == false && altActivated == false)
		{ 
			// activePower 0 means no power is held.
			if (GlobalData.activePower == 0 || attackResolved == false)
			{
				AudioController.Play("NotGood");
			}
			else
			{
				DicePowerSprite.color = Color.white;
				// A value with no matching case leaves only the white tint applied.
				switch (GlobalData.activePower)
				{
					case 1:
						// Shared arming guard: no wall, ice or other armed spell, and running
						// still allowed.
						if ( GlobalData.WallSpell == false && GlobalData.IceSpell == false 
													&& GlobalData.PowerSpell == false && cantRun == false)
						{
							// Arms the spell by setting PowerSpell; activePower is left as is
							// here.
							powerActivated.SetActive(true);						
							AudioController.Play("CastSpell");
							
							if (GlobalData.showCursorEffect)
								ShowParticle(2);
							
							GlobalData.PowerSpell =true;
						}
						else
						{
							// On refusal the die power is handed back rather than just rejected
							// with a sound.
							RestoreDicePower();
						}
						break;
			
					case 2:
						if ( GlobalData.WallSpell == false && GlobalData.IceSpell == false 
													&& GlobalData.PowerSpell == false && cantRun == false)
						{
							// One-shot: the flag is set and the power is used up at once by
							// zeroing activePower and resetting the UI.
							GlobalData.POWER_Vaccine = true;			
							AudioController.Play("CastSpell");
							
							GlobalData.activePower = 0;
							placeBackMini();
							
							SpellButton.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.2f);			
							// The selected-spell sprite is set to id 69 in every one-shot branch.
							SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
						}
						else
						{
							AudioController.Play("NotGood");
						}
						break;
					
					case 3:
						if ( GlobalData.WallSpell == false && GlobalData.IceSpell == false 
													&& GlobalData.PowerSpell == false && cantRun == false)
						{
							GlobalData.POWER_Antidote = true;					
							AudioController.Play("CastSpell");
							
							GlobalData.activePower = 0;
							placeBackMini();
							
							SpellButton.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.2f);			
							SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
						}
						else
						{
							AudioController.Play("NotGood");
						}
						break;
					
					case 4:
						if ( GlobalData.WallSpell == false && GlobalData.IceSpell == false 
													&& GlobalData.PowerSpell == false && cantRun == false)
						{
							powerActivated.SetActive(true);	
					
							AudioController.Play("CastSpell");
							
							if (GlobalData.showCursorEffect)
								ShowParticle(3);
							
							GlobalData.PowerSpell =true;			
						}
						else
						{
							RestoreDicePower();
						}
						break;
				
					case 5:
						// Casting again while POWER_Reach is already set is refused, so the range
						// bonus cannot stack through this path.
						if (GlobalData.POWER_Reach)
						{
							AudioController.Play("NotGood");
						}
						else if ( GlobalData.PowerSpell == false && cantRun == false)
						{
							GlobalData.POWER_Reach = true;
							
							AudioController.Play("CastSpell");
							// Adds 1 to the stored range of the current class, e.g. 2 becomes 3;
							// nothing here takes it back.
							LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]=LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]+1;
							powerActivated.SetActive(true);	
						}
						else
						{
							// The else branch clears POWER_Reach before returning the die.
							GlobalData.POWER_Reach = false;
							RestoreDicePower();
						}
						break;
					
					case 6:
						// No cantRun check here: when running is blocked, the spell is armed and
						// then resolved at once against the monster at MOB_LOCX, MOB_LOCY.
						if ( GlobalData.WallSpell == false && GlobalData.IceSpell == false 
													&& GlobalData.PowerSpell == false)
						{
							powerActivated.SetActive(true);	
							AudioController.Play("CastSpell");
							if (GlobalData.showCursorEffect)
								ShowParticle(4);
							GlobalData.PowerSpell =true;
							if (cantRun)
								ResolveShieldRush(GlobalData.MOB_LOCX,GlobalData.MOB_LOCY);
						}
						else
						{
							RestoreDicePower();
						}
						break;
					
					case 7:
						if ( GlobalData.PowerSpell == false && cantRun == false)
						{
							float mobX = 0f;
							float mobY = 0f;
					
							AudioController.Play("CastSpell");		
							
							powerActivated.SetActive(true);	
							
							// Pulls every monster to z = -8; listMonsters entries are not
							// null-checked, unlike the hidden and item lists.
							for (int i=0; i < listMonsters.Count; i++) 
							{
								mobX = listMonsters[i].mob.transform.position.x;
								mobY = listMonsters[i].mob.transform.position.y;
								listMonsters[i].mob.transform.position = new Vector3(mobX,mobY, -8);
							}
							
							// Invoke looks the method up by name string, so renaming BringBackMobs
							// would break the 3-second restore without a compile error.
							Invoke ("BringBackMobs", 3f);
						}
						else
						{
							AudioController.Play("NotGood");
						}
						break;
					
					case 8:
						if ( GlobalData.PowerSpell == false && cantRun == false)
						{
							// Regen lasts 4 rounds via POWER_RegenRound.
							GlobalData.POWER_Regen = true;
							GlobalData.POWER_RegenRound = 4;
							
							AudioController.Play("CastSpell");
							
							powerActivated.SetActive(true);	
						}
						else if (GlobalData.PowerSpell == false && inFight == true) //can save yourself
						{
							// Reached when cantRun is true but a fight is on, so regen can still
							// be cast mid-fight with the same 4 rounds.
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
				
					case 9:
						if(GlobalData.WallSpell == false && GlobalData.IceSpell == false 
										&& GlobalData.PowerSpell == false && GlobalData.PowerSpellAttack == false  && cantRun == false)
						{
							// Attack spells arm PowerSpellAttack, a flag separate from PowerSpell,
							// so the guard also refuses a second armed attack.
							GlobalData.POWER_Shot = true;
							
							powerActivated.SetActive(true);	
							AudioController.Play("CastSpell");
							
							if (GlobalData.showCursorEffect)
								ShowParticle(5);
							
							GlobalData.PowerSpellAttack = true;
						}
						else if (GlobalData.PowerSpell == false && inFight == true)
						{					
							// In a fight, when the arming guard fails (wall, ice, cantRun or an
							// attack already armed), the spell hits right away at reduced
							// strength.
							AudioController.Play("PowerSpell");
							
							// Damage is 30% of max life, then 20% of that, each step rounded up;
							// e.g. MOB_LIFEMAX 47 gives ceil(14.1)=15, then ceil(3.0)=3.
							int hit = Mathf.CeilToInt((30f * GlobalData.MOB_LIFEMAX)/100f);
							hit = Mathf.CeilToInt((hit *20f)/100f); //-80%
							
							GlobalData.MOB_LIFE = GlobalData.MOB_LIFE - hit;
							
							myUI.ShowMobDamages(hit);
							
							// On a kill, KillTheMob runs before ModifLifeMob, and the bar is not
							// rescaled.
							if (GlobalData.MOB_LIFE <= 0)
							{
								KillTheMob();
								ModifLifeMob(hit);
							}
							else
							{
								ModifLifeMob(hit);	
								
								tk2dSprite LifeSprite = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
								// Bar height is the remaining life percentage, e.g. 32 of 47 gives
								// about 68.1; the float multiplications avoid integer division.
								LifeSprite.scale = new Vector3(100,GlobalData.MOB_LIFE*1f/GlobalData.MOB_LIFEMAX*1f*100f,100);
								
							}
							// ResetPower runs after every direct hit, whether or not the monster
							// died.
							ResetPower();
						}
						else
						{	
							// Clears both attack flags before returning the die.
							GlobalData.PowerSpellAttack = false;
							GlobalData.POWER_Shot = false;
							RestoreDicePower();
						}
						break;
			
					case 10:
						if(GlobalData.WallSpell == false && GlobalData.IceSpell == false
												&& GlobalData.PowerSpell == false)
						{
							powerActivated.SetActive(true);	
							AudioController.Play("CastSpell");
							
							if (GlobalData.showCursorEffect)
								ShowParticle(6);
							
							GlobalData.PowerSpell =true;
							// Same cantRun pattern as case 6: armed, then resolved at once at the
							// monster location.
							if (cantRun)
								ResolveTumble(GlobalData.MOB_LOCX,GlobalData.MOB_LOCY);
						}
						else
						{
							RestoreDicePower();
						}
						break;
					case 11:
						if ( GlobalData.PowerSpell == false && cantRun == false)
						{
							float hiddenX = 0f;
							float hiddenY = 0f;
							
							AudioController.Play("CastSpell");
							
							powerActivated.SetActive(true);	
							
							for (int i=0; i < listHidden.Count; i++) 
							{
								// Null objects are skipped; the others are activated and brought
								// forward to z = -8.
								if (listHidden[i].obj !=null)
								{
									listHidden[i].obj.SetActive(true);
									hiddenX = listHidden[i].obj.transform.position.x;
									hiddenY = listHidden[i].obj.transform.position.y;
									listHidden[i].obj.transform.position = new Vector3(hiddenX,hiddenY, -8);
								}
							}
							
							// Restored by name after 3 seconds, as in case 7.
							Invoke ("BringBackHidden", 3f);
						}
						else
						{
							AudioController.Play("NotGood");
						}
						break;
					
					case 12:
						if ( GlobalData.WallSpell == false && GlobalData.IceSpell == false 
													&& GlobalData.PowerSpell == false && cantRun == false)
						{
							powerActivated.SetActive(true);	
					
							AudioController.Play("CastSpell");
							if (GlobalData.showCursorEffect)
								ShowParticle(7);
							
							GlobalData.PowerSpell =true;
						}
						else
						{
							RestoreDicePower();
						}
						break;
					
					case 13:
						if ( GlobalData.WallSpell == false && GlobalData.IceSpell == false 
													&& GlobalData.PowerSpell == false && cantRun == false)
						{
							// First branch: a one-shot like cases 2 and 3.
							GlobalData.POWER_DivineLight = true;
							
							AudioController.Play("CastSpell");
							
							GlobalData.activePower = 0;
							placeBackMini();
							
							SpellButton.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.2f);			
							SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
						}
						else if (GlobalData.PowerSpell == false && inFight == true && GlobalData.MOB_TYPE == 5)
						{					
							// The direct-hit fallback applies only in a fight against MOB_TYPE 5.
							AudioController.Play("PowerSpell");
							
							// 50% then 20%, rounded up each time; e.g. 47 gives ceil(23.5)=24,
							// then ceil(4.8)=5.
							int hit = Mathf.CeilToInt((50f * GlobalData.MOB_LIFEMAX)/100f);
							hit = Mathf.CeilToInt((hit *20f)/100f); //-80%

							GlobalData.MOB_LIFE = GlobalData.MOB_LIFE - hit;
							
							myUI.ShowMobDamages(hit);
							
							if (GlobalData.MOB_LIFE <= 0)
							{
									KillTheMob();
									ModifLifeMob(hit);
							}
							else
							{
								ModifLifeMob(hit);
								
								tk2dSprite LifeSprite = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
								LifeSprite.scale = new Vector3(100,GlobalData.MOB_LIFE*1f/GlobalData.MOB_LIFEMAX*1f*100f,100);
							}
							ResetPower();
						}
						else
						{
							AudioController.Play("NotGood");
						}
						break;
					
					
					case 15:
						if(GlobalData.WallSpell == false && GlobalData.IceSpell == false
												&& GlobalData.PowerSpell == false && cantRun == false)
						{
							powerActivated.SetActive(true);	
							// POWER_WizardEye is set together with PowerSpell; a refusal clears it
							// again.
							GlobalData.POWER_WizardEye = true;
							AudioController.Play("CastSpell");
							
							if (GlobalData.showCursorEffect)
								ShowParticle(9);
							
							GlobalData.PowerSpell =true;

						}
						else
						{
							GlobalData.POWER_WizardEye = false;
							RestoreDicePower();
						}
						break;
			
					case 16:
						if(GlobalData.WallSpell == false && GlobalData.IceSpell == false 
															&& GlobalData.PowerSpell == false && GlobalData.PowerSpellAttack == false && cantRun == false)
						{
							GlobalData.POWER_FireMissile = true;
							
							powerActivated.SetActive(true);	
							AudioController.Play("CastSpell");
							
							if (GlobalData.showCursorEffect)
								ShowParticle(10);
							
							GlobalData.PowerSpellAttack = true;
						}
						else if (GlobalData.PowerSpell == false && inFight == true)
						{					
							AudioController.Play("PowerSpell");
							
							// 40% then 20%; e.g. 47 gives ceil(18.8)=19, then ceil(3.8)=4.
							int hit = Mathf.CeilToInt((40f * GlobalData.MOB_LIFEMAX)/100f);
							hit = Mathf.CeilToInt((hit *20f)/100f); //-80%

							GlobalData.MOB_LIFE = GlobalData.MOB_LIFE - hit;
							
							myUI.ShowMobDamages(hit);
							
							if (GlobalData.MOB_LIFE <= 0)
							{
									KillTheMob();
									ModifLifeMob(hit);
							}
							else
							{
								ModifLifeMob(hit);
								
								tk2dSprite LifeSprite = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
								LifeSprite.scale = new Vector3(100,GlobalData.MOB_LIFE*1f/GlobalData.MOB_LIFEMAX*1f*100f,100);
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
						// No cantRun check, so this can be armed while running is blocked.
						if(GlobalData.WallSpell == false && GlobalData.IceSpell == false 
												&& GlobalData.PowerSpell == false)
						{
							powerActivated.SetActive(true);	
							GlobalData.POWER_Teleport = true;
							AudioController.Play("CastSpell");
							
							if (GlobalData.showCursorEffect)
								ShowParticle(11);
							
							GlobalData.PowerSpell =true;

						}
						else
						{
							// A refusal clears POWER_Teleport before returning the die.
							GlobalData.POWER_Teleport = false;
							RestoreDicePower();
						}
						break;
						
					case 18:
						if ( GlobalData.PowerSpell == false && cantRun == false)
						{
							float itemX = 0f;
							float itemY = 0f;
							
							AudioController.Play("CastSpell");
							
							powerActivated.SetActive(true);	
							
							// Items with null obj are skipped; the others go to z = -8 until
							// BringBackItems runs 3 seconds later.
							for (int i=0; i < listItems.Count; i++) 
							{
								if (listItems[i].obj !=null)
								{
									itemX = listItems[i].obj.transform.position.x;
									itemY = listItems[i].obj.transform.position.y;
									listItems[i].obj.transform.position = new Vector3(itemX,itemY, -8);
								}
							}
							
							Invoke ("BringBackItems", 3f);
						}
						else
						{
							AudioController.Play("NotGood");
						}
						break;
							
					case 19:
						if(GlobalData.WallSpell == false && GlobalData.IceSpell == false
												&& GlobalData.PowerSpell == false)
						{
							// Resolved at once through ResolveVanish, with no cantRun check and no
							// die refund on refusal.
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
					
					case 20:
						if(GlobalData.WallSpell == false && GlobalData.IceSpell == false 
										&& GlobalData.PowerSpell == false && GlobalData.PowerSpellAttack == false && cantRun == false)
						{
							// Same arm-or-strike pattern as cases 9 and 16, using POWER_BackStab.
							GlobalData.POWER_BackStab = true;
							
							powerActivated.SetActive(true);	
							AudioController.Play("CastSpell");
							
							if (GlobalData.showCursorEffect)
								ShowParticle(12);
							
							GlobalData.PowerSpellAttack = true;
						}
						else if (GlobalData.PowerSpell == false && inFight == true)
						{					
							AudioController.Play("PowerSpell");
							
							// Same 40% then 20% reduction as case 16, e.g. 47 gives 4 damage.
							int hit = Mathf.CeilToInt((40f * GlobalData.MOB_LIFEMAX)/100f);
							hit = Mathf.CeilToInt((hit *20f)/100f); //-80%
							
							GlobalData.MOB_LIFE = GlobalData.MOB_LIFE - hit;
							
							myUI.ShowMobDamages(hit);
							
							if (GlobalData.MOB_LIFE <= 0)
							{
									KillTheMob();
									ModifLifeMob(hit);
							}
							else
							{
								ModifLifeMob(hit);
								
								tk2dSprite LifeSprite = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
								LifeSprite.scale = new Vector3(100,GlobalData.MOB_LIFE*1f/GlobalData.MOB_LIFEMAX*1f*100f,100);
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
				}//end switch
				
				
				
			}//end if dicepower 
		
		}

	}
}
