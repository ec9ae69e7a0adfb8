/*
 * Resolves the effect of each player power in campaign mode once its target is known: pushing a
 * monster that is in line with the player, moving the player up to such a monster, giving a
 * monster a new random type, putting the surrounding monsters to sleep, revealing dark tiles
 * around a cell, teleporting and turning the player half transparent. The methods share the
 * class's state. numMob is set by a position search over listMonsters and then indexes every later
 * change to that monster. LevelData's object, dark and tile layers form the grid the checks read.
 * cantRun, inFight and activeMob carry turn and fight status between calls. Five of the resolvers
 * advance achievement counter 8, and several finish an active fight the same way: they restore the
 * active mob's colour, set numMob's monster asleep at full life and remove the dice.
 */
using UnityEngine;
using System;
using UnityRandom = UnityEngine.Random;

public partial class GameManagerCAMPAIGN : MonoBehaviour
{
    #region POWERflags

    /// <summary>
    /// Pushes the monster at (mobAtX, mobAtY) away from the player when both share a row or column
    /// and every cell between them is clear, and moves the player one cell toward the monster after
    /// each push. There are at most three pushes, and the pushing stops early at the first blocked
    /// cell behind the monster. Example: with the player at (2,5) and the monster at (5,5), cells 4
    /// and 3 are scanned. If they are clear, the monster goes to 6, then 7, then 8, and each time
    /// movePosition is asked for the cell just after the player's current x.
    /// </summary>
    void ResolveShieldRush(int mobAtX, int mobAtY)
    {
        // Counts every call, including rushes that fail later. Once the count reaches 50,
        // unlockAchiev(8) is called. Once achievUnlock[8] is true, the counter is no longer
        // touched.
        if (!GlobalData.achievUnlock[8])
        {
            GlobalData.achievNumi[8]++;
            if (GlobalData.achievNumi[8] >= 50)
            {
                unlockAchiev(8);
            }
        }

        // Cleared first, so it ends up false on both the success path and the failure path.
        moreThanOne = false;

        // good records that the cell behind the monster is blocked, and nbEssai counts passes of
        // the push loop. Together they cap the pushes at three: nbEssai goes 1, 2, 3, and reaching
        // 4 ends the loop.
        bool good = false;
        int nbEssai = 1;
        // Keeps the last matching index. If no monster sits on the given cell, numMob keeps
        // whatever value it already had.
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if (listMonsters[i].locX == mobAtX && listMonsters[i].locY == mobAtY)
            {
                numMob = i;
            }
        }
        bool rush;

        // Stays false when the player shares neither a row nor a column with the monster, or
        // stands on its cell, so the NotGood path is taken.
        rush = false;

        // The player is on the same row, to the left, so the monster is pushed toward +x and the
        // player follows toward +x.
        if (GlobalData.PlayerPosY == listMonsters[numMob].locY && GlobalData.PlayerPosX < listMonsters[numMob].locX)
        {
            rush = true;
            // Scans only the cells strictly between the two. When they are adjacent the loop body
            // never runs, and the rush is allowed. A cell blocks if its object entry differs from
            // the value written into vacated cells, or if its dark or tile flag is set.
            for (int x = listMonsters[numMob].locX - 1; x > GlobalData.PlayerPosX; x--)
            {
                if (LevelData.dataObjectsLayer[x, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[x, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[x, GlobalData.PlayerPosY])
                    rush = false;
            }		


            if (rush) 
            {
                // Set true while the pushes and player moves run. It is set back to false only on
                // the success path below.
                cantRun = true;

                do
                {
                    // The destination must hold the vacated-cell value and have no tile flag. The
                    // dark layer is not consulted for this cell.
                    if (LevelData.dataObjectsLayer[listMonsters[numMob].locX + 1, listMonsters[numMob].locY] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[listMonsters[numMob].locX + 1, listMonsters[numMob].locY])
                    {
                        // Copies the monster's object string one cell along and then blanks its
                        // old cell, so the layer holds exactly one entry for it.
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX + 1, listMonsters[numMob].locY] = LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY];
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY] = "0-0-0-1-0-0-0-0";
                        // world gets false for the cell being left and true for the cell being
                        // entered, in step with the layer swap above.
                        world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
                        world.MarkPosition(new Point3D(listMonsters[numMob].locX + 1, listMonsters[numMob].locY, 0), true);
                        listMonsters[numMob].locX = listMonsters[numMob].locX + 1;
                        // Grid cells are 64 world units apart, so the sprite shifts by one cell
                        // together with locX.
                        listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x + 64, listMonsters[numMob].mob.transform.position.y, listMonsters[numMob].mob.transform.position.z);
                        // The object name encodes the grid position. It is rebuilt so that lookups
                        // by name find the monster on its new cell.
                        listMonsters[numMob].mob.name = "mob_" + listMonsters[numMob].locX + "_" + listMonsters[numMob].locY;

                        AudioController.Play("MoveMob");

                        // Each successful push clears the monster's attack flag, resets its state
                        // and round to 0 and shows the Sleeping animation.
                        listMonsters[numMob].mobAttack = false;
                        // Asks for the player to move one cell toward the monster, into the gap
                        // the push opened.
                        movePosition(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else good = true;

                    // Incremented on every pass, whether the cell was blocked or not.
                    nbEssai++;
                } while (!good && nbEssai <= 3);
            }
        }

