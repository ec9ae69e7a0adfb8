/*
 * Runs the campaign's alternate class powers and equipment powers, builds the fight preview text,
 * rolls loot drops, and redraws vision and trap visibility. LaunchAltEscape handles slot 1 and
 * LaunchAltAction handles slot 2. Each one checks the shared GlobalData spell flags (WallSpell,
 * IceSpell, PowerSpell, PowerSpellAttack) and the fields cantRun and inFight. It then arms an
 * effect, resolves it at once, or cancels it. A spent slot goes through ValidateAlt, which empties
 * its charge, and a cancelled one goes through UnValidateAlt, which refills it. UpdateFightDetail
 * stores the previewed damage in mobdamages and playerdamages. The Use methods need a charge of at
 * least 3 before they hand the power to LaunchSpell2.
 */
using UnityEngine;
using DG.Tweening;

public partial class GameManagerCAMPAIGN : MonoBehaviour
{
	
	/// <summary>
	/// Handles slot 1. Cases 6, 10 and 17 work as toggles: with no spell pending they arm the
	/// power, and otherwise they clear PowerSpell and refund the slot. That refund also happens
	/// when only a wall or ice spell was pending. Cases 14 and 19 resolve immediately and play a
	/// refusal sound instead of cancelling. Any other number does nothing.
	/// </summary>
	void LaunchAltEscape(int numPower)
	{
		switch(numPower)
		{
		case 6:
			if(GlobalData.WallSpell==false & GlobalData.IceSpell==false & GlobalData.PowerSpell==false)
			{
				altPowerAnim2.SetActive(true);
				AudioController.Play("CastSpell");
				GlobalData.PowerSpell =true;
				if(GlobalData.showCursorEffect==true)
				{
					ShowParticle(13);
				}
				ValidateAlt(1);
				// While cantRun is set, the effect is not left armed for a later target. It
				// resolves at once on the mob's stored cell.
				if(cantRun==true)
				{
					ResolveShieldRush(GlobalData.MOB_LOCX,GlobalData.MOB_LOCY);
				}
			}
			else 
			{
				altPowerAnim2.SetActive(false);
				GlobalData.PowerSpell =false;
				ResetPower();
				UnValidateAlt(1);
			}
		break;
		
		case 10:
			if(GlobalData.WallSpell==false & GlobalData.IceSpell==false & GlobalData.PowerSpell==false)
			{
				altPowerAnim2.SetActive(true);
				AudioController.Play("CastSpell");
				GlobalData.PowerSpell =true;
				if(GlobalData.showCursorEffect==true)
				{
					ShowParticle(15);
				}
				ValidateAlt(1);
				if(cantRun==true)
				{
					ResolveTumble(GlobalData.MOB_LOCX,GlobalData.MOB_LOCY);
				}
			}
			else
			{
				altPowerAnim2.SetActive(false);
				GlobalData.PowerSpell =false;
				ResetPower();
				UnValidateAlt(1);
			}
		break;
		
		case 14:
			if(GlobalData.WallSpell==false & GlobalData.IceSpell==false & GlobalData.PowerSpell==false)
			{
				altPowerAnim2.SetActive(true);
				AudioController.Play("Benediction");
				ValidateAlt(1);
				ResolvePeace();
			}
			else 
			{
				AudioController.Play("NotGood");
			}
		break;
		
		case 17:
			if(GlobalData.WallSpell==false & GlobalData.IceSpell==false & GlobalData.PowerSpell==false)
			{
				altPowerAnim2.SetActive(true);
				// Teleport only raises its flag and stays armed, even while cantRun is set.
				GlobalData.POWER_Teleport=true;
				AudioController.Play("CastSpell");
				if(GlobalData.showCursorEffect==true)
				{
					ShowParticle(20);
				}
				GlobalData.PowerSpell = true;
				ValidateAlt(1);
			}
			else 
			{
				altPowerAnim2.SetActive(false);
				GlobalData.PowerSpell =false;
				ResetPower();
				UnValidateAlt(1);
			}
		break;
		
		case 19: 
			if(GlobalData.WallSpell==false & GlobalData.IceSpell==false & GlobalData.PowerSpell==false)
			{
				GlobalData.POWER_Vanish=true;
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
/// Handles slot 2. Cases 9, 16 and 20 arm an attack out of combat, deal direct damage in combat,
/// and otherwise cancel. The branch order matters: if PowerSpellAttack is already set during a
/// fight, the direct-damage branch runs instead of the cancel.
/// </summary>
void LaunchAltAction(int numPower)
{
	switch(numPower)
	{
		case 8:
		// Both regen branches do the same thing. Together they refuse only when PowerSpell is set,
		// or when cantRun is set outside a fight. Regen lasts 4 rounds.
		if(GlobalData.PowerSpell==false & cantRun==false)
		{
			GlobalData.POWER_Regen=true;
			GlobalData.POWER_RegenRound=4;
			AudioController.Play("CastSpell");
			altPowerAnim3.SetActive(true);
			ValidateAlt(2); 
		}
		else if(GlobalData.PowerSpell==false & inFight==true)
		{
			GlobalData.POWER_Regen=true;
			GlobalData.POWER_RegenRound=4;
			AudioController.Play("CastSpell");
			altPowerAnim3.SetActive(true);
			ValidateAlt(2);
		}
		else 
		{
			AudioController.Play("NotGood");
		}
		break;
		
		case 9:
			if(GlobalData.WallSpell==false & GlobalData.IceSpell==false & GlobalData.PowerSpell==false & GlobalData.PowerSpellAttack==false & cantRun==false)
			{
				GlobalData.POWER_Shot=true;
				altPowerAnim3.SetActive(true);
				AudioController.Play("CastSpell");
				GlobalData.PowerSpellAttack=true;
				if(GlobalData.showCursorEffect==true)
				{
					ShowParticle(14);
				}
				ValidateAlt(2);
			}
			else if(GlobalData.PowerSpell==false & inFight==true)
			{
				AudioController.Play("PowerSpell");
				// Damage is 20% of 30% of the mob's maximum life, rounded up at each step. For
				// example, a maximum of 95 gives ceil(28.5)=29, then ceil(5.8)=6.
				int damages = Mathf.CeilToInt((30f*GlobalData.MOB_LIFEMAX)/100f);
				damages = Mathf.CeilToInt((damages*20f)/100f);
				GlobalData.MOB_LIFE-=damages;
				myUI.ShowMobDamages(damages);
				// A kill refreshes the life display and removes the mob. Otherwise the health
				// bar's y scale becomes 100 times the remaining fraction, so 60 of 100 life gives
				// 60. Multiplying by 1f forces float division.
				if(GlobalData.MOB_LIFE<=0)
				{
					myUI.UpdateLifeMob();
					KillTheMob();
				}
				else 
				{
					ModifLifeMob(damages);
					tk2dSprite barrelMonster2 = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
					barrelMonster2.scale = new Vector3(100,(((GlobalData.MOB_LIFE*1f)/(GlobalData.MOB_LIFEMAX*1f))*1f)*100,100);
				}
				ValidateAlt(2);
				ResetPower();
			}
			else 
			{
				altPowerAnim3.SetActive(false);
				GlobalData.PowerSpellAttack=false;
				ResetPower();
				UnValidateAlt(2);
			}
		break;
		
		case 13:
			if(GlobalData.WallSpell==false & GlobalData.IceSpell==false & GlobalData.PowerSpell==false & cantRun==false)
			{
				// Divine light is spent right away rather than toggled. It clears activePower,
				// puts the mini icons back, dims the spell button and changes the selected-spell
				// sprite.
				GlobalData.POWER_DivineLight=true;
				AudioController.Play("CastSpell");
				GlobalData.activePower=0;
				placeBackMini();
				SpellButton.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.2f);
				SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
				ValidateAlt(2);
				// ValidateAlt has just set altActivated, so this line clears it again and leaves
				// no alt power counted as active.
				altActivated=false;
			}
			else if(GlobalData.PowerSpell==false & inFight==true & GlobalData.MOB_TYPE==5)
			{
				AudioController.Play("PowerSpell");
				int damages = Mathf.CeilToInt((50f*GlobalData.MOB_LIFEMAX)/100f);
				damages = Mathf.CeilToInt((damages*20f)/100f);
				GlobalData.MOB_LIFE-=damages;
				myUI.ShowMobDamages(damages);
				if(GlobalData.MOB_LIFE<=0)
				{
					myUI.UpdateLifeMob();
					KillTheMob();
				}
				else 
				{
					ModifLifeMob(damages);
					tk2dSprite barrelMonster2 = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
					barrelMonster2.scale = new Vector3(100,(((GlobalData.MOB_LIFE*1f)/(GlobalData.MOB_LIFEMAX*1f))*1f)*100,100);
				}
				ValidateAlt(2);
				ResetPower();
			}
			else
			{
				AudioController.Play("NotGood");
			}
		break;
		
		case 16: 
			if(GlobalData.WallSpell==false & GlobalData.IceSpell==false & GlobalData.PowerSpell==false & GlobalData.PowerSpellAttack==false & cantRun==false)
			{	
				GlobalData.POWER_FireMissile=true;	
				altPowerAnim3.SetActive(true);
				AudioController.Play("CastSpell");
				if(GlobalData.showCursorEffect==true)
				{
					ShowParticle(19);
				}
				GlobalData.PowerSpellAttack=true;
				ValidateAlt(2);
			}
			else if(GlobalData.PowerSpell==false & inFight==true)
			{
				AudioController.Play("PowerSpell");
				int damages = Mathf.CeilToInt((40f*GlobalData.MOB_LIFEMAX)/100f);
				damages = Mathf.CeilToInt((damages*20f)/100f);
				GlobalData.MOB_LIFE-=damages;
				myUI.ShowMobDamages(damages);
				if(GlobalData.MOB_LIFE<=0)
				{
					myUI.UpdateLifeMob();
					KillTheMob();
				}
				else 
				{
					ModifLifeMob(damages);
					tk2dSprite barrelMonster2 = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
					barrelMonster2.scale = new Vector3(100,(((GlobalData.MOB_LIFE*1f)/(GlobalData.MOB_LIFEMAX*1f))*1f)*100,100);
				}
				ValidateAlt(2);
				ResetPower();
			}
			else 
			{
				altPowerAnim3.SetActive(false);
				GlobalData.PowerSpellAttack=false;
				ResetPower();
				UnValidateAlt(2);
			}
		break;
		
		case 20:
			if(GlobalData.WallSpell==false & GlobalData.IceSpell==false & GlobalData.PowerSpell==false & GlobalData.PowerSpellAttack==false & cantRun==false)
			{	
				GlobalData.POWER_BackStab=true;	
				altPowerAnim3.SetActive(true);
				AudioController.Play("CastSpell");
				if(GlobalData.showCursorEffect==true)
				{
					ShowParticle(21);
				}
				GlobalData.PowerSpellAttack=true;
				ValidateAlt(2);
			}
			else if(GlobalData.PowerSpell==false & inFight==true)
			{
				AudioController.Play("PowerSpell");
				int damages = Mathf.CeilToInt((40f*GlobalData.MOB_LIFEMAX)/100f);
				damages = Mathf.CeilToInt((damages*20f)/100f);
				GlobalData.MOB_LIFE-=damages;
				myUI.ShowMobDamages(damages);
				if(GlobalData.MOB_LIFE<=0)
				{
					myUI.UpdateLifeMob();
					KillTheMob();
				}
				else 
				{
					ModifLifeMob(damages);
					tk2dSprite barrelMonster2 = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
					barrelMonster2.scale = new Vector3(100,(((GlobalData.MOB_LIFE*1f)/(GlobalData.MOB_LIFEMAX*1f))*1f)*100,100);
				}
				ValidateAlt(2);
				ResetPower();
			}
			else 
			{
				altPowerAnim3.SetActive(false);
				GlobalData.PowerSpellAttack=false;
				ResetPower();
				UnValidateAlt(2);
			}
		break;
	}
}

/// <summary>
/// Marks slot powerNum as spent. Its charge drops to 0, and activeAltPower is read from the
/// class-level numPower table by player class and slot (not the launch methods' parameter). The
/// icon is dimmed to alpha 0.2 and the label shows "0%".
/// </summary>
void ValidateAlt(int powerNum)
{
	altActivated=true; 
	AudioController.Play("Spell");
	GlobalData.AltPower[powerNum]=0;
	GlobalData.activeAltPower=numPower[GlobalData.PLAYER_CLASSNUM,powerNum];
	iconPower[powerNum].GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.2f);
	percentPower[powerNum].color = Color.white;
	percentPower[powerNum].text = ""+GlobalData.AltPower[powerNum]+"%";
	percentPower[powerNum].Commit();
}

/// <summary>
/// Undoes ValidateAlt. The charge goes back to 100 and the icon returns to full white. The label is
/// hidden through zero alpha, not rewritten, and any cursor particle is turned off.
/// </summary>
void UnValidateAlt(int powerNum)
{
	altActivated=false;
	AudioController.Play("Debuff");
	GlobalData.AltPower[powerNum]=100;
	GlobalData.activeAltPower=numPower[GlobalData.PLAYER_CLASSNUM,powerNum];
	iconPower[powerNum].GetComponent<tk2dSprite>().color = Color.white;
	percentPower[powerNum].color = new Color(1f,1f,1f,0f);
	CursorParticle.SetActive(false);
}

/// <summary>
/// Clears a pending power spell and hides its indicator and cursor particle. It does not touch the
/// alt-slot charges.
/// </summary>
void RestoreDicePower()
{
	powerActivated.SetActive(false);
	CursorParticle.SetActive(false);
	AudioController.Play("Debuff");
	GlobalData.PowerSpell = false;
}

/// <summary>
/// modplay and modmob are percentage modifiers on the player's and the mob's base hits. The method
/// stores the results in mobdamages and playerdamages and writes before/after breakdowns into the
/// four detail labels, using inline colour tags.
/// </summary>
void UpdateFightDetail(int modplay, int modmob)
{
	// The player's base hit is rounded-up attack minus mob defence plus bouncedamage. MOB_TYPE 1
	// also adds vsELEMENTS. The mob's base hit mirrors this, with leechdamage added.
	int yourDamageStart = Mathf.CeilToInt(GlobalData.PLAYER_ATTACK_TOTAL)-GlobalData.MOB_DEFENSE_TOTAL+bouncedamage;
	if(GlobalData.MOB_TYPE==1)
	{
		yourDamageStart = Mathf.CeilToInt(GlobalData.PLAYER_ATTACK_TOTAL)+GlobalData.vsELEMENTS-GlobalData.MOB_DEFENSE_TOTAL+bouncedamage;
	}
	int hisDamageStart = GlobalData.MOB_ATTACK_TOTAL - Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL)+leechdamage;
	if(reUpPlayer) {reUpPlayerTxt.SetActive(true); }
	if(reUpMob) {reUpMobTxt.SetActive(true); }
	string addedleech=string.Empty;
	if(leechdamage!=0) { addedleech = "^C15f2ddff+"+leechdamage; }
	
	string addedbounce=string.Empty;
	if(bouncedamage!=0) { addedbounce = "^C15f2ddff+"+bouncedamage; }
	
	int defensePlayer = Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL);
	if(GlobalData.ResistPoison==true && GlobalData.MOB_TYPE==4)
	{
		// Poison resistance against MOB_TYPE 4 adds 20% of defence, rounded up, to the defence
		// shown and to the mob's hit. For example, defence 10 counts as 12.
		defensePlayer = Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL)+Mathf.CeilToInt((GlobalData.PLAYER_DEFENSE_TOTAL*20f)/100f);
		hisDamageStart = GlobalData.MOB_ATTACK_TOTAL - defensePlayer+leechdamage;
	}
	else if(GlobalData.MOB_TYPE==3)
	{
		// MOB_TYPE 3 counts only the base defence and the equipment's, as in ResolveAttack.
		defensePlayer = Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE)+GlobalData.PLAYER_DEFENSE_BONUS_EQUIP;
		hisDamageStart = GlobalData.MOB_ATTACK_TOTAL - defensePlayer+leechdamage;
	}
	
	playerDetailStart.text = Mathf.CeilToInt(GlobalData.PLAYER_ATTACK_TOTAL)+"-"+GlobalData.MOB_DEFENSE_TOTAL+addedbounce+"=";
	if(GlobalData.MOB_TYPE==1 & GlobalData.vsELEMENTS>0)
	{
		int buffFire = Mathf.CeilToInt(GlobalData.PLAYER_ATTACK_TOTAL)+GlobalData.vsELEMENTS;
		playerDetailStart.text = "^C15f2ddff"+buffFire+"^Cffffffff-"+GlobalData.MOB_DEFENSE_TOTAL+addedbounce+"=";
	}
	playerDetailStart.Commit();
	if(mobAdvance==0)
	{
		mobDetailStart.text = GlobalData.MOB_ATTACK_TOTAL+"-"+defensePlayer+addedleech+"=";
		mobDetailStart.Commit();
	}
	else
	{
		mobDetailStart.text = string.Empty;
		mobDetailStart.Commit();
	}
	
	
	// Positive modifiers round up and negative ones round down, so both favour the larger change.
	// For a base of 15: +30 gives 15+ceil(4.5)=20, and -30 gives 15+floor(-4.5)=10. The product
	// base*mod is taken as an int before dividing by 100f.
	if(modplay>0)
	{
		mobdamages = (yourDamageStart+Mathf.CeilToInt(yourDamageStart*modplay/100f));
	}
	else
	{
		mobdamages = (yourDamageStart+Mathf.FloorToInt(yourDamageStart*modplay/100f));
	}
	
	if(modmob>0)
	{
		playerdamages = (hisDamageStart+Mathf.CeilToInt(hisDamageStart*modmob/100f));
	}
	else 
	{
		playerdamages = (hisDamageStart+Mathf.FloorToInt(hisDamageStart*modmob/100f));
	}
	
	// A reUp flag replaces the result with 10% of the attacker's attack, rounded up. Attack 25
	// gives 3. An attack of 0 or less is treated as 10, which gives 1.
	if(reUpMob)
	{
		float upattack = GlobalData.MOB_ATTACK_TOTAL;
		if(GlobalData.MOB_ATTACK_TOTAL<=0)
		{
			upattack=10f;
		}
		playerdamages = Mathf.CeilToInt((upattack*10)/100);
	}
	if(reUpPlayer)
	{
		float upattacking = GlobalData.PLAYER_ATTACK_TOTAL;
		if(GlobalData.PLAYER_ATTACK_TOTAL<=0f)
		{
			upattacking=10f;
		}
		mobdamages = Mathf.CeilToInt((upattacking*10)/100);
	}
	
	string middleModPlay;
	string middleModMob;
	// With a zero modifier the label shows only the base hit, with no percent or result part.
	if(modplay<0) { middleModPlay = "^Cd50000ff"+modplay+"%^Cfc971bff="+mobdamages; }
	else if(modplay>0) { middleModPlay = "^C00ff00ff+"+modplay+"%^Cfc971bff="+mobdamages; }
	else { middleModPlay = string.Empty; }
	
	if(modmob<0) { middleModMob = "^Cd50000ff"+modmob+"%^Cfc971bff="+playerdamages; }
	else if(modmob>0) { middleModMob = "^C00ff00ff+"+modmob+"%^Cfc971bff="+playerdamages; }
	else { middleModMob = string.Empty; }
	
	playerDetailEnd.text = "^Cfc971bff"+yourDamageStart+middleModPlay;
	playerDetailEnd.Commit();
	// While mobAdvance is non-zero the mob's labels are blanked, but playerdamages is still
	// computed above.
	if(mobAdvance==0)
	{
		mobDetailEnd.text = "^Cfc971bff"+hisDamageStart+middleModMob;
		mobDetailEnd.Commit();
	}
	else
	{
		mobDetailEnd.text = string.Empty;
		mobDetailEnd.Commit();
	}
}

