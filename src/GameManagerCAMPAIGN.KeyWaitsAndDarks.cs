/*
 * Most coroutines here hold a block flag (cantClick or cantHitKey) raised until a given button is
 * released, and WaitForCamera moves the camera after one frame. detectLocation snaps the mouse to
 * a 64-unit grid cell, stores it in GlobalData.boardX/boardY, places the cursor and redraws the
 * path when the cell changes. testQuadDark first applies pending fire damage once. It then clears
 * every dark tile in the 3x3 block around the player, counting each down in darkToClear, marking
 * open cells on the world map and possibly healing. One round of sounds and the achievement check
 * follow once all nine cells are checked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class GameManagerCAMPAIGN : MonoBehaviour {
	
	//ŠGESTION DES INPUTS CLAVIER	
	IEnumerator WaitForButtonUpRight(){
		// The flag is raised before the first yield and cleared only after Fire2 is released. The
		// do-while yields before testing, so the frame that started the coroutine is never checked
		// and a release in that same frame is missed.
		cantClick = true;
		do{yield return null;} while (!Input.GetButtonUp("Fire2"));
		cantClick = false;
	}
	
	IEnumerator WaitForButtonUp(){
		// Same wait as WaitForButtonUpRight but for Fire1; both share cantClick, so whichever
		// finishes first clears it.
		cantClick = true;
		do{yield return null;} while (!Input.GetButtonUp("Fire1"));
		cantClick = false;
	}
	
	IEnumerator WaitForKeyUp(string hitkey){
		// Takes any button name and guards keyboard input through cantHitKey rather than
		// cantClick.
		cantHitKey = true;
		do{yield return null;} while (!Input.GetButtonUp(hitkey));
		cantHitKey = false;		
	}
	
	IEnumerator WaitForKeyUp2(string hitkey){
		// Same body as WaitForKeyUp, using the same cantHitKey flag.
		cantHitKey = true;
		do{yield return null;} while (!Input.GetButtonUp(hitkey));
		cantHitKey = false;		
	}
			
	IEnumerator WaitForCamera(){
		// Waits one frame before moving, then targets the base cell position at z -500.
		yield return 0;		
		newCamPosition = new Vector3((GlobalData.BasePosX), (GlobalData.BasePosY), -500);
		MoveToPosition(newCamPosition, smoothMove);		
	}
	
	//ŠPOSITION DE LA SOURIS
	
	void detectLocation(){
		// Only reacts while the mouse is inside an allowed screen area: x below dontGo and y
		// strictly between dontGo3 and dontGo2. Outside it, nothing here changes, including
		// cursor, board coordinates and oldPos.
		if( Input.mousePosition.x < dontGo && Input.mousePosition.y < dontGo2 && Input.mousePosition.y > dontGo3){
		// z = 1 is the distance in front of the camera used for the conversion.
		Vector3 p = TCAM.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1));
		// Snaps to the nearest multiple of 64, e.g. p.x = 150 gives 150/64 = 2.34, rounded to 2,
		// so posX = 128.
		posX = (Mathf.RoundToInt(p.x / 64f) * 64);
		posY = (Mathf.RoundToInt(p.y / 64f) * 64);
		// Converts back to a cell index, e.g. 128/64 = 2.
		GlobalData.boardX = Mathf.RoundToInt(posX / 64f);
		GlobalData.boardY = Mathf.RoundToInt(posY / 64f);
		
		// newX/newY keep the full grid range [0, COLUMNS-1] for reading dataFullLayer, while the
		// stored board coordinates below exclude the outer ring. With COLUMNS = 20 and a raw cell
		// of 0, newX stays 0 but boardX becomes 1.
		int newX = Mathf.Clamp(GlobalData.boardX,0,GlobalData.COLUMNS-1);
		int newY = Mathf.Clamp(GlobalData.boardY,0,GlobalData.ROWS-1);
		GlobalData.boardX = Mathf.Clamp(GlobalData.boardX,1,GlobalData.COLUMNS-2);
		GlobalData.boardY = Mathf.Clamp(GlobalData.boardY,1,GlobalData.ROWS-2);
		
		// The cursor is shown and moved only over cells whose full-layer flag is false; otherwise
		// it keeps its previous state and position. It uses the unclamped snapped posX/posY.
		if(!LevelData.dataFullLayer[newX,newY]){
		cursor.SetActive(true);
		cursor.transform.position = new Vector3(posX, posY,0);
		}		
		
		// Builds a key by concatenating the two board coordinates, used only to notice a cell
		// change.
		actualPos = "" + GlobalData.boardX + GlobalData.boardY;
		
		// On a change, old path markers tagged "path" are removed, and a new path is traced only
		// when neither cantRun nor moveToFight is set.
		if(actualPos != oldPos){		 	
		 	DestroyTagObjects("path");
		 	if(!cantRun && !moveToFight){TracePath();}
		}
		
		oldPos = "" + GlobalData.boardX + GlobalData.boardY;

		}			
	}
	
	//ŠDECOUVRIR LES DARKS
	
	void testQuadDark(){
				
		// Neighbour indices are x-1, x+1, y-1 and y+1 with no bounds check. The player must be at
		// least one cell inside the grid or the array reads go out of range.
		int centerQuadX = GlobalData.PlayerPosX;
		int centerQuadY = GlobalData.PlayerPosY;
		
		int nW = centerQuadX - 1;
		int eW = centerQuadX + 1;
		int sW = centerQuadY - 1;
		int nN = centerQuadY + 1;
		
		// healOKECHA sums the heal added for cleared tiles and is only used to decide whether to
		// play the heal sound. ldko records whether any dark was cleared.
		int healOKECHA = 0;
		bool ldko = false;		

		// Fire damage is taken from row DUNGEON_MINIZONE-1, column 0, once. The flag is then
		// cleared so later calls skip it, and KillType 4 is set when life falls to 0 or below.
		if(firstFireDamages){
		
			GlobalData.PLAYER_LIFE -= LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE - 1,0];
			if(GlobalData.PLAYER_LIFE <= 0){GlobalData.KillType = 4;}
			firstFireDamages = false;
		}
		
		// The centre cell comes first. The eight blocks below repeat the same steps for W, E, SW,
		// S, SE, NW, N and NE.
		if(LevelData.dataDarksLayer[centerQuadX,centerQuadY]){
			ldko = true;
			// DestroyImmediate removes the dark object at once, and the counter drops by one per
			// cleared tile.
			DestroyImmediate(darksLayer[centerQuadX,centerQuadY]);
			darkToClear--;
			
			// Effect prefab 3 is spawned, then moved to the cell's world position (index × 64) at
			// z -4 and tagged "shatter".
			GameObject effectDarkZ = Instantiate(GameData.effectsPrefabs[3],transform.position, transform.rotation) as GameObject;		
			effectDarkZ.transform.position = new Vector3(centerQuadX*64f, centerQuadY*64f, -4);
			effectDarkZ.tag = "shatter";
			
			// Clearing the data flag stops a later call from destroying or counting this tile
			// again.
			LevelData.dataDarksLayer[centerQuadX,centerQuadY] = false;		
					
			// testValues2 fills indexValues2 and values2 for this cell, and the next condition
			// reads them.
			testValues2(centerQuadX, centerQuadY);
			
			// The cell is marked on the world map only when it has no tile-layer entry and is not
			// MOB or WALL. It is also skipped when it is an ITEM whose values2[1] lies in 0–5,
			// 8–15 or 27–33, so an ITEM with 6 is marked and one with 10 is not.
			if(!LevelData.dataTilesLayer[centerQuadX,centerQuadY] && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && !(indexValues2[0]=="ITEM" && ((values2[1]>=0 && values2[1]<=5) || (values2[1]>=8 && values2[1]<=15) || (values2[1]>=27 && values2[1]<=33)))){
								
				world.MarkPosition(new Point3D(centerQuadX, centerQuadY, 0), false);		//openworldmap		
			}
			
			// Healing applies only below max. The zone heal is added, then clamped to
			// [-DamageTiles, PLAYER_LIFEMAX], e.g. life 8, max 10, heal 5 gives 13, clamped to 10.
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX){
				healOKECHA += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1] , -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] , GlobalData.PLAYER_LIFEMAX);
				
				// Called once for each cell that healed.
				ModifLifeTile(centerQuadX, centerQuadY);
			}
		}
		
		// Life is updated inside each block, so once an earlier cell brings the player to full,
		// later cells in this call clear their dark but no longer heal.
		if(LevelData.dataDarksLayer[nW,centerQuadY]){
			ldko = true;
			DestroyImmediate(darksLayer[nW,centerQuadY]);
			darkToClear--;
			
			GameObject effectDarkW = Instantiate(GameData.effectsPrefabs[3],transform.position, transform.rotation) as GameObject;		
			effectDarkW.transform.position = new Vector3(nW*64f, centerQuadY*64f, -4);
			effectDarkW.tag = "shatter";
			
			LevelData.dataDarksLayer[nW,centerQuadY] = false;
			
			testValues2(nW, centerQuadY);
			
			if(!LevelData.dataTilesLayer[nW,centerQuadY] && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && !(indexValues2[0]=="ITEM" && ((values2[1]>=0 && values2[1]<=5) || (values2[1]>=8 && values2[1]<=15) || (values2[1]>=27 && values2[1]<=33)))){
				
				world.MarkPosition(new Point3D(nW, centerQuadY, 0), false);			//openworldmap
			}
			
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX){
				healOKECHA += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1] , -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] , GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(nW, centerQuadY);
			}
		}
		
		if(LevelData.dataDarksLayer[eW,centerQuadY]){
			ldko = true;
			DestroyImmediate(darksLayer[eW,centerQuadY]);
			darkToClear--;
						
			GameObject effectDarkE = Instantiate(GameData.effectsPrefabs[3],transform.position, transform.rotation) as GameObject;		
			effectDarkE.transform.position = new Vector3(eW*64f, centerQuadY*64f, -4);
			effectDarkE.tag = "shatter";
			
			LevelData.dataDarksLayer[eW,centerQuadY] = false;
			
			testValues2(eW, centerQuadY);
			
			if(!LevelData.dataTilesLayer[eW,centerQuadY] && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && !(indexValues2[0]=="ITEM" && ((values2[1]>=0 && values2[1]<=5) || (values2[1]>=8 && values2[1]<=15) || (values2[1]>=27 && values2[1]<=33)))){
				
				world.MarkPosition(new Point3D(eW, centerQuadY, 0), false);			//openworldmap		
			}
			
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX){
				healOKECHA += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1] , -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] , GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(eW, centerQuadY);
			}
		}
		
		if(LevelData.dataDarksLayer[nW,sW]){
			ldko = true;
			DestroyImmediate(darksLayer[nW,sW]);
			darkToClear--;
			
			GameObject effectDarkSW = Instantiate(GameData.effectsPrefabs[3],transform.position, transform.rotation) as GameObject;		
			effectDarkSW.transform.position = new Vector3(nW*64f, sW*64f, -4);
			effectDarkSW.tag = "shatter";
			
			LevelData.dataDarksLayer[nW,sW] = false;
			
			testValues2(nW, sW);
			
			if(!LevelData.dataTilesLayer[nW,sW] && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && !(indexValues2[0]=="ITEM" && ((values2[1]>=0 && values2[1]<=5) || (values2[1]>=8 && values2[1]<=15) || (values2[1]>=27 && values2[1]<=33)))){
				
				world.MarkPosition(new Point3D(nW, sW, 0), false);			//openworldmap
			}
			
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX){
				healOKECHA += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1] , -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] , GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(nW, sW);
			}
		}
		
		if(LevelData.dataDarksLayer[centerQuadX,sW]){
			ldko = true;
			DestroyImmediate(darksLayer[centerQuadX,sW]);
			darkToClear--;
			
			GameObject effectDarkS = Instantiate(GameData.effectsPrefabs[3],transform.position, transform.rotation) as GameObject;		
			effectDarkS.transform.position = new Vector3(centerQuadX*64f, sW*64f, -4);
			effectDarkS.tag = "shatter";
			
			LevelData.dataDarksLayer[centerQuadX,sW] = false;
			
			testValues2(centerQuadX, sW);
			
			if(!LevelData.dataTilesLayer[centerQuadX,sW] && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && !(indexValues2[0]=="ITEM" && ((values2[1]>=0 && values2[1]<=5) || (values2[1]>=8 && values2[1]<=15) || (values2[1]>=27 && values2[1]<=33)))){
				
				world.MarkPosition(new Point3D(centerQuadX, sW, 0), false);			//openworldmap		
			}
			
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX){
				healOKECHA += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1] , -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] , GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(centerQuadX, sW);
			}
		}
		
		if(LevelData.dataDarksLayer[eW,sW]){
			ldko = true;
			DestroyImmediate(darksLayer[eW,sW]);
			darkToClear--;
			
			GameObject effectDarkSE = Instantiate(GameData.effectsPrefabs[3],transform.position, transform.rotation) as GameObject;		
			effectDarkSE.transform.position = new Vector3(eW*64f, sW*64f, -4);
			effectDarkSE.tag = "shatter";
			
			LevelData.dataDarksLayer[eW,sW] = false;
			
			testValues2(eW, sW);
			
			if(!LevelData.dataTilesLayer[eW,sW] && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && !(indexValues2[0]=="ITEM" && ((values2[1]>=0 && values2[1]<=5) || (values2[1]>=8 && values2[1]<=15)|| (values2[1]>=27 && values2[1]<=33)))){
				
				world.MarkPosition(new Point3D(eW, sW, 0), false);			//openworldmap		
			}
			
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX){
				healOKECHA += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1] , -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] , GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(eW, sW);
			}
		}
		
		if(LevelData.dataDarksLayer[nW,nN]){
			ldko = true;
			DestroyImmediate(darksLayer[nW,nN]);
			darkToClear--;
			
			GameObject effectDarkNW = Instantiate(GameData.effectsPrefabs[3],transform.position, transform.rotation) as GameObject;		
			effectDarkNW.transform.position = new Vector3(nW*64f, nN*64f, -4);
			effectDarkNW.tag = "shatter";
			
			LevelData.dataDarksLayer[nW,nN] = false;
			
			testValues2(nW, nN);
			
			if(!LevelData.dataTilesLayer[nW,nN] && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && !(indexValues2[0]=="ITEM" && ((values2[1]>=0 && values2[1]<=5) || (values2[1]>=8 && values2[1]<=15) || (values2[1]>=27 && values2[1]<=33)))){
				
				world.MarkPosition(new Point3D(nW, nN, 0), false);			//openworldmap		
			}
			
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX){
				healOKECHA += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1] , -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] , GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(nW, nN);
			}
		}
		
		if(LevelData.dataDarksLayer[centerQuadX,nN]){
			ldko = true;
			DestroyImmediate(darksLayer[centerQuadX,nN]);
			darkToClear--;
			
			GameObject effectDarkN = Instantiate(GameData.effectsPrefabs[3],transform.position, transform.rotation) as GameObject;		
			effectDarkN.transform.position = new Vector3(centerQuadX*64f, nN*64f, -4);
			effectDarkN.tag = "shatter";
			
			LevelData.dataDarksLayer[centerQuadX,nN] = false;
			
			testValues2(centerQuadX, nN);
			
			if(!LevelData.dataTilesLayer[centerQuadX,nN] && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && !(indexValues2[0]=="ITEM" && ((values2[1]>=0 && values2[1]<=5) || (values2[1]>=8 && values2[1]<=15) || (values2[1]>=27 && values2[1]<=33)))){
			
				world.MarkPosition(new Point3D(centerQuadX, nN, 0), false);			//openworldmap		
			}
			
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX){
				healOKECHA += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1] , -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] , GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(centerQuadX, nN);
			}
		}
		
		if(LevelData.dataDarksLayer[eW,nN]){
			ldko = true;
			DestroyImmediate(darksLayer[eW,nN]);
			darkToClear--;
			
			GameObject effectDarkNE = Instantiate(GameData.effectsPrefabs[3],transform.position, transform.rotation) as GameObject;		
			effectDarkNE.transform.position = new Vector3(eW*64f, nN*64f, -4);
			effectDarkNE.tag = "shatter";
			
			LevelData.dataDarksLayer[eW,nN] = false;
			
			testValues2(eW, nN);
			
			if(!LevelData.dataTilesLayer[eW,nN] && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && !(indexValues2[0]=="ITEM" && ((values2[1]>=0 && values2[1]<=5) || (values2[1]>=8 && values2[1]<=15) || (values2[1]>=27 && values2[1]<=33)))){
				
				world.MarkPosition(new Point3D(eW, nN, 0), false);			//openworldmap		
			}
			
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX){
				healOKECHA += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1] , -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] , GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(eW, nN);
			}
		}
		
		// The heal sound needs both some healing and nothurt. Because nothurt is reset to true
		// just below, a false value silences only this one call.
		if(healOKECHA != 0 && nothurt){AudioController.Play("HealingTile");}
		
		// Only one discovery sound plays, however many of the nine cells were cleared.
		if(ldko){AudioController.Play("DiscoverDark");}		
		
		nothurt = true;
		
		// Achievement 0 unlocks once darkToClear reaches zero or below, and only if it is not
		// already unlocked.
		if(darkToClear <= 0 && !GlobalData.achievUnlock[0]){unlockAchiev(0);}	//2_DARK CLEARED !
		
	}
	
}
