/*
 * Builds a level's visible board from LevelData's boolean grid. When VISUALIZATION_MODE is 1, it
 * first puts floor sprites on every interior cell of floorLayer, with random variety and
 * alternating shades. It then looks at every 2x2 block of dataTilesLayer, turns the block's four
 * corner flags into one prefab from LevelData.levelPrefabs and stores that object in tilesLayer.
 * Three more passes over the whole grid follow: DrawWalls with 1, DrawFireWalls with 2, then
 * DrawWalls with 3.
 */
using UnityEngine;

public partial class GameManagerROGUE : MonoBehaviour {

    public void InitTiles () {
        // Called before any loop below reads LevelData.dataTilesLayer or LevelData's prefab
        // arrays.
        LevelData.InitBoard();
		
		if (GlobalData.VISUALIZATION_MODE == 1){
			// Shade flag for the floor: cells where it is true are tinted to half brightness.
			bool color = false;
				// Bag of floor variants: 5 appears once and 0 to 4 three times each, 16 entries in
				// all. Draws are taken without replacement, so each run of 16 cells uses the
				// variants in exactly these proportions.
				System.Collections.Generic.List<int> myRand = new System.Collections.Generic.List<int>(new int[] {0,1,2,3,4,5,0,1,2,3,4,0,1,2,3,4});
				// Only interior cells get a floor, from 1 to COLUMNS-2 and from 1 to ROWS-2. The
				// outer ring of the grid keeps no floor object.
				for (int i=1; i<(GlobalData.COLUMNS-1); i++) {
				for (int j=1; j<(GlobalData.ROWS-1); j++){
					// rand.Next(Count) returns an index from 0 to Count-1, so any remaining entry
					// can be drawn.
					int a = rand.Next(myRand.Count);
					// With a forced to 0, the bag's head is taken each time. Since that entry is
					// then removed, variants come out in listed order: 0,1,2,3,4,5,0,1,… and they
					// repeat after the refill.
					if (GlobalData.DUNGEON_MINIZONE == 5){
						a = 0;
					}
					// The drawn value indexes floorColorPrefabs, so that array must have at least
					// 6 entries.
					floorLayer[i, j] = Instantiate(LevelData.floorColorPrefabs[myRand[a]], transform.position, transform.rotation) as GameObject;  //bucket for color
					floorLayer[i,j].name = "floor_"+ i+"_"+ j;
					// Cells are 64 units apart and every floor sits at the fixed depth 100. For
					// example, i=2, j=3 gives (128,192,100).
					floorLayer[i, j].transform.position = new Vector3(i * 64, j * 64, 100f);
                    if (color)
                    {
                        floorLayer[i, j].GetComponent<tk2dSprite>().color = new Color(0.5f, 0.5f, 0.5f, 1);
                    }
					color = !color;
					floorLayer[i,j].tag = "floor";
					// Removing the used entry keeps a variant from repeating more often than the
					// bag allows.
					myRand.RemoveAt(a);
					// After 16 draws the bag is empty and is refilled with the same list, starting
					// a new cycle.
					if (myRand.Count == 0){
						myRand = new System.Collections.Generic.List<int>(new int[] {0,1,2,3,4,5,0,1,2,3,4,0,1,2,3,4});
					}
				}
				// This extra flip per column makes the next column start on the other shade when a
				// column has an even number of cells. For example, ROWS=10 gives 8 cells, the
				// inner toggles cancel out, and this flip produces a checkerboard. With an odd
				// cell count the flips cancel instead, and neighbouring columns start alike.
				color = !color;
				}
				
		}
		
		
		
	
        // Both loops stop one short of the last column and row, so i+1 and j+1 stay inside the
        // grid. For example, COLUMNS=10 gives i from 0 to 8, reading columns up to 9.
        for (int i = 0; i < GlobalData.COLUMNS - 1; i++)
        {
            for (int j = 0; j < GlobalData.ROWS - 1; j++)
            {
                // A is (i,j), B is (i+1,j), C is (i,j+1) and D is (i+1,j+1). The four flags pick
                // the prefab for this block.
                bool tileA = LevelData.dataTilesLayer[i, j];
                bool tileB = LevelData.dataTilesLayer[i + 1, j];
                bool tileC = LevelData.dataTilesLayer[i, j + 1];
                bool tileD = LevelData.dataTilesLayer[i + 1, j + 1];

                // Fifteen of the sixteen flag patterns are handled, each using a different prefab
                // index from 0 to 14, so levelPrefabs needs at least 15 entries. When all four
                // flags are false, no branch runs and tilesLayer[i,j] is left unchanged.
                if (tileA && !tileB && tileC && tileD)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[4], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    // Adding 32 places the tile on the corner shared by the four cells. For
                    // example, i=2, j=3 gives (160,224), with depth from GlobalData.calcZ(i,j).
                    tilesLayer[i, j].transform.position = new Vector3((i * 64) + 32, (j * 64) + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
                }
                else if (!tileA && tileB && tileC && tileD)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[5], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3((i * 64) + 32, (j * 64) + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
                }
                else if (tileA && tileB && !tileC && tileD)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[6], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3((i * 64) + 32, (j * 64) + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
                }
                else if (tileA && tileB && tileC && !tileD)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[7], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3((i * 64) + 32, (j * 64) + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
                }
                else if (!tileA && !tileB && tileC && !tileD)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[2], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3((i * 64) + 32, (j * 64) + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
                }
                else if (!tileA && !tileB && !tileC && tileD)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[1], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3((i * 64) + 32, (j * 64) + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
                }
                else if (!tileA && tileB && !tileC && !tileD)
                {

                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[0], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3((i * 64) + 32, (j * 64) + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
                }
                else if (tileA && !tileB && !tileC && !tileD)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[3], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3((i * 64) + 32, (j * 64) + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
                }
                else if (tileA && !tileB && tileC && !tileD)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[8], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3((i * 64) + 32, (j * 64) + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
                }
                else if (!tileA && !tileB && tileC && tileD)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[9], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3((i * 64) + 32, (j * 64) + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
                }
                else if (!tileA && tileB && !tileC && tileD)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[10], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3((i * 64) + 32, (j * 64) + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";

                }
                else if (tileA && tileB && !tileC && !tileD)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[11], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3((i * 64) + 32, (j * 64) + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
                }
                else if (!tileA && tileB && tileC && !tileD)
                {
                    // The two diagonal patterns get different prefabs: B with C uses 13, while A
                    // with D, just below, uses 12.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[13], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3((i * 64) + 32, (j * 64) + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
                }
                else if (tileA && !tileB && !tileC && tileD)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[12], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3((i * 64) + 32, (j * 64) + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
                }
                else if (tileA && tileB && tileC && tileD)
                {
                    // A block with all four flags set uses prefab 14.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[14], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3((i * 64) + 32, (j * 64) + 32, GlobalData.calcZ(i, j));
					tilesLayer[i,j].tag = "tile";
                }
            }
        }
        //End Tile instantiation from the config.
        for (int i = 0; i < GlobalData.COLUMNS - 1; i++)
        {
            for (int j = 0; j < GlobalData.ROWS - 1; j++)
            {
                // DrawWalls with 1 runs over every block of the same range as the tile loop. It
                // finishes before any DrawFireWalls call starts.
                DrawWalls(i, j, 1);
            }
        }
        //FIRE WALL
        for (int i = 0; i < GlobalData.COLUMNS - 1; i++)
        {
            for (int j = 0; j < GlobalData.ROWS - 1; j++)
            {
                // The fire-wall pass runs as its own full sweep, between the two DrawWalls passes,
                // so every block sees it only after the first pass is complete.
                DrawFireWalls(i, j, 2);
            }
        }
        for (int i = 0; i < GlobalData.COLUMNS - 1; i++)
        {
            for (int j = 0; j < GlobalData.ROWS - 1; j++)
            {
                // The last full sweep calls DrawWalls again with 3, after both earlier passes have
                // covered the whole grid.
                DrawWalls(i, j, 3);
            }
        }
    }

}
