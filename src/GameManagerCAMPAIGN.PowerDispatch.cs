/*
 * Carries out one numbered power, curse or trap effect on the shared static game state in
 * GlobalData, LevelData and the monster list, plus the scene objects this class holds.
 * LaunchSpell2 is the single entry point: it checks the input and turn gates first, then switches
 * on numPower. Most player powers only raise flags such as PowerSpell, PowerSpellAttack or a
 * POWER_* flag and turn on the powerActivated indicator, so the effect can be consumed later. Some
 * apply at once in a fight, and a few start timed reveals that Invoke undoes three seconds later.
 * Cases 21 to 30 are hostile effects with no spell-flag gating.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class GameManagerCAMPAIGN : MonoBehaviour
{
  /// <summary>
  /// Runs effect numPower; isScroll lets the effect run even while cantClick or questionAsk would
  /// block input. A numPower with no matching case, such as 0 or 31, does nothing and plays no
  /// sound.
  /// </summary>
  public void LaunchSpell2(int numPower, bool isScroll)
  {
    // Proceeds when input is open, meaning neither cantClick nor questionAsk is set, or whenever
    // isScroll is true regardless of those two flags.
    if ((!GameManagerCAMPAIGN.cantClick && !GlobalData.questionAsk) || isScroll)
    {
      // An unresolved attack blocks every effect, including curses and traps, and only plays the
      // refusal sound.
      if (!GameManagerCAMPAIGN.attackResolved)
      {
        AudioController.Play("NotGood");
      }
      else
      {
        // Most player powers share one gate: no WallSpell, IceSpell or PowerSpell already active,
        // and no cantRun. Each failed gate falls through to the "NotGood" sound, and nothing else
        // changes.
        switch (numPower)
        {
          // Arms a pending power by setting PowerSpell and showing cursor particle 2. Because
          // PowerSpell is now true, every gated case below is refused until something clears it.
          case 1:
            if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
            {
              this.powerActivated.SetActive(true);
              AudioController.Play("CastSpell");
              if (GlobalData.showCursorEffect)
                this.ShowParticle(2);
              // PowerSpell is set after the particle, so later checks in this same call are
              // unaffected. No later check reads it here, so the order only matters to readers.
              GlobalData.PowerSpell = true;
              break;
            }
            AudioController.Play("NotGood");
            break;
          // Cases 2, 3 and 13 set their POWER_* flag and end the selection at once instead of
          // arming a cursor. activePower goes back to 0, the mini layout is restored, and the
          // spell button is dimmed.
          case 2:
            if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
            {
              GlobalData.POWER_Vaccine = true;
              AudioController.Play("CastSpell");
              GlobalData.activePower = 0;
              this.placeBackMini();
              // Alpha 0.2 dims the button while keeping full RGB, and the selected-spell icon is
              // switched to a fixed sprite id.
              this.SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
              this.SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
              break;
            }
            AudioController.Play("NotGood");
            break;
          case 3:
            if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
            {
              GlobalData.POWER_Antidote = true;
              AudioController.Play("CastSpell");
              GlobalData.activePower = 0;
              this.placeBackMini();
              this.SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
              this.SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
              break;
            }
            AudioController.Play("NotGood");
            break;
          // Same as case 1, but it uses cursor particle 3.
          case 4:
            if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
            {
              this.powerActivated.SetActive(true);
              AudioController.Play("CastSpell");
              GlobalData.PowerSpell = true;
              if (GlobalData.showCursorEffect)
                this.ShowParticle(3);
              break;
            }
            AudioController.Play("NotGood");
            break;
          // Reach ignores WallSpell and IceSpell and only needs PowerSpell clear and no cantRun.
          case 5:
            if (!GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
            {
              GlobalData.POWER_Reach = true;
              AudioController.Play("CastSpell");
              // Permanently widens the range of the current player class by one tile; nothing in
              // this method lowers it again.
              LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] += 1;
              this.powerActivated.SetActive(true);
              break;
            }
            AudioController.Play("NotGood");
            break;
          // Case 6 has no cantRun check. When cantRun is set, ResolveShieldRush runs immediately
          // against the stored mob cell, while PowerSpell stays set as in the armed path.
          case 6:
            if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
            {
              this.powerActivated.SetActive(true);
              AudioController.Play("CastSpell");
              GlobalData.PowerSpell = true;
              if (GlobalData.showCursorEffect)
                this.ShowParticle(4);
              if (GameManagerCAMPAIGN.cantRun)
                this.ResolveShieldRush(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
              break;
            }
            AudioController.Play("NotGood");
            break;
          // Reveals every monster by moving it to z = -8 while keeping x and y, then schedules
          // BringBackMobs to undo this.
          case 7:
            if (!GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
            {
              float x = 0.0f;
              float y = 0.0f;
              AudioController.Play("CastSpell");
              this.powerActivated.SetActive(true);
              int i = 0;
              // Reads each entry's mob transform without a null check, unlike the hidden-object
              // and item loops below.
              while (i < GameManagerCAMPAIGN.listMonsters.Count)
              {
                x = GameManagerCAMPAIGN.listMonsters[i].mob.transform.position.x;
                y = GameManagerCAMPAIGN.listMonsters[i].mob.transform.position.y;
                GameManagerCAMPAIGN.listMonsters[i].mob.transform.position = new Vector3(x, y, -8f);
                ++i;
              }
              // Invoke finds the method by its name string, so renaming BringBackMobs breaks this
              // silently; the undo runs 3 seconds later.
              this.Invoke("BringBackMobs", 3f);
              break;
            }
            AudioController.Play("NotGood");
            break;
          // Regeneration lasts 4 rounds through POWER_RegenRound. It is allowed when PowerSpell is
          // clear and either cantRun is off or a fight is in progress.
          case 8:
            if (!GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
            {
              GlobalData.POWER_Regen = true;
              GlobalData.POWER_RegenRound = 4;
              AudioController.Play("CastSpell");
              this.powerActivated.SetActive(true);
              break;
            }
            // This second branch covers cantRun being set during a fight and does exactly what the
            // first branch does.
            if (!GlobalData.PowerSpell && this.inFight)
            {
              GlobalData.POWER_Regen = true;
              GlobalData.POWER_RegenRound = 4;
              AudioController.Play("CastSpell");
              this.powerActivated.SetActive(true);
              break;
            }
            AudioController.Play("NotGood");
            break;
          // Outside the blocked states this arms a targeted shot through POWER_Shot and
          // PowerSpellAttack, leaving PowerSpell untouched. If any of the four blockers is set but
          // PowerSpell is clear during a fight, the damage is applied directly instead.
          case 9:
            if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
            {
              GlobalData.POWER_Shot = true;
              this.powerActivated.SetActive(true);
              AudioController.Play("CastSpell");
              GlobalData.PowerSpellAttack = true;
              if (GlobalData.showCursorEffect)
                this.ShowParticle(5);
              break;
            }
            if (!GlobalData.PowerSpell && this.inFight)
            {
              AudioController.Play("PowerSpell");
              // Direct damage is 30% of max life, rounded up, then 20% of that, rounded up again.
              // For example, MOB_LIFEMAX 37 gives 11.1, rounded to 12, then 2.4, rounded to 3;
              // MOB_LIFEMAX 100 gives 30 and then 6.
              int baseDamage = Mathf.CeilToInt(30f * GlobalData.MOB_LIFEMAX / 100f);
              int damage = Mathf.CeilToInt(baseDamage * 20f / 100f);
              GlobalData.MOB_LIFE -= damage;
              this.myUI.ShowMobDamages(damage);
              // At zero or below, the life display is refreshed and the mob is killed. Otherwise
              // the loss is recorded and the bar is rescaled.
              if (GlobalData.MOB_LIFE <= 0)
              {
                this.myUI.UpdateLifeMob();
                this.KillTheMob();
              }
              else
              {
                this.ModifLifeMob(damage);
                // The bar's y scale is the remaining life percentage, so 40 of 100 life gives a y
                // scale of 40, while x and z stay at 100.
                GameManagerCAMPAIGN.listMonsters[this.numMob].mobBar.transform.GetComponent<tk2dSprite>().scale = new Vector3(100f, GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f * 100f, 100f);
              }
              // Clears the power selection after the instant hit, because no targeting step
              // follows.
              this.ResetPower();
              break;
            }
            AudioController.Play("NotGood");
            break;
          // Mirrors case 6 with cursor particle 6, and ResolveTumble runs at once when cantRun is
          // set.
          case 10:
            if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
            {
              this.powerActivated.SetActive(true);
              AudioController.Play("CastSpell");
              GlobalData.PowerSpell = true;
              if (GlobalData.showCursorEffect)
                this.ShowParticle(6);
              if (GameManagerCAMPAIGN.cantRun)
                this.ResolveTumble(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
              break;
            }
            AudioController.Play("NotGood");
            break;
          case 11:
            if (!GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
            {
              float x = 0.0f;
              float y = 0.0f;
              AudioController.Play("CastSpell");
              this.powerActivated.SetActive(true);
              int i = 0;
              // Shows each hidden object, turning it on and moving it to z = -8, then
              // BringBackHidden reverts this after 3 seconds.
              while (i < this.listHidden.Count)
              {
                // Null entries are skipped, for example objects already destroyed, so the list can
                // hold stale slots.
                if (this.listHidden[i].obj != null)
                {
                  this.listHidden[i].obj.SetActive(true);
                  x = this.listHidden[i].obj.transform.position.x;
                  y = this.listHidden[i].obj.transform.position.y;
                  this.listHidden[i].obj.transform.position = new Vector3(x, y, -8f);
                }
                ++i;
              }
              this.Invoke("BringBackHidden", 3f);
              break;
            }
            AudioController.Play("NotGood");
            break;
          // A plain armed power with cursor particle 7, gated like case 1.
          case 12:
            if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
            {
              this.powerActivated.SetActive(true);
              AudioController.Play("CastSpell");
              GlobalData.PowerSpell = true;
              if (GlobalData.showCursorEffect)
                this.ShowParticle(7);
              break;
            }
            AudioController.Play("NotGood");
            break;
          // Outside the blocked states this sets POWER_DivineLight and ends the selection like
          // cases 2 and 3.
          case 13:
            if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
            {
              GlobalData.POWER_DivineLight = true;
              AudioController.Play("CastSpell");
              GlobalData.activePower = 0;
              this.placeBackMini();
              this.SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
              this.SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
              break;
            }
            // The instant-damage fallback here only applies when the current mob's MOB_TYPE is 5.
            if (!GlobalData.PowerSpell && this.inFight && GlobalData.MOB_TYPE == 5)
            {
              AudioController.Play("PowerSpell");
              // 50% of max life then 20%, both rounded up, so MOB_LIFEMAX 100 gives 50 and then 10
              // damage.
              int baseDamage = Mathf.CeilToInt(50f * GlobalData.MOB_LIFEMAX / 100f);
              int damage = Mathf.CeilToInt(baseDamage * 20f / 100f);
              GlobalData.MOB_LIFE -= damage;
              this.myUI.ShowMobDamages(damage);
              if (GlobalData.MOB_LIFE <= 0)
              {
                this.myUI.UpdateLifeMob();
                this.KillTheMob();
              }
              else
              {
                this.ModifLifeMob(damage);
                GameManagerCAMPAIGN.listMonsters[this.numMob].mobBar.transform.GetComponent<tk2dSprite>().scale = new Vector3(100f, GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f * 100f, 100f);
              }
              this.ResetPower();
              break;
            }
            AudioController.Play("NotGood");
            break;
          // Peace is resolved immediately, with no cantRun check and no flag left set, and it uses
          // the "Benediction" sound.
          case 14:
            if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
            {
              this.powerActivated.SetActive(true);
              AudioController.Play("Benediction");
              this.ResolvePeace();
              break;
            }
            AudioController.Play("NotGood");
            break;
          // Sets POWER_WizardEye together with PowerSpell and cursor particle 9, so it blocks
          // other gated powers until cleared.
          case 15:
            if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
            {
              this.powerActivated.SetActive(true);
              GlobalData.POWER_WizardEye = true;
              AudioController.Play("CastSpell");
              if (GlobalData.showCursorEffect)
                this.ShowParticle(9);
              GlobalData.PowerSpell = true;
              break;
            }
            AudioController.Play("NotGood");
            break;
          // Like case 9, this arms a targeted missile out of combat, or hits directly in a fight
          // when the normal gate fails.
          case 16:
            if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
            {
              GlobalData.POWER_FireMissile = true;
              this.powerActivated.SetActive(true);
              AudioController.Play("CastSpell");
              if (GlobalData.showCursorEffect)
                this.ShowParticle(10);
              GlobalData.PowerSpellAttack = true;
              break;
            }
            if (!GlobalData.PowerSpell && this.inFight)
            {
              AudioController.Play("PowerSpell");
              // 40% then 20%, rounded up each time, so MOB_LIFEMAX 100 gives 40 and then 8 damage,
              // and MOB_LIFEMAX 13 gives 6 and then 2.
              int baseDamage = Mathf.CeilToInt(40f * GlobalData.MOB_LIFEMAX / 100f);
              int damage = Mathf.CeilToInt(baseDamage * 20f / 100f);
              GlobalData.MOB_LIFE -= damage;
              this.myUI.ShowMobDamages(damage);
              if (GlobalData.MOB_LIFE <= 0)
              {
                this.myUI.UpdateLifeMob();
                this.KillTheMob();
              }
              else
              {
                this.ModifLifeMob(damage);
                GameManagerCAMPAIGN.listMonsters[this.numMob].mobBar.transform.GetComponent<tk2dSprite>().scale = new Vector3(100f, GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f * 100f, 100f);
              }
              this.ResetPower();
              break;
            }
            AudioController.Play("NotGood");
            break;
          // Teleport can be armed even while cantRun is set, because only the three spell flags
          // are checked.
          case 17:
            if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
            {
              this.powerActivated.SetActive(true);
              GlobalData.POWER_Teleport = true;
              AudioController.Play("CastSpell");
              if (GlobalData.showCursorEffect)
                this.ShowParticle(11);
              GlobalData.PowerSpell = true;
              break;
            }
            AudioController.Play("NotGood");
            break;
          case 18:
            if (!GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
            {
              float x = 0.0f;
              float y = 0.0f;
              AudioController.Play("CastSpell");
              this.powerActivated.SetActive(true);
              int i = 0;
              // Moves every non-null item to z = -8 and schedules BringBackItems after 3 seconds;
              // unlike case 11, items are not turned on.
              while (i < this.listItems.Count)
              {
                if (this.listItems[i].obj != null)
                {
                  x = this.listItems[i].obj.transform.position.x;
                  y = this.listItems[i].obj.transform.position.y;
                  this.listItems[i].obj.transform.position = new Vector3(x, y, -8f);
                }
                ++i;
              }
              this.Invoke("BringBackItems", 3f);
              break;
            }
            AudioController.Play("NotGood");
            break;
          // Vanish resolves at once, without a cantRun check, and keeps POWER_Vanish set for later
          // code.
          case 19:
            if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
            {
              GlobalData.POWER_Vanish = true;
              this.powerActivated.SetActive(true);
              AudioController.Play("Benediction");
              this.ResolveVanish();
              break;
            }
            AudioController.Play("NotGood");
            break;
          case 20:
            if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
            {
              GlobalData.POWER_BackStab = true;
              this.powerActivated.SetActive(true);
              AudioController.Play("CastSpell");
              if (GlobalData.showCursorEffect)
                this.ShowParticle(12);
              GlobalData.PowerSpellAttack = true;
              break;
            }
            if (!GlobalData.PowerSpell && this.inFight)
            {
              AudioController.Play("PowerSpell");
              int baseDamage = Mathf.CeilToInt(40f * GlobalData.MOB_LIFEMAX / 100f);
              int damage = Mathf.CeilToInt(baseDamage * 20f / 100f);
              GlobalData.MOB_LIFE -= damage;
              this.myUI.ShowMobDamages(damage);
              if (GlobalData.MOB_LIFE <= 0)
              {
                this.myUI.UpdateLifeMob();
                this.KillTheMob();
              }
              else
              {
                this.ModifLifeMob(damage);
                GameManagerCAMPAIGN.listMonsters[this.numMob].mobBar.transform.GetComponent<tk2dSprite>().scale = new Vector3(100f, GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f * 100f, 100f);
              }
              this.ResetPower();
              break;
            }
            AudioController.Play("NotGood");
            break;
          // Looks for one neighbour cell whose object entry equals the marker string and whose
          // tile flag is false. The order tried is y-1, y+1, x+1, x-1, then the diagonals
          // (x-1,y+1), (x+1,y+1), (x+1,y-1), (x-1,y-1), and the first match wins.
          case 21:
            bool notFound = true;
            int freeX = 0;
            int freeY = 0;
            if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1])
            {
              freeX = GlobalData.PlayerPosX;
              freeY = GlobalData.PlayerPosY - 1;
              notFound = false;
            }
            else if (notFound && LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1])
            {
              freeX = GlobalData.PlayerPosX;
              freeY = GlobalData.PlayerPosY + 1;
              notFound = false;
            }
            else if (notFound && LevelData.dataObjectsLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY])
            {
              freeX = GlobalData.PlayerPosX + 1;
              freeY = GlobalData.PlayerPosY;
              notFound = false;
            }
            else if (notFound && LevelData.dataObjectsLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY])
            {
              freeX = GlobalData.PlayerPosX - 1;
              freeY = GlobalData.PlayerPosY;
              notFound = false;
            }
            else if (notFound && LevelData.dataObjectsLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY + 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY + 1])
            {
              freeX = GlobalData.PlayerPosX - 1;
              freeY = GlobalData.PlayerPosY + 1;
              notFound = false;
            }
            else if (notFound && LevelData.dataObjectsLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY + 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY + 1])
            {
              freeX = GlobalData.PlayerPosX + 1;
              freeY = GlobalData.PlayerPosY + 1;
              notFound = false;
            }
            else if (notFound && LevelData.dataObjectsLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY - 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY - 1])
            {
              freeX = GlobalData.PlayerPosX + 1;
              freeY = GlobalData.PlayerPosY - 1;
              notFound = false;
            }
            else if (notFound && LevelData.dataObjectsLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY - 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY - 1])
            {
              freeX = GlobalData.PlayerPosX - 1;
              freeY = GlobalData.PlayerPosY - 1;
              notFound = false;
            }
            // The spawned mob is one level above the player; mobType is drawn from 0 to 5 because
            // the upper bound of the integer Random.Range is exclusive.
            int mobLevel = GlobalData.PLAYER_LEVEL + 1;
            int mobType = Random.Range(0, 6);
            if (!notFound)
            {
              AudioController.Play("RireDemon");
              // typeMob ranges from 1 to 4 and chooses the creature zone folder.
              int typeMob = Random.Range(1, 5);
              // Converts to a level within the zone by removing 20 levels per earlier minizone.
              // For example, player level 24 gives mobLevel 25, and in minizone 2 that becomes 25
              // - 20 = 5.
              int zoneLevel = mobLevel - (GlobalData.DUNGEON_MINIZONE - 1) * 20;
              // Writes the mob into the object layer as a dash-separated record so later grid
              // checks no longer see the cell as free.
              LevelData.dataObjectsLayer[freeX, freeY] = "MOB-" + mobType + "-" + zoneLevel + "-" + GlobalData.DUNGEON_MINIZONE + "-" + typeMob + "-3-12-0";
              string suffix = string.Empty;
              if (GlobalData.VOID)
                suffix = "Alt";
              // With typeMob 3 and mobType 1 the prefab is
              // "Prefabs/CreaturesZone3/Zone3Type2Mob3", with "Alt" appended when GlobalData.VOID
              // is set.
              string path = "Prefabs/CreaturesZone" + typeMob;
              this.objectsLayer[freeX, freeY] = UnityEngine.Object.Instantiate(Resources.Load(path + "/Zone" + typeMob + "Type" + (mobType + 1) + "Mob3" + suffix) as GameObject, this.transform.position, this.transform.rotation) as GameObject;
              // Cells are 64 units apart, so cell (3,5) is placed at (192,320), with the depth
              // taken from calcZ for that cell.
              this.objectsLayer[freeX, freeY].transform.position = new Vector3(freeX * 64, freeY * 64, GlobalData.calcZ(freeX, freeY));
              this.objectsLayer[freeX, freeY].name = "mob_" + freeX + "_" + freeY;
              this.TestRarity(this.objectsLayer[freeX, freeY], mobLevel);
              GameObject player = UnityEngine.Object.Instantiate(LevelData.playerPrefabs[14], this.objectsLayer[freeX, freeY].transform.position, this.transform.rotation) as GameObject;
              // The life bar is offset below and to the left of the mob, parented to it so it
              // follows, and kept hidden until needed.
              this.mobLifeBar = UnityEngine.Object.Instantiate(LevelData.mobsPrefabs[0], this.objectsLayer[freeX, freeY].transform.position, this.transform.rotation) as GameObject;
              this.mobLifeBar.transform.position = new Vector3(this.objectsLayer[freeX, freeY].transform.position.x - 31f, this.objectsLayer[freeX, freeY].transform.position.y - 29f, -4f);
              this.mobLifeBar.name = "mobLifeBar";
              this.mobLifeBar.transform.parent = this.objectsLayer[freeX, freeY].transform;
              this.mobLifeBar.SetActive(false);
              // Registers the new monster in the shared list with level 3 values, the rarity just
              // set by TestRarity, and the new life bar. The next lines reach it as the last list
              // entry.
              GameManagerCAMPAIGN.listMonsters.Add(new MonsterR(this.objectsLayer[freeX, freeY], freeX, freeY, mobType, 3, 3, mobLevel, mobLevel - (GlobalData.DUNGEON_MINIZONE - 1) * 20, typeMob, 3, player, 0, false, this.mobRarity, false, -1, this.mobLifeBar));
              // Plays "Hunt" on the new monster's status sprite, which is then parented to the mob
              // at a fixed local offset.
              this.anim = GameManagerCAMPAIGN.listMonsters[GameManagerCAMPAIGN.listMonsters.Count - 1].mobStatus.GetComponent<tk2dSpriteAnimator>();
              this.anim.Play("Hunt");
              GameManagerCAMPAIGN.listMonsters[GameManagerCAMPAIGN.listMonsters.Count - 1].mobStatus.transform.parent = this.objectsLayer[freeX, freeY].transform;
              GameManagerCAMPAIGN.listMonsters[GameManagerCAMPAIGN.listMonsters.Count - 1].mobStatus.transform.localPosition = new Vector3(12f, 21f, -2f);
              // Marks the cell in the world grid, so path searches treat it as occupied.
              this.world.MarkPosition(new GameManagerCAMPAIGN.Point3D(freeX, freeY, 0), true);
              this.UpdateRedNumbers(this.objectsLayer[freeX, freeY], mobLevel - (GlobalData.DUNGEON_MINIZONE - 1) * 20, mobType, false);
              break;
            }
            AudioController.Play("NotGood");
            break;
          // Cases 22 to 25 switch on one curse slot each, both its scene indicator and its
          // GlobalData.Cursed entry, and refresh the stats panel.
          case 22:
            this.cursed[0].SetActive(true);
            GlobalData.Cursed[0] = true;
            AudioController.Play("RireDemon");
            this.myUI.UpdatePlayerStats();
            break;
          case 23:
            this.cursed[1].SetActive(true);
            GlobalData.Cursed[1] = true;
            AudioController.Play("RireDemon");
            this.myUI.UpdatePlayerStats();
            break;
          // This curse also halves maximum and current life, so 120 and 90 become 60 and 45.
          // Calling it twice halves them again.
          case 24:
            this.cursed[2].SetActive(true);
            GlobalData.Cursed[2] = true;
            GlobalData.PLAYER_LIFEMAX /= 2f;
            GlobalData.PLAYER_LIFE /= 2f;
            AudioController.Play("RireDemon");
            this.myUI.UpdatePlayerStats();
            break;
          // Halves maximum and current mana in the same way.
          case 25:
            this.cursed[3].SetActive(true);
            GlobalData.Cursed[3] = true;
            GlobalData.PLAYER_MANAMAX /= 2f;
            GlobalData.PLAYER_MANA /= 2f;
            AudioController.Play("RireDemon");
            this.myUI.UpdatePlayerStats();
            break;
          case 26:
            // Trap damage comes from DamageTraps at index DUNGEON_MINIZONE - 1, so minizone 1
            // reads entry 0. Life is not clamped here.
            GlobalData.PLAYER_LIFE -= LevelData.DamageTraps[GlobalData.DUNGEON_MINIZONE - 1];
            AudioObject audioObject = AudioController.Play("Ouch" + GlobalData.PLAYER_GENDER);
            // The pitch is only adjusted when Play returned an audio object.
            if (audioObject != null)
              audioObject.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
            this.myUI.UpdateLife();
            this.myUI.UpdateLifeBar();
            this.myUI.UpdatePlayerStats();
            AudioController.Play("RireDemon");
            break;
          // Cases 27 to 29 set piety, gold or experience to zero outright.
          case 27:
            GlobalData.PLAYER_PIETY = 0;
            AudioController.Play("RireDemon");
            this.myUI.UpdatePlayerStats();
            break;
          case 28:
            GlobalData.PLAYER_GOLD = 0;
            AudioController.Play("RireDemon");
            this.myUI.UpdatePlayerStats();
            break;
          case 29:
            GlobalData.PLAYER_XP = 0;
            AudioController.Play("RireDemon");
            this.myUI.UpdatePlayerStats();
            break;
          // Cases 22 to 30 do not look at the spell flags, so they always apply once the entry
          // gates pass.
          case 30:
            AudioController.Play("Teleport");
            List<int> freeXs = new List<int>();
            List<int> freeYs = new List<int>();
            // If a fight is running, the current mob is put back to sleep before the player is
            // moved. Its colour and rarity tint are restored and the dice are removed.
            if (this.inFight)
            {
              this.ColorRarity(this.activeMob, this.activeMobRarity);
              this.activeMob.GetComponent<tk2dSprite>().color = Color.white;
              GameManagerCAMPAIGN.listMonsters[this.numMob].mobStatus.SetActive(true);
              this.anim = GameManagerCAMPAIGN.listMonsters[this.numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
              this.anim.Play("Sleeping");
              GameManagerCAMPAIGN.listMonsters[this.numMob].mobState = 1;
              // Copies the fight's current mob life into the monster record, so damage dealt so
              // far is kept.
              GameManagerCAMPAIGN.listMonsters[this.numMob].mobLife = GlobalData.MOB_LIFE;
              this.RemoveDice();
            }
            // Collects every interior cell that matches the marker string and has a false tile
            // flag; the outer ring of columns and rows is never chosen.
            for (int col = 1; col < GlobalData.COLUMNS - 1; ++col)
            {
              for (int row = 1; row < GlobalData.ROWS - 1; ++row)
              {
                if (LevelData.dataObjectsLayer[col, row] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[col, row])
                {
                  freeXs.Add(col);
                  freeYs.Add(row);
                }
              }
            }
            // Picks one candidate uniformly, then moves the player there, centres the camera and
            // redraws the path.
            int pick = Random.Range(0, freeXs.Count);
            this.moveDirectPosition(freeXs[pick], freeYs[pick]);
            this.CenterCamera(freeXs[pick], freeYs[pick]);
            this.TracePath();
            AudioController.Play("RireDemon");
            break;
          // The wall spell uses the normal gate, sets WallSpell instead of PowerSpell and turns on
          // the cursor particle object.
          case -2:
            if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GameManagerCAMPAIGN.cantRun)
            {
              AudioController.Play("CastSpell");
              GlobalData.WallSpell = true;
              this.CursorParticle.SetActive(true);
              if (GlobalData.showCursorEffect)
                this.ShowParticle(0);
              break;
            }
            AudioController.Play("NotGood");
            break;
        }
      }
    }
  }
}
