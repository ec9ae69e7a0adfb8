/*
 * Provides coroutines that block input until a button is released, a camera move deferred by one
 * frame, mapping of the mouse to a board cell, and clearing of dark tiles around the player. The
 * wait coroutines set cantClick or cantHitKey for their whole run and clear it once the button is
 * released. detectLocation keeps oldPos between calls and retraces the path only when the hovered
 * cell changes. testQuadDark reveals the 3x3 block of cells around
 * GlobalData.PlayerPosX/PlayerPosY, updating LevelData layers, world, player life and sounds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GameManagerROGUE : MonoBehaviour {
	
	/// <summary>
	/// Holds cantClick true until Fire2 is released. GetButtonUp is true only on the frame of
	/// release, so the loop must poll every frame. Because the loop yields before its first check,
	/// a release on the starting frame is not counted.
	/// </summary>
	IEnumerator WaitForButtonUpRight() {
		cantClick = true;
		do {
			yield return null;
		} while(!Input.GetButtonUp("Fire2"));
		cantClick = false;
	}
	/// <summary>
	/// Same wait as WaitForButtonUpRight, but for Fire1.
	/// </summary>
	IEnumerator WaitForButtonUp() {
		cantClick = true;
		do {
			yield return null;
		} while(!Input.GetButtonUp("Fire1"));
		cantClick = false;
	}
	/// <summary>
	/// Holds cantHitKey true until the named button is released; hitkey must name a button defined
	/// in Unity's Input Manager, or GetButtonUp throws.
	/// </summary>
	IEnumerator WaitForKeyUp(string hitkey) {
		cantHitKey = true;
		do {
			yield return null;
		} while(!Input.GetButtonUp(hitkey));
		cantHitKey = false;
	}
	/// <summary>
	/// Same body as WaitForKeyUp. Both share cantHitKey, so if two waits overlap, whichever ends
	/// first clears the flag while the other is still waiting.
	/// </summary>
	IEnumerator WaitForKeyUp2(string hitkey) {
		cantHitKey = true;
		do {
			yield return null;
		} while(!Input.GetButtonUp(hitkey));
		cantHitKey = false;
	}
	/// <summary>
	/// Waits one frame before moving the camera; yield return 0 acts like yield return null.
	/// </summary>
	IEnumerator WaitForCamera() {
        yield return 0; //se espera a la destrucción completa del tile
		// z of -500 puts the camera in front of the board sprites, which sit at z 0 and -4 in this
		// file.
		newCamPosition = new Vector3(GlobalData.BasePosX,GlobalData.BasePosY,-500);
		MoveToPosition(newCamPosition,smoothMove);
	}

	/// <summary>
	/// Maps the mouse to a board cell, moves the cursor there, and retraces the path when the cell
	/// differs from the one seen on the last call.
	/// </summary>
	void detectLocation() {
		// Acts only while the mouse is inside the screen-space bounds given by dontGo (x) and
		// dontGo2/dontGo3 (y); otherwise nothing changes, including oldPos.
		if(Input.mousePosition.x < dontGo & Input.mousePosition.y < dontGo2 & Input.mousePosition.y > dontGo3) {
			Vector3 mousePos = TCAM.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1));
			// Snaps to the 64-unit grid: world x 150 gives 150/64 = 2.34, rounded to 2, so posX =
			// 128.
			posX = Mathf.RoundToInt((mousePos.x)/64)*64;
			posY= Mathf.RoundToInt((mousePos.y)/64)*64;
			GlobalData.boardX = Mathf.RoundToInt((posX)/64);
			GlobalData.boardY = Mathf.RoundToInt((posY)/64);
			// miX/miY are clamped to the full array range and used only to index dataFullLayer.
			// boardX/boardY are clamped one cell in from each edge. With 20 columns, a cursor on
			// column 0 gives miX 0 but boardX 1.
			int miX = Mathf.Clamp(GlobalData.boardX,0,GlobalData.COLUMNS-1);
			int miY = Mathf.Clamp(GlobalData.boardY,0,GlobalData.ROWS-1);
			GlobalData.boardX = Mathf.Clamp(GlobalData.boardX,1,GlobalData.COLUMNS-2);
			GlobalData.boardY = Mathf.Clamp(GlobalData.boardY,1,GlobalData.ROWS-2);
			// The cursor is moved only over cells that are false in dataFullLayer; over other
			// cells it stays where it was.
			if(!LevelData.dataFullLayer[miX,miY]) {
				cursor.SetActive(true);
				cursor.transform.position = new Vector3(posX,posY,0);
			}
			// The key joins both board coordinates as text and is compared with the key stored on
			// the previous call.
			actualPos = string.Empty + GlobalData.boardX + GlobalData.boardY;
			if(actualPos != oldPos) {
				// Old path objects are removed on every cell change, even when cantRun or
				// moveToFight stops a new trace.
				DestroyTagObjects("path");
				if( !cantRun & !moveToFight) {
					TracePath();
				}
			}
			// oldPos is updated whether or not a path was traced.
			oldPos = string.Empty + GlobalData.boardX + GlobalData.boardY;
		}
	}
	/// <summary>
	/// Reveals each dark cell in the 3x3 block centred on the player. The cells are handled in this
	/// order: the player's cell, x-1, x+1, then the row y-1 from left to right, then the row y+1.
	/// Neighbour indices are not bounds-checked, so the player's cell must lie at least one cell
	/// inside the layer arrays.
	/// </summary>
	void testQuadDark() {
		int playerX = GlobalData.PlayerPosX;
		int playerY = GlobalData.PlayerPosY;
		int leftX = playerX - 1;
		int rightX = playerX + 1;
		int leftY = playerY - 1;
		int rightY = playerY + 1;
		// Adds up the heal amount applied per revealed cell; it is only tested for being non-zero.
		int soundnumber = 0;
		bool somethingDestroyed = false;
		// Applies fire damage once, from row DUNGEON_MINIZONE-1 (the zone number is 1-based) and
		// column 0, then clears the flag.
		if(firstFireDamages) {
			GlobalData.PLAYER_LIFE -= LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE-1,0];
			if(GlobalData.PLAYER_LIFE <= 0) {
				GlobalData.KillType = 4;
			}
			firstFireDamages = false;
		}
		// Each dark cell gets the same steps: destroy its object, spawn a shatter effect, clear
		// its flag so it is handled only once, maybe mark it in world, and heal.
		if(LevelData.dataDarksLayer[playerX,playerY]) {
			somethingDestroyed = true;
			// DestroyImmediate removes the object at once rather than at the end of the frame.
			DestroyImmediate(darksLayer[playerX,playerY]);
			// Effect prefab 3 is placed at the cell's world position (cell * 64) at z -4 and
			// tagged "shatter".
			GameObject shatter = Instantiate(GameData.effectsPrefabs[3],transform.position,transform.rotation) as GameObject;
			shatter.transform.position = new Vector3(playerX*64,playerY*64,-4);
			shatter.tag = "shatter";
			LevelData.dataDarksLayer[playerX,playerY] = false;
			// indexValues2[0] and values2[1] are read right after this call for this cell.
			testValues2(playerX,playerY);
			// world.MarkPosition(..., false) runs only when dataTilesLayer is false for the cell
			// and its entry is not MOB or WALL, and not ITEM with values2[1] in 0–5, 8–15 or
			// 27–33. For example, ITEM 6 passes and ITEM 10 does not. The & operators evaluate
			// every operand.
			if(!LevelData.dataTilesLayer[playerX,playerY] & 
				indexValues2[0] != "MOB" & indexValues2[0] != "WALL" &
		        !(indexValues2[0] == "ITEM" & (values2[1] >= 0 & values2[1] <= 5)) & 
		        !(indexValues2[0] == "ITEM" & (values2[1] >= 8 & values2[1] <= 15)) & 
		        !(indexValues2[0] == "ITEM" & (values2[1] >= 27 & values2[1] <= 33))) {
				world.MarkPosition(new GameManagerROGUE.Point3D(playerX,playerY,0),false);
			}
			// Heals only while below the maximum. Life is clamped to the range from
			// -DamageTiles[zone-1] up to PLAYER_LIFEMAX, so life 8, max 10 and heal 3 gives 10.
			// soundnumber still grows by the full 3.
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				soundnumber += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1],-LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE-1],GlobalData.PLAYER_LIFEMAX);
				// ModifLifeTile is called once for each cell that heals.
				ModifLifeTile(playerX,playerY);
			}
		}
		// Same steps for cell (playerX-1, playerY).
		if(LevelData.dataDarksLayer[leftX,playerY]) {
			somethingDestroyed = true;
			DestroyImmediate(darksLayer[leftX,playerY]);
			GameObject shatter = Instantiate(GameData.effectsPrefabs[3],transform.position,transform.rotation) as GameObject;
			shatter.transform.position = new Vector3(leftX*64,playerY*64,-4);
			shatter.tag = "shatter";
			LevelData.dataDarksLayer[leftX,playerY] = false;
			testValues2(leftX,playerY);
			if(!LevelData.dataTilesLayer[leftX,playerY] & 
				indexValues2[0] != "MOB" & indexValues2[0] != "WALL" &
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 0 & values2[1] <= 5) )& 
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 8 & values2[1] <= 15) )& 
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 27 & values2[1] <= 33))) {
				world.MarkPosition(new GameManagerROGUE.Point3D(leftX,playerY,0),false);
			}
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				soundnumber += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1],-LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE-1],GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(leftX,playerY);
			}
		}
		// Same steps for cell (playerX+1, playerY).
		if(LevelData.dataDarksLayer[rightX,playerY]) {
			somethingDestroyed = true;
			DestroyImmediate(darksLayer[rightX,playerY]);
			GameObject shatter = Instantiate(GameData.effectsPrefabs[3],transform.position,transform.rotation) as GameObject;
			shatter.transform.position = new Vector3(rightX*64,playerY*64,-4);
			shatter.tag = "shatter";
			LevelData.dataDarksLayer[rightX,playerY] = false;
			testValues2(rightX,playerY);
			if(!LevelData.dataTilesLayer[rightX,playerY] & 
				indexValues2[0] != "MOB" & indexValues2[0] != "WALL" &
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 0 & values2[1] <= 5) )& 
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 8 & values2[1] <= 15) )& 
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 27 & values2[1] <= 33))) {
				world.MarkPosition(new GameManagerROGUE.Point3D(rightX,playerY,0),false);
			}
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				soundnumber += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1],-LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE-1],GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(rightX,playerY);
			}
		}
		// Same steps for cell (playerX-1, playerY-1).
		if(LevelData.dataDarksLayer[leftX,leftY]) {
			somethingDestroyed = true;
			DestroyImmediate(darksLayer[leftX,leftY]);
			GameObject shatter = Instantiate(GameData.effectsPrefabs[3],transform.position,transform.rotation) as GameObject;
			shatter.transform.position = new Vector3(leftX*64,leftY*64,-4);
			shatter.tag = "shatter";
			LevelData.dataDarksLayer[leftX,leftY] = false;
			testValues2(leftX,leftY);
			if(!LevelData.dataTilesLayer[leftX,leftY] & 
				indexValues2[0] != "MOB" & indexValues2[0] != "WALL" &
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 0 & values2[1] <= 5)) & 
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 8 & values2[1] <= 15)) & 
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 27 & values2[1] <= 33))) {
				world.MarkPosition(new GameManagerROGUE.Point3D(leftX,leftY,0),false);
			}
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				soundnumber += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1],-LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE-1],GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(leftX,leftY);
			}
		}
		// Same steps for cell (playerX, playerY-1).
		if(LevelData.dataDarksLayer[playerX,leftY]) {
			somethingDestroyed = true;
			DestroyImmediate(darksLayer[playerX,leftY]);
			GameObject shatter = Instantiate(GameData.effectsPrefabs[3],transform.position,transform.rotation) as GameObject;
			shatter.transform.position = new Vector3(playerX*64,leftY*64,-4);
			shatter.tag = "shatter";
			LevelData.dataDarksLayer[playerX,leftY] = false;
			testValues2(playerX,leftY);
			if(!LevelData.dataTilesLayer[playerX,leftY] & 
				indexValues2[0] != "MOB" & indexValues2[0] != "WALL" &
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 0 & values2[1] <= 5)) & 
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 8 & values2[1] <= 15)) & 
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 27 & values2[1] <= 33))) {
				world.MarkPosition(new GameManagerROGUE.Point3D(playerX,leftY,0),false);
			}
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				soundnumber += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1],-LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE-1],GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(playerX,leftY);
			}
		}
		// Same steps for cell (playerX+1, playerY-1).
		if(LevelData.dataDarksLayer[rightX,leftY]) {
			somethingDestroyed = true;
			DestroyImmediate(darksLayer[rightX,leftY]);
			GameObject shatter = Instantiate(GameData.effectsPrefabs[3],transform.position,transform.rotation) as GameObject;
			shatter.transform.position = new Vector3(rightX*64,leftY*64,-4);
			shatter.tag = "shatter";
			LevelData.dataDarksLayer[rightX,leftY] = false;
			testValues2(rightX,leftY);
			if(!LevelData.dataTilesLayer[rightX,leftY] & 
				indexValues2[0] != "MOB" & indexValues2[0] != "WALL" &
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 0 & values2[1] <= 5)) & 
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 8 & values2[1] <= 15)) & 
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 27 & values2[1] <= 33))) {
				world.MarkPosition(new GameManagerROGUE.Point3D(rightX,leftY,0),false);
			}
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				soundnumber += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1],-LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE-1],GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(rightX,leftY);
			}
		}
		// Same steps for cell (playerX-1, playerY+1).
		if(LevelData.dataDarksLayer[leftX,rightY]) {
			somethingDestroyed = true;
			DestroyImmediate(darksLayer[leftX,rightY]);
			GameObject shatter = Instantiate(GameData.effectsPrefabs[3],transform.position,transform.rotation) as GameObject;
			shatter.transform.position = new Vector3(leftX*64,rightY*64,-4);
			shatter.tag = "shatter";
			LevelData.dataDarksLayer[leftX,rightY] = false;
			testValues2(leftX,rightY);
			if(!LevelData.dataTilesLayer[leftX,rightY] & 
				indexValues2[0] != "MOB" & indexValues2[0] != "WALL" &
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 0 & values2[1] <= 5)) & 
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 8 & values2[1] <= 15)) & 
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 27 & values2[1] <= 33))) {
				world.MarkPosition(new GameManagerROGUE.Point3D(leftX,rightY,0),false);
			}
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				soundnumber += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1],-LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE-1],GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(leftX,rightY);
			}
		}
		// Same steps for cell (playerX, playerY+1).
		if(LevelData.dataDarksLayer[playerX,rightY]) {
			somethingDestroyed = true;
			DestroyImmediate(darksLayer[playerX,rightY]);
			GameObject shatter = Instantiate(GameData.effectsPrefabs[3],transform.position,transform.rotation) as GameObject;
			shatter.transform.position = new Vector3(playerX*64,rightY*64,-4);
			shatter.tag = "shatter";
			LevelData.dataDarksLayer[playerX,rightY] = false;
			testValues2(playerX,rightY);
			if(!LevelData.dataTilesLayer[playerX,rightY] & 
				indexValues2[0] != "MOB" & indexValues2[0] != "WALL" &
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 0 & values2[1] <= 5)) & 
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 8 & values2[1] <= 15)) & 
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 27 & values2[1] <= 33))) {
				world.MarkPosition(new GameManagerROGUE.Point3D(playerX,rightY,0),false);
			}
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				soundnumber += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1],-LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE-1],GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(playerX,rightY);
			}
		}
		// Same steps for cell (playerX+1, playerY+1).
		if(LevelData.dataDarksLayer[rightX,rightY]) {
			somethingDestroyed = true;
			DestroyImmediate(darksLayer[rightX,rightY]);
			GameObject shatter = Instantiate(GameData.effectsPrefabs[3],transform.position,transform.rotation) as GameObject;
			shatter.transform.position = new Vector3(rightX*64,rightY*64,-4);
			shatter.tag = "shatter";
			LevelData.dataDarksLayer[rightX,rightY] = false;
			testValues2(rightX,rightY);
			if(!LevelData.dataTilesLayer[rightX,rightY] & 
				indexValues2[0] != "MOB" & indexValues2[0] != "WALL" &
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 0 & values2[1] <= 5)) & 
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 8 & values2[1] <= 15)) & 
			    !(indexValues2[0] == "ITEM" & (values2[1] >= 27 & values2[1] <= 33))) {
				world.MarkPosition(new GameManagerROGUE.Point3D(rightX,rightY,0),false);
			}
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				soundnumber += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1],-LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE-1],GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(rightX,rightY);
			}
		}
		if(soundnumber != 0 & nothurt) {
			AudioController.Play("HealingTile");
		}
		if(somethingDestroyed) {
			// The discovery sound plays whenever at least one dark cell was cleared, whether or
			// not healing happened.
			AudioController.Play("DiscoverDark");
		}
		nothurt = true;
	}
}
