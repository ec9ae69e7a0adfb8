/*
 * Builds the live objects on the level grid from the per-cell strings in
 * LevelData.dataObjectsLayer, which testValues and testValues2 split into indexValues/values and
 * indexValues2/values2. A first pass records any PLAYER cell in GlobalData. A second pass does the
 * mobs and items. For a fresh level it randomizes each mob and writes the results back into the
 * cell string; when loading it reads them back, then instantiates prefabs into objectsLayer and
 * fills listMonsters, listItems and listHidden. A last pass spawns the player, clears darkness in
 * the 3×3 block around it and unmarks those cells in world where they hold nothing that occupies
 * them.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;

public partial class GameManagerROGUE : MonoBehaviour
{
	/// <summary>
	/// Must run after the level strings and layers are filled, because every pass reads cells
	/// through testValues. It also rebuilds listMonsters but only adds to listItems and listHidden,
	/// so those must be emptied beforehand if a level is rebuilt.
	/// </summary>
	public void InitObjects ()
	{
		// All three grid passes stop at COLUMNS-2 and ROWS-2, so the last column and row are never
		// scanned. This pass only finds the player early, so the mob pass can test adjacency
		// against GlobalData.PlayerPosX/Y.
		for (int i = 0; i < GlobalData.COLUMNS-1; i++) {
			for (int k = 0; k < GlobalData.ROWS-1; k++) {
				testValues (i, k);
				if (indexValues [0] == "PLAYER") {
					GlobalData.PlayerPosX = i;
					GlobalData.PlayerPosY = k;
				}
			}
		}
		// Only listMonsters is cleared here, so monsters from an earlier level never carry over.
		listMonsters.Clear ();
		// poolmax and quart are left in fields, not used below. quart is about a quarter of
		// poolmax with a floor of 1. For example, BOSSLEVEL 10 gives poolmax 9, 9/4 = 2.25, so
		// quart is 2. BOSSLEVEL 4 gives poolmax 3, which is below 4, so quart stays 1.
		poolmax = GlobalData.BOSSLEVEL - 1;
		quart = 1;
		if (poolmax >= 4) {
			quart = Mathf.RoundToInt (poolmax / 4f);
		}
		for (int i = 0; i < GlobalData.COLUMNS-1; i++) {
			for (int k = 0; k < GlobalData.ROWS-1; k++) {
				// Each cell's object slot is emptied before it is decided, so a cell that is
				// neither MOB nor ITEM ends the pass null.
				objectsLayer [i, k] = null;
				testValues (i, k);
				if (indexValues [0] == "MOB") {
					isBoss = false;
					string prefabmob = string.Empty;
					string alt = string.Empty;
					int rank = 1;
					int mobNumber = 0;
					/////	RANDOMIZE LEVEL OF MOB
					if (!GlobalData.loadbackRogue) {
						// The tile flag is cleared only when the stored type is 7 before
						// rerolling. It is set again below only if the final type is 7.
						if (values [1] == 7) {
							LevelData.dataTilesLayer [i, k] = false;
						}
						// Boss status is decided from the level stored in the map, before
						// randomLevel changes it. values[7] = 1 is the boss flag that is saved
						// into the string and read back on load.
						if (values [2] >= GlobalData.BOSSLEVEL) {
							isBoss = true;
							values [7] = 1;
							GlobalData.DUNGEON_BOSSTYPE = values [1];
						} else {
							isBoss = false;
						}
						// On the listed level numbers the type stored in the map is kept.
						// Everywhere else it is rerolled by a function chosen by DUNGEON_MINIZONE:
						// below 4, exactly 4, or exactly 5. Any minizone above 5 keeps the stored
						// type.
						if (GlobalData.rogueNumberLevelToLoad != 30 && GlobalData.rogueNumberLevelToLoad != 61 && GlobalData.rogueNumberLevelToLoad != 92 && GlobalData.rogueNumberLevelToLoad != 123 && GlobalData.rogueNumberLevelToLoad != 124) {
							if (GlobalData.DUNGEON_MINIZONE < 4) {
								//TYPE
								values [1] = randomType (values [1]);
							} else if (GlobalData.DUNGEON_MINIZONE == 4) {
								//TYPE
								values [1] = randomTypeDragon (values [1]);
							} else if (GlobalData.DUNGEON_MINIZONE == 5) {
								//TYPE
								values [1] = randomTypeDemon (values [1]);
							}
							if (GlobalData.actualRogueLevel == 0 & values [1] == 5) { // FIRST LEVEL, NO TRAP IN THE FIRST MOBS
								// Random.Range with int arguments excludes the upper bound, so the
								// new type is 0 to 4.
								values [1] = UnityEngine.Random.Range (0, 5);
								LevelData.dataObjectsLayer [i, k] = "MOB-" + values [1] + "-" + values [2] + "-" + values [3] + "-0-0-0-0";
							}
						}
						////// LEVEL
						if (values [7] == 1) {
							values [2] = randomLevel (values [2]);
							values [2]++; //BOSS SLIGHTLY STRONGER
						} else {
							values [2] = randomLevel (values [2]);
						}
						//////RANK
						rank = randomRank (rank);
						// Types 8 and 9 always take their prefab zone from DUNGEON_BASEZONE. Other
						// types use mobZoneOrigin as it already stands in the field.
						if (values [1] == 8 || values [1] == 9) {
							mobZoneOrigin = GlobalData.DUNGEON_BASEZONE;
						}
						prefabmob = "Prefabs/CreaturesZone" + mobZoneOrigin;
						if (GlobalData.VOID) {
							alt = "Alt";
						}
						if (values [1] == 7) {
							LevelData.dataTilesLayer [i, k] = true;
						}
						// The sprite variant cycles through 1, 2, 3 with rank. Rank 1, 4, 7 or 10
						// gives Mob1. Rank 5 gives Mob2. Rank 12 gives Mob3. A rank outside 1–12
						// leaves mobNumber at 0.
						if (rank == 1 || rank == 4 || rank == 7 || rank == 10) {
							mobNumber = 1;
						}
						if (rank == 2 || rank == 5 || rank == 8 || rank == 11) {
							mobNumber = 2;
						}
						if (rank == 3 || rank == 6 || rank == 9 || rank == 12) {
							mobNumber = 3;
						}
						// This overrides the rank mapping, so types 6 to 9 always load variant 1.
						if (values [1] == 6 || values [1] == 7 || values [1] == 8 || values [1] == 9) {
							mobNumber = 1;  //PURPLEVICE and cout
						}
						values [4] = mobZoneOrigin;
						values [5] = mobNumber;
						values [6] = rank;
						// Field order in the cell string is type, level, field 3 unchanged, zone,
						// variant, rank, boss flag. The load branch below reads fields 4 to 7 back
						// by these positions.
						LevelData.dataObjectsLayer [i, k] = "MOB-" + values [1] + "-" + values [2] + "-" + values [3] + "-" + values [4] + "-" + values [5] + "-" + values [6] + "-" + values [7];
					} else { //LOADING
						// The load branch trusts the saved fields. Only the zone of types 8 and 9
						// is recomputed, and boss status comes from field 7 rather than from the
						// level.
						mobZoneOrigin = values [4];
						if (values [1] == 8 || values [1] == 9) {
							mobZoneOrigin = GlobalData.DUNGEON_BASEZONE;
						}
						mobNumber = values [5];
						rank = values [6];
						prefabmob = "Prefabs/CreaturesZone" + mobZoneOrigin;
						if (GlobalData.VOID) {
							alt = "Alt";
						}
						if (values [7] == 1) {
							isBoss = true;
							GlobalData.DUNGEON_BOSSTYPE = values [1];
						} else {
							isBoss = false;
						}

					}
					// The resource path is
					// Prefabs/CreaturesZone{zone}/Zone{zone}Type{type+1}Mob{variant}, plus Boss
					// for bosses and Alt in VOID. For example, zone 2, type 3, variant 2, boss,
					// not VOID gives Prefabs/CreaturesZone2/Zone2Type4Mob2Boss. The type is
					// 0-based in data but 1-based in prefab names.
					if (isBoss) {
						string loadobj = prefabmob + "/Zone" + mobZoneOrigin + "Type" + (values [1] + 1) + "Mob" + mobNumber + "Boss" + alt;
						objectsLayer [i, k] = Instantiate (Resources.Load (prefabmob + "/Zone" + mobZoneOrigin + "Type" + (values [1] + 1) + "Mob" + mobNumber + "Boss" + alt) as GameObject, transform.position, transform.rotation) as GameObject;
						// Grid cells are 64 units apart. The boss sprite sits 6 units higher than
						// the normal mob sprite below, and z comes from calcZ for the cell.
						objectsLayer [i, k].transform.position = new Vector3 (i * 64, k * 64 + 6, GlobalData.calcZ (i, k));
					} else {
						string loadobj = prefabmob + "/Zone" + mobZoneOrigin + "Type" + (values [1] + 1) + "Mob" + mobNumber + alt;
						objectsLayer [i, k] = Instantiate (Resources.Load (prefabmob + "/Zone" + mobZoneOrigin + "Type" + (values [1] + 1) + "Mob" + mobNumber + alt) as GameObject, transform.position, transform.rotation) as GameObject;
						objectsLayer [i, k].transform.position = new Vector3 (i * 64, k * 64 + 0, GlobalData.calcZ (i, k));
					}
					// Names follow mob_{column}_{row}, for example mob_3_7, which carries the cell
					// position in the object name.
					objectsLayer [i, k].name = "mob_" + i + "_" + k;
					// The mob's cell is marked in world with true. The player pass later marks
					// cells with false only when no mob is on them.
					world.MarkPosition (new Point3D (i, k, 0), true);
					UpdateRedNumbers (objectsLayer [i, k], values [2], values [1], isBoss);
					// Type 6 shows as the item prefab at index 5 in hiddenObjectsLayer, and the
					// real mob is deactivated and recorded in listHidden, unless the player class
					// number is 4.
					if (GlobalData.PLAYER_CLASSNUM != 4 && values [1] == 6) {
						hiddenObjectsLayer [i, k] = Instantiate (LevelData.itemsPrefabs [5], objectsLayer [i, k].transform.position, objectsLayer [i, k].transform.rotation) as GameObject;
						objectsLayer [i, k].SetActive (false);
						listHidden.Add (new Hidden (objectsLayer [i, k], i, k));
					}
					if (GlobalData.PLAYER_CLASSNUM != 0 && values [1] == 7) { // HIDE PURPLEWORMS FOR NONROGUES
						objectsLayer [i, k].SetActive (false);
						listHidden.Add (new Hidden (objectsLayer [i, k], i, k));
					}
					//BUT PLAYER CAN TORCH HIGH RARITY MOBS IN ORDER TO RECOGNIZE THEM
					if (values [1] != 7 && values [1] != 6) {
						TestRarity (objectsLayer [i, k], values [2]);
					}
					// & binds tighter than |, and | tighter than &&. This reads as: the mob is
					// orthogonally next to the player, and its type is neither 7 nor 6. Diagonal
					// neighbours fall to the sleeping branch.
					if (i - 1 == GlobalData.PlayerPosX & k == GlobalData.PlayerPosY | i + 1 == GlobalData.PlayerPosX & k == GlobalData.PlayerPosY | k - 1 == GlobalData.PlayerPosY & i == GlobalData.PlayerPosX | k + 1 == GlobalData.PlayerPosY & i == GlobalData.PlayerPosX	//NET SURROUNDING THE PLAYER
					    &&
					    values [1] != 7 && values [1] != 6) {
						// The prefab from playerPrefabs[14] is parented to the mob at a fixed
						// local offset. Its animator is kept in anim so the alert step below can
						// replay it.
						GameObject net_loadObj = Instantiate (LevelData.playerPrefabs [14], objectsLayer [i, k].transform.position, transform.rotation) as GameObject;
						anim = net_loadObj.GetComponent<tk2dSpriteAnimator> ();
						anim.Play ("Awake");
						net_loadObj.transform.parent = objectsLayer [i, k].transform;
						net_loadObj.transform.localPosition = new Vector3 (12f, 21f, -2f);
						// Each mob gets its own life bar, placed 31 left and 29 below the mob at z
						// -4, parented and hidden until needed.
						mobLifeBar = Instantiate (LevelData.mobsPrefabs [0], objectsLayer [i, k].transform.position, transform.rotation) as GameObject;
						mobLifeBar.transform.position = new Vector3 (objectsLayer [i, k].transform.position.x - 31, objectsLayer [i, k].transform.position.y - 29, -4.0f);
						mobLifeBar.name = "mobLifeBar";
						mobLifeBar.transform.parent = objectsLayer [i, k].transform;
						mobLifeBar.SetActive (false);
						// The eighth argument is the level relative to the minizone. Level 45 in
						// minizone 3 gives 45 − 40 = 5. The tenth argument is 1 here and 0 in the
						// sleeping branch, which is the only difference between the two MonsterR
						// calls.
						listMonsters.Add (new MonsterR (objectsLayer [i, k], i, k, values [1], values [5], rank, values [2], values [2] - (GlobalData.DUNGEON_MINIZONE - 1) * 20, mobZoneOrigin, 1, net_loadObj, 0, false, mobRarity, isBoss, -1, mobLifeBar));
					} else { //ALL OTHERS IN SLEEPING STATE BEFORE
						GameObject net_loadObj = Instantiate (LevelData.playerPrefabs [14], objectsLayer [i, k].transform.position, transform.rotation) as GameObject;
						anim = net_loadObj.GetComponent<tk2dSpriteAnimator> ();
						anim.Play ("Sleeping");
						net_loadObj.transform.parent = objectsLayer [i, k].transform;
						net_loadObj.transform.localPosition = new Vector3 (12f, 21f, -2f);
						mobLifeBar = Instantiate (LevelData.mobsPrefabs [0], objectsLayer [i, k].transform.position, transform.rotation) as GameObject;
						mobLifeBar.transform.position = new Vector3 (objectsLayer [i, k].transform.position.x - 31, objectsLayer [i, k].transform.position.y - 29, -4.0f);
						mobLifeBar.name = "mobLifeBar";
						mobLifeBar.transform.parent = objectsLayer [i, k].transform;
						mobLifeBar.SetActive (false);
						listMonsters.Add (new MonsterR (objectsLayer [i, k], i, k, values [1], values [5], rank, values [2], values [2] - (GlobalData.DUNGEON_MINIZONE - 1) * 20, mobZoneOrigin, 0, net_loadObj, 0, false, mobRarity, isBoss, -1, mobLifeBar));
					}
					//ADD AT THE BEGINNING THE MONSTERS ARE ALERT
					if (GlobalData.DRAGON != 0 && values [1] != 8 && values [1] != 9) {
						anim.Play ("Alert");
						listMonsters [listMonsters.Count - 1].mobState = 2; //CHANGE STATE
					}
					//END
				} else if (indexValues [0] == "ITEM" & indexValues [1] != "99") { // NOTHING HERE DARKSLAYER, LOAD
					// The type change is written back to the cell string, so a later load also
					// sees type 9.
					if (GlobalData.actualRogueLevel == 0 & values [1] == 8) { // NO TELEPORT IN THE FIRST LEVEL
						values [1] = 9;
						LevelData.dataObjectsLayer [i, k] = "ITEM-9-0-1-0-0-0-0";
					}
					// Type 23 replaces the cell string and creates no object, so the cell stays
					// empty here and the next pass's testValues2 no longer sees an item.
					if (values [1] == 23) { // CARDREF
						LevelData.dataObjectsLayer [i, k] = "0-0-0-1-0-0-0-0";
					} else {//EQUIP UNIQUE ON THE LEVEL
						// Only the first type 3 and type 4 item seen keeps its type. Later ones
						// become 1 and 2. The flags are fields that this method only ever sets to
						// true.
						if (values [1] == 3 & !onlyOneAttack) {
							onlyOneAttack = true;
						} else if (values [1] == 3 & onlyOneAttack) {
							values [1] = 1;
						}
						if (values [1] == 4 & !onlyOneDefense) {
							onlyOneDefense = true;
						} else if (values [1] == 4 & onlyOneDefense) {
							values [1] = 2;
						}
						if (values [1] == 24) { //EQUIP
							// values[2] indexes InventoryROGUE.equip. The prefab is
							// Prefabs/Drop/Tier{DUNGEON_ZONE}/Drop followed by the entry's type,
							// rarity and id joined with no separator.
							objectsLayer [i, k] = Instantiate (Resources.Load ("Prefabs/Drop/Tier" + GlobalData.DUNGEON_ZONE + "/Drop" + InventoryROGUE.equip [values [2]].type + InventoryROGUE.equip [values [2]].rarity + InventoryROGUE.equip [values [2]].id) as GameObject, transform.position, transform.rotation) as GameObject;
							// Drops (24 to 26) are raised 64 units, one cell, above the tile. All
							// items use z one unit behind the cell's calcZ.
							objectsLayer [i, k].transform.position = new Vector3 (i * 64, k * 64 + 64, GlobalData.calcZ (i, k) + 1f);
						} else if (values [1] == 25) { //POTION
							// values[2] is 1-based here, so potion 1 reads KnownPotionsRogue[0].
							// Unknown potions all use the generic DropPotion0 prefab, and the same
							// rule applies to scrolls below.
							if (!GlobalData.KnownPotionsRogue [values [2] - 1]) {
								objectsLayer [i, k] = Instantiate (Resources.Load ("Prefabs/Drop/DropPotion0") as GameObject, transform.position, transform.rotation) as GameObject;
							} else {
								objectsLayer [i, k] = Instantiate (Resources.Load ("Prefabs/Drop/DropPotion" + values [2]) as GameObject, transform.position, transform.rotation) as GameObject;
							}
							objectsLayer [i, k].transform.position = new Vector3 (i * 64, k * 64 + 64, GlobalData.calcZ (i, k) + 1f);
						} else if (values [1] == 26) { //SCROLL
							if (!GlobalData.KnownScrollsRogue [values [2] - 1]) {
								objectsLayer [i, k] = Instantiate (Resources.Load ("Prefabs/Drop/DropScroll0") as GameObject, transform.position, transform.rotation) as GameObject;
							} else {
								objectsLayer [i, k] = Instantiate (Resources.Load ("Prefabs/Drop/DropScroll" + values [2]) as GameObject, transform.position, transform.rotation) as GameObject;
							}
							objectsLayer [i, k].transform.position = new Vector3 (i * 64, k * 64 + 64, GlobalData.calcZ (i, k) + 1f);
						} else if (values [1] == 27) { //DOWNTELEPORT
							objectsLayer [i, k] = Instantiate (Resources.Load ("Prefabs/Items/Teleport4") as GameObject, transform.position, transform.rotation) as GameObject;
							objectsLayer [i, k].transform.position = new Vector3 (i * 64, k * 64, GlobalData.calcZ (i, k) + 1f);
						} else if (values [1] == 28) { //NPC1
							// Types 28 to 33 map to itemsPrefabs indices 24 to 29 by subtracting
							// 4. All other unlisted types index itemsPrefabs directly.
							objectsLayer [i, k] = Instantiate (LevelData.itemsPrefabs [values [1] - 4], transform.position, transform.rotation) as GameObject;
							objectsLayer [i, k].transform.position = new Vector3 (i * 64, k * 64, GlobalData.calcZ (i, k) + 1f);
						} else if (values [1] == 29) { //NPC2
							objectsLayer [i, k] = Instantiate (LevelData.itemsPrefabs [values [1] - 4], transform.position, transform.rotation) as GameObject;
							objectsLayer [i, k].transform.position = new Vector3 (i * 64, k * 64, GlobalData.calcZ (i, k) + 1f);
						} else if (values [1] == 30) { //NPC3
							objectsLayer [i, k] = Instantiate (LevelData.itemsPrefabs [values [1] - 4], transform.position, transform.rotation) as GameObject;
							objectsLayer [i, k].transform.position = new Vector3 (i * 64, k * 64, GlobalData.calcZ (i, k) + 1f);
						} else if (values [1] == 31) { //NPC4
							objectsLayer [i, k] = Instantiate (LevelData.itemsPrefabs [values [1] - 4], transform.position, transform.rotation) as GameObject;
							objectsLayer [i, k].transform.position = new Vector3 (i * 64, k * 64, GlobalData.calcZ (i, k) + 1f);
						} else if (values [1] == 32) { //NPC5
							objectsLayer [i, k] = Instantiate (LevelData.itemsPrefabs [values [1] - 4], transform.position, transform.rotation) as GameObject;
							objectsLayer [i, k].transform.position = new Vector3 (i * 64, k * 64, GlobalData.calcZ (i, k) + 1f);
						} else if (values [1] == 33) { //TRAP
							objectsLayer [i, k] = Instantiate (LevelData.itemsPrefabs [values [1] - 4], transform.position, transform.rotation) as GameObject;
							objectsLayer [i, k].transform.position = new Vector3 (i * 64, k * 64, GlobalData.calcZ (i, k) + 1f);
						} else {
							objectsLayer [i, k] = Instantiate (LevelData.itemsPrefabs [values [1]], transform.position, transform.rotation) as GameObject;
							objectsLayer [i, k].transform.position = new Vector3 (i * 64, k * 64, GlobalData.calcZ (i, k) + 1f);
						}
						objectsLayer [i, k].name = "item_" + i + "_" + k;
						// The NPC content strings below are split on '#'.
						char[] delimiterChars = {
							'#'
						};
						// Types 24, 25 and 26 have no case here and are not added to listItems.
						// Type 0 is also tagged book.
						switch (values [1]) {
						case 0:
							objectsLayer [i, k].tag = ("book");
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 1:
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 2:
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 3:
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 4:
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 5:
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 6:
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 7:
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						// Traps 8, 9 and 10 are visible to everyone when seeTRAPS is set.
						// Otherwise each is visible only to one class number (2, 3 and 1
						// respectively) and for others starts inactive in listHidden.
						case 8: // TRAP
							if (GlobalData.seeTRAPS | GlobalData.PLAYER_CLASSNUM == 2) {
								listItems.Add (new Item (objectsLayer [i, k], i, k));
							} else {
								objectsLayer [i, k].SetActive (false);
								listHidden.Add (new Hidden (objectsLayer [i, k], i, k)); 
							}
							break;
						case 9:// TRAP
							if (GlobalData.seeTRAPS | GlobalData.PLAYER_CLASSNUM == 3) {
								listItems.Add (new Item (objectsLayer [i, k], i, k));
							} else {
								objectsLayer [i, k].SetActive (false);
								listHidden.Add (new Hidden (objectsLayer [i, k], i, k));
							}
							break;
						case 10: // TRAP
							if (GlobalData.seeTRAPS | GlobalData.PLAYER_CLASSNUM == 1) {
								listItems.Add (new Item (objectsLayer [i, k], i, k));
							} else {
								objectsLayer [i, k].SetActive (false);
								listHidden.Add (new Hidden (objectsLayer [i, k], i, k)); 
							}
							break;
						case 11:
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 12:
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 13:
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 14:
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 15:
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 16:
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 17:
							// Teleports 17 to 22 form three pairs (1A/1B, 2A/2B, 3A/3B). Rows 0 to
							// 5 of teleportCoord store each end's column and row, and the matching
							// flag says that end exists on this level.
							teleportCoord [0, 0] = i;
							teleportCoord [0, 1] = k;
							teleport1A = true;
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 18:
							teleportCoord [1, 0] = i;
							teleportCoord [1, 1] = k;
							teleport1B = true;
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 19:
							teleportCoord [2, 0] = i;
							teleportCoord [2, 1] = k;
							teleport2A = true;
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 20:
							teleportCoord [3, 0] = i;
							teleportCoord [3, 1] = k;
							teleport2B = true;
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 21:
							teleportCoord [4, 0] = i;
							teleportCoord [4, 1] = k;
							teleport3A = true;
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 22:
							teleportCoord [5, 0] = i;
							teleportCoord [5, 1] = k;
							teleport3B = true;
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						// The down teleport also marks its cell in world with true, like a mob.
						case 27:
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							world.MarkPosition (new Point3D (i, k, 0), true);
							break;
						case 28:
							// values[2] is a 1-based index into npc1Content. Field 5 of the
							// '#'-split entry names the sprite, and trailing 'b' characters are
							// trimmed before the sprite id lookup.
							string[] partsnpc = GlobalData.npc1Content [values [2] - 1].Split (delimiterChars);
							string actualSprite = partsnpc [5].TrimEnd (new Char[] { 'b' });
							objectsLayer [i, k].GetComponent<tk2dSprite> ().spriteId = objectsLayer [i, k].GetComponent<tk2dSprite> ().GetSpriteIdByName (actualSprite);
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 29:
							partsnpc = GlobalData.npc2Content [values [2] - 1].Split (delimiterChars);
							actualSprite = partsnpc [5].TrimEnd (new Char[] { 'b' });
							objectsLayer [i, k].GetComponent<tk2dSprite> ().spriteId = objectsLayer [i, k].GetComponent<tk2dSprite> ().GetSpriteIdByName (actualSprite);
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 30:
							partsnpc = GlobalData.npc3Content [values [2] - 1].Split (delimiterChars);
							// NPC types 30 to 32 read the sprite name from field 7 instead of
							// field 5.
							actualSprite = partsnpc [7].TrimEnd (new Char[] { 'b' });
							objectsLayer [i, k].GetComponent<tk2dSprite> ().spriteId = objectsLayer [i, k].GetComponent<tk2dSprite> ().GetSpriteIdByName (actualSprite);
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 31:
							partsnpc = GlobalData.npc4Content [values [2] - 1].Split (delimiterChars);
							actualSprite = partsnpc [7].TrimEnd (new Char[] { 'b' });
							objectsLayer [i, k].GetComponent<tk2dSprite> ().spriteId = objectsLayer [i, k].GetComponent<tk2dSprite> ().GetSpriteIdByName (actualSprite);
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 32:
							partsnpc = GlobalData.npc5Content [values [2] - 1].Split (delimiterChars);
							actualSprite = partsnpc [7].TrimEnd (new Char[] { 'b' });
							objectsLayer [i, k].GetComponent<tk2dSprite> ().spriteId = objectsLayer [i, k].GetComponent<tk2dSprite> ().GetSpriteIdByName (actualSprite);
							listItems.Add (new Item (objectsLayer [i, k], i, k));
							break;
						case 33: // TRAP
							// Type 33 traps have no class exception and are seen only with
							// seeTRAPS.
							if (GlobalData.seeTRAPS) {
								listItems.Add (new Item (objectsLayer [i, k], i, k));
							} else {
								objectsLayer [i, k].SetActive (false);
								listHidden.Add (new Hidden (objectsLayer [i, k], i, k));
							}
							break;
						}
					}
				}
			}
		}
		// The mob life bar setup runs only after all monsters exist and before the player is
		// spawned.
		InitDamagedMobBar ();
		bool playerFound = false;
		for (int i = 0; i < GlobalData.COLUMNS-1; i++) {
			for (int k = 0; k < GlobalData.ROWS-1; k++) {
				testValues (i, k);
				// testValues2 fills indexValues2/values2 for the player cell. The occupancy test
				// on the center cell below relies on it.
				testValues2 (i, k);
				if (indexValues [0] == "PLAYER") {
					playerFound = true;
					// The player object replaces whatever the second pass left in this cell's slot
					// and is parented under the PlayerHolder from playerPrefabs[16].
					objectsLayer [i, k] = Instantiate (LevelData.playerPrefabs [0], transform.position, transform.rotation) as GameObject;
					objectsLayer [i, k].name = "player";
					objectsLayer [i, k].transform.position = new Vector3 (i * 64, k * 64, GlobalData.calcZ (i, k));
					playerHolder = Instantiate (LevelData.playerPrefabs [16], objectsLayer [i, k].transform.position, transform.rotation) as GameObject;
					playerHolder.name = "PlayerHolder";
					objectsLayer [i, k].transform.parent = playerHolder.transform;
					// No bounds check is made on these offsets. The 3×3 block around the player is
					// indexed directly.
					int max1 = i - 1;
					int max2 = i + 1;
					int max3 = k - 1;
					int max4 = k + 1;
					player = objectsLayer [i, k];
					// player must be assigned before InitLevelPlayer, which runs right after the
					// player object exists.
					InitLevelPlayer ();
					// The player's rarity comes from the chosen dice set and the class column. It
					// picks the shadow colour from the same activeMobColor table used for mobs.
					rariplayer = GameRPGData.playerDice [GlobalData.playerDiceSet [GlobalData.setDiceChosen, GlobalData.PLAYER_CLASSNUM]].rarity;
					ombre = GameObject.Find ("OmbrePlayer").GetComponent<tk2dSprite> ();
					ombre.color = activeMobColor [rariplayer];
					GlobalData.PlayerPosX = i;
					GlobalData.PlayerPosY = k;
					// The darkness object on the cell is destroyed at once, and the data flag is
					// cleared so the cell stays lit in saved or reloaded data.
					DestroyImmediate(darksLayer[i, k]);
					LevelData.dataDarksLayer [i, k] = false;
					// A cell is marked false in world only if its tile flag is false and it holds
					// no MOB, no WALL, and no ITEM of type 0 to 5, 8 to 15 or 27 to 33. Other
					// items, such as 16 to 26, leave it marked false.
					if (!LevelData.dataTilesLayer [i, k] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 0 & values2 [1] <= 5)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 8 & values2 [1] <= 15)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 27 & values2 [1] <= 33))) {
						world.MarkPosition (new Point3D (i, k, 0), false);
					}
					// The same clear-and-test is repeated for the eight neighbours: left and
					// right, the row below (k−1), then the row above (k+1). testValues2 is reread
					// for each cell before its test.
					DestroyImmediate(darksLayer[max1, k]);
					LevelData.dataDarksLayer [max1, k] = false;
					testValues2 (max1, k);
					if (!LevelData.dataTilesLayer [max1, k] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 0 & values2 [1] <= 5)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 8 & values2 [1] <= 15)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 27 & values2 [1] <= 33))) {
						world.MarkPosition (new Point3D (max1, k, 0), false);
					}
					DestroyImmediate(darksLayer[max2, k]);
					LevelData.dataDarksLayer [max2, k] = false;
					testValues2 (max2, k);
					if (!LevelData.dataTilesLayer [max2, k] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 0 & values2 [1] <= 5)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 8 & values2 [1] <= 15)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 27 & values2 [1] <= 33))) {
						world.MarkPosition (new Point3D (max2, k, 0), false);
					}
					DestroyImmediate(darksLayer[max1, max3]);
					LevelData.dataDarksLayer [max1, max3] = false;
					testValues2 (max1, max3);
					if (!LevelData.dataTilesLayer [max1, max3] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 0 & values2 [1] <= 5)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 8 & values2 [1] <= 15)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 27 & values2 [1] <= 33))) {
						world.MarkPosition (new Point3D (max1, max3, 0), false);
					}
					DestroyImmediate(darksLayer[i, max3]);
					LevelData.dataDarksLayer [i, max3] = false;
					testValues2 (i, max3);
					if (!LevelData.dataTilesLayer [i, max3] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 0 & values2 [1] <= 5)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 8 & values2 [1] <= 15)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 27 & values2 [1] <= 33))) {
						world.MarkPosition (new Point3D (i, max3, 0), false);
					}
					DestroyImmediate(darksLayer[max2, max3]);
					LevelData.dataDarksLayer [max2, max3] = false;
					testValues2 (max2, max3);
					if (!LevelData.dataTilesLayer [max2, max3] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 0 & values2 [1] <= 5)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 8 & values2 [1] <= 15)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 27 & values2 [1] <= 33))) {
						world.MarkPosition (new Point3D (max2, max3, 0), false);
					}
					DestroyImmediate(darksLayer[max1, max4]);
					LevelData.dataDarksLayer [max1, max4] = false;
					testValues2 (max1, max4);
					if (!LevelData.dataTilesLayer [max1, max4] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 0 & values2 [1] <= 5)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 8 & values2 [1] <= 15)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 27 & values2 [1] <= 33))) {
						world.MarkPosition (new Point3D (max1, max4, 0), false);
					}
					DestroyImmediate(darksLayer[i, max4]);
					LevelData.dataDarksLayer [i, max4] = false;
					testValues2 (i, max4);
					if (!LevelData.dataTilesLayer [i, max4] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 0 & values2 [1] <= 5)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 8 & values2 [1] <= 15)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 27 & values2 [1] <= 33))) {
						world.MarkPosition (new Point3D (i, max4, 0), false);
					}
					DestroyImmediate(darksLayer[max2, max4]);
					LevelData.dataDarksLayer [max2, max4] = false;
					testValues2 (max2, max4);
					if (!LevelData.dataTilesLayer [max2, max4] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 0 & values2 [1] <= 5)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 8 & values2 [1] <= 15)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 27 & values2 [1] <= 33))) {
						world.MarkPosition (new Point3D (max2, max4, 0), false);
					}
				}
			}
		}
		// This runs when no cell holds PLAYER. It spawns the player at the coordinates already in
		// GlobalData.PlayerPosX/Y, which this method did not set in that case, then repeats the
		// same setup and 3×3 reveal.
		if (!playerFound) {
			int i = GlobalData.PlayerPosX;
			int k = GlobalData.PlayerPosY;
			playerFound = true;
			objectsLayer [i, k] = Instantiate (LevelData.playerPrefabs [0], transform.position, transform.rotation) as GameObject;
			objectsLayer [i, k].name = "player";
			objectsLayer [i, k].transform.position = new Vector3 (i * 64, k * 64, GlobalData.calcZ (i, k));
			playerHolder = Instantiate (LevelData.playerPrefabs [16], objectsLayer [i, k].transform.position, transform.rotation) as GameObject;
			playerHolder.name = "PlayerHolder";
			objectsLayer [i, k].transform.parent = playerHolder.transform;
			int max1 = i - 1;
			int max2 = i + 1;
			int max3 = k - 1;
			int max4 = k + 1;
			player = objectsLayer [i, k];
			InitLevelPlayer ();
			rariplayer = GameRPGData.playerDice [GlobalData.playerDiceSet [GlobalData.setDiceChosen, GlobalData.PLAYER_CLASSNUM]].rarity;
			ombre = GameObject.Find ("OmbrePlayer").GetComponent<tk2dSprite> ();
			ombre.color = activeMobColor [rariplayer];
			GlobalData.PlayerPosX = i;
			GlobalData.PlayerPosY = k;
			DestroyImmediate(darksLayer[i, k]);
			LevelData.dataDarksLayer [i, k] = false;
			// No testValues2 call precedes this center-cell test, so indexValues2/values2 still
			// hold whatever cell was read last.
			if (!LevelData.dataTilesLayer [i, k] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 0 & values2 [1] <= 5)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 8 & values2 [1] <= 15)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 27 & values2 [1] <= 33))) {
				world.MarkPosition (new Point3D (i, k, 0), false);
			}
			DestroyImmediate(darksLayer[max1, k]);
			LevelData.dataDarksLayer [max1, k] = false;
			testValues2 (max1, k);
			if (!LevelData.dataTilesLayer [max1, k] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 0 & values2 [1] <= 5)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 8 & values2 [1] <= 15)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 27 & values2 [1] <= 33))) {
				world.MarkPosition (new Point3D (max1, k, 0), false);
			}
			DestroyImmediate(darksLayer[max2, k]);
			LevelData.dataDarksLayer [max2, k] = false;
			testValues2 (max2, k);
			if (!LevelData.dataTilesLayer [max2, k] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 0 & values2 [1] <= 5)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 8 & values2 [1] <= 15)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 27 & values2 [1] <= 33))) {
				world.MarkPosition (new Point3D (max2, k, 0), false);
			}
			DestroyImmediate(darksLayer[max1, max3]);
			LevelData.dataDarksLayer [max1, max3] = false;
			testValues2 (max1, max3);
			if (!LevelData.dataTilesLayer [max1, max3] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 0 & values2 [1] <= 5)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 8 & values2 [1] <= 15)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 27 & values2 [1] <= 33))) {
				world.MarkPosition (new Point3D (max1, max3, 0), false);
			}
			DestroyImmediate(darksLayer[i, max3]);
			LevelData.dataDarksLayer [i, max3] = false;
			testValues2 (i, max3);
			if (!LevelData.dataTilesLayer [i, max3] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 0 & values2 [1] <= 5)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 8 & values2 [1] <= 15)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 27 & values2 [1] <= 33))) {
				world.MarkPosition (new Point3D (i, max3, 0), false);
			}
			DestroyImmediate(darksLayer[max2, max3]);
			LevelData.dataDarksLayer [max2, max3] = false;
			testValues2 (max2, max3);
			if (!LevelData.dataTilesLayer [max2, max3] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 0 & values2 [1] <= 5)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 8 & values2 [1] <= 15)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 27 & values2 [1] <= 33))) {
				world.MarkPosition (new Point3D (max2, max3, 0), false);
			}
			DestroyImmediate(darksLayer[max1, max4]);
			LevelData.dataDarksLayer [max1, max4] = false;
			testValues2 (max1, max4);
			if (!LevelData.dataTilesLayer [max1, max4] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 0 & values2 [1] <= 5)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 8 & values2 [1] <= 15)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 27 & values2 [1] <= 33))) {
				world.MarkPosition (new Point3D (max1, max4, 0), false);
			}
			DestroyImmediate(darksLayer[i, max4]);
			LevelData.dataDarksLayer [i, max4] = false;
			testValues2 (i, max4);
			if (!LevelData.dataTilesLayer [i, max4] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 0 & values2 [1] <= 5)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 8 & values2 [1] <= 15)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 27 & values2 [1] <= 33))) {
				world.MarkPosition (new Point3D (i, max4, 0), false);
			}
			DestroyImmediate(darksLayer[max2, max4]);
			LevelData.dataDarksLayer [max2, max4] = false;
			testValues2 (max2, max4);
			if (!LevelData.dataTilesLayer [max2, max4] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 0 & values2 [1] <= 5)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 8 & values2 [1] <= 15)) & !(indexValues2 [0] == "ITEM" & (values2 [1] >= 27 & values2 [1] <= 33))) {
				world.MarkPosition (new Point3D (max2, max4, 0), false);
			}
		}
	}
}
