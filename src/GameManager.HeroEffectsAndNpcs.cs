/*
 * Runs the hero's side of a tile board in Unity. It applies damage, sounds and effects queued
 * during a move, animates the hero's walk with DOTween, runs fights and the ice spell, handles
 * fire and water, shows number pop-ups and fills NPC reward panels, all through shared GameManager
 * fields and GlobalData. A walk collects waypoints in ContinueMovePlayer, and FinishMovePlayer
 * tweens them. When the tween ends, FinishmoveEnd calls CheckHitPlayer, which applies pending
 * values held in fields that are -1 when idle and, when moveToFight is set, calls attackClickMob
 * again to fight after walking. attackClickMob plays one round, hands rounds with the ice spell
 * armed to ResolveIceSpell, and KillMob ends a won fight by writing back the cells saved in
 * toReplace. NPC panels are filled from '#'-separated strings; each RewardsNPC handler goes
 * through GiveNpcReward, which charges gold or piety, removes the NPC at (npcx, npcy) and applies
 * a reward string through TestReward.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic; // List

//====================

public partial class GameManager : MonoBehaviour {

	/// <summary>
	/// Applies the effects queued during a move and is reached when a move tween ends, through
	/// FinishmoveEnd or the OnComplete of SingleMovePlayer. Each pending value is a field holding
	/// -1 while nothing waits; its branch applies it once and sets it back to -1, so a second call
	/// does nothing for it. The wall and fight flags are booleans instead, and the waypoint list is
	/// cleared last so the next path starts empty.
	/// </summary>
	void CheckHitPlayer() { 	
		// Poison damage is taken from PLAYER_LIFE here; ModifLife only shows it, rounded up, with
		// type 12, which makes DrinkMe add playerPrefabs[15] as the hit effect.
		if (toPoisonDamage!=-1) {
			AnimeHitPlayer=true;
			GlobalData.PLAYER_LIFE -= toPoisonDamage;
			ModifLife(-Mathf.CeilToInt(toPoisonDamage),12);
		    AudioObject myAudioObject = AudioController.Play(soundList[0]);
    		// The sound is pitched with the hero's pitch, and the returned AudioObject is
    		// null-checked before its AudioSource is touched.
    		if (myAudioObject != null) (myAudioObject.GetComponent<AudioSource>()).pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
			toPoisonDamage=-1;
		} 
		// Same as the poison branch, but type -1 means DrinkMe adds no hit-effect prefab.
		if (toFireDamage!=-1) {
			AnimeHitPlayer=true;
			GlobalData.PLAYER_LIFE -= toFireDamage;
			ModifLife(-Mathf.CeilToInt(toFireDamage));
		    AudioObject myAudioObject = AudioController.Play(soundList[0]);
    		if (myAudioObject != null) (myAudioObject.GetComponent<AudioSource>()).pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
			toFireDamage=-1;
		} 		

		// AnimHit //
		if (AnimeHitPlayer) {
			// Both damage branches only set the flag, so the hit punch runs once per call even
			// when poison and fire land together.
			AnimeHitPlayer=false;
			AnimeHit(player);
		}

		// Move Camera -----------
		if (!GlobalData.cameraPlayer) MoveCam();		
		testQuadDark();

		// Update Life on UI
		if (!goDestroyWall) {
			// The life text and bar are not refreshed on a call where goDestroyWall is set.
			myUI.UpdateLife();	
			myUI.UpdateLifeBar();	
		}
		
		
		// if toModifLife != -1
		if (toModifLife!=-1) {
			// toModifLife holds a positive amount and is negated for display; this branch does not
			// change PLAYER_LIFE.
			ModifLife(-toModifLife);
			toModifLife=-1;
		}
		
		if (toPlaySound!=-1) {
			// Only sound index 0, the one also played for the damage above, gets the hero's pitch;
			// other indices play as they are.
			if (toPlaySound==0) {
			    AudioObject myAudioObject = AudioController.Play(soundList[toPlaySound]);
     			if (myAudioObject != null) (myAudioObject.GetComponent<AudioSource>()).pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);				
			} else AudioController.Play(soundList[toPlaySound]);
			toPlaySound=-1;
		}
		
		if (goPlaceEffect!=-1) {
			PlaceEffect(goPlaceEffect);
			goPlaceEffect=-1;
		}
		
		if (toGoTeleport!=-1) {
			// GoTeleport takes a row of teleportCoord; -1 means no teleport is queued.
			GoTeleport(toGoTeleport);
			toGoTeleport=-1;
		}

		//destroy wall
		if (goDestroyWall) {	
			// goDestroyWall is not cleared here, so destroyWall runs on every call until the flag
			// is cleared.
			destroyWall(goDestroyX,goDestroyY);
		}


		// ToFight after MovePlayer
		if (moveToFight) {	
			// Set by attackClickMob when the target mob was more than one cell away. The board
			// cursor and the mob location point at the stored target, the path is traced again and
			// attackClickMob plays the round; it clears moveToFight first, so this branch does not
			// repeat on the next call.
			GlobalData.boardX=goAttackX;
			GlobalData.boardY=goAttackY;
			GlobalData.MOB_LOCX =goAttackX;
			GlobalData.MOB_LOCY =goAttackY;
			TracePath();
			attackClickMob(goAttackX,goAttackY);
		}
		
		// moreThanOne and the waypoints are reset only here, after every step that could read
		// them.
		moreThanOne=false;
		inMovePos.Clear();		
	}

	void ContinueMovePlayer(Vector3 inNewPos) {
		// Waypoints pile up here until FinishMovePlayer tweens them; CheckHitPlayer empties the
		// list at the end of the move.
		inMovePos.Add(inNewPos);
	}


	/// <summary>
	/// Tweens the hero along the collected waypoints at 0.1 s per cell, so four waypoints take 0.4
	/// s, and blocks keys and clicks until FinishmoveEnd unlocks them. With no waypoints nothing
	/// happens and the input locks stay as they were.
	/// </summary>
	void FinishMovePlayer(float time) {	
		if (inMovePos.Count>0) {
			cantHitKey=true;
			cantClick=true;
			// The list is copied into an array because DOPath takes a Vector3 array.
			Vector3[] tabpos=new Vector3[inMovePos.Count];
			for (int i=0; i<inMovePos.Count; i++) {
				tabpos[i]=inMovePos[i];
			}

			float currentTimeSteps=0.1f*inMovePos.Count;

			// A running "move" tween is completed, which snaps the hero to its end, then killed,
			// so the new path starts from a settled position. Completing without callbacks leaves
			// the old OnComplete unrun.
			DOTween.Complete("move");
			DOTween.Kill("move");
			// Straight segments in the top-down 2D plane; only this path tween calls FinishmoveEnd
			// when it ends.
			playerHolder.transform.DOPath(tabpos, currentTimeSteps, PathType.Linear, PathMode.TopDown2D,10).SetId("move").OnComplete(FinishmoveEnd);
			// The hop on the child sprite lasts 0.1 s and loops once per waypoint, one hop per
			// cell. It shares the "move" id, so the next move kills it together with the path.
			player.transform.DOPunchPosition(new Vector3(0, 12, 0), 0.1f, 20,1f,true).SetLoops(inMovePos.Count).SetId("move");
			
			// Footsteps play once, 0.3 s after the walk starts, whatever the walk's length.
			Invoke("PlayFootsteps",0.3f);
			
			if (GlobalData.cameraPlayer) {
				// The camera moves to the last waypoint over the same duration, so it arrives with
				// the hero.
				MoveCamera(tabpos[inMovePos.Count-1],currentTimeSteps);
			}
		}
	}
	void FinishmoveEnd() {
		// Input is unlocked before the queued effects run, so a walk started again from
		// CheckHitPlayer can lock it once more.
		cantHitKey=false;
		cantClick=false;
		CheckHitPlayer();
	}
	void PlayFootsteps() {
		AudioController.Play("BruitsdePas");
	}
	/// <summary>
	/// Sets the hero on fire: flames and the fire effect on, isOnFire set to 4. Both numbers come
	/// from the current zone's DamageFire row, zone 1 being row 0. Column 0 is the damage shown now
	/// through ShowPlayerDamages and ModifLife; column 1 is the value written into the fire effect
	/// text.
	/// </summary>
	void putOnFirePlayer() {
		animatedFlame.SetActive(true);
		flameOn=true;
		effectFire.SetActive(true);
		effectFireTxt.text=""+LevelData.DamageFire[GlobalData.DUNGEON_ZONE-1,1];
		effectFireTxt.Commit();
		
		GlobalData.isOnFire=4;		
		int damageLocal = LevelData.DamageFire[GlobalData.DUNGEON_ZONE-1,0];
				
		AudioObject myAudioObject=AudioController.Play("Ouch"+GlobalData.PLAYER_GENDER);
		AnimeHitPlayer=true;
    	if (myAudioObject != null) (myAudioObject.GetComponent<AudioSource>()).pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
		AudioController.Play("FireOn");
		firstFireDamages=true;
		myUI.ShowPlayerDamages(damageLocal);
		ModifLife(-damageLocal);
	}
	void fireOffPlayer() {
		// isOnFire 0 means not burning, and stepping into water then only plays the water
		// footsteps. Otherwise the sound, the flames, both fire effects and the flag are all
		// turned off.
		if (GlobalData.isOnFire!=0) {
		AudioController.Play("FireOff");
		animatedFlame.SetActive(false);
		GlobalData.isOnFire=0;		
		effectFire.SetActive(false);
		effectDragonFire.SetActive(false);
		flameOn=false;
		} else AudioController.Play("WaterFootsteps");	
	}
	void GoTeleport(int GOpoint) {
		// The move tween is snapped to its end first so it cannot carry the hero away from the
		// teleport target.
		DOTween.Complete("move");

		// Anim-
		player.GetComponent<Animation>().Play("teleport");
		// Row GOpoint of teleportCoord holds the target x in column 0 and y in column 1.
		moveDirectPosition(teleportCoord[GOpoint,0],teleportCoord[GOpoint,1]);

		CenterCamera(teleportCoord[GOpoint,0],teleportCoord[GOpoint,1]); 

		// cantRun stays on for one second, until EndTeleport clears it along with the fight state
		// and the face.
		cantRun=true;
		PlaceEffect(10);	
		TracePath();

		Invoke("EndTeleport",1f);
		
		// The teleport counter stops once achievement 4 is unlocked; the hundredth teleport
		// unlocks it.
		if (!GlobalData.achievUnlock[4]) {
			GlobalData.achievNumi[4]++;		
			if (GlobalData.achievNumi[4]>=100) unlockAchiev(4);
		}
	}	
	void EndTeleport() {
		cantRun=false;
		inFight=false;
		initFace();
	}

	/// <summary>
	/// Writes PLAYER_LEVEL as up to three green digits into the sprites named PlayerLevel,
	/// PlayerLevel2 and PlayerLevel3, which must exist in the scene. Levels of 1000 and over show
	/// only their last three digits.
	/// </summary>
	void InitLevelPlayer() {

		bool isNotFirstUnit=false;
		bool isNotSecondUnit=false;

		GameObject playerLevelSprite = GameObject.Find("PlayerLevel");
		GameObject playerLevelSprite2 = GameObject.Find("PlayerLevel2");
		GameObject playerLevelSprite3 = GameObject.Find("PlayerLevel3");
		tk2dSprite playerFaceSprite = playerLevelSprite.GetComponent<tk2dSprite>();
		tk2dSprite playerFaceSprite2 = playerLevelSprite2.GetComponent<tk2dSprite>();
		tk2dSprite playerFaceSprite3 = playerLevelSprite3.GetComponent<tk2dSprite>();
		// Ones, tens and hundreds digits: level 47 gives 7, 4 and 0, so the two-digit branch puts
		// 4 in the first sprite and 7 in the second.
		int unit1 = GlobalData.PLAYER_LEVEL%10;		
		int unit2 = (GlobalData.PLAYER_LEVEL/10)%10;
		int unit3 = (GlobalData.PLAYER_LEVEL/100)%10;
		if (unit2<1) {
			isNotFirstUnit=true;
		}
		if (unit3<1) {
		isNotSecondUnit=true;
		}
		// This branch is tested first, so a level such as 105, whose tens digit is 0, still takes
		// the three-digit branch and shows 1, 0, 5.
		if (!isNotSecondUnit) {
				int playerNum3 = playerFaceSprite3.GetSpriteIdByName("GreenNumber"+unit1);
				playerFaceSprite3.spriteId = playerNum3;
		
				int playerNum2 = playerFaceSprite2.GetSpriteIdByName("GreenNumber"+unit2);
				playerFaceSprite2.spriteId = playerNum2;
		
				int playerNum = playerFaceSprite.GetSpriteIdByName("GreenNumber"+unit3);
				
				playerFaceSprite.spriteId = playerNum;
				playerFaceSprite.color=Color.white;
				playerLevelSprite.transform.localPosition = new Vector3(6, -16,-1);
				playerLevelSprite2.transform.localPosition = new Vector3(20, -16,-1);
				playerLevelSprite3.transform.localPosition = new Vector3(34, -16,-1);
		} else if (!isNotFirstUnit) {
				int playerNum2 = playerFaceSprite2.GetSpriteIdByName("GreenNumber"+unit1);
				playerFaceSprite2.spriteId = playerNum2;
		
				int playerNum = playerFaceSprite.GetSpriteIdByName("GreenNumber"+unit2);
				
				playerFaceSprite.spriteId = playerNum;
				playerFaceSprite.color=Color.white;
				playerLevelSprite.transform.localPosition = new Vector3(10, -16,-1);
				playerLevelSprite2.transform.localPosition = new Vector3(24, -16,-1);
				
				// The unused third slot gets sprite id 52. The one-digit branch below does the
				// same for slots two and three but leaves positions and colour as they were.
				playerFaceSprite3.spriteId = 52;
		} else {
				int playerNum = playerFaceSprite.GetSpriteIdByName("GreenNumber"+unit1);
				
				playerFaceSprite.spriteId = playerNum;
				playerFaceSprite2.spriteId = 52;
				playerFaceSprite3.spriteId = 52;
		}    
	}
	
	void ShowDamages() {
		// Damage gathered in playerdamages is shown once and reset to 0, so the next batch starts
		// empty; a zero total shows nothing.
		if (playerdamages!=0) {
			myUI.ShowPlayerDamages(playerdamages);
		}
		playerdamages=0;
	}

	void FadePanel() {
		myUI.FadePanel();	
	}	

	// PlaceEffect
	void PlaceEffect(int numeffect) {
		// The effect is parented to the hero at local z -6, so it follows him while it plays.
		GameObject effectLocal = Instantiate(GameData.effectsPrefabs[numeffect], player.transform.position, player.transform.rotation) as GameObject;
		effectLocal.transform.parent = player.transform;
		effectLocal.transform.localPosition = new Vector3(0, 0,-6);
	}

	// PlaceEffectMob
	void PlaceEffectMob(int numeffect) {
		// Spawned at the active mob without a parent, so it stays where the mob was after the mob
		// is gone; activeMob must be set.
		GameObject effectLocal = Instantiate(GameData.effectsPrefabs[numeffect], activeMob.transform.position, activeMob.transform.rotation) as GameObject;
		AudioController.Play("Poof");
	}
	
	// ChangeRatio 
	public void ChangeRatio(float modifo) {
		// The background tiling is the base repeat count divided by modifo: a base of 20 with
		// modifo 2 gives a scale of 10. A larger modifo therefore gives fewer, larger tiles.
		float ratiow = fondCarreauX/modifo;
		float ratioh = fondCarreauY/modifo;
		fondcarreau.GetComponent<Renderer> ().material.mainTextureScale = new Vector2 (ratiow, ratioh);
	}
	
	/// <summary>
	/// A frozen blast on the mob at (movex, movey), reached from attackClickMob when IceSpell is
	/// armed. On the first hit it sets up the fight itself; then the spell is disarmed, damage is
	/// dealt and a kill is handled in place. A surviving mob gets an ordinary round next, because
	/// IceSpell is already false when attackClickMob is called again at the end.
	/// </summary>
	void ResolveIceSpell(int movex, int movey) {
		myUI.iceActivated.SetActive(false);
		CursorParticle.SetActive(false);
		testValues(movex,movey);
		int destx=0;
		int desty=0;
		myUI.refreshInfo();
		DestroyTagObjects("path");
		

		if (firstHit) {
			cantRun=true;
			// store old mob
			toReplace.Clear();
			toReplaceX.Clear();
			toReplaceY.Clear();
			
			// The hero's cell is saved, and after a click attack each cell in aMobX/aMobY is saved
			// from last to first, so the kill branch can write them back.
			toReplace.Add(LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY]);
			toReplaceX.Add(GlobalData.PlayerPosX);
			toReplaceY.Add(GlobalData.PlayerPosY);
			
			if (attackClicked && (aMobX.Count!=0)) {
				for (int i=aMobX.Count-1 ; i>=0 ; i--) {
					toReplace.Add(LevelData.dataObjectsLayer[aMobX[i],aMobY[i]]);
					toReplaceX.Add(aMobX[i]);
					toReplaceY.Add(aMobY[i]);
				}
			}
			
			// set dark black
			ombre.color = new Color(0.7f,0f,0f, 1f);
			destx=movex;
			desty=movey;			
				
				
		    // The mob object is found by its "mob_x_y" name, the form CreateMonster uses. It must
		    // have at least five tk2dSprite children for the tints below.
		    activeMob=GameObject.Find("mob_"+destx+"_"+desty);
			multiScript2  = activeMob.GetComponentsInChildren<tk2dSprite>();

			
			if (GlobalData.PLAYER_CLASSNUM==4) multiScript2[0].color= new Color(0.3f,1f,0.3f, 1f);
			multiScript2[1].color= new Color(1f,0.3f,0.3f, 1f);		
			multiScript2[4].color = new Color(0.7f,0f,0f, 1f);
			
			firstHit=false;
			firstDamage=true;
	
	
			// Create mob lifebar
			mobLifeBar = Instantiate(LevelData.mobsPrefabs[0], activeMob.transform.position, transform.rotation) as GameObject; // lifebar
			// The life bar sits 31 left of and 29 below the mob and is parented to it, so it moves
			// and dies with the mob.
			mobLifeBar.transform.position = new Vector3(activeMob.transform.position.x-31, activeMob.transform.position.y-29, -4);
			mobLifeBar.transform.parent = activeMob.transform;
			mobLifeBar.name="mobLifeBar";
		}
		// Play sound effect
		AudioController.Play("IceSpell");		
		// for anim
		AnimeHitMob(activeMob);
		
		// show no ice block
		GameObject firesWalls = GameObject.Find("IceFlame");
		// The IceFlame object is found by name and removed; clearing the spell flag below ends the
		// armed state.
		Destroy(firesWalls);

		// for collision
		GlobalData.IceSpell=false;
		
		GameObject effectLocal = Instantiate(GameData.effectsPrefabs[2], activeMob.transform.position, transform.rotation) as GameObject;
		effectLocal.transform.position = new Vector3(activeMob.transform.position.x, activeMob.transform.position.y,-4);
		effectLocal.name="IceSpellEffect";

		// Base damage is looked up by base zone, zone 1 being index 0. The blessing adds 20 % and
		// mob type 4 takes 20 % off, both rounded up: a base of 10 with both gives 10 + 2 = 12,
		// then 12 − ceil(2.4) = 9.
		int damageLocal = LevelData.DamageFrozeBlast[GlobalData.DUNGEON_BASEZONE-1];
        if (GlobalData.BonusSpell) damageLocal += Mathf.CeilToInt((20f * damageLocal)/100f); 		
        if (GlobalData.MOB_TYPE == 4) damageLocal -= Mathf.CeilToInt((20f * damageLocal)/100f); 		
        GlobalData.MOB_LIFE-=damageLocal;
        myUI.ShowMobDamages(damageLocal);
        		
		// Killing blow: the fight flags reset and achievement 12 counts towards 50 kills. The cell
		// is cleared and the saved cells restored, a boss win is checked, and the after-fight
		// blessings heal.
		if (GlobalData.MOB_LIFE<=0) {

			cantRun=false;
			firstHit=true;	
			inFight=false;
			initFace();
			
			PlaceEffectMob(6);	
			
			if (!GlobalData.achievUnlock[12]) {
				GlobalData.achievNumi[12]++;		
				if (GlobalData.achievNumi[12]>=50) unlockAchiev(12);
			}
			
			// kill lifebar
			Destroy(mobLifeBar);
			ColorRarityPlayer();
			world.MarkPosition(new Point3D(movex,movey,0),false);			
			// The mob cell is emptied before the loop, so a saved cell at the same place wins over
			// "0-0-0-1".
			LevelData.dataObjectsLayer[GlobalData.MOB_LOCX,GlobalData.MOB_LOCY]="0-0-0-1";
						
	
			// replace old mob		
			for(int i=0 ; i<toReplace.Count ; i++) {			
				LevelData.dataObjectsLayer[toReplaceX[i],toReplaceY[i]]=toReplace[i];
			}
			
			// A boss win needs the hero still alive; & on two bools gives the same result as &&.
			if ((GlobalData.MOB_LEVEL>=GlobalData.BOSSLEVEL)&(GlobalData.PLAYER_LIFE>0)) {
				myUI.WinLevel();
			}
			
			// SPELLS
			plusB=0;

			// supah chkallujie
			if (GlobalData.BonusRestoreLife) {
				// 20 % of maximum life, rounded up: a maximum of 47 gives ceil(9.4) = 10, and life
				// is then capped at the maximum.
				plusB+=Mathf.CeilToInt((GlobalData.PLAYER_LIFEMAX*20f)/100f); 
				GlobalData.PLAYER_LIFE+=plusB;
				if (GlobalData.PLAYER_LIFE>GlobalData.PLAYER_LIFEMAX) GlobalData.PLAYER_LIFE=GlobalData.PLAYER_LIFEMAX;
				
			}
			
			// Juice cocktail
			if (GlobalData.BonusLifeAfterFight) {
				plusB+=Mathf.CeilToInt((GlobalData.PLAYER_LIFEMAX*20f)/100f); 
				GlobalData.PLAYER_LIFE+=plusB;	
				if (GlobalData.PLAYER_LIFE>GlobalData.PLAYER_LIFEMAX) GlobalData.PLAYER_LIFE=GlobalData.PLAYER_LIFEMAX;							
							
			}			
			
			
			if (plusB>0) {
				// The HUD refresh and the green number come one second later through Invoke, so
				// plusB must keep its value until then.
				Invoke("ModifLife2",1f);
				Invoke("ShowAfterLife",1f);				
			}
			
			
		}

		// This runs on the killing blow too, so the red damage number still appears over the mob.
		ModifLifeMob(damageLocal);
		if (mobLifeBar!=null) {
			tk2dSprite someSprite = mobLifeBar.transform.GetComponent<tk2dSprite>();
		    // The vertical scale is the life left in percent, computed in float: 30 of 60 gives
		    // 50.
		    someSprite.scale = new Vector3 (100,(GlobalData.MOB_LIFE*1.0f)/(GlobalData.MOB_LIFEMAX*1.0f)*1.0f*100,100);
		}
		
		// cantRun stays true only while the mob lives, so this follows the blast with a normal
		// round.
		if (cantRun) attackClickMob(movex,movey);		
		
	}

	/// <summary>
	/// On a water cell (special tile value 3) at (x, y), the fire counts one step fewer, toMove −
	/// 1, and then goes out. Any other cell passes all toMove steps to TestFire.
	/// </summary>
	void TestWater(int x,int y,int toMove){
		if (LevelData.dataSpecialTilesLayer[x,y]==3) {		
			TestFire(toMove-1);	
			fireOffPlayer();
		} else {
			TestFire(toMove);
		}			
	}

	void TestClickWater(int x,int y,int toMove){
		// Walks path entries 1 to toMove, skipping entry 0, so the path must hold that many
		// entries. Each water cell calls fireOffPlayer, which puts the fire out or only plays
		// water footsteps; each other cell counts one fire step.
		for (int i=1 ; i<=toMove ; i++) {
			if (LevelData.dataSpecialTilesLayer[aPathX[i],aPathY[i]]==3) {		
				fireOffPlayer();
			} else {
				TestFire(1);
			}			
		}	
	}

	/// <summary>
	/// Prepares an empty level: the path and mob lists are cleared, each grid is replaced by a new
	/// 36 by 32 array (floorLayer by 1184 slots), and the column, row and index data are set to
	/// null. Code still holding the old arrays keeps the old contents.
	/// </summary>
	void ZeroAll() {
		aPathX.Clear();
		aPathY.Clear();
		aDir.Clear();

		aMobX.Clear();
		aMobY.Clear();
	
		tilesLayer= new GameObject[36,32];	// 0
		floorLayer=new GameObject[1184];
		objectsLayer= new GameObject[36,32];	// object (or coins)
		darksLayer= new GameObject[36,32];	
		LevelData.dataTilesLayer		= new bool[36,32];				// TRUE if tile allowed
		LevelData.dataSpecialTilesLayer		= new int[36,32];				// contain effect, water, key, etc..
		LevelData.dataRandomLayer		= new bool[36,32];				// 2 random Y or X
		LevelData.dataObjectsLayer		= new string[36,32];
		LevelData.dataDarksLayer		= new bool[36,32];	
		LevelData.dataFullLayer		= new bool[36,32];	
		LevelData.levelColumns = null;
		LevelData.levelRows = null;
		LevelData.indexValues = null;
		
		cantHitKey=false;
		
	}
	
	void DestroyItem(int itemx,int itemy) {
	
		AudioController.Play("DestroyWall");			
		myUI.wallActivated.SetActive(false);
		GlobalData.WallSpell=false;
		
		CursorParticle.SetActive(false);
		DestroyTagObjects("path");
		// The cell becomes "0-0-0-1". MarkPosition with false is the same call made when a mob or
		// NPC leaves a cell, while CreateMonster passes true.
		LevelData.dataObjectsLayer[itemx,itemy]="0-0-0-1";
		
		world.MarkPosition(new Point3D(itemx,itemy,0),false);
		
		
		GameObject objToDestroy=objectsLayer[itemx,itemy];
		// ZoomIcon is added and the object pushed to z -5 before it is destroyed one second later;
		// the cell must hold an object.
		ZoomIcon objToDestroyZic=objToDestroy.AddComponent<ZoomIcon>();	
		
		objToDestroy.transform.position = new Vector3(objToDestroy.transform.position.x, objToDestroy.transform.position.y, -5);
		
		Destroy(objToDestroy,1);
		
		
	}
	
	void ChangeStyle() {
		// Toggles VISUALIZATION_MODE between 0 and 1 and changes the label and icon with it; the
		// board is then saved and the scene reloaded through GoReload.
		if (GlobalData.VISUALIZATION_MODE==0) {
			txtStyle.text="BOARD STYLE";
			txtStyle.Commit();
			icoStyle.spriteId=8;
			GlobalData.VISUALIZATION_MODE=1;
			
		} else {
			txtStyle.text="PAPER STYLE";
			txtStyle.Commit();		
			icoStyle.spriteId=9;
			GlobalData.VISUALIZATION_MODE=0;
		}
	
		GlobalData.reloadBoard=true;
		GlobalData.ReloadSavePointPUZZLE=true;
		SaveLevel.SavePoint();
		SaveLevel.SavePlayerPrefs();
		GoReload();		
	}

	void ChangeMusic() {
		// The first slider's value becomes the music category volume. ChangeSound does the same
		// for SFX and plays a click so the new level is heard at once.
		GlobalData.MusicVolume=musicSlide[0].Value;
		AudioController.SetCategoryVolume("Music",GlobalData.MusicVolume);
	}
	
	void ChangeSound() {
		GlobalData.SoundVolume=soundSlide[0].Value;
		AudioController.SetCategoryVolume("SFX",GlobalData.SoundVolume);
		AudioController.Play("Click");
	}

	void GoReload() {
		// Saves, marks the puzzle save point as present, clears a pending question and the mob's
		// life, restores the level text from restartTXT and parses it into the level arrays, then
		// loads DungeonBoard.
		GlobalData.reloadBoard=true;
		SaveLevel.SavePoint();
		GlobalData.ExistSavePointPUZZLE=true;
		GlobalData.questionAsk=false;
		GlobalData.MOB_LIFE=0;
		GlobalData.dungeonLayersTXT = GlobalData.restartTXT;
		LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
		LoadingTXT.SetActive(true);
		Application.LoadLevel("DungeonBoard");	
	}

	void ToCredits() {
		// Clears any pending question, shows the loading text and loads the Credit scene.
		GlobalData.questionAsk=false;
		AudioController.Play("Click");
		LoadingTXT.SetActive(true);
		Application.LoadLevel("Credit");	
	}	

	/// <summary>
	/// Spawns a floating number over the hero. A negative life is red (prefab 4); zero or positive
	/// is green (prefab 5), since Mathf.Sign returns 1 for 0. Type 1 makes it blue (prefab 20)
	/// whatever the sign. Any type other than -1 also adds playerPrefabs[3 + type] as a hitPlayer
	/// child, so type 0 uses index 3.
	/// </summary>
	void DrinkMe(int life, int type) {
		 bool isNotFirstUnit=false;
		 bool isNotSecondUnit=false;
		 string numberColor=Mathf.Sign(life)==-1 ? "Red": "Green";
		 int modelNumber = numberColor=="Red" ? 4 : 5;	 
		 if (type==1) {
			numberColor="Blue";
			modelNumber = 20;
		 }

        // counterlife goes 1, 2 and back to 0 at the end, so pop-up names alternate between
        // lifeNumber1 and lifeNumber2; numberName keeps the latest.
        counterlife++;
        GameObject DrinkPotion = Instantiate(GameData.inBoardPrefabs[modelNumber], player.transform.position,  transform.rotation) as GameObject;
        DrinkPotion.transform.position = new Vector3(player.transform.position.x-8, player.transform.position.y+16,-10);
        DrinkPotion.name="lifeNumber"+counterlife;
        numberName="lifeNumber"+counterlife;
			
		// A negative life is flipped positive before the digits are split, because C# % and / keep
		// the sign and would produce names such as "RedNumber-5". This holds for drains too. The
		// colour carries the minus.
		life=life<0 ? -life : life;
        
        if (type!=-1) {
		hitPlayer = Instantiate(LevelData.playerPrefabs[3+type], player.transform.position,transform.rotation) as GameObject;
		hitPlayer.transform.parent = player.transform;
		hitPlayer.transform.localPosition = new Vector3(0,0,-5);
		hitPlayer.name="hitPlayer";
		hitPlayerName="hitPlayer";        
        }
		
		// Same digit split as InitLevelPlayer, into child sprites 1 to 3: 37 lost shows a red 3 in
		// sprite 1 and a 7 in sprite 2. Index 0 is skipped; GetComponentsInChildren returns a
		// sprite on the root itself first, if there is one.
		int unit1 = life%10;		
		int unit2 = (life/10)%10;
		int unit3 = (life/100)%10;
		if (unit2<1) {
			isNotFirstUnit=true;
		}
		if (unit3<1) {
		isNotSecondUnit=true;
		}
				
		multiScriptLife  = DrinkPotion.GetComponentsInChildren<tk2dSprite>();
		if (!isNotSecondUnit) {
				int playerNum3 = multiScriptLife[3].GetSpriteIdByName(numberColor+"Number"+unit1);
				multiScriptLife[3].spriteId = playerNum3;
	
				int playerNum2 = multiScriptLife[2].GetSpriteIdByName(numberColor+"Number"+unit2);
				multiScriptLife[2].spriteId = playerNum2;
		
				int playerNum = multiScriptLife[1].GetSpriteIdByName(numberColor+"Number"+unit3);				
				multiScriptLife[1].spriteId = playerNum;	
		} else if (!isNotFirstUnit) {
				int playerNum2 = multiScriptLife[2].GetSpriteIdByName(numberColor+"Number"+unit1);
				multiScriptLife[2].spriteId = playerNum2;
		
				int playerNum = multiScriptLife[1].GetSpriteIdByName(numberColor+"Number"+unit2);				
				multiScriptLife[1].spriteId = playerNum;
		} else {
				int playerNum = multiScriptLife[1].GetSpriteIdByName(numberColor+"Number"+unit1);				
				multiScriptLife[1].spriteId = playerNum;
		}    			

		if (counterlife==2) counterlife=0;
	}
	
	/// <summary>
	/// Shows a green heal number over the active mob, 9 below it instead of 16 above, with
	/// DrinkMe's three-digit layout. No counter, name or hit effect is set, and activeMob must be
	/// set.
	/// </summary>
	void HealMob(int life) {
		 bool isNotFirstUnit=false;
		 bool isNotSecondUnit=false;
		 string numberColor="Green";
		 int modelNumber = 5;	 
		
        GameObject DrinkPotion = Instantiate(GameData.inBoardPrefabs[modelNumber], activeMob.transform.position,  transform.rotation) as GameObject;
        DrinkPotion.transform.position = new Vector3(activeMob.transform.position.x-8, activeMob.transform.position.y-9,-10);
		
		int unit1 = life%10;		
		int unit2 = (life/10)%10;
		int unit3 = (life/100)%10;
		if (unit2<1) {
			isNotFirstUnit=true;
		}
		if (unit3<1) {
		isNotSecondUnit=true;
		}
				
		multiScriptLife  = DrinkPotion.GetComponentsInChildren<tk2dSprite>();
		if (!isNotSecondUnit) {
				int playerNum3 = multiScriptLife[3].GetSpriteIdByName(numberColor+"Number"+unit1);
				multiScriptLife[3].spriteId = playerNum3;
	
				int playerNum2 = multiScriptLife[2].GetSpriteIdByName(numberColor+"Number"+unit2);
				multiScriptLife[2].spriteId = playerNum2;
		
				int playerNum = multiScriptLife[1].GetSpriteIdByName(numberColor+"Number"+unit3);				
				multiScriptLife[1].spriteId = playerNum;	
		} else if (!isNotFirstUnit) {
				int playerNum2 = multiScriptLife[2].GetSpriteIdByName(numberColor+"Number"+unit1);
				multiScriptLife[2].spriteId = playerNum2;
		
				int playerNum = multiScriptLife[1].GetSpriteIdByName(numberColor+"Number"+unit2);				
				multiScriptLife[1].spriteId = playerNum;
		} else {
				int playerNum = multiScriptLife[1].GetSpriteIdByName(numberColor+"Number"+unit1);				
				multiScriptLife[1].spriteId = playerNum;
		}    			
	}
		
	void OffInfo() {

		// Steps through infoSpot one panel per call. Once the fourth panel is hidden the count
		// reaches 4, which ends the help: input unlocks and the black background hides. Earlier
		// calls show the next panel with a toggle sound.
		infoSpot[infoCompteur].SetActive(false);
		infoCompteur++;
		
		if (infoCompteur==4) {
			GlobalData.questionAsk=false;
			cantRun=false;
			cantHitKey=false;
			cantClick=false;
			fondNoirTotal.SetActive(false); 

		} else {
			AudioController.Play("Toggle");
			infoSpot[infoCompteur].SetActive(true);
		}
	}
	
	/// <summary>
	/// Picks the face sprite from numIDFace by class, gender (1 for "Female", 0 otherwise) and
	/// state: 1 fighting, 2 poisoned, 3 weakened, 4 fighting and poisoned, 5 fighting and weakened,
	/// 0 otherwise. Poison is tested before weakness, so a hero with both shows the poisoned face.
	/// </summary>
	void initFace() {
		int typeofplayer=0;
		if (GlobalData.PLAYER_GENDER=="Female") typeofplayer=1;
		
		int currentIdFace=0;
		
		if (inFight&(GlobalData.POISON_FORCE>0)) {
			currentIdFace=4;
		} else if (inFight&(GlobalData.WEAKNESS_FORCE>0)) {
			currentIdFace=5;
		} else if (inFight) {
			currentIdFace=1;
		} else if (GlobalData.POISON_FORCE>0) {
			currentIdFace=2;
		} else if (GlobalData.WEAKNESS_FORCE>0)	{
			currentIdFace=3;
		}		
		
		playerFace.spriteId=numIDFace[GlobalData.PLAYER_CLASSNUM,typeofplayer,currentIdFace];
	
	}
	
	void ColorRarityPlayer() {
	   // Skipped when there is no player object. Poison tints the hero green and weakness red,
	   // poison first again, otherwise white; the face is refreshed with it.
	   if (player!=null) {
			if (GlobalData.POISON_FORCE>0) {
				player.GetComponent<tk2dSprite>().color = new Color(0.3f,1f,0.3f, 1f);	  
			} else if (GlobalData.WEAKNESS_FORCE>0) {
				player.GetComponent<tk2dSprite>().color = new Color(1f,0.3f,0.3f, 1f);	  			
			} else {
				player.GetComponent<tk2dSprite>().color = Color.white;
			}  
			
			initFace();		
	   }	
	}

	/// <summary>
	/// An ice spell cast on a fire cell. Board cells are 64 units apart, so cell (3, 5) puts the
	/// effect at (192, 320). The cell is emptied in the object, tile and special layers and marked
	/// free, then the walls around it are redrawn.
	/// </summary>
	void stopFire(int iciX,int iciY) {
		float valx = iciX * 64;
		float valy = iciY * 64;

		myUI.iceActivated.SetActive(false);
		// Play sound effect
		AudioController.Play("IceSpell");		
		
		// sound off after one second
		Invoke("soundOffFire", 1);		
		
		// show no ice block
		GameObject firesWalls = GameObject.Find("IceFlame");
		Destroy(firesWalls);

		// for collision
		GlobalData.IceSpell=false;
		
		GameObject effectLocal = Instantiate(GameData.effectsPrefabs[2], transform.position, transform.rotation) as GameObject;
		effectLocal.transform.position = new Vector3(valx, valy,-4);
		effectLocal.name="IceSpellEffect";
		

		LevelData.dataObjectsLayer[iciX,iciY]="0-0-0-1";
		LevelData.dataTilesLayer[iciX,iciY]=false;
		LevelData.dataSpecialTilesLayer[iciX,iciY]=0;
		world.MarkPosition(new Point3D(iciX,iciY,0),false);		

		// Both loops stop before iciX + 1 and iciY + 1, so only a 2 by 2 block is removed: (x−1,
		// y−1), (x−1, y), (x, y−1) and (x, y). The cell needs x and y of at least 1.
		for (int i=iciX-1; i<iciX+1; i++) {
			for (int u=iciY-1; u<iciY+1; u++) {
				Destroy(fireLayer[i,u]);			
			}
		}
		// test les mur
		// Retest surrounding
		
		DrawQuadWalls (iciX,iciY,2);

		print (iciX+"/"+iciY+" : obj :"+ LevelData.dataObjectsLayer[iciX,iciY]);
	}
	
	void soundOffFire() {
		AudioController.Play("FireOff");			
	}	
	void ShowAfterLife() {
		// Plays after the one-second delay set at a kill: plusB from the blessings is shown as a
		// green number with no hit effect and passed to the over-life display.
		AudioController.Play("Heal");			
		DrinkMe(plusB,-1);
		
		myUI.ShowOverLife(plusB);
	}
	
	void ShowParticle(int numi) {
		// numi picks the cursor texture; ReplaceActivePowers uses 0 for the wall spell and 1 for
		// the ice spell.
		CursorParticle.SetActive(true) ;
		CursorParticle.GetComponent<Renderer>().material.mainTexture = cursorTextures[numi];
	}
	
	void CanGO() {
		// Clears both input locks and the movement flag together.
		cantClick=false;
		cantHitKey=false;
		inMovement=false;
	}


	void AnimeHit(GameObject target) {
		// Runs only with animations on and a target. Earlier HitPlayer tweens are completed and
		// the scale reset to 1 first, so overlapping punches do not add up; each punch returns to
		// its start after 0.4 s.
		if ((GlobalData.ShowAnim)&(target!=null)) {
			DOTween.Complete("HitPlayer");
			target.transform.localScale = new Vector3(1,1,1);
			target.transform.DOPunchPosition (new Vector3(4, -10, 0), 0.4f,50,1,false).SetId("HitPlayer");
			target.transform.DOPunchScale (new Vector3(0.1f, 0.2f, 0.0f), 0.4f,50,1).SetId("HitPlayer");
		}
	}

	void AnimeHitMob(GameObject target) {
		// The same punch on the mob under its own id, so hero and mob hits do not cut each other
		// short; the scale is not reset here.
		if ((GlobalData.ShowAnim)&(target!=null)) {
			DOTween.Complete("HitMob");
			target.transform.DOPunchPosition (new Vector3(4, -10, 0), 0.4f,50,1,false).SetId("HitMob");
			target.transform.DOPunchScale (new Vector3(0.1f, 0.2f, 0.0f), 0.4f,50,1).SetId("HitMob");
		}
	}		


	void FillUpNpc1(int x, int y) {
		// values[2] is a 1-based index into npc1Content. The entry is split on '#' into text,
		// label 1, content 1, label 2, content 2 and material name, so it needs six fields. A
		// reward button stays only if it has a label or a content other than "EMPTY-0".
		string contentNPC = GlobalData.npc1Content[values[2]-1];
		GlobalData.questionAsk=true;
		
		Reward1Npc1.SetActive(true);
		Reward2Npc1.SetActive(true);
		
		char[] separator = { '#' };
		string[] result = contentNPC.Split(separator);
        
        TextNpc1.text=result[0];
        print(result[0]);
        TextReward1Npc1.text=result[1];
        TextReward2Npc1.text=result[3];
        
        /*Incase O number option disable Reward*/
        ContentReward1Npc1=result[2];
        ContentReward2Npc1=result[4];
            
        
		// The face material is loaded by name from Resources/Materials; a name that is not found
		// gives null.
		PersoFace[0].GetComponent<MeshRenderer> ().material = Resources.Load("Materials/"+result[5])as Material;
		
		if ((result[1]==string.Empty)&(result[2]=="EMPTY-0")) Reward1Npc1.SetActive(false);
		if ((result[3]==string.Empty)&(result[4]=="EMPTY-0")) Reward2Npc1.SetActive(false);
		
	}
	
	

    

	void SingleMovePlayer(Vector3 newPosition, float time) {
		// Completing with callbacks off leaves an interrupted move's OnComplete unrun. Each single
		// step takes 0.1 s whatever time is passed, snaps to whole units and runs CheckHitPlayer
		// when it ends.
		DOTween.Complete("move", false);
		DOTween.Kill("move", false);
		playerHolder.transform.DOMove(newPosition, 0.1f, true).OnComplete(CheckHitPlayer).SetId("move");
		player.transform.DOPunchPosition(new Vector3(0, 8, 0), 0.1f, 20, 1, true).SetId("move");
		// The camera jumps to PlayerPosX/PlayerPosY at once instead of following the tween.
		if (GlobalData.cameraPlayer) CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
	}

	// A number pop-up (life lost or healed) over a board position, digits as DrinkMe draws them.
	GameObject NumberPopup(int modelNumber, string numberColor, int life, Vector3 where) {
		GameObject popup = Instantiate(GameData.inBoardPrefabs[modelNumber], where, transform.rotation) as GameObject;
		popup.transform.position = new Vector3(where.x - 8, where.y + 16, -10);
		if (life < 0) life = -life;
		tk2dSprite[] digits = popup.GetComponentsInChildren<tk2dSprite>();
		string text = "" + life;
		// Digits are taken from the decimal text, left to right, into child sprites 1 onwards,
		// stopping at the end of the text or at the last sprite. 125 with four sprites fills
		// three; with three sprites only 1 and 2 show.
		for (int i = 0; i < text.Length && i + 1 < digits.Length; i++) {
			digits[i + 1].spriteId = digits[i + 1].GetSpriteIdByName(numberColor + "Number" + text[i]);
		}
		return popup;
	}

	/// <summary>
	/// Shows a change of the hero's life (the life itself is already changed) and refreshes the HUD.
	/// type picks the hit effect as DrinkMe does (-1: none).
	/// </summary>
	void ModifLife(int amount, int type = -1) {
		// amount keeps its sign here because DrinkMe chooses red or green from it.
		DrinkMe(amount, type);
		myUI.UpdateLife();
		myUI.UpdateLifeBar();
	}

	// The heal after a kill, shown one second later (ShowAfterLife shows the number).
	void ModifLife2() {
		myUI.UpdateLife();
		myUI.UpdateLifeBar();
		// Also refreshes the player stats, unlike ModifLife.
		myUI.UpdatePlayerStats();
	}

	// A revealed cell healed the hero: green number on that cell.
	void ModifLifeTile(int x, int y) {
		// The heal comes from HealTiles for the current zone, zone 1 being index 0. Cell (2, 3) is
		// at (128, 192), and the pop-up is shifted to (120, 208). Life itself is not changed here.
		GameObject popup = NumberPopup(5, "Green", LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1], new Vector3(x * 64, y * 64, -10));
		popup.name = "lifeTile_" + x + "_" + y;
		AudioController.Play("HealingTile");
		myUI.UpdateLife();
		myUI.UpdateLifeBar();
	}

	// The mob lost damage life: red number over it, then the mob's HUD (and its death).
	void ModifLifeMob(int damage) {
		if (activeMob != null) {
			// Without an active mob, only the mob HUD refreshes.
			GameObject popup = NumberPopup(4, "Red", damage, activeMob.transform.position);
			popup.name = numberNameMob;
		}
		myUI.UpdateLifeMob();
	}

	/// <summary>
	/// One round against the mob at (movex, movey). A mob further away is walked to first (the
	/// fight goes on from CheckHitPlayer). The hero strikes, then a living mob strikes back.
	/// No source gives the fight rules: damage is attack minus defence (at least 1); the
	/// blessings add 20 %.
	/// </summary>
	void attackClickMob(int movex, int movey) {
		// The path markers go and moveToFight is cleared at once, so a call coming from
		// CheckHitPlayer cannot loop.
		DestroyTagObjects("path");
		moveToFight = false;

		// Distance in grid steps: a mob at (5, 2) with the hero at (3, 2) is 2 away, so the hero
		// walks first. During a fight no walking happens.
		int distance = Mathf.Abs(movex - GlobalData.PlayerPosX) + Mathf.Abs(movey - GlobalData.PlayerPosY);
		if (distance > 1 && !inFight) {
			// The traced path runs from the hero's cell (entry 0) to the mob's cell (last entry).
			// With fewer than three entries there is no cell to stand on, and the click is
			// ignored. The loop queues entries 1 to Count − 2, stopping next to the mob: four
			// entries give two steps.
			if (aPathX.Count < 3) return;
			moreThanOne = true;
			for (int t = 1; t < aPathX.Count - 1; t++) {
				movePosition(aPathX[t], aPathY[t]);
			}
			goAttackX = movex;
			goAttackY = movey;
			moveToFight = true;
			// The round resumes in CheckHitPlayer, which calls this method again with goAttackX
			// and goAttackY after the walk.
			FinishMovePlayer(smoothMove);
			return;
		}

		// First round against this mob: stats come from tables by mob type and level. The level is
		// clamped to the tables' width, so level 0 reads column 0 and a level past the end reads
		// the last column.
		if (firstHit) {
			testValues(movex, movey);
			GlobalData.MOB_LOCX = movex;
			GlobalData.MOB_LOCY = movey;
			GlobalData.MOB_TYPE = values[1];
			GlobalData.MOB_LEVEL = values[2];
			int lvl = Mathf.Clamp(values[2], 1, LevelData.mobHP.GetLength(1)) - 1;
			GlobalData.MOB_LIFEMAX = LevelData.mobHP[values[1], lvl];
			GlobalData.MOB_LIFE = GlobalData.MOB_LIFEMAX;
			GlobalData.MOB_ATTACK = LevelData.mobATT[values[1], lvl];
			GlobalData.MOB_DEFENSE = LevelData.mobDEF[values[1], lvl];
			GlobalData.MOB_ATTACK_TOTAL = GlobalData.MOB_ATTACK + GlobalData.MOB_ATTACK_BONUS;
			GlobalData.MOB_DEFENSE_TOTAL = GlobalData.MOB_DEFENSE + GlobalData.MOB_DEFENSE_BONUS;
			inFight = true;
			initFace();
			// With ice armed, ResolveIceSpell takes this round after the stats are set and does
			// its own cell saving and life bar.
			if (GlobalData.IceSpell) {
				ResolveIceSpell(movex, movey);
				return;
			}
			cantRun = true;
			toReplace.Clear();
			toReplaceX.Clear();
			toReplaceY.Clear();
			// The hero's cell is saved for KillMob to write back.
			toReplace.Add(LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY]);
			toReplaceX.Add(GlobalData.PlayerPosX);
			toReplaceY.Add(GlobalData.PlayerPosY);
			// The shade is tinted dark red for the fight; KillMob sets it back to white.
			ombre.color = new Color(0.7f, 0f, 0f, 1f);
			activeMob = GameObject.Find("mob_" + movex + "_" + movey);
			mobLifeBar = Instantiate(LevelData.mobsPrefabs[0], activeMob.transform.position, transform.rotation) as GameObject;
			mobLifeBar.transform.position = new Vector3(activeMob.transform.position.x - 31, activeMob.transform.position.y - 29, -4);
			mobLifeBar.transform.parent = activeMob.transform;
			mobLifeBar.name = "mobLifeBar";
			firstHit = false;
			firstDamage = true;
		} else if (GlobalData.IceSpell) {
			ResolveIceSpell(movex, movey);
			return;
		}

		// Hero damage is attack rounded up minus mob defence, at least 1: 7.2 against 5 gives 3.
		// Each blessing adds 20 %, rounded up, so with both it becomes 3 + ceil(1.2) = 5. Attack 4
		// against defence 9 gives 1.
		int damage = Mathf.Max(1, Mathf.CeilToInt(GlobalData.PLAYER_ATTACK_TOTAL) - GlobalData.MOB_DEFENSE_TOTAL);
		int bonus = 0;
		if (GlobalData.BonusDamages) bonus += 20;
		if ((GlobalData.BonusUndead && GlobalData.MOB_TYPE == 3) || (GlobalData.BonusPlant && GlobalData.MOB_TYPE == 1) || (GlobalData.BonusEarth && GlobalData.MOB_TYPE == 2)) bonus += 20;
		damage += Mathf.CeilToInt(damage * bonus / 100f);
		GlobalData.MOB_LIFE -= damage;
		AudioController.Play("Click");
		AnimeHitMob(activeMob);
		myUI.ShowMobDamages(damage);

		// The mob strikes back only if it is alive. Its damage is attack total minus malus minus
		// hero defence rounded down, at least 1: 9 − 1 − floor(3.7) = 5. Reflection returns 20 %
		// rounded up, here 1, and can finish the mob, which the check below catches.
		if (GlobalData.MOB_LIFE > 0) {
			int mobDamage = Mathf.Max(1, GlobalData.MOB_ATTACK_TOTAL - GlobalData.MOB_ATTACK_MALUS - Mathf.FloorToInt(GlobalData.PLAYER_DEFENSE_TOTAL));
			GlobalData.PLAYER_LIFE -= mobDamage;
			if (GlobalData.ReflectDamages) GlobalData.MOB_LIFE -= Mathf.CeilToInt(mobDamage * 20f / 100f);
			// Mob type 4 poisons the hero unless he resists it.
			if (GlobalData.MOB_TYPE == 4 && !GlobalData.ResistPoison) {
				GlobalData.isPoisoned = true;
				// Max keeps any stronger poison already on the hero. Power comes from DamagePoison
				// with a stride of 3 per zone, so zone 2 reads index 3, and the round count
				// restarts at NbRoundPoison.
				GlobalData.POISON_FORCE = Mathf.Max(GlobalData.POISON_FORCE, 1);
				GlobalData.POISON_POWER = Mathf.Max(GlobalData.POISON_POWER, LevelData.DamagePoison[(GlobalData.DUNGEON_ZONE - 1) * 3]);
				GlobalData.POISON_ROUND = GlobalData.NbRoundPoison;
				myUI.PoisonMalus();
				initFace();
			}
			AudioObject ouch = AudioController.Play("Ouch" + GlobalData.PLAYER_GENDER);
			if (ouch != null) ouch.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
			AnimeHit(player);
			// PLAYER_LIFE was already lowered above; type 0 adds playerPrefabs[3] as the hit
			// effect.
			ModifLife(-mobDamage, 0);
			firstDamage = false;
		}

		if (mobLifeBar != null) {
			// The bar height is the life left in percent, 30 of 60 giving 50; a dead mob's bar is
			// destroyed in KillMob.
			mobLifeBar.GetComponent<tk2dSprite>().scale = new Vector3(100, GlobalData.MOB_LIFE * 100f / GlobalData.MOB_LIFEMAX, 100);
		}

		if (GlobalData.MOB_LIFE <= 0) {
			KillMob(movex, movey);
		}
		// This runs after KillMob, which keeps activeMob, so the last damage number still shows
		// over the dying mob.
		ModifLifeMob(damage);
		myUI.UpdateMobStats();
	}

	// End of a fight won: the cell is freed, the saved cells come back, a boss wins the level,
	// and the after-fight blessings heal (as ResolveIceSpell does).
	void KillMob(int movex, int movey) {
		// firstHit back to true makes the next attack set up a new mob; the other flags and the
		// face return to their out-of-fight state.
		cantRun = false;
		firstHit = true;
		inFight = false;
		mobInWall = false;
		initFace();
		PlaceEffectMob(6);
		Destroy(mobLifeBar);
		ombre.color = Color.white;
		ColorRarityPlayer();
		world.MarkPosition(new Point3D(movex, movey, 0), false);
		// The cell is emptied before the saved cells are written back, so a saved cell at the
		// mob's place wins.
		LevelData.dataObjectsLayer[GlobalData.MOB_LOCX, GlobalData.MOB_LOCY] = "0-0-0-1";
		for (int i = 0; i < toReplace.Count; i++) {
			LevelData.dataObjectsLayer[toReplaceX[i], toReplaceY[i]] = toReplace[i];
		}
		if ((GlobalData.MOB_LEVEL >= GlobalData.BOSSLEVEL) & (GlobalData.PLAYER_LIFE > 0)) {
			myUI.WinLevel();
		}
		plusB = 0;
		// Each blessing heals 20 % of maximum life, rounded up: a maximum of 50 with both
		// blessings gives 10 + 10 = 20, capped at the maximum. The display follows one second
		// later.
		if (GlobalData.BonusRestoreLife) plusB += Mathf.CeilToInt((GlobalData.PLAYER_LIFEMAX * 20f) / 100f);
		if (GlobalData.BonusLifeAfterFight) plusB += Mathf.CeilToInt((GlobalData.PLAYER_LIFEMAX * 20f) / 100f);
		if (plusB > 0) {
			GlobalData.PLAYER_LIFE = Mathf.Min(GlobalData.PLAYER_LIFE + plusB, GlobalData.PLAYER_LIFEMAX);
			Invoke("ModifLife2", 1f);
			Invoke("ShowAfterLife", 1f);
		}
	}

	void initGoldNum() {
		// initGoldNum and initPietyNum both just refresh the stats panel.
		myUI.UpdatePlayerStats();
	}

	void initPietyNum() {
		myUI.UpdatePlayerStats();
	}

	void unlockAchiev(int num) {
		// Callers stop counting once this flag is set, and the flag is saved at once with the
		// player prefs.
		GlobalData.achievUnlock[num] = true;
		print("Achievement " + num + " unlocked");
		SaveLevel.SavePlayerPrefs();
	}

	// After a reload, the armed spells show their markers again.
	void ReplaceActivePowers() {
		myUI.wallActivated.SetActive(GlobalData.WallSpell);
		myUI.iceActivated.SetActive(GlobalData.IceSpell);
		// With both spells armed, the wall spell's cursor texture is the one shown.
		if (GlobalData.WallSpell) ShowParticle(0);
		else if (GlobalData.IceSpell) ShowParticle(1);
		else CursorParticle.SetActive(false);
	}

	void FillUpNpc2(int x, int y) {
		// Same six-field layout as FillUpNpc1; the material is set last.
		string[] t = GlobalData.npc2Content[values[2]-1].Split('#');
		GlobalData.questionAsk = true;
		Reward1Npc2.SetActive(true);
		Reward2Npc2.SetActive(true);
		TextNpc2.text = t[0];
		TextReward1Npc2.text = t[1];
		TextReward2Npc2.text = t[3];
		ContentReward1Npc2 = t[2];
		ContentReward2Npc2 = t[4];
		if (t[1] == string.Empty & t[2] == "EMPTY-0") Reward1Npc2.SetActive(false);
		if (t[3] == string.Empty & t[4] == "EMPTY-0") Reward2Npc2.SetActive(false);
		PersoFace[1].GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + t[5]) as Material;
	}

	// NPC3 entries: text, label 1, cost 1, content 1, label 2, cost 2, content 2, material; a cost
	// of "0" hides the ask. NPC4 has the same layout.
	void FillUpNpc3(int x, int y) {
		string[] t = GlobalData.npc3Content[values[2]-1].Split('#');
		GlobalData.questionAsk = true;
		Reward1Npc3.SetActive(true);
		Reward2Npc3.SetActive(true);
		// Ask buttons show only when their cost is not "0". A reward button is hidden when its
		// cost is "0" or empty, its label is empty and its content is "EMPTY-0".
		ask1NPC3.SetActive(t[2] != "0");
		ask2NPC3.SetActive(t[5] != "0");
		TextNpc3.text = t[0];
		TextReward1Npc3.text = t[1];
		TextReward2Npc3.text = t[4];
		TextAsk1Npc3.text = t[2];
		TextAsk2Npc3.text = t[5];
		ContentReward1Npc3 = t[3];
		ContentReward2Npc3 = t[6];
		if ((t[2] == "0" || t[2] == string.Empty) & t[1] == string.Empty & t[3] == "EMPTY-0") Reward1Npc3.SetActive(false);
		if ((t[5] == "0" || t[5] == string.Empty) & t[4] == string.Empty & t[6] == "EMPTY-0") Reward2Npc3.SetActive(false);
		PersoFace[2].GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + t[7]) as Material;
	}

	void FillUpNpc4(int x, int y) {
		string[] t = GlobalData.npc4Content[values[2]-1].Split('#');
		GlobalData.questionAsk = true;
		Reward1Npc4.SetActive(true);
		Reward2Npc4.SetActive(true);
		// Unlike NPC3, only a cost of exactly "0" counts as none when hiding a reward button.
		ask1NPC4.SetActive(t[2] != "0");
		ask2NPC4.SetActive(t[5] != "0");
		TextNpc4.text = t[0];
		TextReward1Npc4.text = t[1];
		TextReward2Npc4.text = t[4];
		TextAsk1Npc4.text = t[2];
		TextAsk2Npc4.text = t[5];
		ContentReward1Npc4 = t[3];
		ContentReward2Npc4 = t[6];
		if (t[2] == "0" & t[1] == string.Empty & t[3] == "EMPTY-0") Reward1Npc4.SetActive(false);
		if (t[5] == "0" & t[4] == string.Empty & t[6] == "EMPTY-0") Reward2Npc4.SetActive(false);
		PersoFace[3].GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + t[7]) as Material;
	}

	// NPC5 entries have the NPC3 layout; the cost fields are monster levels, t[7] the monster name.
	void FillUpNpc5(int x, int y) {
		string[] t = GlobalData.npc5Content[values[2]-1].Split('#');
		GlobalData.questionAsk = true;
		Reward1Npc5.SetActive(true);
		Reward2Npc5.SetActive(true);
		TextNpc5.text = t[0];
		TextReward1Npc5.text = t[1];
		TextReward2Npc5.text = t[4];
		// The levels and the name are kept as text for RewardsNPC5. The ask buttons are not
		// switched here, and t[7] names both the face material and the monster.
		npc5Level1 = t[2];
		npc5Level2 = t[5];
		npc5Name = t[7];
		ContentReward1Npc5 = t[3];
		ContentReward2Npc5 = t[6];
		if (t[2] == "0" & t[1] == string.Empty & t[3] == "EMPTY-0") Reward1Npc5.SetActive(false);
		if (t[5] == "0" & t[4] == string.Empty & t[6] == "EMPTY-0") Reward2Npc5.SetActive(false);
		PersoFace[4].GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + t[7]) as Material;
	}

	void CancelNPC(int numi) {
		GlobalData.questionAsk = false;
		// numi 1 to 5 picks the panel and its text to hide; other values only clear the question
		// and bring back UIHOLD.
		GameObject[] npcs = { Npc1, Npc2, Npc3, Npc4, Npc5 };
		GameObject[] texts = { Npc1TXT, Npc2TXT, Npc3TXT, Npc4TXT, Npc5TXT };
		if (numi >= 1 && numi <= 5) {
			npcs[numi - 1].SetActive(false);
			texts[numi - 1].SetActive(false);
		}
		AudioController.Play("SubClick");
		UIHOLD.SetActive(true);
	}

	/// <summary>
	/// Each handler passes the first reward for numi 1 and the second for any other value. NPC1 and
	/// NPC2 ask nothing; NPC3 charges gold and NPC4 piety, read from the ask text.
	/// </summary>
	void RewardsNPC1(int numi) { GiveNpcReward(1, numi == 1 ? ContentReward1Npc1 : ContentReward2Npc1, 0, false); }
	void RewardsNPC2(int numi) { GiveNpcReward(2, numi == 1 ? ContentReward1Npc2 : ContentReward2Npc2, 0, false); }
	void RewardsNPC3(int numi) { GiveNpcReward(3, numi == 1 ? ContentReward1Npc3 : ContentReward2Npc3, AskCost(numi == 1 ? TextAsk1Npc3 : TextAsk2Npc3), false); }
	void RewardsNPC4(int numi) { GiveNpcReward(4, numi == 1 ? ContentReward1Npc4 : ContentReward2Npc4, AskCost(numi == 1 ? TextAsk1Npc4 : TextAsk2Npc4), true); }
	// NPC5's asks are monster levels: a level above 0 calls a monster of that level instead of the reward.
	void RewardsNPC5(int numi) {
		int level;
		// A level that fails to parse counts as 0 and gives the plain reward. A level of 3 instead
		// removes the NPC through GiveNpcReward with "EMPTY-0", which grants nothing, and then
		// puts a level-3 monster on the freed cell.
		int.TryParse(numi == 1 ? npc5Level1 : npc5Level2, out level);
		if (level <= 0) {
			GiveNpcReward(5, numi == 1 ? ContentReward1Npc5 : ContentReward2Npc5, 0, false);
			return;
		}
		GiveNpcReward(5, "EMPTY-0", 0, false);
		AudioController.Play("Debuff");
		CreateMonster(level);
	}

	// The monster takes the NPC's cell; the puzzle's mob types have no names, so it is of type 0.
	void CreateMonster(int level) {
		// Boss prefabs are used from BOSSLEVEL up, and slot 1 of the chosen array is the monster.
		// The object name follows the "mob_x_y" form that attackClickMob searches for, the cell
		// data reads "MOB-0-" plus the level plus "-1", and MarkPosition gets true.
		GameObject[] prefabs = level >= GlobalData.BOSSLEVEL ? LevelData.mobsBossPrefabs : LevelData.mobsPrefabs;
		GameObject mob = Instantiate(prefabs[1], transform.position, transform.rotation) as GameObject;
		mob.transform.position = new Vector3(npcx * 64, npcy * 64, GlobalData.calcZ(npcx, npcy));
		mob.name = "mob_" + npcx + "_" + npcy;
		objectsLayer[npcx, npcy] = mob;
		LevelData.dataObjectsLayer[npcx, npcy] = "MOB-0-" + level + "-1";
		world.MarkPosition(new Point3D(npcx, npcy, 0), true);
		AudioController.Play("Roar");
	}

	int AskCost(UnityEngine.UI.Text ask) {
		int cost;
		// Text that is not a whole number costs 0, making the reward free; "25" costs 25.
		return int.TryParse(ask.text, out cost) ? cost : 0;
	}

	/// <summary>
	/// The NPC at (npcx, npcy) gives its reward and leaves. NPC3 asks gold, NPC4 piety (the ask
	/// texts); without enough the panel stays open.
	/// </summary>
	void GiveNpcReward(int npc, string reward, int cost, bool costIsPiety) {
		if (cost > 0) {
			// With too little gold or piety, for example 20 gold against a cost of 25, NotGood
			// plays and the method returns with nothing changed, leaving the panel open. Payment
			// is taken before anything else happens.
			if ((costIsPiety ? GlobalData.PLAYER_PIETY : GlobalData.PLAYER_GOLD) < cost) {
				AudioController.Play("NotGood");
				return;
			}
			if (costIsPiety) GlobalData.PLAYER_PIETY -= cost;
			else GlobalData.PLAYER_GOLD -= cost;
		}
		CancelNPC(npc);
		// The grid slot is cleared before the object shrinks away and is destroyed one second
		// later; the cell is then freed in the world and in the data layer.
		GameObject temp = objectsLayer[npcx, npcy];
		objectsLayer[npcx, npcy] = null;
		if (temp != null) {
			temp.AddComponent<ZoomIcon>();
			temp.transform.position = new Vector3(temp.transform.position.x, temp.transform.position.y, -5f);
			Destroy(temp, 1f);
		}
		world.MarkPosition(new Point3D(npcx, npcy, 0), false);
		LevelData.dataObjectsLayer[npcx, npcy] = "0-0-0-1";
		// "EMPTY-0" means no reward: no sound plays and TestReward is not called.
		if (reward != "EMPTY-0") {
			AudioController.Play("Benediction");
			TestReward(reward);
		}
		myUI.UpdatePlayerStats();
	}

	/// <summary>
	/// An NPC reward "KIND-n": GOLD, PIETY, LIFE, MANA, XP, ATTACK, DEFENSE (bonus points), SPELL,
	/// CHICKEN, CHARM, KEY (key n). No source lists the kinds: these are the puzzle's own stats.
	/// </summary>
	void TestReward(string reward) {
		string[] r = reward.Split(chArray);
		// The part after the separator goes through int.Parse, which throws on text that is not a
		// number; without a second part, n is 0. Unknown kinds match no case and change nothing.
		int n = r.Length > 1 ? int.Parse(r[1]) : 0;
		switch (r[0]) {
			case "GOLD": GlobalData.PLAYER_GOLD += n; break;
			case "PIETY": GlobalData.PLAYER_PIETY += n; break;
			// Life is capped at its maximum, but the full n is shown in green.
			case "LIFE": GlobalData.PLAYER_LIFE = Mathf.Min(GlobalData.PLAYER_LIFE + n, GlobalData.PLAYER_LIFEMAX); ModifLife(n); break;
			case "MANA": GlobalData.PLAYER_MANA = Mathf.Min(GlobalData.PLAYER_MANA + n, GlobalData.PLAYER_MANAMAX); break;
			case "XP": GlobalData.PLAYER_XP += n; break;
			case "ATTACK":
				GlobalData.PLAYER_ATTACK_BONUS += n;
				myUI.TakeAttackBoost();
				break;
			case "DEFENSE":
				GlobalData.PLAYER_DEFENSE_BONUS += n;
				myUI.TakeDefenseBoost();
				break;
			case "SPELL": myUI.TakeSpell(); break;
			case "CHICKEN": myUI.TakeChicken(); break;
			case "CHARM": myUI.TakeManaCharm(); break;
			case "KEY":
				// Key n goes to doorsKey[n − 1], so KEY-1 uses index 0 and n must be at least 1.
				GlobalData.doorsKey[n - 1]++;
				myUI.ShowKey(n);
				break;
		}
	}
} // End Game
