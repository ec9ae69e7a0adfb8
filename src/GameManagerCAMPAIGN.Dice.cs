/*
 * Turns the four rolled dice into combat state, and manages which player dice set is shown and
 * loaded. CalcDice looks up each rolled face in the GameRPGData damage and effect tables and
 * writes the result into the modif_ fields, GlobalData player resources and the active spell, then
 * recomputes the player's attack and defense totals. InitDicePlayer swaps the textures of the four
 * dice so that slot 0 and 1 show the player's damage and effect die and slots 2 and 3 show the
 * mob's, the same order CalcDice reads from diceFaceUp. ChooseDice opens and closes the set
 * picker, and ChooseDiceSet stores the picked set in GlobalData, reloads the textures and saves.
 * ChangeSpriteAttackedMob builds a sprite name from the current mob's zone, type and rank.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public partial class GameManagerCAMPAIGN : MonoBehaviour
{
    /// <summary>
    /// Reads diceFaceUp as 1-based face numbers: entries 0 and 1 belong to the player's damage and
    /// effect dice, entries 2 and 3 to the mob's. Each face is turned into a code through a
    /// two-dimensional table indexed by die id and face, and each switch acts on that code. A code
    /// with no matching case changes nothing, so the affected field keeps whatever value it held
    /// before the call.
    /// </summary>
    private void CalcDice()
    {
        // The die id is taken from playerDice[diceChosen].dieDamage, and the face is shifted down
        // by one because the table's second index starts at 0. For example, die 3 showing face 1
        // reads damageDice[3, 0].
        int damageFace = GameRPGData.damageDice[GameRPGData.playerDice[GlobalData.diceChosen].dieDamage, this.diceFaceUp[0] - 1];
        switch (damageFace)
        {
            // Damage codes 1 to 8 set modif_PlayerDamages to -80, -20, -10, 0, 10, 20, 50 and 100
            // in turn. Codes 9 and 10 also set a parry flag.
            case 1:
            {
                this.modif_PlayerDamages = -80;
                AudioController.Play("Fumble");
                // Achievement counter 6 counts fumbles but stops at 30. It is unlocked on the roll
                // that brings it to 30, and on any later fumble while it is still locked. For
                // example, at 29 a fumble raises it to 30 and unlockAchiev(6) runs in the same
                // call.
                if (GlobalData.achievNumi[6] < 30)
                {
                    GlobalData.achievNumi[6]++;
                }
                if (!GlobalData.achievUnlock[6] && GlobalData.achievNumi[6] >= 30)
                {
                    this.unlockAchiev(6);
                }
                break;
            }
            case 2:
            {
                this.modif_PlayerDamages = -20;
                // The sound name is "Attack" followed by the class number, so class 2 plays
                // "Attack2". The pitch tweak is skipped when Play returns no object.
                AudioObject attackSound = AudioController.Play(string.Concat("Attack", GlobalData.PLAYER_CLASSNUM));
                if (attackSound != null)
                {
                    // Random.Range with integer bounds excludes the upper bound, so the shift is
                    // one of -10 to 10. It is passed through AudioObject.TransformPitch before
                    // being assigned as the AudioSource pitch.
                    int pitchShift = UnityEngine.Random.Range(-10, 11);
                    attackSound.GetComponent<UnityEngine.AudioSource>().pitch = AudioObject.TransformPitch(pitchShift);
                    break;
                }
                else
                {
                    break;
                }
            }
            case 3:
            {
                this.modif_PlayerDamages = -10;
                AudioObject attackSound = AudioController.Play(string.Concat("Attack", GlobalData.PLAYER_CLASSNUM));
                if (attackSound != null)
                {
                    int pitchShift = UnityEngine.Random.Range(-10, 11);
                    attackSound.GetComponent<UnityEngine.AudioSource>().pitch = AudioObject.TransformPitch(pitchShift);
                    break;
                }
                else
                {
                    break;
                }
            }
            case 4:
            {
                this.modif_PlayerDamages = 0;
                AudioObject attackSound = AudioController.Play(string.Concat("Attack", GlobalData.PLAYER_CLASSNUM));
                if (attackSound != null)
                {
                    int pitchShift = UnityEngine.Random.Range(-10, 11);
                    attackSound.GetComponent<UnityEngine.AudioSource>().pitch = AudioObject.TransformPitch(pitchShift);
                    break;
                }
                else
                {
                    break;
                }
            }
            case 5:
            {
                this.modif_PlayerDamages = 10;
                AudioObject attackSound = AudioController.Play(string.Concat("Attack", GlobalData.PLAYER_CLASSNUM));
                if (attackSound != null)
                {
                    int pitchShift = UnityEngine.Random.Range(-10, 11);
                    attackSound.GetComponent<UnityEngine.AudioSource>().pitch = AudioObject.TransformPitch(pitchShift);
                    break;
                }
                else
                {
                    break;
                }
            }
            case 6:
            {
                this.modif_PlayerDamages = 20;
                AudioObject attackSound = AudioController.Play(string.Concat("Attack", GlobalData.PLAYER_CLASSNUM));
                if (attackSound != null)
                {
                    int pitchShift = UnityEngine.Random.Range(-10, 11);
                    attackSound.GetComponent<UnityEngine.AudioSource>().pitch = AudioObject.TransformPitch(pitchShift);
                    break;
                }
                else
                {
                    break;
                }
            }
            case 7:
            {
                this.modif_PlayerDamages = 50;
                AudioObject attackSound = AudioController.Play(string.Concat("Attack", GlobalData.PLAYER_CLASSNUM));
                if (attackSound != null)
                {
                    int pitchShift = UnityEngine.Random.Range(-10, 11);
                    attackSound.GetComponent<UnityEngine.AudioSource>().pitch = AudioObject.TransformPitch(pitchShift);
                    break;
                }
                else
                {
                    break;
                }
            }
            case 8:
            {
                this.modif_PlayerDamages = 100;
                AudioObject attackSound = AudioController.Play(string.Concat("Attack", GlobalData.PLAYER_CLASSNUM));
                if (attackSound != null)
                {
                    int pitchShift = UnityEngine.Random.Range(-10, 11);
                    attackSound.GetComponent<UnityEngine.AudioSource>().pitch = AudioObject.TransformPitch(pitchShift);
                    break;
                }
                else
                {
                    break;
                }
            }
            // Parry paired with a -40 damage modifier. Unlike code 10, it plays no attack sound.
            case 9:
            {
                this.modif_PlayerParade = true;
                this.modif_PlayerDamages = -40;
                AudioController.Play("Parry");
                break;
            }
            // Parry with a +20 damage modifier. Both the parry sound and the class attack sound
            // are played.
            case 10:
            {
                this.modif_PlayerDamages = 20;
                this.modif_PlayerParade = true;
                AudioController.Play("Parry");
                AudioObject attackSound = AudioController.Play(string.Concat("Attack", GlobalData.PLAYER_CLASSNUM));
                if (attackSound != null)
                {
                    int pitchShift = UnityEngine.Random.Range(-10, 11);
                    attackSound.GetComponent<UnityEngine.AudioSource>().pitch = AudioObject.TransformPitch(pitchShift);
                    break;
                }
                else
                {
                    break;
                }
            }
        }
        // The effect face is looked up in the same way, using the die's dieEffect id and
        // diceFaceUp[1]. The player handles codes 1 to 40.
        int effectFace = GameRPGData.effectDice[GameRPGData.playerDice[GlobalData.diceChosen].dieEffect, this.diceFaceUp[1] - 1];
        switch (effectFace)
        {
            // modif_PlayerAttack and modif_PlayerDefense are static, and these cases add to them
            // rather than set them. Repeated rolls stack until the fields are reset elsewhere, and
            // every point counts as 10 percent in the totals at the end of this method.
            case 1:
            {
                GameManagerCAMPAIGN.modif_PlayerAttack = GameManagerCAMPAIGN.modif_PlayerAttack + 1;
                break;
            }
            case 2:
            {
                GameManagerCAMPAIGN.modif_PlayerAttack = GameManagerCAMPAIGN.modif_PlayerAttack - 1;
                break;
            }
            case 3:
            {
                GameManagerCAMPAIGN.modif_PlayerDefense = GameManagerCAMPAIGN.modif_PlayerDefense + 1;
                break;
            }
            case 4:
            {
                GameManagerCAMPAIGN.modif_PlayerDefense = GameManagerCAMPAIGN.modif_PlayerDefense - 1;
                break;
            }
            case 5:
            {
                this.modif_FirstStrike = true;
                break;
            }
            // Adds 10 gold and clamps it at 999, so 995 becomes 999. The stats are refreshed
            // before the bonus popup and the sound play.
            case 6:
            {
                GlobalData.PLAYER_GOLD = GlobalData.PLAYER_GOLD + 10;
                if (GlobalData.PLAYER_GOLD > 999)
                {
                    GlobalData.PLAYER_GOLD = 999;
                }
                this.myUI.UpdatePlayerStats();
                this.myUI.ShowOverBonus(80);
                AudioController.Play("Coins");
                break;
            }
            // Piety gets the same +10 with a cap of 999 as gold, using its own popup argument and
            // sound.
            case 7:
            {
                GlobalData.PLAYER_PIETY = GlobalData.PLAYER_PIETY + 10;
                if (GlobalData.PLAYER_PIETY > 999)
                {
                    GlobalData.PLAYER_PIETY = 999;
                }
                this.myUI.UpdatePlayerStats();
                this.myUI.ShowOverBonus(11);
                AudioController.Play("Benediction");
                break;
            }
            case 8:
            {
                this.modif_healinfight = true;
                break;
            }
            // Adds 25 percent of the current mana, rounded up, then clamps it to PLAYER_MANAMAX.
            // For example, mana 10 gains CeilToInt(2.5) = 3 and becomes 13. Mana 0 stays 0.
            case 9:
            {
                GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANA + Mathf.CeilToInt(GlobalData.PLAYER_MANA * 25f / 100f);
                if (GlobalData.PLAYER_MANA > GlobalData.PLAYER_MANAMAX)
                {
                    GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
                }
                this.myUI.UpdatePlayerStats();
                AudioController.Play("Mana");
                break;
            }
            case 10:
            {
                this.modif_PlayerSuperParade = true;
                break;
            }
            // Codes 11 to 20 come in pairs, one pair for each entry 0 to 4 of modif_PlayerVsType:
            // an odd code gives +20 and the next even code gives -20. The value is assigned, not
            // added, so a later roll on the same entry replaces the earlier one.
            case 11:
            {
                this.modif_PlayerVsType[0] = 20;
                break;
            }
            case 12:
            {
                this.modif_PlayerVsType[0] = -20;
                break;
            }
            case 13:
            {
                this.modif_PlayerVsType[1] = 20;
                break;
            }
            case 14:
            {
                this.modif_PlayerVsType[1] = -20;
                break;
            }
            case 15:
            {
                this.modif_PlayerVsType[2] = 20;
                break;
            }
            case 16:
            {
                this.modif_PlayerVsType[2] = -20;
                break;
            }
            case 17:
            {
                this.modif_PlayerVsType[3] = 20;
                break;
            }
            case 18:
            {
                this.modif_PlayerVsType[3] = -20;
                break;
            }
            case 19:
            {
                this.modif_PlayerVsType[4] = 20;
                break;
            }
            case 20:
            {
                this.modif_PlayerVsType[4] = -20;
                break;
            }
            // Codes 21 to 40 each select spell activePower = code - 20. ResetPower runs first so
            // the previous power is cleared before the new one is set. The spell icon index is
            // activePower - 1, so code 25 selects power 5 and shows numberShowSpell[4].
            case 21:
            {
                this.ResetPower();
                GlobalData.activePower = 1;
                this.SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                this.SpellSelected.GetComponent<tk2dSprite>().spriteId = this.numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            }
            case 22:
            {
                this.ResetPower();
                GlobalData.activePower = 2;
                this.SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                this.SpellSelected.GetComponent<tk2dSprite>().spriteId = this.numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            }
            case 23:
            {
                this.ResetPower();
                GlobalData.activePower = 3;
                this.SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                this.SpellSelected.GetComponent<tk2dSprite>().spriteId = this.numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            }
            case 24:
            {
                this.ResetPower();
                GlobalData.activePower = 4;
                this.SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                this.SpellSelected.GetComponent<tk2dSprite>().spriteId = this.numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            }
            case 25:
            {
                this.ResetPower();
                GlobalData.activePower = 5;
                this.SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                this.SpellSelected.GetComponent<tk2dSprite>().spriteId = this.numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            }
            case 26:
            {
                this.ResetPower();
                GlobalData.activePower = 6;
                this.SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                this.SpellSelected.GetComponent<tk2dSprite>().spriteId = this.numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            }
            case 27:
            {
                this.ResetPower();
                GlobalData.activePower = 7;
                this.SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                this.SpellSelected.GetComponent<tk2dSprite>().spriteId = this.numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            }
            case 28:
            {
                this.ResetPower();
                GlobalData.activePower = 8;
                this.SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                this.SpellSelected.GetComponent<tk2dSprite>().spriteId = this.numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            }
            case 29:
            {
                this.ResetPower();
                GlobalData.activePower = 9;
                this.SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                this.SpellSelected.GetComponent<tk2dSprite>().spriteId = this.numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            }
            case 30:
            {
                this.ResetPower();
                GlobalData.activePower = 10;
                this.SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                this.SpellSelected.GetComponent<tk2dSprite>().spriteId = this.numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            }
            case 31:
            {
                this.ResetPower();
                GlobalData.activePower = 11;
                this.SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                this.SpellSelected.GetComponent<tk2dSprite>().spriteId = this.numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            }
            case 32:
            {
                this.ResetPower();
                GlobalData.activePower = 12;
                this.SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                this.SpellSelected.GetComponent<tk2dSprite>().spriteId = this.numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            }
            case 33:
            {
                this.ResetPower();
                GlobalData.activePower = 13;
                this.SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                this.SpellSelected.GetComponent<tk2dSprite>().spriteId = this.numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            }
            case 34:
            {
                this.ResetPower();
                GlobalData.activePower = 14;
                this.SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                this.SpellSelected.GetComponent<tk2dSprite>().spriteId = this.numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            }
            case 35:
            {
                this.ResetPower();
                GlobalData.activePower = 15;
                this.SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                this.SpellSelected.GetComponent<tk2dSprite>().spriteId = this.numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            }
            case 36:
            {
                this.ResetPower();
                GlobalData.activePower = 16;
                this.SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                this.SpellSelected.GetComponent<tk2dSprite>().spriteId = this.numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            }
            case 37:
            {
                this.ResetPower();
                GlobalData.activePower = 17;
                this.SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                this.SpellSelected.GetComponent<tk2dSprite>().spriteId = this.numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            }
            case 38:
            {
                this.ResetPower();
                GlobalData.activePower = 18;
                this.SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                this.SpellSelected.GetComponent<tk2dSprite>().spriteId = this.numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            }
            case 39:
            {
                this.ResetPower();
                GlobalData.activePower = 19;
                this.SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                this.SpellSelected.GetComponent<tk2dSprite>().spriteId = this.numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            }
            case 40:
            {
                this.ResetPower();
                GlobalData.activePower = 20;
                this.SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                this.SpellSelected.GetComponent<tk2dSprite>().spriteId = this.numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            }
        }
        // The mob's two dice are only read when mobAdvance is 0. Otherwise every mob modifier
        // keeps its previous value for this resolution.
        if (this.mobAdvance == 0)
        {
            // Uses the same damageDice table as the player, with the mob die from
            // mobDice[mobDiceChosen] and the face from diceFaceUp[2].
            int mobDamageFace = GameRPGData.damageDice[GameRPGData.mobDice[this.mobDiceChosen].dieDamage, this.diceFaceUp[2] - 1];
            switch (mobDamageFace)
            {
                // The mob's damage codes use the same values as the player's. Only codes 7, 8 and
                // 10 play the roar, and no pitch change is applied.
                case 1:
                {
                    this.modif_MobDamages = -80;
                    break;
                }
                case 2:
                {
                    this.modif_MobDamages = -20;
                    break;
                }
                case 3:
                {
                    this.modif_MobDamages = -10;
                    break;
                }
                case 4:
                {
                    this.modif_MobDamages = 0;
                    break;
                }
                case 5:
                {
                    this.modif_MobDamages = 10;
                    break;
                }
                case 6:
                {
                    this.modif_MobDamages = 20;
                    break;
                }
                case 7:
                {
                    this.modif_MobDamages = 50;
                    AudioController.Play("Roar");
                    break;
                }
                case 8:
                {
                    this.modif_MobDamages = 100;
                    AudioController.Play("Roar");
                    break;
                }
                case 9:
                {
                    this.modif_MobParade = true;
                    this.modif_MobDamages = -40;
                    AudioController.Play("Parry");
                    break;
                }
                case 10:
                {
                    this.modif_MobDamages = 20;
                    this.modif_MobParade = true;
                    AudioController.Play("Parry");
                    AudioController.Play("Roar");
                    break;
                }
            }
            // The mob's effect uses diceFaceUp[3]. It handles only codes 1 to 4, 8 and 10, plus 41
            // to 50 for the vs-type entries. Any other code from the table, including the player's
            // vs-type codes 11 to 20, leaves the mob unchanged.
            int mobEffectFace = GameRPGData.effectDice[GameRPGData.mobDice[this.mobDiceChosen].dieEffect, this.diceFaceUp[3] - 1];
            switch (mobEffectFace)
            {
                case 1:
                {
                    GameManagerCAMPAIGN.modif_MobAttack = GameManagerCAMPAIGN.modif_MobAttack + 1;
                    break;
                }
                case 2:
                {
                    GameManagerCAMPAIGN.modif_MobAttack = GameManagerCAMPAIGN.modif_MobAttack - 1;
                    break;
                }
                case 3:
                {
                    GameManagerCAMPAIGN.modif_MobDefense = GameManagerCAMPAIGN.modif_MobDefense + 1;
                    break;
                }
                case 4:
                {
                    GameManagerCAMPAIGN.modif_MobDefense = GameManagerCAMPAIGN.modif_MobDefense - 1;
                    break;
                }
                case 8:
                {
                    this.modif_healinfightMob = true;
                    break;
                }
                case 10:
                {
                    this.modif_MobSuperParade = true;
                    break;
                }
                // Codes 41 to 50 give the mob the same +20/-20 pairs, one pair for each entry 0 to
                // 4 of modif_MobVsType. Like the player's version, each value is assigned, not
                // accumulated.
                case 41:
                {
                    this.modif_MobVsType[0] = 20;
                    break;
                }
                case 42:
                {
                    this.modif_MobVsType[0] = -20;
                    break;
                }
                case 43:
                {
                    this.modif_MobVsType[1] = 20;
                    break;
                }
                case 44:
                {
                    this.modif_MobVsType[1] = -20;
                    break;
                }
                case 45:
                {
                    this.modif_MobVsType[2] = 20;
                    break;
                }
                case 46:
                {
                    this.modif_MobVsType[2] = -20;
                    break;
                }
                case 47:
                {
                    this.modif_MobVsType[3] = 20;
                    break;
                }
                case 48:
                {
                    this.modif_MobVsType[3] = -20;
                    break;
                }
                case 49:
                {
                    this.modif_MobVsType[4] = 20;
                    break;
                }
                case 50:
                {
                    this.modif_MobVsType[4] = -20;
                    break;
                }
            }
        }
        // Base is PLAYER_ATTACK plus the equipment bonus. The total adds base ×
        // (PLAYER_ATTACK_BONUS + modif_PlayerAttack) × 10 / 100 on top. For example, attack 10 and
        // equipment 2 give a base of 12; a bonus of 1 plus a modifier of 1 is 20 percent, so the
        // total is 12 + 2.4 = 14.4. A negative sum lowers the total below the base.
        float attackTotal = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + (GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * ((GlobalData.PLAYER_ATTACK_BONUS + GameManagerCAMPAIGN.modif_PlayerAttack) * 10f) / 100f;
        // When MOB_TYPE is 1, vsELEMENTS is added as a flat amount after the percentage step, so
        // it is not scaled by the bonus.
        if (GlobalData.MOB_TYPE == 1)
        {
            attackTotal = attackTotal + GlobalData.vsELEMENTS;
        }
        GlobalData.PLAYER_ATTACK_TOTAL = attackTotal;
        // Defense uses the same base-plus-percentage formula with its own bonus and static
        // modifier, and gets no mob-type adjustment.
        float defenseTotal = GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP + (GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP) * ((GlobalData.PLAYER_DEFENSE_BONUS + GameManagerCAMPAIGN.modif_PlayerDefense) * 10f) / 100f;
        GlobalData.PLAYER_DEFENSE_TOTAL = defenseTotal;
        // Both panels are refreshed after the totals are written, so the UI reads the new values.
        this.myUI.UpdateMobStats();
        this.myUI.UpdatePlayerStats();
    }

    /// <summary>
    /// The tile string is split only for type 10, which takes the NPC id from its fourth field.
    /// Types 0 to 5 give "Zone{zone}-{kind}{rank}" plus "Alt" when GlobalData.VOID is set; for
    /// example, zone 2, type 1, rank 3 in VOID gives "Zone2-Elemental3Alt". Types 6 and 7 drop the
    /// rank. Types 8 and 9 append the zone again instead of the rank and never take "Alt", so zone
    /// 2 gives "Zone2-Dragon2". Any other type passes an empty name to SetSprite.
    /// </summary>
    private void ChangeSpriteAttackedMob(tk2dSpriteCollectionData dataSprite)
    {
        string[] tileParts = LevelData.dataObjectsLayer[GlobalData.MOB_LOCX, GlobalData.MOB_LOCY].Split(this.chArray);
        string spriteName = string.Empty;
        string suffix = string.Empty;
        if (GlobalData.VOID)
        {
            suffix = "Alt";
        }
        if (GlobalData.MOB_TYPE == 0)
        {
            spriteName = string.Concat("Zone", GlobalData.MOB_ZONE, "-Basic", GlobalData.MOB_RANK, suffix);
        }
        else if (GlobalData.MOB_TYPE == 1)
        {
            spriteName = string.Concat("Zone", GlobalData.MOB_ZONE, "-Elemental", GlobalData.MOB_RANK, suffix);
        }
        else if (GlobalData.MOB_TYPE == 2)
        {
            spriteName = string.Concat("Zone", GlobalData.MOB_ZONE, "-Vampiric", GlobalData.MOB_RANK, suffix);
        }
        else if (GlobalData.MOB_TYPE == 3)
        {
            spriteName = string.Concat("Zone", GlobalData.MOB_ZONE, "-Magical", GlobalData.MOB_RANK, suffix);
        }
        else if (GlobalData.MOB_TYPE == 4)
        {
            spriteName = string.Concat("Zone", GlobalData.MOB_ZONE, "-Poisonous", GlobalData.MOB_RANK, suffix);
        }
        else if (GlobalData.MOB_TYPE == 5)
        {
            spriteName = string.Concat("Zone", GlobalData.MOB_ZONE, "-Undead", GlobalData.MOB_RANK, suffix);
        }
        else if (GlobalData.MOB_TYPE == 6)
        {
            spriteName = string.Concat("Zone", GlobalData.MOB_ZONE, "-Hidden1", suffix);
        }
        else if (GlobalData.MOB_TYPE == 7)
        {
            spriteName = string.Concat("Zone", GlobalData.MOB_ZONE, "-Hidden2", suffix);
        }
        else if (GlobalData.MOB_TYPE == 8)
        {
            spriteName = string.Concat("Zone", GlobalData.MOB_ZONE, "-Dragon", GlobalData.MOB_ZONE);
        }
        else if (GlobalData.MOB_TYPE == 9)
        {
            spriteName = string.Concat("Zone", GlobalData.MOB_ZONE, "-Demon", GlobalData.MOB_ZONE);
        }
        else if (GlobalData.MOB_TYPE == 10)
        {
            spriteName = string.Concat("NPC", tileParts[3]);
        }
        this.mobFigure.SetSprite(dataSprite, spriteName);
    }

    /// <summary>
    /// Must be called after GlobalData.setDiceChosen and mobDiceChosen are set, because it reads
    /// both. It unloads the four textures currently on the dice, then loads replacements from
    /// "Textures/" plus each die's material name. The slots are in the order that CalcDice reads
    /// faces: player damage, player effect, mob damage, mob effect.
    /// </summary>
    private void InitDicePlayer()
    {
        this.text1 = this.dice[0].GetComponent<Renderer>().material.mainTexture;
        this.text2 = this.dice[1].GetComponent<Renderer>().material.mainTexture;
        this.text3 = this.dice[2].GetComponent<Renderer>().material.mainTexture;
        this.text4 = this.dice[3].GetComponent<Renderer>().material.mainTexture;
        // The current textures are unloaded before the new ones are loaded. The text fields are
        // then overwritten, so no reference to the old textures is kept here.
        Resources.UnloadAsset(this.text1);
        Resources.UnloadAsset(this.text2);
        Resources.UnloadAsset(this.text3);
        Resources.UnloadAsset(this.text4);
        // The player die is looked up through playerDiceSet[setDiceChosen, PLAYER_CLASSNUM] rather
        // than diceChosen. ChooseDiceSet assigns diceChosen from the same lookup, so the two match
        // after a set is chosen. The "as Texture" cast gives null if the resource is missing or is
        // not a texture.
        Texture damageTexture = Resources.Load(string.Concat("Textures/", GameRPGData.playerDice[GlobalData.playerDiceSet[GlobalData.setDiceChosen, GlobalData.PLAYER_CLASSNUM]].materialDamage)) as Texture;
        this.text1 = damageTexture;
        Texture effectTexture = Resources.Load(string.Concat("Textures/", GameRPGData.playerDice[GlobalData.playerDiceSet[GlobalData.setDiceChosen, GlobalData.PLAYER_CLASSNUM]].materialEffect)) as Texture;
        this.text2 = effectTexture;
        Texture mobDamageTexture = Resources.Load(string.Concat("Textures/", GameRPGData.mobDice[this.mobDiceChosen].materialDamage)) as Texture;
        this.text3 = mobDamageTexture;
        Texture mobEffectTexture = Resources.Load(string.Concat("Textures/", GameRPGData.mobDice[this.mobDiceChosen].materialEffect)) as Texture;
        this.text4 = mobEffectTexture;
        this.dice[0].GetComponent<Renderer>().material.mainTexture = this.text1;
        this.dice[1].GetComponent<Renderer>().material.mainTexture = this.text2;
        this.dice[2].GetComponent<Renderer>().material.mainTexture = this.text3;
        this.dice[3].GetComponent<Renderer>().material.mainTexture = this.text4;
    }

    /// <summary>
    /// Toggles the dice set picker. Since &amp;&amp; binds tighter than ||, the call is rejected
    /// when cantHitKey is set, or when another question is open and the picker is not the one
    /// showing it. While the picker is open, questionAsk and choosingSet are both true, so a second
    /// call closes it.
    /// </summary>
    public void ChooseDice()
    {
        if (this.cantHitKey || GlobalData.questionAsk && !this.choosingSet)
        {
            AudioController.Play("NotGood");
        }
        else
        {
            AudioController.Play("Toggle");
            if (!this.choosingSet)
            {
                // Opening marks a question as active, which blocks a second open while the picker
                // is up. It shows both set buttons, shows the chest only outside a fight, and
                // blurs the sprite camera.
                GlobalData.questionAsk = true;
                this.choosingSet = true;
                this.set1.SetActive(true);
                this.set2.SetActive(true);
                if (!this.inFight)
                {
                    this.chest.SetActive(true);
                }
                this.camSprite.GetComponent<BlurOptimized>().enabled = true;
                return;
            }
            else
            {
                // Closing undoes every change made on opening, also hides fondShowDice, and hides
                // the chest even if it was never shown.
                this.fondShowDice.SetActive(false);
                GlobalData.questionAsk = false;
                this.choosingSet = false;
                this.set1.SetActive(false);
                this.set2.SetActive(false);
                this.chest.SetActive(false);
                this.camSprite.GetComponent<BlurOptimized>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Any number other than 2 selects set index 0, and 2 selects set index 1. setDiceChosen is
    /// stored before InitDicePlayer runs because that method reads it to pick the player's die
    /// textures. The rarity colouring is skipped while the static cantRun is set.
    /// </summary>
    private void ChooseDiceSet(int number)
    {
        this.fondShowDice.SetActive(false);
        if (number != 2)
        {
            this.choosingSet = false;
            GlobalData.setDiceChosen = 0;
            GlobalData.diceChosen = GlobalData.playerDiceSet[0, GlobalData.PLAYER_CLASSNUM];
            this.InitDicePlayer();
            if (!GameManagerCAMPAIGN.cantRun)
            {
                this.ColorRarityPlayer();
            }
            this.set1.SetActive(false);
            this.set2.SetActive(false);
            this.chest.SetActive(false);
            GlobalData.questionAsk = false;
            AudioController.Play("Click");
            // Preferences are saved after the new set index and die are stored. The set indicator
            // switches to sprite 50 for set 0 or 51 for set 1.
            SaveLevel.SavePlayerPrefs();
            this.setNumSprite.spriteId = 50;
        }
        else
        {
            this.choosingSet = false;
            GlobalData.setDiceChosen = 1;
            GlobalData.diceChosen = GlobalData.playerDiceSet[1, GlobalData.PLAYER_CLASSNUM];
            this.InitDicePlayer();
            if (!GameManagerCAMPAIGN.cantRun)
            {
                this.ColorRarityPlayer();
            }
            this.set1.SetActive(false);
            this.set2.SetActive(false);
            this.chest.SetActive(false);
            GlobalData.questionAsk = false;
            AudioController.Play("Click");
            SaveLevel.SavePlayerPrefs();
            this.setNumSprite.spriteId = 51;
        }
        // Both branches end here: initDiceNum runs with the new dice in place and the blur from
        // ChooseDice is turned off.
        this.initDiceNum();
        this.camSprite.GetComponent<BlurOptimized>().enabled = false;
    }
}
