using UnityEngine;

using System;
using System.Collections.Generic;

public partial class GameManager : MonoBehaviour
{
	public void InitTiles()
	{
		LevelData.InitBoard();

		if(GlobalData.VISUALIZATION_MODE == 1)
		{
			bool checker = false;

			// The pool holds 16 entries: index 5 once and 0-4 three times each, so index 5 is
			// rarer. Tiles draw without replacement, so every run of 16 floor tiles uses each
			// colour exactly that many times.
			List<int> tempList = new List<int>{0,1,2,3,4,5,0,1,2,3,4,0,1,2,3,4};

			int counter = 0;
			// The floor covers only interior cells, skipping the outer ring of columns and rows.
			// The 64 multiplier is the cell size in world units, and z 100 keeps the floor behind
			// the tiles.
			for(int i=1; i<GlobalData.COLUMNS-1; i++)
			{
				for(int j=1; j<GlobalData.ROWS-1; j++)
				{
					int randomIndex = rand.Next(tempList.Count);

					floorLayer[counter] = Instantiate(LevelData.floorColorPrefabs[tempList[randomIndex]], 
					                                          this.transform.position, this.transform.rotation) as GameObject;
					floorLayer[counter].name = "floor_"+i.ToString()+"_"+j.ToString();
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

					// Once the pool is used up it is refilled, which starts the next 16-draw run.
					if(tempList.Count == 0)
					{
						tempList = new List<int>{0,1,2,3,4,5,0,1,2,3,4,0,1,2,3,4};
					}
				}
				// Flipping once more at the end of each column offsets the shade pattern when the
				// interior row count is even, so neighbouring columns alternate. With an odd count
				// the pattern already carries over.
				checker = !checker;
			}
		}
		
		// Each pass looks at a 2x2 window of data cells, (i,j) to (i+1,j+1), so the loops stop one
		// short of COLUMNS and ROWS to keep i+1 and j+1 in range. The tile is centred on the
		// shared corner, at +32 on each axis.
		for(int i=0; i<GlobalData.COLUMNS-1; i++)
		{
			for(int j=0; j<GlobalData.ROWS-1; j++)
			{
				// TL/TR/DL/DR are the four window corners as named. Which prefab is used depends
				// on which corners are filled.
				bool TL = LevelData.dataTilesLayer[i, j];
				bool TR = LevelData.dataTilesLayer[i+1, j];
				bool DL = LevelData.dataTilesLayer[i, j+1];
				bool DR = LevelData.dataTilesLayer[i+1,j+1];
				
				// Each pattern maps to one prefab index from 0 to 14. No tile is made when all
				// four corners are empty, and none for the two remaining patterns (TL+TR+DL and
				// TR+DR without TL and DL). Those slots in tilesLayer keep whatever they held
				// before.
				if(TL && !TR && DL && DR)
				{
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[4], this.transform.position, this.transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_" + i + "_" + j;
					// The z value comes from GlobalData.calcZ so tiles at different cells sort in
					// depth. Every branch places its tile the same way.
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
		
		// Each layer is drawn in a full pass of its own, and the layers go in a fixed order:
		// walls, then fire walls, then conductors. Conductors use DrawWalls with their own draw
		// mode.
		for(int i=0; i<(GlobalData.COLUMNS-1); i++)
		for(int j=0; j<(GlobalData.ROWS-1); j++)
		{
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
}
