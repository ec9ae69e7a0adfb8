/*
 * Drives the campaign board's options menu, save points, scene changes and camera positioning.
 * MainMenu copies GlobalData settings into three copies of each toggle and slider. CancelMain
 * reads the first copy back, applies it and persists it with SaveLevel.SavePlayerPrefs. The save
 * paths record inventory, epics and damaged mobs before calling SaveLevel.SavePointCampaign, and
 * the load and exit paths set GlobalData flags before loading another scene.
 * GlobalData.questionAsk serves as a shared modal lock: MainMenu and SavePoint set it, and the
 * close, reload and scene-change paths clear it.
 */
using UnityEngine;

public partial class GameManagerCAMPAIGN : MonoBehaviour
{

		/// <summary>
		/// Opens only when no menu is already up, no question is pending and no fight is running; a
		/// second call while open does nothing.
		/// </summary>
		void MainMenu ()
		{

				if (!mainMenuOn & !GlobalData.questionAsk & !inFight) {
						AudioController.Play ("Click"); 
						// Blurs the board behind the menu; CancelMain turns the blur off again.
						camSprite.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized> ().enabled = true;

						GlobalData.questionAsk = true;

						if (GlobalData.GameMode == "EDITOR") {
								mainMenuEditor.SetActive (true);
						} else {
								mainMenuIntro.SetActive (true);
						}
						AudioController.Play ("Click"); 

			
						// Each setting has three UI copies, so these arrays need at least three
						// elements; all of them are filled from GlobalData so whichever copy is
						// visible shows current values.
						for (int i = 0; i < 3; i++) {
								if (GlobalData.showCursorEffect) {
										cursoreffect [i].IsOn = true;			
								} else {
										cursoreffect [i].IsOn = false;			
								}
					
								if (GlobalData.showFightDetails) {
										showfightdetails [i].IsOn = true;			
								} else {
										showfightdetails [i].IsOn = false;			
								}
				
								if (GlobalData.cameraPlayer) {
										cameraplayer [i].IsOn = true;			
								} else {
										cameraplayer [i].IsOn = false;			
								}
				
								if (GlobalData.voiceOver) {
										voiceover [i].IsOn = true;			
								} else {
										voiceover [i].IsOn = false;			
								}
				
								if (GlobalData.showdiceroll) {
										showdiceroll [i].IsOn = true;			
								} else {
										showdiceroll [i].IsOn = false;			
								}
				
								if (GlobalData.clickdicebar) {
										clickdicebar [i].IsOn = true;			
								} else {
										clickdicebar [i].IsOn = false;			
								}
				
				
								soundSlide [i].Value = GlobalData.SoundVolume;
								musicSlide [i].Value = GlobalData.MusicVolume;
				
						}
						GlobalData.questionAsk = true;
						mainMenuOn = true;	

						// Mode 1 shows the board label and sprite 8, and any other mode shows the
						// paper label and sprite 9. Commit is needed for the tk2d text mesh to
						// show the new string.
						if (GlobalData.VISUALIZATION_MODE == 1) {
								txtStyle.text = "BOARD STYLE";
								txtStyle.Commit ();	
								icoStyle.spriteId = 8;
						} else {
								txtStyle.text = "PAPER STYLE";
								txtStyle.Commit ();	
								icoStyle.spriteId = 9;
						}
			
				}
					
		}
		
