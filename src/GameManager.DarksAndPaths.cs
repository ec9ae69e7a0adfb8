/*
 * Tracks the mouse over the board grid, traces a path from the hero to the hovered cell, and
 * reveals dark cells in a 3x3 block around a position. detectLocation snaps the mouse to the
 * 64-unit grid and writes GlobalData.boardX/boardY. When the hovered cell changes, it calls
 * TracePath, which runs PathFinder over world and fills aPathX, aPathY, aDir and toMoveNumbers.
 * testQuadDark (around the player) and testQuadDark2 (around any cell) clear dark flags, spawn
 * "shatter" effects, open revealed cells in world for path finding, and heal the hero. Both reveal
 * methods and TracePath read and write the shared LevelData layers, world and GlobalData life.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Does nothing unless the mouse lies in the allowed screen region, so the cursor, drag
    /// position and path keep their last state while the mouse is outside it.
    /// </summary>
    void detectLocation()
    {
        // The x coordinate must be below dontGo, and the y coordinate strictly between dontGo3 and
        // dontGo2.
        if (Input.mousePosition.x < this.dontGo && Input.mousePosition.y < this.dontGo2 && Input.mousePosition.y > this.dontGo3)
        {
            // Screen to world conversion goes through the TCAM object's Camera, with 1f passed as
            // the depth of the point.
            Vector3 worldPoint = this.TCAM.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1f));
            // Snaps to the nearest multiple of 64, for example worldPoint.x 150 gives 150/64 =
            // 2.34, rounded to 2, so posX is 128.
            this.posX = (float)(Mathf.RoundToInt(worldPoint.x / 64f) * 64);
            this.posY = (float)(Mathf.RoundToInt(worldPoint.y / 64f) * 64);
            // Grid indices come from the snapped world position, so 128 becomes boardX 2.
            GlobalData.boardX = Mathf.RoundToInt(this.posX / 64f);
            GlobalData.boardY = Mathf.RoundToInt(this.posY / 64f);
            // cellX/cellY are clamped to the full board so they can index dataFullLayer, for
            // example boardX 25 on a 20-column board gives cellX 19.
            int cellX = Mathf.Clamp(GlobalData.boardX, 0, GlobalData.COLUMNS - 1);
            int cellY = Mathf.Clamp(GlobalData.boardY, 0, GlobalData.ROWS - 1);
            // boardX/boardY are then clamped off the outer ring, giving 1..COLUMNS-2. In the same
            // example boardX becomes 18, so path targets never sit on the border cells.
            GlobalData.boardX = Mathf.Clamp(GlobalData.boardX, 1, GlobalData.COLUMNS - 2);
            GlobalData.boardY = Mathf.Clamp(GlobalData.boardY, 1, GlobalData.ROWS - 2);
            // The cursor uses the unclamped posX/posY, so it can be drawn over a border cell while
            // boardX/boardY point one cell inward.
            this.cursor.SetActive(true);
            this.cursor.transform.position = new Vector3(this.posX, this.posY, 0f);
            // Dragging only follows the mouse over cells that dataFullLayer marks as not full.
            // Over full cells the dragged object stays where it was last placed.
            if (!LevelData.dataFullLayer[cellX, cellY])
            {
                if (GlobalData.moveState)
                {
                    // While moveState is on, the dragged object and detectedObject take the
                    // snapped cell position and the cursor is hidden in their place.
                    this.toMove.transform.position = new Vector3(this.posX, this.posY, 0f);
                    this.detectedObject.transform.position = new Vector3(this.posX, this.posY, 0f);
                    this.cursor.SetActive(false);
                    // toMove is then shifted 16 units right and up from the snapped point, so for
                    // posX 128 and posY 64 it ends at (144, 80). detectedObject stays at (128,
                    // 64).
                    float movedX = this.toMove.transform.position.x + 16f;
                    float movedY = this.toMove.transform.position.y + 16f;
                    float movedZ = this.toMove.transform.position.z;
                    this.toMove.transform.position = new Vector3(movedX, movedY, movedZ);
                }
            }
            // Builds a key by appending boardY's digits to boardX's, for example boardX 3 and
            // boardY 7 give "37". The path is rebuilt only when this key differs from the previous
            // one, so a still mouse does not respawn the dots every call.
            this.actualPos = string.Empty + GlobalData.boardX + GlobalData.boardY;
            if (this.actualPos != this.oldPos)
            {
                // Old dots are removed whenever the key changes, even when cantRun then blocks the
                // retrace, so no path is shown while cantRun is set.
                this.DestroyTagObjects("path");
                if(!cantRun)
                    this.TracePath();
            }
            // Stores the current key for the next call's comparison; it always equals actualPos
            // here.
            this.oldPos = string.Empty + GlobalData.boardX + GlobalData.boardY;
        }
    }

    /// <summary>
    /// Reveals the player's cell and its eight neighbours in a fixed order: the centre, left,
    /// right, then the row below from left to right, then the row above. Each cell goes through
    /// identical blocks, and only this method applies the one-time fire damage, sums the healing
    /// and plays the healing sound.
    /// </summary>
    void testQuadDark()
    {
        int playerPosX = GlobalData.PlayerPosX;
        int playerPosY = GlobalData.PlayerPosY;
        int left = playerPosX - 1;
        int right = playerPosX + 1;
        int below = playerPosY - 1;
        int above = playerPosY + 1;
        int healed = 0;
        bool discovered = false;
        // One-shot fire damage for the dungeon zone, from row DUNGEON_ZONE - 1 and column 0. It is
        // applied before any heal check, so the heals in the same call can recover it.
        if (this.firstFireDamages)
        {
            GlobalData.PLAYER_LIFE -= LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1, 0];
            this.firstFireDamages = false;
        }
        // A cell heals and plays the shatter effect only while its dark flag is set. The flag is
        // cleared below, so each cell does this once.
        if (LevelData.dataDarksLayer[playerPosX, playerPosY])
        {
            discovered = true;
            // DestroyImmediate removes the dark object at once instead of at the end of the frame.
            UnityEngine.Object.DestroyImmediate(this.darksLayer[playerPosX, playerPosY]);
            // Effect prefab 3 is created at this component's transform and then moved to the
            // cell's world position (cell index times 64) at z -4. The "shatter" tag lets it be
            // found by tag later.
            GameObject shattered = UnityEngine.Object.Instantiate(GameData.effectsPrefabs[3], base.transform.position, base.transform.rotation) as GameObject;
            shattered.transform.position = new Vector3(playerPosX * 64f, playerPosY * 64f, -4f);
            shattered.tag = "shatter";
            // The logical flag is cleared together with the visual, so later calls and
            // testQuadDark2 skip this cell.
            LevelData.dataDarksLayer[playerPosX, playerPosY] = false;
            // Parses the cell's object entry into indexValues2/values2. The entry must have at
            // least four fields, with fields 1 to 3 numeric, or the split or int.Parse throws.
            this.testValues2(playerPosX, playerPosY);
            // Uses the non-short-circuit &, so every term is evaluated. The cell is opened only if
            // it has no tile, its type is not MOB or WALL, and it is not an ITEM whose id lies in
            // 0-5, 8-15 or 28-33. For example, ITEM id 6 is opened and ITEM id 10 stays blocked.
            if (!LevelData.dataTilesLayer[playerPosX, playerPosY] & this.indexValues2[0] != "MOB" & this.indexValues2[0] != "WALL" & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 0 & this.values2[1] <= 5)) & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 8 & this.values2[1] <= 15)) & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 28 & this.values2[1] <= 33)))
            {
                // Passing false marks the position free for the path finder, as TracePath's use of
                // MarkPosition with PositionIsFree shows.
                this.world.MarkPosition(new Point3D(playerPosX, playerPosY, 0), false);
            }
            // The check uses life already raised by earlier cells in this call. With life 8, max
            // 10 and heal 1, three revealed cells heal twice: 8 to 9, then 9 to 10, then the third
            // check fails.
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
            {
                healed += LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1];
                // Adds the zone heal and clamps between -DamageTiles and max life. So life -5 with
                // heal 1 and DamageTiles 3 becomes clamp(-4, -3, max) = -3.
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], (float)(-LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1]), GlobalData.PLAYER_LIFEMAX);
                this.ModifLifeTile(playerPosX, playerPosY);
            }
        }
        // The remaining seven blocks repeat the same steps for their own neighbour cell.
        if (LevelData.dataDarksLayer[left, playerPosY])
        {
            discovered = true;
            UnityEngine.Object.DestroyImmediate(this.darksLayer[left, playerPosY]);
            GameObject shattered = UnityEngine.Object.Instantiate(GameData.effectsPrefabs[3], base.transform.position, base.transform.rotation) as GameObject;
            shattered.transform.position = new Vector3(left * 64f, playerPosY * 64f, -4f);
            shattered.tag = "shatter";
            LevelData.dataDarksLayer[left, playerPosY] = false;
            this.testValues2(left, playerPosY);
            if (!LevelData.dataTilesLayer[left, playerPosY] & this.indexValues2[0] != "MOB" & this.indexValues2[0] != "WALL" & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 0 & this.values2[1] <= 5)) & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 8 & this.values2[1] <= 15)) & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 28 & this.values2[1] <= 33)))
            {
                this.world.MarkPosition(new Point3D(left, playerPosY, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
            {
                healed += LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], (float)(-LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1]), GlobalData.PLAYER_LIFEMAX);
                this.ModifLifeTile(left, playerPosY);
            }
        }
        if (LevelData.dataDarksLayer[right, playerPosY])
        {
            discovered = true;
            UnityEngine.Object.DestroyImmediate(this.darksLayer[right, playerPosY]);
            GameObject shattered = UnityEngine.Object.Instantiate(GameData.effectsPrefabs[3], base.transform.position, base.transform.rotation) as GameObject;
            shattered.transform.position = new Vector3(right * 64f, playerPosY * 64f, -4f);
            shattered.tag = "shatter";
            LevelData.dataDarksLayer[right, playerPosY] = false;
            this.testValues2(right, playerPosY);
            if (!LevelData.dataTilesLayer[right, playerPosY] & this.indexValues2[0] != "MOB" & this.indexValues2[0] != "WALL" & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 0 & this.values2[1] <= 5)) & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 8 & this.values2[1] <= 15)) & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 28 & this.values2[1] <= 33)))
            {
                this.world.MarkPosition(new Point3D(right, playerPosY, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
            {
                healed += LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], (float)(-LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1]), GlobalData.PLAYER_LIFEMAX);
                this.ModifLifeTile(right, playerPosY);
            }
        }
        if (LevelData.dataDarksLayer[left, below])
        {
            discovered = true;
            UnityEngine.Object.DestroyImmediate(this.darksLayer[left, below]);
            GameObject shattered = UnityEngine.Object.Instantiate(GameData.effectsPrefabs[3], base.transform.position, base.transform.rotation) as GameObject;
            shattered.transform.position = new Vector3(left * 64f, below * 64f, -4f);
            shattered.tag = "shatter";
            LevelData.dataDarksLayer[left, below] = false;
            this.testValues2(left, below);
            if (!LevelData.dataTilesLayer[left, below] & this.indexValues2[0] != "MOB" & this.indexValues2[0] != "WALL" & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 0 & this.values2[1] <= 5)) & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 8 & this.values2[1] <= 15)) & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 28 & this.values2[1] <= 33)))
            {
                this.world.MarkPosition(new Point3D(left, below, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
            {
                healed += LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], (float)(-LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1]), GlobalData.PLAYER_LIFEMAX);
                this.ModifLifeTile(left, below);
            }
        }
        if (LevelData.dataDarksLayer[playerPosX, below])
        {
            discovered = true;
            UnityEngine.Object.DestroyImmediate(this.darksLayer[playerPosX, below]);
            GameObject shattered = UnityEngine.Object.Instantiate(GameData.effectsPrefabs[3], base.transform.position, base.transform.rotation) as GameObject;
            shattered.transform.position = new Vector3(playerPosX * 64f, below * 64f, -4f);
            shattered.tag = "shatter";
            LevelData.dataDarksLayer[playerPosX, below] = false;
            this.testValues2(playerPosX, below);
            if (!LevelData.dataTilesLayer[playerPosX, below] & this.indexValues2[0] != "MOB" & this.indexValues2[0] != "WALL" & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 0 & this.values2[1] <= 5)) & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 8 & this.values2[1] <= 15)) & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 28 & this.values2[1] <= 33)))
            {
                this.world.MarkPosition(new Point3D(playerPosX, below, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
            {
                healed += LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], (float)(-LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1]), GlobalData.PLAYER_LIFEMAX);
                this.ModifLifeTile(playerPosX, below);
            }
        }
        if (LevelData.dataDarksLayer[right, below])
        {
            discovered = true;
            UnityEngine.Object.DestroyImmediate(this.darksLayer[right, below]);
            GameObject shattered = UnityEngine.Object.Instantiate(GameData.effectsPrefabs[3], base.transform.position, base.transform.rotation) as GameObject;
            shattered.transform.position = new Vector3(right * 64f, below * 64f, -4f);
            shattered.tag = "shatter";
            LevelData.dataDarksLayer[right, below] = false;
            this.testValues2(right, below);
            if (!LevelData.dataTilesLayer[right, below] & this.indexValues2[0] != "MOB" & this.indexValues2[0] != "WALL" & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 0 & this.values2[1] <= 5)) & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 8 & this.values2[1] <= 15)) & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 28 & this.values2[1] <= 33)))
            {
                this.world.MarkPosition(new Point3D(right, below, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
            {
                healed += LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], (float)(-LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1]), GlobalData.PLAYER_LIFEMAX);
                this.ModifLifeTile(right, below);
            }
        }
        if (LevelData.dataDarksLayer[left, above])
        {
            discovered = true;
            UnityEngine.Object.DestroyImmediate(this.darksLayer[left, above]);
            GameObject shattered = UnityEngine.Object.Instantiate(GameData.effectsPrefabs[3], base.transform.position, base.transform.rotation) as GameObject;
            shattered.transform.position = new Vector3(left * 64f, above * 64f, -4f);
            shattered.tag = "shatter";
            LevelData.dataDarksLayer[left, above] = false;
            this.testValues2(left, above);
            if (!LevelData.dataTilesLayer[left, above] & this.indexValues2[0] != "MOB" & this.indexValues2[0] != "WALL" & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 0 & this.values2[1] <= 5)) & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 8 & this.values2[1] <= 15)) & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 28 & this.values2[1] <= 33)))
            {
                this.world.MarkPosition(new Point3D(left, above, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
            {
                healed += LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], (float)(-LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1]), GlobalData.PLAYER_LIFEMAX);
                this.ModifLifeTile(left, above);
            }
        }
        if (LevelData.dataDarksLayer[playerPosX, above])
        {
            discovered = true;
            UnityEngine.Object.DestroyImmediate(this.darksLayer[playerPosX, above]);
            GameObject shattered = UnityEngine.Object.Instantiate(GameData.effectsPrefabs[3], base.transform.position, base.transform.rotation) as GameObject;
            shattered.transform.position = new Vector3(playerPosX * 64f, above * 64f, -4f);
            shattered.tag = "shatter";
            LevelData.dataDarksLayer[playerPosX, above] = false;
            this.testValues2(playerPosX, above);
            if (!LevelData.dataTilesLayer[playerPosX, above] & this.indexValues2[0] != "MOB" & this.indexValues2[0] != "WALL" & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 0 & this.values2[1] <= 5)) & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 8 & this.values2[1] <= 15)) & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 28 & this.values2[1] <= 33)))
            {
                this.world.MarkPosition(new Point3D(playerPosX, above, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
            {
                healed += LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], (float)(-LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1]), GlobalData.PLAYER_LIFEMAX);
                this.ModifLifeTile(playerPosX, above);
            }
        }
        if (LevelData.dataDarksLayer[right, above])
        {
            discovered = true;
            UnityEngine.Object.DestroyImmediate(this.darksLayer[right, above]);
            GameObject shattered = UnityEngine.Object.Instantiate(GameData.effectsPrefabs[3], base.transform.position, base.transform.rotation) as GameObject;
            shattered.transform.position = new Vector3(right * 64f, above * 64f, -4f);
            shattered.tag = "shatter";
            LevelData.dataDarksLayer[right, above] = false;
            this.testValues2(right, above);
            if (!LevelData.dataTilesLayer[right, above] & this.indexValues2[0] != "MOB" & this.indexValues2[0] != "WALL" & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 0 & this.values2[1] <= 5)) & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 8 & this.values2[1] <= 15)) & !(this.indexValues2[0] == "ITEM" & (this.values2[1] >= 28 & this.values2[1] <= 33)))
            {
                this.world.MarkPosition(new Point3D(right, above, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
            {
                healed += LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], (float)(-LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1]), GlobalData.PLAYER_LIFEMAX);
                this.ModifLifeTile(right, above);
            }
        }
        // The healing sound needs some heal this call and nothurt still true. nothurt is reset to
        // true at the end, so a false set elsewhere mutes the heal sound for exactly one call.
        if (healed != 0 & this.nothurt)
        {
            AudioController.Play("HealingTile");
        }
        // A single discover sound plays however many of the nine cells were revealed.
        if (discovered)
        {
            AudioController.Play("DiscoverDark");
        }
        this.nothurt = true;
    }

    /// <summary>
    /// Splits the cell's object entry with chArray and parses fields 1 to 3 into values[1..3].
    /// Field 0 stays a string in indexValues, and values[0] is not written.
    /// </summary>
    void testValues(int x, int y)
    {
        // The entry needs at least four separated fields, or indexing indexValues throws.
        indexValues = LevelData.dataObjectsLayer[x, y].Split(chArray);
        values[1] = int.Parse(indexValues[1]);
        values[2] = int.Parse(indexValues[2]);
        values[3] = int.Parse(indexValues[3]);
    }

    /// <summary>
    /// Same parsing as testValues, but into indexValues2/values2, so the reveal code does not
    /// overwrite indexValues/values that other code may still be holding.
    /// </summary>
    void testValues2(int x, int y)
    {
        indexValues2 = LevelData.dataObjectsLayer[x, y].Split(chArray);
        values2[1] = int.Parse(indexValues2[1]);
        values2[2] = int.Parse(indexValues2[2]);
        values2[3] = int.Parse(indexValues2[3]);
    }

    /// <summary>
    /// Only splits the entry and parses nothing, so it does not throw on entries whose later fields
    /// are missing or not numeric.
    /// </summary>
    void testIndex(int x, int y)
    {
        indexTest = LevelData.dataObjectsLayer[x, y].Split(chArray);
    }

    /// <summary>
    /// Destroy in Unity is deferred to the end of the current frame, so the tagged objects can
    /// still be found by tag until then.
    /// </summary>
    void DestroyTagObjects(string tag)
    {
        foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
        {
            Destroy(go);
        }
    }

    /// <summary>
    /// Traces the path from the hero to the cell under the cursor (boardX, boardY). The target
    /// itself counts as free, so walls, mobs and items can be reached. aPathX/aPathY hold the
    /// cells from the hero (index 0) to the target; toMoveNumbers is the number of steps.
    /// </summary>
    void TracePath()
    {
        // Resetting first means a failed search leaves empty lists and zero steps. aMobX/aMobY are
        // cleared here and not refilled by this method.
        aPathX.Clear();
        aPathY.Clear();
        aDir.Clear();
        aMobX.Clear();
        aMobY.Clear();
        toMoveNumbers = 0;
        DestroyTagObjects("path");

        // The target is the clamped hovered cell, never a border cell.
        Point3D target = new Point3D(GlobalData.boardX, GlobalData.boardY, 0);
        // The target's blocked state is recorded before it is temporarily opened, so it can be
        // restored after the search.
        bool targetBlocked = !world.PositionIsFree(target);
        // A dark target is not opened, so a blocked cell still hidden in darkness yields no path.
        if (!LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY]) world.MarkPosition(target, false);
        pathFound = PathFinder.FindPath(world, new Point3D(GlobalData.PlayerPosX, GlobalData.PlayerPosY, 0), target);
        // Re-blocks the target only if it was blocked before, leaving the world grid as it was
        // before the search.
        if (targetBlocked) world.MarkPosition(target, true);
        // On failure the method returns before any dots are spawned, with the lists already
        // cleared.
        if (pathFound == null) return;

        // Walks the SearchNode chain through next until it ends.
        for (SearchNode n = pathFound; n != null; n = n.next)
        {
            aPathX.Add(n.position.X);
            aPathY.Add(n.position.Y);
            if (n.next != null)
            {
                // 0 up, 1 down, 2 right, 3 left
                int dx = n.next.position.X - n.position.X;
                int dy = n.next.position.Y - n.position.Y;
                // dy is tested first, so a step that changes both axes is recorded as up or down.
                // For example, (3,3) to (4,3) has dy 0 and dx 1, giving 2. aDir ends one shorter
                // than aPathX, and aDir[i] is the move from cell i to cell i+1.
                aDir.Add(dy > 0 ? 0 : dy < 0 ? 1 : dx > 0 ? 2 : 3);
            }
        }
        // The step count excludes the start cell, so a 4-cell path gives 3 steps.
        toMoveNumbers = aPathX.Count - 1;

        // Starting at 1 puts no dot on the start cell. The prefab is loaded from Resources on each
        // iteration.
        for (int i = 1; i < aPathX.Count; i++)
        {
            GameObject dot = Instantiate(Resources.Load("Prefabs/GameUI/PathDot") as GameObject, transform.position, transform.rotation) as GameObject;
            // Dots sit at z -3, a different depth from the shatter effects at -4. Name and tag
            // carry the cell so DestroyTagObjects("path") can remove them all.
            dot.transform.position = new Vector3(aPathX[i] * 64, aPathY[i] * 64, -3);
            dot.name = "path_" + aPathX[i] + "_" + aPathY[i];
            dot.tag = "path";
        }
    }

    /// <summary>
    /// Reveals the 3x3 area around a path cell without moving the hero.
    /// </summary>
    void goPlace(int movex, int movey)
    {
        testQuadDark2(movex, movey);
    }

    /// <summary>
    /// testQuadDark around (goX, goY): each dark cell of the 3x3 block is revealed, opened for the
    /// path finding when nothing stands on it, and heals the hero while below max life.
    /// </summary>
    void testQuadDark2(int goX, int goY)
    {
        bool discovered = false;
        // Visits columns from left to right, and each column from bottom to top. goX±1 and goY±1
        // must lie inside the layer arrays.
        for (int x = goX - 1; x <= goX + 1; x++)
        {
            for (int y = goY - 1; y <= goY + 1; y++)
            {
                // Already revealed cells are skipped, so repeated calls over overlapping blocks
                // reveal and heal each cell only once.
                if (!LevelData.dataDarksLayer[x, y]) continue;
                discovered = true;
                UnityEngine.Object.DestroyImmediate(this.darksLayer[x, y]);
                GameObject shattered = UnityEngine.Object.Instantiate(GameData.effectsPrefabs[3], base.transform.position, base.transform.rotation) as GameObject;
                shattered.transform.position = new Vector3(x * 64f, y * 64f, -4f);
                shattered.tag = "shatter";
                LevelData.dataDarksLayer[x, y] = false;
                this.testValues2(x, y);
                // Applies the same opening rule as testQuadDark, but with short-circuit && and the
                // three item id ranges merged.
                if (!LevelData.dataTilesLayer[x, y] && this.indexValues2[0] != "MOB" && this.indexValues2[0] != "WALL" && !(this.indexValues2[0] == "ITEM" && ((this.values2[1] >= 0 && this.values2[1] <= 5) || (this.values2[1] >= 8 && this.values2[1] <= 15) || (this.values2[1] >= 28 && this.values2[1] <= 33))))
                {
                    this.world.MarkPosition(new Point3D(x, y, 0), false);
                }
                // No total is kept here, so healing through this method plays no healing sound.
                // The clamp works as in testQuadDark, for example life 9 with heal 2 and max 10
                // becomes 10.
                if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
                {
                    GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], (float)(-LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1]), GlobalData.PLAYER_LIFEMAX);
                    this.ModifLifeTile(x, y);
                }
            }
        }
        // Plays at most one discover sound per call, whatever the number of cells revealed.
        if (discovered)
        {
            AudioController.Play("DiscoverDark");
        }
    }
}
