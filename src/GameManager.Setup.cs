/*
 * Builds a level's scene from LevelData: InitTiles lays an optional shuffled floor, places a tile
 * prefab for each 2x2 corner pattern of dataTilesLayer, then draws walls, fire walls and
 * conductors in three full-board passes. InitObjects reads each cell through testValues into
 * indexValues and values, spawns mobs and items, records teleport pads and the hero's cell, then
 * creates the hero under a holder. Stats are reset by InitPlayerStats only when no checkpoint is
 * being reloaded. Cells are 64 units wide, and depth comes from GlobalData.calcZ.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public partial class GameManager : MonoBehaviour
{
	public void InitTiles()
	{
		// Runs first, so every later read of dataTilesLayer happens after InitBoard.
		LevelData.InitBoard();

		if(GlobalData.VISUALIZATION_MODE == 1)
		{
			// checker flips on every cell and once more after each column, so half the floor is
			// dimmed. With ROWS=10 a column has 8 cells; 8 flips return checker to its start, and
			// the extra flip starts the next column inverted, giving a checkerboard.
			bool checker = false;

			// A bag of 16 colour indices: 0 to 4 three times each and 5 once. Drawing without
			// replacement and refilling when empty means each run of 16 floor cells uses exactly
			// that mix.
			List<int> tempList = new List<int>{0,1,2,3,4,5,0,1,2,3,4,0,1,2,3,4};

			int counter = 0;
			// Only interior cells 1..COLUMNS-2 by 1..ROWS-2 get a floor. counter fills floorLayer
			// linearly, so it needs (COLUMNS-2)*(ROWS-2) slots.
			for(int i=1; i<GlobalData.COLUMNS-1; i++)
			{
				for(int j=1; j<GlobalData.ROWS-1; j++)
				{
					int randomIndex = rand.Next(tempList.Count);

					floorLayer[counter] = Instantiate(LevelData.floorColorPrefabs[tempList[randomIndex]], 
					                                          this.transform.position, this.transform.rotation) as GameObject;
					floorLayer[counter].name = "floor_"+i.ToString()+"_"+j.ToString();
					// Floor tiles sit on the cell corner at z 100.
					floorLayer[counter].transform.position = new Vector3(i*64, j*64, 100);
					if(checker)
					{
						floorLayer[counter].GetComponent<tk2dSprite>().color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
					}
					checker = !checker;
					floorLayer[counter].tag = "floor";
					floorLayer[counter].transform.parent = staticBatcher.transform;

					tempList.RemoveAt(randomIndex);
					counter++;

					if(tempList.Count == 0)
					{
						tempList = new List<int>{0,1,2,3,4,5,0,1,2,3,4,0,1,2,3,4};
					}
				}
				checker = !checker;
			}
		}
		
		// Each tile sits between four cells (i,j), (i+1,j), (i,j+1) and (i+1,j+1). The loops stop
		// one short of COLUMNS and ROWS so i+1 and j+1 stay in bounds.
		for(int i=0; i<GlobalData.COLUMNS-1; i++)
		{
			for(int j=0; j<GlobalData.ROWS-1; j++)
			{
				bool TL = LevelData.dataTilesLayer[i, j];
				bool TR = LevelData.dataTilesLayer[i+1, j];
				bool DL = LevelData.dataTilesLayer[i, j+1];
				bool DR = LevelData.dataTilesLayer[i+1,j+1];
				
				// Fifteen branches map the four corner flags to a prefab index. For example, TL
				// and TR true with DL and DR false picks prefab 11. When all four flags are false,
				// no branch matches and tilesLayer[i,j] is not assigned.
				if(TL && !TR && DL && DR)
				{
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[4], this.transform.position, this.transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_" + i + "_" + j;
					// The +32 offset centres the tile on the shared corner of its four cells, half
					// a cell from the floor grid.
					tilesLayer[i,j].transform.position = new Vector3(i*64 + 32, j*64 + 32, GlobalData.calcZ(i, j)); 
					tilesLayer[i,j].tag = "tile";
				}
				else if(!TL && TR && DL && DR)
				{
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[5], this.transform.position, this.transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_" + i + "_" + j;
					tilesLayer[i,j].transform.position = new Vector3(i*64 + 32, j*64 + 32, GlobalData.calcZ(i, j)); 
					tilesLayer[i,j].tag = "tile";
				}
				else if(TL && TR && !DL && DR)
				{
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[6], this.transform.position, this.transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_" + i + "_" + j;
					tilesLayer[i,j].transform.position = new Vector3(i*64 + 32, j*64 + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
				}
				else if(TL && TR && DL && !DR)
				{
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[7], this.transform.position, this.transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_" + i + "_" + j;
					tilesLayer[i,j].transform.position = new Vector3(i*64 + 32, j*64 + 32, GlobalData.calcZ(i, j)); 
					tilesLayer[i,j].tag = "tile";
				}
				else if(!TL && !TR && DL && !DR)
				{
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[2], this.transform.position, this.transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_" + i + "_" + j;
					tilesLayer[i,j].transform.position = new Vector3(i*64 + 32, j*64 + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
				}
				else if(!TL && !TR && !DL && DR)
				{
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[1], this.transform.position, this.transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_" + i + "_" + j;
					tilesLayer[i,j].transform.position = new Vector3(i*64 + 32, j*64 + 32, GlobalData.calcZ(i, j)); 
					tilesLayer[i,j].tag = "tile";
				}
				else if(!TL && TR && !DL && !DR)
				{
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[0], this.transform.position, this.transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_" + i + "_" + j;
					tilesLayer[i,j].transform.position = new Vector3(i*64 + 32, j*64 + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
				}
				else if(TL && !TR && !DL && !DR)
				{
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[3], this.transform.position, this.transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_" + i + "_" + j;
					tilesLayer[i,j].transform.position = new Vector3(i*64 + 32, j*64 + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
				}
				else if(TL && !TR && DL && !DR)
				{
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[8], this.transform.position, this.transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_" + i + "_" + j;
					tilesLayer[i,j].transform.position = new Vector3(i*64 + 32, j*64 + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
				}
				else if(!TL && !TR && DL && DR)
				{
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[9], this.transform.position, this.transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_" + i + "_" + j;
					tilesLayer[i,j].transform.position = new Vector3(i*64 + 32, j*64 + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
				}
				else if(!TL && TR && !DL && DR)
				{
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[10], this.transform.position, this.transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_" + i + "_" + j;
					tilesLayer[i,j].transform.position = new Vector3(i*64 + 32, j*64 + 32, GlobalData.calcZ(i, j)); 
					tilesLayer[i,j].tag = "tile";
					tilesLayer[i,j].tag = "tile";
				}
				else if(TL && TR && !DL && !DR)
				{
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[11], this.transform.position, this.transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_" + i + "_" + j;
					tilesLayer[i,j].transform.position = new Vector3(i*64 + 32, j*64 + 32, GlobalData.calcZ(i, j)); 
					tilesLayer[i,j].tag = "tile";
				}
				else if(!TL && TR && DL && !DR)
				{
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[13], this.transform.position, this.transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_" + i + "_" + j;
					tilesLayer[i,j].transform.position = new Vector3(i*64 + 32, j*64 + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile"; 
				}
				else if(TL && !TR && !DL && DR)
				{
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[12], this.transform.position, this.transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_" + i + "_" + j;
					tilesLayer[i,j].transform.position = new Vector3(i*64 + 32, j*64 + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
				}
				else if(TL && TR && DL && DR)
				{
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[14], this.transform.position, this.transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_" + i + "_" + j;
					tilesLayer[i,j].transform.position = new Vector3(i*64 + 32, j*64 + 32, GlobalData.calcZ(i, j)); 
					tilesLayer[i,j].tag = "tile";
				}
			}
		}
		
		for(int i=0; i<(GlobalData.COLUMNS-1); i++)
		for(int j=0; j<(GlobalData.ROWS-1); j++)
		{
			// Three separate passes run in order: every wall is drawn before any fire wall, and
			// every fire wall before any conductor. The mode is passed as an int.
			DrawWalls(i, j, (int)(GlobalData.DRAW_MODE.WALLS));
		}
		
		for(int i=0; i<(GlobalData.COLUMNS-1); i++)
		for(int j=0; j<(GlobalData.ROWS-1); j++)
		{
			DrawFireWalls(i, j, (int)(GlobalData.DRAW_MODE.FIRE_WALLS));
		}
		
		for(int i=0; i<(GlobalData.COLUMNS-1); i++)
		for(int j=0; j<(GlobalData.ROWS-1); j++)
		{
			DrawWalls(i, j, (int)(GlobalData.DRAW_MODE.CONDUCTOR));
		}
	}

	/// <summary>
	/// Places the mobs, items and hero of dataObjectsLayer ("TYPE-a-b-c"): a mob is "MOB-type-
	/// level-x" (boss from BOSSLEVEL on), an item "ITEM-code-index-x", the hero "PLAYER-0-1-0".
	/// </summary>
	public void InitObjects()
	{
		// Resources are loaded once, before any cell is read.
		GameData.LoadResources();
		for (int col = 0; col < GlobalData.COLUMNS; col++)
		{
			for (int row = 0; row < GlobalData.ROWS; row++)
			{
				// The cell is cleared first, so cells holding neither a mob nor an item end up
				// null.
				objectsLayer[col, row] = null;
				// testValues overwrites indexValues and values for this cell, so the branches
				// below always read the current cell.
				testValues(col, row);
				if (indexValues[0] == "MOB")
				{
					// values[2] at or above BOSSLEVEL switches to the boss prefabs. The prefab
					// index is values[1]+1, so mob type 0 uses prefab 1 and type 2 uses prefab 3.
					GameObject[] prefabs = values[2] >= GlobalData.BOSSLEVEL ? LevelData.mobsBossPrefabs : LevelData.mobsPrefabs;
					objectsLayer[col, row] = Instantiate(prefabs[values[1] + 1], transform.position, transform.rotation) as GameObject;
					objectsLayer[col, row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row));
					objectsLayer[col, row].name = "mob_" + col + "_" + row;
					// Only mobs mark their cell in world. Items and the hero do not.
					world.MarkPosition(new Point3D(col, row, 0), true);
				}
				else if (indexValues[0] == "ITEM")
				{
					objectsLayer[col, row] = Instantiate(LevelData.itemsPrefabs[values[1]], transform.position, transform.rotation) as GameObject;
					// The +1 on z separates items in depth from a mob or hero on the same cell.
					objectsLayer[col, row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row) + 1);
					objectsLayer[col, row].name = "item_" + col + "_" + row;
					// Teleport pads 17-22 pair up as 1A/1B, 2A/2B, 3A/3B.
					if (values[1] >= 17 && values[1] <= 22)
					{
						// Codes 17 to 22 map to slots 0 to 5. If two cells share a code, the later
						// one in column-then-row order overwrites the stored coordinates.
						int slot = values[1] - 17;
						teleportCoord[slot, 0] = col;
						teleportCoord[slot, 1] = row;
						if (slot == 0) teleport1A = true;
						if (slot == 1) teleport1B = true;
						if (slot == 2) teleport2A = true;
						if (slot == 3) teleport2B = true;
						if (slot == 4) teleport3A = true;
						if (slot == 5) teleport3B = true;
					}
				}
				else if (indexValues[0] == "PLAYER")
				{
					// A PLAYER cell only records the position; the hero object is created after
					// the loop.
					GlobalData.PlayerPosX = col;
					GlobalData.PlayerPosY = row;
				}
			}
		}

		// Without a PLAYER cell (a save point made on a cell that keeps its entry under the hero: fire,
		// a teleport pad), the hero stands at the saved PlayerPosX/Y, as on the rogue board.
		int px = GlobalData.PlayerPosX, py = GlobalData.PlayerPosY;
		// The hero is spawned once, at PlayerPosX/Y as left by the loop or from before the call.
		player = Instantiate(LevelData.playerPrefabs[0], transform.position, transform.rotation) as GameObject;
		player.name = "player";
		player.transform.position = new Vector3(px * 64, py * 64, GlobalData.calcZ(px, py));
		// The holder is playerPrefabs[16], created at the hero's position. Parenting the hero to
		// it makes moving the holder move the hero too.
		playerHolder = Instantiate(LevelData.playerPrefabs[16], player.transform.position, transform.rotation) as GameObject;
		playerHolder.name = "PlayerHolder";
		player.transform.parent = playerHolder.transform;
		// Requires a scene object named OmbrePlayer that carries a tk2dSprite.
		ombre = GameObject.Find("OmbrePlayer").GetComponent<tk2dSprite>();

		// Stats are reset only on a fresh start. A checkpoint reload keeps the values already in
		// GlobalData.
		if (!testReloadCheckpoint)
		{
			InitPlayerStats();
		}
		// Runs after the hero and holder exist.
		testQuadDark();
	}

	/// <summary>
	/// The hero's stats at the start of a level. No source gives them: plain values by level and
	/// class (class 0 hits harder, 1 has more defence, 3 more mana).
	/// </summary>
	void InitPlayerStats()
	{
		// For example, level 2 in class 0 gives life 50, attack 4+4+1=9, defence 3 and mana 20.
		int level = GlobalData.PLAYER_LEVEL;
		GlobalData.PLAYER_LIFEMAX = 30 + 10 * level;
		GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
		GlobalData.PLAYER_ATTACK = 4 + 2 * level + (GlobalData.PLAYER_CLASSNUM == 0 ? 1 : 0);
		GlobalData.PLAYER_DEFENSE = 1 + level + (GlobalData.PLAYER_CLASSNUM == 1 ? 1 : 0);
		GlobalData.PLAYER_MANAMAX = GlobalData.PLAYER_CLASSNUM == 3 ? 30 : 20;
		GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
		// The totals start equal to the base values, and life and mana start full.
		GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK;
		GlobalData.PLAYER_DEFENSE_TOTAL = GlobalData.PLAYER_DEFENSE;
	}
}
