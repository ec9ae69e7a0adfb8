/*
 * Builds the map's fire-wall pieces, draws level digits for mobs and the player, and runs player
 * movement, burning, teleporting, effects and the start of a dice roll. Movement goes through
 * DOTween tweens tagged "move": SingleMovePlayer tweens one step, while ContinueMovePlayer queues
 * waypoints in inMovePos and FinishMovePlayer plays them as one path. Either way the tween's
 * completion reaches CheckHitPlayer, which carries out actions other code has queued in fields
 * that hold -1 or false when nothing is pending. CheckHitPlayer then empties inMovePos, so every
 * waypoint for a path must be queued before FinishMovePlayer is called.
 */
using UnityEngine;
using System;
using DG.Tweening;

// Moves, fire, effects and the dice roll (this class had no piece for them; model: GameManagerROGUE.7).
public partial class GameManagerCAMPAIGN : MonoBehaviour {

	/// <summary>
	/// Picks one of 15 prefabs from a 2x2 block of the special tiles layer: the cell at (x,y), its
	/// right, lower and lower-right neighbours. Each cell counts when it equals valueWall, and each
	/// of the 15 non-empty patterns maps to offset 0–14 from nofire. When none of the four cells
	/// match, nothing is created and fireLayer[x,y] is left as it was. x+1 and y+1 are read
	/// unchecked, so both must be inside the layer's bounds.
	/// </summary>
	private void DrawFireWalls(int x, int y, int valueWall) {
        // Base prefab index per wall kind: 1 gives 15, 2 gives 30, 3 gives 45, so each kind owns a
        // run of 15 prefabs. Any other valueWall keeps base 15 and zero offsets but still matches
        // cells against its own value.
        int nofire = 15;  
        int posOfsetX = 0;
        int posOfsetY = 0;
        bool center = true;
        bool right = true;
        bool bottom = true;
        bool rightBottom = true;
        if (valueWall == 1) {
            nofire = 15;
        } else if (valueWall == 2) {
            // Kinds 2 and 3 shift the piece 2 or 4 pixels right and down, so overlapping kinds do
            // not sit exactly on top of each other.
            nofire = 30;
            posOfsetX = 2;
            posOfsetY = -2;
        } else if (valueWall == 3) {
            nofire = 45;
            posOfsetX = 4;
            posOfsetY = -4;
        }
		
	// The four flags are recomputed here, so their initial values above never reach a branch.
	if (LevelData.dataSpecialTilesLayer[x,y] == valueWall) {
			center = true;
	} else { center = false;}
    if (LevelData.dataSpecialTilesLayer[x+1,y] == valueWall) {right=true;} else {right=false;}
    if (LevelData.dataSpecialTilesLayer[x,y+1] == valueWall) {bottom=true;} else {bottom=false;}
    if (LevelData.dataSpecialTilesLayer[x+1,y+1] == valueWall) {rightBottom=true;} else {rightBottom=false;}

	// Every branch repeats the same steps with a different prefab offset. x*64+32 puts the piece
	// at the centre of a 64-pixel tile: for x=3, y=5 and valueWall 2 this gives (226, 350). Kind 3
	// always uses depth 99, and the other kinds use calcZ1 for that tile.
	if (center && !right  && bottom  && rightBottom) {
						fireLayer[x,y] = Instantiate( LevelData.levelPrefabs[nofire+4], transform.position, transform.rotation ) as GameObject;
						fireLayer[x,y].name = "wall"+valueWall+"_"+x+"_"+y;
						if (valueWall==3){
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,99);
						}else {
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,GlobalData.calcZ1(x,y));
						}
						fireLayer[x,y].tag="wall";
	} else if (!center && right  && bottom  && rightBottom) {
						fireLayer[x,y] = Instantiate( LevelData.levelPrefabs[nofire+5], transform.position, transform.rotation ) as GameObject;
						fireLayer[x,y].name = "wall"+valueWall+"_"+x+"_"+y;
						if (valueWall==3){
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,99);
						}else {
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,GlobalData.calcZ1(x,y));
						}
						fireLayer[x,y].tag="wall";
	} else if (center && right  && !bottom  && rightBottom) {
						fireLayer[x,y] = Instantiate( LevelData.levelPrefabs[nofire+6], transform.position, transform.rotation ) as GameObject;	
						fireLayer[x,y].name = "wall"+valueWall+"_"+x+"_"+y;
						if (valueWall==3){
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,99);
						}else {
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,GlobalData.calcZ1(x,y));
						}
						fireLayer[x,y].tag="wall";
	} else if (center && right  && bottom  && !rightBottom) {
						fireLayer[x,y] = Instantiate( LevelData.levelPrefabs[nofire+7], transform.position, transform.rotation ) as GameObject;
						fireLayer[x,y].name = "wall"+valueWall+"_"+x+"_"+y;	
						if (valueWall==3){
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,99);
						}else {
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,GlobalData.calcZ1(x,y));
						}
						fireLayer[x,y].tag="wall";
	} else if (!center && !right  && bottom  && !rightBottom) {
						fireLayer[x,y] = Instantiate( LevelData.levelPrefabs[nofire+2], transform.position, transform.rotation ) as GameObject;	
						fireLayer[x,y].name = "wall"+valueWall+"_"+x+"_"+y;	
						if (valueWall==3){
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,99);
						}else {
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,GlobalData.calcZ1(x,y));
						}
						fireLayer[x,y].tag="wall";
	} else if (!center && !right  && !bottom  && rightBottom) {
						fireLayer[x,y] = Instantiate( LevelData.levelPrefabs[nofire+1], transform.position, transform.rotation ) as GameObject;
						fireLayer[x,y].name = "wall"+valueWall+"_"+x+"_"+y;		
						if (valueWall==3){
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,99);
						}else {
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,GlobalData.calcZ1(x,y));
						}
						fireLayer[x,y].tag="wall";
	} else if (!center && right  && !bottom  && !rightBottom) {
						// Offset 0 is the pattern where only the right neighbour matches.
						fireLayer[x,y] = Instantiate( LevelData.levelPrefabs[nofire], transform.position, transform.rotation ) as GameObject;
						fireLayer[x,y].name = "wall"+valueWall+"_"+x+"_"+y;
						if (valueWall==3){
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,99);
						}else {
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,GlobalData.calcZ1(x,y));
						}
						fireLayer[x,y].tag="wall";
	} else if (center && !right  && !bottom  && !rightBottom) {
						fireLayer[x,y] = Instantiate( LevelData.levelPrefabs[nofire+3], transform.position, transform.rotation ) as GameObject;
						fireLayer[x,y].name = "wall"+valueWall+"_"+x+"_"+y;	
						if (valueWall==3){
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,99);
						}else {
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,GlobalData.calcZ1(x,y));
						}
						fireLayer[x,y].tag="wall";
	} else if (center && !right  && bottom  && !rightBottom) {
						fireLayer[x,y] = Instantiate( LevelData.levelPrefabs[nofire+8], transform.position, transform.rotation ) as GameObject;			
						fireLayer[x,y].name = "wall"+valueWall+"_"+x+"_"+y;
						if (valueWall==3){
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,99);
						}else {
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,GlobalData.calcZ1(x,y));
						}
						fireLayer[x,y].tag="wall";
	} else if (!center && !right  && bottom  && rightBottom) {
						fireLayer[x,y] = Instantiate( LevelData.levelPrefabs[nofire+9], transform.position, transform.rotation ) as GameObject;			
						fireLayer[x,y].name = "wall"+valueWall+"_"+x+"_"+y;
						if (valueWall==3){
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,99);
						}else {
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,GlobalData.calcZ1(x,y));
						}
						fireLayer[x,y].tag="wall";
	} else if (!center && right  && !bottom  && rightBottom) {
						fireLayer[x,y] = Instantiate( LevelData.levelPrefabs[nofire+10], transform.position, transform.rotation ) as GameObject;
						fireLayer[x,y].name = "wall"+valueWall+"_"+x+"_"+y;
						if (valueWall==3){
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,99);
						}else {
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,GlobalData.calcZ1(x,y));
						}
						fireLayer[x,y].tag="wall";
	} else if (center && right  && !bottom  && !rightBottom) {
						fireLayer[x,y] = Instantiate( LevelData.levelPrefabs[nofire+11], transform.position, transform.rotation ) as GameObject;			
						fireLayer[x,y].name = "wall"+valueWall+"_"+x+"_"+y;
						if (valueWall==3){
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,99);
						}else {
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,GlobalData.calcZ1(x,y));
						}
						fireLayer[x,y].tag="wall";
	} else if (!center && right  && bottom  && !rightBottom) {
						fireLayer[x,y] = Instantiate( LevelData.levelPrefabs[nofire+13], transform.position, transform.rotation ) as GameObject;			
						fireLayer[x,y].name = "wall"+valueWall+"_"+x+"_"+y;
						if (valueWall==3){
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,99);
						}else {
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,GlobalData.calcZ1(x,y));
						}
						fireLayer[x,y].tag="wall";
	} else if (center && !right  && !bottom  && rightBottom) {
						fireLayer[x,y] = Instantiate( LevelData.levelPrefabs[nofire+12], transform.position, transform.rotation ) as GameObject;
						fireLayer[x,y].name = "wall"+valueWall+"_"+x+"_"+y;
						if (valueWall==3){
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,99);
						}else {
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,GlobalData.calcZ1(x,y));
						}
						fireLayer[x,y].tag="wall";
					
	} else if (center && right  && bottom  && rightBottom) {
						// Offset 14, the last in each run, is the fully matched block.
						fireLayer[x,y] = Instantiate( LevelData.levelPrefabs[nofire+14], transform.position, transform.rotation ) as GameObject;
						fireLayer[x,y].name = "wall"+valueWall+"_"+x+"_"+y;
						if (valueWall==3){
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,99);
						}else {
							fireLayer[x,y].transform.position = new Vector3(x*64+32+posOfsetX,y*64+32+posOfsetY,GlobalData.calcZ1(x,y));
						}
						fireLayer[x,y].tag="wall";						
     }
	 
	}

	//////////////////////////////////////////////
	////////// MULTI RED NUMBRERS
	/////////////////////////////////////////////
	
	void UpdateRedNumbers(GameObject myMob, int baseLevel, int typeMob, bool boss) { //Change Level mob numbers
		
		// Only entries 1 to 3 of this array are written as digit slots, so the mob needs at least
		// four tk2dSprite components on itself and its children.
		multiScript = myMob.GetComponentsInChildren<tk2dSprite>();
		int shortlevel = baseLevel;
			// The level is split into decimal digits, with 247 giving units 7, tens 4 and hundreds
			// 2. Hundreds is taken modulo 10, so a level of 1234 displays as 234.
			int units = shortlevel%10;
			int tens = (shortlevel/10)%10;
			int hundreds = (shortlevel/100)%10;

			// Slot 1 always holds the leftmost digit and slot 3 the rightmost. Slots that are not
			// needed get sprite id 52, the same id used for empty slots in InitLevelPlayer.
			if (shortlevel >=100) {
				multiScript[3].GetComponent<tk2dSprite>().spriteId = numiRedNumbers[units];
				multiScript[2].GetComponent<tk2dSprite>().spriteId = numiRedNumbers[tens];
				multiScript[1].GetComponent<tk2dSprite>().spriteId = numiRedNumbers[hundreds];
				// At or above BOSSLEVEL a three-digit level leaves slot 1 wherever it was last
				// placed.
				if (baseLevel < GlobalData.BOSSLEVEL){
					multiScript[1].transform.localPosition = new Vector3(4,-16,-5);
				}	
			}else if (shortlevel >=10) {
				multiScript[2].GetComponent<tk2dSprite>().spriteId = numiRedNumbers[units];
				multiScript[1].GetComponent<tk2dSprite>().spriteId = numiRedNumbers[tens];
				multiScript[3].GetComponent<tk2dSprite>().spriteId = 52;
				if (baseLevel < GlobalData.BOSSLEVEL){
					multiScript[1].transform.localPosition = new Vector3(10,-16,-5);
				}else if ((typeMob == 8 || typeMob == 9) && boss) {
					multiScript[1].transform.localPosition = new Vector3(34,-42,-5);
				}else {
					multiScript[1].transform.localPosition = new Vector3(10,-22,-5);
				}			
				
			}else {
				multiScript[1].GetComponent<tk2dSprite>().spriteId = numiRedNumbers[units];
				multiScript[2].GetComponent<tk2dSprite>().spriteId = 52;
				multiScript[3].GetComponent<tk2dSprite>().spriteId = 52;
				if (baseLevel < GlobalData.BOSSLEVEL){
					multiScript[1].transform.localPosition = new Vector3(16,-16,-5);
				}else if ((typeMob == 8 || typeMob == 9) && boss) {
					multiScript[1].transform.localPosition = new Vector3(40,-42,-5);
				}else {
					multiScript[1].transform.localPosition = new Vector3(22,-22,-5);
				}
			}	
	}
	
	
	
	/////////////////////////////////////////////
	///////////////////// MOVE PLAYER /////////
	///////////////////////////////////////////
	private void MoveToPosition(Vector3 newPosition, float time) {
		// The third DOMove argument snaps the camera sprite to whole units while it moves. The
		// "camera" id lets the tween be found or stopped separately from the player's "move"
		// tweens.
		camSprite.transform.DOMove(newPosition, time, true).SetId("camera"); 
	}
	
	private void SingleMovePlayer(Vector3 newPosition, float time) {
		// Finishes and removes any tween still tagged "move", so a new step starts from where the
		// last one ends and two movements never drive the holder at once.
		DG.Tweening.DOTween.Complete ("move", false);
          DG.Tweening.DOTween.Kill("move", false);

          // The step always takes 0.1 s. Only the holder's tween carries CheckHitPlayer, so the
          // queued actions run once per step and not when the hop ends.
          playerHolder.transform.DOMove (newPosition, 0.1f, true).OnComplete(CheckHitPlayer).SetId("move");
        // The punch makes the sprite hop 8 units inside its holder while the holder slides, and it
        // shares the "move" id so the next step cancels it too.
        player.transform.DOPunchPosition(new Vector3(0, 8, 0), 0.1f, 20, 1, true).SetId("move");
        if (GlobalData.cameraPlayer) CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
    }

          
    /// <summary>
    /// Runs queued actions when a movement ends, in a fixed order: poison, fire, hit animation,
    /// camera, dark-quad test, UI, other life changes, sound, effect, teleport, wall destruction
    /// and fight. Each "to" field and goPlaceEffect uses -1 for nothing queued and is reset to -1
    /// after use. For example, toPoisonDamage 3 takes 3 off PLAYER_LIFE, calls ModifLife(-3, 12)
    /// and leaves the field at -1.
    /// </summary>
    private void CheckHitPlayer() {
    	if (toPoisonDamage!=-1){
				AnimeHitPlayer=true;
    			GlobalData.PLAYER_LIFE -= toPoisonDamage;
    			ModifLife(-Mathf.CeilToInt(toPoisonDamage), 12);
    			AudioObject me = AudioController.Play(soundList[0]);
        		if(me != null)
         		me.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
    			toPoisonDamage = -1;
    	}
    	if (toFireDamage!=-1){
				AnimeHitPlayer=true;
    			GlobalData.PLAYER_LIFE -= toFireDamage;
    			ModifLife(-Mathf.CeilToInt(toFireDamage), -1);
    			AudioObject mes = AudioController.Play(soundList[0]);
        		if(mes != null)
         		mes.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
    			toFireDamage = -1;
    	}
    	// Poison and fire damage both set this flag, so a step that deals both still plays the hit
    	// animation once.
    	if (AnimeHitPlayer) {
    		AnimeHitPlayer=false;
         	AnimeHit(player);
        }
        
        if (!GlobalData.cameraPlayer) {
        MoveCam();
    		}
        testQuadDark();
        // While a wall destruction is pending, the life display is not refreshed here.
        if (!goDestroyWall) {
        myUI.UpdateLife();
        myUI.UpdateLifeBar();
        }
        if (toModifLife != -1) {
          			ModifLife(-toModifLife, -1);
    			toModifLife = -1;
         }
        if (toPlaySound != -1) {
         	// Only sound index 0 gets its pitch set from the player's pitch; other queued sounds
         	// play as they are.
         	if (toPlaySound==0) {
         	 AudioObject mess = AudioController.Play(soundList[toPlaySound]);
        	 	if(mess != null)
         		mess.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
         	} else {
         	 	AudioController.Play(soundList[toPlaySound]);
         	}
    			toPlaySound = -1;
         }
         if (goPlaceEffect != -1) {
    			PlaceEffect(goPlaceEffect);
    			goPlaceEffect = -1;
         }
        if (toGoTeleport != -1) {
        	GoTeleport(toGoTeleport);
    		toGoTeleport = -1;
         }
        // goDestroyWall and moveToFight are not cleared here, unlike the -1 fields above.
        if (goDestroyWall) { 
			destroyWall(goDestroyX, goDestroyY);
		
        }
        if (moveToFight) { 
        	// The board position and the mob location are both set to the attack target before the
        	// fight starts.
        	GlobalData.boardX = goAttackX;
			GlobalData.boardY = goAttackY;
			GlobalData.MOB_LOCX = goAttackX;
			GlobalData.MOB_LOCY = goAttackY;
			StartAttack(goAttackX, goAttackY);
        }
         
   		// Clearing the waypoint list here ends the current path, so the next ContinueMovePlayer
   		// call starts a new one.
   		moreThanOne = false;
   		inMovePos.Clear();
    }
          
    
    private void ContinueMovePlayer(Vector3 newPosition)
    {
        // Only records a waypoint, and nothing moves until FinishMovePlayer runs. The list is
        // emptied in CheckHitPlayer.
        inMovePos.Add(newPosition);
    }


    private void FinishMovePlayer(float time)
    {
    	// An empty queue does nothing: no input lock is taken and no tween starts.
    	if (inMovePos.Count > 0) {
    	// Key and click input stay locked until FinishmoveEnd runs when the path tween completes.
    	cantHitKey = true;
        cantClick = true;

        Vector3[] pathToMove = new Vector3[inMovePos.Count];
		for (int i=0; i<inMovePos.Count; i++) {
			pathToMove[i] = inMovePos[i];
		}

    	// Each waypoint gets 0.1 s, so four waypoints take 0.4 s. The camera follows to the last
    	// waypoint over the same time.
    	float oneMove = 0.1f*inMovePos.Count;
        if (GlobalData.cameraPlayer) {
        MoveCamera(pathToMove[inMovePos.Count-1], oneMove);
        }

        DG.Tweening.DOTween.Complete ("move", false);
        DG.Tweening.DOTween.Kill("move", false);
        // Tweens tagged "HitPlayer" are also finished, so a running hit animation cannot fight the
        // path tween over the player's position.
        DG.Tweening.DOTween.Complete ("HitPlayer", false);
        DG.Tweening.DOTween.Kill("HitPlayer", false);

        // Linear path through the waypoints in 2D top-down mode, with a path resolution of 10. Its
        // completion goes through FinishmoveEnd, not straight to CheckHitPlayer, so input is
        // unlocked first.
        playerHolder.transform.DOPath(pathToMove, oneMove, PathType.Linear, PathMode.TopDown2D, 10, null).OnComplete(FinishmoveEnd).SetId("move");

        // One 0.1 s hop per waypoint, looped as many times as there are waypoints, so the hops
        // keep pace with the path.
        player.transform.DOPunchPosition(new Vector3(0, 12, 0), 0.1f, 20, 1, true).SetLoops(inMovePos.Count).SetId("move");
             
        // The footstep sound starts 0.3 s after the move begins, whatever the path's length.
        Invoke("PlayFootsteps", 0.3f);
    }
    }
           
    /// <summary>
    /// Input is unlocked before the queued actions run, so those actions can lock it again.
    /// </summary>
    private void FinishmoveEnd() {
        cantHitKey = false;
        cantClick = false;
        CheckHitPlayer();
    }
    
    private void PlayFootsteps(){
    	// Plays the footstep sound by its name in the audio controller.
    	AudioController.Play("BruitsdePas");
    }
    
