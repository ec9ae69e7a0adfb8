/*
 * Resolves what happens when the hero steps onto a cell, and holds the menu actions. takeItem
 * reads the target cell's code, applies its effect (pickups, weakness, traps, poison, NPC panels,
 * fire, keyed doors), then moves the hero along the stored path or one step with movePosition, and
 * finally queues sounds, hit animations and UI for that code. movePosition and moveDirectPosition
 * keep LevelData.dataObjectsLayer and GlobalData.PlayerPosX/Y in step, using keepsCell so that
 * temple, shop, trap, teleport, lever and fire cells survive the hero passing over them.
 * destroyWall clears a wall cell from dataTilesLayer, in one call or two, and rebuilds the tile
 * sprites around it with EraseQuadTiles then DrawQuadTiles. Most state is shared through
 * GlobalData statics and fields such as values, indexTest, moreThanOne and toPlaySound, so the
 * order of the test calls matters.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using DG.Tweening;


public partial class GameManager : MonoBehaviour // Main script which manage all the movements, interaction with objects and tiles
{
    // ALL MOVEMENT RELATIVE TO ITEMS AND NPCS
    void takeItem(int movex, int movey)
    {
        // Only the fire branch sets this; once the hero has moved it turns the reached cell into
        // WALL-2 and starts TestFire.
        bool isFireWall = false;
        DestroyTagObjects("path");
        float WorldXMove = (movex * 64) - 0F;
        float WorldYMove = (movey * 64) - 0F;
        bool isLevel = true;
        // testValues runs on the target cell, and every branch below keys on values[1]. testIndex
        // then loads indexTest for the hero's current cell, which the next check reads.
        testValues(movex, movey);
        testIndex(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
        // Same test as keepsCell, on the cell being left: unless it holds ITEM 6-10, ITEM 17-23 or
        // WALL 2-3, it is written back as an empty cell.
        if (!(indexTest[0] == "ITEM" && (int.Parse(indexTest[1]) >= 6 && int.Parse(indexTest[1]) <= 10)) &&
            !(indexTest[0] == "ITEM" && (int.Parse(indexTest[1]) >= 17 && int.Parse(indexTest[1]) <= 23)) && !(indexTest[0] == "WALL" && (int.Parse(indexTest[1]) >= 2 && int.Parse(indexTest[1]) <= 3)))
        {
            LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY] = "0-0-0-1";
        }
            // Codes under 6 and the key codes 12, 14 and 16 are plain pickups. The cell becomes
            // the hero's, and its object gets a ZoomIcon, is pushed to z -5 and is destroyed one
            // second later. The branches for 8, 9, 10, 33 and the opened doors repeat this
            // removal.
            if (values[1] < 6 || values[1] == 12 || values[1] == 14 || values[1] == 16)
            {
                int xx = movex;
                int yy = movey;
                LevelData.dataObjectsLayer[xx, yy] = "PLAYER-0-1-0";
                GameObject toDestry = objectsLayer[xx,yy];
                ZoomIcon zii = toDestry.AddComponent<ZoomIcon>() as ZoomIcon;
                toDestry.transform.position = new Vector3(toDestry.transform.position.x, toDestry.transform.position.y, -5f);
                Destroy(toDestry, 1f);
                world.MarkPosition(new GameManager.Point3D(movex, movey, 0),false);
            }
            else if (values[1] == 8)
            {
                // A weakness costs one attack bonus point with ResistWeakness, otherwise two, and
                // increases WEAKNESS_FORCE.
                GlobalData.WEAKNESS_FORCE++;
                initFace();
                if (GlobalData.ResistWeakness)
                {
                    GlobalData.PLAYER_ATTACK_BONUS--;
                }
                else
                {
                    GlobalData.PLAYER_ATTACK_BONUS -= 2;
                }
                // Each bonus point is worth 10% of base attack. With PLAYER_ATTACK 50 and a bonus
                // dropping from 1 to -1, increase = 50 * (-10) / 100 = -5, so the total becomes
                // 45.
                float increase = GlobalData.PLAYER_ATTACK * (GlobalData.PLAYER_ATTACK_BONUS * 10f) / 100f;
                GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + increase;
                myUI.WeaknessMalus();
                world.MarkPosition(new GameManager.Point3D(movex, movey, 0),false);
                int xx = movex;
                int yy = movey;
                LevelData.dataObjectsLayer[xx, yy] = "PLAYER-0-1-0";
                GameObject toDestry = objectsLayer[xx, yy];
                ZoomIcon zii = toDestry.AddComponent<ZoomIcon>() as ZoomIcon;
                toDestry.transform.position = new Vector3(toDestry.transform.position.x, toDestry.transform.position.y, -5f);
                Destroy(toDestry, 1f);
            }
            
            else if (values[1] == 9) // Trap
            {
                // The zone is 1-based while the table is 0-based, so zone 1 reads DamageTraps[0].
                // The switch below stores the same value in toModifLife.
                GlobalData.PLAYER_LIFE -= LevelData.DamageTraps[GlobalData.DUNGEON_ZONE - 1];
                world.MarkPosition(new GameManager.Point3D(movex, movey, 0),false);
                int xx = movex;
                int yy = movey;
                LevelData.dataObjectsLayer[xx, yy] = "PLAYER-0-1-0";
                GameObject toDestry = objectsLayer[xx, yy];
                ZoomIcon zii = toDestry.AddComponent<ZoomIcon>() as ZoomIcon;
                toDestry.transform.position = new Vector3(toDestry.transform.position.x, toDestry.transform.position.y, -5f);
                Destroy(toDestry, 1f);
            }

            else if (values[1] == 10) // PoisonTrap
            {
                // 1 + (zone - 1) * 3 - 1 reduces to (zone - 1) * 3, so zone 1 reads index 0 and
                // zone 2 reads index 3.
                int newPow = LevelData.DamagePoison[1 + (GlobalData.DUNGEON_ZONE - 1) * 3 - 1];
                // Damage is dealt, and the poison power raised, only when this trap is stronger
                // than the current poison. Weaker traps still set the poisoned state and refill
                // its rounds.
                if (newPow > GlobalData.POISON_POWER)
                {
                    GlobalData.POISON_POWER = newPow;
                    GlobalData.PLAYER_LIFE -= LevelData.DamageTrapsPoison[GlobalData.DUNGEON_ZONE - 1];
                }
                GlobalData.isPoisoned = true;
                GlobalData.POISON_FORCE++;
                initFace();
                // Each poison trap restarts the countdown at NbRoundPoison, even when the power
                // did not change.
                GlobalData.POISON_ROUND = GlobalData.NbRoundPoison;
                myUI.PoisonMalus();
                world.MarkPosition(new GameManager.Point3D(movex, movey, 0), false);
                int xx = movex;
                int yy = movey;
                LevelData.dataObjectsLayer[xx, yy] = "PLAYER-0-1-0";
                GameObject toDestry = objectsLayer[xx, yy];
                ZoomIcon zii = toDestry.AddComponent<ZoomIcon>() as ZoomIcon;
                toDestry.transform.position = new Vector3(toDestry.transform.position.x, toDestry.transform.position.y, -5f);
                Destroy(toDestry, 1f);
            }

            else if (values[1] == 28) // NPC TEXTE1
            {
                AudioController.Play("Read");
                // An NPC cell is never entered: isLevel is cleared so the hero stays put, the
                // panel and its text are shown, the main UI holder is hidden, and npcx/npcy
                // remember which NPC was met. ToCancel2 shows the holder again.
                GlobalData.questionAsk = true;
                Npc1.SetActive(true);
                    Npc1TXT.SetActive(true);
                UIHOLD.SetActive(false);
                FillUpNpc1(movex, movey);
                isLevel = false;
                npcx = movex;
                npcy = movey;
                // On a multi-step move the walk is still closed with FinishMovePlayer, even though
                // the hero does not step onto the NPC.
                if (moreThanOne)
                {
                    FinishMovePlayer(smoothMove);
                }
            }

            else if (values[1] == 29) // NPC TEXTE2
            {
                // Same as the NPC branch above, for the second panel. The branches for codes 30 to
                // 32 follow the same pattern with their own panels.
                AudioController.Play("Read");
                GlobalData.questionAsk = true;
                Npc2.SetActive(true);
                    Npc2TXT.SetActive(true);
                UIHOLD.SetActive(false);
                FillUpNpc2(movex, movey);
                isLevel = false;
                npcx = movex;
                npcy = movey;
                if (moreThanOne)
                {
                    FinishMovePlayer(smoothMove);
                }
            }

            else if (values[1] == 30) // NPC TEXTE3
            {
                AudioController.Play("Read");
                GlobalData.questionAsk = true;
                Npc3.SetActive(true);
                    Npc3TXT.SetActive(true);
                UIHOLD.SetActive(false);
                FillUpNpc3(movex, movey);
                isLevel = false;
                npcx = movex;
                npcy = movey;
                if (moreThanOne)
                {
                    FinishMovePlayer(smoothMove);
                }
            }

            else if (values[1] == 31) // NPC TEXTE4
            {
                AudioController.Play("Read");
                GlobalData.questionAsk = true;
                Npc4.SetActive(true);
                    Npc4TXT.SetActive(true);
                FillUpNpc4(movex, movey);
                UIHOLD.SetActive(false);
                isLevel = false;
                npcx = movex;
                npcy = movey;
                if (moreThanOne)
                {
                    FinishMovePlayer(smoothMove);
                }
            }

            else if (values[1] == 32) // NPC TEXTE5
            {
                AudioController.Play("Read");
                GlobalData.questionAsk = true;
                Npc5.SetActive(true);
                    Npc5TXT.SetActive(true); 
                UIHOLD.SetActive(false);    
                FillUpNpc5(movex, movey);
                isLevel = false;
                npcx = movex;
                npcy = movey;
                if (moreThanOne)
                {
                    FinishMovePlayer(smoothMove);
                }
            }
        
            else if (values[1] == 33)
            {
                // CreateFire runs before the cell is handed to the hero. After the move this cell
                // is rewritten as WALL-2, which keepsCell then preserves.
                isFireWall = true;//fire
                CreateFire(movex, movey);
                int xx = movex;
                int yy = movey;
                LevelData.dataObjectsLayer[xx, yy] = "PLAYER-0-1-0";
                GameObject toDestry = objectsLayer[xx, yy];
                ZoomIcon zii = toDestry.AddComponent<ZoomIcon>() as ZoomIcon;
                toDestry.transform.position = new Vector3(toDestry.transform.position.x, toDestry.transform.position.y, -5f);
                Destroy(toDestry, 1f);
            }

            else if (values[1] == 11) // Door
            {
                // Doors 11, 13 and 15 use doorsKey[0], [1] and [2], and ShowKey receives 1, 2 or 3
                // to match. One key is spent per door opened.
                if (GlobalData.doorsKey[0] > 0)
                {
                    GlobalData.doorsKey[0]--;
                    myUI.ShowKey(1);
                    int xx = movex;
                    int yy = movey;
                world.MarkPosition(new GameManager.Point3D(movex, movey, 0),false);
            AudioController.Play("OpenDoor");
                LevelData.dataObjectsLayer[xx, yy] = "PLAYER-0-1-0";
                GameObject toDestry = objectsLayer[xx, yy];
                    ZoomIcon zii = toDestry.AddComponent<ZoomIcon>() as ZoomIcon;
                    toDestry.transform.position = new Vector3(toDestry.transform.position.x, toDestry.transform.position.y, -5f);
                    Destroy(toDestry, 1f);
                }
                else
                {
                    // With no key, the hero stays where he is and the DoorClosed sound plays
                    // below.
                    isLevel = false;
                }
            }

            else if (values[1] == 13) // Door
            {
                if (GlobalData.doorsKey[1] > 0)
                {
                    GlobalData.doorsKey[1]--;
                    myUI.ShowKey(2);
                    int xx = movex;
                    int yy = movey;
                world.MarkPosition(new GameManager.Point3D(movex, movey, 0),false);
            AudioController.Play("OpenDoor");
                LevelData.dataObjectsLayer[xx, yy] = "PLAYER-0-1-0";
                GameObject toDestry = objectsLayer[xx, yy];
                    ZoomIcon zii = toDestry.AddComponent<ZoomIcon>() as ZoomIcon;
                    toDestry.transform.position = new Vector3(toDestry.transform.position.x, toDestry.transform.position.y, -5f);
                    Destroy(toDestry, 1f);
                }
                else
                {
                    isLevel = false;
                }
            }

            else if (values[1] == 15) // Door
            {
                if (GlobalData.doorsKey[2] > 0)
                {
                    GlobalData.doorsKey[2]--;
                    myUI.ShowKey(3);
                    int xx = movex;
                    int yy = movey;
                world.MarkPosition(new GameManager.Point3D(movex, movey, 0),false);
            AudioController.Play("OpenDoor");
                LevelData.dataObjectsLayer[xx, yy] = "PLAYER-0-1-0";
                GameObject toDestry = objectsLayer[xx, yy];
                    ZoomIcon zii = toDestry.AddComponent<ZoomIcon>() as ZoomIcon;
                    toDestry.transform.position = new Vector3(toDestry.transform.position.x, toDestry.transform.position.y, -5f);
                    Destroy(toDestry, 1f);
                }
                else
                {
                    isLevel = false;
                }
            }

        // isLevel stays true unless an NPC or a locked door blocked the step.
        if (isLevel)
        {
            // The position is updated before movePosition runs, so movePosition sees the target as
            // both the cell left and the cell reached.
            GlobalData.PlayerPosX = movex;
            GlobalData.PlayerPosY = movey;
            // Completes any running hit tween so it does not fight the new move tween.
            DOTween.Complete("HitPlayer");
            if (moreThanOne)
            {
            // The walk starts at index 1 because the path's first entry is passed over. Each
            // movePosition call updates the hero's cell and position in turn.
            for (int i = 1; i < (aPathX.Count); i++)
            {
                movePosition(aPathX[i], aPathY[i]);
            }
                FinishMovePlayer(smoothMove);
            }
            else
            {
                movePosition(movex, movey);
            }

            float LifeTemp = GlobalData.PLAYER_LIFE;
            MoveCam();
            testQuadDark();
            // Fire is applied only after the hero has moved, so the cell written here is the one
            // he now stands on.
            if(isFireWall)
            {
                LevelData.dataObjectsLayer[movex, movey] = "WALL-2-0-0";
                TestFire(1);
            }
                myUI.UpdateLife();      
                myUI.UpdateLifeBar();
                // Reloads indexTest for the hero's new cell, because keepsCell calls during the
                // move overwrite it.
                testIndex(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
        }
        else
        {

            // Reached only through the NPC and locked-door branches. On a multi-step move the walk
            // is still closed.
            AudioController.Play("DoorClosed");
            if (moreThanOne)
            {
                FinishMovePlayer(smoothMove);
            }
        }

    // The switch runs whether or not the hero moved. Codes with no case here (doors, NPCs, fire)
    // add nothing more. Most cases only set fields such as toPlaySound, AnimeHitPlayer,
    // goPlaceEffect and toModifLife, which are read after this method.
    switch (values[1]) {
      // prepare animations
      case 0: // spell
        toPlaySound = 1;
        myUI.TakeSpell();
        break;

        case 1: // chicken
        toPlaySound = 1;
        myUI.TakeChicken();
        break;

        case 2: // mana charm
        toPlaySound = 1;
        myUI.TakeManaCharm();
        break;

      case 3: // attack buff
        toPlaySound = 1;
        GlobalData.PLAYER_ATTACK_BONUS++;
        // With PLAYER_ATTACK 40 and the bonus rising from 0 to 1, increase = 40 * 10 / 100 = 4, so
        // the total is 44.
        float increase = GlobalData.PLAYER_ATTACK * (GlobalData.PLAYER_ATTACK_BONUS * 10f) / 100f;
        GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + increase;
        myUI.TakeAttackBoost();
        break;

      case 4: // defense buff
        toPlaySound = 1;
        GlobalData.PLAYER_DEFENSE_BONUS++;
        // Same rule as attack. With PLAYER_DEFENSE 30 and bonus 2, increased = 30 * 20 / 100 = 6,
        // so the total is 36.
        float increased = GlobalData.PLAYER_DEFENSE * (GlobalData.PLAYER_DEFENSE_BONUS * 10f) / 100f;
        GlobalData.PLAYER_DEFENSE_TOTAL = GlobalData.PLAYER_DEFENSE + increased;
        myUI.TakeDefenseBoost();
        break;

      case 5: // bonus gold
        toPlaySound = 1;
        GlobalData.PLAYER_GOLD += 80;
        // Gold is capped at 999. From 950, adding 80 gives 1030, which is clamped to 999.
        if (GlobalData.PLAYER_GOLD > 999) { GlobalData.PLAYER_GOLD = 999; }
        myUI.ShowOverGold();
        break;

        case 6: // temple
            // The temple and the shop open only while the hero is alive. Both set questionAsk and
            // blur the camera sprite; ToCancel later turns the blur off.
            if (GlobalData.PLAYER_LIFE > 0)
            {
                AudioController.Play("Temple");
                GlobalData.questionAsk = true;
                camSprite.GetComponent<BlurOptimized>().enabled = true;
                myUI.ShowTemple();
            }
        break;

      case 7: //shop
       if (GlobalData.PLAYER_LIFE > 0)
       {
           AudioController.Play("Shop");
           GlobalData.questionAsk = true;
           camSprite.GetComponent<BlurOptimized>().enabled = true;
           myUI.ShowShop();
       }
        break;

      case 8: // Weakness
           // Weakness, trap and poison trap all set AnimeHitPlayer, which moveDirectPosition
           // consumes by playing AnimeHit on the player.
           AnimeHitPlayer = true;
            goPlaceEffect = 12;
            toPlaySound = 2;
        break;

        case 9: // Trap
        AnimeHitPlayer = true;
        toModifLife = LevelData.DamageTraps[GlobalData.DUNGEON_ZONE-1];
      
      goPlaceEffect = 11;
            toPlaySound = 3; 
            myUI.UpdatePlayerStats();
        break;

      case 10: // PoisonTrap
        AnimeHitPlayer = true;
            goPlaceEffect = 13;
            toPlaySound = 4;
            // For the poison trap, toModifLife is set even when the damage above was skipped
            // because a stronger poison was already active.
            toModifLife = LevelData.DamageTrapsPoison[GlobalData.DUNGEON_ZONE - 1];
        break;

      case 12: // KEY
        toPlaySound = 1;
        GlobalData.doorsKey[0]++;
        myUI.ShowKey(1);
        break;

        case 14: // KEY
        toPlaySound = 1;
        GlobalData.doorsKey[1]++;
        myUI.ShowKey(2);
        break;

        case 16: // KEY
        toPlaySound = 1;
        GlobalData.doorsKey[2]++;
        myUI.ShowKey(3);
        break;

        case 23: // LEVER
            if (GlobalData.PLAYER_LIFE > 0)
            {
                AudioController.Play("Read");
                // values[2] selects the panel the lever shows.
                myUI.ShowPanel(values[2]);
            }
        break;

      case 17: // Teleport
        // Teleport codes come in pairs: 17 and 18 go to 1 and 0, 19 and 20 to 3 and 2, 21 and 22
        // to 5 and 4. Each works only when its teleport flag is set. On a single step the jump
        // happens at once. On a multi-step move the target is stored in toGoTeleport instead.
        toPlaySound = 5;
        if (teleport1B)
        {
          if (!moreThanOne)
          {
            GoTeleport(1);
          }
          else
          {
            toGoTeleport = 1;
          }
        }
        break;

      case 18: // Teleport
        toPlaySound = 5;
        if (teleport1A)
        {
          if (!moreThanOne)
          {
            GoTeleport(0);
          }
          else
          {
            toGoTeleport = 0;
          }
        }
        break;

      case 19: // Teleport
        toPlaySound = 5;
        if (teleport2B)
        {
          if (!moreThanOne)
          {
            GoTeleport(3);
          }
          else
          {
            toGoTeleport = 3;
          }
        }
        break;

      case 20: // Teleport
        toPlaySound = 5;
        if (teleport2A)
        {
          if (!moreThanOne)
          {
            GoTeleport(2);
          }
          else
          {
            toGoTeleport = 2;
          }
        }
        break;

      case 21: // Teleport
        toPlaySound = 5;
        if (teleport3B)
        {
          if (!moreThanOne)
          {
            GoTeleport(5);
          }
          else
          {
            toGoTeleport = 5;
          }
        }
        break;

      case 22: // Teleport
        toPlaySound = 5;
        if (teleport3A)
        {
          if (!moreThanOne)
          {
            GoTeleport(4);
          }
          else
          {
            toGoTeleport = 4;
          }
        }
        break;
    }

  }

  // DRAW AND ERASE TILE LAYER
  private void EraseQuadTiles(int quadX, int quadY)
  {
    // Destroys the four tile sprites with x and y in quadX-1..quadX, the same block DrawQuadTiles
    // rebuilds. quadX and quadY must be at least 1.
    for (int x = (quadX - 1); x < (quadX + 1); ++x)
    {
      for (int y = (quadY - 1); y < (quadY + 1); ++y)
      {
        Destroy(tilesLayer[x, y]);
      }
    }
  }
  /// <summary>
  /// Rebuilds the four tile sprites that share cell (quadX, quadY) as a corner. Each sprite at (x,
  /// y) is chosen from the wall flags of its four corners, so quadX+1 and quadY+1 must be within
  /// dataTilesLayer.
  /// </summary>
  private void DrawQuadTiles(int quadX, int quadY)
  {
    for (int x = (quadX - 1); x < (quadX + 1); ++x)
    {
      for (int y = (quadY - 1); y < (quadY + 1); ++y)
      {
        // a is the corner (x, y), b is (x+1, y), c is (x, y+1) and d is (x+1, y+1). Fifteen of the
        // sixteen patterns map to a prefab; when all four are false, nothing is instantiated.
        bool a = LevelData.dataTilesLayer[x, y];
        bool b = LevelData.dataTilesLayer[x + 1, y];
        bool c = LevelData.dataTilesLayer[x, y + 1];
        bool d = LevelData.dataTilesLayer[x + 1, y + 1];
        if (a == true && b == false && c == true && d == true)
        {
          tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[4], transform.position, transform.rotation) as GameObject;
          tilesLayer[x, y].name = "tile_" + x + "_" + y;
          // Tiles sit at the centre between four cells, so tile (3, 2) goes to (224, 160) with its
          // depth from calcZ.
          tilesLayer[x, y].transform.position = new Vector3((x * 64) + 32, (y * 64) + 32, GlobalData.calcZ(x, y));
          tilesLayer[x, y].tag = "tile";
        }
        else if (a == false && b == true && c == true && d == true)
        {
          tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[5], transform.position, transform.rotation) as GameObject;
          tilesLayer[x, y].name = "tile_" + x + "_" + y;
          tilesLayer[x, y].transform.position = new Vector3((x * 64) + 32, (y * 64) + 32, GlobalData.calcZ(x, y));
          tilesLayer[x, y].tag = "tile";
        }
        else if (a == true && b == true && c == false && d == true)
        {
          tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[6], transform.position, transform.rotation) as GameObject;
          tilesLayer[x, y].name = "tile_" + x + "_" + y;
          tilesLayer[x, y].transform.position = new Vector3((x * 64) + 32, (y * 64) + 32, GlobalData.calcZ(x, y));
          tilesLayer[x, y].tag = "tile";
        }
        else if (a == true && b == true && c == true && d == false)
        {
          tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[7], transform.position, transform.rotation) as GameObject;
          tilesLayer[x, y].name = "tile_" + x + "_" + y;
          tilesLayer[x, y].transform.position = new Vector3((x * 64) + 32, (y * 64) + 32, GlobalData.calcZ(x, y));
          tilesLayer[x, y].tag = "tile";
        }
        else if (a == false && b == false && c == true && d == false)
        {
          tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[2], transform.position, transform.rotation) as GameObject;
          tilesLayer[x, y].name = "tile_" + x + "_" + y;
          tilesLayer[x, y].transform.position = new Vector3((x * 64) + 32, (y * 64) + 32, GlobalData.calcZ(x, y));
          tilesLayer[x, y].tag = "tile";
        }
        else if (a == false && b == false && c == false && d == true)
        {
          tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[1], transform.position, transform.rotation) as GameObject;
          tilesLayer[x, y].name = "tile_" + x + "_" + y;
          tilesLayer[x, y].transform.position = new Vector3((x * 64) + 32, (y * 64) + 32, GlobalData.calcZ(x, y));
          tilesLayer[x, y].tag = "tile";
        }
        else if (a == false && b == true && c == false && d == false)
        {
          tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[0], transform.position, transform.rotation) as GameObject;
          tilesLayer[x, y].name = "tile_" + x + "_" + y;
          tilesLayer[x, y].transform.position = new Vector3((x * 64) + 32, (y * 64) + 32, GlobalData.calcZ(x, y));
          tilesLayer[x, y].tag = "tile";
        }
        else if (a == true && b == false && c == false && d == false)
        {
          tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[3], transform.position, transform.rotation) as GameObject;
          tilesLayer[x, y].name = "tile_" + x + "_" + y;
          tilesLayer[x, y].transform.position = new Vector3((x * 64) + 32, (y * 64) + 32, GlobalData.calcZ(x, y));
          tilesLayer[x, y].tag = "tile";
        }
        else if (a == true && b == false && c == true && d == false)
        {
          tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[8], transform.position, transform.rotation) as GameObject;
          tilesLayer[x, y].name = "tile_" + x + "_" + y;
          tilesLayer[x, y].transform.position = new Vector3((x * 64) + 32, (y * 64) + 32, GlobalData.calcZ(x, y));
          tilesLayer[x, y].tag = "tile";
        }
        else if (a == false && b == false && c == true && d == true)
        {
          tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[9], transform.position, transform.rotation) as GameObject;
          tilesLayer[x, y].name = "tile_" + x + "_" + y;
          tilesLayer[x, y].transform.position = new Vector3((x * 64) + 32, (y * 64) + 32, GlobalData.calcZ(x, y));
          tilesLayer[x, y].tag = "tile";
        }
        else if (a == false && b == true && c == false && d == true)
        {
          tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[10], transform.position, transform.rotation) as GameObject;
          tilesLayer[x, y].name = "tile_" + x + "_" + y;
          tilesLayer[x, y].transform.position = new Vector3((x * 64) + 32, (y * 64) + 32, GlobalData.calcZ(x, y));
          tilesLayer[x, y].tag = "tile";
        }
        else if (a == true && b == true && c == false && d == false)
        {
          tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[11], transform.position, transform.rotation) as GameObject;
          tilesLayer[x, y].name = "tile_" + x + "_" + y;
          tilesLayer[x, y].transform.position = new Vector3((x * 64) + 32, (y * 64) + 32, GlobalData.calcZ(x, y));
          tilesLayer[x, y].tag = "tile";
        }
        else if (a == false && b == true && c == true && d == false)
        {
          tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[13], transform.position, transform.rotation) as GameObject;
          tilesLayer[x, y].name = "tile_" + x + "_" + y;
          tilesLayer[x, y].transform.position = new Vector3((x * 64) + 32, (y * 64) + 32, GlobalData.calcZ(x, y));
          tilesLayer[x, y].tag = "tile";
        }
        else if (a == true && b == false && c == false && d == true)
        {
          tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[12], transform.position, transform.rotation) as GameObject;
          tilesLayer[x, y].name = "tile_" + x + "_" + y;
          tilesLayer[x, y].transform.position = new Vector3((x * 64) + 32, (y * 64) + 32, GlobalData.calcZ(x, y));
          tilesLayer[x, y].tag = "tile";
        }
        else if (a == true && b == true && c == true && d == true)
        {
          tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[14], transform.position, transform.rotation) as GameObject;
          tilesLayer[x, y].name = "tile_" + x + "_" + y;
          tilesLayer[x, y].transform.position = new Vector3((x * 64) + 32, (y * 64) + 32, GlobalData.calcZ(x, y));
          tilesLayer[x, y].tag = "tile";
        }
      }
    }
  }

  // MENU ACTION, LEVEL LOAD, ETC.

    void ToLoad()
    {
        // Plays the click sound and clears questionAsk; no scene is loaded here.
        AudioController.Play("Click");
        GlobalData.questionAsk = false;
    }

    public void RestartQuestion()
    {
        restartQuestion.SetActive(true);
    }

    public void NoRestart()
    {
        restartQuestion.SetActive(false);
    }

    void ToRestart()
    {
        GlobalData.questionAsk = false;
        AudioController.Play("Click");
        GlobalData.MOB_LIFE = 0;
        // The level restarts at the first level of the current zone, 20 levels per zone: zone 3
        // gives 1 + 2 * 20 = 41.
        GlobalData.PLAYER_LEVEL = 1 + (GlobalData.DUNGEON_ZONE - 1) * 20;
        GlobalData.PLAYER_XP = 0;
        GlobalData.PLAYER_XPTOLEVEL = 30;
        PrepReload();
        // Only the save point for the current mode, online or offline, is cleared, so the restart
        // starts fresh rather than from that save.
        if (!isOnline)
        {
            GlobalData.ExistSavePointPUZZLE = false;
            GlobalData.ReloadSavePointPUZZLE = false;
        }

        if (isOnline)
        {
            GlobalData.ExistSavePointPUZZLEONLINE = false;
            GlobalData.ReloadSavePointPUZZLEONLINE = false;
        }
        LoadingTXT.SetActive(true);
        Application.LoadLevel("DungeonBoard");
    }

    void ToMainMenu()
    {
        AudioController.Play("Click");
        ChangeRatio(64F);
        GlobalData.questionAsk = false;
        GlobalData.moveState = false;
        // The flags and the layer text are set before SavePoint and SavePlayerPrefs run, then the
        // Intro scene is loaded.
        GlobalData.puzzledungeonLayersTXT = GlobalData.dungeonLayersTXT;
        if (!isOnline)
        {
            GlobalData.ExistSavePointPUZZLE = true;
            GlobalData.ReloadSavePointPUZZLE = true;
        }

        if (isOnline)
        {
            GlobalData.ExistSavePointPUZZLEONLINE = true;
            GlobalData.ReloadSavePointPUZZLEONLINE = true;
        }
        SaveLevel.SavePoint();
        SaveLevel.SavePlayerPrefs();
        LoadingTXT.SetActive(true);
        Application.LoadLevel("Intro");
    }

    void ToMap()
    {
        GlobalData.questionAsk = false;
        AudioController.Play("Click");
        LoadingTXT.SetActive(true);
        // When lastLevelLoad[0] is 0, the level reached is checked instead. Either way, a value of
        // 32 or more loads no scene here, while the loading text stays visible.
        if (GlobalData.lastLevelLoad[0] == 0)
        {
            if (GlobalData.LevelReached[0] < 32)
            {
                Application.LoadLevel("SelectLevelPuzzle1");
            }
        }
        else
        {
            if (GlobalData.lastLevelLoad[0] < 32)
            {
                Application.LoadLevel("SelectLevelPuzzle1");
            }
        }
    }

    void ToNextLevel()
    {
        // With numberLevelToLoad at 4, the name becomes "Level 5". Only the offline save-point
        // flag is cleared.
        GlobalData.numberLevelToLoad++;
        GlobalData.ExistSavePointPUZZLE = false;
        GlobalData.levelToLoad = "Level " + GlobalData.numberLevelToLoad;
        PrepReload();
        LoadingTXT.SetActive(true);
        Application.LoadLevel("DungeonBoard");
    }

    void ToCancel()
    {
        AudioController.Play("SubClick");
        // The dialog is found by the name QUESTION and destroyed, and the blur that the temple and
        // shop turned on is turned off.
        GameObject toDestry = GameObject.Find("QUESTION");
        Destroy(toDestry);
        GlobalData.questionAsk = false;
        camSprite.GetComponent<BlurOptimized>().enabled = false;
    }

    void ToCancel2(int num)
    {
        AudioController.Play("SubClick");
        // The name is built from num, so 2 looks up INFO2. The UI holder hidden by the NPC
        // branches is shown again.
        GameObject toDestry = GameObject.Find("INFO" + num);
        Destroy(toDestry);
        GlobalData.questionAsk = false;
        UIHOLD.SetActive(true);
        camSprite.GetComponent<BlurOptimized>().enabled = false;
    }

    // The cell left keeps ITEM 6-10, ITEM 17-23 and WALL 2-3 (temple, shop, traps, teleports,
    // lever, fire); any other cell becomes empty, and the cell reached becomes the hero's.
    bool keepsCell(int x, int y)
    {
        // testIndex overwrites the shared indexTest, so code that reads indexTest after this call
        // sees the last cell tested.
        testIndex(x, y);
        return (indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 6 && int.Parse(indexTest[1]) <= 10)
            || (indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 17 && int.Parse(indexTest[1]) <= 23)
            || (indexTest[0] == "WALL" && int.Parse(indexTest[1]) >= 2 && int.Parse(indexTest[1]) <= 3);
    }

    void movePosition(int movex, int movey)
    {
        // While cantClick is set, nothing moves and no sound plays.
        if (!cantClick)
        {
            AudioController.Play("BruitsdePas");
            DestroyTagObjects("path");
            // The hero sits on cell corners: cell (3, 2) goes to (192, 128), with no half-cell
            // offset, unlike tiles.
            float toX = movex * 64;
            float toY = movey * 64;

            if (!keepsCell(GlobalData.PlayerPosX, GlobalData.PlayerPosY))
                LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY] = "0-0-0-1";
            if (!keepsCell(movex, movey))
                LevelData.dataObjectsLayer[movex, movey] = "PLAYER-0-1-0";

            GlobalData.PlayerPosX = movex;
            GlobalData.PlayerPosY = movey;

            // Finishing both tweens first snaps any previous step to its end, so the new tween
            // starts from a settled position.
            DOTween.Complete("HitPlayer");
            DOTween.Complete("move");

            // On a path, steps are chained with ContinueMovePlayer and closed later by
            // FinishMovePlayer. A single step uses SingleMovePlayer.
            if (moreThanOne)
                ContinueMovePlayer(new Vector3(toX, toY, GlobalData.calcZ(movex, movey)));
            else
                SingleMovePlayer(new Vector3(toX, toY, GlobalData.calcZ(movex, movey)), smoothMove);

            testQuadDark();
        }
    }

    /// <summary>
    /// Places the hero at once (teleport), reveals the darkness and moves the camera.
    /// </summary>
    void moveDirectPosition(int movex, int movey)
    {
        if (!cantClick)
        {
            AudioController.Play("BruitsdePas");
            DestroyTagObjects("path");

            if (!keepsCell(GlobalData.PlayerPosX, GlobalData.PlayerPosY))
                LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY] = "0-0-0-1";
            if (!keepsCell(movex, movey))
                LevelData.dataObjectsLayer[movex, movey] = "PLAYER-0-1-0";

            GlobalData.PlayerPosX = movex;
            GlobalData.PlayerPosY = movey;

            DOTween.Complete("HitPlayer");
            DOTween.Complete("move");
            // Unlike movePosition, no tween is used; the holder is placed at the cell at once.
            playerHolder.transform.position = new Vector3(movex * 64, movey * 64, GlobalData.calcZ(movex, movey));
            testQuadDark();

            myUI.UpdateLife();
            myUI.UpdateLifeBar();
        }

        // The camera step runs even when cantClick blocked the move. It centres on the hero when
        // cameraPlayer is set, otherwise MoveCam follows him.
        if (GlobalData.cameraPlayer) CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
        else MoveCam();

        if (AnimeHitPlayer)
        {
            // Clears the flag set by the weakness and trap codes in takeItem before playing the
            // hit animation, so it plays once.
            AnimeHitPlayer = false;
            AnimeHit(player);
        }
    }

    /// <summary>
    /// Without the wall spell a wall takes two calls: the first hurts the hero and walks him onto
    /// it (goDestroyWall), the second, from CheckHitPlayer, clears it. With the spell the wall is
    /// cleared at once and the hero stays.
    /// </summary>
    void destroyWall(int movex, int movey)
    {
        AudioController.Play("DestroyWall");
        myUI.wallActivated.SetActive(false);
        CursorParticle.SetActive(false);

        int wallDamage = 0;
        // The cell being left is emptied first, unless keepsCell keeps it.
        if (!keepsCell(GlobalData.PlayerPosX, GlobalData.PlayerPosY))
            LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY] = "0-0-0-1";

        if (!GlobalData.WallSpell && !goDestroyWall)
        {
            // Stores the wall cell for the second call, which CheckHitPlayer makes.
            goDestroyX = movex;
            goDestroyY = movey;

            if (!GlobalData.achievUnlock[3])
            {
                // Counts broken walls until achievement 3 unlocks at 100.
                GlobalData.achievNumi[3] += 1;
                if (GlobalData.achievNumi[3] >= 100) unlockAchiev(3);
            }

            // The earth blessing halves the wall damage.
            wallDamage = LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1];
            // The halving uses integer division, so a damage of 15 becomes 7.
            if (GlobalData.BonusWalls) wallDamage = wallDamage / 2;
            GlobalData.PLAYER_LIFE -= wallDamage;

            // The wall flag is cleared before movePosition so the hero can walk onto the cell. The
            // sprites are not redrawn until the second call.
            LevelData.dataTilesLayer[movex, movey] = false;
            movePosition(movex, movey);
            if (moreThanOne) FinishMovePlayer(smoothMove);

            // toModifLife carries the damage for display, and goDestroyWall makes the next call
            // take the second branch.
            toModifLife = wallDamage;
            goDestroyWall = true;
        }
        else if (!GlobalData.WallSpell && goDestroyWall)
        {
            goDestroyWall = false;
            LevelData.dataObjectsLayer[movex, movey] = "PLAYER-0-1-0";
            LevelData.dataTilesLayer[movex, movey] = false;
            world.MarkPosition(new Point3D(movex, movey, 0), false);
            // The cleared corner changes all four tile sprites that touch it, so they are erased
            // and drawn again.
            EraseQuadTiles(movex, movey);
            DrawQuadTiles(movex, movey);

            GlobalData.PlayerPosX = movex;
            GlobalData.PlayerPosY = movey;
            DOTween.Complete("HitPlayer");
            nothurt = false;
            testQuadDark();
            MoveCam();
            myUI.UpdateLife();
            myUI.UpdateLifeBar();

            // The hurt sound and the hit animation play only if the wall damage left the hero
            // alive. The pitch comes from PLAYER_PITCH.
            if (GlobalData.PLAYER_LIFE > 0)
            {
                AudioObject hurt = AudioController.Play("Ouch" + GlobalData.PLAYER_GENDER);
                if (hurt != null) hurt.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                AnimeHit(player);
            }
        }
        else
        {
            // The effect is placed on the wall cell at z -4, and DestroyEffectWall is called by
            // name one second later.
            GameObject wallEffect = Instantiate(GameData.effectsPrefabs[0], transform.position, transform.rotation) as GameObject;
            wallEffect.transform.position = new Vector3(movex * 64, movey * 64, -4);
            wallEffect.name = "WallEffect";
            Invoke("DestroyEffectWall", 1f);
            // The spell is spent on this wall. The hero's cell and position stay unchanged in this
            // branch.
            GlobalData.WallSpell = false;

            LevelData.dataTilesLayer[movex, movey] = false;
            world.MarkPosition(new Point3D(movex, movey, 0), false);
            EraseQuadTiles(movex, movey);
            DrawQuadTiles(movex, movey);
        }
    }
}