        else if (GlobalData.PlayerPosY == listMonsters[numMob].locY && GlobalData.PlayerPosX > listMonsters[numMob].locX)
        {
            // The player is on the same row, to the right. The monster is pushed toward -x, its
            // sprite moves by -64, and the player is sent to x-1.
            rush = true;
            for (int x = listMonsters[numMob].locX + 1; x < GlobalData.PlayerPosX; x++)
            {
                if (LevelData.dataObjectsLayer[x, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[x, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[x, GlobalData.PlayerPosY])
                    rush = false;
            }

            if (rush) 
            {
                cantRun = true;
                do
                {
                    if (LevelData.dataObjectsLayer[listMonsters[numMob].locX - 1, listMonsters[numMob].locY] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[listMonsters[numMob].locX - 1, listMonsters[numMob].locY])
                    {
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX - 1, listMonsters[numMob].locY] = LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY];
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY] = "0-0-0-1-0-0-0-0";
                        world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
                        world.MarkPosition(new Point3D(listMonsters[numMob].locX - 1, listMonsters[numMob].locY, 0), true);
                        listMonsters[numMob].locX = listMonsters[numMob].locX - 1;
                        listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x - 64, listMonsters[numMob].mob.transform.position.y, listMonsters[numMob].mob.transform.position.z);
                        listMonsters[numMob].mob.name = "mob_" + listMonsters[numMob].locX + "_" + listMonsters[numMob].locY;

                        AudioController.Play("MoveMob");

                        listMonsters[numMob].mobAttack = false;
                        movePosition(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else good = true;
                    nbEssai++;
                } while (!good && nbEssai <= 3);
            }
        }

