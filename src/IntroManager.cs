using UnityEngine;

/// <summary>
/// Intro scene: the main menu. Its buttons (called by name from the scene, no code caller) set the
/// GlobalData state that the next scene reads, then load it. Modes the profile has not unlocked
/// stay closed.
/// </summary>
public class IntroManager : MonoBehaviour {

	void Start () {
		Cursor.visible = true;
		AudioController.PlayMusic("MusicSelect");
		AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
		AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);
		GlobalData.questionAsk = false;
	}//End Start

	void Update () {
		// SignIn sets ResetLogIn after a new account is saved under its name: the name pointer
		// follows, so the next launch loads that profile.
		if (GlobalData.ResetLogIn) {
			GlobalData.ResetLogIn = false;
			SaveLevel.SaveNamePrefs();
		}
	}//End Update

	/// <summary>
	/// Closes a menu window by its object name (SignIn calls it with "Register").
	/// </summary>
	public static void CancelMenu(string menuName){
		AudioController.Play("SubClick");
		GameObject go = GameObject.Find(menuName);
		Destroy(go);
		GlobalData.questionAsk = false;
	}//End CancelMenu

	void Locked(){
		AudioController.Play("NotGood");
	}

	// Board game: the dice and class screen, which goes back here.
	void GoRPG(){
		LoadDice(false);
	}

	void GoVoid(){
		if (!GlobalData.VOID_ENABLED) { Locked(); return; }
		LoadDice(true);
	}

	void LoadDice(bool isVoid){
		AudioController.Play("Click");
		GlobalData.VOID = isVoid;
		GlobalData.pageToReload = "Intro";
		Application.LoadLevel("DiceSelect");
	}

	// Puzzle: the last level played, or the first one; a kept save point (ReloadSavePointPUZZLE,
	// as the profile loaded it) is continued by the board.
	void GoPuzzle(){
		if (!GlobalData.PUZZLE_ENABLED) { Locked(); return; }
		AudioController.Play("Click");
		int lvlnumber = GlobalData.lastLevelLoad[0] > 0 ? GlobalData.lastLevelLoad[0] : 1;
		GlobalData.DUNGEON_MODE = 1;
		GlobalData.GameState = "PUZZLE";
		GlobalData.GameMode = "NORMAL";
		GlobalData.lastLevelLoad[0] = lvlnumber;
		GlobalData.levelToLoad = "Level " + lvlnumber;
		GlobalData.numberLevelToLoad = lvlnumber;
		LoadLevelo.LoadGameLevelToTxtAsset(GlobalData.levelToLoad);
		LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer,
			LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
		Application.LoadLevel("DungeonBoard");
	}

	// Rogue: a new run, or the saved one.
	void GoRogue(){
		if (!GlobalData.ROGUE_ENABLED) { Locked(); return; }
		AudioController.Play("Click");
		GlobalData.GameState = "ROGUE";
		GlobalData.GameMode = "NORMAL";
		GlobalData.VOID = false;
		GlobalData.newRogueGame = true;
		Application.LoadLevel("DungeonBoardROGUE");
	}

	void ContinueRogue(){
		if (!GlobalData.ROGUE_ENABLED || !GlobalData.ExistSavePointROGUE) { Locked(); return; }
		AudioController.Play("Click");
		GlobalData.GameState = "ROGUE";
		GlobalData.GameMode = "NORMAL";
		GlobalData.newRogueGame = false;
		GlobalData.loadbackRogue = true;
		Application.LoadLevel("DungeonBoardROGUE");
	}

	// Campaign editor: a new campaign (no map or campaign to reload).
	void GoCampaignEditor(){
		AudioController.Play("Click");
		GlobalData.reInitEditor = false;
		GlobalData.reInitEditorCampaign = false;
		Application.LoadLevel("CampaignEditor");
	}

	// Level editor: a new level, not the return from a test play.
	void GoEditor(){
		AudioController.Play("Click");
		GlobalData.GameMode = "EDITOR";
		GlobalData.ReloadTested = false;
		Application.LoadLevel("Editor");
	}

	// LAN co-op lobby (StartLan); the board pages go back there in COOP.
	void GoCoop(){
		AudioController.Play("Click");
		GlobalData.GameState = "COOP";
		Application.LoadLevel("SelectCoop");
	}

	void GoCredits(){
		AudioController.Play("Click");
		Application.LoadLevel("Credit");
	}

	// Opens the account window: the "Register" object that CancelMenu closes.
	void Register(){
		if (GlobalData.questionAsk) return;
		AudioController.Play("Slide");
		GameObject menu = new GameObject("Register");
		SignIn form = menu.AddComponent<SignIn>();
		form.style = new GUIStyle();
	}
}//End Class
