/*
 * Resolves one combat round from four dice faces, swaps the dice textures, and runs the dice-set
 * picker, all through fields of GameManagerRPG and static GlobalData. CalcDice reads diceFaceUp[0]
 * and [1] for the player's damage and effect dice and [2] and [3] for the mob's, and turns table
 * codes into modif_ fields, gold, piety, mana or an active spell. It then recomputes the player's
 * attack and defense totals and refreshes the UI. ChooseDice opens and closes the picker.
 * ChooseDiceSet stores the picked set, reloads the player's textures through InitDicePlayer and
 * saves prefs, and ChangeSpriteAttackedMob builds the mob sprite name from type, zone and rank.
 */
using System;

using UnityEngine;
using com.ootii.Actors.LifeCores;
using com.ootii.Messages;
using com.ootii.Cameras;
using com.ootii.Geometry;
using UnityStandardAssets.ImageEffects;


using DG.Tweening;


public partial class GameManagerRPG : MonoBehaviour {


		/// <summary>
		/// Each die face is 1-based, so it is reduced by one to pick the column, while the row is
		/// the die's dieDamage or dieEffect. For example, dieDamage 2 with face 3 reads
		/// damageDice[2,2]. A code with no case changes nothing. Attack and defense modifiers are
		/// stepped with ++ and -- from their current values rather than set, so their starting
		/// point depends on whatever last assigned them.
		/// </summary>
		void CalcDice(){
		
			//Dice Damages	
			switch (GameRPGData.damageDice[GameRPGData.playerDice[GlobalData.diceChosen].dieDamage,diceFaceUp[0]-1]){
				// Code 1 is the worst damage result, -80, and is also counted toward achievement
				// 6.
				case 1:
					modif_PlayerDamages = -80;					
					AudioController.Play("Fumble");

					// The counter stops at 30, so repeated results cannot push it past the
					// threshold.
					if (GlobalData.achievNumi[6] < 30){	
						GlobalData.achievNumi[6] ++;	
					}

					// Unlocking is checked on every code 1 roll, so a counter already at 30 still
					// unlocks if the flag is false.
					if (GlobalData.achievUnlock[6] == false && GlobalData.achievNumi[6] >= 30){		
						unlockAchiev(6);						
					}
					break;
				case 2:
					// Codes 2 to 8 differ only in the damage modifier, which rises from -20 to
					// +100, and each plays the class attack sound.
					modif_PlayerDamages = -20;	
					AudioObject a2 = AudioController.Play("Attack"+GlobalData.PLAYER_CLASSNUM);
					// Play can return null, so the pitch is only changed when a sound object
					// actually came back.
					if (a2 != null)	{
					
						// The integer Random.Range excludes its maximum, so this gives -10 to 10
						// inclusive before AudioObject.TransformPitch turns it into the pitch
						// value.
						int randomNumber = UnityEngine.Random.Range(-10,11);
						a2.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(randomNumber);						
					
					}
					break;
				case 3:
					modif_PlayerDamages = -10;				
					AudioObject a = AudioController.Play("Attack"+GlobalData.PLAYER_CLASSNUM);					
					if (a != null)	{
					
						int randomNumber = UnityEngine.Random.Range(-10,11);
						a.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(randomNumber);						
					
					}
					break;
				case 4:
					modif_PlayerDamages = 0;					
					AudioObject a1 = AudioController.Play("Attack"+GlobalData.PLAYER_CLASSNUM);
					if (a1 != null)	{
					
						int randomNumber = UnityEngine.Random.Range(-10,11);
						a1.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(randomNumber);						
					
					}
					break;
				case 5:
					modif_PlayerDamages = 10;					
					AudioObject a3 = AudioController.Play("Attack"+GlobalData.PLAYER_CLASSNUM);
					if (a3 != null)	{
					
						int randomNumber = UnityEngine.Random.Range(-10,11);
						a3.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(randomNumber);						
					
					}
					break;
				case 6:
					modif_PlayerDamages = 20;					
					AudioObject a4 = AudioController.Play("Attack"+GlobalData.PLAYER_CLASSNUM);
					if (a4 != null)	{
					
						int randomNumber = UnityEngine.Random.Range(-10,11);
						a4.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(randomNumber);						
					
					}
					break;
				case 7:
					modif_PlayerDamages = 50;					
					AudioObject a5 = AudioController.Play("Attack"+GlobalData.PLAYER_CLASSNUM);
					if (a5 != null)	{
					
						int randomNumber = UnityEngine.Random.Range(-10,11);
						a5.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(randomNumber);						
					
					}
					break;
				case 8:
					modif_PlayerDamages = 100;					
					AudioObject a6 = AudioController.Play("Attack"+GlobalData.PLAYER_CLASSNUM);
					if (a6 != null)	{
					
						int randomNumber = UnityEngine.Random.Range(-10,11);
						a6.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(randomNumber);						
					
					}
					break;
				case 9:
					// Code 9 sets the parry flag and lowers damage by 40. Code 10 parries as well,
					// but raises damage by 20 and plays both the parry and the attack sounds.
					modif_PlayerParade = true;
					modif_PlayerDamages = -40;					
					AudioController.Play("Parry");
					break;
				case 10:
					modif_PlayerDamages = 20;					
					modif_PlayerParade = true;
					AudioController.Play("Parry");
					
					AudioObject a7 = AudioController.Play("Attack"+GlobalData.PLAYER_CLASSNUM);
					if (a7 != null)	{
					
						int randomNumber = UnityEngine.Random.Range(-10,11);
						a7.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(randomNumber);						
					
					}
					break;
					
			}
			
			
			//Dice Effects
			
			switch (GameRPGData.effectDice[GameRPGData.playerDice[GlobalData.diceChosen].dieEffect,diceFaceUp[1]-1]){
				case 1:
					modif_PlayerAttack++;
					break;
				case 2:
					modif_PlayerAttack--;
					break;
				case 3:
					modif_PlayerDefense++;
					break;
				case 4:
					modif_PlayerDefense--;
					break;
				case 5:
					modif_FirstStrike = true;
					break;
				case 6:
					// Gold is capped at 999, so 995 becomes 1005 and is clamped to 999.
					GlobalData.PLAYER_GOLD += 10;
                    if (GlobalData.PLAYER_GOLD > 999) {
                        GlobalData.PLAYER_GOLD = 999;
                    }
					myUI.UpdatePlayerStats();					
					// The UI refresh and the bonus popup come after the clamp, so they always show
					// the capped value.
					myUI.ShowOverBonus(80);					
					AudioController.Play("Coins");
					break;
				case 7:
					GlobalData.PLAYER_PIETY += 10;
                    if (GlobalData.PLAYER_PIETY > 999) {
                        GlobalData.PLAYER_PIETY = 999;
                    }
					myUI.UpdatePlayerStats();
					myUI.ShowOverBonus(11);
					AudioController.Play("Benediction");
					break;
				case 8:
					modif_healinfight = true;					
					break;
				case 9:
					// Mana rises by 25 percent, rounded up. For example, 10 mana gains ceil(2.5) =
					// 3 and becomes 13, then is capped at PLAYER_MANAMAX. At 0 mana the gain is 0.
					GlobalData.PLAYER_MANA += Mathf.CeilToInt(GlobalData.PLAYER_MANA * 25f / 100f);
					if (GlobalData.PLAYER_MANA > GlobalData.PLAYER_MANAMAX) {
						GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
					}
					myUI.UpdatePlayerStats();
					AudioController.Play("Mana");
					break;
				case 10:
					modif_PlayerSuperParade = true;					
					break;
				case 11:
					// Codes 11 to 20 come in pairs for type indices 0 to 4: odd codes set +20 and
					// even codes set -20. These are assignments, so a later roll replaces the
					// earlier value instead of adding to it.
					modif_PlayerVsType[0] = 20;					
					break;
				case 12:
					modif_PlayerVsType[0] = -20;					
					break;
				case 13:
					modif_PlayerVsType[1] = 20;					
					break;
				case 14:
					modif_PlayerVsType[1] = -20;					
					break;
				case 15:
					modif_PlayerVsType[2] = 20;					
					break;
				case 16:
					modif_PlayerVsType[2] = -20;					
					break;
				case 17:
					modif_PlayerVsType[3] = 20;					
					break;
				case 18:
					modif_PlayerVsType[3] = -20;					
					break;
				case 19:
					modif_PlayerVsType[4] = 20;					
					break;
				case 20:
					modif_PlayerVsType[4] = -20;					
					break;
				case 21:
					// Codes 21 to 40 select spell activePower = code - 20, that is 1 to 20.
					// ResetPower runs first, and numberShowSpell is read at activePower - 1, so it
					// needs 20 entries for code 40.
					ResetPower();
					GlobalData.activePower = 1;
					SpellButton.GetComponent<tk2dSprite>().color = Color.white;
					SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
					AudioController.Play("CastSpell");
					break;
				case 22:
					ResetPower();
					GlobalData.activePower = 2;
					SpellButton.GetComponent<tk2dSprite>().color = Color.white;
					SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
					AudioController.Play("CastSpell");
					break;
				case 23:
					ResetPower();
					GlobalData.activePower = 3;
					SpellButton.GetComponent<tk2dSprite>().color = Color.white;
					SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
					AudioController.Play("CastSpell");
					break;
				case 24:
					ResetPower();
					GlobalData.activePower = 4;
					SpellButton.GetComponent<tk2dSprite>().color = Color.white;
					SpellSelected.GetComponent<tk2dSprite>().spriteId =numberShowSpell[GlobalData.activePower-1];
					AudioController.Play("CastSpell");
					break;
				case 25:
					ResetPower();
					GlobalData.activePower = 5;
					SpellButton.GetComponent<tk2dSprite>().color = Color.white;
					SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
					AudioController.Play("CastSpell");
					break;
				case 26:
					ResetPower();
					GlobalData.activePower = 6;
					SpellButton.GetComponent<tk2dSprite>().color = Color.white;
					SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
					AudioController.Play("CastSpell");
					break;
				case 27:
					ResetPower();
					GlobalData.activePower = 7;
					SpellButton.GetComponent<tk2dSprite>().color = Color.white;
					SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
					AudioController.Play("CastSpell");
					break;
				case 28:
					ResetPower();
					GlobalData.activePower = 8;
					SpellButton.GetComponent<tk2dSprite>().color = Color.white;
					SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
					AudioController.Play("CastSpell");
					break;
				case 29:
					ResetPower();
					GlobalData.activePower = 9;
					SpellButton.GetComponent<tk2dSprite>().color = Color.white;
					SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
					AudioController.Play("CastSpell");
					break;
				case 30:
					ResetPower();
					GlobalData.activePower = 10;
					SpellButton.GetComponent<tk2dSprite>().color = Color.white;
					SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
					AudioController.Play("CastSpell");
					break;
				case 31:
					ResetPower();
					GlobalData.activePower = 11;
					SpellButton.GetComponent<tk2dSprite>().color = Color.white;
					SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
					AudioController.Play("CastSpell");
					break;
				case 32:
					ResetPower();
					GlobalData.activePower = 12;
					SpellButton.GetComponent<tk2dSprite>().color = Color.white;
					SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
					AudioController.Play("CastSpell");
					break;
				case 33:
					ResetPower();
					GlobalData.activePower = 13;
					SpellButton.GetComponent<tk2dSprite>().color = Color.white;
					SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
					AudioController.Play("CastSpell");
					break;
				case 34:
					ResetPower();
					GlobalData.activePower = 14;
					SpellButton.GetComponent<tk2dSprite>().color = Color.white;
					SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
					AudioController.Play("CastSpell");
					break;
				case 35:
					ResetPower();
					GlobalData.activePower = 15;
					SpellButton.GetComponent<tk2dSprite>().color = Color.white;
					SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
					AudioController.Play("CastSpell");
					break;
				case 36:
					ResetPower();
					GlobalData.activePower = 16;
					SpellButton.GetComponent<tk2dSprite>().color = Color.white;
					SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
					AudioController.Play("CastSpell");
					break;
				case 37:
					ResetPower();
					GlobalData.activePower = 17;
					SpellButton.GetComponent<tk2dSprite>().color = Color.white;
					SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
					AudioController.Play("CastSpell");
					break;
				case 38:
					ResetPower();
					GlobalData.activePower = 18;
					SpellButton.GetComponent<tk2dSprite>().color = Color.white;
					SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
					AudioController.Play("CastSpell");
					break;
				case 39:
					ResetPower();
					GlobalData.activePower = 19;
					SpellButton.GetComponent<tk2dSprite>().color = Color.white;
					SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
					AudioController.Play("CastSpell");
					break;
				case 40:
					ResetPower();
					GlobalData.activePower = 20;
					SpellButton.GetComponent<tk2dSprite>().color = Color.white;
					SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
					AudioController.Play("CastSpell");
					break;
					
			}

			//MOB TURN !!!
			if (mobAdvance == 0){
			
				// The mob uses diceFaceUp[2] with its own die's dieDamage row. The damage values
				// match the player's table, but code 1 plays no sound and counts no achievement.
				switch (GameRPGData.damageDice[GameRPGData.mobDice[mobDiceChosen].dieDamage,diceFaceUp[2]-1]){
				
					case 1:
						modif_MobDamages = -80;
						break;
					case 2:
						modif_MobDamages = -20;
						break;
					case 3:
						modif_MobDamages = -10;
						break;
					case 4:
						modif_MobDamages = 0;
						break;
					case 5:
						modif_MobDamages = 10;
						break;
					case 6:
						modif_MobDamages = 20;
						break;
					case 7:
						modif_MobDamages = 50;
						AudioController.Play("Roar");
						break;
					case 8:
						modif_MobDamages = 100;
						AudioController.Play("Roar");
						break;
					case 9:
						modif_MobParade = true;
						modif_MobDamages = -40;
						AudioController.Play("Parry");
						break;
					case 10:
						modif_MobDamages = 20;
						modif_MobParade = true;
						AudioController.Play("Parry");
						AudioController.Play("Roar");
						break;
						
				}
				
				
				//Dice Effects
				switch (GameRPGData.effectDice[GameRPGData.mobDice[mobDiceChosen].dieEffect,diceFaceUp[3]-1]){
					case 1:
						modif_MobAttack++;
						break;
					case 2:
						modif_MobAttack--;
						break;
					case 3:
						modif_MobDefense++;
						break;
					case 4:
						modif_MobDefense--;
						break;					
					case 8:
						modif_healinfightMob = true;
						break;
					case 10:
						modif_MobSuperParade = true;
						break;
					case 41:
						modif_MobVsType[0] = 20;
						break;
					case 42:
						modif_MobVsType[0] = -20;
						break;
					case 43:
						modif_MobVsType[1] = 20;
						break;
					case 44:
						modif_MobVsType[1] = -20;
						break;
					case 45:
						modif_MobVsType[2] = 20;
						break;
					case 46:
						modif_MobVsType[2] = -20;
						break;
					case 47:
						modif_MobVsType[3] = 20;
						break;
					case 48:
						modif_MobVsType[3] = -20;
						break;
					case 49:
						modif_MobVsType[4] = 20;
						break;
					case 50:
						modif_MobVsType[4] = -20;
						break;
						
				}
			
			}
			
			// Total attack is the base plus equipment, plus that sum times (bonus + modifier) × 10
			// percent, rounded up. For example, 20 + 5 with bonus 1 and modifier 1 gives 25 +
			// ceil(25 × 20 / 100) = 30. With a sum of -1 it gives 25 + ceil(-2.5) = 25 - 2 = 23.
			float playerAttackCalc = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + Mathf.CeilToInt((GlobalData.PLAYER_ATTACK+GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * ((GlobalData.PLAYER_ATTACK_BONUS + modif_PlayerAttack) * 10f) / 100f); 
			// Only mob type 1 adds vsELEMENTS to the attack; defense gets no such term.
			if (GlobalData.MOB_TYPE == 1){
				playerAttackCalc += GlobalData.vsELEMENTS;				
			}
			GlobalData.PLAYER_ATTACK_TOTAL = playerAttackCalc;
			
			// Defense uses the same formula as attack, with the defense base, equipment and bonus.
			float playerDefenseCalc = GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP + Mathf.CeilToInt((GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP) * ((GlobalData.PLAYER_DEFENSE_BONUS + modif_PlayerDefense) * 10f) / 100f); 
			GlobalData.PLAYER_DEFENSE_TOTAL = playerDefenseCalc;
			
			// Both panels are refreshed last, after every modifier and total for this roll has
			// been set.
			myUI.UpdateMobStats();
			myUI.UpdatePlayerStats();
			
		}
		
		
		/// <summary>
		/// The sprite name follows the pattern "Zone" + zone + "-" + kind + rank + suffix. For
		/// example, zone 2, type 1, rank 3 gives "Zone2-Elemental3", or "Zone2-Elemental3Alt" when
		/// VOID is set. Types 6 and 7 leave out the rank. Types 8 and 9 repeat the zone number and
		/// never take the suffix. A type outside 0 to 10 leaves the name empty.
		/// </summary>
		void ChangeSpriteAttackedMob(tk2dSpriteCollectionData dataSprite) {

			char[] chArray = new char[]{'-'};
			
			// The map cell at the mob's position is split on '-', but only its fourth part is
			// used, and only for type 10, so a type 10 cell needs at least four parts.
			string[] dataMob = LevelData.dataObjectsLayer[GlobalData.MOB_LOCX,GlobalData.MOB_LOCY].Split(chArray);

			string currentSpriteName = string.Empty;
			string typeMod = string.Empty;
			if (GlobalData.VOID){
				typeMod = "Alt";
			}

			if (GlobalData.MOB_TYPE == 0){
				
				currentSpriteName = "Zone"+GlobalData.DUNGEON_ZONE+"-Basic"+GlobalData.MOB_RANK+typeMod;
				
			} else if (GlobalData.MOB_TYPE == 1){
				
				currentSpriteName = "Zone"+GlobalData.DUNGEON_ZONE+"-Elemental"+GlobalData.MOB_RANK+typeMod;
				
				
			} else if (GlobalData.MOB_TYPE == 2){
				
				currentSpriteName = "Zone"+GlobalData.DUNGEON_ZONE+"-Vampiric"+GlobalData.MOB_RANK+typeMod;
				
				
			} else if (GlobalData.MOB_TYPE == 3){
				
				currentSpriteName = "Zone"+GlobalData.DUNGEON_ZONE+"-Magical"+GlobalData.MOB_RANK+typeMod;
				
				
			} else if (GlobalData.MOB_TYPE == 4){
				
				currentSpriteName = "Zone"+GlobalData.DUNGEON_ZONE+"-Poisonous"+GlobalData.MOB_RANK+typeMod;
				
				
			} else if (GlobalData.MOB_TYPE == 5){
				
				currentSpriteName = "Zone"+GlobalData.DUNGEON_ZONE+"-Undead"+GlobalData.MOB_RANK+typeMod;
				
			} else if (GlobalData.MOB_TYPE == 6){
				
				currentSpriteName = "Zone"+GlobalData.DUNGEON_ZONE+"-Hidden1"+typeMod;
				
			} else if (GlobalData.MOB_TYPE == 7){
				
				currentSpriteName = "Zone"+GlobalData.DUNGEON_ZONE+"-Hidden2"+typeMod;
				
			} else if (GlobalData.MOB_TYPE == 8){
				
				currentSpriteName = "Zone"+GlobalData.DUNGEON_ZONE+"-Dragon"+GlobalData.DUNGEON_ZONE;
				
			} else if (GlobalData.MOB_TYPE == 9){
				
				currentSpriteName = "Zone"+GlobalData.DUNGEON_ZONE+"-Demon"+GlobalData.DUNGEON_ZONE;
				
			}else if (GlobalData.MOB_TYPE == 10){
				// For type 10 the zone is not part of the name; it is "NPC" followed by the cell's
				// fourth field.
				currentSpriteName = "NPC"+dataMob[3];	
			}
			
			mobFigure.GetComponent<tk2dSprite>().SetSprite(dataSprite, currentSpriteName);
			
		}

		

		
		/// <summary>
		/// Swaps the textures of the four dice, ordered player damage, player effect, mob damage,
		/// mob effect. The player's die comes from playerDiceSet[setDiceChosen, PLAYER_CLASSNUM],
		/// so setDiceChosen must be set before this call, and mobDiceChosen must already hold the
		/// mob's die.
		/// </summary>
		void InitDicePlayer(){

           
			// The current textures are read first so they can be released before new ones are
			// assigned.
			text1 = dice[0].GetComponent<Renderer>().material.mainTexture;
			text2 = dice[1].GetComponent<Renderer>().material.mainTexture;
			text3 = dice[2].GetComponent<Renderer>().material.mainTexture;
			text4 = dice[3].GetComponent<Renderer>().material.mainTexture;
			
			Resources.UnloadAsset(text1);
			Resources.UnloadAsset(text2);
			Resources.UnloadAsset(text3);
			Resources.UnloadAsset(text4);
			
			// Texture names are resolved under Resources/Textures. If a load fails, the "as
			// Texture" cast gives null and the material is left without a texture.
			text1 = Resources.Load("Textures/"+GameRPGData.playerDice[GlobalData.playerDiceSet[GlobalData.setDiceChosen,GlobalData.PLAYER_CLASSNUM]].materialDamage) as Texture;
			text2 = Resources.Load("Textures/"+GameRPGData.playerDice[GlobalData.playerDiceSet[GlobalData.setDiceChosen,GlobalData.PLAYER_CLASSNUM]].materialEffect) as Texture;
			text3 = Resources.Load("Textures/"+GameRPGData.mobDice[mobDiceChosen].materialDamage) as Texture;
			text4 = Resources.Load("Textures/"+GameRPGData.mobDice[mobDiceChosen].materialEffect) as Texture;
            
			
			dice[0].GetComponent<Renderer>().material.mainTexture = text1;
			dice[1].GetComponent<Renderer>().material.mainTexture = text2;
			dice[2].GetComponent<Renderer>().material.mainTexture = text3;
			dice[3].GetComponent<Renderer>().material.mainTexture = text4;
			
		}

		

		/// <summary>
		/// The picker only responds when keys are not locked and either no question is open or the
		/// picker itself is open, which lets it close itself. Any other press plays the refusal
		/// sound instead.
		/// </summary>
		public void ChooseDice (){
		
			
			if (cantHitKey == false && (GlobalData.questionAsk == false  || choosingSet == true)){
			
				AudioController.Play("Toggle");
				
				if (!choosingSet){
					// Setting questionAsk marks the picker as the open question until it is closed
					// here or in ChooseDiceSet.
					GlobalData.questionAsk = true;
                    choosingSet = true;
					set1.SetActive(true);
					set2.SetActive(true);
					// The chest is shown only outside a fight, but closing hides it in every case.
					if (!inFight){
						chest.SetActive(true);
					}
					camSprite.GetComponent<BlurOptimized>().enabled = true;
				} else {
                    fondShowDice.SetActive(false);
					GlobalData.questionAsk = false;
					choosingSet = false;	
					set1.SetActive(false);
					set2.SetActive(false);
					chest.SetActive(false);
					camSprite.GetComponent<BlurOptimized>().enabled = false;
				}
			} else {
				AudioController.Play("NotGood");
			}
		}
		
		/// <summary>
		/// A number of 2 selects set index 1; any other number selects set index 0.
		/// </summary>
		void ChooseDiceSet(int number){
			
            fondShowDice.SetActive(false);

			if (number == 2){				
				
				choosingSet = false;
				// setDiceChosen is written before InitDicePlayer because that method reads it to
				// choose the textures, and diceChosen is taken from the same table entry.
				GlobalData.setDiceChosen = 1;
				GlobalData.diceChosen = GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM];														
				InitDicePlayer();									
				
				// The rarity colouring is skipped while cantRun is set.
				if (!cantRun) {
					ColorRarityPlayer();
				}
				
				set1.SetActive(false);
				set2.SetActive(false);
				chest.SetActive(false);
				GlobalData.questionAsk = false;				
				AudioController.Play("Click");	
				// The choice is saved to player prefs right away, after questionAsk is cleared.
				SaveLevel.SavePlayerPrefs();
				// Sprite 51 marks set 2 on the indicator, and sprite 50 in the other branch marks
				// set 1.
				setNumSprite.spriteId = 51;

			} else {
				choosingSet = false;
				GlobalData.setDiceChosen = 0;
				GlobalData.diceChosen = GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM];														
				InitDicePlayer();									
				
				if (!cantRun) {
					ColorRarityPlayer();
				}
				
				set1.SetActive(false);
				set2.SetActive(false);
				chest.SetActive(false);
				GlobalData.questionAsk = false;				
				AudioController.Play("Click");	
				SaveLevel.SavePlayerPrefs();
				setNumSprite.spriteId = 50;
			}

			// initDiceNum runs after either branch, followed by turning off the background blur
			// that ChooseDice turned on.
			initDiceNum();

				
				camSprite.GetComponent<BlurOptimized>().enabled = false;
			
		}

}
