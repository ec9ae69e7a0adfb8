/*
 * Builds every runtime object of a dungeon level from its cell grid in one call, InitObjects,
 * which makes three passes over columns 0 to COLUMNS-2 and rows 0 to ROWS-2. The first pass only
 * records the player's start cell in GlobalData. The second pass empties objectsLayer. For each
 * MOB or ITEM cell decoded by testValues into indexValues and values, it spawns a prefab, places
 * it on a 64-unit grid, files it into listMonsters, listItems or listHidden, and marks mob cells
 * on world. The third pass spawns the player under a holder object, clears the darkness on the 3×3
 * block around it and marks the open cells of that block on world with false. The mob pass reads
 * PlayerPosX/PlayerPosY to decide which mobs start awake, so the first pass has to run before it;
 * if no PLAYER cell exists, a fallback spawns the player at the stored position.
 */
using UnityEngine;
using DunGen;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine.SocialPlatforms;

public partial class GameManagerRPG : MonoBehaviour 
{

    #region PRINCIPAL FUNCTIONS


    /// <summary>
    /// Fills state shared with the rest of the partial class: objectsLayer, hiddenObjectsLayer,
    /// listMonsters, listItems, listHidden, teleportCoord and its flags, player, playerHolder and
    /// darkToClear. Only listMonsters is cleared here; listItems and listHidden are only appended
    /// to.
    /// </summary>
    public void InitObjects() // initialize all object in level
    {
        // initialize player start coordinates
        for (int col = 0; col < GlobalData.COLUMNS - 1; col++)
        {
            // Both loops stop one short of the grid size, so the last column and the last row are
            // never scanned, in this pass or in the two below.
            for (int row = 0; row < GlobalData.ROWS - 1; row++)
            {
                // testValues decodes cell (col,row). The code then reads indexValues[0] as the
                // cell kind and values[] as the cell's numeric fields.
                testValues(col, row);
                if (indexValues[0] == "PLAYER")
                {
                    // If several cells say PLAYER, the last one scanned wins, which means the
                    // highest column and within it the highest row. If none does, PlayerPosX/Y
                    // keep whatever they held before this call, and the fallback at the end of the
                    // method uses those values.
                    GlobalData.PlayerPosX = col;
                    GlobalData.PlayerPosY = row;
                }

            }
        }
        // The monster list is rebuilt in scan order, so the entry at Count-1 is always the mob
        // that was just added. The DRAGON check below relies on this.
        listMonsters.Clear();

        // init monster pools for all levels
        poolmax = GlobalData.BOSSLEVEL - 1;
        // quart is a quarter of the levels before the boss level, rounded, with a floor of 1. With
        // BOSSLEVEL 10, poolmax is 9 and 9/4 = 2.25 gives 2. With BOSSLEVEL 4, poolmax is 3, the
        // branch is skipped and quart stays 1.
        quart = 1;
        if (poolmax >= 4)
        {
            quart = Mathf.RoundToInt(poolmax/4f);
        }
        for (int col = 0; col < GlobalData.COLUMNS - 1; col++)
        {
            for (int row = 0; row < GlobalData.ROWS - 1; row++)
            {


                // Every scanned cell is emptied first. Cells that are neither MOB nor ITEM, the
                // PLAYER cell included, leave this pass holding null; the player object is placed
                // only in the third pass.
                objectsLayer[col, row] = null;

                // This re-decodes the cell, because indexValues and values are shared buffers that
                // the previous cell overwrote.
                testValues(col, row);
                if (indexValues[0] == "MOB")
                {

                    // isBoss is a field and is reset for each mob, so a boss flag cannot carry
                    // over into the next Monster.
                    isBoss = false;
                    int mobidx = 0;

                    // values[1] is the mob type and values[2] its level, which also indexes
                    // rapportLevel. Types 0 to 5 are spaced three prefab indexes apart and shifted
                    // by rapportLevel-1. Type 2 with rapportLevel 3 gives 2*3+1+2 = 9, and type 0
                    // with rapportLevel 1 gives 1, so this formula never yields index 0.
                    if (values[1] <= 5)
                    {
                        mobidx = values[1] * 3 +1 + (LevelData.rapportLevel[values[2]] - 1);
                    }
                    else
                    {
                        // Types above 5 map one-to-one from 19 upward: type 6 gives 19 and type 7
                        // gives 20.
                        mobidx = values[1] + 13;
                    }
                    // A mob whose level is at least BOSSLEVEL is a boss. It comes from
                    // mobsBossPrefabs instead of mobsPrefabs, its type is stored as the dungeon's
                    // boss type, and it is drawn 6 units higher than ordinary mobs.
                    if (values[2] >= GlobalData.BOSSLEVEL)
                    {
                        isBoss = true;
                        GlobalData.DUNGEON_BOSSTYPE = values[1];
                        // Type 10 ignores mobidx and picks its prefab from index 22 upward by
                        // values[3]; for example, values[3] = 2 gives prefab 24.
                        if (values[1] != 10)
                        {
                            objectsLayer[col, row] = Instantiate(LevelData.mobsBossPrefabs[mobidx], transform.position, transform.rotation) as GameObject;
                        }
                        else
                        {
                            objectsLayer[col, row] = Instantiate(LevelData.mobsBossPrefabs[22 + values[3]], transform.position, transform.rotation) as GameObject;
                        }
                        // The position given to Instantiate is only temporary. The mob is then
                        // moved to its grid cell at 64 units per cell, with depth from calcZ, so
                        // cell (3,2) lands at x 192 and y 134 for a boss.
                        objectsLayer[col, row].transform.position = new Vector3(col * 64, row * 64 + 6, GlobalData.calcZ(col,row));
                    }
                    else
                    {
                        // Ordinary mobs use the same type-10 rule, but index into mobsPrefabs.
                        if (values[1] != 10)
                        {
                            objectsLayer[col, row] = Instantiate(LevelData.mobsPrefabs[mobidx], transform.position, transform.rotation) as GameObject;
                        }
                        else
                        {
                            objectsLayer[col, row] = Instantiate(LevelData.mobsPrefabs[22 + values[3]], transform.position, transform.rotation) as GameObject;
                        }
                        
                        // Ordinary mobs sit exactly on the cell, without the boss's 6-unit lift.
                        objectsLayer[col, row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col,row));
                    }
                    // The name encodes the spawn cell, for example mob_3_2.
                    objectsLayer[col, row].name = "mob_" + col + "_" + row;
                    // The mob's cell is marked on world with true. The player pass below writes
                    // false only for cells that are not MOB, so a mob's mark survives even when
                    // the mob is next to the player.
                    world.MarkPosition(new GameManagerRPG.Point3D(col, row, 0), true);
                    // UpdateRedNumbers receives the new mob object, its level and its type, in
                    // that order.
                    UpdateRedNumbers(objectsLayer[col, row], values[2], values[1]);
                    // For every class except class 4, type-6 mobs are disguised. An
                    // itemsPrefabs[5] object, the same prefab the item pass uses for kind 5, is
                    // spawned into hiddenObjectsLayer at the mob's position.
                    if (GlobalData.PLAYER_CLASSNUM != 4)
                    {
                        if (values[1] == 6)
                        {
                            hiddenObjectsLayer[col, row] = Instantiate(LevelData.itemsPrefabs[5],
                                objectsLayer[col, row].transform.position,
                                objectsLayer[col, row].transform.rotation) as GameObject;
                            // The real mob stays in objectsLayer but is deactivated, and it is
                            // also recorded in listHidden with its cell.
                            objectsLayer[col, row].SetActive(false);
                            listHidden.Add(new Hidden(objectsLayer[col, row], col, row));
                           
                        }
                    }

                    if (GlobalData.PLAYER_CLASSNUM != 0)
                    {
                        if (values[1] == 7)
                        {
                            objectsLayer[col, row].SetActive(false);
                            listHidden.Add(new Hidden(objectsLayer[col, row], col, row));
                        }
                    }
                    // Rarity is tested only for visible mob types, so types 6 and 7 never pass
                    // through TestRarity.
                    if (values[1] != 7 && values[1] != 6)
                    {
                        TestRarity(objectsLayer[col, row], values[2]);
                    }

                    // A mob starts awake when it sits on one of the four orthogonal neighbours of
                    // the player's start cell and is not type 6 or 7. With the player at (5,5),
                    // mobs at (4,5), (6,5), (5,4) and (5,6) wake, while one at (6,6) sleeps
                    // because diagonals don't count.
                    if ((col - 1 == GlobalData.PlayerPosX && row == GlobalData.PlayerPosY ||
                        col + 1 == GlobalData.PlayerPosX && row == GlobalData.PlayerPosY ||
                        row - 1 == GlobalData.PlayerPosY && col == GlobalData.PlayerPosX ||
                        row + 1 == GlobalData.PlayerPosY && col == GlobalData.PlayerPosX) && values[1] != 7 && values[1] != 6)
                    {
                        // The state sprite is a playerPrefabs[14] animation. It is parented to the
                        // mob at local offset (12,21,-2), so it follows the mob.
                        GameObject tempSleepSprite = Instantiate(LevelData.playerPrefabs[14],
                            objectsLayer[col, row].transform.position,
                            transform.rotation) as GameObject;
                        // anim is a field. It keeps this animator so that the DRAGON check after
                        // the branch can replay it as Alert.
                        anim = tempSleepSprite.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Awake");
                        tempSleepSprite.transform.parent = objectsLayer[col, row].transform;
                        tempSleepSprite.transform.localPosition = new Vector3(12, 21f, -2f);

                        // The life bar is mobsPrefabs[0], placed 31 units left of the mob, 29
                        // below it and at z -4.
                        mobLifeBar = Instantiate(LevelData.mobsPrefabs[0],
                        objectsLayer[col, row].transform.position,
                        transform.rotation) as GameObject;
                        mobLifeBar.transform.position = new Vector3(objectsLayer[col, row].transform.position.x - 31, objectsLayer[col, row].transform.position.y - 29, -4f);
                        mobLifeBar.name = "mobLifeBar";
                        // The bar is parented after it is positioned. Assigning transform.parent
                        // keeps the world position, so the offset survives and the bar then moves
                        // with the mob.
                        mobLifeBar.transform.parent = objectsLayer[col, row].transform;
                        // The bar starts hidden.
                        mobLifeBar.SetActive(false);

                        // The two branches build the same Monster except for the value after
                        // DUNGEON_ZONE: 1 here for an awake mob and 0 in the sleeping branch. Both
                        // pass isBoss, -1 and the life bar.
                        listMonsters.Add(new Monster(objectsLayer[col, row], col, row, values[1], LevelData.rapportLevel[values[2]], values[2], GlobalData.DUNGEON_ZONE, 1
                            , tempSleepSprite, 0, false, mobRarity,isBoss, -1, mobLifeBar));
                    }
                    else
                    {
                        // This is the same setup as the awake branch, except that the state sprite
                        // plays Sleeping.
                        GameObject tempSleepSprite = Instantiate(LevelData.playerPrefabs[14],
                            objectsLayer[col, row].transform.position,
                            transform.rotation) as GameObject;
                        anim = tempSleepSprite.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                        tempSleepSprite.transform.parent = objectsLayer[col, row].transform;
                        tempSleepSprite.transform.localPosition = new Vector3(12, 21f, -2f);

                        mobLifeBar = Instantiate(LevelData.mobsPrefabs[0],
                        objectsLayer[col, row].transform.position,
                        transform.rotation) as GameObject;
                        mobLifeBar.transform.position = new Vector3(objectsLayer[col, row].transform.position.x-31, objectsLayer[col, row].transform.position.y-29, -4f);
                        mobLifeBar.name = "mobLifeBar";
                        mobLifeBar.transform.parent = objectsLayer[col, row].transform;
                        mobLifeBar.SetActive(false);

                        listMonsters.Add(new Monster(objectsLayer[col, row], col, row, values[1], LevelData.rapportLevel[values[2]], values[2], GlobalData.DUNGEON_ZONE, 0
                            , tempSleepSprite, 0, false, mobRarity, isBoss, -1, mobLifeBar));
                    }

                    // When DRAGON is nonzero, every mob except types 8 and 9 overrides the awake
                    // or sleep choice. Its state sprite switches to Alert, and the Monster just
                    // added gets mobState 2.
                    if (GlobalData.DRAGON != 0 && values[1] !=8 && values[1] != 9)
                        {
                            anim.Play("Alert");
                            listMonsters[listMonsters.Count - 1].mobState = 2;
                        }

                }
                else if (indexValues[0] == "ITEM" && indexValues[1] != "99")
                {
                    // ITEM cells whose indexValues[1] is the text "99" are skipped and stay null.
                    // values[1] is the item kind. Kinds 24, 25 and 26 are loaded by path from
                    // Resources and placed at calcZ. All other kinds come from itemsPrefabs and
                    // are placed at calcZ + 1.
                    if (values[1] == 24)
                    {
                        // Kind 24 is an equipment drop. values[2] indexes Inventory.equip, and the
                        // path is Prefabs/Drop/Tier<zone>/Drop followed by that entry's type,
                        // rarity and id, joined with no separators.
                        objectsLayer[col, row] = Instantiate(Resources.Load("Prefabs/Drop/Tier" + GlobalData.DUNGEON_ZONE + "/Drop" + Inventory.equip[values[2]].type + Inventory.equip[values[2]].rarity + Inventory.equip[values[2]].id) as GameObject, transform.position, transform.rotation) as GameObject;
                        objectsLayer[col, row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row));
                    }
                    else if (values[1] == 25)
                    {
                        // Kind 25 is a potion, and values[2] counts from 1, so potion 3 checks
                        // KnownPotions[2].
                        if (GlobalData.KnownPotions[values[2] - 1] == false)
                        {
                            // An unidentified potion shows the generic DropPotion0, which hides
                            // which potion it is.
                            objectsLayer[col, row] = Instantiate(Resources.Load("Prefabs/Drop/DropPotion0") as GameObject, transform.position, transform.rotation) as GameObject;
                        }
                        else
                        {
                            // An identified potion loads its own prefab, so potion 3 loads
                            // DropPotion3.
                            objectsLayer[col, row] = Instantiate(Resources.Load("Prefabs/Drop/DropPotion" + values[2]) as GameObject, transform.position, transform.rotation) as GameObject;
                        }
                        objectsLayer[col, row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row));
                    }
                    else if (values[1] == 26)
                    {
                        // Scrolls follow the same rule as potions, using KnownScrolls, DropScroll0
                        // and DropScroll<n>.
                        if (GlobalData.KnownScrolls[values[2] - 1] == false)
                        {
                            objectsLayer[col, row] = Instantiate(Resources.Load("Prefabs/Drop/DropScroll0") as GameObject, transform.position, transform.rotation) as GameObject;
                        }
                        else
                        {
                            objectsLayer[col, row] = Instantiate(Resources.Load("Prefabs/Drop/DropScroll" + values[2]) as GameObject, transform.position, transform.rotation) as GameObject;
                        }
                        objectsLayer[col, row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row));
                    }
                    else if (values[1] == 28)
                    {
                        

                        // Kinds 28 to 33 sit four places lower in itemsPrefabs, so 28 uses index
                        // 24 and 33 uses index 29. Kind 28 is added to listItems here, and its
                        // switch case below only sets its sprite.
                        objectsLayer[col, row] = Instantiate(LevelData.itemsPrefabs[values[1] - 4], transform.position, transform.rotation) as GameObject;
                        objectsLayer[col, row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row) + 1);
                        listItems.Add(new Item(objectsLayer[col, row], col, row));
                    }
                    else if (values[1] == 29)
                    {

                        // Kind 29 is not listed here; its switch case adds it to listItems.
                        objectsLayer[col, row] = Instantiate(LevelData.itemsPrefabs[values[1] - 4], transform.position, transform.rotation) as GameObject;
                        objectsLayer[col, row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row) + 1);
                        
                    }
                    else if (values[1] == 30)
                    {
                        

                        objectsLayer[col, row] = Instantiate(LevelData.itemsPrefabs[values[1] - 4], transform.position, transform.rotation) as GameObject;
                        objectsLayer[col, row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row) + 1);
                    }
                    else if (values[1] == 31)
                    {
                       

                        objectsLayer[col, row] = Instantiate(LevelData.itemsPrefabs[values[1] - 4], transform.position, transform.rotation) as GameObject;
                        objectsLayer[col, row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row) + 1);
                    }
                    else if (values[1] == 32)
                    {
                        

                        objectsLayer[col, row] = Instantiate(LevelData.itemsPrefabs[values[1] - 4], transform.position, transform.rotation) as GameObject;
                        objectsLayer[col, row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row) + 1);
                    }
                    else if (values[1] == 33)
                    { 
                        objectsLayer[col, row] = Instantiate(LevelData.itemsPrefabs[values[1] - 4], transform.position, transform.rotation) as GameObject;
                        objectsLayer[col, row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row) + 1);
                    }
                    else
                    {
                        // All other kinds use itemsPrefabs at their own number. Kinds 23 to 27 and
                        // any kind above 33 have no case in the switch below, so they get no
                        // listItems entry.
                        objectsLayer[col, row] = Instantiate(LevelData.itemsPrefabs[values[1]], transform.position, transform.rotation) as GameObject;
                        objectsLayer[col, row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row) + 1);
                    }
                    // The name encodes the cell, for example item_3_2.
                    objectsLayer[col, row].name = "item_" + col + "_" + row;
                    // The switch decides visibility and bookkeeping. Most kinds go straight to
                    // listItems, several traps may be hidden, teleports record their cell and NPC
                    // kinds pick a sprite.
                    switch (values[1])
                    {
                        case 0: // le livre magique
                            // The book is the only kind that gets a tag.
                            objectsLayer[col, row].tag = "book";
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 1: // l'escalier pour retourner au level precedent
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 2: // l'escalier pour descendre au niveau suivant.
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                    	    break;
                        case 3: // la porte du boss level
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 4: // la porte du boss level ouverte
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 5: // le coffre
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 6: // le piege trap pour les fighters classe
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 7:
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break; // le piege trap pour les rogues classe
                        case 8: // le piege trap pour les priests classe
                            // A class trap is visible when seeTRAPS is set or the player has the
                            // matching class number: 2 here, 3 for case 9 and 1 for case 10.
                            // Otherwise it is deactivated and goes into listHidden instead of
                            // listItems, so it never lands in both lists.
                            if (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 2)
                            {
                                listItems.Add(new Item(objectsLayer[col, row], col, row));
                            }
                            else
                            {
                                objectsLayer[col, row].SetActive(false);
                                listHidden.Add(new Hidden(objectsLayer[col, row], col, row));
                            }
                            break;
                        case 9: // le piege trap pour les magiciens classe
                            if (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 3)
                            {
                                listItems.Add(new Item(objectsLayer[col, row], col, row));
                            }
                            else
                            {
                                objectsLayer[col, row].SetActive(false);
                                listHidden.Add(new Hidden(objectsLayer[col, row], col, row));
                            }
                            break;
                        case 10: // le piege trap pour les guerrier classe
                            if (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 1)
                            {
                                listItems.Add(new Item(objectsLayer[col, row], col, row));
                            }
                            else
                            {
                                objectsLayer[col, row].SetActive(false);
                                listHidden.Add(new Hidden(objectsLayer[col, row], col, row));
                            }
                            break;
                        case 11: // le Valve
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 12: // le switch
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 13: // les pique
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 14: // le piege à poux
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 15: // Le parchemin en fin de donjon
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 16: // Le parchemin en fin de donjon
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 17: // teleport 
                            // Teleport kinds 17 to 22 form three A/B pairs. Each kind owns one row
                            // of teleportCoord (17 owns row 0 and 22 owns row 5), storing the
                            // column at [n,0] and the row at [n,1], and sets its presence flag. A
                            // second teleport of the same kind overwrites the first one's
                            // coordinates.
                            teleportCoord[0, 0] = col;
                            teleportCoord[0, 1] = row;
                            teleport1A = true;
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 18: // teleport 
                            teleportCoord[1, 0] = col;
                            teleportCoord[1, 1] = row;
                            teleport1B = true;
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 19: // teleport 
                            teleportCoord[2, 0] = col;
                            teleportCoord[2, 1] = row;
                            teleport2A = true;
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 20: // teleport 
                            teleportCoord[3, 0] = col;
                            teleportCoord[3, 1] = row;
                            teleport2B = true;
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 21: // teleport 
                            teleportCoord[4, 0] = col;
                            teleportCoord[4, 1] = row;
                            teleport3A = true;
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 22: // teleport 
                            teleportCoord[5, 0] = col;
                            teleportCoord[5, 1] = row;
                            teleport3B = true;
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 28:
                            // NPC kinds look up their entry in their own content table, where
                            // values[2] counts from 1. The entry is split on '#', and field 5
                            // names the sprite once TrimEnd has removed every trailing 'b', so
                            // "guardb" or "guardbb" both become "guard".
                            string[] n = GlobalData.npc1Content[values[2] - 1].Split('#');
                            string nm = n[5].TrimEnd('b');
                            var sprite = objectsLayer[col, row].GetComponent<tk2dSprite>();
                            // GetSpriteIdByName looks the name up in the object's tk2d sprite
                            // collection. The returned id replaces the prefab's default sprite.
                            sprite.spriteId = sprite.GetSpriteIdByName(nm);
                            break;
                        case 29:
                            // Kind 29 reads field 5 just like kind 28, but unlike 28 it is added
                            // to listItems here.
                            n = GlobalData.npc2Content[values[2] - 1].Split('#');
                            nm = n[5].TrimEnd('b');
                            sprite = objectsLayer[col, row].GetComponent<tk2dSprite>();
                            sprite.spriteId = sprite.GetSpriteIdByName(nm);
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 30:
                            n = GlobalData.npc3Content[values[2] - 1].Split('#');
                            // Kinds 30 to 32 read their sprite name from field 7 of the split
                            // entry instead of field 5.
                            nm = n[7].TrimEnd('b');
                            sprite = objectsLayer[col, row].GetComponent<tk2dSprite>();
                            sprite.spriteId = sprite.GetSpriteIdByName(nm);
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 31:
                            n = GlobalData.npc4Content[values[2] - 1].Split('#');
                            nm = n[7].TrimEnd('b');
                            sprite = objectsLayer[col, row].GetComponent<tk2dSprite>();
                            sprite.spriteId = sprite.GetSpriteIdByName(nm);
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 32:
                            n = GlobalData.npc5Content[values[2] - 1].Split('#');
                            nm = n[7].TrimEnd('b');
                            sprite = objectsLayer[col, row].GetComponent<tk2dSprite>();
                            sprite.spriteId = sprite.GetSpriteIdByName(nm);
                            listItems.Add(new Item(objectsLayer[col, row], col, row));
                            break;
                        case 33:
                            // Kind 33 has no class exception. It is visible only when seeTRAPS is
                            // set, and otherwise it is hidden and listed in listHidden.
                            if (GlobalData.seeTRAPS)
                            {
                                listItems.Add(new Item(objectsLayer[col, row], col, row));
                            }
                            else
                            {
                                objectsLayer[col, row].SetActive(false);
                                listHidden.Add(new Hidden(objectsLayer[col, row], col, row));
                            }
                            break;
                    }

                }
            }
        }


        // This runs after every mob exists and before the player is placed.
        InitDamagedMobBar();

        // findit records whether this pass found a PLAYER cell. If it did not, the block after the
        // loop places the player.
        bool findit = false;
        // init player position !!
        for (int col = 0; col < GlobalData.COLUMNS - 1; col++)
        {
            for (int row = 0; row < GlobalData.ROWS - 1; row++)
            {
                testValues(col, row);
                // testValues2 fills a second buffer pair, indexValues2 and values2. Here both
                // buffers describe the same cell: indexValues for the PLAYER test and values2 for
                // the open-cell test of the centre cell.
                testValues2(col, row);
                if (indexValues[0] == "PLAYER")
                {
                    findit = true;
                    // A player is spawned for each PLAYER cell. If the grid held several, each
                    // gets a player object, and the player field ends on the last one.
                    objectsLayer[col, row] = Instantiate(LevelData.playerPrefabs[0], transform.position, transform.rotation) as GameObject;
                    objectsLayer[col, row].name = "player";
                    objectsLayer[col, row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row));
                    // PlayerHolder, from playerPrefabs[16], is created at the same spot, and the
                    // player object becomes its child.
                    playerHolder = Instantiate(LevelData.playerPrefabs[16],
                    objectsLayer[col, row].transform.position, transform.rotation) as GameObject;
                    playerHolder.name = "PlayerHolder";
                    objectsLayer[col, row].transform.parent = playerHolder.transform;
                    // The player cell must not lie on the grid's outer edge, because col-1 to
                    // col+1 and row-1 to row+1 index darksLayer and the data layers directly.
                    int col1 = col - 1;
                    int col2 = col + 1;
                    int row1 = row - 1;
                    int row2 = row + 1;
                    // player is assigned before InitLevelPlayer runs.
                    player = objectsLayer[col, row];
                    InitLevelPlayer();

                    // The player's rarity is read from the dice that the chosen dice set assigns
                    // to the current class. That rarity picks the activeMobColor entry used to
                    // tint the OmbrePlayer shadow.
                    rariplayer = GameRPGData.playerDice[GlobalData.playerDiceSet[GlobalData.setDiceChosen, GlobalData.PLAYER_CLASSNUM]].rarity;
                    ombre = GameObject.Find("OmbrePlayer").GetComponent<tk2dSprite>();
                    ombre.color = activeMobColor[rariplayer];

                    // PlayerPosX/Y are written again so they match the spawned cell.
                    GlobalData.PlayerPosX = col;
                    GlobalData.PlayerPosY = row;


                    // Each of the nine cells in the 3×3 block gets the same steps: its dark
                    // overlay is destroyed, darkToClear drops by one and dataDarksLayer is set to
                    // false. darkToClear therefore falls by nine per player.
                    DestroyImmediate(darksLayer[col, row]);
                    darkToClear--;
                    LevelData.dataDarksLayer[col, row] = false;

                    // A cell is marked false on world only if dataTilesLayer is false there and it
                    // holds no MOB, no WALL and no blocking item. Item kinds 0 to 5, 8 to 15 and
                    // 28 to 33 block, whether or not they are hidden, while 6, 7, 16 to 27 and
                    // anything above 33 do not. A teleport (17) next to the player is therefore
                    // marked false, while a chest (5) keeps its existing mark.
                    if (LevelData.dataTilesLayer[col, row] == false &&
                        indexValues2[0] != "MOB" &&
                        indexValues2[0] != "WALL" &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 28 && values2[1] <= 33))
                    {
                        world.MarkPosition(new GameManagerRPG.Point3D(col, row, 0), false);
                    }

                    // This handles the left neighbour. The seven blocks from here on repeat the
                    // centre's steps for each remaining cell, calling testValues2 first so values2
                    // describes that cell.
                    DestroyImmediate(darksLayer[col1, row]);
                    darkToClear--;
                    LevelData.dataDarksLayer[col1, row] = false;
                    testValues2(col1, row);
                    if (LevelData.dataTilesLayer[col1, row] == false && 
                        indexValues2[0] != "MOB" && 
                        indexValues2[0] != "WALL" &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 28 && values2[1] <= 33))
                    {
                        world.MarkPosition(new GameManagerRPG.Point3D(col1, row, 0), false);
                    }

                    DestroyImmediate(darksLayer[col2, row]);
                    darkToClear--;
                    LevelData.dataDarksLayer[col2, row] = false;
                    testValues2(col2, row);
                    if (LevelData.dataTilesLayer[col2, row] == false &&
                        indexValues2[0] != "MOB" && 
                        indexValues2[0] != "WALL" &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 28 && values2[1] <= 33))
                    {
                        world.MarkPosition(new GameManagerRPG.Point3D(col2, row, 0), false);
                    }

                    // This starts the row-1 line of the block.
                    DestroyImmediate(darksLayer[col1, row1]);
                    darkToClear--;
                    LevelData.dataDarksLayer[col1, row1] = false;
                    testValues2(col1, row1);
                    if (LevelData.dataTilesLayer[col1, row1] == false &&
                        indexValues2[0] != "MOB" && 
                        indexValues2[0] != "WALL" &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 28 && values2[1] <= 33))
                    {
                        world.MarkPosition(new GameManagerRPG.Point3D(col1, row1, 0), false);
                    }

                    DestroyImmediate(darksLayer[col, row1]);
                    darkToClear--;
                    LevelData.dataDarksLayer[col, row1] = false;
                    testValues2(col, row1);
                    if (LevelData.dataTilesLayer[col, row1] == false &&
                        indexValues2[0] != "MOB" && 
                        indexValues2[0] != "WALL" &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 28 && values2[1] <= 33))
                    {
                        world.MarkPosition(new GameManagerRPG.Point3D(col, row1, 0), false);
                    }

                    DestroyImmediate(darksLayer[col2, row1]);
                    darkToClear--;
                    LevelData.dataDarksLayer[col2, row1] = false;
                    testValues2(col2, row1);
                    if (LevelData.dataTilesLayer[col2, row1] == false && 
                        indexValues2[0] != "MOB" && 
                        indexValues2[0] != "WALL" &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 28 && values2[1] <= 33))
                    {
                        world.MarkPosition(new GameManagerRPG.Point3D(col2, row1, 0), false);
                    }

                    // This starts the row+1 line of the block.
                    DestroyImmediate(darksLayer[col1, row2]);
                    darkToClear--;
                    LevelData.dataDarksLayer[col1, row2] = false;
                    testValues2(col1, row2);
                    if (LevelData.dataTilesLayer[col1, row2] == false &&
                        indexValues2[0] != "MOB" &&
                        indexValues2[0] != "WALL" &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 28 && values2[1] <= 33))
                    {
                        world.MarkPosition(new GameManagerRPG.Point3D(col1, row2, 0), false);
                    }

                    DestroyImmediate(darksLayer[col, row2]);
                    darkToClear--;
                    LevelData.dataDarksLayer[col, row2] = false;
                    testValues2(col, row2);
                    if (LevelData.dataTilesLayer[col, row2] == false &&
                        indexValues2[0] != "MOB" &&
                        indexValues2[0] != "WALL" &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 28 && values2[1] <= 33))
                    {
                        world.MarkPosition(new GameManagerRPG.Point3D(col, row2, 0), false);
                    }

                    DestroyImmediate(darksLayer[col2, row2]);
                    darkToClear--;
                    LevelData.dataDarksLayer[col2, row2] = false;
                    testValues2(col2, row2);
                    if (LevelData.dataTilesLayer[col2, row2] == false &&
                        indexValues2[0] != "MOB" &&
                        indexValues2[0] != "WALL" &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) &&
                        !(indexValues2[0] == "ITEM" && values2[1] >= 28 && values2[1] <= 33))
                    {
                        world.MarkPosition(new GameManagerRPG.Point3D(col2, row2, 0), false);
                    }

                }
            }
        }

        // If no PLAYER cell was found, the player spawns at the stored PlayerPosX/Y. The first
        // pass did not change those either, so they come from before this call. This block repeats
        // the third pass but does not set rariplayer or tint the shadow.
        if (!findit)
        {
            int col = GlobalData.PlayerPosX;
            int row = GlobalData.PlayerPosY;
            findit = true;
            objectsLayer[col, row] = Instantiate(LevelData.playerPrefabs[0], transform.position, transform.rotation) as GameObject;
            objectsLayer[col, row].name = "player";
            objectsLayer[col, row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row));
            playerHolder = Instantiate(LevelData.playerPrefabs[16],
            objectsLayer[col, row].transform.position, transform.rotation) as GameObject;
            playerHolder.name = "PlayerHolder";
            objectsLayer[col, row].transform.parent = playerHolder.transform;
            int col1 = col - 1;
            int col2 = col + 1;
            int row1 = row - 1;
            int row2 = row + 1;
            player = objectsLayer[col, row];
            InitLevelPlayer();
            // ombre is looked up but keeps its current color.
            ombre = GameObject.Find("OmbrePlayer").GetComponent<tk2dSprite>();

            GlobalData.PlayerPosX = col;
            GlobalData.PlayerPosY = row;

            DestroyImmediate(darksLayer[col, row]);
            darkToClear--;
            LevelData.dataDarksLayer[col, row] = false;
            // Unlike the main pass, the centre cell needs its own testValues2 call here, since no
            // scan has decoded it.
            testValues2(col, row);
            if (LevelData.dataTilesLayer[col, row] == false && 
                indexValues2[0] != "MOB" && 
                indexValues2[0] != "WALL" &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 28 && values2[1] <= 33))
            {
                world.MarkPosition(new GameManagerRPG.Point3D(col, row, 0), false);
            }

            // The remaining eight cells follow in the same order as the main pass: left, right,
            // then the row-1 line and the row+1 line.
            DestroyImmediate(darksLayer[col1, row]);
            darkToClear--;
            LevelData.dataDarksLayer[col1, row] = false;
            testValues2(col1, row);
            if (LevelData.dataTilesLayer[col1, row] == false &&
                indexValues2[0] != "MOB" && 
                indexValues2[0] != "WALL" &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 28 && values2[1] <= 33))
            {
                world.MarkPosition(new GameManagerRPG.Point3D(col1, row, 0), false);
            }

            DestroyImmediate(darksLayer[col2, row]);
            darkToClear--;
            LevelData.dataDarksLayer[col2, row] = false;
            testValues2(col2, row);
            if (LevelData.dataTilesLayer[col2, row] == false && 
                indexValues2[0] != "MOB" &&
                indexValues2[0] != "WALL" &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 28 && values2[1] <= 33))
            {
                world.MarkPosition(new GameManagerRPG.Point3D(col2, row, 0), false);
            }

            DestroyImmediate(darksLayer[col1, row1]);
            darkToClear--;
            LevelData.dataDarksLayer[col1, row1] = false;
            testValues2(col1, row1);
            if (LevelData.dataTilesLayer[col1, row1] == false && 
                indexValues2[0] != "MOB" && 
                indexValues2[0] != "WALL" &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 28 && values2[1] <= 33))
            {
                world.MarkPosition(new GameManagerRPG.Point3D(col1, row1, 0), false);
            }

            DestroyImmediate(darksLayer[col, row1]);
            darkToClear--;
            LevelData.dataDarksLayer[col, row1] = false;
            testValues2(col, row1);
            if (LevelData.dataTilesLayer[col, row1] == false &&
                indexValues2[0] != "MOB" &&
                indexValues2[0] != "WALL" &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 28 && values2[1] <= 33))
            {
                world.MarkPosition(new GameManagerRPG.Point3D(col, row1, 0), false);
            }

            DestroyImmediate(darksLayer[col2, row1]);
            darkToClear--;
            LevelData.dataDarksLayer[col2, row1] = false;
            testValues2(col2, row1);
            if (LevelData.dataTilesLayer[col2, row1] == false && 
                indexValues2[0] != "MOB" &&
                indexValues2[0] != "WALL" && 
                !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 28 && values2[1] <= 33))
            {
                world.MarkPosition(new GameManagerRPG.Point3D(col2, row1, 0), false);
            }

            DestroyImmediate(darksLayer[col1, row2]);
            darkToClear--;
            LevelData.dataDarksLayer[col1, row2] = false;
            testValues2(col1, row2);
            if (LevelData.dataTilesLayer[col1, row2] == false &&
                indexValues2[0] != "MOB" &&
                indexValues2[0] != "WALL" &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 28 && values2[1] <= 33))
            {
                world.MarkPosition(new GameManagerRPG.Point3D(col1, row2, 0), false);
            }

            DestroyImmediate(darksLayer[col, row2]);
            darkToClear--;
            LevelData.dataDarksLayer[col, row2] = false;
            testValues2(col, row2);
            if (LevelData.dataTilesLayer[col, row2] == false &&
                indexValues2[0] != "MOB" &&
                indexValues2[0] != "WALL" &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 28 && values2[1] <= 33))
            {
                world.MarkPosition(new GameManagerRPG.Point3D(col, row2, 0), false);
            }

            DestroyImmediate(darksLayer[col2, row2]);
            darkToClear--;
            LevelData.dataDarksLayer[col2, row2] = false;
            testValues2(col2, row2);
            if (LevelData.dataTilesLayer[col2, row2] == false && 
                indexValues2[0] != "MOB" && 
                indexValues2[0] != "WALL" &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) &&
                !(indexValues2[0] == "ITEM" && values2[1] >= 28 && values2[1] <= 33))
            {
                world.MarkPosition(new GameManagerRPG.Point3D(col2, row2, 0), false);
            }
        }
    }



    #endregion
}
