/*
 * Carries out each player power on the shared grid and monster list once its target is chosen:
 * pushing a monster, moving the player in a line, rerolling a monster's kind, calming neighbours,
 * lifting darkness sprites, teleporting, half-hiding the player and resetting monster depth. The
 * methods read and write the same partial-class fields, chiefly listMonsters, numMob, anim,
 * cantRun and inFight, together with the grids in LevelData and the positions in GlobalData. Most
 * end by playing a sound and calling ResetPower. Several share one block that, during a fight,
 * recolours activeMob, puts the monster at numMob to sleep with full life and calls RemoveDice.
 * Five of them add one to achievement counter 8 and unlock it at 50 uses.
 */
using UnityEngine;

public partial class GameManagerRPG : MonoBehaviour 
{
	
	/// <summary>
	/// Pushes the monster found at (mobAtX, mobAtY) up to three cells straight away from the
	/// player, asking the player to step one cell after it on each push. It acts only when the
	/// player shares the monster's row or column and every cell strictly between them holds
	/// "0-0-0-1" on the objects layer with no dark and no tile. Otherwise it plays "NotGood" and
	/// leaves the power set. If no monster matches the cell, numMob keeps whatever value it already
	/// had.
	/// </summary>
	void ResolveShieldRush(int mobAtX, int mobAtY)
	{
		// Counter 8 only grows while its achievement is locked; the 50th counted use unlocks it,
		// and later calls skip the count.
		if(GlobalData.achievUnlock[8] == false){
			GlobalData.achievNumi[8] ++; 
			if(GlobalData.achievNumi[8] >= 50){unlockAchiev(8);}
		}
		moreThanOne = false; 
		bool ob = false;
		// pushX starts at 1 and the do-while stops once it passes 3, so at most three pushes
		// happen; ob ends the loop earlier at the first blocked destination.
		int pushX = 1; 
		// recherche du monstre situé à la position where number 
		for(int xr=0; xr<listMonsters.Count; xr++){
			// With several monsters on the same cell, the last match in the list is the one used.
			if(listMonsters[xr].locX == mobAtX && listMonsters[xr].locY == mobAtY){
				numMob = xr;
			}
		}
		
		
		// canPush only records the direction and gap check; it stays true even if the very first
		// push is blocked, so such a cast still takes the success path below.
		var canPush = false; 
		// on cherche l'emplacement à taper 
		if(GlobalData.PlayerPosY == listMonsters[numMob].locY && GlobalData.PlayerPosX < listMonsters[numMob].locX ){
			// bouger à droite
			canPush = true; 
			// Scans the gap from the cell next to the monster back to the cell next to the player:
			// with the monster at x=5 and the player at x=2 it checks x=4 and x=3. An adjacent
			// player leaves an empty gap, so the check passes.
			for (var bx=(listMonsters[numMob].locX)-1; bx > GlobalData.PlayerPosX; bx--){
				if(LevelData.dataObjectsLayer[bx, GlobalData.PlayerPosY] != "0-0-0-1" || LevelData.dataDarksLayer[bx, GlobalData.PlayerPosY] != false || LevelData.dataTilesLayer[bx, GlobalData.PlayerPosY] != false){
					canPush = false; 
				}
			}
			
			//on peut le faire 
			if(canPush){
				// cantRun is held true while the pushes run and is cleared again in the success
				// branch after the loop.
				cantRun = true; 
				do{
				// on test si on peut avancer
					if(LevelData.dataObjectsLayer[listMonsters[numMob].locX+1,listMonsters[numMob].locY] == "0-0-0-1" && LevelData.dataTilesLayer[listMonsters[numMob].locX+1,listMonsters[numMob].locY] == false){
						// on dépose les infos dans l'ambient
						LevelData.dataObjectsLayer[listMonsters[numMob].locX+1,listMonsters[numMob].locY] = LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY];
						// The monster's cell string is copied one cell on before the vacated cell
						// gets "0-0-0-1"; reversing these two writes would lose the string.
						LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY] = "0-0-0-1";
						// on change le point de passage 
						world.MarkPosition(new Point3D(listMonsters[numMob].locX,listMonsters[numMob].locY, 0), false);
						// Unmarks the old cell and marks the new one in world, keeping its marks
						// in step with the monster's new locX.
						world.MarkPosition(new Point3D(listMonsters[numMob].locX+1,listMonsters[numMob].locY, 0), true); 
						// on change sa position 
						listMonsters[numMob].locX = listMonsters[numMob].locX+1; 
						// The sprite shifts 64 world units for the one-cell move along x; y and z
						// keep their values.
						listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x+64,listMonsters[numMob].mob.transform.position.y,listMonsters[numMob].mob.transform.position.z); 
						// Renames the object to the mob_X_Y form of its new cell, e.g. mob_6_3
						// after a push from (5,3).
						listMonsters[numMob].mob.name = "mob_"+(listMonsters[numMob].locX)+"_"+listMonsters[numMob].locY; 
						// on le warn 
						AudioController.Play("MoveMob");
						// on le remet sur le mob 
						listMonsters[numMob].mobAttack = false;
						// The player is asked to step one cell in the push direction on each push,
						// following the monster.
						movePosition(GlobalData.PlayerPosX+1,GlobalData.PlayerPosY);	
						// Each push zeroes the monster's state and round and plays Sleeping; in a
						// fight the block after the loop later sets mobState to 1.
						listMonsters[numMob].mobState = 0;
						listMonsters[numMob].mobRound = 0;
						anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");
					}else{
						// A blocked destination only ends the pushes; pushes already made stay and
						// canPush is not changed.
						ob = true; 
					}
					pushX += 1; 
				}while(!ob && pushX <= 3);
			}
			
		}else if(GlobalData.PlayerPosY == listMonsters[numMob].locY && GlobalData.PlayerPosX > listMonsters[numMob].locX ){
			// bouger à gauche
			canPush = true; 
			// Mirror of the rightward case: the gap runs from the cell right of the monster up to
			// the cell left of the player.
			for (var bx= listMonsters[numMob].locX+1 ; bx < GlobalData.PlayerPosX; bx++){
				if(LevelData.dataObjectsLayer[bx, GlobalData.PlayerPosY] != "0-0-0-1" || LevelData.dataDarksLayer[bx, GlobalData.PlayerPosY] != false || LevelData.dataTilesLayer[bx, GlobalData.PlayerPosY] != false){
					canPush = false; 
				}
			}
			
			//on peut le faire 
			if(canPush){
				cantRun = true; 
				do{
				// on test si on peut avancer
					if(LevelData.dataObjectsLayer[listMonsters[numMob].locX-1,listMonsters[numMob].locY] == "0-0-0-1" && LevelData.dataTilesLayer[listMonsters[numMob].locX-1,listMonsters[numMob].locY] == false){
						// on dépose les infos dans l'ambient
						LevelData.dataObjectsLayer[listMonsters[numMob].locX-1,listMonsters[numMob].locY] = LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY];
						LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY] = "0-0-0-1";
						// on change le point de passage 
						world.MarkPosition(new Point3D(listMonsters[numMob].locX,listMonsters[numMob].locY, 0), false);
						world.MarkPosition(new Point3D(listMonsters[numMob].locX-1,listMonsters[numMob].locY, 0), true); 
						// on change sa position 
						listMonsters[numMob].locX = listMonsters[numMob].locX-1; 
						// The one-cell step toward lower x moves the sprite 64 units toward
						// negative x.
						listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x-64,listMonsters[numMob].mob.transform.position.y,listMonsters[numMob].mob.transform.position.z); 
						listMonsters[numMob].mob.name = "mob_"+(listMonsters[numMob].locX)+"_"+listMonsters[numMob].locY; 
						// on le warn 
						AudioController.Play("MoveMob");
						// on le remet sur le mob 
						listMonsters[numMob].mobAttack = false;
						// The player follows one cell toward lower x on each push.
						movePosition(GlobalData.PlayerPosX-1,GlobalData.PlayerPosY);	
						listMonsters[numMob].mobState = 0;
						listMonsters[numMob].mobRound = 0;
						anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");
					}else{
						ob = true; 
					}
					pushX += 1;
				}while(!ob && pushX <= 3);
			}
		}else if(GlobalData.PlayerPosX == listMonsters[numMob].locX && GlobalData.PlayerPosY < listMonsters[numMob].locY ){
			// bouger en bas 
			canPush = true; 
			// Same gap rule along the column, from the cell just below the monster's locY down to
			// just above the player's.
			for (var bx= listMonsters[numMob].locY-1 ; bx > GlobalData.PlayerPosY; bx--){
				if(LevelData.dataObjectsLayer[GlobalData.PlayerPosX, bx] != "0-0-0-1" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, bx] != false || LevelData.dataTilesLayer[GlobalData.PlayerPosX, bx] != false){
					canPush = false; 
				}
			}
			
			//on peut le faire 
			if(canPush){
				cantRun = true; 
				do{
				// on test si on peut avancer
					if(LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY+1] == "0-0-0-1" && LevelData.dataTilesLayer[listMonsters[numMob].locX,listMonsters[numMob].locY+1] == false){
						// on dépose les infos dans l'ambient
						LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY+1] = LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY];
						LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY] = "0-0-0-1";
						// on change le point de passage 
						world.MarkPosition(new Point3D(listMonsters[numMob].locX,listMonsters[numMob].locY, 0), false);
						world.MarkPosition(new Point3D(listMonsters[numMob].locX,listMonsters[numMob].locY+1, 0), true); 
						// on change sa position 
						listMonsters[numMob].locY = listMonsters[numMob].locY+1; 
						// Here locY grows by one and the sprite's y grows by 64, so grid y and
						// world y rise together.
						listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x,listMonsters[numMob].mob.transform.position.y+64,listMonsters[numMob].mob.transform.position.z); 
						listMonsters[numMob].mob.name = "mob_"+(listMonsters[numMob].locX)+"_"+listMonsters[numMob].locY; 
						// on le warn 
						AudioController.Play("MoveMob");
						// on le remet sur le mob 
						listMonsters[numMob].mobAttack = false;
						movePosition(GlobalData.PlayerPosX,GlobalData.PlayerPosY+1);	
						listMonsters[numMob].mobState = 0;
						listMonsters[numMob].mobRound = 0;
						anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");
					}else{
						ob = true; 
					}
					pushX += 1;
				}while(!ob && pushX <= 3);
			}
			
			
		}else if(GlobalData.PlayerPosX == listMonsters[numMob].locX && GlobalData.PlayerPosY > listMonsters[numMob].locY ){
			// bouger en haut
			canPush = true; 
			// Column gap from just above the monster's locY up to just below the player's.
			for (var bx= listMonsters[numMob].locY+1 ; bx < GlobalData.PlayerPosY; bx++){
				if(LevelData.dataObjectsLayer[GlobalData.PlayerPosX, bx] != "0-0-0-1" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, bx] != false || LevelData.dataTilesLayer[GlobalData.PlayerPosX, bx] != false){
					canPush = false; 
				}
			}
			
			//on peut le faire 
			if(canPush){
				cantRun = true; 
				do{
				// on test si on peut avancer
					if(LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY-1] == "0-0-0-1" && LevelData.dataTilesLayer[listMonsters[numMob].locX,listMonsters[numMob].locY-1] == false){
						// on dépose les infos dans l'ambient
						LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY-1] = LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY];
						LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY] = "0-0-0-1";
						// on change le point de passage 
						world.MarkPosition(new Point3D(listMonsters[numMob].locX,listMonsters[numMob].locY, 0), false);
						world.MarkPosition(new Point3D(listMonsters[numMob].locX,listMonsters[numMob].locY-1, 0), true); 
						// on change sa position 
						listMonsters[numMob].locY = listMonsters[numMob].locY-1; 
						// locY falls by one and the sprite's y falls by 64.
						listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x,listMonsters[numMob].mob.transform.position.y-64,listMonsters[numMob].mob.transform.position.z); 
						listMonsters[numMob].mob.name = "mob_"+(listMonsters[numMob].locX)+"_"+listMonsters[numMob].locY; 
						// on le warn 
						AudioController.Play("MoveMob");
						// on le remet sur le mob 
						listMonsters[numMob].mobAttack = false;
						movePosition(GlobalData.PlayerPosX,GlobalData.PlayerPosY-1);	
						listMonsters[numMob].mobState = 0;
						listMonsters[numMob].mobRound = 0;
						anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");
					}else{
						ob = true; 
					}
					pushX += 1;
				}while(!ob && pushX <= 3);
			}
		}
		
		// Reached when the player is in neither the monster's row nor its column, or the gap is
		// blocked; nothing was moved and ResetPower is not called.
		if(canPush == false){
			AudioController.Play("NotGood");
		}else{
			//// on clos la casterie
			cantRun = false; 
			AudioController.Play("PowerSpell");
			ResetPower(); 
			// on endors la bete 
			if(inFight){
				// In a fight, restores activeMob's rarity colour with a white tint, shows and
				// animates the status of numMob, sets mobState to 1 and life to
				// GlobalData.MOB_LIFE, then removes the dice. This overrides the mobState 0
				// written during the pushes.
				ColorRarity(activeMob,activeMobRarity);
				activeMob.GetComponent<tk2dSprite>().color = Color.white;	
				listMonsters[numMob].mobStatus.SetActive(true);
				anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
				anim.Play("Sleeping");
				listMonsters[numMob].mobState = 1;
				listMonsters[numMob].mobLife = GlobalData.MOB_LIFE; 
				RemoveDice(); 
			}

		}
		
	}
	
	
	/// <summary>
	/// Moves the player instead of the monster. With the same row-or-column and clear-gap rule as
	/// ResolveShieldRush, the player is first placed on the cell beside the monster on the player's
	/// own side, then steps away from it one cell per pass, at most three passes, stopping at the
	/// first cell that is not "0-0-0-1" on the objects layer or holds a tile. The monster stays
	/// put; on each step taken it gets state 0, round 0 and the Sleeping animation.
	/// </summary>
	void ResolveTumble(int mobAtX, int mobAtY)
	{
		if(GlobalData.achievUnlock[8] == false){
			GlobalData.achievNumi[8] ++; 
			if(GlobalData.achievNumi[8] >= 50){unlockAchiev(8);}
		}
		moreThanOne = false; 
		bool ob = false;
		int pushX = 1; 
		// recherche du monstre situé à la position where number 
		for(int xr=0; xr<listMonsters.Count; xr++){
			if(listMonsters[xr].locX == mobAtX && listMonsters[xr].locY == mobAtY){
				numMob = xr;
			}
		}
		// In a fight the status object is shown before any check, so it is shown even when the
		// cast then fails.
		if(inFight){
			listMonsters[numMob].mobStatus.SetActive(true);
		}
		var canPush = false; 
		// on cherche l'emplacement à taper 
		if(GlobalData.PlayerPosY == listMonsters[numMob].locY && GlobalData.PlayerPosX < listMonsters[numMob].locX ){
			// bouger à droite
			canPush = true; 
			for (var bx=(listMonsters[numMob].locX)-1; bx > GlobalData.PlayerPosX; bx--){
				if(LevelData.dataObjectsLayer[bx, GlobalData.PlayerPosY] != "0-0-0-1" || LevelData.dataDarksLayer[bx, GlobalData.PlayerPosY] != false || LevelData.dataTilesLayer[bx, GlobalData.PlayerPosY] != false){
					canPush = false; 
				}
			}
			
			//on peut le faire 
			if(canPush){
				cantRun = true; 
				// With the monster at (5,3) and the player at (1,3), the player lands on (4,3) and
				// then tries (3,3), (2,3) and (1,3) in turn.
				movePosition(listMonsters[numMob].locX-1,listMonsters[numMob].locY);	
				do{
				// on test si on peut avancer
					if(LevelData.dataObjectsLayer[GlobalData.PlayerPosX-1,GlobalData.PlayerPosY] == "0-0-0-1" && LevelData.dataTilesLayer[GlobalData.PlayerPosX-1,GlobalData.PlayerPosY] == false){
						movePosition(GlobalData.PlayerPosX-1,GlobalData.PlayerPosY);	
						listMonsters[numMob].mobAttack = false;
						listMonsters[numMob].mobState = 0;
						listMonsters[numMob].mobRound = 0;
						anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");
					}else{
						ob = true; 
					}
					pushX += 1; 
				}while(!ob && pushX <= 3);
			}
			
		}else if(GlobalData.PlayerPosY == listMonsters[numMob].locY && GlobalData.PlayerPosX > listMonsters[numMob].locX ){
			// bouger à gauche
			canPush = true; 
			for (var bx= listMonsters[numMob].locX+1 ; bx < GlobalData.PlayerPosX; bx++){
				if(LevelData.dataObjectsLayer[bx, GlobalData.PlayerPosY] != "0-0-0-1" || LevelData.dataDarksLayer[bx, GlobalData.PlayerPosY] != false || LevelData.dataTilesLayer[bx, GlobalData.PlayerPosY] != false){
					canPush = false; 
				}
			}
			
			//on peut le faire 
			if(canPush){
				cantRun = true; 
				// Mirror case: the player lands right of the monster and then keeps stepping
				// toward higher x.
				movePosition(listMonsters[numMob].locX+1,listMonsters[numMob].locY);	
				do{
				// on test si on peut avancer
					if(LevelData.dataObjectsLayer[GlobalData.PlayerPosX+1,GlobalData.PlayerPosY] == "0-0-0-1" && LevelData.dataTilesLayer[GlobalData.PlayerPosX+1,GlobalData.PlayerPosY] == false){
						listMonsters[numMob].mobAttack = false;
						movePosition(GlobalData.PlayerPosX+1,GlobalData.PlayerPosY);	
						listMonsters[numMob].mobState = 0;
						listMonsters[numMob].mobRound = 0;
						anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");
					}else{
						ob = true; 
					}
					pushX += 1;
				}while(!ob && pushX <= 3);
			}
		}else if(GlobalData.PlayerPosX == listMonsters[numMob].locX && GlobalData.PlayerPosY < listMonsters[numMob].locY ){
			// bouger en bas 
			canPush = true; 
			for (var bx= listMonsters[numMob].locY-1 ; bx > GlobalData.PlayerPosY; bx--){
				if(LevelData.dataObjectsLayer[GlobalData.PlayerPosX, bx] != "0-0-0-1" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, bx] != false || LevelData.dataTilesLayer[GlobalData.PlayerPosX, bx] != false){
					canPush = false; 
				}
			}
			
			//on peut le faire 
			if(canPush){
				cantRun = true; 
				// The player lands on locY-1 and then keeps stepping toward lower y.
				movePosition(listMonsters[numMob].locX,listMonsters[numMob].locY-1);	
				do{
				// on test si on peut avancer
					if(LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY-1] == "0-0-0-1" && LevelData.dataTilesLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY-1] == false){
						listMonsters[numMob].mobAttack = false;
						movePosition(GlobalData.PlayerPosX,GlobalData.PlayerPosY-1);
						listMonsters[numMob].mobState = 0;
						listMonsters[numMob].mobRound = 0;
						anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");
					}else{
						ob = true; 
					}
					pushX += 1;
				}while(!ob && pushX <= 3);
			}
			
			
		}else if(GlobalData.PlayerPosX == listMonsters[numMob].locX && GlobalData.PlayerPosY > listMonsters[numMob].locY ){
			// bouger en haut
			canPush = true; 
			for (var bx= listMonsters[numMob].locY+1 ; bx < GlobalData.PlayerPosY; bx++){
				if(LevelData.dataObjectsLayer[GlobalData.PlayerPosX, bx] != "0-0-0-1" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, bx] != false || LevelData.dataTilesLayer[GlobalData.PlayerPosX, bx] != false){
					canPush = false; 
				}
			}
			
			//on peut le faire 
			if(canPush){
				cantRun = true; 
				// The player lands on locY+1 and then keeps stepping toward higher y.
				movePosition(listMonsters[numMob].locX,listMonsters[numMob].locY+1);	
				do{
				// on test si on peut avancer
					if(LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY+1] == "0-0-0-1" && LevelData.dataTilesLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY+1] == false){
						listMonsters[numMob].mobAttack = false;
						movePosition(GlobalData.PlayerPosX,GlobalData.PlayerPosY+1);
						listMonsters[numMob].mobState = 0;
						listMonsters[numMob].mobRound = 0;
						anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");
					}else{
						ob = true; 
					}
					pushX += 1; 
				}while(!ob && pushX <= 3);
			}
			
		}
		// As in ResolveShieldRush, failure plays "NotGood" and leaves the power unreset; success
		// clears cantRun and, in a fight, puts the monster back to state 1 with full life.
		if(canPush == false){
			AudioController.Play("NotGood");
		}else{
			//// on clos la casterie
			cantRun = false; 
			AudioController.Play("PowerSpell");
			ResetPower(); 
			// on endors la bete 
			if(inFight){ 
				ColorRarity(activeMob,activeMobRarity);
				activeMob.GetComponent<tk2dSprite>().color = Color.white;	
				listMonsters[numMob].mobStatus.SetActive(true);
				anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
				anim.Play("Sleeping");
				listMonsters[numMob].mobState = 1;
				listMonsters[numMob].mobLife = GlobalData.MOB_LIFE; 
				RemoveDice(); 
			}
			 
		}
		
	}
	
	/// <summary>
	/// Gives the monster at (mobAtX, mobAtY) a new random type different from its current one,
	/// rewrites its objects-layer cell string and swaps its main and background sprites to match.
	/// It changes neither cantRun nor the fight state nor the achievement counter.
	/// </summary>
	void ResolveReincarnate(int mobAtX, int mobAtY)
	{
		AudioController.Play("Benediction2");	
		// on cherche le mob 
		for(var xr=0; xr<listMonsters.Count; xr++){
			if(listMonsters[xr].locX == mobAtX && listMonsters[xr].locY == mobAtY){
				numMob = xr;
			}
		}
		
		// on chie une nouvelle race 
		string nameMob;
		string boss;
		string voidMob; 
		
		var rdMobType = 0; 
		// on detecte le type 
		do{
		 // Random.Range with int arguments excludes its maximum, so the roll is 0 to 5; the loop
		 // repeats until it differs from the current type, e.g. a type-2 monster becomes 0, 1, 3,
		 // 4 or 5.
		 rdMobType = Random.Range(0,6);
		}while(listMonsters[numMob].mobType == rdMobType);
		listMonsters[numMob].mobType = rdMobType; 
		
		// The sprite names below use the MobType member whose value equals the roll.
		nameMob = System.Enum.GetName(typeof(MobType), rdMobType);
		// values[2] and values[3] are read after this call and carried into the new cell string,
		// e.g. type 4 with values 7 and 2 gives "MOB-4-7-2".
		testValues(listMonsters[numMob].locX,listMonsters[numMob].locY);
		// on reroll la bête 
		LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY]= "MOB-"+rdMobType+"-"+values[2]+"-"+values[3]; 
		
		// on cherche la couleur rank 
		if(values[2] >= GlobalData.BOSSLEVEL){boss = "boss-";}else{boss = string.Empty;}
		// on cherche si l'instant void est utilisé
		if(GlobalData.VOID){voidMob = "-alt";}else{voidMob = string.Empty;}
		
		// on regarde si les scripts sont presents 
		multiScriptLife = listMonsters[numMob].mob.GetComponentsInChildren<tk2dSprite>();
		// The main sprite name is boss prefix, type name, rank and then "-alt" when
		// GlobalData.VOID is set, e.g. "boss-" + name + rank + "-alt". It is looked up before boss
		// is rewritten below.
		var monsterString = listMonsters[numMob].mob.GetComponent<tk2dSprite>().GetSpriteIdByName(boss+nameMob+listMonsters[numMob].mobRank+voidMob);
		// For the background sprite the boss prefix loses its dash, and no void suffix is added.
		if(values[2] >= GlobalData.BOSSLEVEL) { 
			boss = "boss"; 
		}
		// multiScriptLife holds the tk2dSprites on the monster and its children; index 4 receives
		// the background sprite, so at least five such sprites must be present.
		var threeString = multiScriptLife[4].GetSpriteIdByName(boss+"fond3px-"+nameMob+listMonsters[numMob].mobRank);
		
		multiScriptLife[4].spriteId = threeString;
		listMonsters[numMob].mob.GetComponent<tk2dSprite>().spriteId = monsterString;
		
		
		ResetPower(); 
	}
	
	/// <summary>
	/// Calms each monster on the eight cells around the player, setting its state and round to 0
	/// and playing Sleeping, then closes the cast like the other powers. Offsets are visited in the
	/// order (+1,0), (+1,+1), (0,+1), (-1,+1), (-1,0), (-1,-1), (0,-1), (+1,-1); the player's own
	/// cell is not searched.
	/// </summary>
	void ResolvePeace()
	{
		if(GlobalData.achievUnlock[8] == false){
			GlobalData.achievNumi[8] ++; 
			if(GlobalData.achievNumi[8] >= 50){unlockAchiev(8);}
		}
		bool ob = false; 
		// nume is only used when ob is true, so its -1 start never reaches the list index.
		var nume = -1; 
		for(var xr=0; xr<listMonsters.Count; xr++){
			// When several monsters share a cell, only the last one in the list is calmed.
			if(listMonsters[xr].locX == GlobalData.PlayerPosX+1 && listMonsters[xr].locY == GlobalData.PlayerPosY){
				nume=xr; ob=true; 
			}
		}if(ob){
			listMonsters[nume].mobState = 0;
			listMonsters[nume].mobRound = 0;
			anim = listMonsters[nume].mobStatus.GetComponent<tk2dSpriteAnimator>();
			anim.Play("Sleeping");
		}
		ob = false; 
		nume = -1; 
		for(var xr=0; xr<listMonsters.Count; xr++){
			if(listMonsters[xr].locX == GlobalData.PlayerPosX+1 && listMonsters[xr].locY == GlobalData.PlayerPosY+1){
				nume=xr; ob=true; 
			}
		}if(ob){
			listMonsters[nume].mobState = 0;
			listMonsters[nume].mobRound = 0;
			anim = listMonsters[nume].mobStatus.GetComponent<tk2dSpriteAnimator>();
			anim.Play("Sleeping");
		}
		ob = false; 
		nume = -1;
		for(var xr=0; xr<listMonsters.Count; xr++){
			if(listMonsters[xr].locX == GlobalData.PlayerPosX && listMonsters[xr].locY == GlobalData.PlayerPosY+1){
				nume=xr; ob=true; 
			}
		}if(ob){
			listMonsters[nume].mobState = 0;
			listMonsters[nume].mobRound = 0;
			anim = listMonsters[nume].mobStatus.GetComponent<tk2dSpriteAnimator>();
			anim.Play("Sleeping");
		}
		ob = false; 
		nume = -1; 
		for(var xr=0; xr<listMonsters.Count; xr++){
			if(listMonsters[xr].locX == GlobalData.PlayerPosX-1 && listMonsters[xr].locY == GlobalData.PlayerPosY+1){
				nume=xr; ob=true; 
			}
		}if(ob){
			listMonsters[nume].mobState = 0;
			listMonsters[nume].mobRound = 0;
			anim = listMonsters[nume].mobStatus.GetComponent<tk2dSpriteAnimator>();
			anim.Play("Sleeping");
		}
		ob = false; 
		nume = -1; 
		for(var xr=0; xr<listMonsters.Count; xr++){
			if(listMonsters[xr].locX == GlobalData.PlayerPosX-1 && listMonsters[xr].locY == GlobalData.PlayerPosY){
				nume=xr; ob=true; 
			}
		}if(ob){
			listMonsters[nume].mobState = 0;
			listMonsters[nume].mobRound = 0;
			anim = listMonsters[nume].mobStatus.GetComponent<tk2dSpriteAnimator>();
			anim.Play("Sleeping");
		}
		ob = false; 
		nume = -1; 
		for(var xr=0; xr<listMonsters.Count; xr++){
			if(listMonsters[xr].locX == GlobalData.PlayerPosX-1 && listMonsters[xr].locY == GlobalData.PlayerPosY-1){
				nume=xr; ob=true; 
			}
		}if(ob){
			listMonsters[nume].mobState = 0;
			listMonsters[nume].mobRound = 0;
			anim = listMonsters[nume].mobStatus.GetComponent<tk2dSpriteAnimator>();
			anim.Play("Sleeping");
		}
		ob = false; 
		nume = -1; 
		for(var xr=0; xr<listMonsters.Count; xr++){
			if(listMonsters[xr].locX == GlobalData.PlayerPosX && listMonsters[xr].locY == GlobalData.PlayerPosY-1){
				nume=xr; ob=true; 
			}
		}if(ob){
			listMonsters[nume].mobState = 0;
			listMonsters[nume].mobRound = 0;
			anim = listMonsters[nume].mobStatus.GetComponent<tk2dSpriteAnimator>();
			anim.Play("Sleeping");
		}
		ob = false; 
		nume = -1; 
		for(var xr=0; xr<listMonsters.Count; xr++){
			if(listMonsters[xr].locX == GlobalData.PlayerPosX+1 && listMonsters[xr].locY == GlobalData.PlayerPosY-1){
				nume=xr; ob=true; 
			}
		}if(ob){
			listMonsters[nume].mobState = 0;
			listMonsters[nume].mobRound = 0;
			anim = listMonsters[nume].mobStatus.GetComponent<tk2dSpriteAnimator>();
			anim.Play("Sleeping");
		}ob = false; 
		//// on clos la casterie
		cantRun = false; 
		AudioController.Play("PowerSpell");
		ResetPower(); 
		// on endors la bete 
		if(inFight){ 
			// The fight block uses numMob as earlier code left it, not a monster found here; if
			// that monster is also a neighbour, its mobState 1 overrides the 0 set above.
			ColorRarity(activeMob,activeMobRarity);
			activeMob.GetComponent<tk2dSprite>().color = Color.white;	
			listMonsters[numMob].mobStatus.SetActive(true);
			anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
			anim.Play("Sleeping");
			listMonsters[numMob].mobState = 1;
			listMonsters[numMob].mobLife = GlobalData.MOB_LIFE; 
			RemoveDice(); 
		}
		// on libere la casterie 
		initFace(); 
		
	}
	
	
	/// <summary>
	/// Sets the dark sprites on the thirteen cells within two steps of (ClickAtX, ClickAtY): the
	/// centre, two cells each way along its row and column, and the four diagonal neighbours. Each
	/// cell's object is found by the name dark_X_Y, and cells without such an active object are
	/// skipped. Only sprites change here; the LevelData dark grid is not written. The clicked cell
	/// is then recorded in GlobalData.wizardEyeLoc.
	/// </summary>
	void ResolveWizardEye(int ClickAtX, int ClickAtY)
	{
		
    int shootX = ClickAtX;
    int shootY = ClickAtY;
    GameObject dark;
    dark = GameObject.Find(string.Concat("dark_",shootX,"_",shootY));
    // Every object found gets sprite id 19 whatever it showed before, so overlapping casts set the
    // same id again.
    if (dark!=null) { dark.GetComponent<tk2dSprite>().spriteId = 19;}
    
    shootX = ClickAtX - 1;
    dark = GameObject.Find(string.Concat("dark_",shootX,"_",shootY));
    if (dark!=null) { dark.GetComponent<tk2dSprite>().spriteId = 19;}
    
    shootX = ClickAtX - 2;
    dark = GameObject.Find(string.Concat("dark_",shootX,"_",shootY));
    if (dark!=null) { dark.GetComponent<tk2dSprite>().spriteId = 19;}
    
    shootX = ClickAtX + 1;
    dark = GameObject.Find(string.Concat("dark_",shootX,"_",shootY));
    if (dark!=null) { dark.GetComponent<tk2dSprite>().spriteId = 19;}
    
    shootX = ClickAtX + 2;
    dark = GameObject.Find(string.Concat("dark_",shootX,"_",shootY));
    if (dark!=null) { dark.GetComponent<tk2dSprite>().spriteId = 19;}

    // The rows at y+1 and y-1 take three cells each and y+2 and y-2 one each, so with the five
    // cells on row y the total is 5+3+1+3+1 = 13.
    shootX = ClickAtX - 1;
    shootY = ClickAtY + 1;
    dark = GameObject.Find(string.Concat("dark_",shootX,"_",shootY));
    if (dark!=null) { dark.GetComponent<tk2dSprite>().spriteId = 19;}
    
    shootX = ClickAtX;
    shootY = ClickAtY + 1;
    dark = GameObject.Find(string.Concat("dark_",shootX,"_",shootY));
    if (dark!=null) { dark.GetComponent<tk2dSprite>().spriteId = 19;}
    
    shootX = ClickAtX + 1;
    shootY = ClickAtY + 1;
    dark = GameObject.Find(string.Concat("dark_",shootX,"_",shootY));
    if (dark!=null) { dark.GetComponent<tk2dSprite>().spriteId = 19;}
    
    
    shootX = ClickAtX;
    shootY = ClickAtY + 2;
    dark = GameObject.Find(string.Concat("dark_",shootX,"_",shootY));
    if (dark!=null) { dark.GetComponent<tk2dSprite>().spriteId = 19;}
    
    shootX = ClickAtX - 1;
    shootY = ClickAtY - 1;
    dark = GameObject.Find(string.Concat("dark_",shootX,"_",shootY));
    if (dark!=null) { dark.GetComponent<tk2dSprite>().spriteId = 19;}

    shootX = ClickAtX;
    shootY = ClickAtY - 1;
     dark = GameObject.Find(string.Concat("dark_",shootX,"_",shootY));
    if (dark!=null) { dark.GetComponent<tk2dSprite>().spriteId = 19;}
    
    shootX = ClickAtX + 1;
    shootY = ClickAtY - 1;
    dark = GameObject.Find(string.Concat("dark_",shootX,"_",shootY));
    if (dark!=null) { dark.GetComponent<tk2dSprite>().spriteId = 19;}
    
    
    shootX = ClickAtX;
    shootY = ClickAtY - 2;
    dark = GameObject.Find(string.Concat("dark_",shootX,"_",shootY));
    if (dark!=null) { dark.GetComponent<tk2dSprite>().spriteId = 19;}
		
		
		AudioController.Play("PowerSpell");	
		ResetPower();
		// The key is X-Y, e.g. a click at (4,7) stores "4-7".
		GlobalData.wizardEyeLoc.Add(string.Empty+ClickAtX+"-"+ClickAtY); 
	}
	
	
	/// <summary>
	/// Moves the player straight to the clicked cell, recentres the camera, plays the teleport
	/// animation and effect, and schedules EndTeleport one second later. cantRun is set true and is
	/// not cleared anywhere in this method.
	/// </summary>
	void ResolveTeleport(int clickAtX, int clickAtY)
	{
		if(GlobalData.achievUnlock[8] == false){
			GlobalData.achievNumi[8] ++; 
			if(GlobalData.achievNumi[8] >= 50){unlockAchiev(8);}
		}
		player.GetComponent<Animation>().Play("teleport");	
		moveDirectPosition(clickAtX,clickAtY);
		CenterCamera(clickAtX,clickAtY);
		cantRun = true; 
		PlaceEffect(10);
		TracePath();
		// Invoke finds EndTeleport by name on this component, so renaming that method breaks the
		// call without a compile error; the lines below run at once, before it.
		Invoke("EndTeleport",1); 
		
		// on reactive la bete si on etait en fight
		if(inFight){
			// In a fight the monster at numMob gets the same reset as after the other powers:
			// state 1, full life, dice removed.
			ColorRarity(activeMob,activeMobRarity);
			activeMob.GetComponent<tk2dSprite>().color = Color.white;	
			listMonsters[numMob].mobStatus.SetActive(true);
			anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
			anim.Play("Sleeping");
			listMonsters[numMob].mobState = 1;
			listMonsters[numMob].mobLife = GlobalData.MOB_LIFE; 
			RemoveDice();  
		}
		
		AudioController.Play("Teleport");	
		ResetPower();
	
	}
	
	void ResolveVanish(){
		
		if(GlobalData.achievUnlock[8] == false){
			GlobalData.achievNumi[8] ++; 
			if(GlobalData.achievNumi[8] >= 50){unlockAchiev(8);}
		}
		// cantRun is cleared before initFace so the caster is free again at once.
		cantRun = false; 
		AudioController.Play("PowerSpell");
		// on libere la casterie 
		initFace();
		// on reactive la bete si on etait en fight
		if(inFight){
			ColorRarity(activeMob,activeMobRarity);
			activeMob.GetComponent<tk2dSprite>().color = Color.white;	
			listMonsters[numMob].mobStatus.SetActive(true);
			anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
			anim.Play("Sleeping");
			listMonsters[numMob].mobState = 1;
			listMonsters[numMob].mobLife = GlobalData.MOB_LIFE; 
			RemoveDice();  
		}
		// on cache le joueur
		player.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.5f);
		// Alpha 0.5 leaves the player half visible while alpha 0 hides the shadow completely; both
		// colours stay white so only transparency changes.
		ombre.color = new Color(1,1,1,0); 
		
	}
	
	/// <summary>
	/// Recomputes each monster's z depth from its grid cell with GlobalData.calcZ while keeping the
	/// sprite's current x and y, then plays the power sound and calls ResetPower.
	/// </summary>
	void BringBackMobs(){
		var newMobX = 0.0f; 
		var newMobY = 0.0f; 
		// With an empty monster list nothing is moved, but the sound and ResetPower still run.
		for(var xr=0; xr<listMonsters.Count; xr++){
			newMobX = listMonsters[xr].mob.transform.position.x; 
			newMobY = listMonsters[xr].mob.transform.position.y; 
			
			listMonsters[xr].mob.transform.position = new Vector3(newMobX,newMobY,GlobalData.calcZ(listMonsters[xr].locX,listMonsters[xr].locY)); 
		}
		AudioController.Play("PowerSpell");
		ResetPower();
	}
}
