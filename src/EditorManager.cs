using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public partial class EditorManager : MonoBehaviour {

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
}