/// <summary>
/// Reveals the fog around each stored wizard-eye point. Every entry is an "x", "y" pair split on
/// chArray. Each point sets sprite 19 on the "dark_x_y" tiles within a Manhattan distance of 2,
/// which is 13 cells. Tiles with no object of that name are skipped. An entry that is not two
/// integers makes int.Parse throw.
/// </summary>
void retraceWizardEye()
{
	int arg0;
	int arg1;
	int dataX=0;
	int dataY=0;
	string[] Values = new string[2];
	
	for(int i=0;i<GlobalData.wizardEyeLocCampaign.Count;i++)
	{
		Values = GlobalData.wizardEyeLocCampaign[i].Split(chArray);
		
		arg0=int.Parse(Values[0]);
		arg1=int.Parse(Values[1]);
		
		dataX = arg0;
		dataY = arg1;
		
		GameObject CaseOn = GameObject.Find("dark_" + dataX + "_" + dataY);
		if(CaseOn != null)
		{
			CaseOn.GetComponent<tk2dSprite>().spriteId=19;
		}
		dataX = arg0-1;
		CaseOn = GameObject.Find("dark_" + dataX + "_" + dataY);
		if(CaseOn != null)
		{
			CaseOn.GetComponent<tk2dSprite>().spriteId=19;
		}
		dataX = arg0-2;
		CaseOn = GameObject.Find("dark_" + dataX + "_" + dataY);
		if(CaseOn != null)
		{
			CaseOn.GetComponent<tk2dSprite>().spriteId=19;
		}
		dataX = arg0+1;
		CaseOn = GameObject.Find("dark_" + dataX + "_" + dataY);
		if(CaseOn != null)
		{
			CaseOn.GetComponent<tk2dSprite>().spriteId=19;
		}
		dataX = arg0+2;
		CaseOn = GameObject.Find("dark_" + dataX + "_" + dataY);
		if(CaseOn != null)
		{
			CaseOn.GetComponent<tk2dSprite>().spriteId=19;
		}
		dataX = arg0-1;
		dataY = arg1+1;
		CaseOn = GameObject.Find("dark_" + dataX + "_" + dataY);
		if(CaseOn != null)
		{
			CaseOn.GetComponent<tk2dSprite>().spriteId=19;
		}
		dataX = arg0;
		dataY = arg1+1;
		CaseOn = GameObject.Find("dark_" + dataX + "_" + dataY);
		if(CaseOn != null)
		{
			CaseOn.GetComponent<tk2dSprite>().spriteId=19;
		}
		dataX = arg0+1;
		dataY = arg1+1;
		CaseOn = GameObject.Find("dark_" + dataX + "_" + dataY);
		if(CaseOn != null)
		{
			CaseOn.GetComponent<tk2dSprite>().spriteId=19;
		}
		dataX = arg0;
		dataY = arg1+2;
		CaseOn = GameObject.Find("dark_" + dataX + "_" + dataY);
		if(CaseOn != null)
		{
			CaseOn.GetComponent<tk2dSprite>().spriteId=19;
		}
		dataX = arg0-1;
		dataY = arg1-1;
		CaseOn = GameObject.Find("dark_" + dataX + "_" + dataY);
		if(CaseOn != null)
		{
			CaseOn.GetComponent<tk2dSprite>().spriteId=19;
		}
		dataX = arg0;
		dataY = arg1-1;
		CaseOn = GameObject.Find("dark_" + dataX + "_" + dataY);
		if(CaseOn != null)
		{
			CaseOn.GetComponent<tk2dSprite>().spriteId=19;
		}
		dataX = arg0+1;
		dataY = arg1-1;
		CaseOn = GameObject.Find("dark_" + dataX + "_" + dataY);
		if(CaseOn != null)
		{
			CaseOn.GetComponent<tk2dSprite>().spriteId=19;
		}
		dataX = arg0;
		dataY = arg1-2;
		CaseOn = GameObject.Find("dark_" + dataX + "_" + dataY);
		if(CaseOn != null)
		{
			CaseOn.GetComponent<tk2dSprite>().spriteId=19;
		}
	}
}

	
/// <summary>
/// Toggles inventoryOn. Turning it on calls MoveOut and turning it off calls MoveIn.
/// </summary>
void CallInv()
{
	if(inventoryOn==false)
	{
		inventoryOn = true;
		InventoryObj.GetComponent<InventoryCAMPAIGN>().MoveOut();
	}
	else 
	{
		inventoryOn = false;
		InventoryObj.GetComponent<InventoryCAMPAIGN>().MoveIn();
	}
}

