/*
 * Builds the board's visible scene objects from the boolean grid in LevelData.dataTilesLayer.
 * InitTiles first has LevelData prepare the board. It then, only when VISUALIZATION_MODE is 1,
 * fills the interior cells with randomly drawn floor prefabs shaded in alternating cells. Next it
 * picks one tile prefab for each 2x2 window of grid values from the window's corner pattern. It
 * finishes with three grid-wide wall passes. The floorLayer and tilesLayer arrays and the static
 * rand field must already be assigned before InitTiles runs, since it indexes and calls them
 * without creating them.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using DG.Tweening;
using Random = System.Random;


public partial class GameManagerCAMPAIGN : MonoBehaviour
{
    /// <summary>
    /// Holds one tile per 2x2 window of data cells, indexed by the window's top-left cell; windows
    /// whose four corners are all false are left unassigned.
    /// </summary>
    public GameObject[,] tilesLayer;
    /// <summary>
    /// Floor objects for interior cells only; row and column 0 and the last row and column are
    /// never filled here.
    /// </summary>
    public GameObject[,] floorLayer;
    /// <summary>
    /// Static, so every instance shares one generator; InitTiles calls it but never creates it.
    /// </summary>
    static Random rand;


    public void InitTiles()
    {
        // Runs before anything reads LevelData.dataTilesLayer, so the tile loop below sees the
        // prepared board.
        LevelData.InitBoard();

        if (GlobalData.VISUALIZATION_MODE==1)
        {
            bool colored = false;
            // Draw bag of floor prefab indices: 0 to 4 appear three times each and 5 once, so in
            // each run of 16 cells prefab 5 is used exactly once.
            List<int> mlist = new List<int> { 0, 1, 2, 3, 4, 5, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4 };
            // Starts at 1 and stops before COLUMNS-1 and ROWS-1, so the border ring gets no floor.
            for (int i = 1; i < GlobalData.COLUMNS-1; i++)
            {
                for (int j = 1; j < GlobalData.ROWS-1; j++)
                {
                    // Picks a position in the bag, not a prefab index; the prefab index is the
                    // value stored there.
                    int choice = (int)rand.Next(mlist.Count);
                    // In this minizone the first bag entry is always taken, so prefabs come in bag
                    // order 0,1,2,3,4,5,0,1,2,3,4,0,1,2,3,4 and then repeat.
                    if (GlobalData.DUNGEON_MINIZONE==5)
                        choice = 0;
                    floorLayer[i, j] = Instantiate(LevelData.floorColorPrefabs[mlist[choice]], transform.position, transform.rotation) as GameObject;
                    floorLayer[i, j].name = "floor_" + i + "_" + j;
                    // Floor sits at the cell's own 64-pixel grid point with z 100.
                    floorLayer[i, j].transform.position = new Vector3(i * 64, j * 64, 100);


                    // Every other cell is drawn at half brightness.
                    if (colored)
                    {
                        floorLayer[i, j].GetComponent<tk2dSprite>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
                    }

                    // Flips once per cell, so shading alternates down a column.
                    colored = !colored;

                    floorLayer[i, j].tag = "floor";
                    // Removing the drawn entry makes this sampling without replacement; when the
                    // bag empties it is refilled with the full 16 entries.
                    mlist.RemoveAt(choice);
                    if (mlist.Count == 0)
                        mlist = new List<int> { 0, 1, 2, 3, 4, 5, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4 };
                }
                // Extra flip at each column's end; with an even interior row count, such as 4
                // cells ending unflipped, it makes the next column start opposite, giving a
                // checkerboard.
                colored = !colored;
            }
        }//end if visualization mode == 1


        // Stops one short of the last column and row because each step also reads i+1 and j+1,
        // which would otherwise go out of range.
        for (int i = 0; i < GlobalData.COLUMNS-1; i++)
            for (int j = 0; j < GlobalData.ROWS-1; j++)
            {

                // The four corners of the 2x2 window whose top-left cell is (i, j).
                bool topleft = LevelData.dataTilesLayer[i, j];
                bool topright = LevelData.dataTilesLayer[i + 1, j];
                bool botleft = LevelData.dataTilesLayer[i, j + 1];
                bool botright = LevelData.dataTilesLayer[i + 1, j + 1];



                // Each branch matches one exact corner pattern and picks one prefab; 15 of the 16
                // patterns are handled, and all-false creates nothing. For example, corners true,
                // false, true, true select prefab 4.
                if (topleft == true && topright == false && botleft == true && botright == true)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[4], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    // The +32 offset puts the tile at the shared point of the four cells it was
                    // derived from, half a 64-pixel cell from each; z comes from GlobalData.calcZ
                    // for that window.
                    tilesLayer[i, j].transform.position = new Vector3(i * 64+32, j * 64+32,GlobalData.calcZ(i,j));
                    tilesLayer[i, j].tag = "tile";

                }
                else if (topleft == false && topright == true && botleft == true && botright == true)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[5], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64+32, j * 64+32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                }
                else if (topleft == true && topright == true && botleft == false && botright == true)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[6], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                }
                else if (topleft == true && topright == true && botleft == true && botright == false)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[7], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                }
                else if (topleft == false && topright == false && botleft == true && botright == false)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[2], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                }
                else if (topleft == false && topright == false && botleft == false && botright == true)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[1], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                }
                else if (topleft == false && topright == true && botleft == false && botright == false)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[0], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                }
                else if (topleft == true && topright == false && botleft == false && botright == false)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[3], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                }
                else if (topleft == true && topright == false && botleft == true && botright == false)
                {
                    // Only the left column true selects prefab 8; the right-column-only pattern
                    // below selects 10.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[8], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                }
                else if (topleft == false && topright == false && botleft == true && botright == true)
                {
                    // Only the bottom row true selects prefab 9; the top-row-only pattern selects
                    // 11.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[9], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                }
                else if (topleft == false && topright == true && botleft == false && botright == true)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[10], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";

                    tilesLayer[i, j].tag = "tile";


                }
                else if (topleft == true && topright == true && botleft == false && botright == false)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[11], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                }
                else if (topleft == false && topright == true && botleft == true && botright == false)
                {
                    // The two diagonal patterns: top-right with bottom-left uses prefab 13, and
                    // top-left with bottom-right uses prefab 12.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[13], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                }
                else if (topleft == true && topright == false && botleft == false && botright == true)
                {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[12], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                }
                else if (topleft == true && topright == true && botleft == true && botright == true)
                {
                    // A window that is true in all four corners gets prefab 14.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[14], transform.position, transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                }


            }




        // Wall drawing runs as three full-grid passes in sequence, passing 1, 2 and 3 as the final
        // argument. Each pass covers every window before the next one begins, so later passes run
        // after all objects from earlier passes exist.
        for (int i = 0; i < GlobalData.COLUMNS-1; i++)
            for (int j = 0; j < GlobalData.ROWS-1; j++)
                DrawWalls(i, j, 1);



        // Second pass, between the two DrawWalls passes, using DrawFireWalls.
        for (int i = 0; i < GlobalData.COLUMNS-1; i++)
            for (int j = 0; j < GlobalData.ROWS-1; j++)
                DrawFireWalls(i, j, 2);


        // Final pass uses DrawWalls again with 3, after every DrawFireWalls call has finished.
        for (int i = 0; i < GlobalData.COLUMNS-1; i++)
            for (int j = 0; j < GlobalData.ROWS-1; j++)
                DrawWalls(i, j, 3);
    }

}