        else if (GlobalData.PlayerPosX == listMonsters[numMob].locX && GlobalData.PlayerPosY < listMonsters[numMob].locY)
        {
            // Same column with the player at the smaller y. The monster is pushed toward +y, its
            // sprite y rises by 64, and the player is sent to y+1.
            rush = true;
            for (int y = listMonsters[numMob].locY - 1; y > GlobalData.PlayerPosY; y--)
            {
                if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, y] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, y] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, y])
                    rush = false;
            }

            if (rush) 
            {
                cantRun = true;
                do
                {
                    if (LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY + 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[listMonsters[numMob].locX, listMonsters[numMob].locY + 1])
                    {
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY + 1] = LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY];
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY] = "0-0-0-1-0-0-0-0";
                        world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
                        world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY + 1, 0), true);
                        listMonsters[numMob].locY = listMonsters[numMob].locY + 1;
                        listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x, listMonsters[numMob].mob.transform.position.y + 64, listMonsters[numMob].mob.transform.position.z);
                        listMonsters[numMob].mob.name = "mob_" + listMonsters[numMob].locX + "_" + listMonsters[numMob].locY;

                        AudioController.Play("MoveMob");

                        listMonsters[numMob].mobAttack = false;
                        movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else good = true;
                    nbEssai++;
                } while (!good && nbEssai <= 3);
            }
        }
        else if (GlobalData.PlayerPosX == listMonsters[numMob].locX && GlobalData.PlayerPosY > listMonsters[numMob].locY)
        {
            // Same column with the player at the larger y. The monster is pushed toward -y, its
            // sprite y drops by 64, and the player is sent to y-1.
            rush = true;
            for (int y = listMonsters[numMob].locY + 1; y < GlobalData.PlayerPosY; y++)
            {
                if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, y] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, y] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, y])
                    rush = false;
            }

            if (rush) 
            {
                cantRun = true;
                do
                {
                    if (LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY - 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[listMonsters[numMob].locX, listMonsters[numMob].locY - 1])
                    {
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY - 1] = LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY];
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY] = "0-0-0-1-0-0-0-0";
                        world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
                        world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY - 1, 0), true);
                        listMonsters[numMob].locY = listMonsters[numMob].locY - 1;
                        listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x, listMonsters[numMob].mob.transform.position.y - 64, listMonsters[numMob].mob.transform.position.z);
                        listMonsters[numMob].mob.name = "mob_" + listMonsters[numMob].locX + "_" + listMonsters[numMob].locY;

                        AudioController.Play("MoveMob");

                        listMonsters[numMob].mobAttack = false;
                        movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else good = true;
                    nbEssai++;
                } while (!good && nbEssai <= 3);
            }
        }

        // Reached when the two are not aligned or the scan found a blocker. ResetPower is skipped
        // here, so the power state stays as it was, and cantRun is left untouched.
        if (!rush)
        {
            AudioController.Play("NotGood");
            return;
        }

        // Success, including the case where the first cell behind the monster was already blocked
        // and no push happened.
        cantRun = false;

        AudioController.Play("PowerSpell");
        ResetPower();

        // In a fight, the active mob gets back its rarity colour and a white tint. numMob's status
        // sprite is shown asleep, its state is set to 1 and its life to GlobalData.MOB_LIFE, which
        // overrides the state 0 set by the pushes. The dice are then removed.
        if (inFight)
        {
            ColorRarity(activeMob, activeMobRarity);

            activeMob.GetComponent<tk2dSprite>().color = Color.white;

            listMonsters[numMob].mobStatus.SetActive(true);
            anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
            listMonsters[numMob].mobState = 1;
            listMonsters[numMob].mobLife = GlobalData.MOB_LIFE;

            RemoveDice();
        }
        
    }

    /// <summary>
    /// For a monster in line with the player behind clear cells, moves the player to the cell
    /// beside the monster on the player's side. It then takes up to three more steps, going away
    /// from the monster while those cells are free. The monster itself is not moved and is put to
    /// sleep. Example: with the player at (2,5) and the monster at (5,5), the player is sent to
    /// (4,5). Each pass then checks and requests the cell at the player's current x minus 1.
    /// </summary>
    void ResolveTumble(int mobAtX, int mobAtY)
    {
        // Uses the same achievement 8 counter as the other power resolvers, and it is also
        // advanced when the tumble fails.
        if (!GlobalData.achievUnlock[8])
        {
            GlobalData.achievNumi[8]++;
            if (GlobalData.achievNumi[8] >= 50)
            {
                unlockAchiev(8);
            }
        }

        moreThanOne = false;

        bool good = false;
        int nbEssai = 1;
        // Last match wins. With no monster on the cell, numMob keeps its earlier value.
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if (listMonsters[i].locX == mobAtX && listMonsters[i].locY == mobAtY)
            {
                numMob = i;
            }
        }

        // The status sprite is shown before the alignment test, so it stays visible even if the
        // tumble fails.
        if (inFight)
        {
            listMonsters[numMob].mobStatus.SetActive(true);
        }

        bool tumble;

        tumble = false;

        if (GlobalData.PlayerPosY == listMonsters[numMob].locY && GlobalData.PlayerPosX < listMonsters[numMob].locX)
        {
            tumble = true;
            // The same between-cells scan as the rush: adjacent positions skip the loop, and an
            // occupied, dark or tiled cell blocks the move.
            for (int x = listMonsters[numMob].locX - 1; x > GlobalData.PlayerPosX; x--)
            {
                if (LevelData.dataObjectsLayer[x, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[x, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[x, GlobalData.PlayerPosY])
                    tumble = false;
            }

            if (tumble) 
            {
                cantRun = true;
                // The first move is not checked again. The scan covered this cell, unless the
                // player is already adjacent, in which case it is the player's own cell.
                movePosition(listMonsters[numMob].locX - 1, listMonsters[numMob].locY);
                do
                {
                    // Each further step goes one cell further toward the player's side (x-1 here).
                    // Steps stop at an occupied or tiled cell, or after three passes. The dark
                    // layer is not checked.
                    if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY])
                    {
                        movePosition(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
                        // Only the monster's flags change on each step: attack is cleared, state
                        // and round go to 0, and it plays Sleeping.
                        listMonsters[numMob].mobAttack = false;
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else good = true;
                    nbEssai++;
                } while (!good && nbEssai <= 3);
            }
        }
        else if (GlobalData.PlayerPosY == listMonsters[numMob].locY && GlobalData.PlayerPosX > listMonsters[numMob].locX)
        {
            // The player is to the right on the same row. The player is sent to the monster's x+1,
            // and later steps check x+1 from the player's position.
            tumble = true;
            for (int x = listMonsters[numMob].locX + 1; x < GlobalData.PlayerPosX; x++)
            {
                if (LevelData.dataObjectsLayer[x, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[x, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[x, GlobalData.PlayerPosY])
                    tumble = false;
            }

            if (tumble)
            {
                cantRun = true;
                movePosition(listMonsters[numMob].locX + 1, listMonsters[numMob].locY);
                do
                {
                    if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY])
                    {
                        listMonsters[numMob].mobAttack = false;
                        movePosition(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else good = true;
                    nbEssai++;
                } while (!good && nbEssai <= 3);
            }
        }
        else if (GlobalData.PlayerPosX == listMonsters[numMob].locX && GlobalData.PlayerPosY < listMonsters[numMob].locY)
        {
            // The player is at the smaller y in the same column. The player is sent to the
            // monster's y-1, and later steps check y-1.
            tumble = true;
            for (int y = listMonsters[numMob].locY - 1; y > GlobalData.PlayerPosY; y--)
            {
                if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, y] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, y] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, y])
                    tumble = false;
            }

            if (tumble) 
            {
                cantRun = true;
                movePosition(listMonsters[numMob].locX, listMonsters[numMob].locY - 1);
                do
                {
                    if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1])
                    {
                        listMonsters[numMob].mobAttack = false;
                        movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else good = true;
                    nbEssai++;
                } while (!good && nbEssai <= 3);
            }
        }
        else if (GlobalData.PlayerPosX == listMonsters[numMob].locX && GlobalData.PlayerPosY > listMonsters[numMob].locY)
        {
            // The player is at the larger y in the same column. The player is sent to the
            // monster's y+1, and later steps check y+1.
            tumble = true;
            for (int y = listMonsters[numMob].locY + 1; y < GlobalData.PlayerPosY; y++)
            {
                if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, y] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, y] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, y])
                    tumble = false;
            }

            if (tumble)
            {
                cantRun = true;
                movePosition(listMonsters[numMob].locX, listMonsters[numMob].locY + 1);
                do
                {
                    if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1])
                    {
                        listMonsters[numMob].mobAttack = false;
                        movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else good = true;
                    nbEssai++;
                } while (!good && nbEssai <= 3);
            }
        }

        // The failure path matches the rush: NotGood is played, with no ResetPower and no change
        // to cantRun.
        if (!tumble)
        {
            AudioController.Play("NotGood");
            return;
        }


        cantRun = false;
        AudioController.Play("PowerSpell");
        ResetPower();

        // The same fight handling as ResolveShieldRush. It sets state 1 and full life on numMob
        // after the steps reset it to 0.
        if (inFight)
        {
            ColorRarity(activeMob, activeMobRarity);
            
            activeMob.GetComponent<tk2dSprite>().color = Color.white;

            listMonsters[numMob].mobStatus.SetActive(true);
            anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
            listMonsters[numMob].mobState = 1;
            listMonsters[numMob].mobLife = GlobalData.MOB_LIFE;

            RemoveDice();
        }
    }


    /// <summary>
    /// Gives the monster at (mobAtX, mobAtY) a different random type, rewrites its object-layer
    /// entry and swaps its body and background sprites to match. There is no alignment check,
    /// achievement count or fight handling here.
    /// </summary>
    void ResolveReincarnate(int mobAtX, int mobAtY)
    {
		AudioController.Play("Benediction2");
		// Last match wins. If nothing matches, numMob keeps its previous value.
		for (int i = 0; i < listMonsters.Count; i++)
		{
		    if (listMonsters[i].locX == mobAtX && listMonsters[i].locY == mobAtY)
		    {
		        numMob = i;
		    }
		}
        int newType;
        // Range(0, 6) on ints excludes 6, so the type is 0 to 5. The loop redraws until the type
        // differs from the current one. A current type outside 0 to 5 is accepted on the first
        // draw.
        do {
            newType = UnityRandom.Range(0, 6);
        } while (listMonsters[numMob].mobType == newType);

        string gr, bo, alt;
        listMonsters[numMob].mobType = newType;
        // gr is the MobType member name for the new value, and both sprite names below are built
        // from it.
        gr = Enum.GetName(typeof(MobType), newType);
        // testValues runs for the monster's cell before values is read. Fields 2 to 7 of values
        // are carried into the new "MOB-" entry after the new type.
        testValues(listMonsters[numMob].locX, listMonsters[numMob].locY);
        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY] = "MOB-" + newType + "-" + values[2] + "-" + values[3] + "-" + values[4] + "-" + values[5] + "-" + values[6] + "-" + values[7];
        
        // The boss prefix depends on the global GlobalData.MOB_isBOSS flag, not on anything stored
        // on this monster.
        if (GlobalData.MOB_isBOSS)
        {
            bo = "boss-";
        }
        else
        {
            bo = "";
        }
        
        // With GlobalData.VOID set, the body sprite name gets the "-alt" suffix.
        if (GlobalData.VOID)
        {
            alt = "-alt";
        }
        else
        {
            alt = "";
        }
        
        // GetComponentsInChildren includes the sprite on the mob object itself. Index 4 below
        // relies on the hierarchy giving at least five sprites, in that order.
        multiScriptLife = listMonsters[numMob].mob.GetComponentsInChildren<tk2dSprite>();
        // The body sprite name is prefix + type name + rank + suffix. For example, with the boss
        // flag set, rank 2 and VOID set, the name is "boss-" + gr + "2" + "-alt".
        int SpriteIndex = listMonsters[numMob].mob.GetComponent<tk2dSprite>().GetSpriteIdByName(bo + gr + listMonsters[numMob].mobRank + alt);
        
        if (GlobalData.MOB_isBOSS)
        {
            bo = "boss-";
        }
        
        // The background sprite name puts "fond3px-" between the prefix and the type name,
        // followed by the rank, with no alt suffix.
        int SpriteIndex2 = multiScriptLife[4].GetSpriteIdByName(bo + "fond3px-" + gr + listMonsters[numMob].mobRank);
       
        multiScriptLife[4].spriteId = SpriteIndex2;
        
        // Both ids are looked up before either sprite is changed, and the body lookup uses the
        // body sprite's own collection.
        listMonsters[numMob].mob.GetComponent<tk2dSprite>().spriteId = SpriteIndex;
        
        ResetPower();
    }


    /// <summary>
    /// Puts every monster on the eight cells around the player to sleep, setting state 0 and round
    /// 0 and playing Sleeping. It checks the offsets (+1,0), (+1,+1), (0,+1), (-1,+1), (-1,0),
    /// (-1,-1), (0,-1) and (+1,-1) in that order. There is no failure path: with no neighbours it
    /// still plays PowerSpell and calls ResetPower.
    /// </summary>
    void ResolvePeace()
    {
        // is_good and number are reset before each neighbour scan, so a hit on one cell does not
        // carry over to the next.
        bool is_good = false; 
        int number = -1; 
        if (!GlobalData.achievUnlock[8])
        {
            GlobalData.achievNumi[8]++;
            if (GlobalData.achievNumi[8] >= 50)
            {
                unlockAchiev(8);
            }
        }
		
        // For each cell only the last matching index is kept. When nothing matches, number stays
        // -1 and is not used.
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if (listMonsters[i].locX == ((GlobalData.PlayerPosX + 1)) && listMonsters[i].locY == ((GlobalData.PlayerPosY)))
            {
                number = i;
                is_good = true;
            }
        }

        if (is_good)
        {
            listMonsters[number].mobState = 0;
            listMonsters[number].mobRound = 0;
            anim = listMonsters[number].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }

        is_good = false;
        number = -1;

        // Diagonal cell at (+1,+1) from the player. The three diagonal scans after it handle the
        // other corners the same way.
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if (listMonsters[i].locX == ((GlobalData.PlayerPosX + 1)) && listMonsters[i].locY == ((GlobalData.PlayerPosY + 1)))
            {
                number = i;
                is_good = true;
            }
        }

        if (is_good)
        {
            listMonsters[number].mobState = 0;
            listMonsters[number].mobRound = 0;
            anim = listMonsters[number].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }

        is_good = false;
        number = -1;

        for (int i = 0; i < listMonsters.Count; i++)
        {
            if (listMonsters[i].locX == ((GlobalData.PlayerPosX)) && listMonsters[i].locY == ((GlobalData.PlayerPosY + 1)))
            {
                number = i;
                is_good = true;
            }
        }

        if (is_good)
        {
            listMonsters[number].mobState = 0;
            listMonsters[number].mobRound = 0;
            anim = listMonsters[number].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }

        is_good = false;
        number = -1;

        for (int i = 0; i < listMonsters.Count; i++)
        {
            if (listMonsters[i].locX == ((GlobalData.PlayerPosX - 1)) && listMonsters[i].locY == ((GlobalData.PlayerPosY + 1)))
            {
                number = i;
                is_good = true;
            }
        }

        if (is_good)
        {
            listMonsters[number].mobState = 0;
            listMonsters[number].mobRound = 0;
            anim = listMonsters[number].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }

        is_good = false;
        number = -1;

        for (int i = 0; i < listMonsters.Count; i++)
        {
            if (listMonsters[i].locX == ((GlobalData.PlayerPosX - 1)) && listMonsters[i].locY == ((GlobalData.PlayerPosY)))
            {
                number = i;
                is_good = true;
            }
        }

        if (is_good)
        {
            listMonsters[number].mobState = 0;
            listMonsters[number].mobRound = 0;
            anim = listMonsters[number].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }

        is_good = false;
        number = -1;

        for (int i = 0; i < listMonsters.Count; i++)
        {
            if (listMonsters[i].locX == ((GlobalData.PlayerPosX - 1)) && listMonsters[i].locY == ((GlobalData.PlayerPosY - 1)))
            {
                number = i;
                is_good = true;
            }
        }

        if (is_good)
        {
            listMonsters[number].mobState = 0;
            listMonsters[number].mobRound = 0;
            anim = listMonsters[number].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }

        is_good = false;
        number = -1;

        for (int i = 0; i < listMonsters.Count; i++)
        {
            if (listMonsters[i].locX == ((GlobalData.PlayerPosX)) && listMonsters[i].locY == ((GlobalData.PlayerPosY - 1)))
            {
                number = i;
                is_good = true;
            }
        }

        if (is_good)
        {
            listMonsters[number].mobState = 0;
            listMonsters[number].mobRound = 0;
            anim = listMonsters[number].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }

        is_good = false;
        number = -1;

        for (int i = 0; i < listMonsters.Count; i++)
        {
            if (listMonsters[i].locX == ((GlobalData.PlayerPosX + 1)) && listMonsters[i].locY == ((GlobalData.PlayerPosY - 1)))
            {
                number = i;
                is_good = true;
            }
        }

        if (is_good)
        {
            listMonsters[number].mobState = 0;
            listMonsters[number].mobRound = 0;
            anim = listMonsters[number].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }

        // Unlike the rush powers, cantRun is cleared here whether or not any neighbour was found.
        is_good = false;
        cantRun = false;
        AudioController.Play("PowerSpell");

        ResetPower();

        // The fight handling uses numMob, which this method never sets, so it acts on whichever
        // monster numMob already names.
        if (inFight)
        {
            ColorRarity(activeMob, activeMobRarity);
            
            activeMob.GetComponent<tk2dSprite>().color = Color.white;

            listMonsters[numMob].mobStatus.SetActive(true);
            anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
            listMonsters[numMob].mobState = 1;
            listMonsters[numMob].mobLife = GlobalData.MOB_LIFE;

            RemoveDice();
        }
    }

    /// <summary>
    /// Sets sprite id 19 on every dark object within Manhattan distance 2 of the clicked cell, 13
    /// cells in all. These are the row from x-2 to x+2, three cells each on rows y+1 and y-1, and
    /// the single cells at y+2 and y-2. Objects are found by their "dark_x_y" names, and cells with
    /// no such object, including those off the map, are skipped. LevelData's dark layer is not
    /// changed here.
    /// </summary>
    void ResolveWizardEye(int ClickAtX, int ClickAtY)
    {
        GameObject obj;
        int x = ClickAtX;
        int y = ClickAtY;
        obj = GameObject.Find("dark_" + x + "_" + y);
        if (obj != null) obj.GetComponent<tk2dSprite>().spriteId = 19;
        // The clicked cell's own row is done first, going out to two cells on each side.
        x = ClickAtX - 1;
        obj = GameObject.Find("dark_" + x + "_" + y);
        if (obj != null) obj.GetComponent<tk2dSprite>().spriteId = 19;
        x = ClickAtX - 2;
        obj = GameObject.Find("dark_" + x + "_" + y);
        if (obj != null) obj.GetComponent<tk2dSprite>().spriteId = 19;
        x = ClickAtX + 1;
        obj = GameObject.Find("dark_" + x + "_" + y);
        if (obj != null) obj.GetComponent<tk2dSprite>().spriteId = 19;
        x = ClickAtX + 2;
        obj = GameObject.Find("dark_" + x + "_" + y);
        if (obj != null) obj.GetComponent<tk2dSprite>().spriteId = 19;
        // The rows above and below take three cells each, and the cells two rows away take only
        // the centre column.
        x = ClickAtX - 1;
        y = ClickAtY + 1;
        obj = GameObject.Find("dark_" + x + "_" + y);
        if (obj != null) obj.GetComponent<tk2dSprite>().spriteId = 19;
        x = ClickAtX;
        y = ClickAtY + 1;
        obj = GameObject.Find("dark_" + x + "_" + y);
        if (obj != null) obj.GetComponent<tk2dSprite>().spriteId = 19;
        x = ClickAtX + 1;
        y = ClickAtY + 1;
        obj = GameObject.Find("dark_" + x + "_" + y);
        if (obj != null) obj.GetComponent<tk2dSprite>().spriteId = 19;
        x = ClickAtX;
        y = ClickAtY + 2;
        obj = GameObject.Find("dark_" + x + "_" + y);
        if (obj != null) obj.GetComponent<tk2dSprite>().spriteId = 19;
        x = ClickAtX - 1;
        y = ClickAtY - 1;
        obj = GameObject.Find("dark_" + x + "_" + y);
        if (obj != null) obj.GetComponent<tk2dSprite>().spriteId = 19;
        x = ClickAtX;
        y = ClickAtY - 1;
        obj = GameObject.Find("dark_" + x + "_" + y);
        if (obj != null) obj.GetComponent<tk2dSprite>().spriteId = 19;
        x = ClickAtX + 1;
        y = ClickAtY - 1;
        obj = GameObject.Find("dark_" + x + "_" + y);
        if (obj != null) obj.GetComponent<tk2dSprite>().spriteId = 19;
        x = ClickAtX;
        y = ClickAtY - 2;
        obj = GameObject.Find("dark_" + x + "_" + y);
        if (obj != null) obj.GetComponent<tk2dSprite>().spriteId = 19;
        AudioController.Play("PowerSpell");
        ResetPower();
        // Records the clicked cell as "X-Y", so a click at (7,3) adds "7-3".
        GlobalData.wizardEyeLocCampaign.Add("" + ClickAtX + "-" + ClickAtY);
    }

    /// <summary>
    /// Moves the player straight to the clicked cell, recentres the camera on it, shows effect 10
    /// and schedules EndTeleport for one second later. Any active fight is finished the same way as
    /// in the other resolvers.
    /// </summary>
    void ResolveTeleport(int clickAtX, int clickAtY)
    {
        if (!GlobalData.achievUnlock[8])
        {
            GlobalData.achievNumi[8]++;
            if (GlobalData.achievNumi[8] >= 50)
            {
                unlockAchiev(8);
            }
        }

        // Plays the clip named teleport on the player's Animation component.
        player.GetComponent<Animation>().Play("teleport");

        // The player is placed with moveDirectPosition rather than movePosition, and the camera
        // and TracePath follow the new position.
        moveDirectPosition(clickAtX, clickAtY);
        CenterCamera(clickAtX,clickAtY);
        // Set true here and not cleared in this method. The call to EndTeleport comes one second
        // later.
        cantRun = true;

        PlaceEffect(10);

        TracePath();

        // Invoke looks the method up by its name string, so renaming EndTeleport stops the call
        // without a compile error.
        Invoke("EndTeleport", 1f);

        // The same fight handling as the push powers: colour restored, numMob asleep with state 1
        // and full life, dice removed.
        if (inFight)
        {
            ColorRarity(activeMob, activeMobRarity);
            
            activeMob.GetComponent<tk2dSprite>().color = Color.white;

            listMonsters[numMob].mobStatus.SetActive(true);
            anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
            listMonsters[numMob].mobState = 1;
            listMonsters[numMob].mobLife = GlobalData.MOB_LIFE;

            RemoveDice();
        }

        AudioController.Play("Teleport");

        // ResetPower comes last, after the fight handling and the sound.
        ResetPower();
    }

    /// <summary>
    /// Makes the player sprite half transparent and hides the shadow sprite, clears cantRun and
    /// finishes any fight in progress. ResetPower is not called here.
    /// </summary>
    void ResolveVanish()
    {
        if (!GlobalData.achievUnlock[8])
        {
            GlobalData.achievNumi[8]++;
            if (GlobalData.achievNumi[8] >= 50)
            {
                unlockAchiev(8);
            }
        }

        cantRun = false;
        AudioController.Play("PowerSpell");
        // initFace runs before the fight handling and the colour changes below.
        initFace();
        if (inFight)
        {
            ColorRarity(activeMob, activeMobRarity);		
			
            activeMob.GetComponent<tk2dSprite>().color = Color.white;			

            listMonsters[numMob].mobStatus.SetActive(true);
            anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
            listMonsters[numMob].mobState = 1;
            listMonsters[numMob].mobLife = GlobalData.MOB_LIFE;

            RemoveDice();
        }

        // The colour channels stay at 1 and only alpha changes: 0.5 on the player sprite and 0 on
        // ombre.
        player.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.5f);

        ombre.color = new Color(1f, 1f, 1f, 0f);
    }

    void ResolveBackstab()
    {
        
    }

    #endregion
}
