/*
 * Handles the player's alternate powers, equipment powers, fight-detail readouts, loot drops, hit
 * animations and trap visibility for the rogue game manager, reading and writing the shared static
 * GlobalData state throughout. Alternate powers go through LaunchAltEscape (slot 1) or
 * LaunchAltAction (slot 2), which check the spell flags and fight state and then call ValidateAlt
 * to spend the slot's charge or UnValidateAlt to cancel and refund it. When the out-of-fight path
 * is refused and inFight is set, several attack powers deal immediate damage to the current mob
 * instead of arming an effect. DropLoot rolls a drop with odds counted in tenths and records both
 * the spawned prefab and its save string for the tile. UseWeapon, UseArmor and UseAccessory fire
 * an equipment power through LaunchSpell2 once its charge reaches 3.
 */
using UnityEngine;
using DG.Tweening;

public partial class GameManagerROGUE : MonoBehaviour
{
    /// <summary>
    /// Handles the slot 1 alternate powers. Cases 6, 10 and 17 act as toggles: with none of
    /// WallSpell, IceSpell or PowerSpell set they arm PowerSpell and spend the slot, otherwise they
    /// clear PowerSpell, reset the power and refund the slot, so a second press cancels. Cases 14
    /// and 19 resolve at once and only play a refusal sound when blocked. Any other number does
    /// nothing.
    /// </summary>
    void LaunchAltEscape(int numPower)
    {
        switch (numPower)
        {
			case 6:	// viceroy glanius
				if(!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell)
				{
					altPowerAnim2.SetActive(true);
					AudioController.Play("CastSpell");
					GlobalData.PowerSpell = true;
					if(GlobalData.showCursorEffect) {
                        ShowParticle(13);
					}						
					ValidateAlt(1);
					// With cantRun set the rush resolves immediately on the stored mob location;
					// otherwise only PowerSpell stays armed.
					if(cantRun) { ResolveShieldRush(GlobalData.MOB_LOCX,GlobalData.MOB_LOCY); }
				}
				else
				{
					// Any of the three flags being set lands here, including PowerSpell armed by
					// an earlier cast, so this branch both disarms and refunds the charge through
					// UnValidateAlt.
					altPowerAnim2.SetActive(false);
					GlobalData.PowerSpell = false;
					ResetPower();
					UnValidateAlt(1);
				}
				break;
			case 10:	// cloud of jarmissi
				if(!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell)
				{
					altPowerAnim2.SetActive(true);
					AudioController.Play("CastSpell");
					GlobalData.PowerSpell = true;
					if(GlobalData.showCursorEffect) {
                        ShowParticle(15);
					}						
					ValidateAlt(1);
					// Same immediate resolution as case 6 when cantRun is set, using the tumble
					// effect.
					if(cantRun) { ResolveTumble(GlobalData.MOB_LOCX,GlobalData.MOB_LOCY); }
				}
				else
				{
					altPowerAnim2.SetActive(false);
					GlobalData.PowerSpell = false;
					ResetPower();
					UnValidateAlt(1);
				}				
				break;
			case 14:	// benediction
				if(!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell)
				{
					altPowerAnim2.SetActive(true);
					AudioController.Play("Benediction");						
					// PowerSpell is not set, so nothing stays armed; the whole effect is applied
					// by ResolvePeace.
					ValidateAlt(1);
					ResolvePeace();
				}
				else
				{
					AudioController.Play("NotGood");
				}
				break;				
			case 17:	// wizoll sulo
				if(!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell)
				{
					altPowerAnim2.SetActive(true);
					// Only the flag is set; unlike cases 6 and 10 nothing resolves here even when
					// cantRun is set.
					GlobalData.POWER_Teleport = true;
					AudioController.Play("CastSpell");
					if(GlobalData.showCursorEffect) {
                        ShowParticle(20);
					}						
					GlobalData.PowerSpell = true;
					ValidateAlt(1);
				}
				else
				{
					altPowerAnim2.SetActive(false);
					GlobalData.PowerSpell = false;
					ResetPower();
					UnValidateAlt(1);
				}
				break;
			case 19:	// vanish
				if(!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell)
				{
					// Like case 14 this is a one-shot cast that leaves PowerSpell untouched.
					GlobalData.POWER_Vanish = true;
					altPowerAnim2.SetActive(true);
					AudioController.Play("Benediction");						
					ValidateAlt(1);
					ResolveVanish();
				}
				else
				{
					AudioController.Play("NotGood");
				}
				break;
        }
    }
    /// <summary>
    /// Handles the slot 2 alternate powers. Each case first tries the out-of-fight path, with no
    /// blocking flags and cantRun clear, which arms an effect. When that fails and inFight is set
    /// with PowerSpell clear, the attack cases deal immediate damage as a share of the mob's
    /// maximum life. Anything else cancels (attack cases) or plays a refusal sound.
    /// </summary>
    void LaunchAltAction(int numPower)
    {
        switch (numPower)
        {						
		    case 8:		// healing rune
				// Both branches do the same thing: the rune is accepted either with cantRun clear
				// or during a fight, as long as PowerSpell is not armed. The regeneration lasts 4
				// rounds.
				if(!GlobalData.PowerSpell & !cantRun)
				{
					GlobalData.POWER_Regen = true;
		            GlobalData.POWER_RegenRound = 4;
					AudioController.Play("CastSpell");						
					altPowerAnim3.SetActive(true);
					ValidateAlt(2);
				}
				else if(!GlobalData.PowerSpell & inFight)
				{
					GlobalData.POWER_Regen = true;
		            GlobalData.POWER_RegenRound = 4;
					AudioController.Play("CastSpell");						
					altPowerAnim3.SetActive(true);
					ValidateAlt(2);
				}
				else
				{
					AudioController.Play("NotGood");
				}
				break;
			case 9:		// shot
				// PowerSpellAttack blocks a second armed attack power, so pressing shot again
				// while it is armed outside a fight falls to the cancel branch below.
				if(!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell & !GlobalData.PowerSpellAttack & !cantRun)
				{
					GlobalData.POWER_Shot = true;
					altPowerAnim3.SetActive(true);
					AudioController.Play("CastSpell");
					GlobalData.PowerSpellAttack = true;	
					if(GlobalData.showCursorEffect) {
	                    ShowParticle(14);
					}						
					ValidateAlt(2);			
				}
				else if(!GlobalData.PowerSpell & inFight)
				{
					AudioController.Play("PowerSpell");
					// Damage is 20% of 30% of the mob's maximum life, each step rounded up.
					// Example: MOB_LIFEMAX 47 gives ceil(14.1) = 15, then ceil(3.0) = 3; 200 gives
					// 60, then 12.
					int damagesPower = Mathf.CeilToInt(30f * GlobalData.MOB_LIFEMAX / 100f);
					damagesPower = Mathf.CeilToInt(damagesPower * 20f / 100f);
					GlobalData.MOB_LIFE -= damagesPower;
					myUI.ShowMobDamages(damagesPower);
					// ModifLifeMob runs on both paths; on a kill it runs after KillTheMob.
					if(GlobalData.MOB_LIFE <= 0)	{ KillTheMob(); ModifLifeMob(damagesPower); }
					else
					{
						ModifLifeMob(damagesPower);
						tk2dSprite mobBar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
						// The health bar is scaled on its y axis to the remaining life in percent:
						// 30 left of 200 gives 15.
						mobBar.scale = new Vector3(100, GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f * 100, 100);
					}	
					ValidateAlt(2);
					ResetPower();
				}
				else
				{
					altPowerAnim3.SetActive(false);
					GlobalData.PowerSpellAttack = false;	
					ResetPower();	
					UnValidateAlt(2);
				}
				break;
			case 13:	// divine light
				if(!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell & !cantRun)
				{
					GlobalData.POWER_DivineLight = true;
					AudioController.Play("CastSpell");

					// Divine light disarms the current dice power: activePower is cleared, the
					// mini icons are put back and the spell button is dimmed.
					GlobalData.activePower = 0;
					placeBackMini();
					SpellButton.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.2f);
					SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
					ValidateAlt(2);
					// Reset after ValidateAlt, which sets altActivated to true, so this power
					// leaves no alt marked active; moving this line above ValidateAlt would lose
					// that.
					altActivated = false;
				}
				else if(!GlobalData.PowerSpell & inFight & GlobalData.MOB_TYPE == 5)
				{
					AudioController.Play("PowerSpell");
					// 10% of maximum life after both ceilings: 200 gives 100, then 20.
					int damagesPower = Mathf.CeilToInt(50f * GlobalData.MOB_LIFEMAX / 100f);
					damagesPower = Mathf.CeilToInt(damagesPower * 20f / 100f);
					GlobalData.MOB_LIFE -= damagesPower;
					myUI.ShowMobDamages(damagesPower);
					if(GlobalData.MOB_LIFE <= 0)	{ KillTheMob(); ModifLifeMob(damagesPower); }
					else
					{
						ModifLifeMob(damagesPower);
						tk2dSprite mobBar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
						mobBar.scale = new Vector3(100, GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f * 100, 100);
					}	
					ValidateAlt(2);
					ResetPower();
				}
				else
				{
					AudioController.Play("NotGood");
				}
				break;
			case 16:	// fire missile
				if(!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell & !GlobalData.PowerSpellAttack & !cantRun)
				{
					GlobalData.POWER_FireMissile = true;
					altPowerAnim3.SetActive(true);
					AudioController.Play("CastSpell");
					if(GlobalData.showCursorEffect) {
	                    ShowParticle(19);
					}						
					GlobalData.PowerSpellAttack = true;	
					ValidateAlt(2);			
				}
				else if(!GlobalData.PowerSpell & inFight)
				{
					AudioController.Play("PowerSpell");
					// 20% of 40%, rounded up twice: 200 gives 80, then 16; 47 gives ceil(18.8) =
					// 19, then ceil(3.8) = 4.
					int damagesPower = Mathf.CeilToInt(40f * GlobalData.MOB_LIFEMAX / 100f);
					damagesPower = Mathf.CeilToInt(damagesPower * 20f / 100f);
					GlobalData.MOB_LIFE -= damagesPower;
					myUI.ShowMobDamages(damagesPower);
					if(GlobalData.MOB_LIFE <= 0)	{ KillTheMob(); ModifLifeMob(damagesPower); }
					else
					{
						ModifLifeMob(damagesPower);
						tk2dSprite mobBar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
						mobBar.scale = new Vector3(100, GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f * 100, 100);
					}	
					ValidateAlt(2);
					ResetPower();
				}
				else
				{
					altPowerAnim3.SetActive(false);
					GlobalData.PowerSpellAttack = false;	
					ResetPower();	
					UnValidateAlt(2);
				}
				break;
			case 20:	// backstab
				if(!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell & !GlobalData.PowerSpellAttack & !cantRun)
				{
					GlobalData.POWER_BackStab = true;
					altPowerAnim3.SetActive(true);
					AudioController.Play("CastSpell");
					if(GlobalData.showCursorEffect) {
	                    ShowParticle(21);
					}						
					GlobalData.PowerSpellAttack = true;	
					ValidateAlt(2);			
				}
				else if(!GlobalData.PowerSpell & inFight)
				{
					AudioController.Play("PowerSpell");
					// Same 40% then 20% damage as the fire missile.
					int damagesPower = Mathf.CeilToInt(40f * GlobalData.MOB_LIFEMAX / 100f);
					damagesPower = Mathf.CeilToInt(damagesPower * 20f / 100f);
					GlobalData.MOB_LIFE -= damagesPower;
					myUI.ShowMobDamages(damagesPower);
					if(GlobalData.MOB_LIFE <= 0)	{ KillTheMob(); ModifLifeMob(damagesPower); }
					else
					{
						ModifLifeMob(damagesPower);
						tk2dSprite mobBar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
						mobBar.scale = new Vector3(100, GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f * 100, 100);
					}	
					ValidateAlt(2);
					ResetPower();
				}
				else
				{
					altPowerAnim3.SetActive(false);
					GlobalData.PowerSpellAttack = false;	
					ResetPower();	
					UnValidateAlt(2);
				}
				break;            
        }
    }

	/// <summary>
	/// Spends an alt slot (1 or 2). It sets the slot's charge to 0, stores the class's power number
	/// for that slot from the numPower table in activeAltPower, dims the icon to 20% alpha and
	/// rewrites the charge text as 0%.
	/// </summary>
	void ValidateAlt(int powerNum)
	{
		altActivated = true;
		AudioController.Play("Spell");	
		GlobalData.AltPower[powerNum] = 0;
		GlobalData.activeAltPower = numPower[GlobalData.PLAYER_CLASSNUM,powerNum];	
		iconPower[powerNum].GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.2f);
			
		percentPower[powerNum].color = Color.white;
		percentPower[powerNum].text = "" + GlobalData.AltPower[powerNum] + "%";
		percentPower[powerNum].Commit();			
	}
	/// <summary>
	/// Reverses ValidateAlt for a slot: the charge goes back to 100, the icon regains full color,
	/// and the percent text is made fully transparent rather than rewritten. activeAltPower is
	/// still set to the slot's power number, and the cursor particle is hidden.
	/// </summary>
	void UnValidateAlt(int powerNum)
	{
		altActivated = false;			
		AudioController.Play("Debuff");
		GlobalData.AltPower[powerNum] = 100;
		GlobalData.activeAltPower = numPower[GlobalData.PLAYER_CLASSNUM,powerNum];
		iconPower[powerNum].GetComponent<tk2dSprite>().color = Color.white;
		
		percentPower[powerNum].color = new Color(1, 1, 1, 0.0f);
	
        CursorParticle.SetActive(false);
    }		
	/// <summary>
	/// Clears the dice power state: hides its indicator and the cursor particle and lowers
	/// PowerSpell, which lifts the block checked by the alt powers above.
	/// </summary>
	void RestoreDicePower()
	{
		powerActivated.SetActive(false);
        CursorParticle.SetActive(false);
        AudioController.Play("Debuff");
		GlobalData.PowerSpell = false;
	}

	/// <summary>
	/// Computes the round's damage both ways and writes the breakdown texts. The mob's damage
	/// starts as the ceiled player attack minus mob defense plus bouncedamage (type 1 mobs add
	/// vsELEMENTS). The player's damage is mob attack minus ceiled player defense plus leechdamage.
	/// The modplay and modmob percentages are applied next, and the results land in mobdamages and
	/// playerdamages.
	/// </summary>
	void UpdateFightDetail(int modplay, int modmob)
	{
		int totalplay = Mathf.CeilToInt(GlobalData.PLAYER_ATTACK_TOTAL) - GlobalData.MOB_DEFENSE_TOTAL + bouncedamage;
		if(GlobalData.MOB_TYPE == 1)	
		{ 
			totalplay = Mathf.CeilToInt(GlobalData.PLAYER_ATTACK_TOTAL) + GlobalData.vsELEMENTS - GlobalData.MOB_DEFENSE_TOTAL + bouncedamage;	
		}
		int totalmob = GlobalData.MOB_ATTACK_TOTAL - Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL) + leechdamage;
		
		// These labels are only switched on here; nothing in this method hides them again.
		if(reUpPlayer) { reUpPlayerTxt.SetActive(true); }
		if(reUpMob) { reUpMobTxt.SetActive(true); }

		string leechText = string.Empty;
		if(leechdamage != 0)							
		{
			// The ^C prefix is an inline color tag for the text mesh, followed by an eight-digit
			// hex color.
			leechText = "^C15f2ddff" + "+" + leechdamage;
		}

		string bounceText = string.Empty;
		if(bouncedamage != 0)							
		{
			bounceText = "^C15f2ddff" + "+" + bouncedamage;
		}	
		// poison resistance
		int defensePlayer = Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL);
		// Poison resistance against type 4 mobs raises defense by 20%, with both parts rounded up:
		// defense 13.2 gives 14 + ceil(2.64) = 17.
		if(GlobalData.ResistPoison && GlobalData.MOB_TYPE == 4)
		{
			defensePlayer = Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL) + Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL * 20f / 100f);
			totalmob = GlobalData.MOB_ATTACK_TOTAL - defensePlayer + leechdamage;
		}	
		else if(GlobalData.MOB_TYPE == 3)
		{
			// Type 3 counts only the base defense and the equipment's, as in ResolveAttack.
			defensePlayer = Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE) + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP;
			totalmob = GlobalData.MOB_ATTACK_TOTAL - defensePlayer + leechdamage;
		}




		// The start text reads attack-defense=, with any bounce bonus appended in the highlight
		// color.
		playerDetailStart.text = Mathf.CeilToInt(GlobalData.PLAYER_ATTACK_TOTAL) + "-" + GlobalData.MOB_DEFENSE_TOTAL + bounceText + "=";
		// With an elemental bonus against a type 1 mob, the combined attack replaces the plain
		// value and is highlighted.
		if(GlobalData.MOB_TYPE == 1 & GlobalData.vsELEMENTS > 0)	
		{ 
			int attenim = Mathf.CeilToInt(GlobalData.PLAYER_ATTACK_TOTAL) + GlobalData.vsELEMENTS;
			playerDetailStart.text = "^C15f2ddff" + attenim + "^Cffffffff-" + GlobalData.MOB_DEFENSE_TOTAL + bounceText + "=";
		}
		playerDetailStart.Commit();
		// While mobAdvance is nonzero, both of the mob's breakdown lines are blanked.
		if(mobAdvance == 0)
		{
			mobDetailStart.text = GlobalData.MOB_ATTACK_TOTAL + "-" +  defensePlayer + leechText + "="; 
			mobDetailStart.Commit();
		}
		else
		{
			mobDetailStart.text = string.Empty;
			mobDetailStart.Commit();			
		}


		// Positive modifiers round the bonus up and negative ones round the penalty down, so
		// rounding always follows the modifier's sign: totalplay 15 with +20 gives 18, and with
		// -25 gives 15 + floor(-3.75) = 11.
		if(modplay > 0)
		{
			mobdamages = totalplay + Mathf.CeilToInt(totalplay * modplay / 100f); 
		}
		else
		{
			mobdamages = totalplay + Mathf.FloorToInt(totalplay * modplay / 100f); 
		}

		if(modmob > 0)
		{
			playerdamages = totalmob + Mathf.CeilToInt(totalmob * modmob / 100f);
		}
		else
		{
			playerdamages = totalmob + Mathf.FloorToInt(totalmob * modmob / 100f);
		}
		
		// reUpMob replaces whatever the modifiers gave with 10% of the mob's attack, rounded up:
		// attack 37 gives 4. An attack of 0 or less counts as 10, which gives 1.
		if(reUpMob) 
		{ 
			float attmob = GlobalData.MOB_ATTACK_TOTAL;
			if(GlobalData.MOB_ATTACK_TOTAL <= 0)
			{
				attmob = 10; 
			} 
			playerdamages = Mathf.CeilToInt(attmob * 10f / 100f);
		}
		// Same override for the player's side, based on the player's attack.
		if(reUpPlayer) 
		{ 
			float attplay = GlobalData.PLAYER_ATTACK_TOTAL;
			if(GlobalData.PLAYER_ATTACK_TOTAL <= 0)
			{ 
				attplay = 10; 
			}			
			mobdamages=Mathf.CeilToInt(attplay * 10f / 100f);
		}
	
		string mod = string.Empty;
		// The modifier suffix appears only for a nonzero modifier and shows the percentage
		// followed by the modified total.
		if(modplay < 0) { mod = "^Cd50000ff" + modplay + "%^Cfc971bff=" + mobdamages; }
		else if(modplay > 0) { mod = "^C00ff00ff" + "+" + modplay + "%^Cfc971bff=" + mobdamages; }
		string mof = string.Empty;
		if(modmob < 0) { mof = "^Cd50000ff" + modmob + "%^Cfc971bff=" + playerdamages; }
		else if(modmob > 0) { mof = "^C00ff00ff" + "+" + modmob + "%^Cfc971bff=" + playerdamages; }
		
		// The end text shows the unmodified total first, then the optional modifier suffix.
		playerDetailEnd.text = "^Cfc971bff" + totalplay + mod;
		playerDetailEnd.Commit();
		if(mobAdvance == 0)
		{
			mobDetailEnd.text = "^Cfc971bff" + totalmob + mof;
			mobDetailEnd.Commit();
		}
		else
		{
			mobDetailEnd.text = string.Empty;
			mobDetailEnd.Commit();			
		}
	}
	/// <summary>
	/// Redraws the areas stored in wizardEyeLocRogue. Each entry is split with chArray into a
	/// column and a row, and every dark tile within a Manhattan distance of 2 of it gets sprite 19:
	/// 13 cells, five on its row, three on each adjacent row and one two rows away. Tiles with no
	/// matching dark_col_row object are skipped, but an entry that int.Parse rejects throws.
	/// </summary>
	void retraceWizardEye()							
	{
		int locx=0; int locy=0; 
		int kcol = 0; int krow = 0;
		string[] strSplit2 = new string[] { "-", "-" };
		
		for(int i = 0; i < GlobalData.wizardEyeLocRogue.Count; i++)
		{
			strSplit2 = GlobalData.wizardEyeLocRogue[i].Split(chArray);	
			locx=int.Parse(strSplit2[0]);
			locy=int.Parse(strSplit2[1]);
			kcol = locx; krow = locy;
			GameObject dr = GameObject.Find("dark_" + kcol + "_" + krow);
			if(dr != null) { dr.GetComponent<tk2dSprite>().spriteId = 19; }	
			kcol = locx - 1;
			dr = GameObject.Find("dark_" + kcol + "_" + krow);
			if(dr != null) { dr.GetComponent<tk2dSprite>().spriteId = 19; }	
			kcol = locx - 2;
			dr = GameObject.Find("dark_" + kcol + "_" + krow);
			if(dr != null) { dr.GetComponent<tk2dSprite>().spriteId = 19; }	
			kcol = locx + 1;
			dr = GameObject.Find("dark_" + kcol + "_" + krow);
			if(dr != null) { dr.GetComponent<tk2dSprite>().spriteId = 19; }	
			kcol = locx + 2;
			dr = GameObject.Find("dark_" + kcol + "_" + krow);
			if(dr != null) { dr.GetComponent<tk2dSprite>().spriteId = 19; }	

			// Rows one step away cover columns -1 to +1; rows two steps away cover only the center
			// column.
			kcol = locx - 1; krow = locy + 1;
			dr = GameObject.Find("dark_" + kcol + "_" + krow);
			if(dr != null) { dr.GetComponent<tk2dSprite>().spriteId = 19; }	
			kcol = locx; krow = locy + 1;
			dr = GameObject.Find("dark_" + kcol + "_" + krow);
			if(dr != null) { dr.GetComponent<tk2dSprite>().spriteId = 19; }	
			kcol = locx + 1; krow = locy + 1;
			dr = GameObject.Find("dark_" + kcol + "_" + krow);
			if(dr != null) { dr.GetComponent<tk2dSprite>().spriteId = 19; }	
			kcol = locx; krow = locy + 2;
			dr = GameObject.Find("dark_" + kcol + "_" + krow);
			if(dr != null) { dr.GetComponent<tk2dSprite>().spriteId = 19; }	

			kcol = locx - 1; krow = locy - 1;
			dr = GameObject.Find("dark_" + kcol + "_" + krow);
			if(dr != null) { dr.GetComponent<tk2dSprite>().spriteId = 19; }	
			kcol = locx; krow = locy - 1;
			dr = GameObject.Find("dark_" + kcol + "_" + krow);
			if(dr != null) { dr.GetComponent<tk2dSprite>().spriteId = 19; }	
			kcol = locx + 1; krow = locy - 1;
			dr = GameObject.Find("dark_" + kcol + "_" + krow);
			if(dr != null) { dr.GetComponent<tk2dSprite>().spriteId = 19; }	
			kcol = locx; krow = locy - 2;
			dr = GameObject.Find("dark_" + kcol + "_" + krow);
			if(dr != null) { dr.GetComponent<tk2dSprite>().spriteId = 19; }	
		}		
	}	
	/// <summary>
	/// Toggles the inventory panel: the first call sets inventoryOn and slides the panel out with
	/// MoveOut, the next slides it back in.
	/// </summary>
	void CallInv()
	{
		if(!inventoryOn)
		{
	       inventoryOn = true;
		   InventoryObj.GetComponent<InventoryROGUE>().MoveOut();
		}
		else
		{
	       inventoryOn = false;
		   InventoryObj.GetComponent<InventoryROGUE>().MoveIn();		
		}
	}

	/// <summary>
	/// Rolls a drop for tile (x, y). Every roll uses Random.Range(1,11), which yields 1 to 10, so
	/// each proba value is a chance in ten. A drop happens with probaMob in ten, or always when
	/// rariMob is 3. ressort then picks equipment up to probaSpell, a potion up to probaPotion and
	/// a scroll above that, which gives 10%, 40% and 50% with the defaults.
	/// </summary>
	void DropLoot(int x, int y, int rariMob)
	{		
		AudioObject retour = AudioController.Play("Toggle"); 
		int probaMob = 1; int probaSpell = 1; int probaPotion = 5; 
		int probaRare = 1; int probaUnco = 4;
		// LevelReached index 1 sets the odds outside VOID and index 2 inside it; the two blocks
		// are otherwise identical.
		if(!GlobalData.VOID)
		{		
			// Below 32 no rare or uncommon equipment can drop; from 32 to 62 uncommon is 3 in ten;
			// from 63 rare is 1 in ten and uncommon the next 3.
			if(GlobalData.LevelReached[1] < 32)
			{
				probaRare = 0; probaUnco = 0;
				// Facing a mob above the player's level raises the drop, equipment and potion
				// odds, making equipment 20%, potions 40% and scrolls 40%.
				if(GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL)
				{
					probaMob = 2; probaSpell = 2; probaPotion = 6;
				}		
			}
			else if(GlobalData.LevelReached[1] < 63)
			{
				probaRare = 0; probaUnco = 3;
				if(GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL)
				{
				    probaUnco = 4;
					probaMob = 2; probaSpell = 2; probaPotion = 6;
				}			
			}
			else
			{
				probaRare = 1; probaUnco = 4;
				if(GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL)
				{
					probaMob = 2; probaSpell = 2; probaPotion = 6;
					// Rarity is checked against probaRare first, so uncommon here covers rolls 3
					// to 6, which is 40%.
					probaRare = 2; probaUnco = 6;
				}				
			}			
		}
		else
		{
			if(GlobalData.LevelReached[2] < 32)
			{
				probaRare = 0; probaUnco = 0;
				if(GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL)
				{
					probaMob = 2; probaSpell = 2; probaPotion = 6;
				}		
			}
			else if(GlobalData.LevelReached[2] < 63)
			{
				probaRare = 0; probaUnco = 3;
				if(GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL)
				{
				    probaUnco = 4;
					probaMob = 2; probaSpell = 2; probaPotion = 6;
				}			
			}
			else
			{
				probaRare = 1; probaUnco = 4;
				if(GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL)
				{
					probaMob = 2; probaSpell = 2; probaPotion = 6;
					probaRare = 2; probaUnco = 6;
				}				
			}		
		}	
		if(rariMob == 3) { probaMob = 5; }

		int resmob = Random.Range(1,11);
		// rariMob 3 always takes this branch.
		if(resmob <= probaMob || rariMob == 3)	// on obtient un loot			
		{
			int ressort = Random.Range(1,11);
			if(ressort <= probaSpell) // EQUIPMENT SHOW
			{
				int resrari = Random.Range(1,11);
				int indexobj;
				int randy;

				if(resrari <= probaRare)
				{
					// With an empty to-find list, any entry of the class pool can be picked;
					// otherwise a to-find entry is picked and used as an index into the pool, so
					// only those pool entries can drop.
					if(lootrareToFind.Count == 0)
					{
						randy = Random.Range(0,InventoryROGUE.poolRareClass.Count);
						indexobj = (int)InventoryROGUE.poolRareClass[randy];

					}
					else
					{
						randy = Random.Range(0,lootrareToFind.Count);
						indexobj = (int)InventoryROGUE.poolRareClass[lootrareToFind[randy]];
					}
				}
				else if(resrari <= probaUnco)
				{
					if(lootuncoToFind.Count == 0)
					{
						randy = Random.Range(0,InventoryROGUE.poolUncommonClass.Count);
						indexobj =  (int)InventoryROGUE.poolUncommonClass[(int)randy];
					}
					else
					{
						randy = Random.Range(0,lootuncoToFind.Count);
						indexobj =   (int)InventoryROGUE.poolUncommonClass[(int)lootuncoToFind[(int)randy]];
					}
				}
				else
				{
					if(lootcommonToFind.Count == 0)
					{
						randy = Random.Range(0,InventoryROGUE.poolCommonClass.Count);
						indexobj =  (int)InventoryROGUE.poolCommonClass[(int)randy];
					}
					else
					{
						randy = Random.Range(0,lootcommonToFind.Count);
						indexobj =   (int)InventoryROGUE.poolCommonClass[(int)lootcommonToFind[(int)randy]];
					}
				}

				// The prefab folder tier follows the dungeon mini-zone, capped at 4; the file name
				// joins the item's type, rarity and id.
				int dun = GlobalData.DUNGEON_MINIZONE;
				if(dun > 4)	{ dun = 4; }
				objectsLayer[x,y] = Instantiate(Resources.Load("Prefabs/Drop/Tier" + dun + "/Drop" + InventoryROGUE.equip[indexobj].type + 
				InventoryROGUE.equip[indexobj].rarity + InventoryROGUE.equip[indexobj].id) as GameObject, transform.position, transform.rotation) as GameObject; 
				// Tiles are 64 units apart, and z is calcZ for the tile plus 1.
				objectsLayer[x,y].transform.position = new Vector3(x * 64, y * 64, GlobalData.calcZ(x,y)+1);	

		    	// The save string records the drop kind (24 for equipment, 25 for potions, 26 for
		    	// scrolls here) and the item index, and MarkPosition flags the tile in world.
		    	LevelData.dataObjectsLayer[x,y] = "ITEM-24-" + indexobj + "-0-0-0-0-0";		
				world.MarkPosition(new Point3D(x, y, 0), true);
			}
			else if(ressort <= probaPotion) // POTION SHOW
			{
				// Potion ids run from 1 to 6 plus officialDone. Unknown ones spawn the generic
				// prefab 0, but the save string still stores the real id.
				int resitem = Random.Range(1,(7 + GlobalData.officialDone));
				if(!GlobalData.KnownPotionsRogue[resitem-1])
				{
					objectsLayer[x,y] = Instantiate(Resources.Load("Prefabs/Drop/DropPotion0") as GameObject, transform.position, transform.rotation) as GameObject;
				}
				else
				{
            		objectsLayer[x,y] = Instantiate(Resources.Load("Prefabs/Drop/DropPotion" + resitem) as GameObject, transform.position, transform.rotation) as GameObject;
				}
				objectsLayer[x,y].transform.position = new Vector3(x * 64, y * 64, GlobalData.calcZ(x,y)+1);

		    	LevelData.dataObjectsLayer[x,y] = "ITEM-25-" + resitem + "-0-0-0-0-0";		
				world.MarkPosition(new Point3D(x, y, 0), true);				
			}
			else // SCROLL SHOW
			{
				// Scroll ids run from 1 to 30; KnownScrollsRogue is indexed from 0, hence
				// resitem-1.
				int resitem = Random.Range(1,31);
				if(!GlobalData.KnownScrollsRogue[resitem-1])
				{
					objectsLayer[x,y] = Instantiate(Resources.Load("Prefabs/Drop/DropScroll0") as GameObject, transform.position, transform.rotation) as GameObject;
				}
				else
				{
				   objectsLayer[x,y] = Instantiate(Resources.Load("Prefabs/Drop/DropScroll" + resitem) as GameObject, transform.position, transform.rotation) as GameObject;	
				}
				
				objectsLayer[x,y].transform.position = new Vector3(x * 64, y * 64, GlobalData.calcZ(x,y)+1);

		    	LevelData.dataObjectsLayer[x,y] = "ITEM-26-" + resitem + "-0-0-0-0-0";		
				world.MarkPosition(new Point3D(x, y, 0), true);
			}
		}
	}

	/// <summary>
	/// Shakes the hit target when animations are on. DOTween.Complete on the shared id first
	/// finishes any earlier hit tween so repeated hits do not stack offsets, and the scale is reset
	/// to 1 before punching. Both punches last 0.4s with 50 vibrations and elasticity 1.
	/// </summary>
	void AnimeHit(GameObject target)
	{
		if(GlobalData.ShowAnim && target != null)
		{
            DOTween.Complete("HitPlayer");
			target.transform.localScale = new Vector3(1f,1f,1f);
			target.transform.DOPunchPosition(new Vector3(4,-10,0), 0.4f, 50, 1, false).SetId("HitPlayer");
            target.transform.DOPunchScale(new Vector3(0.1f,0.2f,0f), 0.4f, 50, 1).SetId("HitPlayer");
		}
	}
	/// <summary>
	/// Same as AnimeHit with its own tween id, but the scale is not reset first.
	/// </summary>
	void AnimeHitMob(GameObject target)
	{
		if(GlobalData.ShowAnim && target != null)
		{
            DOTween.Complete("HitMob");
			target.transform.DOPunchPosition(new Vector3(4,-10,0), 0.4f, 50, 1, false).SetId("HitMob");
            target.transform.DOPunchScale(new Vector3(0.1f,0.2f,0f), 0.4f, 50, 1).SetId("HitMob");
		}
	}

	/// <summary>
	/// Activates every hidden object tagged as one of the three trap kinds; other hidden objects
	/// keep their state.
	/// </summary>
	public void ShowAllTraps()							
	{
		for(int t = 0; t < listHidden.Count; t++)
		{
			if(listHidden[t].obj != null)
			{
				if(listHidden[t].obj.tag == "NaturalTrap" || listHidden[t].obj.tag == "DivineTrap" || listHidden[t].obj.tag == "MagicalTrap")
				{
					listHidden[t].obj.SetActive(true);
				} 				
			}
		}		
	}	
	/// <summary>
	/// Restores trap visibility after ShowAllTraps. A trap stays visible if seeTRAPS is set or the
	/// player's class matches its kind (1 natural, 2 divine, 3 magical). Every other object in
	/// listHidden, trap or not, is deactivated.
	/// </summary>
	public void UnShowAllTraps()							
	{
		for(int t = 0; t < listHidden.Count; t++)
		{
			if(listHidden[t].obj != null)
			{
				if(listHidden[t].obj.tag == "NaturalTrap" & (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 1))
				{
					listHidden[t].obj.SetActive(true);
				} 					
				else if(listHidden[t].obj.tag == "DivineTrap" & (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 2))
				{
					listHidden[t].obj.SetActive(true);
				}
				else if(listHidden[t].obj.tag == "MagicalTrap" & (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 3))
				{
					listHidden[t].obj.SetActive(true);
				}
				else
				{
					listHidden[t].obj.SetActive(false);
				}
			}
		}		
	}

	/// <summary>
	/// Fires the weapon's power. ok marks a refusal: the power is refused while the charge is under
	/// 3, and also when cantRun is set and the power is -2, 1 or 8. On success the mini icon is
	/// hidden, activePower takes the power unless it is -2, LaunchSpell2 runs and the charge
	/// restarts at 0.
	/// </summary>
	public void UseWeapon()
    {
        bool ok = false;
        if (GlobalData.weaponCharge < 3) { ok = true; }
        if (cantRun && (GlobalData.weaponPower == -2 || GlobalData.weaponPower == 1 || GlobalData.weaponPower == 8)) { ok = true; }

        if (!ok)
        {
            miniPower[0].SetActive(false);
			if(GlobalData.weaponPower != -2) { GlobalData.activePower = GlobalData.weaponPower; }
            LaunchSpell2(GlobalData.weaponPower, false);
            GlobalData.weaponCharge = 0;            
        }
		else
		{	
			AudioController.Play("FireOff");
		}
    }
    /// <summary>
    /// Same rules as UseWeapon, applied to the armor power and mini icon 1.
    /// </summary>
    public void UseArmor()
    {
        bool ok = false;
        if (GlobalData.armorCharge < 3) { ok = true; }
        if (cantRun && (GlobalData.armorPower == -2 || GlobalData.armorPower == 1 || GlobalData.armorPower == 8)) { ok = true; }

        if (!ok)
        {
            miniPower[1].SetActive(false);
			if(GlobalData.armorPower != -2) { GlobalData.activePower = GlobalData.armorPower; }
            LaunchSpell2(GlobalData.armorPower, false);
            GlobalData.armorCharge = 0;            
        }
		else
		{	
			AudioController.Play("FireOff");
		}		
    }
    /// <summary>
    /// Same rules as UseWeapon, applied to the accessory power and mini icon 2.
    /// </summary>
    public void UseAccessory()
    {
        bool ok = false;
        if (GlobalData.accessoryCharge < 3) { ok = true; }
        if (cantRun && (GlobalData.accessoryPower == -2 || GlobalData.accessoryPower == 1 || GlobalData.accessoryPower == 8)) { ok = true; }

        if (!ok)
        {
            miniPower[2].SetActive(false);
			if(GlobalData.accessoryPower != -2) { GlobalData.activePower = GlobalData.accessoryPower; }
            LaunchSpell2(GlobalData.accessoryPower, false);
            GlobalData.accessoryCharge = 0;
        }
		else
		{	
			AudioController.Play("FireOff");
		}
    }
}
