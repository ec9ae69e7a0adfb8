/*
 * Runs the hero's turn on a grid of 64-pixel cells, from input to movement to monster reaction.
 * KeysTest reads keys and clicks and hands a target to GoToCell, which builds a route with
 * TracePath and FindPath and starts the WalkPath coroutine. Each step goes through movePosition
 * (cell bookkeeping, fog clearing with testQuadDark, camera), then StepEffects for fire and poison
 * and TestMobStatus for monster states. After the walk, MoveMonsters may start a fight. The
 * methods share the LevelData layers, the path lists aPathX/aPathY and the scratch buffers filled
 * by testValues and testValues2, and the inMovement flag keeps input out while a walk runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Game manager RPG.
///  Main script, dealing with most of the conditions during game. It's a monster.
/// </summary>
public partial class GameManagerRPG : MonoBehaviour 
{
	/// <summary>
	/// The game manager RPG script responsibilities :
	/// -Character controls
	/// -Camera controls
	/// -Autofind path between tiles
	/// -Discover the fog of war
	/// -Check for free nodes to connect to other pages (inner chambers, upper level, downer level)
	/// -Get all items in scrolling tiles and switch level
	/// -Check achievements conditions
	/// </summary>

	#region scripts

	#region buttons conditions

	IEnumerator WaitForButtonUpRight()
	{	
		cantClick = true;
		
		// The do-while yields before its first test, so the frame that started the coroutine is
		// never checked; cantClick stays true until a later frame reports Fire2 released.
		do{
			yield return null;
		}while(!Input.GetButtonUp("Fire2"));
		
		cantClick = false;
	}

	/// <summary>
	/// Same wait for the left button Fire1; KeysTest starts it on every click, so cantClick is
	/// raised until that click is released.
	/// </summary>
	IEnumerator WaitForButtonUp()
	{
		cantClick = true;
		
		do{
			yield return null;
		}while(!Input.GetButtonUp("Fire1"));
		
		cantClick = false;
	}

    /// <summary>
    /// Waits for the button to press
    /// </summary>
    /// <param name="hitkey">Hitkey.</param>
	IEnumerator WaitForKeyUp(string hitkey)
	{		
		// Holds cantHitKey true from the call until the named button is released in a later frame.
		cantHitKey = true;
		
		do{
			yield return null;
		}while(!Input.GetButtonUp(hitkey));
		
		cantHitKey = false;
	}

    /// <summary>
    /// Same wait as WaitForKeyUp; KeysTest passes it the name of the arrow button that triggered
    /// the step.
    /// </summary>
    IEnumerator WaitForKeyUp2(string hitkey)
    {
        cantHitKey = true;

        do
        {
            yield return null;
        } while (!Input.GetButtonUp(hitkey));

        cantHitKey = false;
    }

	#endregion

    /// <summary>
    /// Waits that the camera is set after motion
    /// </summary>
    IEnumerator WaitForCamera ()
	{
        // Waits one frame, then places the camera at the base position with z fixed at -500.
        yield return 0;

        newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500f);
        MoveToPosition(newCamPosition,smoothMove);
		
	}

	#region functions

	/// <summary>
	/// Detects the location on board, position of the cursor
	/// </summary>
	void detectLocation()
	{
		// Acts only while the mouse is inside the limits dontGo, dontGo2 and dontGo3; outside them
		// nothing changes and boardX/boardY keep their last values.
		if (Input.mousePosition.x<dontGo & Input.mousePosition.y < dontGo2 & Input.mousePosition.y > dontGo3)
		{
			Vector3 mPosition = TCAM.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1f));
			// Snaps the world point to the 64-pixel grid: x 150 gives 150/64 = 2.34, rounded to 2,
			// so posX is 128.
			posX = Mathf.RoundToInt( mPosition.x /64.0f) *64;
			posY = Mathf.RoundToInt( mPosition.y /64.0f) *64;
			
			// Two clamps are kept: a and b cover the whole board for the cursor test, while
			// boardX/boardY are kept one cell inside the border, so with 10 columns a raw index 0
			// gives a = 0 but boardX = 1.
			GlobalData.boardX = Mathf.RoundToInt(posX / 64.0f);
			GlobalData.boardY = Mathf.RoundToInt(posY / 64.0f);
			int a = Mathf.Clamp(GlobalData.boardX, 0, GlobalData.COLUMNS-1);
			int b = Mathf.Clamp(GlobalData.boardY, 0, GlobalData.ROWS-1);
			GlobalData.boardX = Mathf.Clamp(GlobalData.boardX, 1, GlobalData.COLUMNS-2);
			GlobalData.boardY = Mathf.Clamp(GlobalData.boardY, 1, GlobalData.ROWS-2);

            // The cursor is shown and moved only over cells whose full-layer flag is false;
            // elsewhere it keeps its last state.
            if (LevelData.dataFullLayer[a, b] == false)
            {
                cursor.SetActive(true);
                cursor.transform.position = new Vector3(posX, posY, 0);
            }

            // The target is keyed by the two indices joined as text; only when it differs from
            // last frame's key are the path markers removed and, unless running is blocked or a
            // fight move is pending, retraced.
            actualPos = string.Empty + GlobalData.boardX + GlobalData.boardY;

            if (actualPos != oldPos)
            {
                DestroyTagObjects("path");
                if (cantRun == false && moveToFight == false)
                {
                    TracePath();
                }
            }

            // Stored after the comparison so the next frame compares against this frame's target.
            oldPos = string.Empty + GlobalData.boardX + GlobalData.boardY;
		}
	}

	/// <summary>
	/// Tests the quad around player positions
	/// </summary>
	void testQuadDark()
	{
		// AA/BB is the hero's cell, CC/DD the columns left and right, EE/GG the rows below and
		// above; all nine cells of the block are read, so the hero must stand at least one cell
		// from every edge for the indices to stay inside the layers.
		int AA = GlobalData.PlayerPosX;
		int BB = GlobalData.PlayerPosY;
		int CC = AA-1;
		int DD = AA+1;
		int EE = BB-1;
		int GG = BB+1;

        // Heal player with green tiles

        int willheal = 0;

        bool soundmanage = false;

        // A pending first fire hit costs the zone's column-0 fire damage once, then the flag is
        // cleared; zones are numbered from 1, hence DUNGEON_ZONE - 1.
        if (firstFireDamages == true)
        {
            GlobalData.PLAYER_LIFE -= LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1, 0];
            firstFireDamages = false;
        }

        // An uncovered dark cell loses its fog object at once, lowers darkToClear by one, and gets
        // a shatter effect at z -4 tagged "shatter".
        if (LevelData.dataDarksLayer[AA,BB]==true)
		{
            soundmanage = true;

            DestroyImmediate (darksLayer[AA,BB]);
			darkToClear -=1; 
			
			GameObject shatters = Instantiate( GameData.effectsPrefabs[3], this.transform.position, this.transform.rotation ) as GameObject;
			shatters.transform.position = new Vector3(AA*64f, BB*64f, -4f);
			shatters.tag =("shatter");

            LevelData.dataDarksLayer[AA,BB] = false;

            // testValues2 loads the cell into the second buffers; the cell is marked free for
            // pathfinding only without a solid tile, a monster or a wall, and not holding an item
            // numbered 0–5, 8–15 or 28–33.
            this.testValues2(AA, BB);

            if (LevelData.dataTilesLayer[AA, BB] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && !(indexValues2[0]=="ITEM" && (values2[1] >= 0 && values2[1] <= 5)) && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15)) && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33)))
            {
                world.MarkPosition(new Point3D(AA, BB, 0), false);
            }

            // Each uncovered cell heals by the zone's HealTiles while life is below max, clamped
            // between -DamageTiles and PLAYER_LIFEMAX: life 8, max 10, heal 5 gives 10.
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
            {
                willheal += LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1]; 
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1], GlobalData.PLAYER_LIFEMAX);
                this.ModifLifeTile(AA, BB);
            }
        }
		
		// The remaining cells repeat the same steps in turn, so healing from an earlier cell
		// counts toward the below-max test of the next one.
		if (LevelData.dataDarksLayer[CC,BB]==true)
		{
            soundmanage = true;

            DestroyImmediate (darksLayer[CC,BB]);
			darkToClear -=1; 
			
			GameObject shatters = Instantiate( GameData.effectsPrefabs[3], this.transform.position, this.transform.rotation ) as GameObject;
			shatters.transform.position = new Vector3(CC*64f, BB*64f, -4f);
			shatters.tag =("shatter");

            LevelData.dataDarksLayer[CC, BB] = false;

            this.testValues2(CC, BB);

            if (LevelData.dataTilesLayer[CC, BB] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15)) && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33)))
            {
                world.MarkPosition(new Point3D(CC, BB, 0), false);
            }

            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
            {
                willheal += LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1]; 
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1], GlobalData.PLAYER_LIFEMAX);
                this.ModifLifeTile(CC, BB);
            }
		}
		if (LevelData.dataDarksLayer[DD,BB]==true)
		{
            soundmanage = true;

            DestroyImmediate (darksLayer[DD,BB]);
			darkToClear -=1; 
			
			GameObject shatters = Instantiate( GameData.effectsPrefabs[3], this.transform.position, this.transform.rotation ) as GameObject;
			shatters.transform.position = new Vector3(DD*64f, BB*64f, -4f);
			shatters.tag =("shatter");
            LevelData.dataDarksLayer[DD, BB] = false;

            this.testValues2(DD, BB);

            if (LevelData.dataTilesLayer[DD, BB] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15)) && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33)))
            {
                world.MarkPosition(new Point3D(DD, BB, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
            {
                willheal += LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1]; 
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1], GlobalData.PLAYER_LIFEMAX);
                this.ModifLifeTile(DD, BB);
            }
		}
		if (LevelData.dataDarksLayer[CC,EE]==true)
		{
            soundmanage = true;

            DestroyImmediate (darksLayer[CC,EE]);
			darkToClear -=1; 
			
			GameObject shatters = Instantiate( GameData.effectsPrefabs[3], this.transform.position, this.transform.rotation ) as GameObject;
			shatters.transform.position = new Vector3(CC*64f, EE*64f, -4f);
			shatters.tag =("shatter");
            LevelData.dataDarksLayer[CC, EE] = false;

            this.testValues2(CC, EE);

            if (LevelData.dataTilesLayer[CC, EE] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15)) && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33)))
            {
                world.MarkPosition(new Point3D(CC, EE, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
            {
                willheal += LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1]; 
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1], GlobalData.PLAYER_LIFEMAX);
                this.ModifLifeTile(CC, EE);
            }
		}
		if (LevelData.dataDarksLayer[AA,EE]==true)
		{
            soundmanage = true;

            DestroyImmediate (darksLayer[AA,EE]);
			darkToClear -=1; 
			
			GameObject shatters = Instantiate( GameData.effectsPrefabs[3], this.transform.position, this.transform.rotation ) as GameObject;
			shatters.transform.position = new Vector3(AA*64f, EE*64f, -4f);
			shatters.tag =("shatter");
            LevelData.dataDarksLayer[AA, EE] = false;

            this.testValues2(AA, EE);

            if (LevelData.dataTilesLayer[AA, EE] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15)) && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33)))
            {
                world.MarkPosition(new Point3D(AA, EE, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
            {
                willheal += LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1]; 
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1], GlobalData.PLAYER_LIFEMAX);
                this.ModifLifeTile(AA, EE);
            }
		}
		if (LevelData.dataDarksLayer[DD,EE]==true)
		{
            soundmanage = true;

            DestroyImmediate (darksLayer[DD,EE]);
			darkToClear -=1; 
			
			GameObject shatters = Instantiate( GameData.effectsPrefabs[3], this.transform.position, this.transform.rotation ) as GameObject;
			shatters.transform.position = new Vector3(DD*64f, EE*64f, -4f);
			shatters.tag =("shatter");
            LevelData.dataDarksLayer[DD, EE] = false;

            this.testValues2(DD, EE);

            if (LevelData.dataTilesLayer[DD, EE] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15)) && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33)))
            {
                world.MarkPosition(new Point3D(DD, EE, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
            {
                willheal += LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1]; 
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1], GlobalData.PLAYER_LIFEMAX);
                this.ModifLifeTile(DD, EE);
            }
		}
		if (LevelData.dataDarksLayer[CC,GG]==true)
		{
            soundmanage = true;

            DestroyImmediate (darksLayer[CC,GG]);
			darkToClear -=1; 
			
			GameObject shatters = Instantiate( GameData.effectsPrefabs[3], this.transform.position, this.transform.rotation ) as GameObject;
			shatters.transform.position = new Vector3(CC*64f, GG*64f, -4f);
			shatters.tag =("shatter");
            LevelData.dataDarksLayer[CC, GG] = false;

            this.testValues2(CC, GG);

            if (LevelData.dataTilesLayer[CC, GG] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15)) && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33)))
            {
                world.MarkPosition(new Point3D(CC, GG, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
            {
                willheal += LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1]; 
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1], GlobalData.PLAYER_LIFEMAX);
                this.ModifLifeTile(CC, GG);
            }
		}
		if (LevelData.dataDarksLayer[AA,GG]==true)
		{
            soundmanage = true;

            DestroyImmediate (darksLayer[AA,GG]);
			darkToClear -=1; 
			
			GameObject shatters = Instantiate( GameData.effectsPrefabs[3], this.transform.position, this.transform.rotation ) as GameObject;
			shatters.transform.position = new Vector3(AA*64f, GG*64f, -4f);
			shatters.tag =("shatter");
            LevelData.dataDarksLayer[AA, GG] = false;

            this.testValues2(AA, GG);

            if (LevelData.dataTilesLayer[AA, GG] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15)) && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33)))
            {
                world.MarkPosition(new Point3D(AA, GG, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
            {
                willheal += LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1], GlobalData.PLAYER_LIFEMAX);
                this.ModifLifeTile(AA, GG);
            }
		}
		if (LevelData.dataDarksLayer[DD,GG]==true)
		{
            soundmanage = true;

            DestroyImmediate (darksLayer[DD,GG]);
			darkToClear -=1; 
			
			GameObject shatters = Instantiate( GameData.effectsPrefabs[3], this.transform.position, this.transform.rotation ) as GameObject;
			shatters.transform.position = new Vector3(DD*64f, GG*64f, -4f);
			shatters.tag =("shatter");
            LevelData.dataDarksLayer[DD, GG] = false;

            this.testValues2(DD, GG);

            if (LevelData.dataTilesLayer[DD, GG] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15)) && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33)))
            {
                world.MarkPosition(new Point3D(DD, GG, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
            {
                willheal += LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1], GlobalData.PLAYER_LIFEMAX);
                this.ModifLifeTile(DD, GG);
            }
		}

        // Healing bonus on tile if needed
        if (willheal != 0 && nothurt == true)
        {
            // The healing sound needs both some healing this call and nothurt; nothurt is set back
            // to true at the end of every call.
            AudioController.Play("HealingTile"); 
        }

        if (soundmanage == true)
        {
            // Played once per call, however many cells were cleared.
            AudioController.Play("DiscoverDark");
        }
        nothurt = true;

        // Achievement 0 unlocks once darkToClear reaches zero or below and it is not yet unlocked.
        if (darkToClear<=0 && GlobalData.achievUnlock[0]==false)
		{
			unlockAchiev(0); 
		}
	}
	
	#endregion
	#endregion

	/// <summary>
	/// A null cell reads as the empty-cell string "0-0-0-1"; indexValues[0] keeps the kind ("MOB",
	/// "ITEM", "WALL", "PLAYER") and values[1..3] the parsed numbers, values[0] is never written, a
	/// failed parse writes 0, and slots past the split length keep their old numbers.
	/// </summary>
	void testValues(int x, int y)
	{
		string cell = LevelData.dataObjectsLayer[x, y] ?? "0-0-0-1";
		indexValues = cell.Split(chArray);
		for (int i = 1; i < 4 && i < indexValues.Length; i++) int.TryParse(indexValues[i], out values[i]);
	}

	/// <summary>
	/// A separate pair of buffers, so calls from testQuadDark and SetPlayerCell do not overwrite
	/// what KeysTest, GoToCell or WalkPath read from indexValues/values.
	/// </summary>
	void testValues2(int x, int y)
	{
		string cell = LevelData.dataObjectsLayer[x, y] ?? "0-0-0-1";
		indexValues2 = cell.Split(chArray);
		for (int i = 1; i < 4 && i < indexValues2.Length; i++) int.TryParse(indexValues2[i], out values2[i]);
	}

	void DestroyTagObjects(string tag)
	{
		// Unity's Destroy takes effect at the end of the frame, so the objects can still be found
		// until then.
		foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag)) Destroy(go);
	}

	// A* over the world grid, 4 directions; the goal may be blocked (a monster or an item).
	List<Point3D> FindPath(int sx, int sy, int ex, int ey)
	{
		// A goal off the board returns null at once; the start cell is not checked.
		int w = GlobalData.COLUMNS, h = GlobalData.ROWS;
		if (ex < 0 || ey < 0 || ex >= w || ey >= h) return null;
		// g holds the steps from the start (int.MaxValue for unreached), from the parent of each
		// reached cell, closed the cells already expanded.
		int[,] g = new int[w, h];
		Point3D[,] from = new Point3D[w, h];
		bool[,] closed = new bool[w, h];
		for (int i = 0; i < w; i++) for (int j = 0; j < h; j++) g[i, j] = int.MaxValue;
		List<Point3D> open = new List<Point3D> { new Point3D(sx, sy, 0) };
		g[sx, sy] = 0;
		int[] dx = { 1, -1, 0, 0 }, dy = { 0, 0, 1, -1 };
		while (open.Count > 0)
		{
			// Picks the open entry with the lowest steps plus Manhattan distance to the goal by a
			// linear scan; on a tie the earlier entry is kept.
			int best = 0;
			for (int k = 1; k < open.Count; k++)
				if (g[open[k].X, open[k].Y] + Mathf.Abs(open[k].X - ex) + Mathf.Abs(open[k].Y - ey) < g[open[best].X, open[best].Y] + Mathf.Abs(open[best].X - ex) + Mathf.Abs(open[best].Y - ey)) best = k;
			Point3D cur = open[best];
			open.RemoveAt(best);
			// On reaching the goal the parent chain is walked back to the start, whose parent is
			// null, and each cell is inserted at the front.
			if (cur.X == ex && cur.Y == ey)
			{
				List<Point3D> path = new List<Point3D>();
				for (Point3D p = cur; p != null; p = from[p.X, p.Y]) path.Insert(0, p);
				// Dropping the start leaves the first step through the goal: start (2,2), goal
				// (4,2) gives [(3,2),(4,2)]; start equal to goal gives an empty list.
				path.RemoveAt(0);
				return path;
			}
			closed[cur.X, cur.Y] = true;
			for (int d = 0; d < 4; d++)
			{
				int nx = cur.X + dx[d], ny = cur.Y + dy[d];
				if (nx < 0 || ny < 0 || nx >= w || ny >= h || closed[nx, ny]) continue;
				// Blocked cells are skipped, except the goal itself, so a path can end on a
				// monster or an item.
				if (!world.PositionIsFree(nx, ny) && !(nx == ex && ny == ey)) continue;
				// A cheaper route adds a new open entry; an older entry for the same cell stays in
				// the list.
				if (g[cur.X, cur.Y] + 1 < g[nx, ny])
				{
					g[nx, ny] = g[cur.X, cur.Y] + 1;
					from[nx, ny] = cur;
					open.Add(new Point3D(nx, ny, 0));
				}
			}
		}
		// Null means the goal cannot be reached.
		return null;
	}

	// The path from the player to the hovered cell, drawn with objects tagged "path".
	void TracePath()
	{
		// Cleared before any early return, so a failed trace leaves empty lists and moreThanOne
		// false.
		aPathX.Clear();
		aPathY.Clear();
		aDir.Clear();
		moreThanOne = false;
		// A target still under fog gets no path.
		if (LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY]) return;
		List<Point3D> path = FindPath(GlobalData.PlayerPosX, GlobalData.PlayerPosY, GlobalData.boardX, GlobalData.boardY);
		if (path == null) return;
		int px = GlobalData.PlayerPosX, py = GlobalData.PlayerPosY;
		foreach (Point3D p in path)
		{
			aPathX.Add(p.X);
			aPathY.Add(p.Y);
			// Direction of each step from the previous cell: 0 right, 1 left, 2 up, 3 down; from
			// (3,3) to (3,4) gives 2.
			aDir.Add(p.X > px ? 0 : p.X < px ? 1 : p.Y > py ? 2 : 3);
			px = p.X;
			py = p.Y;
			// One marker per step at z -1, named after its cell and tagged "path" so
			// DestroyTagObjects("path") removes the whole trace.
			GameObject mark = Instantiate(LevelData.playerPrefabs[2], transform.position, transform.rotation) as GameObject;
			mark.name = "path_" + p.X + "_" + p.Y;
			mark.transform.position = new Vector3(p.X * 64, p.Y * 64, -1);
			mark.tag = "path";
		}
		moreThanOne = aPathX.Count > 1;
	}

	// The steps the monster in fight must still walk to stand next to the player.
	void checkPath()
	{
		aMobX.Clear();
		aMobY.Clear();
		// The hero's cell is FindPath's goal, so it may be occupied; the loop drops that last
		// cell, so path [(5,3),(4,3),(3,3)] with the hero at (3,3) leaves (5,3) and (4,3). A null
		// path leaves both lists empty.
		List<Point3D> path = FindPath(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY, GlobalData.PlayerPosX, GlobalData.PlayerPosY);
		if (path == null) return;
		for (int i = 0; i < path.Count - 1; i++)
		{
			aMobX.Add(path[i].X);
			aMobY.Add(path[i].Y);
		}
	}

	// Input: a click on a cell walks the path, fights a monster or casts the armed power; the arrow keys step.
	void KeysTest()
	{
		// No input is read while WalkPath runs.
		if (inMovement) return;
		int stepX = 0, stepY = 0;
		// At most one direction per frame, in the order Up, Down, Left, Right.
		if (Input.GetButtonDown("Up")) stepY = 1;
		else if (Input.GetButtonDown("Down")) stepY = -1;
		else if (Input.GetButtonDown("Left")) stepX = -1;
		else if (Input.GetButtonDown("Right")) stepX = 1;
		// These three buttons are tested on their own and can fire in the same frame as a step or
		// click.
		if (Input.GetButtonDown("CenterCamera")) CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
		if (Input.GetButtonDown("SavePoint")) SavePoint();
		if (Input.GetButtonDown("Cancel")) ResetPower();

		// A key step goes to the direct neighbour, waits for that same button to be released, and
		// returns so no click is handled that frame.
		if ((stepX != 0 || stepY != 0) && !cantRun)
		{
			int x = GlobalData.PlayerPosX + stepX, y = GlobalData.PlayerPosY + stepY;
			attackClicked = false;
			GoToCell(x, y, true);
			StartCoroutine(WaitForKeyUp2(stepX != 0 ? (stepX > 0 ? "Right" : "Left") : (stepY > 0 ? "Up" : "Down")));
			return;
		}

		if (Input.GetButtonDown("Fire1"))
		{
			// Refreshes boardX/boardY from the mouse; outside the screen limits the previous cell
			// is used.
			detectLocation();
			int x = GlobalData.boardX, y = GlobalData.boardY;
			StartCoroutine(WaitForButtonUp());
			// While running is blocked the click is passed to InvisibleClick and nothing else
			// happens.
			if (cantRun)
			{
				InvisibleClick();
				return;
			}
			testValues(x, y);
			// Order of handling: wall spell on a solid tile, ice spell, lit monster, wizard eye,
			// teleport, then walking.
			if (GlobalData.WallSpell && LevelData.dataTilesLayer[x, y]) { DestroyItem(x, y); return; }
			// With the ice spell armed every click ends here: a special tile 2 gets stopFire, a
			// monster is attacked, anything else is ignored.
			if (GlobalData.IceSpell)
			{
				if (LevelData.dataSpecialTilesLayer[x, y] == 2) stopFire(x, y);
				else if (indexValues[0] == "MOB") StartAttack(x, y);
				return;
			}
			if (indexValues[0] == "MOB" && !LevelData.dataDarksLayer[x, y])
			{
				if (GlobalData.POWER_WizardEye || GlobalData.POWER_Teleport) { ResetPower(); return; }
				if (GlobalData.PowerSpell) { GoActivePower(x, y); return; }
				// attackClicked is true when the monster is not an orthogonal neighbour: hero
				// (2,2) and monster (4,2) are 2 apart, and a diagonal neighbour is also 2 apart.
				attackClicked = Mathf.Abs(x - GlobalData.PlayerPosX) + Mathf.Abs(y - GlobalData.PlayerPosY) > 1;
				StartAttack(x, y);
				return;
			}
			if (GlobalData.POWER_WizardEye) { ResolveWizardEye(x, y); return; }
			if (GlobalData.POWER_Teleport) { ResolveTeleport(x, y); return; }
			attackClicked = false;
			GoToCell(x, y, false);
		}
	}

	// Walks the path to the cell step by step (a key press: one step to a neighbour).
	void GoToCell(int x, int y, bool oneStep)
	{
		// Cells off the board are ignored.
		if (x < 0 || y < 0 || x >= GlobalData.COLUMNS || y >= GlobalData.ROWS) return;
		testValues(x, y);
		if (oneStep)
		{
			// A single step into a lit monster attacks it; a blocked cell that is not an item
			// stops the step; otherwise the path is that one cell.
			if (indexValues[0] == "MOB" && !LevelData.dataDarksLayer[x, y]) { StartAttack(x, y); return; }
			if (!world.PositionIsFree(x, y) && indexValues[0] != "ITEM") return;
			aPathX.Clear(); aPathY.Clear();
			aPathX.Add(x); aPathY.Add(y);
		}
		else
		{
			// A click sets the board target and lets TracePath fill aPathX/aPathY.
			GlobalData.boardX = x;
			GlobalData.boardY = y;
			TracePath();
		}
		// An empty path, from an unreachable or fogged target, starts no walk.
		if (aPathX.Count == 0) return;
		DestroyTagObjects("path");
		// The coroutine gets copies, so a later clear of aPathX/aPathY does not change the walk in
		// progress.
		StartCoroutine(WalkPath(new List<int>(aPathX), new List<int>(aPathY)));
	}

	IEnumerator WalkPath(List<int> px, List<int> py)
	{
		// Raised for the whole walk so KeysTest ignores input until it ends.
		inMovement = true;
		for (int i = 0; i < px.Count; i++)
		{
			testValues(px[i], py[i]);
			// An item cell ends the walk: takeItem runs, and only if the hero now stands on that
			// cell do step effects and monster states follow.
			if (indexValues[0] == "ITEM")
			{
				takeItem(px[i], py[i]);
				if (GlobalData.PlayerPosX == px[i] && GlobalData.PlayerPosY == py[i])
				{
					StepEffects(px[i], py[i]);
					TestMobStatus();
				}
				break;
			}
			// A blocked cell or a dead hero stops the walk; the remaining steps are dropped.
			if (!world.PositionIsFree(px[i], py[i]) || GlobalData.PLAYER_LIFE <= 0) break;
			movePosition(px[i], py[i]);
			StepEffects(px[i], py[i]);
			TestMobStatus();
			// Waits smoothMove seconds per step, the same time movePosition gives the hero's
			// slide.
			yield return new WaitForSeconds(smoothMove);
		}
		inMovement = false;
		// Emptying oldPos makes the next detectLocation retrace a path even if the mouse did not
		// move.
		oldPos = "";
		// Monsters get their attack turn only while the hero lives.
		if (GlobalData.PLAYER_LIFE > 0) MoveMonsters();
	}

	// What a step costs: fire on a special tile 2, water on a special tile 3 puts it out, and the
	// fire and poison on the hero burn one step each.
	void StepEffects(int x, int y)
	{
		// playerdamages sums this step's damage: entering special tile 2 sets the hero on fire,
		// tile 3 puts it out, any other tile burns one fire stack; poison ticks on every step.
		playerdamages = 0;
		if (LevelData.dataSpecialTilesLayer[x, y] == 2) putOnFirePlayer();
		else if (LevelData.dataSpecialTilesLayer[x, y] == 3) fireOffPlayer();
		else TestFire(1);
		TestPoison(1);
		// Any damage is shown by the UI and passed to ModifLife as a negative value.
		if (playerdamages > 0)
		{
			myUI.ShowPlayerDamages(playerdamages);
			ModifLife(-playerdamages, -1);
		}
		playerdamages = 0;
	}

	void putOnFirePlayer()
	{
		animatedFlame.SetActive(true);
		// Fire starts with four stacks; the label shows the per-stack damage from column 1, while
		// the entry hit uses column 0.
		GlobalData.isOnFire = 4;
		effectDragonFire.SetActive(true);
		effectDragonFireTxt.text = string.Empty + LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1, 1];
		effectDragonFireTxt.Commit();
		AudioController.Play("FireOn");
		flameOn = true;
		playerdamages += LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1, 0];
		GlobalData.PLAYER_LIFE -= LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1, 0];
	}

	// Fire burns up to force of its remaining stacks at the zone's per-stack damage.
	void TestFire(int force)
	{
		if (GlobalData.isOnFire == 0) return;
		// Burns at most force stacks: column-1 damage 3, force 1 and 4 stacks cost 3 life and
		// leave 3 stacks; at zero the fire is removed.
		int burn = LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1, 1] * Mathf.Min(force, GlobalData.isOnFire);
		playerdamages += burn;
		GlobalData.PLAYER_LIFE -= burn;
		GlobalData.isOnFire -= Mathf.Min(force, GlobalData.isOnFire);
		if (GlobalData.isOnFire == 0) fireOffPlayer();
	}

	// Poison costs POISON_POWER a step until POISON_ROUND runs out.
	void TestPoison(int steps)
	{
		// Nothing happens when not poisoned or when poison is resisted.
		if (!GlobalData.isPoisoned || GlobalData.ResistPoison) return;
		// Damage counts only the rounds left: POISON_POWER 2, POISON_ROUND 3 and one step cost 2
		// and leave 2 rounds; at zero or below all poison fields reset and the hero's colour is
		// refreshed.
		int rounds = Mathf.Min(steps, GlobalData.POISON_ROUND);
		playerdamages += GlobalData.POISON_POWER * rounds;
		GlobalData.PLAYER_LIFE -= GlobalData.POISON_POWER * rounds;
		GlobalData.POISON_ROUND -= steps;
		if (GlobalData.POISON_ROUND <= 0)
		{
			GlobalData.POISON_ROUND = 0;
			GlobalData.isPoisoned = false;
			GlobalData.POISON_FORCE = 0;
			GlobalData.POISON_POWER = 0;
			ColorRarityPlayer();
		}
	}

	// The monster on (mx,my) sees the hero along its row or column over empty, lit, open cells;
	// dx/dy give the step toward the hero.
	bool MobSees(int mx, int my, out int dx, out int dy)
	{
		dx = 0;
		dy = 0;
		// Only the same row or column counts, and the hero's own cell does not; diagonal positions
		// return false.
		if (my == GlobalData.PlayerPosY && mx != GlobalData.PlayerPosX) dx = GlobalData.PlayerPosX > mx ? 1 : -1;
		else if (mx == GlobalData.PlayerPosX && my != GlobalData.PlayerPosY) dy = GlobalData.PlayerPosY > my ? 1 : -1;
		else return false;
		// Walks the cells strictly between monster and hero; any non-empty object string, fog or
		// solid tile blocks sight, and a direct neighbour has no cells between, so it is always
		// seen.
		for (int x = mx + dx, y = my + dy; x != GlobalData.PlayerPosX || y != GlobalData.PlayerPosY; x += dx, y += dy)
			if (LevelData.dataObjectsLayer[x, y] != "0-0-0-1" || LevelData.dataDarksLayer[x, y] || LevelData.dataTilesLayer[x, y]) return false;
		return true;
	}

	void PlayStatus(Monster m, string state)
	{
		// Plays the state animation only when the monster has a status sprite.
		if (m.mobStatus != null) m.mobStatus.GetComponent<tk2dSpriteAnimator>().Play(state);
	}

	// Each lit monster goes one state a step: 0 asleep wakes beside the hero, 1 awake turns alert
	// on sight, 2 alert starts hunting on sight, 3 hunting walks toward the hero or attacks beside
	// it; out of sight the rounds run down (awake and alert back to sleep, hunting back to alert).
	private void TestMobStatus()
	{
		// Nothing changes while running is blocked or the vanish power is on.
		if (cantRun || GlobalData.POWER_Vanish) return;
		int dx, dy;
		foreach (Monster m in listMonsters)
		{
			// Monsters under fog keep their state.
			if (LevelData.dataDarksLayer[m.locX, m.locY]) continue;
			switch (m.mobState)
			{
				case 0:
					// Only an orthogonal neighbour of type below 6, or 8 or 9, wakes up.
					if (Mathf.Abs(m.locX - GlobalData.PlayerPosX) + Mathf.Abs(m.locY - GlobalData.PlayerPosY) == 1 && (m.mobType < 6 || m.mobType == 8 || m.mobType == 9))
					{
						m.mobState = 1;
						m.mobRound = GlobalData.NbRoundAwake;
						PlayStatus(m, "Awake");
					}
					break;
				case 1:
				case 2:
					if (MobSees(m.locX, m.locY, out dx, out dy))
					{
						// State 1 turns 2 with NbRoundAlert rounds, state 2 turns 3 with
						// NbRoundHunt rounds.
						m.mobState++;
						m.mobRound = m.mobState == 2 ? GlobalData.NbRoundAlert : GlobalData.NbRoundHunt;
						PlayStatus(m, m.mobState == 2 ? "Alert" : "Hunt");
					}
					else if (GlobalData.DRAGON == 0 && --m.mobRound == 0)
					{
						// The round count drops only when DRAGON is 0; otherwise the short-circuit
						// leaves it unchanged and the monster stays awake or alert.
						m.mobState = 0;
						PlayStatus(m, "Sleeping");
					}
					break;
				case 3:
					if (MobSees(m.locX, m.locY, out dx, out dy))
					{
						// Next to the hero the monster only marks its attack and refreshes its
						// hunt rounds; MoveMonsters acts on it after the walk.
						if (m.locX + dx == GlobalData.PlayerPosX && m.locY + dy == GlobalData.PlayerPosY)
						{
							m.mobAttack = true;
							m.mobRound = GlobalData.NbRoundHunt;
						}
						else if (m.mobType < 6 || m.mobType >= 8)
						{
							// Types 6 and 7 hold their place; the others move one cell toward the
							// hero, carrying the cell string, the world marks, the object
							// reference, the position (z kept) and the name.
							LevelData.dataObjectsLayer[m.locX + dx, m.locY + dy] = LevelData.dataObjectsLayer[m.locX, m.locY];
							LevelData.dataObjectsLayer[m.locX, m.locY] = "0-0-0-1";
							world.MarkPosition(new Point3D(m.locX, m.locY, 0), false);
							world.MarkPosition(new Point3D(m.locX + dx, m.locY + dy, 0), true);
							objectsLayer[m.locX + dx, m.locY + dy] = m.mob;
							objectsLayer[m.locX, m.locY] = null;
							m.locX += dx;
							m.locY += dy;
							m.mob.transform.position = new Vector3(m.locX * 64, m.locY * 64, m.mob.transform.position.z);
							m.mob.name = "mob_" + m.locX + "_" + m.locY;
							AudioController.Play("MoveMob");
							m.mobAttack = false;
						}
					}
					else
					{
						// Out of sight the hunt rounds run down, then the monster drops to alert
						// with NbRoundAlert rounds; its attack mark is cleared either way.
						if (--m.mobRound == 0)
						{
							m.mobState = 2;
							m.mobRound = GlobalData.NbRoundAlert;
							PlayStatus(m, "Alert");
						}
						m.mobAttack = false;
					}
					break;
			}
		}
	}

	// The armed power acts on the clicked monster.
	void GoActivePower(int powerX, int powerY)
	{
		// altActivated picks the alternate power slot; powers 1 and 4 act only from the primary
		// slot, and unlisted ids do nothing.
		switch (altActivated ? GlobalData.activeAltPower : GlobalData.activePower)
		{
			case 1: if (!altActivated) ResolveSleep(powerX, powerY); break;
			case 4: if (!altActivated) ResolveRepulse(powerX, powerY); break;
			case 6: ResolveShieldRush(powerX, powerY); break;
			case 10: ResolveTumble(powerX, powerY); break;
			case 12: ResolveReincarnate(powerX, powerY); break;
		}
	}

	int MobAt(int x, int y)
	{
		// Scans every monster and keeps the last one on the cell in numMob.
		for (int i = 0; i < listMonsters.Count; i++)
			if (listMonsters[i].locX == x && listMonsters[i].locY == y) numMob = i;
		return numMob;
	}

	// Power 1: the monster falls asleep.
	void ResolveSleep(int mobAtX, int mobAtY)
	{
		AudioController.Play("PowerSpell");
		Monster m = listMonsters[MobAt(mobAtX, mobAtY)];
		// Resets the monster to sleep with no rounds left and no pending attack, then disarms the
		// power.
		m.mobState = 0;
		m.mobRound = 0;
		m.mobAttack = false;
		PlayStatus(m, "Sleeping");
		ResetPower();
	}

	// Power 4: a monster in clear sight is pushed up to three cells straight away from the hero.
	void ResolveRepulse(int mobAtX, int mobAtY)
	{
		Monster m = listMonsters[MobAt(mobAtX, mobAtY)];
		int dx, dy;
		// Without clear sight the power fails with a sound and stays armed.
		if (!MobSees(m.locX, m.locY, out dx, out dy))
		{
			AudioController.Play("NotGood");
			return;
		}
		// Each push moves one cell directly away from the hero and stops at the first occupied or
		// solid cell: hero (2,5), monster (4,5) gives dx -1, so the monster goes to (5,5), (6,5),
		// (7,5) if they are empty.
		for (int push = 1; push <= 3; push++)
		{
			int nx = m.locX - dx, ny = m.locY - dy;
			if (LevelData.dataObjectsLayer[nx, ny] != "0-0-0-1" || LevelData.dataTilesLayer[nx, ny]) break;
			LevelData.dataObjectsLayer[nx, ny] = LevelData.dataObjectsLayer[m.locX, m.locY];
			LevelData.dataObjectsLayer[m.locX, m.locY] = "0-0-0-1";
			world.MarkPosition(new Point3D(m.locX, m.locY, 0), false);
			world.MarkPosition(new Point3D(nx, ny, 0), true);
			objectsLayer[nx, ny] = m.mob;
			objectsLayer[m.locX, m.locY] = null;
			m.locX = nx;
			m.locY = ny;
			m.mob.transform.position = new Vector3(nx * 64, ny * 64, m.mob.transform.position.z);
			m.mob.name = "mob_" + nx + "_" + ny;
			AudioController.Play("MoveMob");
			m.mobAttack = false;
		}
		// With sight the power sounds and disarms even if no cell was free.
		AudioController.Play("PowerSpell");
		ResetPower();
	}

	// A hunting monster beside the hero attacks it: the fight starts on the monster's cell.
	void MoveMonsters()
	{
		int attackNum = -1;
		// If several hunters are marked to attack, the last one in the list starts the fight.
		for (int i = 0; i < listMonsters.Count; i++)
			if (listMonsters[i].mobState == 3 && listMonsters[i].mobAttack) attackNum = i;
		// Nothing starts without an attacker or while a fight is already on.
		if (attackNum == -1 || inFight) return;
		attackClicked = false;
		AudioController.Play("MoveMob");
		// firstHit is raised before StartAttack, which starts the fight on the monster's cell.
		firstHit = true;
		StartAttack(listMonsters[attackNum].locX, listMonsters[attackNum].locY);
	}

	// One step of the player: the old cell empties, the new one holds the player, the fog opens.
	void movePosition(int x, int y)
	{
		AudioController.Play("Footsteps");
		SetPlayerCell(x, y);
		// Slides the hero to the cell in smoothMove seconds at z one below calcZ for that cell,
		// then clears fog, moves the camera and refreshes the stats.
		if (playerHolder != null) playerHolder.transform.positionTo(smoothMove, new Vector3(x * 64, y * 64, GlobalData.calcZ(x, y) - 1), false);
		testQuadDark();
		CenterCamera(x, y);
		myUI.UpdatePlayerStats();
	}

	// The hero's cell holds "PLAYER-0-1-0", except a trap or a teleport, which stays under the hero.
	void SetPlayerCell(int x, int y)
	{
		// The old cell is emptied only if it holds the player marker, so an item left under the
		// hero stays.
		if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY].StartsWith("PLAYER"))
			LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY] = "0-0-0-1";
		GlobalData.PlayerPosX = x;
		GlobalData.PlayerPosY = y;
		testValues2(x, y);
		// Items numbered 6–10, 17–22 or 33 keep their cell string; any other cell becomes the
		// player marker.
		if (!(indexValues2[0] == "ITEM" && ((values2[1] >= 6 && values2[1] <= 10) || (values2[1] >= 17 && values2[1] <= 22) || values2[1] == 33)))
			LevelData.dataObjectsLayer[x, y] = "PLAYER-0-1-0";
	}

	// An instant move (teleport): same cell bookkeeping, and the camera follows.
	void moveDirectPosition(int x, int y)
	{
		SetPlayerCell(x, y);
		// Unlike movePosition there is no footstep sound, no slide and no stats refresh.
		if (playerHolder != null) playerHolder.transform.position = new Vector3(x * 64, y * 64, GlobalData.calcZ(x, y) - 1);
		testQuadDark();
		CenterCamera(x, y);
	}

	// The camera centres on a cell: screen centre looks at that cell.
	void CenterCamera(int x, int y)
	{
		// Cell (10,5) on an 800×600 screen gives (640 - 400, 320 - 300) = (240, 20), using integer
		// halves of the screen size; z is kept.
		newCamPosition = new Vector3(x * 64 - Screen.width / 2, y * 64 - Screen.height / 2, TCAM.transform.position.z);
		MoveToPosition(newCamPosition, 0.2f);
	}

	void MoveToPosition(Vector3 pos, float t)
	{
		// The camera jumps straight to the position.
		TCAM.transform.position = pos;
	}
}
