using UnityEngine;
using DG.Tweening;

public partial class GameManagerROGUE : MonoBehaviour {
	//Game Manager ROGUE
	//Manage the game in Rogue Mode


	private void testQuadDark2 (int goX, int goY)
	{
		//Test the visibility around the tile the player has touched

		int pointX = goX;	//Position of the center of our check area on X axis
		int pointY = goY;	//Position of the center of our check area on Y axis

		// The nine cells from (goX-1, goY-1) to (goX+1, goY+1) are read with no bounds test, so
		// goX and goY must lie at least one cell inside the grid or the arrays throw
		// IndexOutOfRangeException.
		int pointXMoins = pointX-1;	//Position at the left of the center
		int pointXPlus = pointX+1;	//Position at the right of the center
		int pointYMoins = pointY-1;	//Position at the bot of the center
		int pointYPlus = pointY+1;	//Position at the top of the center

		// Sums the full heal amount of each cell that healed, not the life actually gained after
		// clamping; it only decides whether the heal sound plays.
		int healTotal = 0;			//Life healed by exploring
		bool newDark = false;		//Boolean to check if we discovered new tiles

		// The eight blocks below repeat this one for each neighbour, so a change to the reveal,
		// walkability or heal rules has to be made in all nine.
		if(LevelData.dataDarksLayer[pointX,pointY]){		//If we are on a dark, remove it

			newDark = true;

			// DestroyImmediate removes the dark object within this frame rather than at its end.
			DestroyImmediate(darksLayer[pointX,pointY]);						//Detroy the gameObject
			
			GameObject shatter = Instantiate(GameData.effectsPrefabs[3],transform.position, transform.rotation) as GameObject;		//Instantiate the shatter particle
			// Tile coordinates map to world units at 64 per tile; tile (3,2) gives (192,128) with
			// z -4.
			shatter.transform.position = new Vector3((pointX*64),(pointY*64),-4);
			shatter.tag = "shatter";
		
			// The flag is cleared here, so a cell is revealed, and can heal, only once.
			LevelData.dataDarksLayer[pointX,pointY] = false;				//Update the layout

			// testValues2 overwrites the shared indexValues2 and values2 fields, so the walkable
			// test right after must read them before another cell is tested.
			testValues2(pointX,pointY);										//Test values at the current tile position

			// The cell becomes walkable for the pathfinding grid only if it is not a tile-layer
			// cell, not a MOB or WALL, and not an ITEM whose second value is in 0-5, 8-15 or
			// 27-33; items such as 6, 7 or 16-26 stay walkable.
			if(!LevelData.dataTilesLayer[pointX,pointY] && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
			   && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) 
			   && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33)) {														//If not a wall nor an item
				world.MarkPosition(new Point3D(pointX,pointY,0), false);									//We make it walkable by the AI
			}

