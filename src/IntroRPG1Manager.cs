/*
 * Runs an intro screen. On start it picks the backdrop texture by the VOID flag, sets music and
 * sound volumes from GlobalData, shakes the first text and schedules two more animation steps.
 * Cancel returns to the Intro scene. GoLevel records the chosen level in GlobalData and, in RPG
 * state, parses its layer data before loading the dungeon board.
 */
using UnityEngine;

public class IntroRPG1Manager : MonoBehaviour {

	public GameObject myLoading;
	public GameObject fond;
	public GameObject camUI;
	public GameObject fondNoir;
	public Texture2D[] fondTexture = new Texture2D[2];
	/// <summary>
	/// Start sets this to 2 in VOID mode and to 1 otherwise.
	/// </summary>
	int voidNum = 1;
	
	
	public GameObject[] anim = new GameObject[3];
	public tk2dSprite[] introSprite = new tk2dSprite[9];
	public tk2dTextMesh[] introTxt = new tk2dTextMesh[10];
	public float ecartAnim = 4f;
	
	public float fadeSpeed = 0.3f;
	
	void Start () {
		
		// On screens wider than 1440 pixels, auto scaling is turned off in the first resolution
		// override.
		if(Screen.width > 1440){
			camUI.GetComponent<tk2dCamera>().resolutionOverride[0].autoScaleMode =  tk2dCameraResolutionOverride.AutoScaleMode.None;
		}
		Anim1();
		// With the default ecartAnim of 4, Anim2 runs after 16 seconds and Anim3 after 32.
		Invoke("Anim2",ecartAnim*4);
		Invoke("Anim3",ecartAnim*8);
		Cursor.visible = true;
		AudioController.PlayMusic("MusicSelect");
		AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
			AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);
		
		if(GlobalData.VOID){
			voidNum = 2;
			fond.GetComponent<Renderer>().material.mainTexture = fondTexture[1] as Texture;
			fond.GetComponent<Renderer>().material.mainTexture.filterMode = FilterMode.Point;
		}
		else{
			voidNum = 1;
			fond.GetComponent<Renderer>().material.mainTexture = fondTexture[0] as Texture;
			fond.GetComponent<Renderer>().material.mainTexture.filterMode = FilterMode.Point;
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		if(Input.GetButton("Cancel")){
			Back();
		}
	}
	
	void GoLevel(int lvlnumber){
		myLoading.SetActive(true);
		// Slot 2 is used in VOID mode and slot 1 otherwise. For example, choosing level 3 in VOID
		// mode sets lastLevelLoad[2] to 3.
		GlobalData.lastLevelLoad[GlobalData.VOID ? 2 : 1] = lvlnumber;
		GlobalData.levelToLoad = "Level "+lvlnumber;
		GlobalData.numberLevelToLoad = lvlnumber;
		GlobalData.ReloadSavePointRPG = false;
		GlobalData.ExistSavePointRPG = false;
		// In any other game state, only the loading object is shown and the globals are set. No
		// scene is loaded.
		if(GlobalData.GameState == "RPG"){
			LoadLevelo.LoadGameLevelToTxtAsset (GlobalData.levelToLoad);
			// Splits the dungeon layer text into the tile, special tile, random and object arrays
			// before the scene switch.
			LevelData.ConvertStringToLevelArrays (GlobalData.dungeonLayersTXT,LevelData.dataTilesLayer,LevelData.dataSpecialTilesLayer,LevelData.dataRandomLayer,LevelData.dataObjectsLayer); 
			Application.LoadLevel("DungeonBoardRPG");
		}
	}
	
	
	void Anim1 () {

		Go.to(introTxt[0],0.3f, new GoTweenConfig()
			.shake(new Vector3(50, 20, 0), GoShakeType.Vector,1 , false));

	}
	void Anim2 () {
		

	}
	void Anim3 () {


	}
	
	void Swoosh(){
		AudioController.Play("Swoosh");
	}
	void DemonMusic(){
		AudioController.PlayMusic("DemonMusic");
	}
	
	void Back(){
		Application.LoadLevel("Intro");
	}
}
