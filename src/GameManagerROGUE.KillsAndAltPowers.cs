/*
 * Handles what happens when a mob dies, and also the small board and HUD effects around it: heal
 * numbers, the hero's face, the dice bar, the cursor particle, the alt-power buttons and the
 * starting name prompt. KillTheMob is the hub. It updates achievement counters and charges, calls
 * AddAltPower, applies the after-fight heals, clears the mob's tile, and either places the end
 * teleporter or drops loot. It removes the mob from listMonsters only as its last step.
 * AddAltPower, placeBackPower and AltPower share the GlobalData.AltPower percentages: a slot can
 * only be launched once it reaches 100. Much of the state is shared through GlobalData and the
 * partial class's fields, such as plusB, numMob, cantClick and altActivated.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

// Mob death, heals, face, dice hiding, particles, alt powers, name prompt (model: GameManagerCAMPAIGN.16).
public partial class GameManagerROGUE : MonoBehaviour {

	/// <summary>
	/// Uses numMob and listMonsters[numMob] throughout, so the entry must still be in the list
	/// until the final RemoveAt. finishingFight is set first, before any of the delayed work
	/// starts.
	/// </summary>
	void KillTheMob() {
		finishingFight=true;
		PlaceEffectMob(6);
		AddAltPower();
		// Each achievement block is skipped once that achievement is unlocked. Its counter in
		// achievNumi then stops growing.
		if(!GlobalData.achievUnlock[13]) {
			
			GlobalData.achievNumi[13]++;

			if(GlobalData.achievNumi[13]>=500) {
				unlockAchiev(13);
			}

		}

		if(!GlobalData.achievUnlock[10]) {
			
			if(GlobalData.MOB_TYPE==0 & GlobalData.DUNGEON_ZONE==1) { 
				GlobalData.achievNumi[10]++;
			}

			// The threshold is checked on every kill, not only on kills that matched. A counter
			// already at 100 or more from earlier therefore unlocks on the next kill of any type.
			if(GlobalData.achievNumi[10]>=100) {
				unlockAchiev(10);
			}
			
		}

		if(!GlobalData.achievUnlock[11]) {
			// Unlocks at once when the mob is at least three levels above the hero. For example, a
			// mob of level 8 counts against a hero of level 5.
			if(GlobalData.MOB_LEVEL>=GlobalData.PLAYER_LEVEL+3) {
				unlockAchiev(11);	
			}

		}

		if(!GlobalData.achievUnlock[14]) {
			
			if(GlobalData.MOB_TYPE==6 && GlobalData.PLAYER_CLASSNUM!=4) {
				GlobalData.achievNumi[14]++;
			}
			
			if(GlobalData.achievNumi[14]>=50) {
				unlockAchiev(14);
			}
		}
		
		if(!GlobalData.achievUnlock[17]) {
			
			if(GlobalData.MOB_TYPE==8) {
				GlobalData.achievNumi[17]++;
			}
			
			if(GlobalData.achievNumi[17]>=10) {
				unlockAchiev(17);
			}
		}
		
		// Every kill adds one charge to each equipment slot. The matching mini-power icon is shown
		// only once a slot has at least 3 charges and holds a power (not -1).
		GlobalData.weaponCharge++;
		GlobalData.armorCharge++;
		GlobalData.accessoryCharge++;
		
		if(GlobalData.weaponCharge>=3 & GlobalData.weaponPower!=-1) {
			miniPower[0].SetActive(true);
		}
		if(GlobalData.armorCharge>=3 & GlobalData.armorPower!=-1) {
			miniPower[1].SetActive(true);
		}
		if(GlobalData.accessoryCharge>=3 & GlobalData.accessoryPower!=-1) {
			miniPower[2].SetActive(true);
		}

		GlobalData.statMobKilled[GlobalData.MOB_TYPE]++;
		
		// These mob types take back part of the attack bonus and rebuild the total as base times
		// (1 + bonus × 10%). For example, a base of 20 with a bonus of 3 after the decrement gives
		// 20 × 30 / 100 = 6, so the total is 26.
		if((GlobalData.MOB_TYPE==4 & GlobalData.BonusPlant) | (GlobalData.MOB_TYPE==1 & GlobalData.BonusEarth)) {
			GlobalData.PLAYER_ATTACK_BONUS--;
			float iniDammage=GlobalData.PLAYER_ATTACK+GlobalData.PLAYER_ATTACK_BONUS_EQUIP;
			float bonusDammage=(iniDammage)*(GlobalData.PLAYER_ATTACK_BONUS*10f)/100f;
			float finalDammage=iniDammage+bonusDammage;
			GlobalData.PLAYER_ATTACK_TOTAL=finalDammage;
		}
		if(GlobalData.MOB_TYPE==5 & GlobalData.BonusUndead) {
			GlobalData.PLAYER_ATTACK_BONUS-=2;
			float iniDammage=GlobalData.PLAYER_ATTACK+GlobalData.PLAYER_ATTACK_BONUS_EQUIP;
			float bonusDammage=(iniDammage)*(GlobalData.PLAYER_ATTACK_BONUS*10f)/100f;
			float finalDammage=iniDammage+bonusDammage;
			GlobalData.PLAYER_ATTACK_TOTAL=finalDammage;
		}
		
		// plusB collects the life restored by this kill. ShowAfterLife reads it one second later,
		// so nothing may reset it before then.
		plusB=0;
		
		if(GlobalData.BonusRestoreLife) {
			// Each bonus heals 20% of max life, rounded up: a max of 37 gives 7.4, which becomes
			// 8. Life is then capped at the max.
			plusB=plusB+(Mathf.CeilToInt((GlobalData.PLAYER_LIFEMAX*20f)/100f));
			GlobalData.PLAYER_LIFE+=plusB;
			if(GlobalData.PLAYER_LIFE>GlobalData.PLAYER_LIFEMAX) {
				GlobalData.PLAYER_LIFE=GlobalData.PLAYER_LIFEMAX;
			}
		}
		if(GlobalData.BonusLifeAfterFight) {
			plusB=plusB+(Mathf.CeilToInt((GlobalData.PLAYER_LIFEMAX*20f)/100f));
			GlobalData.PLAYER_LIFE+=plusB;
			if(GlobalData.PLAYER_LIFE>GlobalData.PLAYER_LIFEMAX) {
				GlobalData.PLAYER_LIFE=GlobalData.PLAYER_LIFEMAX;
			}
		}
		// The heal animation and the overlay are delayed by one second so they play after the kill
		// effect.
		if(plusB>0) {
			Invoke("ModifLife2", 1.0f);
			Invoke("ShowAfterLife", 1.0f);
		}
		
		// The mob's bar is hidden and its board cell is marked and rewritten as a plain tile
		// string before the tiles recorded in toReplace are written back.
		listMonsters[numMob].mobBar.SetActive(false);
		ombre.color=activeMobColor[rariplayer];	
		world.MarkPosition (new GameManagerROGUE.Point3D (GlobalData.MOB_LOCX, GlobalData.MOB_LOCY, 0), false);
		LevelData.dataObjectsLayer[GlobalData.MOB_LOCX,GlobalData.MOB_LOCY]="0-0-0-1-0-0-0-0";		

		// With clickdicebar off, the dice bar is removed by itself after two seconds. Otherwise a
		// click-to-dismiss overlay waits for the player.
		if(!GlobalData.clickdicebar) { 
			Invoke ("RemoveDice", 2.0f);
		} else {
			clickDismiss.SetActive(true);
			fondNoirTotalF.SetActive(true);
		}


		
		for(int d=0;d<toReplace.Count;d++) {
			LevelData.dataObjectsLayer[toReplaceX[d],toReplaceY[d]]=toReplace[d];	
		}	
		
		// Count is read before RemoveAt, so a value of 1 means this mob was the last one. Killing
		// a boss or the last mob while alive places the end teleporter. Any other kill drops loot
		// using this mob's rarity.
		if(GlobalData.MOB_isBOSS==true & GlobalData.PLAYER_LIFE>0) {
			PlaceEndTeleporter();	
			myUI.UpdatePlayerStats();
		} else if(listMonsters.Count<=1 & GlobalData.PLAYER_LIFE>0) {
			PlaceEndTeleporter();	
			myUI.UpdatePlayerStats();
		} else {
			myUI.UpdatePlayerStats();
			DropLoot(GlobalData.MOB_LOCX,GlobalData.MOB_LOCY,listMonsters[numMob].mobRarity);	
		}

		GlobalData.boardX=GlobalData.MOB_LOCX;
		GlobalData.boardY=GlobalData.MOB_LOCY;
		myUI.refreshInfo();
		// Removal is last because the lines above still read listMonsters[numMob].
		listMonsters.RemoveAt(numMob);

    }


	/// <summary>
	/// Spawns the green number prefab just below and to the left of the active mob. It shows up to
	/// three digits by picking number sprites from child sprites 1 to 3. Digits above the hundreds
	/// are dropped by the % 10: 1234 shows 234.
	/// </summary>
	private void HealMob(int life) {
		
		bool hideDizaine=false;
		bool hideCentaine=false;
		string directionPath = "Green";
		int spriteNum = 5;
		GameObject ob = Instantiate(GameData.inBoardPrefabs[spriteNum], activeMob.transform.position, transform.rotation) as GameObject;
		ob.transform.position=new Vector3(activeMob.transform.position.x-8,activeMob.transform.position.y-9,-10);
		
		int Unite=life%10;
		int Dizaine=(life/10)%10;
		int Centaine=(life/100)%10;
		
		// A zero tens digit only matters when the hundreds digit is also zero. For 105 the
		// three-digit branch still draws 1, 0, 5.
		if(Dizaine<1)  {
			hideDizaine=true;
		}
		if(Centaine<1) {
			hideCentaine=true;
		}
		
		multiScriptLife = ob.GetComponentsInChildren<tk2dSprite>();
		
		// Digits are right-aligned: for 47, sprite 2 takes 7 and sprite 1 takes 4. For 5, only
		// sprite 1 is set, to 5.
		if(hideCentaine==false) {
			
			int i=multiScriptLife[3].GetSpriteIdByName(directionPath+"Number"+Unite);
			multiScriptLife[3].spriteId=i;
			
			int i2=multiScriptLife[2].GetSpriteIdByName(directionPath+"Number"+Dizaine);
			multiScriptLife[2].spriteId=i2;
			
			int i3=multiScriptLife[1].GetSpriteIdByName(directionPath+"Number"+Centaine);
			multiScriptLife[1].spriteId=i3;
			
		} else if(hideDizaine==false) {
			
			int i2=multiScriptLife[2].GetSpriteIdByName(directionPath+"Number"+Unite);
			multiScriptLife[2].spriteId=i2;
			
			int i3=multiScriptLife[1].GetSpriteIdByName(directionPath+"Number"+Dizaine);
			multiScriptLife[1].spriteId=i3;
			
		} else {
			
			int i3=multiScriptLife[1].GetSpriteIdByName(directionPath+"Number"+Unite);
			multiScriptLife[1].spriteId=i3;
		}
		
	}

	/// <summary>
	/// Same digit layout as HealMob, but the number is placed under the player.
	/// </summary>
	private void HealPlayer(int life) {
		
		bool hideDizaine=false;
		bool hideCentaine=false;
		string directionPath = "Green";
		int spriteNum = 5;
		GameObject ob = Instantiate(GameData.inBoardPrefabs[spriteNum], player.transform.position, transform.rotation) as GameObject;
		ob.transform.position=new Vector3(player.transform.position.x-8,player.transform.position.y-9,-10);
		
		int Unite=life%10;
		int Dizaine=(life/10)%10;
		int Centaine=(life/100)%10;
		
		if(Dizaine<1)  {
			hideDizaine=true;
		}
		if(Centaine<1) {
			hideCentaine=true;
		}
		
		multiScriptLife = ob.GetComponentsInChildren<tk2dSprite>();
		
		if(hideCentaine==false) {
			
			int i=multiScriptLife[3].GetSpriteIdByName(directionPath+"Number"+Unite);
			multiScriptLife[3].spriteId=i;
			
			int i2=multiScriptLife[2].GetSpriteIdByName(directionPath+"Number"+Dizaine);
			multiScriptLife[2].spriteId=i2;
			
			int i3=multiScriptLife[1].GetSpriteIdByName(directionPath+"Number"+Centaine);
			multiScriptLife[1].spriteId=i3;
			
		} else if(hideDizaine==false) {
			
			int i2=multiScriptLife[2].GetSpriteIdByName(directionPath+"Number"+Unite);
			multiScriptLife[2].spriteId=i2;
			
			int i3=multiScriptLife[1].GetSpriteIdByName(directionPath+"Number"+Dizaine);
			multiScriptLife[1].spriteId=i3;
			
		} else {
			
			int i3=multiScriptLife[1].GetSpriteIdByName(directionPath+"Number"+Unite);
			multiScriptLife[1].spriteId=i3;
		}
		
	}

    /// <summary>
    /// Releases the key, run and click locks and clears questionAsk, giving input back to the
    /// board. ValidateName ends with it.
    /// </summary>
    public void OkNow() {
		cantHitKey=false;
		cantRun=false;
		cantClick=false;
		GlobalData.questionAsk=false;
	}


	// The name prompt of a new run is validated: the hero takes the typed name (or keeps the proposed one).
	void ValidateName() {
		if (MyNameInput.Text.Trim() != "") GlobalData.RogueName = MyNameInput.Text.Trim();
		// The final name, typed or kept, is written back into the display field. Commit makes the
		// text mesh show the new value.
		MyNameInputToFill.text = GlobalData.RogueName;
		MyNameInputToFill.Commit();
		startInfos.SetActive(false);
		NameAtStart.SetActive(false);
		fondNoirTotal.SetActive(false);
		fondNoirTotalF.SetActive(false);
		AudioController.Play("Click");
		OkNow();
	}

	/// <summary>
	/// Hides the three protection icons, then shows only the active ones, packed into consecutive
	/// miniPowerPos slots. For example, with only Vaccine and DivineLight active, they take slots 0
	/// and 1 and miniActive ends at 2.
	/// </summary>
	void placeBackMini() {
		aprotectPoison.SetActive(false);
		aprotectUndead.SetActive(false);
		adivineLight.SetActive(false);
		miniActive=0;
		if(GlobalData.POWER_Antidote) {
			aprotectPoison.SetActive(true);	
			aprotectPoison.transform.localPosition=miniPowerPos[miniActive];
			miniActive++;
		}
		if(GlobalData.POWER_Vaccine) {
			aprotectUndead.SetActive(true);	
			aprotectUndead.transform.localPosition=miniPowerPos[miniActive];
			miniActive++;
		}
		if(GlobalData.POWER_DivineLight) {
			adivineLight.SetActive(true);
			adivineLight.transform.localPosition=miniPowerPos[miniActive];
			miniActive++;
		}
		
	}

	/// <summary>
	/// Picks the face sprite from numIDFace by class, gender (1 only for exactly "Female") and
	/// state. The states are: 0 calm, 1 fighting, 2 poisoned, 3 weakened, 4 poisoned in a fight, 5
	/// weakened in a fight. Poison is checked before weakness, so it wins when both apply.
	/// </summary>
	void initFace() {
			
		int genderId=0;
			
		if(GlobalData.PLAYER_GENDER=="Female") {
			genderId=1;	
		}
			
		int statId=0;
			
		if(inFight && GlobalData.POISON_FORCE>0) {
			statId=4;
		} else if(inFight && GlobalData.WEAKNESS_FORCE>0) {
			statId=5;
		} else if(inFight) {
			statId=1;
		} else if(GlobalData.POISON_FORCE>0) {
			statId=2;
		} else if(GlobalData.WEAKNESS_FORCE>0) {
			statId=3;
		}
			
		playerFace.spriteId=numIDFace[GlobalData.PLAYER_CLASSNUM,genderId,statId];
			
		}

	
	/// <summary>
	/// Starts a new roll: it recentres the camera on the player, shows the dice bar and both hands,
	/// and hides the click prompt and the player shadows.
	/// </summary>
	void HideRollDice() {
		AudioController.Play("Dice");
		CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
		StartCoroutine(WaitForCamera());
		diceBar.SetActive(true);
		humanHand.SetActive(true);
		monsterHand.SetActive(true);
		ClickDice.SetActive(false);
		playerShadow1.SetActive(false);
		playerShadow2.SetActive(false);

		// RESET DICE EACH TIME
		dice[4].SetActive(true);
		// The four rolling dice are put back at the positions of dice 5 to 8 and given a random
		// rotation before the tweens start.
		for(int k=0;k<4;k++) {
			dice[k].SetActive(true);
			dice[k].transform.position=dice[k+5].transform.position;
			dice[k].transform.rotation=UnityEngine.Random.rotation;
		}
	

		// When aMobX has entries, the mob's two dice and its damage and effect icons are hidden:
		// the renderers are disabled and the icons made transparent.
		if(aMobX.Count!=0) {
			dice[2].GetComponent<MeshRenderer>().enabled=false;
			dice[3].GetComponent<MeshRenderer>().enabled=false;
			icoDamageMob.GetComponent<tk2dSprite>().color=Color.clear;
			icoEffectMob.GetComponent<tk2dSprite>().color=Color.clear;
		} else {
			dice[2].GetComponent<MeshRenderer>().enabled=true;
			dice[3].GetComponent<MeshRenderer>().enabled=true;
			icoDamageMob.GetComponent<tk2dSprite>().color=Color.white;
			icoEffectMob.GetComponent<tk2dSprite>().color=Color.white;
		}

		InitDicePlayer();
		// The dice are made kinematic and gravity-free, so only the Go tweens below move them.
		dice[0].GetComponent<Rigidbody>().GetComponent<Rigidbody>().isKinematic=true;
		dice[1].GetComponent<Rigidbody>().GetComponent<Rigidbody>().isKinematic=true;
		dice[2].GetComponent<Rigidbody>().GetComponent<Rigidbody>().isKinematic=true;
		dice[3].GetComponent<Rigidbody>().GetComponent<Rigidbody>().isKinematic=true;

		dice[0].GetComponent<Rigidbody>().useGravity=false;
		dice[1].GetComponent<Rigidbody>().useGravity=false;
		dice[2].GetComponent<Rigidbody>().useGravity=false;
		dice[3].GetComponent<Rigidbody>().useGravity=false;
		Go.to(diceBar.transform, 0.2f,new GoTweenConfig().shake(new Vector3(50.0f, 20, 0.0f), GoShakeType.Position, 1, false));
		Go.to(dice[0].transform, 0.2f,new GoTweenConfig().shake(new Vector3(50.0f, 20, 0.0f), GoShakeType.Position, 1, false));
		Go.to(dice[1].transform, 0.2f,new GoTweenConfig().shake(new Vector3(50.0f, 20, 0.0f), GoShakeType.Position, 1, false));
		Go.to(dice[2].transform, 0.2f,new GoTweenConfig().shake(new Vector3(50.0f, 20, 0.0f), GoShakeType.Position, 1, false));
		Go.to(dice[3].transform, 0.2f,new GoTweenConfig().shake(new Vector3(50.0f, 20, 0.0f), GoShakeType.Position, 1, false));

		// Random.Range with integers excludes the upper bound, so each face is 1 to 6.
		diceFaceUp[0]=UnityEngine.Random.Range(1,7);
		diceFaceUp[1]=UnityEngine.Random.Range(1,7);
		diceFaceUp[2]=UnityEngine.Random.Range(1,7);
		diceFaceUp[3]=UnityEngine.Random.Range(1,7);

		// Each face value maps to one fixed rotation, tweened over 0.2 seconds, so that face ends
		// up showing.
		for(int q=0;q<4;q++) {
			switch(diceFaceUp[q]) {
				case 1:Go.to(dice[q].transform, 0.2f,new GoTweenConfig().rotation(new Vector3(0.0f, 90, 90), true));break;
				case 2:Go.to(dice[q].transform, 0.2f,new GoTweenConfig().rotation(new Vector3(270, 0, 0), true));break;
				case 3:Go.to(dice[q].transform, 0.2f,new GoTweenConfig().rotation(new Vector3(90.0f, 270, 0), true));break;
				case 4:Go.to(dice[q].transform, 0.2f,new GoTweenConfig().rotation(new Vector3(90.0f, 90, 0), true));break;
				case 5:Go.to(dice[q].transform, 0.2f,new GoTweenConfig().rotation(new Vector3(0, 0, 270.0f), true));break;
				case 6:Go.to(dice[q].transform, 0.2f,new GoTweenConfig().rotation(new Vector3(0, 180, 0.0f), true));break;
			}
		}
	}

	/// <summary>
	/// Runs through Invoke from KillTheMob, one second after the kill, using the plusB amount
	/// stored then.
	/// </summary>
	void ShowAfterLife() {
		AudioController.Play("Heal");
		DrinkMe(plusB,-1);
		myUI.ShowOverLife(plusB);
	}

	#region	Cursor Particle

	/// <summary>
	/// numi indexes cursorTextures. The alt powers pass 16 and 18.
	/// </summary>
	void ShowParticle(int numi) {

		CursorParticle.SetActive (true);
		CursorParticle.GetComponent<Renderer>().material.mainTexture = cursorTextures [numi];
	}
	#endregion

	/// <summary>
	/// powerNum arrives 1-based (1 to 3) and is turned into a slot index. Slot 0 is the utility
	/// power, slot 1 escape and slot 2 action. Each launches the class's power number from
	/// numPower.
	/// </summary>
	void AltPower(int powerNum) {
		powerNum--;
		// A fresh launch needs the slot at 100%, no pending question or click lock, a resolved
		// attack, and no power spell or alt already active.
		if(GlobalData.AltPower[powerNum]==100 && !cantClick && !GlobalData.questionAsk && attackResolved && !GlobalData.PowerSpell && !altActivated) {
			
			if(powerNum==0) {
				
				LaunchAltUtil(numPower[GlobalData.PLAYER_CLASSNUM,powerNum]);
				
			} else if(powerNum==1) {
				
				LaunchAltEscape(numPower[GlobalData.PLAYER_CLASSNUM,powerNum]);
				
			} else if(powerNum==2) {
				
				LaunchAltAction(numPower[GlobalData.PLAYER_CLASSNUM,powerNum]);
				
			}
			
		} else if(!cantClick && !GlobalData.questionAsk && attackResolved && altActivated) {

			if(powerNum==0) {
				
				LaunchAltUtil(numPower[GlobalData.PLAYER_CLASSNUM,powerNum]);
				
			} else if(powerNum==1) {
				
				LaunchAltEscape(numPower[GlobalData.PLAYER_CLASSNUM,powerNum]);
				
			} else if(powerNum==2) {
				
				LaunchAltAction(numPower[GlobalData.PLAYER_CLASSNUM,powerNum]);
				
			}
		} else {
			AudioController.Play("NotGood");
		}
		
		
	}


	/// <summary>
	/// Rebuilds the three power buttons for the current class. It destroys the old icons, loads the
	/// prefabs named power{class}-1 to -3 into the cadreP frames, and points their button messages
	/// at the GAMEMANAGER object.
	/// </summary>
	void placeBackPower() {
		
		if(iconPower[0]!=null) {DestroyImmediate(iconPower[0]);}
		if(iconPower[1]!=null) {DestroyImmediate(iconPower[1]);}
		if(iconPower[2]!=null) {DestroyImmediate(iconPower[2]);}
		gameM = GameObject.Find ("GAMEMANAGER");
		iconPower[0] = (GameObject) Instantiate(Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-1") as GameObject, cadreP[0].transform.position, transform.rotation) as GameObject;
		iconPower[0].transform.parent=cadreP[0].transform;
		
		iconPower[1] = (GameObject) Instantiate(Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-2") as GameObject, cadreP[1].transform.position, transform.rotation) as GameObject;
		iconPower[1].transform.parent=cadreP[1].transform;
		
		iconPower[2] = (GameObject) Instantiate(Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-3") as GameObject, cadreP[2].transform.position, transform.rotation) as GameObject;
		iconPower[2].transform.parent=cadreP[2].transform;

		iconPower[0].GetComponent<tk2dButtonOriginal>().targetObject=gameM;
		iconPower[1].GetComponent<tk2dButtonOriginal>().targetObject=gameM;
		iconPower[2].GetComponent<tk2dButtonOriginal>().targetObject=gameM;
		
		powerSprite[0]=iconPower[0].GetComponent<tk2dSprite>();
		powerSprite[1]=iconPower[1].GetComponent<tk2dSprite>();
		powerSprite[2]=iconPower[2].GetComponent<tk2dSprite>();
		
		
		// A slot under 100% gets a faded icon (alpha 0.2) and a white percentage label. A full
		// slot gets a fully transparent label instead.
		if(GlobalData.AltPower[0]<100) {
			iconPower[0].GetComponent<tk2dSprite>().color=new Color(1.0f,1.0f,1.0f,0.2f);
			percentPower[0].color=Color.white;
			percentPower[0].text = string.Empty + GlobalData.AltPower[0]+"%";
			percentPower[0].Commit ();
		} else {
			percentPower[0].color=new Color(1.0f,1.0f,1.0f,0.0f);
		}
		
		if(GlobalData.AltPower[1]<100) {
			iconPower[1].GetComponent<tk2dSprite>().color=new Color(1.0f,1.0f,1.0f,0.2f);
			percentPower[1].color=Color.white;
			percentPower[1].text = string.Empty + GlobalData.AltPower[1]+"%";
			percentPower[1].Commit ();	
		} else {
			percentPower[1].color=new Color(1.0f,1.0f,1.0f,0.0f);
		}
		
		if(GlobalData.AltPower[2]<100) {
			iconPower[2].GetComponent<tk2dSprite>().color=new Color(1.0f,1.0f,1.0f,0.2f);
			percentPower[2].color=Color.white;
			percentPower[2].text = string.Empty + GlobalData.AltPower[2]+"%";
			percentPower[2].Commit ();	
		} else {
			percentPower[2].color=new Color(1.0f,1.0f,1.0f,0.0f);
		}
		
	}

	/// <summary>
	/// Adds charge to each slot, clamped at 100. With VOID the gains are 20/18/15, otherwise
	/// 35/25/20. For example, without VOID, slot 0 goes 0 → 35 → 70 → 100 (105 is clamped), so it
	/// needs three kills.
	/// </summary>
	void AddAltPower() {
		
		if(GlobalData.VOID) {
			GlobalData.AltPower[0]=GlobalData.AltPower[0]+20;
			if(GlobalData.AltPower[0]>100) {GlobalData.AltPower[0]=100;}
			GlobalData.AltPower[1]=GlobalData.AltPower[1]+18;
			if(GlobalData.AltPower[1]>100) {GlobalData.AltPower[1]=100;}
			GlobalData.AltPower[2]=GlobalData.AltPower[2]+15;
			if(GlobalData.AltPower[2]>100) {GlobalData.AltPower[2]=100;}
		} else {
			GlobalData.AltPower[0]=GlobalData.AltPower[0]+35;
			if(GlobalData.AltPower[0]>100) {GlobalData.AltPower[0]=100;}
			GlobalData.AltPower[1]=GlobalData.AltPower[1]+25;
			if(GlobalData.AltPower[1]>100) {GlobalData.AltPower[1]=100;}
			GlobalData.AltPower[2]=GlobalData.AltPower[2]+20;
			if(GlobalData.AltPower[2]>100) {GlobalData.AltPower[2]=100;}
		}
		
		// Refreshes the buttons in the same way as placeBackPower. A slot that has just reached
		// 100 gets a white icon and a hidden label.
		if(GlobalData.AltPower[0]<100) {
			iconPower[0].GetComponent<tk2dSprite>().color=new Color(1.0f,1.0f,1.0f,0.2f);
			percentPower[0].text = string.Empty + GlobalData.AltPower[0]+"%";
			percentPower[0].Commit ();
			
		} else {
			percentPower[0].color=new Color(1.0f,1.0f,1.0f,0.0f);
			iconPower[0].GetComponent<tk2dSprite>().color=Color.white;
		}
		
		if(GlobalData.AltPower[1]<100) {
			iconPower[1].GetComponent<tk2dSprite>().color=new Color(1.0f,1.0f,1.0f,0.2f);
			percentPower[1].text = string.Empty + GlobalData.AltPower[1]+"%";
			percentPower[1].Commit ();
		} else {
			percentPower[1].color=new Color(1.0f,1.0f,1.0f,0.0f);
			iconPower[1].GetComponent<tk2dSprite>().color=Color.white;
		}
		
		if(GlobalData.AltPower[2]<100) {
			iconPower[2].GetComponent<tk2dSprite>().color=new Color(1.0f,1.0f,1.0f,0.2f);
			percentPower[2].text = string.Empty + GlobalData.AltPower[2]+"%";
			percentPower[2].Commit ();
		} else {
			percentPower[2].color=new Color(1.0f,1.0f,1.0f,0.0f);
			iconPower[2].GetComponent<tk2dSprite>().color=Color.white;
		}
		
	}

	/// <summary>
	/// Handles only power numbers 7, 11, 12, 15 and 18. Any other number does nothing.
	/// </summary>
	void LaunchAltUtil(int numPower) {

		// Power 7 pulls every mob to z = -8 so it draws in front. BringBackMobs is invoked three
		// seconds later.
		if(numPower==7) {
			if(!GlobalData.PowerSpell && !cantRun) {
				float x=0.0f;
				float y=0.0f;
				AudioController.Play("CastSpell");
				altPowerAnim1.SetActive(true);
				for(int i=0;i<listMonsters.Count;i++) {
					x=listMonsters[i].mob.transform.position.x;
					y=listMonsters[i].mob.transform.position.y;
					listMonsters[i].mob.transform.position=new Vector3(x,y,-8);
				}
				Invoke ("BringBackMobs", 3.0f);
				ValidateAlt(0);
			} else {
				AudioController.Play("NotGood");
			}
		}
		
		// Power 11 shows the hidden objects that still exist and brings them forward for three
		// seconds, until BringBackHidden runs.
		if(numPower==11) {
			if(!GlobalData.PowerSpell && !cantRun) {
				float x=0.0f;
				float y=0.0f;
				AudioController.Play("CastSpell");
				altPowerAnim1.SetActive(true);
				for(int i=0;i<listHidden.Count;i++) {
					if(listHidden[i].obj!=null) {
						listHidden[i].obj.SetActive(true);
						x=listHidden[i].obj.transform.position.x;
						y=listHidden[i].obj.transform.position.y;
						listHidden[i].obj.transform.position=new Vector3(x,y,-8);
					}
				}
				Invoke ("BringBackHidden", 3.0f);
				ValidateAlt(0);
			} else {
				AudioController.Play("NotGood");
				
			}
		}
		
		// Powers 12 and 15 toggle. Casting sets PowerSpell, shows the cursor particle if enabled,
		// and calls ValidateAlt. Any blocking state, including the spell already being active,
		// cancels instead through ResetPower and UnValidateAlt.
		if(numPower==12) {
			if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
				altPowerAnim1.SetActive(true);
				AudioController.Play("CastSpell");
				GlobalData.PowerSpell=true;
				if(GlobalData.showCursorEffect) {
					ShowParticle (16);
				}
				
				ValidateAlt(0);
			} else {
				altPowerAnim1.SetActive(false);
				GlobalData.PowerSpell=false;
				ResetPower();
				UnValidateAlt(0);
				
			}
		}
		
		if(numPower==15) {
			if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
				altPowerAnim1.SetActive(true);
				// Power 15 also sets POWER_WizardEye before the spell is marked active.
				GlobalData.POWER_WizardEye=true;
				AudioController.Play("CastSpell");
				if(GlobalData.showCursorEffect) {
					ShowParticle (18);
				}
				
				GlobalData.PowerSpell=true;
				ValidateAlt(0);
			} else {
				altPowerAnim1.SetActive(false);
				GlobalData.PowerSpell=false;
				ResetPower();
				UnValidateAlt(0);
				
			}
		}

		// Power 18 brings the items still present to z = -8 for three seconds, until
		// BringBackItems runs.
		if(numPower==18) {
			if(!GlobalData.PowerSpell && !cantRun) {
				float x=0.0f;
				float y=0.0f;
				AudioController.Play("CastSpell");
				altPowerAnim1.SetActive(true);
				for(int i=0;i<listItems.Count;i++) {
					if(listItems[i].obj!=null) {
						x=listItems[i].obj.transform.position.x;
						y=listItems[i].obj.transform.position.y;
						listItems[i].obj.transform.position=new Vector3(x,y,-8);
					}
				}
				Invoke ("BringBackItems", 3.0f);
				ValidateAlt(0);
			} else {
				AudioController.Play("NotGood");
				
			}
		}
		
	}

}
