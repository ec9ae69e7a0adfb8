using UnityEngine;
using System.Collections.Generic;

public partial class GameManagerRPG : MonoBehaviour
{
    // Sets tiles according to the tilemap, then draws the borders around all tiles, finally it draws the walls.
    public void InitTiles()
    {
        // Called before any LevelData arrays below are read.
        LevelData.InitBoard();

        // The floor is only built in visualization mode 1; in other modes no floor objects are
        // created.
        if (GlobalData.VISUALIZATION_MODE == 1)
        {
            bool toggle = false;
            // This is a bag of 16: colors 0 to 4 three times each and color 5 once. Drawing
            // without replacement and refilling when empty keeps every run of 16 floor tiles to
            // that mix. The bag carries over from one column to the next.
            List<int> colors = new List<int> { 0, 1, 2, 3, 4, 5, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4 };
            // Only interior cells get a floor; column 0, column COLUMNS - 1, row 0 and row ROWS -
            // 1 stay empty.
            for (int x = 1; x < GlobalData.COLUMNS - 1; x++)
            {
                for (int y = 1; y < GlobalData.ROWS - 1; y++)
                {
                    int index = rand.Next(colors.Count);
                    floorLayer[x, y] = Instantiate(LevelData.floorColorPrefabs[colors[index]], transform.position, transform.rotation) as GameObject;
                    floorLayer[x, y].name = "floor_" + x + "_" + y;
                    floorLayer[x, y].transform.position = new Vector3(x * 64, y * 64, 100);

                    if (toggle)
                        floorLayer[x, y].GetComponent<tk2dSprite>().color = new Color(0.5f, 0.5f, 0.5f, 1);

                    toggle = !toggle;

                    floorLayer[x, y].tag = "floor";
                    colors.RemoveAt(index);

                    if (colors.Count == 0)
                        colors = new List<int> { 0, 1, 2, 3, 4, 5, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4 };
                }
                // Each column flips toggle ROWS - 2 times. This extra flip makes the next column
                // start on the opposite shade when that count is even, which gives a checker
                // pattern.
                toggle = !toggle;
            }
        }

        // Tiles sit on the corners between cells, so the loop stops one short of COLUMNS and ROWS
        // to keep x + 1 and y + 1 inside dataTilesLayer.
        for (int x = 0; x < GlobalData.COLUMNS - 1; x++)
        {
            for (int y = 0; y < GlobalData.ROWS - 1; y++)
            {
                bool a = LevelData.dataTilesLayer[x, y];
                bool b = LevelData.dataTilesLayer[x + 1, y];
                bool c = LevelData.dataTilesLayer[x, y + 1];
                bool d = LevelData.dataTilesLayer[x + 1, y + 1];

                // Bits a, b, c and d are cells (x,y), (x+1,y), (x,y+1) and (x+1,y+1). Each of the
                // 15 non-empty patterns maps to one levelPrefabs index. When all four are false
                // nothing is placed and tilesLayer[x, y] is left untouched.
                if (a && !b && c && d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[4], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    // The +32 offset puts the piece on the corner shared by four floor cells; x =
                    // 2, y = 3 gives (160, 224).
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (!a && b && c && d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[5], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (a && b && !c && d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[6], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (a && b && c && !d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[7], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (!a && !b && c && !d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[2], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (!a && !b && !c && d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[1], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (!a && b && !c && !d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[0], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (a && !b && !c && !d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[3], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (a && !b && c && !d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[8], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (!a && !b && c && d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[9], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (!a && b && !c && d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[10], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";

                    tilesLayer[x, y].tag = "tile";
                }
                else if (a && b && !c && !d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[11], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (!a && b && c && !d)
                {
                    // Prefab indices do not follow branch order here: b and c take 13, while a and
                    // d below take 12.
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[13], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
				}
                else if (a && !b && !c && d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[12], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (a && b && c && d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[14], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
            }
        }

        // The passes run as walls, then fire walls, then walls again, each over the whole board
        // before the next starts. They use the same x and y range as the tile pass.
        for (int x = 0; x < GlobalData.COLUMNS - 1; x++)
        {
            for (int y = 0; y < GlobalData.ROWS - 1; y++)
            {
                DrawWalls(x, y, 1);
            }
        }

		for (int x = 0; x < GlobalData.COLUMNS - 1; x++)
		{
			for (int y = 0; y < GlobalData.ROWS - 1; y++)
			{
				DrawFireWalls(x, y, 2);
			}
		}

        for (int x = 0; x < GlobalData.COLUMNS - 1; x++)
        {
            for (int y = 0; y < GlobalData.ROWS - 1; y++)
            {
                DrawWalls(x, y, 3);
            }
        }
    }
}
