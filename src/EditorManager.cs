using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public partial class EditorManager : MonoBehaviour {

	public GameObject myLoading;
	public tk2dCamera TCAM;
	// The tile brush buttons: 1x1 (tile1..4) and 4x4 (bigtile1..4), in the order force, wall, fire wall, water.
	public GameObject tile1;
	public GameObject tile2;
	public GameObject tile3;
	public GameObject tile4;
	public GameObject bigtile1;
	public GameObject bigtile2;
	public GameObject bigtile3;
	public GameObject bigtile4;

	private int ratioHeight;
	private float tomodX;
	private float tomodY;
	private Vector3 newCamPosition;
	private float smoothMove = 0.1f;
	private int tileToDraw;
	// The brush size (1 or 4) and its preview.
	private int brushSize = 1;
	private GameObject fondDraw;

	void Start () {
		// The screen height in units of a 768-pixel short side, as on the boards.
		ratioHeight = Mathf.CeilToInt((768f / Screen.width) * Screen.height / 64 * 64);
		myLoading.SetActive(false);

		if (GlobalData.ReloadTested) {
			// Back from GoReload or a test play: the level saved as TEST, the camera where it was.
			LoadLevelo.LoadGameLevelToPrefs("TEST");
			LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, 
				LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
			TCAM.transform.position = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -10);
		} else {
			// A new level: a 16x12 puzzle of zone 1 with an empty floor.
			GlobalData.MAP_TYPE = 0;
			GlobalData.DUNGEON_MODE = 1;
			GlobalData.DUNGEON_SIZE = 1;
			GlobalData.DUNGEON_TYPE = 1;
			GlobalData.DUNGEON_ZONE = 1;
			GlobalData.DUNGEON_STARTLEVEL = 1;
			LevelData.InitBoard();
			for (int i = 0; i < 36; i++) {
				for (int j = 0; j < 32; j++) {
					LevelData.dataTilesLayer[i, j] = false;
					LevelData.dataSpecialTilesLayer[i, j] = 0;
					LevelData.dataRandomLayer[i, j] = false;
					LevelData.dataObjectsLayer[i, j] = "0-0-0-1";
				}
			}
			// The editor's one zoom (a board may have left its own zoomState, e.g. the puzzle's -1).
			GlobalData.zoomState = 0;
			CenterCamera(GlobalData.COLUMNS / 2, GlobalData.ROWS / 2);
		}

		// The tool and tile prefabs of the level's zone, mode and style.
		EditorData.LoadResources();

		// No brush is chosen yet.
		foreach (GameObject b in new GameObject[] { tile1, tile2, tile3, tile4, bigtile1, bigtile2, bigtile3, bigtile4 }) {
			b.GetComponent<tk2dSprite>().spriteId = 97;
		}
	}

	void ToMain()
	{
        // The loading panel is shown before the scene load starts.
        myLoading.SetActive(true);
        AudioController.Play("SubClick");
        GlobalData.questionAsk = false;
		GlobalData.moveState = false;
		Application.LoadLevel("Intro");
		
	}

	/// <summary>
	/// Each zoom level has its own offsets; a zoomState other than 0, 1 or 2 leaves the camera and
	/// BasePos unchanged.
	/// </summary>
	void CenterCamera (int X, int Y) {

		if(GlobalData.zoomState == 0) {
			tomodX = (X*64f) - ((TCAM.nativeResolutionWidth-64f)/2f) - 32f;
			tomodY = (Y*64f) - ((ratioHeight + 42f)/2f) - 32f;
			// Rounds up to the next multiple of 64 so the camera lands on a cell edge, e.g. 100
			// becomes 128 and -100 becomes -64.
			tomodX = Mathf.CeilToInt(tomodX/64) * 64;
			tomodY = Mathf.CeilToInt(tomodY/64) * 64;
			// BasePos is stored with the same snapped value the camera moves to, so both stay in
			// step.
			GlobalData.BasePosX = tomodX;
			GlobalData.BasePosY = tomodY;
			newCamPosition = new Vector3(tomodX, tomodY, -10);
			MoveToPosition(newCamPosition, smoothMove);
		}
		else if (GlobalData.zoomState == 1) {
			tomodX = (X*64f) - ((TCAM.nativeResolutionWidth-96f)/2f)*1.5f - 32f;
			tomodY = (Y*64f) - ((ratioHeight + 32f)/2f)*1.5f - 32f;
			tomodX = Mathf.CeilToInt(tomodX/64) * 64;
			tomodY = Mathf.CeilToInt(tomodY/64) * 64;
			GlobalData.BasePosX = tomodX;
			GlobalData.BasePosY = tomodY;
			newCamPosition = new Vector3(tomodX, tomodY, -10);	
			MoveToPosition(newCamPosition, smoothMove);
		} else if (GlobalData.zoomState == 2) {
			tomodX = (X*64f) - ((TCAM.nativeResolutionWidth-128f)) - 32f;
			tomodY = (Y*64f) - ((ratioHeight + 42f)) - 32f;
			tomodX = Mathf.CeilToInt(tomodX/64) * 64;
			tomodY = Mathf.CeilToInt(tomodY/64) * 64;
			GlobalData.BasePosX = tomodX;
			GlobalData.BasePosY = tomodY;
			newCamPosition = new Vector3(tomodX, tomodY, -10);
			MoveToPosition(newCamPosition, smoothMove);
		}
		
		
	}

	private void MoveToPosition(Vector3 newPosition, float time) {
		TCAM.transform.DOMove(newPosition, time, true).SetId("camera");
	}
	
	void GoReload()
	{
		GlobalData.GameMode="EDITOR";
		GlobalData.DUNGEON_NAME = "TEST";
		GlobalData.DUNGEON_COMMENT = "TEST LEVEL";
		// The max and dragon levels are calculated before the text is built, so the saved test
		// level includes them.
		LevelData.CalcMaxLevel();
		LevelData.CalcDragonLevel();
		GlobalData.dungeonLayersTXT = LevelData.ConvertLevelToText(LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
		// The level text is saved under "TEST" before levelToLoad points at it, so the reloaded
		// editor finds it.
		SaveLevel.SaveLevelToPrefs("TEST");
		GlobalData.levelToLoad = "TEST";
		GlobalData.ReloadTested=true;
		
		// The arrays are rebuilt from the same text that was saved, before the scene reloads.
		LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, 
			LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
		
		
		Application.LoadLevel("Editor");
	}
	
	private void DrawTile1(int answer)
	{
		// All four brushes are reset first, so only the chosen one stays highlighted; an answer
		// outside 1 to 4 highlights none but is still stored.
		tile1.GetComponent<tk2dSprite>().spriteId=97; 
		tile2.GetComponent<tk2dSprite>().spriteId=97; 
		tile3.GetComponent<tk2dSprite>().spriteId=97; 
		tile4.GetComponent<tk2dSprite>().spriteId=97;
		
		tileToDraw = answer;
		switch (tileToDraw)
		{
			case 1:
				tile1.GetComponent<tk2dSprite>().spriteId=72;
				break;
			case 2:
				tile2.GetComponent<tk2dSprite>().spriteId=72;
				break;
			case 3:
				tile3.GetComponent<tk2dSprite>().spriteId=72;
				break;
			case 4:
				tile4.GetComponent<tk2dSprite>().spriteId=72;
				break;
		
		}
		
		InitFondDraw();
		
	}
	
	private void DrawTile4(int answer)
	{
		bigtile1.GetComponent<tk2dSprite>().spriteId=97; 
		bigtile2.GetComponent<tk2dSprite>().spriteId=97; 
		bigtile3.GetComponent<tk2dSprite>().spriteId=97; 
		bigtile4.GetComponent<tk2dSprite>().spriteId=97;
		
		tileToDraw = answer;
		switch (tileToDraw)
		{
			case 1:
				bigtile1.GetComponent<tk2dSprite>().spriteId=72;
				break;
			case 2:
				bigtile2.GetComponent<tk2dSprite>().spriteId=72;
				break;
			case 3:
				bigtile3.GetComponent<tk2dSprite>().spriteId=72;
				break;
			case 4:
				bigtile4.GetComponent<tk2dSprite>().spriteId=72;
				break;
		
		}
		InitFondDraw();
		
	}

	/// <summary>
	/// Takes up the brush just chosen. DrawTile1 lights a button of the 1x1 row and DrawTile4 one of
	/// the 4x4 row, neither dims the other row: when both rows are lit, the new brush is the size it
	/// was not. The other row is dimmed and the preview becomes the selected tile of that size.
	/// </summary>
	private void InitFondDraw() {
		bool small = false;
		bool big = false;
		foreach (GameObject b in new GameObject[] { tile1, tile2, tile3, tile4 }) {
			if (b.GetComponent<tk2dSprite>().spriteId == 72) small = true;
		}
		foreach (GameObject b in new GameObject[] { bigtile1, bigtile2, bigtile3, bigtile4 }) {
			if (b.GetComponent<tk2dSprite>().spriteId == 72) big = true;
		}
		if (small && big) {
			brushSize = brushSize == 1 ? 4 : 1;
		} else if (small) {
			brushSize = 1;
		} else if (big) {
			brushSize = 4;
		}

		GameObject[] other = brushSize == 1 ? new GameObject[] { bigtile1, bigtile2, bigtile3, bigtile4 } : new GameObject[] { tile1, tile2, tile3, tile4 };
		foreach (GameObject b in other) {
			b.GetComponent<tk2dSprite>().spriteId = 97;
		}

		if (fondDraw != null) {
			Destroy(fondDraw);
		}
		fondDraw = null;
		if (tileToDraw >= 1 && tileToDraw <= 4) {
			// editorItems: 4..7 the selected 1x1 tiles, 8..11 the selected 4x4 tiles.
			fondDraw = Instantiate(EditorData.editorItems[(brushSize == 1 ? 4 : 8) + tileToDraw - 1]) as GameObject;
		}
	}
}