/// <summary>
/// Rolls one drop at cell (x,y). Each chance is a count out of 10, because Random.Range(1,11)
/// yields 1 to 10.
/// </summary>
void DropLoot(int x, int y, int rariMob)
{
	AudioObject testaudio= AudioController.Play("Toggle");
	
	int commonChance = 1;
	int itemChance = 1;
	int chancePOTION = 5;
	int rareChance = 1;
	int uncoChance = 4;
	
	// The progress tier comes from LevelReached[1] in the normal dungeon and LevelReached[2] in
	// the Void. Below 32, items are always common. Below 63, 30% are uncommon. Above that, 10% are
	// rare and 30% uncommon. A mob above the player's level raises the drop, item and potion odds,
	// plus the uncommon and rare odds in the higher tiers.
	if(GlobalData.VOID==false)
	{
	if(GlobalData.LevelReached[1]<32)
	{
		rareChance = 0; 
		uncoChance=0;
		if(GlobalData.PLAYER_LEVEL<GlobalData.MOB_REALLEVEL)
		{
			commonChance=2;
			itemChance=2; 
			chancePOTION=6;
		}
	}
	else if(GlobalData.LevelReached[1]<63)
	{	
		rareChance = 0; 
		uncoChance=3;
		if(GlobalData.PLAYER_LEVEL<GlobalData.MOB_REALLEVEL)
		{
			uncoChance=4;
			commonChance=2;
			itemChance=2;
			chancePOTION=6;
		}
	}
	else
	{
		rareChance = 1; 
		uncoChance=4;
		if(GlobalData.PLAYER_LEVEL<GlobalData.MOB_REALLEVEL)
		{
			commonChance=2;
			itemChance=2;
			chancePOTION=6;
			rareChance=2; 
			uncoChance=6;
		}
	}
	}
	else //Void Dungeon 
	{
		if(GlobalData.LevelReached[2]<32)
		{
			rareChance = 0; 
			uncoChance=0;
			if(GlobalData.PLAYER_LEVEL<GlobalData.MOB_REALLEVEL)
			{
				commonChance=2;
				itemChance=2; 
				chancePOTION=6;
			}
		}
		else if(GlobalData.LevelReached[2]<63)
		{	
			rareChance = 0; 
			uncoChance=3;
			if(GlobalData.PLAYER_LEVEL<GlobalData.MOB_REALLEVEL)
			{
				uncoChance=4;
				commonChance=2;
				itemChance=2;
				chancePOTION=6;
			}
		}
		else
		{
			rareChance = 1; 
			uncoChance=4;
			if(GlobalData.PLAYER_LEVEL<GlobalData.MOB_REALLEVEL)
			{
				commonChance=2;
				itemChance=2;
				chancePOTION=6;
				rareChance=2; 
				uncoChance=6;
			}
		}
	}
	
	
	if(rariMob==3) { commonChance=5; }
	
	//We try to loot an item 
	int itemRand = Random.Range(1,11);
	// rariMob 3 always drops something, whatever the roll. Otherwise, with commonChance 1 a drop
	// happens on 10% of kills.
	if(itemRand<=commonChance || rariMob==3)
	{
		//We generate an object 
		int whichObj = Random.Range(1,11); 
		// whichObj splits the drop three ways. With itemChance 1 and chancePOTION 5: a roll of 1
		// gives equipment, 2 to 5 a potion, and 6 to 10 a scroll. Boosted values of 2 and 6 give
		// 20%, 40% and 40%.
		if(whichObj<=itemChance) //Item
		{
			int rarityRand = Random.Range(1,11);
			int worldValue;
			int loot;
			// rarityRand is compared with rareChance first, then uncoChance. With rare 1 and
			// uncommon 4, a roll of 1 is rare, 2 to 4 uncommon, and 5 to 10 common.
			if(rarityRand<=rareChance) //Item RARE
			{
				if(lootrareToFind.Count==0) //On prend des items au hasard
				{
					worldValue = Random.Range(0,InventoryCAMPAIGN.poolRareClass.Count); 
					loot =  InventoryCAMPAIGN.poolRareClass[worldValue]; 
				}
				else //Sinon on prend des item encore pas trouver
				{
					// The ToFind lists hold indices into the matching pool. While they are
					// non-empty, only those entries can drop.
					worldValue = Random.Range(0,lootrareToFind.Count); 
					loot =  InventoryCAMPAIGN.poolRareClass[lootrareToFind[worldValue]];
				}
			}
			else if(rarityRand<=uncoChance) //Item UNCOMMON
			{
				if(lootuncoToFind.Count==0)
				{
					worldValue = Random.Range(0,InventoryCAMPAIGN.poolUncommonClass.Count); 
					loot =  InventoryCAMPAIGN.poolUncommonClass[worldValue]; 
				}
				else
				{
					worldValue = Random.Range(0,lootuncoToFind.Count); 
					loot =  InventoryCAMPAIGN.poolUncommonClass[lootuncoToFind[worldValue]];
				}
			}
			else if(lootcommonToFind.Count==0) //Item COMMON
			{
				worldValue = Random.Range(0,InventoryCAMPAIGN.poolCommonClass.Count); 
				loot =  InventoryCAMPAIGN.poolCommonClass[worldValue]; 
			}
			else
			{
				worldValue = Random.Range(0,lootcommonToFind.Count); 
				loot =  InventoryCAMPAIGN.poolCommonClass[lootcommonToFind[worldValue]];
			}
			// The prefab tier follows DUNGEON_MINIZONE, capped at 4. The prefab is chosen by the
			// item's type, rarity and id.
			int tierMod = GlobalData.DUNGEON_MINIZONE;
			if(tierMod>4) { tierMod=4; }
			objectsLayer[x,y] =  Instantiate(Resources.Load("Prefabs/Drop/Tier" + tierMod + "/Drop" + InventoryCAMPAIGN.equip[loot].type + InventoryCAMPAIGN.equip[loot].rarity + InventoryCAMPAIGN.equip[loot].id),transform.position, transform.rotation) as GameObject;
			// Cells are 64 units wide, and the drop sits one unit above the cell's calcZ depth.
			// The data string records the item with code 24 for equipment, 25 for potions and 26
			// for scrolls, and MarkPosition flags the cell in the world grid.
			objectsLayer[x,y].transform.position = new Vector3 (x*64,y*64,GlobalData.calcZ(x,y)+1f);
			LevelData.dataObjectsLayer[x,y] = "ITEM-24-"+loot+"-0-0-0-0-0";
			world.MarkPosition(new Point3D(x,y,0), true);
		}
		else if(whichObj<=chancePOTION) //Potion
		{
			// Potion ids run from 1 to 6+officialDone. An unidentified potion uses the generic
			// prefab 0, but the level data keeps its real id.
			int loot = Random.Range(1,7+GlobalData.officialDone);// nb de potion different
			if(GlobalData.KnownPotionsCampaign[loot-1]==false)
			{
				objectsLayer[x,y] =  Instantiate(Resources.Load("Prefabs/Drop/DropPotion0"),transform.position, transform.rotation) as GameObject;
			}
			else 
			{
				objectsLayer[x,y] =  Instantiate(Resources.Load("Prefabs/Drop/DropPotion" + loot),transform.position, transform.rotation) as GameObject;
			}
			objectsLayer[x,y].transform.position = new Vector3 (x*64,y*64,GlobalData.calcZ(x,y)+1f);
			LevelData.dataObjectsLayer[x,y] = "ITEM-25-"+loot+"-0-0-0-0-0";
			world.MarkPosition(new Point3D(x,y,0), true);
		}
		else //Scroll
		{
			int loot =  Random.Range(1,31);	// nb de scroll different
			if(GlobalData.KnownScrollsCampaign[loot-1]==false)
			{
				objectsLayer[x,y] =  Instantiate(Resources.Load("Prefabs/Drop/DropScroll0"),transform.position, transform.rotation) as GameObject;
			}
			else 
			{
				objectsLayer[x,y] =  Instantiate(Resources.Load("Prefabs/Drop/DropScroll" + loot),transform.position, transform.rotation) as GameObject;
			}
			objectsLayer[x,y].transform.position = new Vector3 (x*64,y*64,GlobalData.calcZ(x,y)+1f);
			LevelData.dataObjectsLayer[x,y] = "ITEM-26-"+loot+"-0-0-0-0-0";
			world.MarkPosition(new Point3D(x,y,0), true);
		}
	}
}