			// Each revealed cell heals by HealTiles for the current minizone while life is below
			// max; DUNGEON_MINIZONE must be at least 1 to index the array.
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX){											//Heal Player if needed
				healTotal += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				// Example: life 8 of 10 and heal 3 gives 10; a second cell in the same call then
				// skips healing because life equals max, yet healTotal already holds 3. The lower
				// clamp bound is minus the zone's tile damage.
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(pointX,pointY);
			}
		}     	


		if(LevelData.dataDarksLayer[pointXMoins,pointY]){	//Test if we need to remove another dark

			newDark = true;

			DestroyImmediate(darksLayer[pointXMoins,pointY]);
			
			GameObject shatter = Instantiate(GameData.effectsPrefabs[3],transform.position, transform.rotation) as GameObject;
			shatter.transform.position = new Vector3((pointXMoins*64),(pointY*64),-4);
			shatter.tag = "shatter";
			
			LevelData.dataDarksLayer[pointXMoins,pointY] = false;
			
			testValues2(pointXMoins,pointY);
			
			
			if(!LevelData.dataTilesLayer[pointXMoins,pointY] && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
			   && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) 
			   && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33)) {
				world.MarkPosition(new Point3D(pointXMoins,pointY,0), false);
			}
			
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX){
				healTotal += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(pointXMoins,pointY);
			}
		} 
		

		if(LevelData.dataDarksLayer[pointXPlus,pointY]){	//Test if we need to remove another dark

			newDark = true;

			DestroyImmediate(darksLayer[pointXPlus,pointY]);
			
			GameObject shatter = Instantiate(GameData.effectsPrefabs[3],transform.position, transform.rotation) as GameObject;
			shatter.transform.position = new Vector3((pointXPlus*64),(pointY*64),-4);
			shatter.tag = "shatter";
			
			LevelData.dataDarksLayer[pointXPlus,pointY] = false;
			
			testValues2(pointXPlus,pointY);
			
			
			if(!LevelData.dataTilesLayer[pointXPlus,pointY] && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
			   && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) 
			   && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33)) {
				world.MarkPosition(new Point3D(pointXPlus,pointY,0), false);
			}
			
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX){
				healTotal += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(pointXPlus,pointY);
			}
		} 



		if(LevelData.dataDarksLayer[pointXMoins,pointYMoins]){	//Test if we need to remove another dark

			newDark = true;

			DestroyImmediate(darksLayer[pointXMoins,pointYMoins]);
			
			GameObject shatter = Instantiate(GameData.effectsPrefabs[3],transform.position, transform.rotation) as GameObject;
			shatter.transform.position = new Vector3((pointXMoins*64),(pointYMoins*64),-4);
			shatter.tag = "shatter";
			
			LevelData.dataDarksLayer[pointXMoins,pointYMoins] = false;
			
			testValues2(pointXMoins,pointYMoins);
			
			
			if(!LevelData.dataTilesLayer[pointXMoins,pointYMoins] && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
			   && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) 
			   && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33)) {
				world.MarkPosition(new Point3D(pointXMoins,pointYMoins,0), false);
			}
			
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX){
				healTotal += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(pointXMoins,pointYMoins);
			}
		} 

		
		if(LevelData.dataDarksLayer[pointX,pointYMoins]){	//Test if we need to remove another dark

			newDark = true;

			DestroyImmediate(darksLayer[pointX,pointYMoins]);
			
			GameObject shatter = Instantiate(GameData.effectsPrefabs[3],transform.position, transform.rotation) as GameObject;
			shatter.transform.position = new Vector3((pointX*64),(pointYMoins*64),-4);
			shatter.tag = "shatter";
			
			LevelData.dataDarksLayer[pointX,pointYMoins] = false;
			
			testValues2(pointX,pointYMoins);
			
			
			if(!LevelData.dataTilesLayer[pointX,pointYMoins] && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
			   && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) 
			   && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33)) {
				world.MarkPosition(new Point3D(pointX,pointYMoins,0), false);
			}
			
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX){
				healTotal += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(pointX,pointYMoins);
			}
		} 
		

		if(LevelData.dataDarksLayer[pointXPlus,pointYMoins]){	//Test if we need to remove another dark

			newDark = true;

			DestroyImmediate(darksLayer[pointXPlus,pointYMoins]);
			
			GameObject shatter = Instantiate(GameData.effectsPrefabs[3],transform.position, transform.rotation) as GameObject;
			shatter.transform.position = new Vector3((pointXPlus*64),(pointYMoins*64),-4);
			shatter.tag = "shatter";
			
			LevelData.dataDarksLayer[pointXPlus,pointYMoins] = false;
			
			testValues2(pointXPlus,pointYMoins);
			
			
			if(!LevelData.dataTilesLayer[pointXPlus,pointYMoins] && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
			   && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) 
			   && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33)) {
				world.MarkPosition(new Point3D(pointXPlus,pointYMoins,0), false);
			}
			
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX){
				healTotal += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(pointXPlus,pointYMoins);
			}
		} 
		

		if(LevelData.dataDarksLayer[pointXMoins,pointYPlus]){	//Test if we need to remove another dark

			newDark = true;

			DestroyImmediate(darksLayer[pointXMoins,pointYPlus]);
			
			GameObject shatter = Instantiate(GameData.effectsPrefabs[3],transform.position, transform.rotation) as GameObject;
			shatter.transform.position = new Vector3((pointXMoins*64),(pointYPlus*64),-4);
			shatter.tag = "shatter";
			
			LevelData.dataDarksLayer[pointXMoins,pointYPlus] = false;
			
			testValues2(pointXMoins,pointYPlus);
			
			
			if(!LevelData.dataTilesLayer[pointXMoins,pointYPlus] && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
			   && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) 
			   && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33)) {
				world.MarkPosition(new Point3D(pointXMoins,pointYPlus,0), false);
			}
			
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX){
				healTotal += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(pointXMoins,pointYPlus);
			}
		} 
		

		if(LevelData.dataDarksLayer[pointX,pointYPlus]){	//Test if we need to remove another dark

			newDark = true;

			DestroyImmediate(darksLayer[pointX,pointYPlus]);
			
			GameObject shatter = Instantiate(GameData.effectsPrefabs[3],transform.position, transform.rotation) as GameObject;
			shatter.transform.position = new Vector3((pointX*64),(pointYPlus*64),-4);
			shatter.tag = "shatter";
			
			LevelData.dataDarksLayer[pointX,pointYPlus] = false;
			
			testValues2(pointX,pointYPlus);
			
			
			if(!LevelData.dataTilesLayer[pointX,pointYPlus] && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
			   && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) 
			   && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33)) {
				world.MarkPosition(new Point3D(pointX,pointYPlus,0), false);
			}
			
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX){
				healTotal += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(pointX,pointYPlus);
			}
		} 


		if(LevelData.dataDarksLayer[pointXPlus,pointYPlus]){	//Test if we need to remove another dark

			newDark = true;

			DestroyImmediate(darksLayer[pointXPlus,pointYPlus]);
			
			GameObject shatter = Instantiate(GameData.effectsPrefabs[3],transform.position, transform.rotation) as GameObject;
			shatter.transform.position = new Vector3((pointXPlus*64),(pointYPlus*64),-4);
			shatter.tag = "shatter";
			
			LevelData.dataDarksLayer[pointXPlus,pointYPlus] = false;
			
			testValues2(pointXPlus,pointYPlus);
			
			
			if(!LevelData.dataTilesLayer[pointXPlus,pointYPlus] && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
			   && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) 
			   && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33)) {
				world.MarkPosition(new Point3D(pointXPlus,pointYPlus,0), false);
			}
			
			if(GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX){
				healTotal += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(pointXPlus,pointYPlus);
			}
		} 


		// If nothurt was set false before this call, the heal sound is skipped for this call only,
		// because it is reset to true at the end.
		if(healTotal != 0 && nothurt){												//If we received some heal, play audio
			AudioController.Play("HealingTile");
		}

		if(newDark){																//If new map has been discovered, play audio
			AudioController.Play("DiscoverDark");
		}



		nothurt = true;																//At the end of the movement, we were not hurt
	}





	/// <summary>
	/// Moves the player instantly to (movex, movey), placing the holder without a tween, then
	/// reveals darks, refreshes the life display and moves the camera.
	/// </summary>
	private void moveDirectPosition (int movex, int movey)
	{
		// cantClick only blocks the move itself; the camera update and the pending hit animation
		// below still run.
		if(!cantClick){
			
			AudioController.Play("BruitsdePas");									//Play player walk audio

			DestroyTagObjects("path");												//Destroy gameObjects that eventually needed to be destroyed


			float life = GlobalData.PLAYER_LIFE;									//Life of the player
			// Example: tile 5 gives x 320.
			float toX = movex*64;													//Position on X of the touched tile
			float toY = movey*64;													//Position on Y of the touched tile



			//Put layout back at default
			testIndex(GlobalData.PlayerPosX , GlobalData.PlayerPosY);
			// The old cell is reset to the empty layout string unless it holds ITEM 6-10, ITEM
			// 17-23 or WALL 2-3; those cells keep their entry after the player leaves. int.Parse
			// throws FormatException if the second field is not an integer.
			if(!(indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 6 && int.Parse(indexTest[1]) <= 10) 
			   && !(indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 17 && int.Parse(indexTest[1]) <= 23) 
			   && !(indexTest[0] == "WALL" && int.Parse(indexTest[1]) >= 2 && int.Parse(indexTest[1]) <= 3)){
				LevelData.dataObjectsLayer[GlobalData.PlayerPosX , GlobalData.PlayerPosY] = "0-0-0-1-0-0-0-0";
			}
			
			//change layout the player have touched
			testIndex(movex , movey);
			// The destination gets the PLAYER string under the same exceptions, so stepping onto
			// one of those cells leaves the layout showing the item or wall rather than the
			// player.
			if(!(indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 6 && int.Parse(indexTest[1]) <= 10) 
			   && !(indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 17 && int.Parse(indexTest[1]) <= 23) 
			   && !(indexTest[0] == "WALL" && int.Parse(indexTest[1]) >= 2 && int.Parse(indexTest[1]) <= 3)){
				LevelData.dataObjectsLayer[movex , movey] = "PLAYER-0-1-0-0-0-0-0-0";
			}



			// Each direction ends as -1, 0 or 1 and must be worked out before the player position
			// is overwritten, since it compares against the old position.
			int dirCalcX = 0;														//Direction of player movement on X axis (right or left)
			int dirCalcY = 0;														//Direction of player movement on Y axis (up or bot)


			if(movex > GlobalData.PlayerPosX){
				dirCalcX = 1;
			}
			if(movex < GlobalData.PlayerPosX){
				dirCalcX = -1;
			}
			if(movey > GlobalData.PlayerPosY){
				dirCalcY = 1;
			}
			if(movey < GlobalData.PlayerPosY){
				dirCalcY = -1;
			}


			//Set current player coordinate to the new position
			GlobalData.PlayerPosX = movex;
			GlobalData.PlayerPosY = movey;


			// The tweens are forced to their end before the holder is placed, so a running "move"
			// or "HitPlayer" tween cannot keep updating afterwards and shift the holder off the
			// new tile.
			DOTween.Complete ("HitPlayer");								//Complete DOTWeen tweens if some are not finished yet
			DOTween.Complete ("move");
			playerHolder.transform.position = new Vector3(toX,toY, GlobalData.calcZ (movex, movey));		//Replace player's holder to the new position
			// Runs after the position update, so the reveal is centred on the new tile.
			testQuadDark();																					//Test darks around new player position
			
			myUI.UpdateLife();											//Update player's life
			myUI.UpdateLifeBar();										//Update player's life bar
		}

		
		//Camera movement
		if(GlobalData.cameraPlayer){
			CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
		}else{
			MoveCam();
		}
		
		
		//Hit at the ennd of the player's movement
		if(AnimeHitPlayer){
			// The flag is cleared before the animation so it plays once per time it is set.
			AnimeHitPlayer = false;
			AnimeHit(player);
		}
	}

	










	/// <summary>
	/// Same layout update as moveDirectPosition, but the holder is moved by ContinueMovePlayer or
	/// SingleMovePlayer and the camera is not touched here.
	/// </summary>
	private void movePosition (int movex, int movey)
	{
		if(!cantClick){
			
			AudioController.Play("BruitsdePas");										//Play player walk audio

			DestroyTagObjects("path");													//Destroy gameObjects that eventually needed to be destroyed


			float life = GlobalData.PLAYER_LIFE;										//Life of the player
			float toX = movex*64;														//Position on X of the touched tile
			float toY = movey*64;														//Position on Y of the touched tile




			//Put layout back at default
			testIndex(GlobalData.PlayerPosX , GlobalData.PlayerPosY);
			if(!(indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 6 && int.Parse(indexTest[1]) <= 10) 
			   && !(indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 17 && int.Parse(indexTest[1]) <= 23) 
			   && !(indexTest[0] == "ITEM" && GlobalData.InventoryFull && int.Parse(indexTest[1]) >= 24 && int.Parse(indexTest[1]) <= 26) 
			   && !(indexTest[0] == "WALL" && int.Parse(indexTest[1]) >= 2 && int.Parse(indexTest[1]) <= 3)){
				LevelData.dataObjectsLayer[GlobalData.PlayerPosX , GlobalData.PlayerPosY] = "0-0-0-1-0-0-0-0";
			}
			
			//change layout the player have touched
			testIndex(movex , movey);
			if(!(indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 6 && int.Parse(indexTest[1]) <= 10) 
			   && !(indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 17 && int.Parse(indexTest[1]) <= 23) 
			   && !(indexTest[0] == "ITEM" && GlobalData.InventoryFull && int.Parse(indexTest[1]) >= 24 && int.Parse(indexTest[1]) <= 26) 
			   && !(indexTest[0] == "WALL" && int.Parse(indexTest[1]) >= 2 && int.Parse(indexTest[1]) <= 3)){
				LevelData.dataObjectsLayer[movex , movey] = "PLAYER-0-1-0-0-0-0-0-0";
			}
			





			//Set current player coordinate to the new position
			GlobalData.PlayerPosX = movex;
			GlobalData.PlayerPosY = movey;


			DOTween.Complete ("HitPlayer");								//Complete DOTWeen tweens if some are not finished yet
			DOTween.Complete ("move");
			


			if(moreThanOne){											//Move our player through the tiles until our final destination if it is more than 1 tile
				ContinueMovePlayer(new Vector3(toX,toY, GlobalData.calcZ (movex, movey)));
			}else{														//If it is 1 tile only
				SingleMovePlayer(new Vector3(toX,toY, GlobalData.calcZ (movex, movey)), smoothMove);
			}

			// The dark and mob tests run right after the move call starts, using the new PlayerPos
			// values already stored.
			testQuadDark();												//Test darks around new player position
			TestMobStatus();											//Test mob status
		}
	}
	

	
	
	/// <summary>
	/// Without WallSpell a wall takes two calls: the first applies the damage, moves the player and
	/// sets goDestroyWall; the second clears the wall, places the player on it and shows the
	/// damage. With WallSpell the wall is cleared in one call and the player does not move.
	/// </summary>
	private void destroyWall(int movex, int movey){													//Destruction of the wall

		AudioController.Play("DestroyWall");														//Play destroy wall audio
		
		myUI.wallActivated.SetActive(false);														//Desactivate cursor wall
		
		CursorParticle.SetActive(false);															//Desactivate cursor particle

		
		float life = GlobalData.PLAYER_LIFE;														//Life of the player
		float toX = movex*64;																		//Position on X of the touched tile
		float toY = movey*64;																		//Position on Y of the touched tile


		int wallDamagethis = 0;																		//Damages from the wall


		//Put layout back at default
		testIndex(GlobalData.PlayerPosX , GlobalData.PlayerPosY);
		// This reset runs on every call, in all three branches.
		if(!(indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 6 && int.Parse(indexTest[1]) <= 10) 
		   && !(indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 17 && int.Parse(indexTest[1]) <= 23) 
		   && !(indexTest[0] == "ITEM" && GlobalData.InventoryFull && int.Parse(indexTest[1]) >= 24 && int.Parse(indexTest[1]) <= 26) 
		   && !(indexTest[0] == "WALL" && int.Parse(indexTest[1]) >= 2 && int.Parse(indexTest[1]) <= 3)){
			LevelData.dataObjectsLayer[GlobalData.PlayerPosX , GlobalData.PlayerPosY] = "0-0-0-1-0-0-0-0";
		}

		
		if(!GlobalData.WallSpell && !goDestroyWall){						//If we have not used a spell for destroying it, then we prepare future destruction of the wall after player's movement through tiles

			goDestroyX = movex;												//Position of the wall X axis
			goDestroyY = movey;												//Position of the wall Y axis


			// Counts walls broken without a spell; achievement 3 unlocks when the count reaches
			// 100, and counting stops once it is unlocked.
			if(!GlobalData.achievUnlock[3]){								//Achiev update
				GlobalData.achievNumi[3] += 1;
				if(GlobalData.achievNumi[3] >= 100){
					unlockAchiev(3);
				}
			}


			//Damages Tests

			if(GlobalData.PLAYER_CLASSNUM != 1){										//If player's class is not the second one (the one who takes less damages in general)
				// Example: tile damage 10 costs 10 life.
				wallDamagethis = LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1];	//Damages = damages of the wall
				GlobalData.PLAYER_LIFE -= LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.statTotalReceive += LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1];
			}else if(!GlobalData.BonusWalls){											//If player's class is the second one and has no walls bonus
				// Example: tile damage 5 gives ceil(1.5) = 2 as the shown damage.
				wallDamagethis = Mathf.CeilToInt(LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] * 0.3f);	//Damages of the wall reduced more than normal
				GlobalData.PLAYER_LIFE -= Mathf.CeilToInt(LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] * 0.3f);
			}else{																		//Last damage test
				// Integer division rounds down: tile damage 7 costs 3.
				wallDamagethis = LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] / 2;

				GlobalData.PLAYER_LIFE -= LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] / 2;
				GlobalData.statTotalReceive += LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] / 2;
			}



			// movePosition runs while goDestroyWall is still false; the flag is set only after the
			// move.
			movePosition(movex,movey);											//Then move player straight until the tile before the destruction of the wall

			if(moreThanOne){
				FinishMovePlayer(smoothMove);									//Finish player's movement on the tile we will destroy the wall
			}

			toModifLife = wallDamagethis;										//Damages to apply after destruction
			goDestroyWall = true;												//Activate destruction boolean





		}else if(!GlobalData.WallSpell && goDestroyWall){						//If the destruction boolean is True


			// Cleared first, so the next wall starts again with a first call.
			goDestroyWall = false;												//Desactivate destruction boolean






			// Unlike movePosition, the target is always marked as the player, with no item or wall
			// exceptions.
			LevelData.dataObjectsLayer[movex , movey] = "PLAYER-0-1-0-0-0-0-0-0";			//Update layout : Player arrived on his destination
			LevelData.dataTilesLayer[movex , movey] = false;		


			world.MarkPosition(new Point3D(movex,movey,0), false);										//Make the tile position Walkable for the AI
			
			EraseQuadTiles(movex,movey);																//Erase tiles surrounding player's position
			DrawQuadTiles(movex,movey);																	//Draw new tiles surrounding player's position
			
			GlobalData.PlayerPosX = movex;																				//New player's position X axis
			GlobalData.PlayerPosY = movey;																				//New player's position Y axis


					
			DOTween.Complete ("HitPlayer");								//Complete DOTWeen tweens if some are not finished yet



			// Set before testQuadDark so the reveal in this call runs with nothurt false.
			nothurt = false;											//The player was hurt at the end of this movement
			
			testQuadDark();												//Test darks around new player position
			MoveCam();													//Camera movement

			myUI.UpdateLife();											//Update player's life
			myUI.UpdateLifeBar();										//Update player's life bar




			// Hurt feedback shows only while life stays above 0; at 0 or below none of it runs
			// here.
			if(GlobalData.PLAYER_LIFE > 0 && !GlobalData.WallSpell){									//If player's life > 0

				myUI.ShowPlayerDamages(wallDamagethis);													//Display player damages received by the wall

				AudioObject audioPlayHurt = AudioController.Play("Ouch"+GlobalData.PLAYER_GENDER);		//Play player hurt audio
				AnimeHitPlayer = true;																	//Boolean hit animation active
				AnimeHit(player);																		//Hit animation player

				// The pitch is set only when Play returned an object.
				if(audioPlayHurt != null){																				//Adjust audio pitch
					audioPlayHurt.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
				}



				//Wall hit effect
				GameObject instHit = Instantiate(LevelData.playerPrefabs[3],player.transform.position, transform.rotation) as GameObject;
				// Parented to the player with local z -5, so the effect follows the player.
				instHit.transform.parent = player.transform;
				instHit.transform.localPosition = new Vector3(0,0,-5);
				instHit.name = "hitPlayer";
				hitPlayerName = "hitPlayer";

				TestMobStatus();														//Test player's status
			}


		}else{																		//If Wall Destruction by spell

			// This branch runs whenever WallSpell is set, whatever goDestroyWall holds; the player
			// takes no damage and does not move.
			GameObject instWallSpell = Instantiate(GameData.effectsPrefabs[0],transform.position, transform.rotation) as GameObject;	//Instantiate wall spell effect
			instWallSpell.transform.position = new Vector3(toX,toY,-4);
			instWallSpell.name = "WallEffect";

			AudioController.Play("WallSpell");														//Play wall destroy audio
			
			GameObject wallFlame = GameObject.Find("WallFlame");									//Destroy player's buff
			Destroy(wallFlame);
						
			// Clearing the flag means the next wall goes through the damage path unless the spell
			// is cast again.
			GlobalData.WallSpell = false;															//Buff player's desactivated

			LevelData.dataTilesLayer[movex , movey] = false;										//Update Layout

			
			world.MarkPosition(new Point3D(movex,movey,0), false);									//Make the tile position Walkable for the AI
			
			EraseQuadTiles(movex,movey);															//Erase tiles surrounding player's position
			DrawQuadTiles(movex,movey);																//Draw new tiles surrounding player's position
		}
	}
	
	
	








	/// <summary>
	/// Reveals the 3x3 area around (movex, movey) without moving the player; the same bounds rule
	/// as testQuadDark2 applies.
	/// </summary>
	private void goPlace (int movex, int movey)
	{
		float life = GlobalData.PLAYER_LIFE;														//Life of the player
		
		testQuadDark2(movex , movey);																//Test darks around the given position
		
	}
}