/////////////////////////////////////////
/////////////FIRE MANAGEMENT //////////
///////////////////////////////////////
	private void putOnFirePlayer() {
		// The flame sprite on the player and the fire icon both stay on until fireOffPlayer turns
		// them off.
		animatedFlame.SetActive(true);
			// DamageFire is indexed by DUNGEON_MINIZONE-1, so minizones count from 1. Column 1 is
			// the value shown on the burn label; column 0 is the damage, which
			// testQuadDark takes when the move ends (firstFireDamages).
			GlobalData.isOnFire = 4;
			effectFire.SetActive(true);
			effectFireTxt.text = "" + LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE-1,1];
			effectFireTxt.Commit();
			// Fire resistance halves the damage with integer division, so 7 becomes 3.
			int firedamages = LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE-1,0];
			if (GlobalData.FIRERESIST) firedamages = firedamages/2;
			          
    		// The hurt sound is chosen by appending PLAYER_GENDER to "Ouch", and it takes the
    		// player's pitch.
    		AudioObject me = AudioController.Play("Ouch"+GlobalData.PLAYER_GENDER);
    		AnimeHitPlayer = true;
        	if(me != null)
         		me.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);	
			AudioController.Play("FireOn");
			// The damage is shown, added to the total received stat and applied through ModifLife
			// right away.
			firstFireDamages = true;

			flameOn = true;
			myUI.ShowPlayerDamages(firedamages);
			GlobalData.statTotalReceive += firedamages;
			ModifLife(-firedamages, -1);
	}

	private void fireOffPlayer() {
		// Going out only plays the fire-off sound when the player is burning. Otherwise this call
		// just plays the water footstep sound.
		if (GlobalData.isOnFire != 0) {
			AudioController.Play("FireOff");
			animatedFlame.SetActive(false);
			flameOn = false;
			effectFire.SetActive(false);
			GlobalData.isOnFire = 0;
		}else {
		AudioController.Play("WaterFootsteps");
		}
	}
	
	private void GoTeleport(int GOpoint) {
		// Finishes any "move" tween first, so it cannot keep pushing the player after the jump.
		DG.Tweening.DOTween.Complete ("move", false);
		player.GetComponent<Animation>().Play("teleport");
		
		// Teleport point GOpoint is a row of teleportCoord, with column 0 as x and column 1 as y.
		// The player is moved straight there and the camera is centred on it.
		moveDirectPosition(teleportCoord[GOpoint,0],teleportCoord[GOpoint,1]);
      	CenterCamera(teleportCoord[GOpoint,0],teleportCoord[GOpoint,1]);
      	   // Running is blocked for the 1 s until EndTeleport. Effect 10 is spawned on the player
      	   // and the path is traced again from the new place.
      	   cantRun=true;
		   PlaceEffect(10);
		   TracePath();
		   Invoke("EndTeleport", 1);
		   // Each teleport adds one to achievement counter 4 until that achievement is unlocked,
		   // which happens at 100 teleports.
		   if (!GlobalData.achievUnlock[4]) {
		   		GlobalData.achievNumi[4]++;
		   		if (GlobalData.achievNumi[4]>=100) {
		   			unlockAchiev(4);
		   		}
		   }
         
	}
	
	private void EndTeleport() {
		// Clears the fight flag and calls initFace once the teleport delay has passed.
		cantRun=false;
		inFight=false;
		initFace();
	}
       