/// <summary>
/// Finishes any running "HitPlayer" tweens and resets the scale before punching again. This stops
/// repeated hits from stacking and drifting the sprite. The punch lasts 0.4 seconds with vibrato 50
/// and elasticity 1.
/// </summary>
void AnimeHit(GameObject target)
{
	if(GlobalData.ShowAnim==true && target!=null)
	{
		DOTween.Complete(("HitPlayer"), false);
		target.transform.localScale = new Vector3(1f,1f,1f);
		target.transform.DOPunchPosition(new Vector3(4,-10,0), 0.4f, 50, 1f,false).SetId("HitPlayer");
		target.transform.DOPunchScale(new Vector3(0.1f,0.2f,0), 0.4f, 50, 1f).SetId("HitPlayer");
	}
}

/// <summary>
/// Like AnimeHit under the "HitMob" id, but the mob's scale is not reset first.
/// </summary>
void AnimeHitMob(GameObject target)
{
	if(GlobalData.ShowAnim==true && target!=null)
	{
		DOTween.Complete(("HitMob"), false);
		target.transform.DOPunchPosition(new Vector3(4,-10,0), 0.4f, 50, 1f,false).SetId("HitMob");
		target.transform.DOPunchScale(new Vector3(0.1f,0.2f,0), 0.4f, 50, 1f).SetId("HitMob");
	}
}

