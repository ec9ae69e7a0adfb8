/*
 * Turns mouse, keyboard and scroll input into game actions on a grid board each frame, and Update
 * calls KeysTest only while no question is open and no wait flag is set. A left click inside the
 * allowed screen area runs a path trace, then at most one branch chosen by the target cell's layer
 * data: walk, special tile 2, mob, player, item or wall. One long else-if chain then handles zoom,
 * camera centring and panning, one-step movement, spells, consumables, menu, save and help, so at
 * most one of those acts per frame. Most actions start a coroutine that raises cantClick or
 * cantHitKey until the matching button is released, which limits them to one action per press.
 * Zoom keeps GlobalData.zoomState between -2 and 2, sets TCAM.ZoomFactor and ChangeRatio together,
 * and re-centres the camera a frame later in WaitForCamera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Reads the camera base position once at the start. Every pan step below offsets from these
	/// captured values, so a horizontal and a vertical step in the same frame combine rather than
	/// compound.
	/// </summary>
	void KeysTest()
	{
		float x = GlobalData.BasePosX;
		float y = GlobalData.BasePosY;

		// Pan step in world units, used for both axes. A positive Horizontal or Vertical input
		// subtracts it from the base position and a negative one adds it: BasePosX -128 with a
		// rightward input becomes -192.
		float xFactor = 64;
		float yFactor = xFactor / 64;

		// xMod becomes 256 once the negated base position passes half the screen width, and 0
		// otherwise. With Screen.width 1024 (half is 512 by integer division), BasePosX -600 gives
		// 600 > 512 and xMod 256, while -400 gives 0.
		xMod = (-x > Screen.width / 2) ? 256 : 0;

		// Same rule on the vertical axis, against Screen.height.
		yMod = (-y > Screen.height / 2) ? 256 : 0;

		/***********Left Mouse*****************************************************************************************************/
		if (Input.GetButton("Fire1") && !cantClick && Input.mousePosition.x < dontGo && Input.mousePosition.y < dontGo2 && Input.mousePosition.y > dontGo3)
		{
			// TracePath is skipped while cantRun is set. Every click branch below also requires
			// pathFound to be non-null, so a click with no path does nothing beyond the
			// bookkeeping here.
			if (!cantRun)
			TracePath();

			// moreThanOne is true only for paths of three or more points: Count 3 gives true and
			// Count 2 gives false. It is cleared again right after the click block, so it only
			// lasts for this frame's click.
			if (aPathX.Count > 2)
				moreThanOne = true;
			else
				moreThanOne = false;

			// The player's position is stored as the origin before testValues runs on the clicked
			// cell. The branches below read indexValues and toMoveNumbers only after that call.
			originPointX = GlobalData.PlayerPosX;
			originPointY = GlobalData.PlayerPosY;

			testValues(GlobalData.boardX, GlobalData.boardY);

			// Only the first matching branch of the chain below runs, so order decides the action.
			// The MOB 7 check must stay ahead of the general MOB check, which would otherwise
			// catch it.
			GlobalData.PlayerToMove = toMoveNumbers;

			//Player move  

			//if clicked position is an empty Wall 

			if (LevelData.dataObjectsLayer[GlobalData.boardX, GlobalData.boardY] == "0-0-0-1" && !LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] &&
				!LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY] && !cantRun && pathFound != null)
			{
				// The walk loop starts at index 1, so point 0 of the path is never passed to
				// movePosition. A two-point path moves one cell.
				checkPath();

				TestPoison(toMoveNumbers);

				for (int t = 1; t < aPathX.Count; t++)
				{
					movePosition(aPathX[t], aPathY[t]);
				}

				// FinishMovePlayer runs only for paths of three or more points, following the
				// moreThanOne test above.
				if (moreThanOne)
					FinishMovePlayer(smoothMove);

				// Water is tested on the clicked target with the full step count, after the walk
				// loop has run.
				TestClickWater(GlobalData.boardX, GlobalData.boardY, toMoveNumbers);

				ShowDamages();

				// StartCoroutine runs WaitForButtonUp up to its first yield straight away.
				// cantClick is therefore already true when this frame ends, and Update skips
				// KeysTest until Fire1 is released.
				StartCoroutine(WaitForButtonUp());
			}

			else if (LevelData.dataSpecialTilesLayer[GlobalData.boardX, GlobalData.boardY] == 2 && !inFight && !LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] && pathFound != null)
			{
				// This branch has no cantRun check but is blocked during a fight. With IceSpell
				// off, the player takes fire damage for one step fewer than the path:
				// toMoveNumbers 4 gives TestFire(3). With IceSpell on, the cell's object is reset
				// to "0-0-0-1" and stopFire runs, with no movement.
				if (!GlobalData.IceSpell)
				{
				TestPoison(toMoveNumbers);

				TestFire(toMoveNumbers - 1);

				putOnFirePlayer();

				ShowDamages();

				// Here damage is applied and shown before the walk loop. The empty-cell branch
				// walks first and shows damage afterwards.
				for (int t = 1; t < aPathX.Count; t++)
				{
					movePosition(aPathX[t], aPathY[t]);
				}

				if (moreThanOne)

					FinishMovePlayer(smoothMove);

				StartCoroutine(WaitForButtonUp());
			}
				else
				{
					LevelData.dataObjectsLayer[GlobalData.boardX, GlobalData.boardY] = "0-0-0-1";
					stopFire(GlobalData.boardX, GlobalData.boardY);

					StartCoroutine(WaitForButtonUp());
				}
			}

			else if (indexValues[0] == "MOB" && indexValues[1] == "7" && !LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] && pathFound != null)
			{
				// Clicking a MOB of type 7 clears the cell's tile flag, passes false for it to
				// world.MarkPosition and redraws its quad tiles before attacking. After this, the
				// wall branch no longer matches that cell.
				TestPoison(toMoveNumbers);
				ShowDamages();
				if (!cantRun)
				checkPath();
				// Within this method, mobInWall is set only here. The keyboard MOB 7 branches
				// leave it unchanged.
				mobInWall = true;

				LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY] = false;

				world.MarkPosition(new Point3D(GlobalData.boardX, GlobalData.boardY, 0), false);
				EraseQuadTiles(GlobalData.boardX, GlobalData.boardY);
				DrawQuadTiles(GlobalData.boardX, GlobalData.boardY);

				// attackClicked is true for mouse attacks. Every keyboard attack below sets it to
				// false.
				attackClicked = true;

				attackClickMob(GlobalData.boardX, GlobalData.boardY);

				StartCoroutine(WaitForButtonUp());
			}
			// if player can hit

			else if (indexValues[0] == "MOB" && !LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] && pathFound != null)
			{
				TestPoison(toMoveNumbers);

				TestClickWater(GlobalData.boardX, GlobalData.boardY, toMoveNumbers);

				ShowDamages();
				if (!cantRun)
				checkPath();
				attackClicked = true;

				// While cantRun is set, the attack goes to the stored GlobalData.MOB_LOCX/MOB_LOCY
				// instead of the clicked cell.
				if (!cantRun)
					attackClickMob(GlobalData.boardX, GlobalData.boardY);
				else
					attackClickMob(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);

				StartCoroutine(WaitForButtonUp());
			}

			//if clicked position is a Player       

			else if (indexValues[0] == "PLAYER" && !cantRun && pathFound != null)
			{
				// Clicking the player's own cell costs one step of poison and fire, then runs
				// CheckHitPlayer. playerdamages is zeroed only after that call.
				AudioController.Play("Toggle");

				TestPoison(1);

				TestFire(1);

				CheckHitPlayer();

				playerdamages = 0;

				StartCoroutine(WaitForButtonUp());
			}



			//if clicked position is an item    

			else if (indexValues[0] == "ITEM" && !LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] && !cantRun && pathFound != null)
			{

				// With WallSpell active, items of type 8, 9 or 10 are destroyed in place instead
				// of picked up. Any other item is walked to and taken as usual.
				if (GlobalData.WallSpell && (indexValues[1] == "8" || indexValues[1] == "10" || indexValues[1] == "9"))
				{
					DestroyItem(GlobalData.boardX, GlobalData.boardY);
					StartCoroutine(WaitForButtonUp());
				}
				else
				{
					checkPath();

					TestPoison(toMoveNumbers);

					TestClickWater(GlobalData.boardX, GlobalData.boardY, toMoveNumbers);

					takeItem(GlobalData.boardX, GlobalData.boardY);

					ShowDamages();

					StartCoroutine(WaitForButtonUp());
				}

			}

			//if clicked position is a Wall 

			else if (LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY] && !LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] && !cantRun && pathFound != null)
			{
				// Without WallSpell, the player walks the first toMoveNumbers path points from
				// index 0 and takes poison and water for each step. The do-while runs its body at
				// least once. With WallSpell, the wall is destroyed without any walking.
				if (!GlobalData.WallSpell)
				{
					int t = 0;

					do
					{
						TestPoison(1);

						movePosition(aPathX[t], aPathY[t]);

						TestWater(aPathX[t], aPathY[t], 1);

						ShowDamages();

						t++;

					} while (t < toMoveNumbers);
				}

				// destroyWall runs whether or not WallSpell is active, after any walking.
				destroyWall(GlobalData.boardX, GlobalData.boardY);

				StartCoroutine(WaitForButtonUp());
			}
		}



		// Clears the flag even when no click happened, so a stale value never reaches the next
		// frame.
		moreThanOne = false;


		/***********Zoom Keys*****************************************************************************************************/

		if ((Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetButtonDown("ZoomMinus")) && GlobalData.zoomState == 1)
		{
			// Each zoom state keeps the ChangeRatio argument at 64 times ZoomFactor: state 2 is
			// 0.5 and 32, 1 is 0.75 and 48, 0 is 1 and 64, -1 is 1.5 and 96, and -2 is 2 and 128.
			// This step from 1 to 2 also calls ChangeRatio(48) before re-centring.
			ChangeRatio(48);

			TCAM.ZoomFactor = 0.5f;

			GlobalData.zoomState = 2;

			CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);

			// WaitForCamera moves the camera one frame later, after the ChangeRatio call below has
			// run in this frame.
			StartCoroutine(WaitForCamera());

			ChangeRatio(32);
		}
		else if ((Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetButtonDown("ZoomMinus")) && GlobalData.zoomState == 0)
		{
			// Scroll-down or ZoomMinus raises zoomState by one. At state 2 no minus branch
			// matches, so the input falls through to the rest of the chain.
			TCAM.ZoomFactor = 0.75f;

			GlobalData.zoomState = 1;

			CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);

			StartCoroutine(WaitForCamera());

			ChangeRatio(48);
		}
		else if ((Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetButtonDown("ZoomMinus")) && GlobalData.zoomState == -1)
		{
			TCAM.ZoomFactor = 1f;

			GlobalData.zoomState = 0;

			CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);

			StartCoroutine(WaitForCamera());

			ChangeRatio(64);
		}
		else if ((Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetButtonDown("ZoomMinus")) && GlobalData.zoomState == -2)
		{
			TCAM.ZoomFactor = 1.5f;

			GlobalData.zoomState = -1;

			CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);

			StartCoroutine(WaitForCamera());

			ChangeRatio(96);
		}
		else

		if ((Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetButtonDown("ZoomPlus")) && GlobalData.zoomState == 2)
		{
			// Scroll-up or ZoomPlus lowers zoomState by one, down to -2. Because the zoom branches
			// head the chain, a zoom step blocks panning, movement and every later key in the same
			// frame.
			TCAM.ZoomFactor = 0.75f;

			GlobalData.zoomState = 1;

			CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);

			StartCoroutine(WaitForCamera());

			ChangeRatio(48);
		}
		else if ((Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetButtonDown("ZoomPlus")) && GlobalData.zoomState == 1)
		{
			TCAM.ZoomFactor = 1f;

			GlobalData.zoomState = 0;

			CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);

			StartCoroutine(WaitForCamera());

			ChangeRatio(64);
		}
		else if ((Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetButtonDown("ZoomPlus")) && GlobalData.zoomState == 0)
		{
			TCAM.ZoomFactor = 1.5f;

			GlobalData.zoomState = -1;

			CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);

			StartCoroutine(WaitForCamera());

			ChangeRatio(96);
		}
		else if ((Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetButtonDown("ZoomPlus")) && GlobalData.zoomState == -1)
		{
			TCAM.ZoomFactor = 2f;

			GlobalData.zoomState = -2;

			CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);

			StartCoroutine(WaitForCamera());

			ChangeRatio(128);
		}


		else

		if (Input.GetButton("CenterCamera"))   //center camera
		{
			// The CenterCamera key centres on cell 1,1 rather than on the player, and waits for
			// release so it acts once per press.
			CenterCamera(1,1);
			StartCoroutine(WaitForKeyUp("CenterCamera"));
		}

		else if ((Input.GetButton("Fire2") || Input.GetButton("PanCamera") || Input.GetButton("Fire3")) && !cantHitKey)           //keyboard move camera
		{
			// With a pan modifier held, the horizontal and vertical steps can both apply in one
			// frame. Each calls MoveToPosition2 with the updated base position and z -500. No
			// release wait is started, so panning repeats every frame while the keys are held.
			if (Input.GetAxis("Horizontal") > 0)
			{
				GlobalData.BasePosX = x - xFactor;

				newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500.0f);

				MoveToPosition2(newCamPosition, smoothMove);

			}

			if (Input.GetAxis("Horizontal") < 0)
			{
				GlobalData.BasePosX = x + xFactor;

				newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500.0f);

				MoveToPosition2(newCamPosition, smoothMove);
			}

			if (Input.GetAxis("Vertical") > 0)
			{

				// The vertical step also uses xFactor, so both axes move 64 units per step.
				GlobalData.BasePosY = y - xFactor;

				newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500.0f);

				MoveToPosition2(newCamPosition, smoothMove);

			}

			if (Input.GetAxis("Vertical") < 0)
			{
				GlobalData.BasePosY = y + xFactor;

				newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500.0f);

				MoveToPosition2(newCamPosition, smoothMove);
			}
		}
		else if (Input.GetButton("PanRight") && !cantHitKey)
		{
			// Dedicated pan keys move one axis by 64 per frame while held. Being in the else
			// chain, only the first held pan key acts.
			GlobalData.BasePosX = x - xFactor;

			newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500.0f);

			MoveToPosition2(newCamPosition, smoothMove);
		}
		else if (Input.GetButton("PanLeft") && !cantHitKey)
		{
			GlobalData.BasePosX = x + xFactor;

			newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500.0f);

			MoveToPosition2(newCamPosition, smoothMove);
		}
		else if (Input.GetButton("PanUp") && !cantHitKey)
		{

			GlobalData.BasePosY = y - xFactor;

			newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500.0f);

			MoveToPosition2(newCamPosition, smoothMove);

		}

		else if (Input.GetButton("PanDown") && !cantHitKey)
		{
			GlobalData.BasePosY = y + xFactor;

			newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500.0f);

			MoveToPosition2(newCamPosition, smoothMove);
		}

		/***********Move Keys*****************************************************************************************************/

		else if (Input.GetButton("Up") && !cantHitKey)

		{
			// Keyboard moves test the neighbouring cell, PlayerPosY + 1 for Up. Branch order is
			// walk, MOB 7, wall, other MOB, item, then special tile 2. A cell matching none of
			// them does nothing beyond the testValues call.
			originPointX = GlobalData.PlayerPosX;
			originPointY = GlobalData.PlayerPosY;

			testValues(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);

			// A free neighbour needs both a cleared tile flag and the "0-0-0-1" object marker. The
			// move then costs one step of poison and water.
			if (!LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] && LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] == "0-0-0-1" && !cantRun)
			{

				TestPoison(1);

				TestWater(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1, 1);

				movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
				ShowDamages();
				StartCoroutine(WaitForKeyUp2("Up"));
			}


			else
			if (indexValues[0] == "MOB" && indexValues[1] == "7")
			{
				// Same wall clearing as the mouse MOB 7 branch, except that attackClicked is false
				// and mobInWall is not set.
				LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] = false;

				world.MarkPosition(new Point3D(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1, 0), false);
				EraseQuadTiles(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
				DrawQuadTiles(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);

				attackClicked = false;
				attackClickMob(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
				StartCoroutine(WaitForKeyUp2("Up"));
			}
			else
			if (LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] && GlobalData.PlayerPosY < GlobalData.ROWS - 2 && !cantRun)
			{
				// The wall branch applies only while PlayerPosY < ROWS - 2. With ROWS 20 the
				// player must be at row 17 or lower, so the wall destroyed is at row 18 at most.
				if (!GlobalData.WallSpell)
				{
					TestPoison(1);

					TestFire(1);

					ShowDamages();
				}
				destroyWall(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
				// Water is tested on the wall's cell after destroyWall, whether or not WallSpell
				// skipped the damage.
				TestWater(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1, 1);
				StartCoroutine(WaitForKeyUp2("Up"));


			}

			else

			if (indexValues[0] == "MOB")
			{
				// While cantRun is set, a keyboard attack on any MOB cell targets
				// MOB_LOCX/MOB_LOCY instead of the neighbour.
				if (cantRun)
				{
					attackClicked = false;
					attackClickMob(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
				}
				else
				{
					attackClicked = false;
					attackClickMob(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
				}
				StartCoroutine(WaitForKeyUp2("Up"));
			}

			else
			  if (indexValues[0] == "ITEM" && !cantRun)
			{
				TestPoison(1);

				TestWater(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1, 1);

			    takeItem(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
				ShowDamages();
				StartCoroutine(WaitForKeyUp2("Up"));
			}
			 else
			if (LevelData.dataSpecialTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] == 2 && !inFight)
			{
				// Up moves onto the tile before calling putOnFirePlayer, while Down, Right and
				// Left call putOnFirePlayer first. None of the keyboard fire branches call
				// TestFire.
				if (!GlobalData.IceSpell)
				{
					TestPoison(1);

					movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);

					putOnFirePlayer();
					ShowDamages();
					StartCoroutine(WaitForKeyUp2("Up"));
				}
				else
				{
					LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] = "0-0-0-1";
					stopFire(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
					StartCoroutine(WaitForKeyUp2("Up"));
				}
			}
		}
		else

		if (Input.GetButton("Down") && !cantHitKey)

		{
			// Mirror of Up using PlayerPosY - 1. The wall branch needs PlayerPosY > 1, so the wall
			// destroyed is at row 1 or above.
			originPointX = GlobalData.PlayerPosX;
			originPointY = GlobalData.PlayerPosY;

			testValues(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);

			if (!LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] && LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] == "0-0-0-1" && !cantRun)
			{

				TestPoison(1);

				TestWater(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1, 1);

				movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
				ShowDamages();
				StartCoroutine(WaitForKeyUp2("Down"));
			}
			else
			if (indexValues[0] == "MOB" && indexValues[1] == "7")
			{
				// Same clearing and attack as the Up MOB 7 branch, applied one row down.
				LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] = false;

				world.MarkPosition(new Point3D(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1, 0), false);
				EraseQuadTiles(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
				DrawQuadTiles(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);

				attackClicked = false;
				attackClickMob(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
				StartCoroutine(WaitForKeyUp2("Down"));
			}
			else
			if (LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] && GlobalData.PlayerPosY > 1 && !cantRun)
			{
				if (!GlobalData.WallSpell)
				{
					TestPoison(1);

					TestFire(1);

					ShowDamages();
				}

				destroyWall(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
				TestWater(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1, 1);
				StartCoroutine(WaitForKeyUp2("Down"));

			}

			else

		   if (indexValues[0] == "MOB")
			{
				if (cantRun)
				{
					attackClicked = false;
					attackClickMob(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
				}
				else
				{
					attackClicked = false;
					attackClickMob(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
				}
				StartCoroutine(WaitForKeyUp2("Down"));

			}
			 else

			if (indexValues[0] == "ITEM" && !cantRun)
			{
				TestPoison(1);

				TestWater(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1, 1);

				takeItem(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);

				ShowDamages();
				StartCoroutine(WaitForKeyUp2("Down"));
			}
			else  

			if (LevelData.dataSpecialTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] == 2 && !inFight)
			{
				if (!GlobalData.IceSpell)
				{
					TestPoison(1);

					putOnFirePlayer();

					movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
					ShowDamages();
					StartCoroutine(WaitForKeyUp2("Down"));
				}
				else
				{
					LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] = "0-0-0-1";
					stopFire(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);

					StartCoroutine(WaitForKeyUp2("Down"));
				}
			}
		}

		else


		if (Input.GetButton("Right") && !cantHitKey)

		{
			// Mirror of Up along X using PlayerPosX + 1. Walls are destroyed only while PlayerPosX
			// < COLUMNS - 2.
			originPointX = GlobalData.PlayerPosX;
			originPointY = GlobalData.PlayerPosY;

			testValues(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);

			if (!LevelData.dataTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] && LevelData.dataObjectsLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] == "0-0-0-1" && !cantRun)
			{

				TestPoison(1);

				TestWater(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY, 1);

				movePosition(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
				ShowDamages();
				StartCoroutine(WaitForKeyUp2("Right"));
			}
			else
			if (indexValues[0] == "MOB" && indexValues[1] == "7")
			{
				LevelData.dataTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] = false;


				world.MarkPosition(new Point3D(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY, 0), false);
				EraseQuadTiles(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
				DrawQuadTiles(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);

				attackClicked = false;
				attackClickMob(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
				StartCoroutine(WaitForKeyUp2("Right"));
			}
			else
			if (LevelData.dataTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] && GlobalData.PlayerPosX < GlobalData.COLUMNS - 2 && !cantRun)
			{
				if (!GlobalData.WallSpell)
				{
					TestPoison(1);

					TestFire(1);

					ShowDamages();
				}
				destroyWall(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
				TestWater(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY, 1);
				StartCoroutine(WaitForKeyUp2("Right"));
			}

			else


			if (indexValues[0] == "MOB")
			{
				if (cantRun)
				{
					attackClicked = false;
					attackClickMob(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
				}
				else
				{
					attackClicked = false;
					attackClickMob(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
				}
				StartCoroutine(WaitForKeyUp2("Right"));
			}

			else
			  if (indexValues[0] == "ITEM" && !cantRun)
			{
				TestPoison(1);

				TestWater(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY, 1);

				takeItem(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
				ShowDamages();
				StartCoroutine(WaitForKeyUp2("Right"));
			}
			else  


			if (LevelData.dataSpecialTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] == 2 && !inFight)
			{
				if (!GlobalData.IceSpell)
				{
					TestPoison(1);

					putOnFirePlayer();

					movePosition(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
					ShowDamages();
					StartCoroutine(WaitForKeyUp2("Right"));
				}
				else
				{
					LevelData.dataObjectsLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] = "0-0-0-1";
					stopFire(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
					StartCoroutine(WaitForKeyUp2("Right"));
				}
			}
		}

		else


		if (Input.GetButton("Left") && !cantHitKey)

		{
			// Mirror of Right using PlayerPosX - 1. The wall branch needs PlayerPosX > 1.
			originPointX = GlobalData.PlayerPosX;
			originPointY = GlobalData.PlayerPosY;

			testValues(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);

			if (!LevelData.dataTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] && LevelData.dataObjectsLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] == "0-0-0-1" && !cantRun)
			{

				TestPoison(1);

				TestWater(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY, 1);

				movePosition(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
				ShowDamages();
				StartCoroutine(WaitForKeyUp2("Left"));
			}
			else
			if (indexValues[0] == "MOB" && indexValues[1] == "7")
			{
				LevelData.dataTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] = false;

				world.MarkPosition(new Point3D(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY, 0), false);
				EraseQuadTiles(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
				DrawQuadTiles(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);

				attackClicked = false;
				attackClickMob(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
				StartCoroutine(WaitForKeyUp2("Left"));
			}
			else
			if (LevelData.dataTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] && GlobalData.PlayerPosX > 1 && !cantRun)
			{
				if (!GlobalData.WallSpell)
				{
					TestPoison(1);

					TestFire(1);

					ShowDamages();
				}

				destroyWall(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
				TestWater(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY, 1);
				StartCoroutine(WaitForKeyUp2("Left"));
			}

			else

			if (indexValues[0] == "MOB")
			{
				if (cantRun)
				{
					attackClicked = false;
					attackClickMob(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
				}
				else
				{
					attackClicked = false;
					attackClickMob(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
				}
				StartCoroutine(WaitForKeyUp2("Left"));
			}

			else

			if (indexValues[0] == "ITEM" && !cantRun)
			{
				TestPoison(1);

				TestWater(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY, 1);

				takeItem(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
				ShowDamages();
				StartCoroutine(WaitForKeyUp2("Left"));
			}
			else  

			if (LevelData.dataSpecialTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] == 2 && !inFight)
			{
				if (!GlobalData.IceSpell)
				{
					TestPoison(1);

					putOnFirePlayer();

					movePosition(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
					ShowDamages();
					StartCoroutine(WaitForKeyUp2("Left"));
				}
				else
				{
					LevelData.dataObjectsLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] = "0-0-0-1";
					stopFire(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);

					StartCoroutine(WaitForKeyUp2("Left"));
				}
			}
		}

		else if (Input.GetButton("Book1") && !cantHitKey && GlobalData.spellTaken >= 1)
		{
			// Each spell key needs at least as many spells taken as its number, so Book3 requires
			// spellTaken of 3 or more.
			SpellDestroyWall();
			StartCoroutine(WaitForKeyUp("Book1"));
		}

		else if (Input.GetButton("Book2") && !cantHitKey && GlobalData.spellTaken >= 2)
		{
			SpellCureAll();
			StartCoroutine(WaitForKeyUp("Book2"));
		}

		else if (Input.GetButton("Book3") && !cantHitKey && GlobalData.spellTaken >= 3)
		{
			SpellIceBlast();
			StartCoroutine(WaitForKeyUp("Book3"));
		}
		else if (Input.GetButton("EatChicken") && !cantHitKey && GlobalData.chikenTaken >= 1)
		{

			// Consumable keys are gated by their counters or, for InstaPotion, by the buyItem4
			// flag. Each waits for its key to be released.
			UseChicken();
			StartCoroutine(WaitForKeyUp("EatChicken"));
		}
		else

		if (Input.GetButton("BreakCharm") && !cantHitKey && GlobalData.manaTaken >= 1)
		{

			UseMana();
			StartCoroutine(WaitForKeyUp("BreakCharm"));
		}
		else

		if (Input.GetButton("InstaPotion") && !cantHitKey && GlobalData.buyItem4)
		{

			DrinkHeal();
			StartCoroutine(WaitForKeyUp("InstaPotion"));
		}

		else if (Input.GetButton("Cancel"))
		{

			// Cancel is checked without cantHitKey. In EDITOR mode it resets the ratio to 64, sets
			// ReloadTested, shows LoadingTXT and loads the Editor scene without starting a release
			// wait. Otherwise MainMenu runs once per press.
			if (GlobalData.GameMode == "EDITOR")
			{
				ChangeRatio(64);

				GlobalData.ReloadTested = true;
				LoadingTXT.SetActive(true);
				Application.LoadLevel("Editor");
			}
			else
			{
				MainMenu();
				StartCoroutine(WaitForKeyUp("Cancel"));
			}
		}

		else if (Input.GetButton("SavePoint") && !cantHitKey)
		{
			SavePoint();
			StartCoroutine(WaitForKeyUp("SavePoint"));
		}

		else if (Input.GetButton("Help") && !cantHitKey)
		{
			Help();
			StartCoroutine(WaitForKeyUp("Help"));
		}

	}

	/// <summary>
	/// Holds cantClick until Fire2 is released. It shares that flag with WaitForButtonUp.
	/// </summary>
	IEnumerator WaitForButtonUpRight()
	{
		cantClick = true;

		do
		{
			yield return null;
		} while (!Input.GetButtonUp("Fire2"));

		cantClick = false;

	}

	/// <summary>
	/// Sets cantClick, yields at least one frame, then polls each frame until Fire1 reports
	/// release. Update stops calling KeysTest meanwhile, which blocks keyboard actions as well as
	/// clicks.
	/// </summary>
	IEnumerator WaitForButtonUp()
	{
		cantClick = true;

		do
		{
			yield return null;
		} while (!Input.GetButtonUp("Fire1"));

		cantClick = false;

	}

	/// <summary>
	/// WaitForKeyUp and WaitForKeyUp2 share the cantHitKey flag. The first one to see its key
	/// released clears it, even if another wait is still running.
	/// </summary>
	IEnumerator WaitForKeyUp(string hitkey)
	{
		cantHitKey = true;

		do
		{
			yield return null;
		} while (!Input.GetButtonUp(hitkey));

		cantHitKey = false;

	}

	/// <summary>
	/// Same body as WaitForKeyUp. The movement keys use this one.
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
	/// <summary>
	/// Waits one frame so this frame's ChangeRatio and CenterCamera calls have finished, then moves
	/// the camera to the current base position with the same z of -500 as the pan code.
	/// </summary>
	IEnumerator WaitForCamera()
	{

		yield return 0;

		newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500.0f);

		MoveToPosition(newCamPosition, smoothMove);
	}

	public void Update()
	{
		// The non-short-circuit & on bools gives the same result as &&. KeysTest, detectLocation
		// and the UI refresh are all skipped while a question is open or any wait flag is set.
		if (!GlobalData.questionAsk & !cantClick & !cantHitKey)
		{
			KeysTest();
			detectLocation();
			myUI.refreshInfo();
		}

		// LoadPoint sits outside that gate, so it still works during a question or a mouse wait
		// and needs only cantHitKey to be clear.
		if (Input.GetButton("LoadPoint") && !cantHitKey)
		{
			LoadPoint();
			StartCoroutine(WaitForKeyUp("LoadPoint"));
		}
	}
}