	#region deathandvictory	
		/// <summary>
		/// Saves the campaign snapshot and returns to the Intro scene with loadbackCampaign set.
		/// </summary>
		void ToMain ()
		{
			
				ChangeRatio (64);
				GlobalData.questionAsk = false;
				GlobalData.moveState = false;
				// Inventory, epic placement and damaged mobs must be prepared before
				// SavePointCampaign so the snapshot includes them.
				InventoryCAMPAIGN.Instance.ConvertInventoryToText ();
				WhereAreMyEpics ();
				PlaceDamagedMobs ();
				SaveLevel.SavePointCampaign ();
				GlobalData.newCampaignGame = false;
				GlobalData.nextCampaignLevel = false;
				GlobalData.loadbackCampaign = true;
		
				SaveLevel.SavePlayerPrefs ();
				GlobalData.ExistSavePointCAMPAIGN = false;
				LoadingTXT.SetActive (true);
				Application.LoadLevel ("Intro");
		
				
		}
		/// <summary>
		/// Spends one of the limited saves, only when saves remain and no question, click, key or
		/// run lock is active; otherwise it just plays the refusal sound.
		/// </summary>
		void SavePoint ()
		{
				if (GlobalData.saveLeft != 0 & !GlobalData.questionAsk & !cantClick & !cantHitKey & !cantRun) {
						AudioController.Play ("Click");
			
						myUI.ShowSavePoint ();
						GlobalData.saveLeft--;
						InventoryCAMPAIGN.Instance.ConvertInventoryToText ();
						WhereAreMyEpics ();
						PlaceDamagedMobs ();
						// Blocks further input until ReturnToGame clears the lock one second
						// later.
						GlobalData.questionAsk = true;
						SaveLevel.SavePointCampaign ();
						GlobalData.ExistSavePointCAMPAIGN = true;
						// The counter sprite is indexed by the remaining saves, so numiRedNumbers
						// must cover every count saveLeft can reach; for example, going from 3
						// saves to 2 shows numiRedNumbers[2].
						SaveNumber.GetComponent<tk2dSprite> ().spriteId = numiRedNumbers [(GlobalData.saveLeft)];
						// Invoked by name, so renaming ReturnToGame would silently stop the lock
						// from clearing.
						Invoke ("ReturnToGame", 1.0f);
						// Using the last save unlocks achievement 1 if it is still locked.
						if (GlobalData.saveLeft == 0 && !GlobalData.achievUnlock [1]) {
								unlockAchiev (1);
						}
				} else {
						AudioController.Play ("NotGood");
				}
		
		}
		/// <summary>
		/// Ends the save banner started by SavePoint and releases the input lock.
		/// </summary>
		void ReturnToGame ()
		{
				GlobalData.questionAsk = false;
				myUI.savePoint.SetActive (false);
		
		}
		
