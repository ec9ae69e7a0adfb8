/*
 * Moves the player across the campaign grid and updates the grid data around each move.
 * movePosition and moveDirectPosition first empty the player's old cell in the objects layer and
 * write the player marker into the new cell. A treasure, boss throne, statue or (in movePosition)
 * a chest with a full inventory is left in place instead. Both then place or animate the player
 * and call testQuadDark. A normal destroyWall takes two calls linked by goDestroyWall: the first
 * damages the player and starts the move, and the second turns the wall into floor and plays the
 * hit feedback, while with WallSpell set a single call clears the wall without damage. goPlace and
 * testQuadDark2 lift darkness on a 3x3 block and heal the player for each dark cell removed while
 * below maximum life.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class GameManagerCAMPAIGN : MonoBehaviour {

	/// <summary>
	/// When true, movePosition continues an ongoing multi-step animation and destroyWall closes it
	/// with FinishMovePlayer; when false, movePosition plays a single move.
	/// </summary>
	private bool moreThanOne;
	public GameObject CursorParticle;
	/// <summary>
	/// moveDirectPosition sets this object straight to the target world position, with no tween.
	/// </summary>
	private GameObject playerHolder;
	private GameObject hitPlayer;
	/// <summary>
	/// Wall cell recorded by the first destroyWall call of a normal wall break.
	/// </summary>
	private int goDestroyX;
	private int goDestroyY;
	/// <summary>
	/// Allows the healing sound in testQuadDark2; destroyWall sets it false after wall damage, and
	/// testQuadDark2 sets it back to true at its end.
	/// </summary>
	private bool nothurt;
	private string hitPlayerName;
	/// <summary>
	/// Passed along with the target to SingleMovePlayer and FinishMovePlayer.
	/// </summary>
	private float smoothMove;
	/// <summary>
	/// Filled by testIndex; element 0 is the cell's kind, compared to "ITEM" or "WALL", and element
	/// 1 is read with int.Parse, which throws if it isn't numeric.
	/// </summary>
	private string[] indexTest;

	/// <summary>
	/// Lifts darkness from (goX, goY) and its eight neighbours in the order centre, W, E, NW, N,
	/// NE, SW, S, SE, running the same steps for each dark cell found. The neighbour indices are
	/// used without bounds checks, so the cell must lie at least one step inside the layer arrays.
	/// Cells already cleared are skipped, so a second call on the same spot clears and heals
	/// nothing.
	/// </summary>
	void testQuadDark2 (int goX, int goY) {
		
		int x = goX;
		int y = goY;
		int w = x - 1;
		int e = x + 1;
		int n = y - 1;
		int s = y + 1;
		
		// Sums the heal applied across the nine cells; it is only tested for non-zero to choose
		// the sound.
		int heal = 0;
		// Set when at least one dark cell is cleared, so the discovery sound plays once per call
		// rather than once per cell.
		bool powDark = false;
		
		//MIDDLE
		
		if (LevelData.dataDarksLayer[x,y]) {
			
			powDark = true;
			
			// The overlay object is removed in the same frame. darkToClear drops by one per
			// cleared cell, which drives the achievement check at the end.
			DestroyImmediate(darksLayer[x,y]);
			darkToClear --;
			
			// The shatter effect goes to the cell's world position at 64 units per cell, so cell
			// (3, 5) lands at (192, 320, -4).
			GameObject newEffect4 = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			newEffect4.transform.position = new Vector3(x*64, y*64, -4);
			newEffect4.tag = "shatter";
			
			LevelData.dataDarksLayer[x,y] = false;
			
			// testValues2 fills indexValues2 and values2 for this cell. The cell is marked in
			// world with false only if it has no tile and isn't a mob, a wall or an item numbered
			// 0–5, 8–15 or 27–33; those cells keep their current marking.
			testValues2(x,y);
			if (!LevelData.dataTilesLayer[x,y]
			    && indexValues2[0] != "MOB"
			    && indexValues2[0] != "WALL"
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 27 && values2[1] <= 33))
			    ) {
				world.MarkPosition(new Point3D(x,y,0), false);
			}
			
			// Healing happens only below maximum life. The new life is life plus HealTiles for the
			// current minizone (index DUNGEON_MINIZONE - 1, so minizone 1 reads element 0),
			// clamped between -DamageTiles and PLAYER_LIFEMAX. With life 9, max 10 and a heal of
			// 2, life becomes 10, and later dark cells in the same call add nothing because life
			// is no longer below max.
			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				
				// heal is added before the clamp, so it can be larger than the life actually
				// gained.
				heal += LevelData.HealTiles[(GlobalData.DUNGEON_MINIZONE - 1)];
				
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE  + LevelData.HealTiles[(GlobalData.DUNGEON_MINIZONE - 1)], -LevelData.DamageTiles[(GlobalData.DUNGEON_MINIZONE - 1)], GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(x,y);
				
			}
			
		}
		
		//W
		
		if (LevelData.dataDarksLayer[w, y]) {
			
			// Same steps as the centre cell, for the western neighbour (x - 1, y).
			powDark = true;
			
			DestroyImmediate(darksLayer[w, y]);
			darkToClear --;
			
			GameObject newEffect4 = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			newEffect4.transform.position = new Vector3(w*64, y*64, -4);
			newEffect4.tag = "shatter";
			
			LevelData.dataDarksLayer[w,y] = false;
			
			testValues2(w,y);
			if (!LevelData.dataTilesLayer[w,y]
			    && indexValues2[0] != "MOB"
			    && indexValues2[0] != "WALL"
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 27 && values2[1] <= 33))
			    ) {
				world.MarkPosition(new Point3D(w,y,0), false);
			}
			
			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				
				heal += LevelData.HealTiles[(GlobalData.DUNGEON_MINIZONE - 1)];
				
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE  + LevelData.HealTiles[(GlobalData.DUNGEON_MINIZONE - 1)], -LevelData.DamageTiles[(GlobalData.DUNGEON_MINIZONE - 1)], GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(w,y);
				
			}
			
		}
		
		//E
		
		if (LevelData.dataDarksLayer[e, y]) {
			
			powDark = true;
			
			DestroyImmediate(darksLayer[e, y]);
			darkToClear --;
			
			GameObject newEffect4 = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			newEffect4.transform.position = new Vector3(e*64, y*64, -4);
			newEffect4.tag = "shatter";
			
			LevelData.dataDarksLayer[e,y] = false;
			
			testValues2(e,y);
			if (!LevelData.dataTilesLayer[e,y]
			    && indexValues2[0] != "MOB"
			    && indexValues2[0] != "WALL"
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 27 && values2[1] <= 33))
			    ) {
				world.MarkPosition(new Point3D(e,y,0), false);
			}
			
			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				
				heal += LevelData.HealTiles[(GlobalData.DUNGEON_MINIZONE - 1)];
				
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE  + LevelData.HealTiles[(GlobalData.DUNGEON_MINIZONE - 1)], -LevelData.DamageTiles[(GlobalData.DUNGEON_MINIZONE - 1)], GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(e,y);
				
			}
			
		}
		
		//NW
		
		if (LevelData.dataDarksLayer[w, n]) {
			
			// Diagonal neighbours shift both indices; the steps are otherwise identical.
			powDark = true;
			
			DestroyImmediate(darksLayer[w, n]);
			darkToClear --;
			
			GameObject newEffect4 = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			newEffect4.transform.position = new Vector3(w*64, n*64, -4);
			newEffect4.tag = "shatter";
			
			LevelData.dataDarksLayer[w,n] = false;
			
			testValues2(w,n);
			if (!LevelData.dataTilesLayer[w,n]
			    && indexValues2[0] != "MOB"
			    && indexValues2[0] != "WALL"
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 27 && values2[1] <= 33))
			    ) {
				world.MarkPosition(new Point3D(w,n,0), false);
			}

			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				
				heal += LevelData.HealTiles[(GlobalData.DUNGEON_MINIZONE - 1)];
				
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE  + LevelData.HealTiles[(GlobalData.DUNGEON_MINIZONE - 1)], -LevelData.DamageTiles[(GlobalData.DUNGEON_MINIZONE - 1)], GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(w,n);
				
			}
			
		}
		
		//N
		
		if (LevelData.dataDarksLayer[x, n]) {
			
			powDark = true;
			
			DestroyImmediate(darksLayer[x, n]);
			darkToClear --;
			
			GameObject newEffect4 = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			newEffect4.transform.position = new Vector3(x*64, n*64, -4);
			newEffect4.tag = "shatter";
			
			LevelData.dataDarksLayer[x,n] = false;
			
			testValues2(x,n);
			if (!LevelData.dataTilesLayer[x,n]
			    && indexValues2[0] != "MOB"
			    && indexValues2[0] != "WALL"
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 27 && values2[1] <= 33))
			    ) {
				world.MarkPosition(new Point3D(x,n,0), false);
			}
			
			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				
				heal += LevelData.HealTiles[(GlobalData.DUNGEON_MINIZONE - 1)];
				
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE  + LevelData.HealTiles[(GlobalData.DUNGEON_MINIZONE - 1)], -LevelData.DamageTiles[(GlobalData.DUNGEON_MINIZONE - 1)], GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(x,n);
				
			}
			
		}
		
		//NE
		
		if (LevelData.dataDarksLayer[e, n]) {
			
			powDark = true;
			
			DestroyImmediate(darksLayer[e, n]);
			darkToClear --;
			
			GameObject newEffect4 = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			newEffect4.transform.position = new Vector3(e*64, n*64, -4);
			newEffect4.tag = "shatter";
			
			LevelData.dataDarksLayer[e,n] = false;
			
			testValues2(e,n);
			if (!LevelData.dataTilesLayer[e,n]
			    && indexValues2[0] != "MOB"
			    && indexValues2[0] != "WALL"
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 27 && values2[1] <= 33))
			    ) {
				world.MarkPosition(new Point3D(e,n,0), false);
			}
			
			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				
				heal += LevelData.HealTiles[(GlobalData.DUNGEON_MINIZONE - 1)];
				
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE  + LevelData.HealTiles[(GlobalData.DUNGEON_MINIZONE - 1)], -LevelData.DamageTiles[(GlobalData.DUNGEON_MINIZONE - 1)], GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(e,n);
				
			}
			
		}
		
		//SW
		
		if (LevelData.dataDarksLayer[w, s]) {
			
			powDark = true;
			
			DestroyImmediate(darksLayer[w, s]);
			darkToClear --;
			
			GameObject newEffect4 = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			newEffect4.transform.position = new Vector3(w*64, s*64, -4);
			newEffect4.tag = "shatter";
			
			LevelData.dataDarksLayer[w,s] = false;
			
			testValues2(w,s);
			if (!LevelData.dataTilesLayer[w,s]
			    && indexValues2[0] != "MOB"
			    && indexValues2[0] != "WALL"
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 27 && values2[1] <= 33))
			    ) {
				world.MarkPosition(new Point3D(w,s,0), false);
			}
			
			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				
				heal += LevelData.HealTiles[(GlobalData.DUNGEON_MINIZONE - 1)];
				
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE  + LevelData.HealTiles[(GlobalData.DUNGEON_MINIZONE - 1)], -LevelData.DamageTiles[(GlobalData.DUNGEON_MINIZONE - 1)], GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(w,s);
				
			}
			
		}
		
		//S
		
		if (LevelData.dataDarksLayer[x, s]) {
			
			powDark = true;
			
			DestroyImmediate(darksLayer[x, s]);
			darkToClear --;
			
			GameObject newEffect4 = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			newEffect4.transform.position = new Vector3(x*64, s*64, -4);
			newEffect4.tag = "shatter";
			
			LevelData.dataDarksLayer[x,s] = false;
			
			testValues2(x,s);
			if (!LevelData.dataTilesLayer[x,s]
			    && indexValues2[0] != "MOB"
			    && indexValues2[0] != "WALL"
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 27 && values2[1] <= 33))
			    ) {
				world.MarkPosition(new Point3D(x,s,0), false);
			}
			
			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				
				heal += LevelData.HealTiles[(GlobalData.DUNGEON_MINIZONE - 1)];
				
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE  + LevelData.HealTiles[(GlobalData.DUNGEON_MINIZONE - 1)], -LevelData.DamageTiles[(GlobalData.DUNGEON_MINIZONE - 1)], GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(x,s);
				
			}
			
		}
		
		//SE
		
		if (LevelData.dataDarksLayer[e, s]) {
			
			powDark = true;
			
			DestroyImmediate(darksLayer[e, s]);
			darkToClear --;
			
			GameObject newEffect4 = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			newEffect4.transform.position = new Vector3(e*64, s*64, -4);
			newEffect4.tag = "shatter";
			
			LevelData.dataDarksLayer[e,s] = false;
			
			testValues2(e,s);
			if (!LevelData.dataTilesLayer[e,s]
			    && indexValues2[0] != "MOB"
			    && indexValues2[0] != "WALL"
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 27 && values2[1] <= 33))
			    ) {
				world.MarkPosition(new Point3D(e,s,0), false);
			}
			
			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				
				heal += LevelData.HealTiles[(GlobalData.DUNGEON_MINIZONE - 1)];
				
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE  + LevelData.HealTiles[(GlobalData.DUNGEON_MINIZONE - 1)], -LevelData.DamageTiles[(GlobalData.DUNGEON_MINIZONE - 1)], GlobalData.PLAYER_LIFEMAX);
				
				ModifLifeTile(e,s);
				
			}
			
		}
		
		
		
		// The healing sound needs both a real heal and nothurt, so it stays silent while nothurt
		// is false after a wall hit.
		if (heal != 0 && nothurt) {
			AudioController.Play("HealingTile");
		}
		
		
		if (powDark) {
			AudioController.Play("DiscoverDark");
		}
		
		// Reset here, so the suppression set by destroyWall lasts only until one run of this
		// method.
		nothurt = true;
		
		// Achievement 0 unlocks once darkToClear reaches zero or below, and only if it isn't
		// unlocked yet.
		if (darkToClear <= 0 && !GlobalData.achievUnlock[0]) {
			unlockAchiev(0);
		}
		
	}

	/// <summary>
	/// Places the player on (movex, movey) at once and refreshes the life display. While cantClick
	/// is set, the grid update and placement are skipped, but the camera and the pending hit
	/// animation below still run.
	/// </summary>
	void moveDirectPosition (int movex, int movey) {
		
		if (!cantClick) {
			
			AudioController.Play("BruitsdePas");
			
			// Objects tagged "path" are removed before the move.
			DestroyTagObjects("path");
			
			float newLife = GlobalData.PLAYER_LIFE;
			
			float posX = movex * 64;
			float posY = movey * 64;
			
			// testIndex must run before the check, since the check reads indexTest. The old cell
			// is emptied only if it isn't a treasure, boss throne or statue, so those objects
			// survive the player leaving.
			testIndex(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
			
			if (!(indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 6 && int.Parse(indexTest[1]) <= 10) ///ERASE TREASURE
			    && !(indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 17 && int.Parse(indexTest[1]) <= 23) ///ERASE BOSS THRONE
			    && !(indexTest[0] == "WALL" && int.Parse(indexTest[1]) >= 2 && int.Parse(indexTest[1]) <= 3) ///ERASE STATUE
			    ) {
				LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY] = "0-0-0-1-0-0-0-0";
			}
			
			
			// The target cell gets the same check: the player marker is written only if the target
			// isn't one of the kept objects, so their layer entry stays intact.
			testIndex(movex, movey);
			
			if (!(indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 6 && int.Parse(indexTest[1]) <= 10) ///ERASE TREASURE
			    && !(indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 17 && int.Parse(indexTest[1]) <= 23) ///ERASE BOSS THRONE
			    && !(indexTest[0] == "WALL" && int.Parse(indexTest[1]) >= 2 && int.Parse(indexTest[1]) <= 3) ///ERASE STATUE
			    ) {
				LevelData.dataObjectsLayer[movex, movey] = "PLAYER-0-1-0-0-0-0-0-0";
			}

			
			int xPath = 0;
			int yPath = 0;
			
			if (movex > GlobalData.PlayerPosX) { xPath = 1; }
			if (movex < GlobalData.PlayerPosX) { xPath = -1; }
			if (movey > GlobalData.PlayerPosY) { yPath = 1; }
			if (movey < GlobalData.PlayerPosY) { yPath = -1; }
			
			// The position is updated only after both cells are rewritten, because the old-cell
			// check reads PlayerPosX and PlayerPosY.
			GlobalData.PlayerPosX = movex;
			GlobalData.PlayerPosY = movey;
			
			// Completing the named tweens snaps any hit or move animation to its end, so it can't
			// move playerHolder after the direct placement below.
			DOTween.Complete("HitPlayer");
			DOTween.Complete("move");
			
			// The z value comes from GlobalData.calcZ for the target cell.
			playerHolder.transform.position = new Vector3(posX, posY, GlobalData.calcZ(movex, movey));
			
			testQuadDark();
			
			myUI.UpdateLife();
			myUI.UpdateLifeBar();
		}
		
		
		
		// Follows the player when cameraPlayer is on; otherwise MoveCam handles the view.
		if (GlobalData.cameraPlayer) {
			CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
		}
		else {
			MoveCam();
		}
		
		
		
		// A hit flagged earlier plays here once; the flag is cleared first so it doesn't repeat.
		if (AnimeHitPlayer) {
			AnimeHitPlayer = false;
			AnimeHit(player);
		}
	}

	/// <summary>
	/// Animated step onto (movex, movey). It rewrites the old and new cells like moveDirectPosition
	/// and also keeps a chest (ITEM 24–26) in place when the inventory is full. It doesn't touch
	/// the camera or the life display.
	/// </summary>
	void movePosition (int movex, int movey) {
		
		if (!cantClick) {
			
			AudioController.Play("BruitsdePas");
			
			DestroyTagObjects("path");
			
			float newLife = GlobalData.PLAYER_LIFE;
			
			float posX = movex * 64;
			float posY = movey * 64;
			
			testIndex(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
			
			// The chest rule applies only with InventoryFull, so a chest cell is overwritten like
			// any other while the inventory has room.
			if (!(indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 6 && int.Parse(indexTest[1]) <= 10) ///ERASE TREASURE
			    && !(indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 17 && int.Parse(indexTest[1]) <= 23) ///ERASE BOSS THRONE
			    && !(indexTest[0] == "ITEM" &&  GlobalData.InventoryFull && int.Parse(indexTest[1]) >= 24 && int.Parse(indexTest[1]) <= 26) ///ERASE CHEST
			    && !(indexTest[0] == "WALL" && int.Parse(indexTest[1]) >= 2 && int.Parse(indexTest[1]) <= 3) ///ERASE STATUE
			   ) {
				LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY] = "0-0-0-1-0-0-0-0";
			}
			
			
			testIndex(movex, movey);
			
			if (!(indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 6 && int.Parse(indexTest[1]) <= 10) ///ERASE TREASURE
			    && !(indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 17 && int.Parse(indexTest[1]) <= 23) ///ERASE BOSS THRONE
			    && !(indexTest[0] == "ITEM" &&  GlobalData.InventoryFull && int.Parse(indexTest[1]) >= 24 && int.Parse(indexTest[1]) <= 26) ///ERASE CHEST
			    && !(indexTest[0] == "WALL" && int.Parse(indexTest[1]) >= 2 && int.Parse(indexTest[1]) <= 3) ///ERASE STATUE
			    ) {
				LevelData.dataObjectsLayer[movex, movey] = "PLAYER-0-1-0-0-0-0-0-0";
			}
			
			
			
			
			// The grid position changes at once; the animation calls below receive only the world
			// target.
			GlobalData.PlayerPosX = movex;
			GlobalData.PlayerPosY = movey;
			
			DOTween.Complete("HitPlayer");
			DOTween.Complete("move");
			
			// moreThanOne picks ContinueMovePlayer for a step within a multi-step move, or
			// SingleMovePlayer with smoothMove otherwise.
			if (moreThanOne) {
				ContinueMovePlayer(new Vector3(posX, posY, GlobalData.calcZ(movex, movey)));
			}
			else {
				SingleMovePlayer(new Vector3(posX, posY, GlobalData.calcZ(movex, movey)), smoothMove);
			}
			
			
			
			
			testQuadDark();
			
			// TestMobStatus runs after testQuadDark has handled the new cell.
			TestMobStatus();
			
		}
		

		
	}

	/// <summary>
	/// Breaks the wall at (movex, movey). Without the wall spell this takes two calls, and
	/// goDestroyWall selects the branch. With WallSpell set, one call clears the wall with no
	/// damage and no player move.
	/// </summary>
	void destroyWall (int movex, int movey) {
		
		AudioController.Play("DestroyWall");
		
		myUI.wallActivated.SetActive(false);
		
		CursorParticle.SetActive(false);
		
		float newLife = GlobalData.PLAYER_LIFE;
		
		float posX = movex * 64;
		float posY = movey * 64;
		
		int dmgPlayer = 0;
		
		// The player's current cell is emptied under the same kept-object rules as movePosition,
		// before any branch is chosen.
		testIndex(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
		
		if (!(indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 6 && int.Parse(indexTest[1]) <= 10) ///ERASE TREASURE
		    && !(indexTest[0] == "ITEM" && int.Parse(indexTest[1]) >= 17 && int.Parse(indexTest[1]) <= 23) ///ERASE BOSS THRONE
		    && !(indexTest[0] == "ITEM" &&  GlobalData.InventoryFull && int.Parse(indexTest[1]) >= 24 && int.Parse(indexTest[1]) <= 26) ///ERASE CHEST
		    && !(indexTest[0] == "WALL" && int.Parse(indexTest[1]) >= 2 && int.Parse(indexTest[1]) <= 3) ///ERASE STATUE
		    ) {
			LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY] = "0-0-0-1-0-0-0-0";
		}

		if (!GlobalData.WallSpell && !goDestroyWall) {
			
			goDestroyX = movex;
			goDestroyY = movey;
			
			// Each normal wall break counts toward achievement 3, which unlocks at 100; counting
			// stops once it is unlocked.
			if (!GlobalData.achievUnlock[3]) {
				GlobalData.achievNumi[3] ++;
				if (GlobalData.achievNumi[3] >= 100) { unlockAchiev(3); }
			}
			
			
			// Damage depends on class. Any class but 1 takes the full DamageTiles for the
			// minizone. Class 1 takes 30% rounded up, or half by integer division when BonusWalls
			// is set. With DamageTiles 7 that gives 7, CeilToInt(2.1) = 3 and 7 / 2 = 3. Life may
			// reach zero or below here; the second call checks it.
			if (GlobalData.PLAYER_CLASSNUM != 1) {
				dmgPlayer = LevelData.DamageTiles[(GlobalData.DUNGEON_MINIZONE - 1)];
				GlobalData.PLAYER_LIFE -= LevelData.DamageTiles[(GlobalData.DUNGEON_MINIZONE - 1)];
				
				GlobalData.statTotalReceive += LevelData.DamageTiles[(GlobalData.DUNGEON_MINIZONE - 1)];
			}
			else if (!GlobalData.BonusWalls) {
				dmgPlayer = Mathf.CeilToInt(LevelData.DamageTiles[(GlobalData.DUNGEON_MINIZONE - 1)] * 0.3f);
				GlobalData.PLAYER_LIFE -= dmgPlayer;
				GlobalData.statTotalReceive += dmgPlayer;
			}
			else {
				dmgPlayer = LevelData.DamageTiles[(GlobalData.DUNGEON_MINIZONE - 1)] / 2;
				GlobalData.PLAYER_LIFE -= LevelData.DamageTiles[(GlobalData.DUNGEON_MINIZONE - 1)] / 2;
				GlobalData.statTotalReceive += LevelData.DamageTiles[(GlobalData.DUNGEON_MINIZONE - 1)] / 2;
			}
			
			// movePosition starts the move onto the wall cell; for a multi-step move,
			// FinishMovePlayer closes it with smoothMove.
			movePosition(movex, movey);
			
			if (moreThanOne) {
				FinishMovePlayer(smoothMove);
			}
			
			// The damage is kept in toModifLife between the two calls, and in wallDamage for the
			// second call's popup.
			toModifLife = dmgPlayer;
			wallDamage = dmgPlayer;
			
			// Marks the break as half done, so the next call takes the second branch.
			goDestroyWall = true;
			
		}
		else if (!GlobalData.WallSpell && goDestroyWall) {
			
			goDestroyWall = false;
			
			// The wall cell becomes the player's cell, loses its tile flag and is marked in world
			// with false. The tiles around it are then erased and redrawn against the new floor.
			LevelData.dataObjectsLayer[movex, movey] = "PLAYER-0-1-0-0-0-0-0-0";
			
			
			LevelData.dataTilesLayer[movex, movey] = false;
			world.MarkPosition(new Point3D(movex, movey, 0), false);
			
			EraseQuadTiles(movex, movey);
			DrawQuadTiles(movex, movey);
			
			GlobalData.PlayerPosX = movex;
			GlobalData.PlayerPosY = movey;
			
			DOTween.Complete("HitPlayer");
			// Cleared so the healing sound stays off after the wall hit.
			nothurt = false;
			
			testQuadDark();
			MoveCam();
			
			myUI.UpdateLife();
			myUI.UpdateLifeBar();
			
			// Feedback plays only if the player survived: the damage popup from wallDamage, a
			// gendered ouch sound with the player's pitch (skipped if Play returns null), the hit
			// animation and a hit effect.
			if (GlobalData.PLAYER_LIFE > 0 && !GlobalData.WallSpell) {
				
				myUI.ShowPlayerDamages(wallDamage);
				
				AudioObject ouch = AudioController.Play("Ouch" + GlobalData.PLAYER_GENDER);
				AnimeHitPlayer = true;
				AnimeHit(player);

				if (ouch != null) {
					ouch.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
				}
				
				// The hit effect is parented to the player at local z -5 and named "hitPlayer",
				// the same name stored in hitPlayerName.
				GameObject newEffect4 = Instantiate(LevelData.playerPrefabs[3], player.transform.position, transform.rotation) as GameObject;
				newEffect4.transform.parent = player.transform;
				newEffect4.transform.localPosition = new Vector3(0, 0, -5);
				newEffect4.name = "hitPlayer";
				hitPlayerName = "hitPlayer";
				
				TestMobStatus();
			}
			
		}
		else {
			
			// Wall spell branch, one-shot because WallSpell is cleared below. The object named
			// WallFlame is found by name and destroyed, and the wall cell becomes floor with its
			// surrounding tiles redrawn.
			GameObject newEffect4 = Instantiate(GameData.effectsPrefabs[0], transform.position, transform.rotation) as GameObject;
			newEffect4.transform.position = new Vector3(posX, posY, -4);
			newEffect4.name = "WallEffect";
			
			AudioController.Play("WallSpell");
			
			GameObject flameWall = GameObject.Find("WallFlame");
			Destroy(flameWall);
			
			
			GlobalData.WallSpell = false;
			
			LevelData.dataTilesLayer[movex, movey] = false;
			world.MarkPosition(new Point3D(movex, movey, 0), false);
			
			EraseQuadTiles(movex, movey);
			DrawQuadTiles(movex, movey);
			
		}
		
	}

	/// <summary>
	/// Lifts darkness around (movex, movey) through testQuadDark2 without moving the player.
	/// </summary>
	void goPlace (int movex, int movey) {
		float newLife = GlobalData.PLAYER_LIFE;
		testQuadDark2(movex, movey);
	}
}