//////////////////////////////
        /////// PLAYER ICON AND LEVEL
   /////////////////////////////
        
        private void InitLevelPlayer() {
        
        bool hundreds = false;
        bool tens= false;
        // The three sprites are found by name on every call, so each of these objects must exist
        // in the scene.
        GameObject number1 = GameObject.Find("PlayerLevel");
        GameObject number2 = GameObject.Find("PlayerLevel2");
        GameObject number3 = GameObject.Find("PlayerLevel3");
        tk2dSprite numbersprite = number1.GetComponent<tk2dSprite>();
        tk2dSprite numbersprite2 = number2.GetComponent<tk2dSprite>();
        tk2dSprite numbersprite3 = number3.GetComponent<tk2dSprite>();
			int units = GlobalData.PLAYER_LEVEL%10;
			int tens2 = (GlobalData.PLAYER_LEVEL/10)%10;
			int hundreds2 = (GlobalData.PLAYER_LEVEL/100)%10;
			// The flags become true when the tens or hundreds digit is zero. The hundreds check
			// comes first, so level 105 still shows three digits.
			if (tens2 < 1) tens=true;
			if (hundreds2 < 1) hundreds=true;
			
			if (hundreds==false) {
			// Three digits: PlayerLevel shows hundreds, PlayerLevel2 tens and PlayerLevel3 units,
			// spaced 14 units apart. Digit sprites are looked up by name as "GreenNumber" plus the
			// digit.
			int numberSpriteId3 = numbersprite3.GetSpriteIdByName("GreenNumber" + units);	
				numbersprite3.spriteId = numberSpriteId3;
			
			int numberSpriteId2 = numbersprite2.GetSpriteIdByName("GreenNumber" + tens2);	
				numbersprite2.spriteId = numberSpriteId2;
				
			int numberSpriteId = numbersprite.GetSpriteIdByName("GreenNumber" + hundreds2);	
				numbersprite.spriteId = numberSpriteId;
				
				numbersprite.color = Color.white;
				
				number1.transform.localPosition = new Vector3(6, -16, -1);
				number2.transform.localPosition = new Vector3(20, -16, -1);
				number3.transform.localPosition = new Vector3(34, -16, -1);
			}else if (tens==false) {
			// Two digits, as for level 42: PlayerLevel shows tens and PlayerLevel2 shows units,
			// and the third slot gets sprite id 52.
			int numberSpriteId2 = numbersprite2.GetSpriteIdByName("GreenNumber" + units);	
				numbersprite2.spriteId = numberSpriteId2;
			
			int numberSpriteId = numbersprite.GetSpriteIdByName("GreenNumber" + tens2);	
				numbersprite.spriteId = numberSpriteId;
				numbersprite.color = Color.white;
				
				number1.transform.localPosition = new Vector3(10, -16, -1);
				number2.transform.localPosition = new Vector3(24, -16, -1);
				numbersprite3.spriteId = 52;		
			}else {
			// One digit: only PlayerLevel shows a digit. Its position and colour are left as they
			// were.
			int numberSpriteId = numbersprite.GetSpriteIdByName("GreenNumber" + units);	
				numbersprite.spriteId = numberSpriteId;
					
				numbersprite2.spriteId = 52;		
				numbersprite3.spriteId = 52;		
			}
        }
        
        void ShowDamages() {
        // Shows the damage added up in playerdamages only when it is not zero, and always resets
        // it to zero.
        if (playerdamages != 0) {
        myUI.ShowPlayerDamages(playerdamages);
        }
        playerdamages=0;
        }
        
        
        private void PlaceEffect(int numeffect) {
        	if (player != null) {
				// The effect is made a child of the player at local depth -6, so it follows the
				// player. Nothing is spawned when player is null.
				GameObject effectObject = Instantiate( GameData.effectsPrefabs[numeffect], player.transform.position, player.transform.rotation ) as GameObject;
				effectObject.transform.parent = player.transform;
				effectObject.transform.localPosition = new Vector3(0,0,-6);
			}
        }
        
        private void PlaceEffectMob(int numeffect) {
        	if (activeMob != null) {
				// Unlike PlaceEffect, the mob effect is not parented: it stays where the active
				// mob was, and a "Poof" sound is played.
				GameObject effectObject = Instantiate( GameData.effectsPrefabs[numeffect], activeMob.transform.position, activeMob.transform.rotation ) as GameObject;
				AudioController.Play("Poof");
			}
        }
        
        
        
        void RollDice() {
        
			AudioController.Play("Dice");
			CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
			// The coroutine starts here and runs on its own, and the steps below do not wait for
			// it.
			StartCoroutine(WaitForCamera());
			     
			diceBar.SetActive(false);
			humanHand.SetActive(true);
			monsterHand.SetActive(true);
			playerShadow1.SetActive(false);
			playerShadow2.SetActive(false);
			
			// Dice 2 and 3 are placed at the positions of dice 7 and 8 with a random rotation,
			// while dice 0 and 1 slide to dice 5 and 6 over 0.1 s. The array therefore needs at
			// least nine entries.
			dice[4].SetActive(true);
			for (int i=2; i<4; i++) {
			dice[i].SetActive(true);
			dice[i].transform.position = dice[i+5].transform.position;
			dice[i].transform.rotation = UnityEngine.Random.rotation;
			}
			dice[0].transform.DOMove(dice[5].transform.position, 0.1f, true);
			dice[1].transform.DOMove(dice[6].transform.position, 0.1f, true);
			
			// When aMobX has entries, dice 2 and 3 are hidden and the mob's damage and effect
			// icons are made clear. Otherwise they are shown in white.
			if (aMobX.Count != 0) {
				dice[2].GetComponent<MeshRenderer>().enabled = false;
				dice[3].GetComponent<MeshRenderer>().enabled = false;
				icoDamageMob.GetComponent<tk2dSprite>().color = Color.clear; 
				icoEffectMob.GetComponent<tk2dSprite>().color = Color.clear; 
			} else {
				dice[2].GetComponent<MeshRenderer>().enabled = true;
				dice[3].GetComponent<MeshRenderer>().enabled = true;
				icoDamageMob.GetComponent<tk2dSprite>().color = Color.white; 
				icoEffectMob.GetComponent<tk2dSprite>().color = Color.white; 
			}
			   InitDicePlayer();
				  
				// Making the four rigidbodies non-kinematic hands the dice over to physics.
				dice[0].GetComponent<Rigidbody>().GetComponent<Rigidbody>().isKinematic = false;
				dice[1].GetComponent<Rigidbody>().GetComponent<Rigidbody>().isKinematic = false;
				dice[2].GetComponent<Rigidbody>().GetComponent<Rigidbody>().isKinematic = false;
				dice[3].GetComponent<Rigidbody>().GetComponent<Rigidbody>().isKinematic = false;
		
         	// The human hand shakes for 0.6 s through GoKit, not DOTween.
         	Go.to(humanHand.transform, 0.6f, new GoTweenConfig().shake(new Vector3(50, 20, 0), GoShakeType.Position));
			


			monsterHand.SetActive(true);
			// The monster hand is shaken only when aMobX is empty. Otherwise it is hidden again.
			if (aMobX.Count == 0) {
         	Go.to(monsterHand.transform, 0.6f, new GoTweenConfig().shake(new Vector3(-50, 20, 0), GoShakeType.Position));
         	}else{
        	monsterHand.SetActive(false);
         	}

			   // isRolling stays set while the roll is on, and ThrowDice is called 0.5 s later.
			   isRolling = true;
			   Invoke("ThrowDice",0.5f);
	}
	
	
}