		/// <summary>
		/// Takes the same snapshot as SavePoint but spends no save, shows no banner and checks no
		/// locks.
		/// </summary>
		void DirectSavePoint ()
		{
		
				InventoryCAMPAIGN.Instance.ConvertInventoryToText ();
				WhereAreMyEpics ();
				PlaceDamagedMobs ();
		
		
		
				SaveLevel.SavePointCampaign ();
				GlobalData.ExistSavePointCAMPAIGN = true;
		}
		/// <summary>
		/// Reloads the campaign scene from the stored save point, or restarts the level when none
		/// exists for the current mode.
		/// </summary>
		void LoadPoint ()
		{
				GlobalData.questionAsk = false;
				GlobalData.MOB_LIFE = 0;
		
				// && binds tighter than ||, so the online save flag is checked when online and the
				// offline flag otherwise.
				if (isOnline && GlobalData.ExistSavePointCAMPAIGNONLINE || !isOnline && GlobalData.ExistSavePointCAMPAIGN) {
						GlobalData.MOB_LIFE = 0;
			
						GlobalData.ReloadSavePointCAMPAIGN = true;

						GlobalData.reloadBoard = true;
						GlobalData.loadbackCampaign = true;
				
						LoadLevelo.LoadPointCampaign ();
						GlobalData.newCampaignGame = false;
						GlobalData.nextCampaignLevel = false;
			
						// campaignPosi is 1-based: position 1 reads campaignLevels[0]. The level
						// text is parsed into the layer arrays before the scene loads.
						GlobalData.dungeonLayersTXT = GlobalData.campaignLevels [(GlobalData.campaignPosi - 1)];
						LevelData.ConvertStringToLevelArrays (GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
			
			
						LoadingTXT.SetActive (true);
						Application.LoadLevel ("DungeonBoardCampaign");
				} else {
						Restart ();
				}
		
		}
#endregion		
		/// <summary>
		/// Chooses the player sprite from class number, gender suffix and which equipment slots are
		/// filled; -1 means an empty slot.
		/// </summary>
		public void ShowUpgradePlayer ()
		{
				// A gender other than these two leaves sex holding its previous value.
				if (GlobalData.PLAYER_GENDER == "Female") {
						sex = "f";
				} else if (GlobalData.PLAYER_GENDER == "Male") {
						sex = "";
				}
		
				//sprite of player
				tk2dSprite playerSp = player.GetComponent<tk2dSprite> ();
				
				// Suffix digits: 1 weapon only, 2 armor only, 3 accessory only, 4 weapon and
				// armor, 5 weapon and accessory, 6 armor and accessory, 7 all three, and no digit
				// when nothing is equipped. For example, class 2, female, with weapon and armor
				// gives "player2f4".
				if (GlobalData.weaponEquiped != -1 && GlobalData.armorEquiped == -1 && GlobalData.accessoryEquiped == -1) {
						// Concatenation starts from a string, so the numbers are appended as text
						// rather than added.
						int num = playerSp.GetSpriteIdByName ("player" + GlobalData.PLAYER_CLASSNUM + sex + 1);				
						playerSp.GetComponent<tk2dSprite> ().spriteId = num;
						return;
				}
				if (GlobalData.weaponEquiped == -1 && GlobalData.armorEquiped != -1 && GlobalData.accessoryEquiped == -1) {
						int num = playerSp.GetSpriteIdByName ("player" + GlobalData.PLAYER_CLASSNUM + sex + 2);				
						playerSp.GetComponent<tk2dSprite> ().spriteId = num;
						return;
				}
				if (GlobalData.weaponEquiped == -1 && GlobalData.armorEquiped == -1 && GlobalData.accessoryEquiped != -1) {
						int num = playerSp.GetSpriteIdByName ("player" + GlobalData.PLAYER_CLASSNUM + sex + 3);				
						playerSp.GetComponent<tk2dSprite> ().spriteId = num;
						return;
				}			
				if (GlobalData.weaponEquiped != -1 && GlobalData.armorEquiped != -1 && GlobalData.accessoryEquiped == -1) {
						int num = playerSp.GetSpriteIdByName ("player" + GlobalData.PLAYER_CLASSNUM + sex + 4);				
						playerSp.GetComponent<tk2dSprite> ().spriteId = num;
						return;
				}
				if (GlobalData.weaponEquiped != -1 && GlobalData.armorEquiped == -1 && GlobalData.accessoryEquiped != -1) {
						int num = playerSp.GetSpriteIdByName ("player" + GlobalData.PLAYER_CLASSNUM + sex + 5);				
						playerSp.GetComponent<tk2dSprite> ().spriteId = num;
						return;
				}
				if (GlobalData.weaponEquiped == -1 && GlobalData.armorEquiped != -1 && GlobalData.accessoryEquiped != -1) {
						int num = playerSp.GetSpriteIdByName ("player" + GlobalData.PLAYER_CLASSNUM + sex + 6);				
						playerSp.GetComponent<tk2dSprite> ().spriteId = num;
						return;
				}
				if (GlobalData.weaponEquiped != -1 && GlobalData.armorEquiped != -1 && GlobalData.accessoryEquiped != -1) {
						int num = playerSp.GetSpriteIdByName ("player" + GlobalData.PLAYER_CLASSNUM + sex + 7);				
						playerSp.GetComponent<tk2dSprite> ().spriteId = num;
						return;
				}				
				if (GlobalData.weaponEquiped == -1 && GlobalData.armorEquiped == -1 && GlobalData.accessoryEquiped == -1) {
						int num = playerSp.GetSpriteIdByName ("player" + GlobalData.PLAYER_CLASSNUM + sex);				
						playerSp.GetComponent<tk2dSprite> ().spriteId = num;
						return;
				}			

		}
		
		/// <summary>
		/// Button hints are suppressed while cantRun is set.
		/// </summary>
		void Tooltip (string message)
		{
				if (!cantRun) {
						myUI.ShowDetectedButton (message);	
				}
				
		}
		/// <summary>
		/// Equipment hints follow the same cantRun rule as Tooltip.
		/// </summary>
		void infoEquip (string message)
		{
				if (!cantRun) {
						myUI.ShowDetectedEquip (message);	
				}
		
		}	
		/// <summary>
		/// Replaces the rating question with the online search panel; QuestionPlace and BACK must
		/// exist in the scene, or Find returns null and the next access throws.
		/// </summary>
		void ToNewSearch ()
		{
				DestroyImmediate (GameObject.Find ("QuestionRate"));
				GameObject questionPlace = GameObject.Find ("QuestionPlace");	 	
		
				GameObject odj2 = (GameObject)Instantiate (Resources.Load ("Prefabs/Online/SearchOnlineManager") as GameObject, questionPlace.transform.position, transform.rotation);
				odj2.transform.parent = questionPlace.transform;
				// The panel is placed at a fixed local offset inside QuestionPlace.
				odj2.transform.localPosition = new Vector3 (-170, -133, -4);
				// Cancel finds and destroys the panel by this name.
				odj2.name = "SearchUI";
				
				GameObject backSearch = GameObject.Find ("BACK");
				// Retargets the back button so its message is sent to this manager's object.
				backSearch.GetComponent < tk2dButtonClassic> ().targetObject = gameM;
	
		}	
		
		/// <summary>
		/// Closes every main-menu panel and commits the first copy of each control to GlobalData,
		/// the audio categories and the player prefs.
		/// </summary>
		void CancelMain ()
		{
				GlobalData.questionAsk = false;
				mainMenuOn = false;
				mainMenuOnline.SetActive (false);
				
				if (GlobalData.GameMode == "EDITOR") {			
						mainMenuEditor.SetActive (false);
				} else {
						mainMenuIntro.SetActive (false);
				}
				mainMenuOn = false;
				camSprite.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized> ().enabled = false;
				
				GlobalData.SoundVolume = soundSlide [0].Value;
				GlobalData.MusicVolume = musicSlide [0].Value;
				AudioController.SetCategoryVolume ("Music", GlobalData.MusicVolume);
				AudioController.SetCategoryVolume ("SFX", GlobalData.SoundVolume);
		
				// Dice visibility also shows or hides the click-dice bar, both player shadows and
				// both dice objects.
				if (showdiceroll [0].IsOn) {
			
						GlobalData.showdiceroll = true;
						ClickDice.SetActive (true);
						playerShadow1.SetActive (true);
						playerShadow2.SetActive (true);
						dice [0].SetActive (true);
						dice [1].SetActive (true);
				} else {
						GlobalData.showdiceroll = false;
						ClickDice.SetActive (false);
						playerShadow1.SetActive (false);
						playerShadow2.SetActive (false);
						dice [0].SetActive (false);
						dice [1].SetActive (false);
			
				}
		
				if (clickdicebar [0].IsOn) {
			
						GlobalData.clickdicebar = true;
				} else {
						GlobalData.clickdicebar = false;
				}
				if (cursoreffect [0].IsOn) {
			
						GlobalData.showCursorEffect = true;	
				} else {
						GlobalData.showCursorEffect = false;
				}
		
				if (showfightdetails [0].IsOn) {
			
						GlobalData.showFightDetails = true;
				} else {
						GlobalData.showFightDetails = false;
				}
		
				if (cameraplayer [0].IsOn) {
			
						GlobalData.cameraPlayer = true;	
				} else {
						GlobalData.cameraPlayer = false;
				}
		
				if (voiceover [0].IsOn) {
			
						GlobalData.voiceOver = true;
				} else {
						GlobalData.voiceOver = false;
				}
		
				SaveLevel.SavePlayerPrefs ();
		
		}
		
		/// <summary>
		/// Removes the search panel and returns to the death screen when life is zero or below,
		/// otherwise to the victory screen.
		/// </summary>
		void Cancel ()
		{
		
				GameObject gObj = GameObject.Find ("SearchUI");
				DestroyImmediate (gObj);
		
				if (GlobalData.PLAYER_LIFE <= 0) {
			
						myUI.ReloadDeath ();
				} else {
						myUI.ReloadVictory ();
				}

	
		}


		/// <summary>
		/// Static, so it can run without an instance. It reloads the current level's text into the
		/// layer arrays.
		/// </summary>
		public static void PrepReload ()
		{
				
				// NORMAL, EDITOR and ONLINELEVELS all take the level at campaignPosi - 1. Any
				// other mode keeps the existing dungeonLayersTXT, which is still parsed below.
				if (GlobalData.GameMode == "NORMAL") {
						GlobalData.dungeonLayersTXT = GlobalData.campaignLevels [GlobalData.campaignPosi - 1];
				}
				if (GlobalData.GameMode == "EDITOR" || GlobalData.GameMode == "ONLINELEVELS") {
						GlobalData.dungeonLayersTXT = GlobalData.campaignLevels [(GlobalData.campaignPosi - 1)];
				}
				LevelData.ConvertStringToLevelArrays (GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
				GlobalData.questionAsk = false;
		
		}
		
		/// <summary>
		/// Walks the first toMoveNumbers path steps, so toMoveNumbers must not exceed either path
		/// list's count; an empty path does nothing.
		/// </summary>
		void checkPath ()
		{
				if (aPathX.Count != 0) {		
						for (int i = 0; i < toMoveNumbers; i++) {
								goPlace (aPathX [i], aPathY [i]);
						}		
				}	

		}
		/// <summary>
		/// Converts tile coordinates to pixels, subtracts a zoom-dependent share of the view size
		/// and 32, then rounds up to the 64-pixel grid. For example, at zoomState 0 with ratioWidth
		/// 1024, height 768, X 10 and Y 8: X gives 640 - 496 - 32 = 112, which rounds up to 128,
		/// and Y gives 512 - 416 - 32 = 64, which stays 64.
		/// </summary>
		void CenterCamera (int X, int Y)
		{
		
				// A zoomState outside 0, 1, 2, -1 and -2 leaves the camera and BasePos unchanged.
				if (GlobalData.zoomState == 0) {
						tomodX = X * 64f - ((ratioWidth - 32f) / 2) - 32;
						tomodY = Y * 64f - ((TCAM.nativeResolutionHeight + 64f) / 2) - 32;
						tomodX = Mathf.CeilToInt (tomodX / 64) * 64;
						tomodY = Mathf.CeilToInt (tomodY / 64) * 64;
						// BasePos records the snapped camera origin before the camera starts its
						// smooth move.
						GlobalData.BasePosX = tomodX;
						GlobalData.BasePosY = tomodY;
						newCamPosition = new Vector3 (tomodX, tomodY, -500);
						MoveToPosition (newCamPosition, smoothMove);			
				} else if (GlobalData.zoomState == 1) {
						tomodX = X * 64f - (((ratioWidth - 64f) / 2) * 1.5f) - 32;
						tomodY = Y * 64f - (((TCAM.nativeResolutionHeight + 64f) / 2) * 1.5f) - 32;
						tomodX = Mathf.CeilToInt (tomodX / 64) * 64;
						tomodY = Mathf.CeilToInt (tomodY / 64) * 64;
						GlobalData.BasePosX = tomodX;
						GlobalData.BasePosY = tomodY;
						newCamPosition = new Vector3 (tomodX, tomodY, -500);
						MoveToPosition (newCamPosition, smoothMove);			
				} else if (GlobalData.zoomState == 2) {
						tomodX = X * 64f - ((ratioWidth - 96f)) - 32;
						tomodY = Y * 64f - ((TCAM.nativeResolutionHeight + 64)) - 32;
						tomodX = Mathf.CeilToInt (tomodX / 64) * 64;
						tomodY = Mathf.CeilToInt (tomodY / 64) * 64;
						GlobalData.BasePosX = tomodX;
						GlobalData.BasePosY = tomodY;
						newCamPosition = new Vector3 (tomodX, tomodY, -500);
						MoveToPosition (newCamPosition, smoothMove);			
				} else if (GlobalData.zoomState == -1) {
						tomodX = X * 64f - (((ratioWidth - 32f) / 4) * 1.5f) - 32;
						tomodY = Y * 64f - (((TCAM.nativeResolutionHeight + 64f) / 4) * 1.5f) - 32;
						tomodX = Mathf.CeilToInt (tomodX / 64) * 64;
						tomodY = Mathf.CeilToInt (tomodY / 64) * 64;
						GlobalData.BasePosX = tomodX;
				
						GlobalData.BasePosY = tomodY;
				
						newCamPosition = new Vector3 (tomodX, tomodY, -500);
						MoveToPosition (newCamPosition, smoothMove);			
				} else if (GlobalData.zoomState == -2) {
						tomodX = X * 64f - ((ratioWidth - 32f) / 4) - 32;
						tomodY = Y * 64f - ((TCAM.nativeResolutionHeight + 64f) / 4) - 32;
						tomodX = Mathf.CeilToInt (tomodX / 64) * 64;
						tomodY = Mathf.CeilToInt (tomodY / 64) * 64;
						GlobalData.BasePosX = tomodX;
						GlobalData.BasePosY = tomodY;
						newCamPosition = new Vector3 (tomodX, tomodY, -500);
						MoveToPosition (newCamPosition, smoothMove);			
				}
		}

		/// <summary>
		/// Uses the same per-zoom formulas as CenterCamera, but newDest is already in pixels, so
		/// there is no multiplication by 64.
		/// </summary>
		void MoveCamera (Vector3 newDest, float time)
		{
				if (GlobalData.zoomState == 0) {
						tomodX = newDest.x - ((ratioWidth - 32f) / 2) - 32;
						tomodY = newDest.y - ((TCAM.nativeResolutionHeight + 64f) / 2) - 32;
						tomodX = Mathf.CeilToInt (tomodX / 64) * 64;
						tomodY = Mathf.CeilToInt (tomodY / 64) * 64;
						GlobalData.BasePosX = tomodX;
						GlobalData.BasePosY = tomodY;
						newCamPosition = new Vector3 (tomodX, tomodY, -500);
						MoveToPosition (newCamPosition, smoothMove);			
				} else if (GlobalData.zoomState == 1) {
						tomodX = newDest.x - (((ratioWidth - 64f) / 2) * 1.5f) - 32;
						tomodY = newDest.y - (((TCAM.nativeResolutionHeight + 64f) / 2) * 1.5f) - 32;
						tomodX = Mathf.CeilToInt (tomodX / 64) * 64;
						tomodY = Mathf.CeilToInt (tomodY / 64) * 64;
						GlobalData.BasePosX = tomodX;
						GlobalData.BasePosY = tomodY;
						newCamPosition = new Vector3 (tomodX, tomodY, -500);
						MoveToPosition (newCamPosition, smoothMove);			
				} else if (GlobalData.zoomState == 2) {
						tomodX = newDest.x - ((ratioWidth - 96f)) - 32;
						tomodY = newDest.y - ((TCAM.nativeResolutionHeight + 64)) - 32;
						tomodX = Mathf.CeilToInt (tomodX / 64) * 64;
						tomodY = Mathf.CeilToInt (tomodY / 64) * 64;
						GlobalData.BasePosX = tomodX;
						GlobalData.BasePosY = tomodY;
						newCamPosition = new Vector3 (tomodX, tomodY, -500);
						MoveToPosition (newCamPosition, smoothMove);			
				} else if (GlobalData.zoomState == -1) {
						tomodX = newDest.x - (((ratioWidth - 32f) / 4) * 1.5f) - 32;
						tomodY = newDest.y - (((TCAM.nativeResolutionHeight + 64f) / 4) * 1.5f) - 32;
						tomodX = Mathf.CeilToInt (tomodX / 64) * 64;
						tomodY = Mathf.CeilToInt (tomodY / 64) * 64;
						GlobalData.BasePosX = tomodX;
				
						GlobalData.BasePosY = tomodY;
				
						newCamPosition = new Vector3 (tomodX, tomodY, -500);
						MoveToPosition (newCamPosition, smoothMove);			
				} else if (GlobalData.zoomState == -2) {
						tomodX = newDest.x - ((ratioWidth - 32f) / 4) - 32;
						tomodY = newDest.y - ((TCAM.nativeResolutionHeight + 64f) / 4) - 32;
						tomodX = Mathf.CeilToInt (tomodX / 64) * 64;
						tomodY = Mathf.CeilToInt (tomodY / 64) * 64;
						GlobalData.BasePosX = tomodX;
						GlobalData.BasePosY = tomodY;
						newCamPosition = new Vector3 (tomodX, tomodY, -500);
						MoveToPosition (newCamPosition, smoothMove);			
				}
		}
		/// <summary>
		/// Sets reInitEditorCampaign before loading the editor scene, so the flag is in place when
		/// that scene starts.
		/// </summary>
		void ToEditor ()
		{
				AudioController.Play ("SubClick"); 
				GlobalData.reInitEditorCampaign = true;
	
		
				LoadingTXT.SetActive (true);
				Application.LoadLevel ("CampaignEditor");
		}
		
		
	
}
