/*
 * Resolves one combat round from four dice and handles the dice-set panels on the rogue dungeon
 * board. CalcDice reads the face-up values of the player damage, player effect, mob damage and mob
 * effect dice. It maps each face through GameRPGData tables to an outcome code and writes round
 * modifiers, gold, piety, mana or the active spell. It then recomputes the player's attack and
 * defense totals and refreshes the UI. ChooseDice opens and closes the set panel, ChooseDiceSet
 * applies a set and reloads dice textures via InitDicePlayer, and ChooseDiceChest saves and leaves
 * for the dice screen. The menu methods share the questionAsk and choosingSet flags.
 */
using UnityEngine;
using System;
using UnityStandardAssets.ImageEffects;

public partial class GameManagerROGUE : MonoBehaviour
{

	/// <summary>
	/// Each diceFaceUp entry is a 1-based face, so face minus one is the table column, and the
	/// die's dieDamage or dieEffect value is the row. An outcome code with no case changes nothing.
	/// Damage cases overwrite modif_PlayerDamages. The attack and defense effect cases add to or
	/// subtract from the value already stored, so repeated calls accumulate.
	/// </summary>
	void CalcDice()
	{
		//Damage
		switch(GameRPGData.damageDice[GameRPGData.playerDice[GlobalData.diceChosen].dieDamage,diceFaceUp[0]-1])
		{
			// Code 1 gives the largest damage penalty and counts toward achievement 6.
			case 1:
				modif_PlayerDamages = -80;
				AudioController.Play("Fumble");
				// The counter stops at 30, the same threshold the unlock check uses, so it never
				// grows past the point that matters.
				if(GlobalData.achievNumi[6] < 30) GlobalData.achievNumi[6]++;
				// Both conditions must hold, so the unlock runs only once, on the first call where
				// the count has reached 30.
				if(!GlobalData.achievUnlock[6] && GlobalData.achievNumi[6] >= 30)
				{
					unlockAchiev(6);
				}
			break;
			case 2:
				modif_PlayerDamages = -20;
				AudioObject sound = AudioController.Play("Attack"+GlobalData.PLAYER_CLASSNUM);
				// Play can return null, and the pitch is changed only when a sound object actually
				// came back.
				if(sound != null)
				{
					// The integer overload of Random.Range excludes its upper bound, so 10+1 gives
					// a value from -10 to 10 inclusive for TransformPitch.
					int val = UnityEngine.Random.Range(-10, 10+1);
					sound.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(val);
				}
			break;
			case 3:
				modif_PlayerDamages = -10;
				AudioObject sound1 = AudioController.Play("Attack"+GlobalData.PLAYER_CLASSNUM);
				if(sound1 != null)
				{
					int val = UnityEngine.Random.Range(-10, 10+1);
					sound1.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(val);
				}
			break;
			case 4:
				modif_PlayerDamages = 0;
				AudioObject sound2 = AudioController.Play("Attack"+GlobalData.PLAYER_CLASSNUM);
				if(sound2 != null)
				{
					int val = UnityEngine.Random.Range(-10, 10+1);
					sound2.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(val);
				}
			break;
			case 5:
				modif_PlayerDamages = 10;
				AudioObject sound3 = AudioController.Play("Attack"+GlobalData.PLAYER_CLASSNUM);
				if(sound3 != null)
				{
					int val = UnityEngine.Random.Range(-10, 10+1);
					sound3.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(val);
				}
			break;
			case 6:
				modif_PlayerDamages = 20;
				AudioObject sound4 = AudioController.Play("Attack"+GlobalData.PLAYER_CLASSNUM);
				if(sound4 != null)
				{
					int val = UnityEngine.Random.Range(-10, 10+1);
					sound4.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(val);
				}
			break;
			case 7:
				modif_PlayerDamages = 50;
				AudioObject sound5 = AudioController.Play("Attack"+GlobalData.PLAYER_CLASSNUM);
				if(sound5 != null)
				{
					int val = UnityEngine.Random.Range(-10, 10+1);
					sound5.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(val);
				}
			break;
			case 8:
				modif_PlayerDamages = 100;
				AudioObject sound6 = AudioController.Play("Attack"+GlobalData.PLAYER_CLASSNUM);
				if(sound6 != null)
				{
					int val = UnityEngine.Random.Range(-10, 10+1);
					sound6.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(val);
				}
			break;
			case 9:
				// Code 9 trades a -40 damage modifier for a parry, while code 10 gives both a
				// parry and +20 damage and plays both sounds.
				modif_PlayerParade = true;
				modif_PlayerDamages = -40;
				AudioController.Play("Parry");
			break;
			case 10:
				modif_PlayerDamages = 20;
				modif_PlayerParade = true;
				AudioController.Play("Parry");
				AudioObject sound7 = AudioController.Play("Attack"+GlobalData.PLAYER_CLASSNUM);
				if(sound7 != null)
				{
					int val = UnityEngine.Random.Range(-10, 10+1);
					sound7.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(val);
				}
			break;
		}

		//Effect
		switch(GameRPGData.effectDice[GameRPGData.playerDice[GlobalData.diceChosen].dieEffect,diceFaceUp[1]-1])
		{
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
				// Gold is clamped at 999; for example 995 + 10 = 1005 becomes 999.
				GlobalData.PLAYER_GOLD += 10;
				if(GlobalData.PLAYER_GOLD > 999)GlobalData.PLAYER_GOLD = 999;
				myUI.UpdatePlayerStats();
				myUI.ShowOverBonus(80);
				AudioController.Play("Coins");
			break;
			case 7:
				// Piety uses the same +10 with a 999 clamp as gold.
				GlobalData.PLAYER_PIETY += 10;
				if(GlobalData.PLAYER_PIETY > 999)GlobalData.PLAYER_PIETY = 999;
				myUI.UpdatePlayerStats();
				myUI.ShowOverBonus(11);
				AudioController.Play("Benediction");
			break;
			case 8:
				modif_healinfight = true;
			break;
			case 9:
				// Mana rises by 25% of its current value, rounded up, then is clamped to the
				// maximum. For example 10 mana gains ceil(2.5) = 3 to reach 13. At 0 mana the gain
				// is 0.
				GlobalData.PLAYER_MANA += (Mathf.CeilToInt( (GlobalData.PLAYER_MANA * 25.0f) / 100.0f ));
				if(GlobalData.PLAYER_MANA > GlobalData.PLAYER_MANAMAX)GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
				myUI.UpdatePlayerStats();
				AudioController.Play("Mana");
			break;
			case 10:
				modif_PlayerSuperParade = true;
			break;
			//Vs Element
			case 11:
				// Each vs-type pair of codes sets one modif_PlayerVsType slot to exactly +20 or
				// -20. A later roll replaces the value instead of stacking with it.
				modif_PlayerVsType[0] = 20;
			break;
			case 12:
				modif_PlayerVsType[0] = -20;
			break;
			//Vs Vampire
			case 13:
				modif_PlayerVsType[1] = 20;
			break;
			case 14:
				modif_PlayerVsType[1] = -20;
			break;
			//Vs Magic
			case 15:
				modif_PlayerVsType[2] = 20;
			break;
			case 16:
				modif_PlayerVsType[2] = -20;
			break;
			//Vs Poison
			case 17:
				modif_PlayerVsType[3] = 20;
			break;
			case 18:
				modif_PlayerVsType[3] = -20;
			break;
			//Vs Undead
			case 19:
				modif_PlayerVsType[4] = 20;
			break;
			case 20:
				modif_PlayerVsType[4] = -20;
			break;
			//Spells
			case 21:
				// Codes 21 to 40 each select spell (code − 20), so activePower ranges from 1 to
				// 20. ResetPower runs before the new power is set. numberShowSpell is read at
				// activePower − 1 and so needs 20 entries.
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
				SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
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

		// The mob's two dice are resolved only when mobAdvance is 0; otherwise the mob modifiers
		// keep whatever values they already had.
		if(mobAdvance == 0)
		{
			//Damage
			switch(GameRPGData.damageDice[GameRPGData.mobDice[mobDiceChosen].dieDamage,diceFaceUp[2]-1])
			{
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
			//Effect
			switch(GameRPGData.effectDice[GameRPGData.mobDice[mobDiceChosen].dieEffect,diceFaceUp[3]-1])
			{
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
				//Vs Elements
				case 41:
					modif_MobVsType[0] = 20;
				break;
				case 42:
					modif_MobVsType[0] = -20;
				break;
				//Vs Vampire
				case 43:
					modif_MobVsType[1] = 20;
				break;
				case 44:
					modif_MobVsType[1] = -20;
				break;
				//Vs Magic
				case 45:
					modif_MobVsType[2] = 20;
				break;
				case 46:
					modif_MobVsType[2] = -20;
				break;
				//Vs Poison
				case 47:
					modif_MobVsType[3] = 20;
				break;
				case 48:
					modif_MobVsType[3] = -20;
				break;
				//Vs Undead
				case 49:
					modif_MobVsType[4] = 20;
				break;
				case 50:
					modif_MobVsType[4] = -20;
				break;
			}
		}		

		// Each point of PLAYER_ATTACK_BONUS + modif_PlayerAttack adds 10% of base plus equipment
		// attack. For example base 10, equipment 2, bonus 1 and modifier 1 give 12 × 20 / 100 =
		// 2.4, for a total of 14.4. A negative sum lowers the total.
		float mobModif = (GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * ((GlobalData.PLAYER_ATTACK_BONUS + modif_PlayerAttack)*10.0f) / 100.0f;
		GlobalData.PLAYER_ATTACK_TOTAL =  GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + mobModif;
		// Against MOB_TYPE 1 the vsELEMENTS value is added flat, after the percentage step.
		if(GlobalData.MOB_TYPE == 1)GlobalData.PLAYER_ATTACK_TOTAL += GlobalData.vsELEMENTS;

		// Defense follows the same 10%-per-point rule. For example 8 defense with bonus 0 and
		// modifier -1 gives -0.8, for a total of 7.2.
		float catchModRES = (GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP) * ((GlobalData.PLAYER_DEFENSE_BONUS + modif_PlayerDefense)*10.0f) / 100.0f;
		GlobalData.PLAYER_DEFENSE_TOTAL  = GlobalData.PLAYER_DEFENSE +  GlobalData.PLAYER_DEFENSE_BONUS_EQUIP + catchModRES;

		// The UI is refreshed only after both totals are recomputed, so it shows the values from
		// this roll.
		myUI.UpdateMobStats();
		myUI.UpdatePlayerStats();
	}

	/// <summary>
	/// Builds the attacked mob's sprite name from MOB_TYPE, MOB_ZONE and MOB_RANK and sets it on
	/// mobFigure from dataSprite. "Alt" is appended when VOID is set, except for types 8 and 9,
	/// which repeat the zone number instead. For example type 2, zone 3, rank 1 with VOID gives
	/// "Zone3-Vampiric1Alt". A type outside 0 to 10 leaves the name empty.
	/// </summary>
	void ChangeSpriteAttackedMob(tk2dSpriteCollectionData dataSprite)
	{
		char[] separator = new char[] { '-' };
		// The map cell at the mob's location is split on '-' on every call. Only type 10 reads
		// from it, taking the fourth field, so that cell needs at least four parts.
		string[] arrFusion = LevelData.dataObjectsLayer[GlobalData.MOB_LOCX,GlobalData.MOB_LOCY].Split(separator);
		string spriteName = string.Empty;
		string alt = string.Empty;
		if(GlobalData.VOID)alt = "Alt";
		if(GlobalData.MOB_TYPE == 0)
		{
			spriteName = "Zone"+GlobalData.MOB_ZONE+"-Basic"+GlobalData.MOB_RANK+alt;
		}
		if(GlobalData.MOB_TYPE == 1)
		{
			spriteName = "Zone"+GlobalData.MOB_ZONE+"-Elemental"+GlobalData.MOB_RANK+alt;
		}
		if(GlobalData.MOB_TYPE == 2)
		{
			spriteName = "Zone"+GlobalData.MOB_ZONE+"-Vampiric"+GlobalData.MOB_RANK+alt;
		}
		if(GlobalData.MOB_TYPE == 3)
		{
			spriteName = "Zone"+GlobalData.MOB_ZONE+"-Magical"+GlobalData.MOB_RANK+alt;
		}
		if(GlobalData.MOB_TYPE == 4)
		{
			spriteName = "Zone"+GlobalData.MOB_ZONE+"-Poisonous"+GlobalData.MOB_RANK+alt;
		}
		if(GlobalData.MOB_TYPE == 5)
		{
			spriteName = "Zone"+GlobalData.MOB_ZONE+"-Undead"+GlobalData.MOB_RANK+alt;
		}
		if(GlobalData.MOB_TYPE == 6)
		{
			spriteName = "Zone"+GlobalData.MOB_ZONE+"-Hidden1"+alt;
		}
		if(GlobalData.MOB_TYPE == 7)
		{
			spriteName = "Zone"+GlobalData.MOB_ZONE+"-Hidden2"+alt;
		}
		if(GlobalData.MOB_TYPE == 8)
		{
			spriteName = "Zone"+GlobalData.MOB_ZONE+"-Dragon"+GlobalData.MOB_ZONE;
		}
		if(GlobalData.MOB_TYPE == 9)
		{
			spriteName = "Zone"+GlobalData.MOB_ZONE+"-Demon"+GlobalData.MOB_ZONE;
		}
		if(GlobalData.MOB_TYPE == 10)
		{
			spriteName = "NPC"+arrFusion[3];
		}
		mobFigure.SetSprite(dataSprite, spriteName);
	}

	/// <summary>
	/// Replaces the textures on the four dice. It first reads each die's current texture and
	/// unloads it, then loads replacements by name from Resources/Textures. The player dice are
	/// found through playerDiceSet[setDiceChosen, PLAYER_CLASSNUM], so setDiceChosen must already
	/// hold the new set. The mob dice use mobDiceChosen. Because of the as-cast, a name that does
	/// not resolve to a Texture yields null.
	/// </summary>
	void InitDicePlayer()
	{

		text1 = dice[0].GetComponent<Renderer>().material.mainTexture;
		text2 = dice[1].GetComponent<Renderer>().material.mainTexture;
        text3 = dice[2].GetComponent<Renderer>().material.mainTexture;
        text4 = dice[3].GetComponent<Renderer>().material.mainTexture;
        // The old textures are captured first so they can be unloaded before the new ones replace
        // them on the materials.
        Resources.UnloadAsset(text1);
        Resources.UnloadAsset(text2);
        Resources.UnloadAsset(text3);
        Resources.UnloadAsset(text4);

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
	/// The toggle is accepted only when keys aren't blocked and either no question is pending or
	/// the set panel itself is open, so it can always close its own panel. Opening sets
	/// questionAsk, shows both sets and blurs the camera. The chest appears only outside a fight.
	/// Closing also hides the dice backdrop. Any refused press plays NotGood.
	/// </summary>
	public void ChooseDice()
	{
		if(!cantHitKey && (!GlobalData.questionAsk || choosingSet))
		{
			AudioController.Play("Toggle");
			if(!choosingSet)
			{
				GlobalData.questionAsk = true;
				choosingSet = true;
				set1.SetActive(true);
				set2.SetActive(true);
				if(!inFight)chest.SetActive(true);
				camSprite.GetComponent<BlurOptimized>().enabled = true;
			}
			else
			{
				fondShowDice.SetActive(false);
				GlobalData.questionAsk = false;
				choosingSet = false;
				set1.SetActive(false);
				set2.SetActive(false);
				chest.SetActive(false);
				camSprite.GetComponent<BlurOptimized>().enabled = false;
				
			}
		}
		else
		{
			AudioController.Play("NotGood");
		}
	}

	// The chest of the dice-set panel (model: GameManagerRPG.ChooseDiceChest): the run is kept as a save
	// point and the dice screen opens; its Back reloads the run from there.
	void ChooseDiceChest()
	{
		// Leaving for the dice screen is refused during a fight.
		if (inFight) { AudioController.Play("NotGood"); return; }
		AudioController.Play("Click");
		GlobalData.questionAsk = false;
		// The reload page is set before SavePoint and before the scene change.
		GlobalData.pageToReload = "DungeonBoardRogue";
		SavePoint();
		GlobalData.MOB_LIFE = 0;
		GlobalData.newRogueGame = false;
		GlobalData.nextRogueLevel = false;
		GlobalData.loadbackRogue = true;
		Application.LoadLevel("DiceSelect");
	}

	/// <summary>
	/// Applies set 2 (index 1) when number is 2 and set 1 (index 0) for any other value. In both
	/// branches setDiceChosen is written before InitDicePlayer reads it. diceChosen is set from the
	/// set table for the player's class. Rarity colouring runs only when cantRun is false. The
	/// panel is hidden, prefs are saved and the set indicator sprite is updated.
	/// </summary>
	void ChooseDiceSet(int number)
	{
		fondShowDice.SetActive(false);
		if(number == 2)
		{
			choosingSet = false;
			GlobalData.setDiceChosen = 1;
			GlobalData.diceChosen = GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM];
			InitDicePlayer();
			if(!cantRun)ColorRarityPlayer();
			set1.SetActive(false);
			set2.SetActive(false);
			chest.SetActive(false);
			GlobalData.questionAsk = false;
			AudioController.Play("Click");
			SaveLevel.SavePlayerPrefs();
			setNumSprite.spriteId = 51; //Set2
		}
		else
		{
			choosingSet = false;
			GlobalData.setDiceChosen = 0;
			GlobalData.diceChosen = GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM];
			InitDicePlayer();
			if(!cantRun)ColorRarityPlayer();
			set1.SetActive(false);
			set2.SetActive(false);
			chest.SetActive(false);
			GlobalData.questionAsk = false;
			AudioController.Play("Click");
			SaveLevel.SavePlayerPrefs();
			setNumSprite.spriteId = 50; //Set1
		}
		// These run after either branch: dice numbers are refreshed and the blur opened by
		// ChooseDice is turned off.
		initDiceNum();
		camSprite.GetComponent<BlurOptimized>().enabled = false;
	}

}