/// <summary>
/// Makes every hidden object tagged as a natural, divine or magical trap visible. Objects with
/// other tags are left as they are.
/// </summary>
public void ShowAllTraps()
{
	for(int i=0;i<listHidden.Count;i++)
	{
		if(listHidden[i].obj!=null)
		{
			if(listHidden[i].obj.tag=="NaturalTrap"||listHidden[i].obj.tag=="DivineTrap"||listHidden[i].obj.tag=="MagicalTrap")
			{
				listHidden[i].obj.SetActive(true);
			}
		}
	}
}

/// <summary>
/// Restores normal trap visibility. seeTRAPS shows all traps. Without it, class 1 sees natural
/// traps, class 2 divine and class 3 magical. Any other hidden object is deactivated.
/// </summary>
public void UnShowAllTraps()
{
	for(int i=0;i<listHidden.Count;i++)
	{
		if(listHidden[i].obj!=null)
		{
			if(listHidden[i].obj.tag=="NaturalTrap")
			{
				listHidden[i].obj.SetActive(GlobalData.seeTRAPS | GlobalData.PLAYER_CLASSNUM==1);
			}
			else if(listHidden[i].obj.tag=="DivineTrap")
			{
				listHidden[i].obj.SetActive(GlobalData.seeTRAPS | GlobalData.PLAYER_CLASSNUM==2);
			}
			else if(listHidden[i].obj.tag=="MagicalTrap")
			{
				listHidden[i].obj.SetActive(GlobalData.seeTRAPS | GlobalData.PLAYER_CLASSNUM==3);
			}
			else 
			{
				listHidden[i].obj.SetActive(false);
			}
		}
	}
}

