/*
 * Runs the turn-based fight between the hero and one board monster. StartAttack opens each
 * exchange: it applies poison and fire ticks and loads the monster's stats on a fight's first hit.
 * It then hands off either to ResolveIceSpell or to the dice, which are either animated (RollDice,
 * ThrowDice and SideUp chained through Invoke) or read at once; both dice routes end in CalcDice,
 * ResolveAttack and ShowDiceBar. ResolveAttack moves the monster or trades damage through
 * GlobalData, ShowDiceBar shows and then clears the exchange's damage fields, and a click either
 * starts the next exchange or calls RemoveDice to close the fight. firstHit marks a fight not yet
 * set up and is set back by RemoveDice or a poison kill, while firstDamage lets status effects
 * land once per fight.
 */
using UnityEngine;


public partial class GameManagerRPG : MonoBehaviour {

	/// <summary>
	/// Resolves one exchange after the dice are read. Either the monster steps one cell along its
	/// path, or both sides trade blows. In both cases the hero's hit is then scaled, floored and
	/// taken from MOB_LIFE. Player life only changes when the monster did not move. The damage
	/// fields it leaves set are read by ShowDiceBar, which then clears them.
	/// </summary>
	private void ResolveAttack(int movex, int movey)
    {

        // The modifiers start from the per-fight bonuses that StartAttack zeroes; every later step
        // adds to these working copies, not to the modif_ fields.
        modifplayer = modif_PlayerDamages;
        modifmob = modif_MobDamages;
        checkPath();
        // mobAdvance is the number of steps left in aMobX after checkPath; zero means the monster
        // is in reach and fights back, non-zero means it still has ground to cover.
        mobAdvance = aMobX.Count;
        
        // A single & on two bools evaluates both sides; the result equals &&.
        if((attackClicked)&(mobAdvance != 0))
        {
            // Cells are 64 units apart, so cell (3, 2) sits at (192, 128); depth comes from
            // GlobalData.calcZ for the target cell.
            activeMob.transform.position = new Vector3(aMobX[0] * 64f, aMobY[0] * 64f,GlobalData.calcZ(aMobX[0],aMobY[0]));
			// The old cell is cleared before the new one is written; the monster's list entry,
			// MOB_LOCX/Y and the world marks move with it so ModifLifeMob and later lookups find
			// it at aMobX[0], aMobY[0].
			LevelData.dataObjectsLayer[movex, movey] = "0-0-0-1";
            listMonsters[numMob].locX = aMobX[0];
            listMonsters[numMob].locY = aMobY[0];
			LevelData.dataObjectsLayer[aMobX[0], aMobY[0]] = "MOB-" + values[1] + "-" + values[2] + "-" + values[3];
            multiScript2[0].name = "mob_" + aMobX[0] + "_" + aMobY[0];
            world.MarkPosition(new Point3D(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY, 0),false);
            world.MarkPosition(new Point3D(aMobX[0], aMobY[0], 0), true);
            GlobalData.MOB_LOCX = aMobX[0];
			GlobalData.MOB_LOCY = aMobY[0];
            // Removing the used step makes the next one aMobX[0] on the following exchange.
            aMobX.RemoveAt(0);
            aMobY.RemoveAt(0);
        }
        else
        {
            AnimeHit(player);

            // Type 3 ignores the derived defence total and uses base defence plus the equipment
            // bonus. Against type 4 with poison resistance, the total gets an extra 20%, so
            // defence 10 becomes 10 + 2 = 12.
            if (GlobalData.MOB_TYPE != 3)
            {
                playerdamages = GlobalData.MOB_ATTACK_TOTAL - Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL);

                if (GlobalData.ResistPoison && GlobalData.MOB_TYPE == 4)
                {
                    playerdamages = GlobalData.MOB_ATTACK_TOTAL - (Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL) + Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL * 20f / 100f));
                }


            }
            else
            {
                playerdamages = GlobalData.MOB_ATTACK_TOTAL - (Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE) + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP);

            }
            
           
			// Classes 0 to 4 each add their own entry of modif_MobVsType to the monster's damage
			// modifier; any other class adds nothing.
			switch(GlobalData.PLAYER_CLASSNUM)
			{
				case 0:
                    modifmob += modif_MobVsType[0];
					break;
				case 1:
                    modifmob += modif_MobVsType[1];
					break;
				case 2:
                    modifmob += modif_MobVsType[2];
					break;
				case 3:
                    modifmob += modif_MobVsType[3];
					break;
				case 4:
                    modifmob += modif_MobVsType[4];
					break;
			}
			
			// Type 2 drains: when in reach it adds ceil(MOB_REALLEVEL / diviseur) to its hit and
			// keeps that amount in leechdamage for the rebuild below. It also shows the same
			// amount as a heal.
			if(GlobalData.MOB_TYPE==2 && mobAdvance == 0)
			{
				int chanValue = Mathf.CeilToInt(GlobalData.MOB_REALLEVEL/diviseur);
				playerdamages += chanValue;
				leechdamage = chanValue;
				HealMob(chanValue);
				holderLifeM.SetActive(true);
                UpdateLifeNumbers(holderLifeMob[0], holderLifeMob[1], holderLifeMob[2], holderLifeMob[3], holderLifeMob[4], chanValue);
			}
			
			
			
			// firstDamage is set by StartAttack or ResolveIceSpell on a fight's first hit and
			// cleared at the end of this block, so these status effects land at most once per
			// fight.
			if(firstDamage)
			{
				GlobalData.MobPoisoned = false;
				if(GlobalData.MOB_TYPE == 5 || GlobalData.MOB_TYPE == 9)
				{						
					// Each weakness stack lowers the attack bonus by 2, or by 1 with resistance,
					// then rebuilds PLAYER_ATTACK_TOTAL as base plus equipment plus 10% of that
					// sum per bonus point. Example: base 20, equipment 5 and bonus -2 give srcUP =
					// ceil(25 * -20 / 100) = -5, so the total is 20. A held Vaccine power is spent
					// instead.
					if(!GlobalData.POWER_Vaccine)
					{
						GlobalData.WEAKNESS_FORCE ++;
						if(GlobalData.ResistWeakness)
						{
							GlobalData.PLAYER_ATTACK_BONUS -= 1;
						}
						else
						{
							GlobalData.PLAYER_ATTACK_BONUS -= 2;
						}
						
						int srcUP = Mathf.CeilToInt(((GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * (GlobalData.PLAYER_ATTACK_BONUS*10f))/100f);
						GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + srcUP;
						
						myUI.WeaknessMalus();
						initFace();
					}
					else
					{
						AudioController.Play("PowerSpell");
						GlobalData.POWER_Vaccine = false;
						placeBackMini();
					}

				}
				
				// Type 8 sets isOnFire to 4 and shows the fire damage of the current zone from
				// column 1 of DamageFire.
				if(GlobalData.MOB_TYPE == 8)
				{
					animatedFlame.SetActive(true);
					GlobalData.isOnFire = 4;
					AudioController.Play("FireOn");
					firstFireDamages = true;
					flameOn = true;
                    effectDragonFire.SetActive(true);
                    effectDragonFireTxt.text = string.Empty + LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1, 1];
                    effectDragonFireTxt.Commit();
				}
				
				// Poison keeps the strongest power seen. The table index is the level's rank plus
				// 3 per zone past the first, minus 1, and the value only replaces POISON_POWER
				// when it is higher. POISON_FORCE stacks and the round counter restarts. A held
				// Antidote power is spent instead.
				if(GlobalData.MOB_TYPE == 4 || GlobalData.MOB_TYPE == 9)
				{
					if(!GlobalData.POWER_Antidote)
					{
						
						int savval = LevelData.DamagePoison[(LevelData.rapportLevel[GlobalData.MOB_LEVEL]+(3*(GlobalData.DUNGEON_ZONE-1)))-1];
						
						if(savval > GlobalData.POISON_POWER) 
							GlobalData.POISON_POWER = savval;
						
						GlobalData.isPoisoned = true;
						GlobalData.POISON_FORCE++;
						GlobalData.POISON_ROUND = GlobalData.NbRoundPoison;
						
						myUI.PoisonMalus();
						initFace();
					}
					else
					{
						AudioController.Play("PowerSpell");
						GlobalData.POWER_Antidote = false;
						placeBackMini();
					}
				}
				
				firstDamage = false;
			}
						
			

        }//not move
        

		
        // This first mobdamages only decides the hit animation; it is recomputed from
        // rawmobdamages below.
        mobdamages = Mathf.CeilToInt(GlobalData.PLAYER_ATTACK_TOTAL) - GlobalData.MOB_DEFENSE_TOTAL;

        if (mobdamages > 0)
        {
            AnimeHitMob(listMonsters[numMob].mob);
        }

		// The monster type picks the hero's modifier entry through a reordered mapping: type 1
		// uses index 0, type 2 uses 3, type 3 uses 1, type 4 uses 2 and type 5 uses 4. Other types
		// add nothing.
		switch(GlobalData.MOB_TYPE)
		{
			case 1:
                modifplayer += modif_PlayerVsType[0];
				break;
			case 2:
                modifplayer += modif_PlayerVsType[3];
				break;
			case 3:
                modifplayer += modif_PlayerVsType[1];
				break;
			case 4:
                modifplayer += modif_PlayerVsType[2];
				break;
			case 5:
                modifplayer += modif_PlayerVsType[4];
				break;
		}
		
		// Hero poison marks the monster poisoned unless it is type 4 or 5; StartAttack then deals
		// POISON_FORCE to it at the start of each later exchange.
		if(GlobalData.usePOISON && GlobalData.MOB_TYPE !=4 && GlobalData.MOB_TYPE != 5)
		{
			GlobalData.MobPoisoned = true;
		}
		
		
		
		// Reflection returns 20% of the hero's incoming damage, rounded up, so 13 incoming bounces
		// 3.
		if(GlobalData.ReflectDamages && playerdamages>0)
		{
			bouncedamage = Mathf.CeilToInt(playerdamages * 20f/100f);
			mobdamages += bouncedamage;
		}
		
		
        // The drain heal is added to MOB_LIFE before the hero's hit is subtracted below.
        if(GlobalData.MOB_TYPE == 2 && mobAdvance == 0)
        {
            GlobalData.MOB_LIFE += Mathf.CeilToInt(GlobalData.MOB_REALLEVEL / diviseur);
            myUI.ShowMobLife(Mathf.CeilToInt(GlobalData.MOB_REALLEVEL / diviseur));
        }
		
		// Raw damages are rebuilt here so bounce and leech are included once each, then scaled by
		// the modifiers. The hero's defence follows the same rules as above.
		int rawmobdamages = Mathf.CeilToInt(GlobalData.PLAYER_ATTACK_TOTAL) - GlobalData.MOB_DEFENSE_TOTAL + bouncedamage;
		
		int playerrealdef = Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL);
		if(GlobalData.ResistPoison && GlobalData.MOB_TYPE == 4)
		{
			playerrealdef = Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL) + Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL * 20f/100f);
		}
		else if(GlobalData.MOB_TYPE == 3)
		{
			playerrealdef = Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE) + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP;
		}
        int rawplayerdamages = (GlobalData.MOB_ATTACK_TOTAL) - playerrealdef + leechdamage;
		
		

        
		// Scaling by percentage: raw 20 with modifplayer 10 gives ceil(20 + 2) = 22. Negative raw
		// values stay negative here and are floored further down.
		mobdamages = Mathf.CeilToInt(rawmobdamages +(rawmobdamages * modifplayer/100f));
        playerdamages = Mathf.CeilToInt(rawplayerdamages +(rawplayerdamages * modifmob/100f));
		
		// A parade lowers the modifier by 80, or a super parade by 100 when there is no plain
		// parade. The adjusted modifier is then applied once more to the already scaled value.
		// Example: 22 with modifier 10 - 80 = -70 adds floor(-70 * 22 / 100) = -16, leaving 6.
		// Positive modifiers round up, negative ones round down.
		if(modif_MobParade)
        {
            modifplayer -= 80;
        }
        else if(modif_MobSuperParade)
        {
            modifplayer -= 100;
        }



        if (modifplayer > 0)
        {
            mobdamages += Mathf.CeilToInt(modifplayer * mobdamages / 100f);
        }
        else
        {
            mobdamages += Mathf.FloorToInt(modifplayer * mobdamages / 100f);
        }

		
		if(modif_PlayerParade)
        {
            modifmob -= 80;
        }
        else if(modif_PlayerSuperParade)
        {
            modifmob -= 100;
        }
        
		
		if (modifmob > 0)
        {
            playerdamages += Mathf.CeilToInt(modifmob * playerdamages / 100f);
        }
        else
        {
            playerdamages += Mathf.FloorToInt(modifmob * playerdamages / 100f);
        }

        // Each side takes at least 10% of the opponent's attack total, rounded up. A negative
        // value counts as 0 for the test: attack 25 gives a floor of 3, so -4 becomes 3 and
        // reUpMob is raised.
        int Rvaldef = playerdamages;
        test = Mathf.CeilToInt(GlobalData.MOB_ATTACK_TOTAL * 10f / 100f);

        if (playerdamages < 0)
            Rvaldef = 0;

        if (Rvaldef < test)
		{
			playerdamages = test;
			reUpMob = true;
		}



        // The same floor applies to the hero's hit on the monster, raising reUpPlayer.
        int Rvalatt = mobdamages;
        test = Mathf.CeilToInt(GlobalData.PLAYER_ATTACK_TOTAL * 10f / 100f);
		
		if(mobdamages < 0)
			Rvalatt = 0;
				
		if(Rvalatt < test)
		{
			mobdamages = test;
			reUpPlayer = true;
		}
		



        UpdateFightDetail(modifplayer, modifmob);



        GlobalData.MOB_LIFE -= mobdamages;

		// An in-fight heal returns 25% of max life, rounded up and capped at max, after the hit;
		// max 50 heals 13.
		if(modif_healinfightMob)
		{
			
			int chan = Mathf.CeilToInt(GlobalData.MOB_LIFEMAX * 25f/100f);
			GlobalData.MOB_LIFE += chan;
			
			if(GlobalData.MOB_LIFE > GlobalData.MOB_LIFEMAX)
			{
				GlobalData.MOB_LIFE = GlobalData.MOB_LIFEMAX;
			}
			
			HealMob(chan);
			holderLifeM.SetActive(true);
			UpdateLifeNumbers(holderLifeMob[0],holderLifeMob[1],holderLifeMob[2],holderLifeMob[3],holderLifeMob[4],chan);
		}
		
        // A monster that just moved takes the hero's hit but strikes nothing.
        if (mobAdvance == 0)
        {
			
            // Without first strike the hero takes the hit even if the monster has just dropped to
            // 0 or below.
            if (!GlobalData.FirstStrike && !modif_FirstStrike)
            {
                GlobalData.PLAYER_LIFE -= playerdamages;

				if(modif_healinfight)
				{
					
					int chan = Mathf.CeilToInt(GlobalData.PLAYER_LIFEMAX * 25f/100f);
					GlobalData.PLAYER_LIFE += chan;
					
					if(GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
					{
						GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
					}
					
					myUI.UpdatePlayerStats();
					AudioController.Play("HealingTile");
					HealPlayer(chan);
					holderLifeP.SetActive(true);
					UpdateLifeNumbers(holderLifePlayer[0],holderLifePlayer[1],holderLifePlayer[2],holderLifePlayer[3],holderLifePlayer[4],chan);
				}

                myUI.ShowPlayerDamages(playerdamages);
                ModifLife(-playerdamages, GlobalData.MOB_TYPE + 1);
                
            }
            else if (!(GlobalData.MOB_LIFE <= 0) && (GlobalData.FirstStrike || modif_FirstStrike))
            {

                GlobalData.PLAYER_LIFE -= playerdamages;

				if(modif_healinfight)
				{
					
					int chan = Mathf.CeilToInt(GlobalData.PLAYER_LIFEMAX * 25f/100f);
					GlobalData.PLAYER_LIFE += chan;
					
					if(GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
					{
						GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
					}
					
					myUI.UpdatePlayerStats();
					AudioController.Play("HealingTile");
					HealPlayer(chan);
					holderLifeP.SetActive(true);
					UpdateLifeNumbers(holderLifePlayer[0],holderLifePlayer[1],holderLifePlayer[2],holderLifePlayer[3],holderLifePlayer[4],chan);
				}

                
                myUI.ShowPlayerDamages(playerdamages);
                ModifLife(-playerdamages, GlobalData.MOB_TYPE + 1);



				
            }
            else
            {
                if (!GlobalData.achievUnlock[9])
                {
                    GlobalData.achievNumi[9]++;

                    if (GlobalData.achievNumi[9] >= 30)
                    {
                        unlockAchiev(9);
                    }
                }

                playerdamages = 0;


				if(modif_healinfight)
				{
					
					int chan = Mathf.CeilToInt(GlobalData.PLAYER_LIFEMAX * 25f/100f);
					GlobalData.PLAYER_LIFE += chan;
					
					if(GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
					{
						GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
					}
					
					myUI.UpdatePlayerStats();
					AudioController.Play("HealingTile");
					HealPlayer(chan);
					holderLifeP.SetActive(true);
					UpdateLifeNumbers(holderLifePlayer[0],holderLifePlayer[1],holderLifePlayer[2],holderLifePlayer[3],holderLifePlayer[4],chan);
				}
                
                myUI.ShowPlayerDamages(playerdamages);
            }

           
        }


        myUI.ShowMobDamages(mobdamages);
		
		if(listMonsters[numMob].mobBar!=null)
		{
			tk2dSprite barscale = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
			// The bar's y scale is the life percentage, so 30 of 120 gives 25.
			barscale.scale = new Vector3(100f,(GlobalData.MOB_LIFE*1f /GlobalData.MOB_LIFEMAX*1f)*100f,100f);
		}

        // KillTheMob runs before ModifLifeMob writes MOB_LIFE back to the monster's entry.
        if (GlobalData.MOB_LIFE <= 0)
        {
			KillTheMob();
        }

        ModifLifeMob(mobdamages);
        
	}	
		
		
		
		
	
	 
    /// <summary>
    /// Shows the outcome of an exchange: the stats, fight details, monster sprite, dice tweened
    /// onto the bar and damage digits. It then clears the exchange's damage and modifier fields, so
    /// it has to run after ResolveAttack.
    /// </summary>
    private void ShowDiceBar()
    {
        diceBar.SetActive(true);
        playerShadow1.SetActive(false);
        playerShadow2.SetActive(false);
        mobShadow1.SetActive(false);
        mobShadow2.SetActive(false);
        myUI.UpdatePlayerStats();
        if (mobAdvance == 0)
        {
            myUI.UpdateMobStats();
        }

        // The detail panels are hidden when turned off; both show when the monster fought, and
        // only the first when it moved.
        if (!GlobalData.showFightDetails)
        {
            fightdetailspot.SetActive(false);
            fightdetailspot2.SetActive(false);
        }
        else if (GlobalData.showFightDetails && mobAdvance == 0)
        {
            fightdetailspot.SetActive(true);
            fightdetailspot2.SetActive(true);
        }
        else
        {
            fightdetailspot.SetActive(true);
            fightdetailspot2.SetActive(false);
        }

		// Type 10 has its own sprite; other types use one per dungeon zone 1 to 4, and any other
		// zone leaves the sprite unchanged.
		if(GlobalData.MOB_TYPE==10)
		{
			ChangeSpriteAttackedMob(showmobi5);
		}
		else
		{
	        switch (GlobalData.DUNGEON_ZONE)
	        {
	            case 1:
	                ChangeSpriteAttackedMob(showmobi1);
	                break;
	            case 2:
	                ChangeSpriteAttackedMob(showmobi2);
	                break;
	            case 3:
	                ChangeSpriteAttackedMob(showmobi3);
	                break;
	            case 4:
	                ChangeSpriteAttackedMob(showmobi4);
	                break;
	        }
		}

        // Each of dice 0 to 3 moves over 0.2 seconds to its slot among dice 5 to 8.
        dice[0].transform.positionTo(0.2f, dice[5].transform.position, false);
        dice[1].transform.positionTo(0.2f, dice[6].transform.position, false);
        dice[2].transform.positionTo(0.2f, dice[7].transform.position, false);
        dice[3].transform.positionTo(0.2f, dice[8].transform.position, false);
        attackResolved = true;
        myUI.UpdateCombatBar();

        UpdateDamageNumbers(damagePlayer1,damagePlayer2,damagePlayer3,damageOnMobTxt,mobdamages,1);

        // A monster that moved dealt nothing, so 0 is shown on the hero's side.
        if (mobAdvance == 0)
        {
            UpdateDamageNumbers(damageMob1, damageMob2, damageMob3, damageOnPlayerTxt, playerdamages, 0);
        }
        else
        {
            UpdateDamageNumbers(damageMob1, damageMob2, damageMob3, damageOnPlayerTxt, 0, 0);
        }

        playerdamages = 0;
        mobdamages = 0;
        modifplayer = 0;
        modifmob = 0;

        // diceFaceUp holds 1 to 6, hence the -1 when indexing a die's faces; the damage face value
        // is 1-based too, while the effect value indexes numberShowEffect as it is. Entries 0 and
        // 1 are the hero's dice, 2 and 3 the monster's.
        icoDamagePlayer.GetComponent<tk2dSprite>().spriteId = numberShowDamage[GameRPGData.damageDice[GameRPGData.playerDice[GlobalData.diceChosen].dieDamage, diceFaceUp[0] - 1] - 1];
        icoEffectPlayer.GetComponent<tk2dSprite>().spriteId = numberShowEffect[GameRPGData.effectDice[GameRPGData.playerDice[GlobalData.diceChosen].dieEffect, diceFaceUp[1] - 1]];
        icoDamageMob.GetComponent<tk2dSprite>().spriteId = numberShowDamage[GameRPGData.damageDice[GameRPGData.mobDice[mobDiceChosen].dieDamage, diceFaceUp[2] - 1] - 1];
        icoEffectMob.GetComponent<tk2dSprite>().spriteId = numberShowEffect[GameRPGData.effectDice[GameRPGData.mobDice[mobDiceChosen].dieEffect, diceFaceUp[3] - 1]];
    }

    /// <summary>
    /// When the last exchange is done and the monster lives, a click starts another StartAttack.
    /// With click-to-dismiss on, a click instead closes a finished fight. Nothing happens while a
    /// question is open.
    /// </summary>
    void InvisibleClick()
    {
        if (!GlobalData.questionAsk)
        {

            if (attackResolved && cantRun && (GlobalData.MOB_LIFE > 0) && !finishingFight)
            {
                StartAttack(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
            }
            else if (GlobalData.clickdicebar && finishingFight && inFight)
            {
                AudioController.Play("Slide");
                RemoveDice();
            }

        }
    }

    void ClickDismiss()
    {
        if (GlobalData.clickdicebar && finishingFight)
        {
            AudioController.Play("Slide");
            RemoveDice();
        }
    }
	
	/// <summary>
	/// Casts the ice spell on the monster at (movex, movey) in place of a dice exchange. On a
	/// fight's first hit it sets up the fight state, then it deals fixed zone damage. If cantRun is
	/// set, it goes on to a normal exchange.
	/// </summary>
	void ResolveIceSpell(int movex, int movey)
    {
		myUI.iceActivated.SetActive(false);
		CursorParticle.SetActive(false);
        // The last monster on that cell wins; if none matches, numMob keeps its previous value.
        for (int r= 0;r< listMonsters.Count;r++)
		{
			if(listMonsters[r].locX == movex && listMonsters[r].locY == movey)
			{
				numMob = r;
			}
		}
		
		testValues (movex,movey);
		

		
		mobdamages=0;
		playerdamages=0;
		modifplayer=0;
		modifmob=0;

        myUI.refreshInfo();

		DestroyTagObjects ("path");
		if(firstHit)
		{
			cantRun = true;
			
			// toReplace records the hero's cell first, then the monster's remaining path cells
			// from the far end back, each with its coordinates in toReplaceX/Y at the same index.
			toReplace.Clear();
			toReplaceX.Clear();
			toReplaceY.Clear();
			toReplace.Add(LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY]);
			toReplaceX.Add(GlobalData.PlayerPosX);
			toReplaceY.Add(GlobalData.PlayerPosY);
			
			if(attackClicked && (aMobX.Count != 0) )
			{
				for(int i = (aMobX.Count - 1);i>=0;i--)
				{
					toReplace.Add(LevelData.dataObjectsLayer[aMobX[i],aMobY[i]]);
					toReplaceX.Add(aMobX[i]);
					toReplaceY.Add(aMobY[i]);
				}
			}
			
			
			ombre.color=new Color(0.7f,0f,0f,1f);

            int movexx = movex;
			int moveyy = movey;
			
			
			activeMob = listMonsters[numMob].mob;
                        multiScript2 = activeMob.GetComponentsInChildren<tk2dSprite>();
			
			//check is mob has imunity to poison
			if(GlobalData.usePOISON && GlobalData.MOB_TYPE !=4 && GlobalData.MOB_TYPE != 5)
			{
				multiScript2[0].color = new Color(0.3f,1f,0.3f,1f);
			}
			
			// Child sprite 4 of the monster takes the same red as ombre.
			multiScript2[4].color=new Color(0.7f,0f,0f,1f);
			firstHit = false;
			firstDamage = true;	
			listMonsters[numMob].mobBar.SetActive(true);
		}
		
		AudioController.Play("IceSpell");
		AnimeHitMob(activeMob);
		GameObject burningEffect = GameObject.Find("IceFlame");
		Destroy(burningEffect);
		
		// Clearing IceSpell before the StartAttack call below keeps that call from re-entering
		// this method; the next exchange uses the dice instead.
		GlobalData.IceSpell = false;
		
		GameObject iceParticle = Instantiate(GameData.effectsPrefabs[2],activeMob.transform.position,transform.rotation) as GameObject;
		iceParticle.transform.position = new Vector3(activeMob.transform.position.x,activeMob.transform.position.y,-4f);
		iceParticle.name = "IceSpellEffect";
		
		// Damage is the zone's base value, plus 20% with BonusSpell, then halved for type 3, each
		// step rounded up. Example: 30 becomes 36, then 36 - 18 = 18 for type 3.
		int valdamagebase = LevelData.DamageFrozeBlast[GlobalData.DUNGEON_BASEZONE-1];
		
		if(GlobalData.BonusSpell)
		{
			valdamagebase += Mathf.CeilToInt(valdamagebase*20f/100f);
		}
		
		if(GlobalData.MOB_TYPE == 3)
		{
			valdamagebase -= Mathf.CeilToInt(valdamagebase * 50f/100f);
		}
		
		
		GlobalData.MOB_LIFE -= valdamagebase;
		myUI.ShowMobDamages (valdamagebase);


        // Ice kills count toward achievement 12, which unlocks at 50.
        if (GlobalData.MOB_LIFE <= 0)
        {
			KillTheMob();

            if (!GlobalData.achievUnlock[12])
            {
                GlobalData.achievNumi[12]++;
                if (GlobalData.achievNumi[12] >= 50)
                {
                    unlockAchiev(12);
                }
            }
        }
		ModifLifeMob(valdamagebase);
		
		
		if(listMonsters[numMob].mobBar!=null)
		{
			tk2dSprite barscale = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
			float vscale = (GlobalData.MOB_LIFE*1f /GlobalData.MOB_LIFEMAX*1f)*100f;
			
			// The clamp makes an overkill show an empty bar instead of a negative scale.
			if(vscale<0f) vscale=0f;
			
			barscale.scale = new Vector3(100f,vscale,100f);
		}
			
			
		if(cantRun)
		{
			StartAttack(movex,movey);
		}
	}
	
	/// <summary>
	/// Writes totaldamages into the text mesh and as up to three digit sprites. The digits come
	/// from the ones, tens and hundreds, so values of 1000 or more show only their last three
	/// digits (1234 shows 2, 3, 4). Nothing happens when dam2 is null.
	/// </summary>
	void UpdateDamageNumbers(GameObject dam1, GameObject dam2, GameObject dam3 ,tk2dTextMesh textou, int totaldamages,int type)
	{
	
	if (dam2 != null)
    {
        textou.text = string.Empty + totaldamages;
        textou.Commit();

        int dam3digit = totaldamages % 10;
        int dam2digit = (totaldamages / 10) % 10;
        int dam1digit = (totaldamages / 100) % 10;

        // With two digits, type 0 puts them in dam1 and dam2 and other types put them in dam2 and
        // dam3. The free slot, and the side slots around a single digit, get bigNumber entry 10.
        // Example: 47 with type 0 shows 4, 7, entry 10.
        if (totaldamages >= 100)
        {
            dam3.GetComponent<tk2dSprite>().spriteId = bigNumber[dam3digit];
            dam2.GetComponent<tk2dSprite>().spriteId = bigNumber[dam2digit];
            dam1.GetComponent<tk2dSprite>().spriteId = bigNumber[dam1digit];
        }
        else if (totaldamages >= 10)
        {
						
			if(type == 0)
			{
            dam1.GetComponent<tk2dSprite>().spriteId = bigNumber[dam2digit];
            dam2.GetComponent<tk2dSprite>().spriteId = bigNumber[dam3digit];
            dam3.GetComponent<tk2dSprite>().spriteId = bigNumber[10];
			}
			else
			{
            dam1.GetComponent<tk2dSprite>().spriteId = bigNumber[10];
            dam2.GetComponent<tk2dSprite>().spriteId = bigNumber[dam2digit];
            dam3.GetComponent<tk2dSprite>().spriteId =  bigNumber[dam3digit];
			}
        }
        else
        {
            dam1.GetComponent<tk2dSprite>().spriteId = bigNumber[10];
            dam2.GetComponent<tk2dSprite>().spriteId = bigNumber[dam3digit];
            dam3.GetComponent<tk2dSprite>().spriteId = bigNumber[10];
        }
    }
	}
	
	/// <summary>
	/// Writes a heal amount as bigNumberG digits, with sprite 90 placed before them and 91 after;
	/// unused outer slots get bigNumber entry 10. Example: 7 sets dam1 to 90, dam2 to 7 and dam3 to
	/// 91. Nothing happens when dam2 is null.
	/// </summary>
	void UpdateLifeNumbers(GameObject dam0,GameObject dam1, GameObject dam2, GameObject dam3 ,GameObject dam4, int totalife)
	{
	
	if (dam2 != null)
    {
        int life4digit = totalife % 10;
        int life3digit = (totalife / 10) % 10;
        int life2digit = (totalife / 100) % 10;

        if (totalife >= 100)
        {
			 dam4.GetComponent<tk2dSprite>().spriteId = 91;
            dam3.GetComponent<tk2dSprite>().spriteId = bigNumberG[life4digit];
            dam2.GetComponent<tk2dSprite>().spriteId = bigNumberG[life3digit];
            dam1.GetComponent<tk2dSprite>().spriteId = bigNumberG[life2digit];
			dam0.GetComponent<tk2dSprite>().spriteId = 90;
        }
        else if (totalife >= 10)
        {
					dam4.GetComponent<tk2dSprite>().spriteId = bigNumber[10];
            dam3.GetComponent<tk2dSprite>().spriteId = 91;
            dam2.GetComponent<tk2dSprite>().spriteId = bigNumberG[life4digit];
            dam1.GetComponent<tk2dSprite>().spriteId = bigNumberG[life3digit];
			dam0.GetComponent<tk2dSprite>().spriteId = 90;
        }
        else
        {
			dam4.GetComponent<tk2dSprite>().spriteId = bigNumber[10];
            dam3.GetComponent<tk2dSprite>().spriteId = 91;
            dam2.GetComponent<tk2dSprite>().spriteId = bigNumberG[life4digit];
            dam1.GetComponent<tk2dSprite>().spriteId = 90;
			dam0.GetComponent<tk2dSprite>().spriteId = bigNumber[10];
        }
    }
	}

	// One exchange of a fight against the monster on (movex, movey): poison tick, the monster's
	// stats, then the dice roll that resolves it.
	private void StartAttack(int movex, int movey)
	{
		if (!inFight) cursor.SetActive(false);
		leechdamage = 0;
		bouncedamage = 0;
		reUpPlayerTxt.SetActive(false);
		reUpMobTxt.SetActive(false);
		reUpPlayer = false;
		reUpMob = false;
		fightdetailspot.SetActive(false);
		fightdetailspot2.SetActive(false);
		holderLifeM.SetActive(false);
		holderLifeP.SetActive(false);
		modif_healinfight = false;
		modif_healinfightMob = false;

		// A poisoned monster loses POISON_FORCE at the start of every exchange after the first. If
		// that kills it, the fight ends here and firstHit returns to true for the next fight.
		if (GlobalData.MobPoisoned && !firstHit)
		{
			mobdamages = GlobalData.POISON_FORCE;
			GlobalData.MOB_LIFE -= mobdamages;
			myUI.ShowMobDamages(mobdamages);
			ModifLifeMob(mobdamages);
		}
		if (!firstHit && GlobalData.MOB_LIFE <= 0)
		{
			KillTheMob();
			playerdamages = 0;
			mobdamages = 0;
			firstHit = true;
			return;
		}
		// playerdamages is zeroed so that anything TestPoison and TestFire add to it is this
		// exchange's tick on the hero; a tick that kills the hero stops the exchange.
		playerdamages = 0;
		TestPoison(1);
		TestFire(1);
		if (playerdamages > 0)
		{
			myUI.ShowPlayerDamages(playerdamages);
			ModifLife(-playerdamages, -1);
			if (GlobalData.PLAYER_LIFE <= 0) return;
		}
		finishingFight = false;
		cantRun = true;
		GlobalData.boardX = movex;
		GlobalData.boardY = movey;
		GlobalData.MOB_LOCX = movex;
		GlobalData.MOB_LOCY = movey;
		if (GlobalData.POWER_Vanish) ResetPower();

		modif_FirstStrike = false;
		modif_PlayerDamages = 0;
		modif_MobDamages = 0;
		modif_MobParade = false;
		modif_PlayerParade = false;
		modif_MobSuperParade = false;
		modif_PlayerSuperParade = false;
		// Fresh zeroed arrays drop any per-type modifiers from the last exchange.
		modif_MobVsType = new int[5];
		modif_PlayerVsType = new int[5];
		modif_PlayerDefense = 0;
		modif_MobDefense = 0;
		modif_PlayerAttack = 0;
		modif_MobAttack = 0;

		for (int i = 0; i < listMonsters.Count; i++)
			if (listMonsters[i].locX == movex && listMonsters[i].locY == movey) numMob = i;
		Monster m = listMonsters[numMob];
		GlobalData.MOB_TYPE = m.mobType;
		GlobalData.MOB_LEVEL = m.mobLevel;
		GlobalData.MOB_REALLEVEL = m.mobLevel;
		GlobalData.MOB_RANK = m.mobRank;
		testValues(movex, movey);

		if (firstHit)
		{
			inFight = true;
			UIManagerRPG.inFight = true;
			DestroyTagObjects("path");
			// Table indices are clamped: the type to the rows of mobHP and level - 1 to its
			// columns, so levels 0 and 1 both read column 0. A stored mobLife above 0 resumes an
			// earlier fight; otherwise the monster starts at full life.
			int t = Mathf.Clamp(m.mobType, 0, LevelData.mobHP.GetLength(0) - 1), l = Mathf.Clamp(m.mobLevel - 1, 0, LevelData.mobHP.GetLength(1) - 1);
			GlobalData.MOB_LIFEMAX = LevelData.mobHP[t, l];
			GlobalData.MOB_LIFE = m.mobLife > 0 ? m.mobLife : GlobalData.MOB_LIFEMAX;
			GlobalData.MOB_ATTACK = LevelData.mobATT[t, l];
			GlobalData.MOB_DEFENSE = LevelData.mobDEF[t, l];
			m.mob.SetActive(true);
			if (m.mobStatus != null) m.mobStatus.SetActive(false);
			toReplace.Clear();
			toReplaceX.Clear();
			toReplaceY.Clear();
			activeMob = m.mob;
			activeMobRarity = m.mobRarity;
			// Monster dice by rarity: 0-5 common, 6-11 uncommon, 12-17 rare, 18-21 epic.
			mobDiceChosen = Mathf.Clamp(activeMobRarity, 0, 3) * 6 + UnityEngine.Random.Range(0, activeMobRarity >= 3 ? 4 : 6);
			multiScript2 = activeMob.GetComponentsInChildren<tk2dSprite>();
			ombre.color = new Color(0.7f, 0.0f, 0.0f, 1.0f);
			firstHit = false;
			firstDamage = true;
			if (m.mobBar != null)
			{
				m.mobBar.SetActive(true);
				// The bar sits 31 units left of and 29 below the monster, at depth -4.
				m.mobBar.transform.position = new Vector3(activeMob.transform.position.x - 31, activeMob.transform.position.y - 29, -4);
			}
			initFace();
		}
		myUI.UpdateMobStats();
		myUI.UpdatePlayerStats();

		// The ice spell replaces the dice; ResolveIceSpell calls StartAttack itself to carry on.
		if (GlobalData.IceSpell)
		{
			ResolveIceSpell(movex, movey);
			return;
		}
		// resolveX/Y keep the target because, with the dice animation, ResolveAttack runs later
		// from SideUp through Invoke.
		resolveX = movex;
		resolveY = movey;
		attackResolved = false;
		mobdamages = 0;
		playerdamages = 0;
		modifplayer = 0;
		modifmob = 0;
		// showdiceroll selects the animated roll; otherwise CalcDice, ResolveAttack and
		// ShowDiceBar run at once with the current diceFaceUp values.
		if (GlobalData.showdiceroll)
		{
			RollDice();
		}
		else
		{
			HideRollDice();
			CalcDice();
			ResolveAttack(resolveX, resolveY);
			ShowDiceBar();
		}
	}

	// The thrown dice: they spin, land on a random pose, and the face up is read from it.
	void RollDice()
	{
		AudioController.Play("Dice");
		diceBar.SetActive(true);
		dice[4].SetActive(true);
		for (int i = 0; i < 4; i++)
		{
			dice[i].SetActive(true);
			dice[i].transform.position = dice[i + 5].transform.position;
		}
		InitDicePlayer();
		isRolling = true;
		// Invoke finds the method by name, so renaming ThrowDice or SideUp breaks the roll; the
		// whole roll takes about 2 seconds.
		Invoke("ThrowDice", 0.5f);
	}

	void ThrowDice()
	{
		isRolling = false;
		for (int i = 0; i < 4; i++) dice[i].transform.rotation = Random.rotation;
		Invoke("SideUp", 1.5f);
	}

	// The face whose axis points most toward the camera (-Z) is up: up=1, down=2, right=3,
	// left=4, forward=5, back=6.
	void SideUp()
	{
		Vector3 toCam = new Vector3(0, 0, -1);
		for (int i = 0; i < 4; i++)
		{
			Transform t = dice[i].transform;
			Vector3[] axes = { t.up, -t.up, t.right, -t.right, t.forward, -t.forward };
			int num = 1;
			// Ties keep the earlier axis because the compare is strict. Example: if -t.right
			// points at the camera, k is 3 and the face is 4.
			float best = Vector3.Dot(axes[0], toCam);
			for (int k = 1; k < 6; k++)
			{
				float v = Vector3.Dot(axes[k], toCam);
				if (v > best) { best = v; num = k + 1; }
			}
			diceFaceUp[i] = num;
		}
		CalcDice();
		ResolveAttack(resolveX, resolveY);
		ShowDiceBar();
	}

	// End of a fight: the dice bar and hands go, the modifiers reset, the path shows again.
	public void RemoveDice()
	{
		fightdetailspot.SetActive(false);
		fightdetailspot2.SetActive(false);
		modif_healinfight = false;
		modif_healinfightMob = false;
		humanHand.SetActive(false);
		monsterHand.SetActive(false);
		clickDismiss.SetActive(false);
		fondNoirTotalF.SetActive(false);
		dice[4].SetActive(false);
		for (int i = 0; i < 4; i++) dice[i].SetActive(false);
		diceBar.SetActive(false);
		modif_PlayerAttack = 0;
		modif_PlayerDefense = 0;
		modif_MobAttack = 0;
		modif_MobDefense = 0;
		UIManagerRPG.inFight = false;
		inFight = false;
		firstHit = true;
		cantRun = false;
		finishingFight = false;
		attackResolved = true;
		// ombre returns to the activeMobColor entry at rariplayer, replacing the red set when the
		// fight began.
		if (ombre != null) ombre.color = activeMobColor[rariplayer];
		myUI.UpdatePlayerStats();
		oldPos = "";
	}

	/// <summary>
	/// Closes the dice bar: after 2 seconds, or, with click-to-dismiss on, by showing the dismiss
	/// button and backdrop and waiting for ClickDismiss.
	/// </summary>
	public void RemoveDiceDeath()
	{
		if (!GlobalData.clickdicebar)
		{
			Invoke("RemoveDice", 2F);
		}
		else
		{
			clickDismiss.SetActive(true);
			fondNoirTotalF.SetActive(true);
		}
	}

	// The player's life changed by delta (type: the monster type + 1, -1 for no source, 12 for a tile).
	void ModifLife(int delta, int type)
	{
		DrinkMe(delta, type);
		myUI.UpdateLifeBar();
		myUI.UpdateLife();
	}

	/// <summary>
	/// Refreshes the life bar and number without going through DrinkMe.
	/// </summary>
	void ModifLife2()
	{
		myUI.UpdateLifeBar();
		myUI.UpdateLife();
	}

	/// <summary>
	/// Copies MOB_LIFE into every monster entry on MOB_LOCX/MOB_LOCY, so StartAttack resumes that
	/// monster at this life next time. MOB_LOCX/MOB_LOCY must already point at the monster's
	/// current cell.
	/// </summary>
	void ModifLifeMob(int dmg)
	{
		foreach (Monster m in listMonsters)
			if (m.locX == GlobalData.MOB_LOCX && m.locY == GlobalData.MOB_LOCY) m.mobLife = GlobalData.MOB_LIFE;
		myUI.UpdateMobStats();
		myUI.UpdateLifeMob();
	}

	// A revealed heal tile shows its green number.
	void ModifLifeTile(int x, int y)
	{
		// The prefab is placed at the tile's cell, 64 units per cell, at depth -6, and destroyed
		// after 1 second.
		GameObject heal = Instantiate(GameData.inBoardPrefabs[5], transform.position, transform.rotation) as GameObject;
		heal.transform.position = new Vector3(x * 64, y * 64, -6);
		Destroy(heal, 1f);
		myUI.UpdateLifeBar();
	}
}
