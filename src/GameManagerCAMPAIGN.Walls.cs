/*
 * Turns the wall codes in LevelData.dataSpecialTilesLayer into placed prefab instances. For each
 * grid cell it picks one of fifteen shapes, based on which corners of a 2x2 sample equal the
 * requested wall value. DrawWalls handles one cell and keeps the new object only in the scene,
 * tagged "wall". DrawQuadWalls repeats the same test for the four cells whose samples share one
 * map entry, storing each object in fireLayer and tagging it "tile". Both methods use the same
 * prefab base, pixel shift and depth rule for each wall value, so any change to the shape table or
 * to positioning has to be made in both to keep them matching.
 */
using UnityEngine;

public partial class GameManagerCAMPAIGN : MonoBehaviour {


    /// <summary>
    /// Rebuilds every cell whose 2x2 sample contains the map entry (valueX, valueY): the loops
    /// visit cells (valueX-1, valueY-1) through (valueX, valueY), and each of those samples reaches
    /// that entry. Reads run from valueX-1 to valueX+1 and from valueY-1 to valueY+1. So valueX and
    /// valueY must be at least 1, and valueX+1 and valueY+1 must be valid indices; otherwise the
    /// array access throws IndexOutOfRangeException.
    /// </summary>
    void DrawQuadWalls(int valueX, int valueY, int valueWall) {

        // offsetFire is the index in LevelData.levelPrefabs of the first of fifteen consecutive
        // variants for this wall value; movingFireX and movingFireY nudge the placed piece by a
        // few pixels.
        int offsetFire = 15;
        int movingFireX = 0, movingFireY = 0;

        // The flags record which corners of the current 2x2 sample hold valueWall: p11 is (i, j),
        // p12 is (i+1, j), p21 is (i, j+1) and p22 is (i+1, j+1).
        bool p11 = false;
        bool p12 = false;
        bool p21 = false;
        bool p22 = false;

        // Values 1, 2 and 3 use prefab blocks starting at 15, 30 and 45, with shifts of (0, 0),
        // (2, -2) and (4, -4). Any other value keeps the defaults above, so it gets the value-1
        // prefabs, no shift and the calcZ1 depth, while its name still carries the value passed
        // in. Example: valueWall 2 at cell (3, 5) lands at x = 3*64+32+2 = 226, y = 5*64+32-2 =
        // 350.
        if (valueWall == 1) { offsetFire = 15; movingFireX = 0; movingFireY = 0; }
        else if (valueWall == 2) { offsetFire = 30; movingFireX = 2; movingFireY = -2; }
        else if (valueWall == 3) { offsetFire = 45; movingFireX = 4; movingFireY = -4; }

        // Both loop bounds are exclusive, so each loop runs exactly twice and four cells are
        // visited.
        for (int i = valueX - 1; i < valueX + 1; i++)
        {
            for (int j = valueY - 1; j < valueY + 1; j++)
            {

                // All four flags are recomputed for every cell, so nothing carries over from the
                // previous sample.
                if (LevelData.dataSpecialTilesLayer[i, j] == valueWall) p11 = true; else p11 = false;
                if (LevelData.dataSpecialTilesLayer[i + 1, j] == valueWall) p12 = true; else p12 = false;
                if (LevelData.dataSpecialTilesLayer[i, j + 1] == valueWall) p21 = true; else p21 = false;
                if (LevelData.dataSpecialTilesLayer[i + 1, j + 1] == valueWall) p22 = true; else p22 = false;

                // The fifteen branches cover every pattern with at least one match, each with its
                // own offset. Single corners p12, p22, p21, p11 take 0 to 3. Three-corner patterns
                // missing p12, p11, p21, p22 take 4 to 7. The pairs p11+p21, p21+p22, p12+p22,
                // p11+p12 take 8 to 11. The diagonals p11+p22 and p12+p21 take 12 and 13, and a
                // full sample takes 14. When no corner matches, no branch runs and fireLayer[i, j]
                // is left as it was.
                if (p11 && !p12 && p21 && p22)
                {
                    // The object is created at the manager's own position and rotation and then
                    // moved, so it keeps the manager's rotation.
                    fireLayer[i, j] = Instantiate(LevelData.levelPrefabs[offsetFire + 4], transform.position, transform.rotation) as GameObject;
                    fireLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    // Cells are 64 pixels wide, so i*64+32 is the cell centre before the shift.
                    // Pieces for value 3 get a fixed z of 99 instead of the depth
                    // GlobalData.calcZ1 gives for the cell.
                    if (valueWall != 3) fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, GlobalData.calcZ1(i, j));
                    else fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, 99);
                    // Pieces made here are tagged "tile", while DrawWalls tags the same shapes
                    // "wall".
                    fireLayer[i, j].tag = "tile";
                }
                else if (!p11 && p12 && p21 && p22)
                {
                    // Every corner but (i, j) matches: offset 5, e.g. prefab 20 for wall value 1.
                    fireLayer[i, j] = Instantiate(LevelData.levelPrefabs[offsetFire + 5], transform.position, transform.rotation) as GameObject;
                    fireLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall != 3) fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, GlobalData.calcZ1(i, j));
                    else fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, 99);
                    fireLayer[i, j].tag = "tile";
                }
                else if (p11 && p12 && !p21 && p22)
                {
                    fireLayer[i, j] = Instantiate(LevelData.levelPrefabs[offsetFire + 6], transform.position, transform.rotation) as GameObject;
                    fireLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall != 3) fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, GlobalData.calcZ1(i, j));
                    else fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, 99);
                    fireLayer[i, j].tag = "tile";
                }
                else if (p11 && p12 && p21 && !p22)
                {
                    // Every corner but (i+1, j+1) matches: offset 7.
                    fireLayer[i, j] = Instantiate(LevelData.levelPrefabs[offsetFire + 7], transform.position, transform.rotation) as GameObject;
                    fireLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall != 3) fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, GlobalData.calcZ1(i, j));
                    else fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, 99);
                    fireLayer[i, j].tag = "tile";
                }
                else if (!p11 && !p12 && p21 && !p22)
                {
                    // Only the (i, j+1) corner matches: offset 2.
                    fireLayer[i, j] = Instantiate(LevelData.levelPrefabs[offsetFire + 2], transform.position, transform.rotation) as GameObject;
                    fireLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall != 3) fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, GlobalData.calcZ1(i, j));
                    else fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, 99);
                    fireLayer[i, j].tag = "tile";
                }
                else if (!p11 && !p12 && !p21 && p22)
                {
                    fireLayer[i, j] = Instantiate(LevelData.levelPrefabs[offsetFire + 1], transform.position, transform.rotation) as GameObject;
                    fireLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall != 3) fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, GlobalData.calcZ1(i, j));
                    else fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, 99);
                    fireLayer[i, j].tag = "tile";
                }
                else if (!p11 && p12 && !p21 && !p22)
                {
                    // Only the (i+1, j) corner matches: offset 0, the first prefab of the block.
                    fireLayer[i, j] = Instantiate(LevelData.levelPrefabs[offsetFire + 0], transform.position, transform.rotation) as GameObject;
                    fireLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall != 3) fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, GlobalData.calcZ1(i, j));
                    else fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, 99);
                    fireLayer[i, j].tag = "tile";
                }
                else if (p11 && !p12 && !p21 && !p22)
                {
                    fireLayer[i, j] = Instantiate(LevelData.levelPrefabs[offsetFire + 3], transform.position, transform.rotation) as GameObject;
                    fireLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall != 3) fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, GlobalData.calcZ1(i, j));
                    else fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, 99);
                    fireLayer[i, j].tag = "tile";
                }
                else if (p11 && !p12 && p21 && !p22)
                {
                    // Both i-column corners match and the i+1 column is clear: offset 8.
                    fireLayer[i, j] = Instantiate(LevelData.levelPrefabs[offsetFire + 8], transform.position, transform.rotation) as GameObject;
                    fireLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall != 3) fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, GlobalData.calcZ1(i, j));
                    else fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, 99);
                    fireLayer[i, j].tag = "tile";
                }
                else if (!p11 && !p12 && p21 && p22)
                {
                    // Only the j+1 row matches: offset 9.
                    fireLayer[i, j] = Instantiate(LevelData.levelPrefabs[offsetFire + 9], transform.position, transform.rotation) as GameObject;
                    fireLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall != 3) fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, GlobalData.calcZ1(i, j));
                    else fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, 99);
                    fireLayer[i, j].tag = "tile";
                }
                else if (!p11 && p12 && !p21 && p22)
                {
                    fireLayer[i, j] = Instantiate(LevelData.levelPrefabs[offsetFire + 10], transform.position, transform.rotation) as GameObject;
                    fireLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall != 3) fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, GlobalData.calcZ1(i, j));
                    else fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, 99);
                    fireLayer[i, j].tag = "tile";
                }
                else if (p11 && p12 && !p21 && !p22)
                {
                    // Only the j row matches: offset 11.
                    fireLayer[i, j] = Instantiate(LevelData.levelPrefabs[offsetFire + 11], transform.position, transform.rotation) as GameObject;
                    fireLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall != 3) fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, GlobalData.calcZ1(i, j));
                    else fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, 99);
                    fireLayer[i, j].tag = "tile";
                }
                else if (!p11 && p12 && p21 && !p22)
                {
                    // Anti-diagonal pair (i+1, j) and (i, j+1): offset 13, placed before offset 12
                    // in the branch order, which has no effect since the patterns cannot overlap.
                    fireLayer[i, j] = Instantiate(LevelData.levelPrefabs[offsetFire + 13], transform.position, transform.rotation) as GameObject;
                    fireLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall != 3) fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, GlobalData.calcZ1(i, j));
                    else fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, 99);
                    fireLayer[i, j].tag = "tile";
                }
                else if (p11 && !p12 && !p21 && p22)
                {
                    fireLayer[i, j] = Instantiate(LevelData.levelPrefabs[offsetFire + 12], transform.position, transform.rotation) as GameObject;
                    fireLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall != 3) fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, GlobalData.calcZ1(i, j));
                    else fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, 99);
                    fireLayer[i, j].tag = "tile";
                }
                else if (p11 && p12 && p21 && p22)
                {
                    // Full sample: offset 14. For value 3 this is prefab 59, the highest index
                    // either method can reach, so LevelData.levelPrefabs needs at least 60
                    // entries.
                    fireLayer[i, j] = Instantiate(LevelData.levelPrefabs[offsetFire + 14], transform.position, transform.rotation) as GameObject;
                    fireLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall != 3) fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, GlobalData.calcZ1(i, j));
                    else fireLayer[i, j].transform.position = new Vector3(i * 64 + 32 + movingFireX, j * 64 + 32 + movingFireY, 99);
                    fireLayer[i, j].tag = "tile";
                }

            }
        }

    }

    /// <summary>
    /// Places the piece for cell (x, y) alone, from its 2x2 sample of dataSpecialTilesLayer. It
    /// reads (x, y) through (x+1, y+1), so x and y must be non-negative and x+1 and y+1 valid
    /// indices. The new object is held only in the local item and is not stored anywhere by this
    /// method. It can be found afterwards by its name "wall{value}_{x}_{y}" or its "wall" tag, and
    /// each call creates another object even if the cell already has one.
    /// </summary>
    void DrawWalls(int x, int y, int valueWall)
    {

        // draw walls


        int offsetFire = 15;
        // Same per-value prefab base and pixel shift as in DrawQuadWalls; the table below must
        // match that method's.
        int movingFireX = 0, movingFireY = 0;

        // p11 is (x, y), p12 is (x+1, y), p21 is (x, y+1) and p22 is (x+1, y+1); each is true only
        // when that entry equals valueWall exactly.
        bool p11 = false;
        bool p12 = false;
        bool p21 = false;
        bool p22 = false;



        // Values other than 1, 2 and 3 fall through with offset 15 and no shift. Example:
        // valueWall 3 at (0, 0) lands at (36, 28) with z = 99.
        if (valueWall == 1) { offsetFire = 15; movingFireX = 0; movingFireY = 0; }
        else if (valueWall == 2) { offsetFire = 30; movingFireX = 2; movingFireY = -2; }
        else if (valueWall == 3) { offsetFire = 45; movingFireX = 4; movingFireY = -4; }

        // The flags are set from the map once, before any branch is chosen.
        if (LevelData.dataSpecialTilesLayer[x, y]== valueWall) p11 = true; else p11 = false;
        if (LevelData.dataSpecialTilesLayer[x + 1, y] == valueWall) p12 = true; else p12 = false;
        if (LevelData.dataSpecialTilesLayer[x, y + 1] == valueWall) p21 = true; else p21 = false;
        if (LevelData.dataSpecialTilesLayer[x + 1, y + 1] == valueWall) p22 = true; else p22 = false;

        // item stays unassigned when no corner matches; in that case no branch runs and nothing is
        // created or read.
        GameObject  item;

        // Every corner but (x+1, y) matches: offset 4, e.g. prefab 34 for wall value 2.
        if (p11 && !p12 && p21 && p22)
        {

            item = Instantiate(LevelData.levelPrefabs[offsetFire + 4], transform.position, transform.rotation) as GameObject;
            item.name = "wall" + valueWall + "_" + x + "_" + y;
            // Same placement as DrawQuadWalls: cell centre x*64+32 plus the shift, with depth from
            // GlobalData.calcZ1 or a fixed 99 for value 3.
            if (valueWall != 3) item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, GlobalData.calcZ1(x, y));
            else item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, 99);
            // The "wall" tag is what separates these pieces from the "tile" pieces made by
            // DrawQuadWalls.
            item.tag = "wall";


        }
        else if (!p11 && p12 && p21 && p22)
        {

            item = Instantiate(LevelData.levelPrefabs[offsetFire + 5], transform.position, transform.rotation) as GameObject;
            item.name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall != 3) item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, GlobalData.calcZ1(x, y));
            else item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, 99);
            item.tag = "wall";

        }
        else if (p11 && p12 && !p21 && p22)
        {

            // Every corner but (x, y+1) matches: offset 6.
            item = Instantiate(LevelData.levelPrefabs[offsetFire + 6], transform.position, transform.rotation) as GameObject;
            item.name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall != 3) item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, GlobalData.calcZ1(x, y));
            else item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, 99);
            item.tag = "wall";
        }
        else if (p11 && p12 && p21 && !p22)
        {

            item = Instantiate(LevelData.levelPrefabs[offsetFire + 7], transform.position, transform.rotation) as GameObject;
            item.name = "wall" + valueWall + "_" + x + "_" + y;
                                    if (valueWall != 3) item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, GlobalData.calcZ1(x, y));
                            else item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, 99);
            item.tag = "wall";
        }
        else if (!p11 && !p12 && p21 && !p22)
        {

            // Only (x, y+1) matches: offset 2.
            item = Instantiate(LevelData.levelPrefabs[offsetFire + 2], transform.position, transform.rotation) as GameObject;
            item.name = "wall" + valueWall + "_" + x + "_" + y;
                                    if (valueWall != 3) item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, GlobalData.calcZ1(x, y));
                            else item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, 99);
            item.tag = "wall";
        }
        else if (!p11 && !p12 && !p21 && p22)
        {

            // Only (x+1, y+1) matches: offset 1.
            item = Instantiate(LevelData.levelPrefabs[offsetFire + 1], transform.position, transform.rotation) as GameObject;
            item.name = "wall" + valueWall + "_" + x + "_" + y;
                                     if (valueWall != 3) item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, GlobalData.calcZ1(x, y));
                            else item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, 99);
            item.tag = "wall";
        }
        else if (!p11 && p12 && !p21 && !p22)
        {

            item = Instantiate(LevelData.levelPrefabs[offsetFire + 0], transform.position, transform.rotation) as GameObject;
            item.name = "wall" + valueWall + "_" + x + "_" + y;
                                    if (valueWall != 3) item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, GlobalData.calcZ1(x, y));
                            else item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, 99);
            item.tag = "wall";
        }
        else if (p11 && !p12 && !p21 && !p22)
        {

            // Only (x, y) matches: offset 3.
            item = Instantiate(LevelData.levelPrefabs[offsetFire + 3], transform.position, transform.rotation) as GameObject;
            item.name = "wall" + valueWall + "_" + x + "_" + y;
                                    if (valueWall != 3) item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, GlobalData.calcZ1(x, y));
                            else item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, 99);
            item.tag = "wall";
        }
        else if (p11 && !p12 && p21 && !p22)
        {

            // The x column matches and the x+1 column is clear: offset 8.
            item = Instantiate(LevelData.levelPrefabs[offsetFire + 8], transform.position, transform.rotation) as GameObject;
            item.name = "wall" + valueWall + "_" + x + "_" + y;
                                     if (valueWall != 3) item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, GlobalData.calcZ1(x, y));
                            else item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, 99);
            item.tag = "wall";
        }
        else if (!p11 && !p12 && p21 && p22)
        {

            item = Instantiate(LevelData.levelPrefabs[offsetFire + 9], transform.position, transform.rotation) as GameObject;
            item.name = "wall" + valueWall + "_" + x + "_" + y;
                                    if (valueWall != 3) item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, GlobalData.calcZ1(x, y));
                            else item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, 99);
            item.tag = "wall";
        }
        else if (!p11 && p12 && !p21 && p22)
        {

            // The x+1 column matches and the x column is clear: offset 10.
            item = Instantiate(LevelData.levelPrefabs[offsetFire + 10], transform.position, transform.rotation) as GameObject;
            item.name = "wall" + valueWall + "_" + x + "_" + y;
                                    if (valueWall != 3) item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, GlobalData.calcZ1(x, y));
                            else item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, 99);
            item.tag = "wall";
        }
        else if (p11 && p12 && !p21 && !p22)
        {

            // The y row matches and the y+1 row is clear: offset 11.
            item = Instantiate(LevelData.levelPrefabs[offsetFire + 11], transform.position, transform.rotation) as GameObject;
            item.name = "wall" + valueWall + "_" + x + "_" + y;
                                     if (valueWall != 3) item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, GlobalData.calcZ1(x, y));
                            else item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, 99);
            item.tag = "wall";
        }
        else if (!p11 && p12 && p21 && !p22)
        {

            // Anti-diagonal (x+1, y) with (x, y+1): offset 13.
            item = Instantiate(LevelData.levelPrefabs[offsetFire + 13], transform.position, transform.rotation) as GameObject;
            item.name = "wall" + valueWall + "_" + x + "_" + y;
                                    if (valueWall != 3) item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, GlobalData.calcZ1(x, y));
                            else item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, 99);
            item.tag = "wall";
        }
        else if (p11 && !p12 && !p21 && p22)
        {

            // Diagonal (x, y) with (x+1, y+1): offset 12.
            item = Instantiate(LevelData.levelPrefabs[offsetFire + 12], transform.position, transform.rotation) as GameObject;
            item.name = "wall" + valueWall + "_" + x + "_" + y;
                                    if (valueWall != 3) item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, GlobalData.calcZ1(x, y));
                            else item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, 99);
            item.tag = "wall";
        }
        else if (p11 && p12 && p21 && p22)
        {

            // All four corners match: offset 14, the last prefab of the block, e.g. 29 for value
            // 1.
            item = Instantiate(LevelData.levelPrefabs[offsetFire + 14], transform.position, transform.rotation) as GameObject;
            item.name = "wall" + valueWall + "_" + x + "_" + y;
                                     if (valueWall != 3) item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, GlobalData.calcZ1(x, y));
                            else item.transform.position = new Vector3(x * 64 + 32 + movingFireX, y * 64 + 32 + movingFireY, 99);
            // After this tag is set the method returns; item goes out of scope while the object
            // stays in the scene.
            item.tag = "wall";
        }


    }
		
	
}