/// <summary>
/// The weapon power needs a charge of at least 3. Powers -2, 1 and 8 are also refused while cantRun
/// is set. Power -2 still launches but leaves activePower unchanged. After launching, the charge
/// goes back to 0.
/// </summary>
public void UseWeapon()
{
	bool noOk = false;
	if(GlobalData.weaponCharge < 3)
	{
		noOk = true;
	}
	if(cantRun==true && (GlobalData.weaponPower==-2 || GlobalData.weaponPower==1 || GlobalData.weaponPower==8))
	{
		noOk = true;
	}
	if(noOk==false)
	{
		miniPower[0].SetActive(false);
		if(GlobalData.weaponPower!=-2)
		{
			GlobalData.activePower = GlobalData.weaponPower;
		}
		LaunchSpell2(GlobalData.weaponPower, false);
		GlobalData.weaponCharge = 0;
	}
	else 
	{
		AudioController.Play("FireOff");
	}
}

/// <summary>
/// Same checks and reset as UseWeapon, applied to the armor power, its charge and mini icon 1.
/// </summary>
public void UseArmor()
{
	bool noOk = false;
	if(GlobalData.armorCharge < 3)
	{
		noOk = true;
	}
	if(cantRun==true && (GlobalData.armorPower==-2 || GlobalData.armorPower==1 || GlobalData.armorPower==8))
	{
		noOk = true;
	}
	if(noOk==false)
	{
		miniPower[1].SetActive(false);
		if(GlobalData.armorPower!=-2)
		{
			GlobalData.activePower = GlobalData.armorPower;
		}
		LaunchSpell2(GlobalData.armorPower, false);
		GlobalData.armorCharge = 0;
	}
	else 
	{
		AudioController.Play("FireOff");
	}
}

/// <summary>
/// Same checks and reset as UseWeapon, applied to the accessory power, its charge and mini icon 2.
/// </summary>
public void UseAccessory()
{
	bool noOk = false;
	if(GlobalData.accessoryCharge < 3)
	{
		noOk = true;
	}
	if(cantRun==true && (GlobalData.accessoryPower==-2 || GlobalData.accessoryPower==1 || GlobalData.accessoryPower==8))
	{
		noOk = true;
	}
	if(noOk==false)
	{
		miniPower[2].SetActive(false);
		if(GlobalData.accessoryPower!=-2)
		{
			GlobalData.activePower = GlobalData.accessoryPower;
		}
		LaunchSpell2(GlobalData.accessoryPower, false);
		GlobalData.accessoryCharge = 0;
	}
	else 
	{
		AudioController.Play("FireOff");
	}
}
	
}
