using UnityEngine;
using System.Collections;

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
		
		do{
			yield return null;
		}while(!Input.GetButtonUp("Fire2"));
		
		cantClick = false;
	}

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
		cantHitKey = true;
		
		do{
			yield return null;
		}while(!Input.GetButtonUp(hitkey));
		
		cantHitKey = false;
	}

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
		// Input is read only while the mouse is inside these screen bounds, so the cursor and path
		// preview freeze when the pointer is outside them.
		if (Input.mousePosition.x<dontGo & Input.mousePosition.y < dontGo2 & Input.mousePosition.y > dontGo3)
		{
			Vector3 mPosition = TCAM.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1f));
			// Snap to the 64-unit tile grid, so a world x of 100 rounds to 2 and becomes 128.
			posX = Mathf.RoundToInt( mPosition.x /64.0f) *64;
			posY = Mathf.RoundToInt( mPosition.y /64.0f) *64;
			
			GlobalData.boardX = Mathf.RoundToInt(posX / 64.0f);
			GlobalData.boardY = Mathf.RoundToInt(posY / 64.0f);
			// a and b are clamped to the whole board and index the full layer safely, while
			// boardX/boardY below are clamped one tile in from every edge, so the two can differ
			// on the outer ring.
			int a = Mathf.Clamp(GlobalData.boardX, 0, GlobalData.COLUMNS-1);
			int b = Mathf.Clamp(GlobalData.boardY, 0, GlobalData.ROWS-1);
			// The target cell never lies on the outermost row or column; a cursor over column 0
			// still targets column 1.
			GlobalData.boardX = Mathf.Clamp(GlobalData.boardX, 1, GlobalData.COLUMNS-2);
			GlobalData.boardY = Mathf.Clamp(GlobalData.boardY, 1, GlobalData.ROWS-2);

            // The cursor object is only moved over cells whose full layer is false; over other
            // cells it stays where it last was.
            if (LevelData.dataFullLayer[a, b] == false)
            {
                cursor.SetActive(true);
                cursor.transform.position = new Vector3(posX, posY, 0);
            }

            // The key is built by concatenating digits without a separator, so (1,12) and (11,2)
            // both give "112" and a move between them does not redraw the path.
            actualPos = string.Empty + GlobalData.boardX + GlobalData.boardY;

            // The old path is cleared and retraced only when the hovered cell changes, not on
            // every frame.
            if (actualPos != oldPos)
            {
                DestroyTagObjects("path");
                // The old path is removed even when no new one is traced, so no preview shows
                // while running is blocked or a fight move is pending.
                if (cantRun == false && moveToFight == false)
                {
                    TracePath();
                }
            }

            // Must be set after the comparison so the next frame sees this frame's cell.
            oldPos = string.Empty + GlobalData.boardX + GlobalData.boardY;
		}
	}

	/// <summary>
	/// Tests the quad around player positions
	/// </summary>
	void testQuadDark()
	{
		// The player's cell and its eight neighbours are indexed without bounds checks, so the
		// player must never stand on the board's edge row or column.
		int AA = GlobalData.PlayerPosX;
		int BB = GlobalData.PlayerPosY;
		int CC = AA-1;
		int DD = AA+1;
		int EE = BB-1;
		int GG = BB+1;

        // Heal player with green tiles

        int willheal = 0;

        bool soundmanage = false;

        // One-time fire damage, applied before any healing from revealed tiles in this call and
        // then disarmed.
        if (firstFireDamages == true)
        {
            // DUNGEON_ZONE is 1-based, hence the minus one; a zone of 0 would index out of range.
            GlobalData.PLAYER_LIFE -= LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1, 0];
            firstFireDamages = false;
        }

        // Each of the nine cells below runs the same steps; a cell already revealed is skipped, so
        // calling this again on the same spot changes nothing.
        if (LevelData.dataDarksLayer[AA,BB]==true)
		{
            soundmanage = true;

            // DestroyImmediate removes the fog object at once rather than at the end of the frame.
            DestroyImmediate (darksLayer[AA,BB]);
			// Counts down once per cleared cell; the achievement check at the end relies on each
			// cell being counted only once, which the flag reset below ensures.
			darkToClear -=1; 
			
			GameObject shatters = Instantiate( GameData.effectsPrefabs[3], this.transform.position, this.transform.rotation ) as GameObject;
			shatters.transform.position = new Vector3(AA*64f, BB*64f, -4f);
			shatters.tag =("shatter");

            // Clearing the flag is what keeps this cell from being revealed and counted again.
            LevelData.dataDarksLayer[AA,BB] = false;

            // testValues2 fills indexValues2 and values2 for this cell, and the condition below
            // reads them, so this call must come first.
            this.testValues2(AA, BB);

            // The cell is opened for pathfinding only if it has no tile and is not a mob, a wall,
            // or an item whose value falls in 0-5, 8-15 or 28-33.
            if (LevelData.dataTilesLayer[AA, BB] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && !(indexValues2[0]=="ITEM" && (values2[1] >= 0 && values2[1] <= 5)) && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15)) && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33)))
            {
                world.MarkPosition(new Point3D(AA, BB, 0), false);
            }

            // Heals only while below max, so each revealed cell adds one heal amount; with a heal
            // of 2, revealing three cells at 5/10 gives 10, and the third cell is skipped once the
            // limit is reached.
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
            {
                willheal += LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1]; 
                // The lower clamp bound is the negated tile damage, so the result can sit below
                // zero but never below that value.
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1], GlobalData.PLAYER_LIFEMAX);
                this.ModifLifeTile(AA, BB);
            }
        }
		
		// Left neighbour; the remaining blocks repeat the steps above for the other neighbours.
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
            AudioController.Play("HealingTile"); 
        }

        if (soundmanage == true)
        {
            AudioController.Play("DiscoverDark");
        }
        // Set after the check, so the heal sound is skipped on a call that follows a reset of
        // nothurt elsewhere.
        nothurt = true;

        // Uses <= so the achievement still unlocks if the counter goes below zero, and the flag
        // check keeps it from unlocking twice.
        if (darkToClear<=0 && GlobalData.achievUnlock[0]==false)
		{
			unlockAchiev(0); 
		}
	}
	
	#endregion
	#endregion

}
