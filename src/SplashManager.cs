/*
 * Runs once on the splash scene and keeps all its state in static GlobalData fields. It picks the
 * sprite resolution, resets the per-launch lists, and seeds defaults for a player with no saved
 * name. It then loads saved progress, recomputes unlocks, dice ownership and achievements from the
 * levels reached, saves, and moves on to the Intro scene. The unlock checks come after loading so
 * that they see the saved levels.
 */
using UnityEngine;
using System.Collections;

public class SplashManager : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		// Only screens strictly wider than 480 pixels get the tk2d "2x" platform: a 960-wide
		// screen gets it, while a 480-wide screen keeps the default.
		if (Screen.width > 480)
		{
			tk2dSystem.CurrentPlatform = "2x";
		}

		UnityEngine.Cursor.visible = false;
		// These are cleared on every launch before InitStart runs, and InitStart sets them back to
		// true only when no saved name exists.
		GlobalData.firstTimeHelp[0] = false;
		GlobalData.firstTimeHelp[1] = false;
		GlobalData.firstTimeHelp[2] = false;
		GlobalData.firstTimeHelp[3] = false;

		// Each of the five slots gets a fresh empty list on every launch.
		for(var i=0; i<5; i++)
		{
			GlobalData.ListName[i] = new System.Collections.Generic.List<string>();
			GlobalData.ListTier[i] = new System.Collections.Generic.List<int>();
			GlobalData.ListSize[i] = new System.Collections.Generic.List<int>();
			GlobalData.ListCode[i] = new System.Collections.Generic.List<string>();
			GlobalData.ListTexture[i] = new System.Collections.Generic.List<Texture2D>();

			GlobalData.ListDungeonTXT[i] = new System.Collections.Generic.List<string>();
		}


		if (!ES2.Exists("savespot.txt?savelocation=playerprefs&tag=playername"))
		{

			GlobalData.PLAYER_NAME = "Guest";
			GlobalData.PLAYER_ID = "Guest";
			GlobalData.PLAYER_PASSWORD = "Guest";
			InitStart();
		}

		// This runs after InitStart, so on a first launch it follows the defaults that InitStart
		// just passed to SaveLevel.
		LoadLevelo.LoadPlayerPrefs();


		// These are assigned after loading, so they replace any value LoadPlayerPrefs may have
		// set.
		GlobalData.NumVersion = 1.24f;
		GlobalData.NumVersionApp = 1.24f;

		StartCoroutine(WaitForSound());

		GameRPGData.InitDice();


		// The thresholds are strict: LevelReached[1] of 4 enables puzzle mode, and 5 enables rogue
		// mode.
		if (GlobalData.LevelReached[1] > 3) {

			GlobalData.PUZZLE_ENABLED = true;
		}

		if (GlobalData.LevelReached[1] > 4) {

			GlobalData.ROGUE_ENABLED = true;
		}

		if (GlobalData.LevelReached[0] > 16) {

			GlobalData.ClassUnlocked[4] = true;
		}

		if (GlobalData.LevelReached[1] > 16) { // HUNTER

			GlobalData.ClassUnlocked[1] = true;
		}

		if (GlobalData.LevelReached[1] > 31) { // SHAMAN

			GlobalData.ClassUnlocked[2] = true;
		}

		if (GlobalData.LevelReached[1] > 47) { // MAGE

			GlobalData.ClassUnlocked[3] = true;
		}

		if (GlobalData.LevelReached[1] > 125) { // VOID

			GlobalData.VOID_ENABLED = true;
		}

		// rewardMode picks which LevelReached slot to compare against, and a die is marked owned
		// by storing its own index. For example, a die with rewardMode 1 and rewardLevel 10
		// becomes owned at LevelReached[1] of 11, not 10.
		for(var i=0; i<71; i++)
		{
			if (GameRPGData.playerDice[i].rewardMode == 0 & GameRPGData.playerDice[i].rewardLevel < GlobalData.LevelReached[0])
			{
				GlobalData.ownedDice[i] = i;
			}

			if (GameRPGData.playerDice[i].rewardMode == 1 & GameRPGData.playerDice[i].rewardLevel < GlobalData.LevelReached[1])
			{
				GlobalData.ownedDice[i] = i;
			}

			if (GameRPGData.playerDice[i].rewardMode == 2 & GameRPGData.playerDice[i].rewardLevel < GlobalData.LevelReached[2])
			{
				GlobalData.ownedDice[i] = i;
			}

			if (GameRPGData.playerDice[i].rewardMode == 3 & GameRPGData.playerDice[i].rewardLevel < GlobalData.LevelReached[3])
			{
				GlobalData.ownedDice[i] = i;
			}

			if (GameRPGData.playerDice[i].rewardMode == 4 & GameRPGData.playerDice[i].rewardLevel < GlobalData.LevelReached[4])
			{
				GlobalData.ownedDice[i] = i;
			}
		}


		if (GlobalData.LevelReached[0] >= 30) {

			if (GlobalData.achievUnlock[18] == false)
			{
				GlobalData.achievUnlock[18] = true;
			}

		}

		if (GlobalData.LevelReached[1] >= 125) {
			
			if (GlobalData.achievUnlock[20] == false)
			{
				GlobalData.achievUnlock[20] = true;
			}

		}



		int count = 0;
		for(var i=0; i<5; i++)
		{
		if (GlobalData.ClassUnlocked[i] == true)
			{
				count++;
			}
		}

		// All five ClassUnlocked slots are counted, so this holds only when every one of them is
		// true.
		if (count >= 5) { 

			if (GlobalData.achievUnlock[22] == false) // unlocked class
			{
				GlobalData.achievUnlock[22] = true;
			}

		}



		if (GlobalData.LevelReached[2] >= 125) {
			
			if (GlobalData.achievUnlock[23] == false)
			{
				GlobalData.achievUnlock[23] = true;
			}

		}




			
		int count2 = 0; 
		for(var i=0; i<71; i++)
		{
			// Slot 0 matches whenever it holds the array's default zero, and the count reaches 71
			// only when every die holds its own index.
			if (GlobalData.ownedDice[i] == i)
			{
				count2++;
			}

		}

		if (count2 >= 71) {

			if (GlobalData.achievUnlock[24] == false) // unlocked Artifacts
			{
				GlobalData.achievUnlock[24] = true;
			}

		}



		// Saving happens after all derived unlocks and achievements are set, so they are passed on
		// together with the loaded progress.
		SaveLevel.SavePlayerPrefs();

		// StartGame is scheduled at 2.5 seconds, while WaitForSound reaches its own Intro load
		// after 1 + 0.4 + 0.7 = 2.1 seconds.
		Invoke("StartGame", 2.5f);


	}

	void StartGame()
	{
		Application.LoadLevel("Intro");
	}

	IEnumerator WaitForSound () {

		AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume); 
		yield return new WaitForSeconds(1f);
		AudioController.Play("Swoosh1");
		yield return new WaitForSeconds(0.4f);
		AudioController.Play("Swoosh2");
		yield return new WaitForSeconds(0.7f);

		Application.LoadLevel("Intro");
	}

	void InitStart()
	{
		GlobalData.PLAYER_GENDER = "Male";
		GlobalData.PLAYER_CLASS = "Warrior";
		GlobalData.PLAYER_CLASSNUM = 0;

		GlobalData.ClassUnlocked[0] = true;
		GlobalData.ClassUnlocked[1] = false;
		GlobalData.ClassUnlocked[2] = false;
		GlobalData.ClassUnlocked[3] = false;
		GlobalData.ClassUnlocked[4] = false;

		GlobalData.firstTimeHelp[0] = true;
		GlobalData.firstTimeHelp[1] = true;
		GlobalData.firstTimeHelp[2] = true;
		GlobalData.firstTimeHelp[3] = true;
		GlobalData.VOID_ENABLED = false;

	
		GlobalData.PUZZLE_ENABLED = false;
		GlobalData.ROGUE_ENABLED = false;

		GlobalData.PLAYER_PITCH = -1;

		// The array is replaced, so only dice 0, 1 and 2 hold their own index; dice 3 to 70 hold 0
		// and do not count as owned.
		GlobalData.ownedDice = new int[71];
		GlobalData.ownedDice[0] = 0;
		GlobalData.ownedDice[1] = 1;
		GlobalData.ownedDice[2] = 2;
		GlobalData.ownedNew[0] = true;
		GlobalData.ownedNew[1] = true;
		GlobalData.ownedNew[2] = true;

		GlobalData.playerDiceSet[0,0] = -1;
		GlobalData.playerDiceSet[1,0] = -1;

		GlobalData.playerDiceSet[0,1] = 0;
		GlobalData.playerDiceSet[1,1] = 1;
		GlobalData.playerDiceSet[0,2] = 0;
		GlobalData.playerDiceSet[1,2] = 1;
		GlobalData.playerDiceSet[0,3] = 0;
		GlobalData.playerDiceSet[1,3] = 1;
		GlobalData.playerDiceSet[0,4] = 0;
		GlobalData.playerDiceSet[1,4] = 1;


		GlobalData.VOID = false;
		GlobalData.VOID_ENABLED = false;

	
		GlobalData.LevelReached[0] = 1;
		GlobalData.LevelReached[1] = 1;
		GlobalData.LevelReached[2] = 1;
		GlobalData.LevelReached[3] = 1;


		// The Guest name and these defaults are written right away, before Start continues to
		// LoadPlayerPrefs.
		SaveLevel.SaveNamePrefs();
		SaveLevel.SavePlayerPrefs();
	}
	

}
