/*
 * Covers the in-game menu, leaving or reloading the run, the player sprite that matches the
 * equipped gear, and the camera. MainMenu and CancelMain switch the blur and the questionAsk lock
 * on and off together. ToMain and LoadPoint set the rogue flags in GlobalData before loading
 * another scene. CenterCamera and MoveCamera turn a target into a camera position snapped to the
 * 64-pixel grid, using the current zoom state, and hand it to MoveToPosition.
 */
using UnityEngine;

// Menu, save point, level-up look and camera (model: GameManagerCAMPAIGN.7, adapted to the rogue run).
public partial class GameManagerROGUE : MonoBehaviour
{

		/// <summary>
		/// Opens only when no menu, question or fight is active. Setting questionAsk blocks board
		/// input until CancelMain clears it.
		/// </summary>
		void MainMenu ()
		{
				if (!mainMenuOn & !GlobalData.questionAsk & !inFight) {
						AudioController.Play ("Click"); 
						camSprite.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized> ().enabled = true;
						mainMenuIntro.SetActive (true);
						GlobalData.questionAsk = true;
						mainMenuOn = true;	
				}
		}
		
	#region deathandvictory	
		/// <summary>
		/// All flags and the save are written before Application.LoadLevel, because the Intro scene
		/// reads them. loadbackRogue simply mirrors whether a save point exists.
		/// </summary>
		void ToMain ()
		{
				ChangeRatio (64);
				GlobalData.questionAsk = false;
				// The run is kept as a save point that ContinueRogue reloads.
				if (GlobalData.PLAYER_LIFE > 0) {
						SavePoint ();
				}
				GlobalData.newRogueGame = false;
				GlobalData.nextRogueLevel = false;
				GlobalData.loadbackRogue = GlobalData.ExistSavePointROGUE;
				SaveLevel.SavePlayerPrefs ();
				Application.LoadLevel ("Intro");
		}
		/// <summary>
		/// The order matters: the inventory, the epic items and the damaged mobs are written first,
		/// then SaveLevel.SavePoint runs, then savepointTXT is copied into the dungeon layers text.
		/// The flag and PlayerPrefs are written last.
		/// </summary>
		void SavePoint ()
		{
				InventoryROGUE.Instance.ConvertInventoryToText ();
				WhereAreMyEpics ();
				PlaceDamagedMobs ();
				SaveLevel.SavePoint ();
				GlobalData.roguedungeonLayersTXT = GlobalData.savepointTXT;
				GlobalData.ExistSavePointROGUE = true;
				SaveLevel.SavePlayerPrefs ();
		}
		/// <summary>
		/// MOB_LIFE is cleared before either path. With a save point, the board scene is reloaded
		/// with the reload flags set.
		/// </summary>
		void LoadPoint ()
		{
				GlobalData.questionAsk = false;
				GlobalData.MOB_LIFE = 0;
				// With no save point, the run restarts instead.
				if (GlobalData.ExistSavePointROGUE) {
						GlobalData.ReloadSavePointROGUE = true;
						GlobalData.loadbackRogue = true;
						GlobalData.newRogueGame = false;
						GlobalData.nextRogueLevel = false;
						Application.LoadLevel ("DungeonBoardROGUE");
				} else {
						Restart ();
				}
		}
#endregion		
		/// <summary>
		/// The sprite suffix comes from which slots are equipped (not -1): weapon 1, armor 2,
		/// accessory 3, weapon and armor 4, weapon and accessory 5, armor and accessory 6, all
		/// three 7, none no suffix. For example, class 2, female, with weapon and armor gives
		/// "player2f4".
		/// </summary>
		public void ShowUpgradePlayer ()
		{
				// Any other gender string leaves sex at its previous value.
				if (GlobalData.PLAYER_GENDER == "Female") {
						sex = "f";
				} else if (GlobalData.PLAYER_GENDER == "Male") {
						sex = "";
				}
		
				//sprite of player
				tk2dSprite playerSp = player.GetComponent<tk2dSprite> ();
				
				if (GlobalData.weaponEquiped != -1 && GlobalData.armorEquiped == -1 && GlobalData.accessoryEquiped == -1) {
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
		/// Undoes MainMenu and also writes PlayerPrefs when closing.
		/// </summary>
		void CancelMain ()
		{
				GlobalData.questionAsk = false;
				mainMenuIntro.SetActive (false);
				mainMenuOn = false;
				camSprite.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized> ().enabled = false;
				SaveLevel.SavePlayerPrefs ();
		}

		/// <summary>
		/// Sends the first toMoveNumbers steps of the path to goPlace, in order. This is only done
		/// when the path has entries.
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
		/// X and Y are tiles, multiplied by 64 to get pixels. The offset depends on zoomState, and
		/// the result is rounded up to a multiple of 64. For example, a raw value of 100 gives
		/// ceil(1.5625) × 64 = 128, and -100 gives ceil(-1.5625) × 64 = -64. A zoomState outside -2
		/// to 2 leaves the camera where it is.
		/// </summary>
		void CenterCamera (int X, int Y)
		{
		
				if (GlobalData.zoomState == 0) {
						tomodX = X * 64f - ((ratioWidth - 32f) / 2) - 32;
						tomodY = Y * 64f - ((TCAM.nativeResolutionHeight + 64f) / 2) - 32;
						tomodX = Mathf.CeilToInt (tomodX / 64) * 64;
						tomodY = Mathf.CeilToInt (tomodY / 64) * 64;
						// BasePosX and BasePosY keep the snapped camera origin for other code to
						// read.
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
		/// Same offsets and snapping as CenterCamera, but newDest is already in pixels, so it is
		/// not multiplied by 64. The move still uses smoothMove.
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
}
