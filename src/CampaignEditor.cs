/*
 * Drives a campaign editor screen that chains dungeon maps with an intro text, dialog pages
 * between maps and an ending text. Buttons select a page: stateSelect 1 is the intro, 2 to 10 are
 * the dialogs that play before the map of the same number, and 11 is the end, while typeMap marks
 * that the number names a map slot instead. Each frame Update copies the text inputs into the
 * fields of the open page. ConsolideTXT packs that page into dialogCampaignTXT, and
 * ConsolidateFullCampaign joins all pages and maps into the '~'-separated GlobalData.CampaignTXT,
 * which GoLoadCampaign and PrepareCampaign parse back. GlobalData.questionAsk acts as a modal lock
 * that page switches refuse while a panel is open, and publishing sends the campaign to a web
 * server in two requests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

public class CampaignEditor : MonoBehaviour
{
	public GameObject bigMapScroll;
	public GameObject FondMenu;
	public GameObject ZoneHolder;
	public GameObject SelectPerso1;
	public GameObject SelectPerso2;
	public GameObject PublishPanel;
	public tk2dTextMesh infoPublish;
	public tk2dUITextInput publishInput;
	public GameObject showBook;
	public GameObject TrashQuestion;
	public GameObject Perso1;
	public GameObject Perso2;
	public GameObject BigMap1;
	public GameObject BigMap2;
	public GameObject BigMap3;
	public tk2dSprite GoZone0;
	public tk2dSprite GoZone1;
	public tk2dSprite GoZone2;
	public tk2dSprite GoZone3;
	public tk2dSprite GoZone4;
	public tk2dTextMesh numiTXT;
	public GameObject FondDesk;
	public GameObject FondMap1;
	public GameObject FondMap2;
	public GameObject FondMap3;
	public GameObject FondMap4;
	public GameObject camUI;
	public GameObject showBigMap;
	/// <summary>
	/// Number of the open page or map slot; its meaning depends on typeMap, and it indexes
	/// dialogCampaignTXT and dungeonCampaignTXT as stateSelect - 1.
	/// </summary>
	private int stateSelect;
	/// <summary>
	/// True while a map slot is shown; Update and ConsolideTXT skip all text handling in that case.
	/// </summary>
	private bool typeMap;
	public tk2dTextMesh campaignTitle;
	public UnityEngine.UI.Text txtResume;
	public GameObject showMiniMap;
	public tk2dTextMesh miniMapTitle;
	public GameObject TheMap;
	public GameObject bigMap;
	public tk2dSprite toModifSize;
	public tk2dSprite toModifTier;
	public tk2dSprite toModifminiSize;
	public tk2dSprite toModifminiTier;
	public UnityEngine.UI.InputField canvasTitle;
	public UnityEngine.UI.InputField canvasBigText;
	public UnityEngine.UI.InputField canvasBigText2;
	public UnityEngine.UI.InputField canvasDialog;
	public GameObject showTitle;
	public GameObject showBigText;
	public GameObject showDialog;
	public GameObject DialogLeft;
	public GameObject DialogRight;
	public GameObject ShowDialogInput;
	public GameObject AlertMessage;
	public GameObject AlertMessage2;
	public GameObject AlertMessage3;
	/// <summary>
	/// Static flag polled by Update, which re-enables canvasou once and clears the flag.
	/// </summary>
	public static bool reloadCanvas;
	public tk2dTextMesh emptyTextPublishMapName;
	public tk2dTextMesh emptyTextPublishMapDescription;
	public tk2dTextMesh textPublishMapName;
	public tk2dTextMesh textPublishMapDescription;
	/// <summary>
	/// Sprite ids keyed by GlobalData.DUNGEON_SIZE (1 to 3) and, in the tier maps,
	/// GlobalData.DUNGEON_ZONE (1 to 4), filled in Start; any other key makes ShowMiniMaps throw
	/// KeyNotFoundException.
	/// </summary>
	private Dictionary<int, int> size;
	private Dictionary<int, int> tier;
	private Dictionary<int, int> minisize;
	private Dictionary<int, int> minitier;
	public tk2dSprite[] buttonDialog = new tk2dSprite[11];
	public tk2dSprite[] buttonMap = new tk2dSprite[10];
	public tk2dTextMesh toModifTitle;
	public tk2dTextMesh toModifTitleBig;
	public tk2dTextMesh toModifCommentBig;
	public GameObject baseDialog;
	public tk2dSprite[] buttonDialogInside = new tk2dSprite[11];
	public tk2dSprite[] buttonMapInside = new tk2dSprite[10];
	public tk2dTextMesh[] buttonMapTextInside = new tk2dTextMesh[10];
	private tk2dSprite miniMapSize;
	private tk2dSprite miniMapTier;
	private Texture2D thumbShot;
	private Shader shader1;
	/// <summary>
	/// Holds default Color values, so every new thumbnail starts as fully transparent black before
	/// the level pixels are drawn over it.
	/// </summary>
	private Color[] colors = new Color[64 * 64];
	private string[] indexValues3 = new string[4];
	/// <summary>
	/// Separator for entries of LevelData.dataObjectsLayer, whose first two parts name the object
	/// kind and number.
	/// </summary>
	private char[] chArray = { '-' };
	public GameObject SaveMenu;
	public GameObject canvasou;
	public GameObject emptyQuestion;
	public GameObject editorM;
	private bool[] statesMap;
	private bool[] statesDialog;
	/// <summary>
	/// Set while WaitForKeyUp waits for Cancel to be released, so holding the key fires KeysTest
	/// only once.
	/// </summary>
	private bool cantHitKey;
	private bool dialogActive;
	/// <summary>
	/// Level strings in map order. Its Count is the number of filled map slots, and it decides
	/// which dialog and map buttons may open.
	/// </summary>
	private List<string> dungeonCampaignTXT;
	/// <summary>
	/// Eleven page slots: 0 holds "intro|intro2", 10 holds "end|end2", and 1 to 9 hold dialog pages
	/// as "loc$scroll$" followed by "perso1_perso2_text|" per line; null or empty means the page
	/// was never opened.
	/// </summary>
	private string[] dialogCampaignTXT;
	/// <summary>
	/// Zone chosen for the open dialog page (0 for the desk background, 1 to 4 for a zone map) and
	/// the scroll value of the big map, both saved in the page header.
	/// </summary>
	private float dialogScrollPosi;
	private int dialogLoc;
	/// <summary>
	/// Parallel lists with one entry per line of the open dialog page; numiDiag is the 1-based
	/// index shared by all three.
	/// </summary>
	private List<string> dialogText;
	private List<string> dialogPerso1;
	private List<string> dialogPerso2;
	private int numiDiag;
	/// <summary>
	/// Appended to the player and map names before hashing in PublishThis.
	/// </summary>
	private string secretKey = "YOUR_SECRET_KEY";
	public string publishURL = "http://www.mapserver.example/database/publishmap.php?";
	/// <summary>
	/// Removes '~', '$' and '|', which are the separators of the campaign and dialog formats, plus
	/// '@', so user text cannot split a saved field; for example "a~b|c" becomes "abc".
	/// </summary>
	private string Correct(string p)
	{
		StringBuilder sb = new StringBuilder(p);
		sb.Replace("~", string.Empty);
		sb.Replace("$", string.Empty);
		sb.Replace("|", string.Empty);
		sb.Replace("@", string.Empty);
		return sb.ToString();
	}
	/// <summary>
	/// Sets up the editor state once: page 1 (the intro) is selected in text mode, all lists are
	/// empty, and the sprite lookup tables are filled.
	/// </summary>
	void Start()
	{
		if (Screen.width > 1440)
		{
			// On screens wider than 1440 pixels, the first two resolution overrides of the UI
			// camera stop auto-scaling.
			camUI.GetComponent<tk2dCamera>().resolutionOverride[0].autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.None;
			camUI.GetComponent<tk2dCamera>().resolutionOverride[1].autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.None;
		}
		reloadCanvas = false;
		numiDiag = 1;
		dialogActive = false;
		dialogCampaignTXT = new string[11];
		GlobalData.GameMode = "EDITOR";
		size = new Dictionary<int, int>();
		minisize = new Dictionary<int, int>();
		tier = new Dictionary<int, int>();
		minitier = new Dictionary<int, int>();
		// Keys are the size and zone codes read from level strings; the values are sprite ids used
		// by ShowMiniMaps.
		size.Add(1, 2);
		size.Add(2, 32);
		size.Add(3, 12);
		minisize.Add(1, 19);
		minisize.Add(2, 33);
		minisize.Add(3, 15);
		tier.Add(1, 25);
		tier.Add(2, 27);
		tier.Add(3, 8);
		tier.Add(4, 79);
		minitier.Add(1, 14);
		minitier.Add(2, 22);
		minitier.Add(3, 23);
		minitier.Add(4, 78);
		dungeonCampaignTXT = new List<string>();
		dialogScrollPosi = 0;
		dialogLoc = 0;
		dialogText = new List<string>();
		dialogPerso1 = new List<string>();
		dialogPerso2 = new List<string>();
		GlobalData.DUNGEON_MODE = 2;
		statesMap = new bool[10];
		statesDialog = new bool[11];
		statesDialog[0] = true;
		cantHitKey = false;
		dialog = new string[9];
		title = string.Empty;
		intro = string.Empty;
		end = string.Empty;
		intro2 = string.Empty;
		end2 = string.Empty;
		GlobalData.questionAsk = false;
		stateSelect = 1;
		typeMap = false;
		// Placeholder texture until ShowMiniMaps builds a real 64x64 thumbnail.
		thumbShot = Texture2D.whiteTexture;
		shader1 = Shader.Find("Texture Only");
		// AUDIO
		AudioController.PlayMusic("MusicSelect");
		AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
		AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);
		Cursor.visible = true;
	
	}
	
	public static string title;
	private string intro;
	private string end;
	private string intro2;
	private string end2;
	private string[] dialog;
	
	/// <summary>
	/// Runs the Cancel key check, mirrors the text inputs into the open page, then handles flags
	/// raised by other objects: a map just picked, a campaign just loaded, or a canvas to show
	/// again.
	/// </summary>
	void Update()
	{
		KeysTest();
		
		if (!typeMap)
		{
			// Text is copied every frame, so the stored page always matches what the input fields
			// show; ConsolideTXT later cleans and packs it.
			switch (stateSelect)
			{
				// Intro page: the title and both intro paragraphs come from the big text inputs,
				// and txtResume joins the paragraphs with a space.
				case 1:
					campaignTitle.text = canvasTitle.text;
					campaignTitle.Commit();
					title = campaignTitle.text;
					txtResume.text = canvasBigText.text + " " + canvasBigText2.text;
					intro = canvasBigText.text;
					intro2 = canvasBigText2.text;
					break;
				// Dialog pages 2 to 10 all write the dialog input into the line that numiDiag
				// points at, so changing numiDiag first and then setting canvasDialog.text
				// switches which line the input edits.
				case 2:
					dialogText[numiDiag - 1] = canvasDialog.text;
					txtResume.text = canvasDialog.text;
					break;
				case 3:
					dialogText[numiDiag - 1] = canvasDialog.text;
					txtResume.text = canvasDialog.text;
					break;
				case 4:
					dialogText[numiDiag - 1] = canvasDialog.text;
					txtResume.text = canvasDialog.text;
					break;
				case 5:
					dialogText[numiDiag - 1] = canvasDialog.text;
					txtResume.text = canvasDialog.text;
					break;
				case 6:
					dialogText[numiDiag - 1] = canvasDialog.text;
					txtResume.text = canvasDialog.text;
					break;
				case 7:
					dialogText[numiDiag - 1] = canvasDialog.text;
					txtResume.text = canvasDialog.text;
					break;
				case 8:
					dialogText[numiDiag - 1] = canvasDialog.text;
					txtResume.text = canvasDialog.text;
					break;
				case 9:
					dialogText[numiDiag - 1] = canvasDialog.text;
					txtResume.text = canvasDialog.text;
					break;
				case 10:
					dialogText[numiDiag - 1] = canvasDialog.text;
					txtResume.text = canvasDialog.text;
					break;
				// End page: the same big text inputs feed end and end2 instead of intro and
				// intro2.
				case 11:
					txtResume.text = canvasBigText.text + " " + canvasBigText2.text;
					end = canvasBigText.text;
					end2 = canvasBigText2.text;
					break;
			}
		}
		// TEST SI LE LEVEL A ETE MODIFIE (teleport)
		if (GlobalData.reInitEditor)
		{
			// Cleared first so the reload happens only once per request.
			GlobalData.reInitEditor = false;
			LoadLevelo.LoadGameLevelToFile(GlobalData.levelToLoad);
			char[] delimiterChars = { '$' };
			// The level string is split on '$'; field 1 is the map type, 2 the size, 3 the type
			// and 8 the zone, and DUNGEON_MODE is derived as map type plus one.
			string[] resultLevel = GlobalData.dungeonLayersTXT.Split(delimiterChars);
			GlobalData.DUNGEON_SIZE = int.Parse(resultLevel[2]);
			GlobalData.DUNGEON_TYPE = int.Parse(resultLevel[3]);
			GlobalData.DUNGEON_ZONE = int.Parse(resultLevel[8]);
			GlobalData.MAP_TYPE = int.Parse(resultLevel[1]);
			GlobalData.DUNGEON_MODE = GlobalData.MAP_TYPE + 1;
			// If the selected slot already holds a map it is replaced; otherwise the level is
			// appended. For example, with 2 maps and stateSelect 3 the level becomes the third
			// entry.
			if (dungeonCampaignTXT.Count >= stateSelect)
			{
				dungeonCampaignTXT[stateSelect - 1] = GlobalData.dungeonLayersTXT;
			}
			else
			{
				dungeonCampaignTXT.Add(GlobalData.dungeonLayersTXT);
			}
			// Redraws the thumbnail for the new level, and the slot's button and label switch from
			// dimmed to fully white.
			ShowMiniMaps();
			buttonMapInside[stateSelect - 1].color = Color.white;
			buttonMapTextInside[stateSelect - 1].color = Color.white;
		}
		// Raised after a campaign string is placed in GlobalData.CampaignTXT; GoLoadCampaign
		// rebuilds every page from it.
		if (GlobalData.reInitEditorCampaign)
		{
			GlobalData.reInitEditorCampaign = false;
			GoLoadCampaign();
		}
		if (reloadCanvas)
		{
			reloadCanvas = false;
			canvasou.SetActive(true);
		}
	}
	
	/// <summary>
	/// Leaves the editor for the Campaign scene without saving.
	/// </summary>
	void BackToCampaign()
	{
		AudioController.Play("SubClick");
		Application.LoadLevel("Campaign");
	}
	
	/// <summary>
	/// Opens the save menu after packing the whole campaign into GlobalData.CampaignTXT.
	/// </summary>
	void CallFile()
	{
		// Switching to the intro page first makes Dialog pack the page that was open, and leaves
		// the editor on page 1 behind the menu.
		Dialog(1);
		ConsolideTXT();
		ConsolidateFullCampaign();
		AudioController.Play("Slide");
		ResetAll();
		SaveMenu.SetActive(true);
		GlobalData.questionAsk = true;
	}
	
	void CancelMenuSave()
	{
		AudioController.Play("SubClick");
		SaveMenu.SetActive(false);
		GlobalData.questionAsk = false;
		canvasou.SetActive(true);
	}
	
	/// <summary>
	/// Starts a test play of the campaign from the selected page. isOfficial is set to -1, and if
	/// ConsolidateFullCampaign rejects the campaign, an alert shows for 3 seconds.
	/// </summary>
	void TryCampaign()
	{
		GlobalData.isOfficial = -1;
		ConsolideTXT();
		ConsolidateFullCampaign();
		if (GlobalData.CampaignTXT == "NOTGOOD")
		{
			AudioController.Play("NotGood");
			AlertMessage3.SetActive(true);
			Invoke("Removemess3", 3.0f);
		}
		else
		{
			PrepareCampaign();
			// From the end page, play starts after the last map: with 3 maps stateSelect becomes
			// 4, so campaignPosi is 3.
			if (stateSelect == 11)
			{
				stateSelect = dungeonCampaignTXT.Count + 1;
			}
			GlobalData.campaignPosi = stateSelect - 1;
			GlobalData.GameMode = "EDITOR";
			Application.LoadLevel("Dialog");
		}
		AudioController.Play("Click");
	}
	
	void Removemess3()
	{
		AlertMessage3.SetActive(false);
	}
	
	/// <summary>
	/// Opens the help panel only when no other panel holds the lock, after packing the current page
	/// and resetting the screen.
	/// </summary>
	void Help()
	{
		if (!GlobalData.questionAsk)
		{
			AudioController.Play("Slide");
			GlobalData.questionAsk = true;
			Dialog(1);
			ConsolideTXT();
			ConsolidateFullCampaign();
			ResetAll();
			myQuestion = (GameObject)Instantiate(Resources.Load("Prefabs/Editor/HelpC1") as GameObject, emptyQuestion.transform.position, transform.rotation);
			myQuestion.transform.parent = emptyQuestion.transform;
			// The panel is moved to a fixed offset under emptyQuestion and named INFO1 so that
			// CancelHelp can find and destroy it.
			myQuestion.transform.localPosition = new Vector3(-200f, 0, -8);
			myQuestion.transform.name = "INFO1";
			// The prefab's cancel button is pointed at editorM so that its click reaches this
			// editor.
			GameObject cancelButton = GameObject.Find("ToCancel1");
			cancelButton.GetComponent<tk2dButtonOriginal>().targetObject = editorM;
		}
	}
	
	/// <summary>
	/// Destroys the help panel, releases the lock and returns to the intro page.
	/// </summary>
	void CancelHelp()
	{
		Destroy(GameObject.Find("INFO1"));
		AudioController.Play("SubClick");
		GlobalData.questionAsk = false;
		Dialog(1);
	}
	
	GameObject myQuestion;
	
	/// <summary>
	/// Opens a text page: 1 for the intro, 11 for the end, and 2 to 10 for dialogs. The page that
	/// was open is packed first by ConsolideTXT, and every branch plays the NotGood sound when
	/// refused.
	/// </summary>
	void Dialog(int dialogNum)
	{
		if (!GlobalData.questionAsk)
		{
			ConsolideTXT();
			// The intro page is always available; its stored texts are pushed back into the input
			// fields.
			if (dialogNum == 1)
			{
				ResetAll();
				AudioController.Play("Toggle");
				typeMap = false;
				stateSelect = dialogNum;
				showBook.SetActive(true);
				showTitle.SetActive(true);
				showBigText.SetActive(true);
				campaignTitle.text = title;
				txtResume.text = intro + " " + intro2;
				buttonDialog[0].spriteId = 57;
				baseDialog.SetActive(true);
				baseDialog.GetComponent<tk2dTextMesh>().text = "Intro";
				baseDialog.GetComponent<tk2dTextMesh>().Commit();
				campaignTitle.text = title;
				canvasBigText.text = intro;
				canvasBigText2.text = intro2;
			}
			else if (dialogNum == 11)
			{
				// The end page needs at least two maps, which is also the minimum
				// ConsolidateFullCampaign accepts.
				if (dungeonCampaignTXT.Count > 1)
				{
					ResetAll();
					AudioController.Play("Toggle");
					typeMap = false;
					stateSelect = dialogNum;
					showBigText.SetActive(true);
					showBook.SetActive(true);
					txtResume.text = end + " " + end2;
					canvasBigText.text = end;
					canvasBigText2.text = end2;
					baseDialog.SetActive(true);
					baseDialog.GetComponent<tk2dTextMesh>().text = "The end";
					baseDialog.GetComponent<tk2dTextMesh>().Commit();
					buttonDialogInside[10].color = Color.white;
					buttonDialog[10].spriteId = 57;
				}
				else
				{
					AudioController.Play("NotGood");
				}
			}
			else if (dungeonCampaignTXT.Count > dialogNum - 2)
			{
				// Dialog page k needs at least k - 1 maps: dialog 3 opens once 2 maps exist.
				ResetAll();
				dialogActive = true;
				AudioController.Play("Toggle");
				typeMap = false;
				stateSelect = dialogNum;
				baseDialog.SetActive(true);
				ZoneHolder.SetActive(true);
				FondMenu.SetActive(true);
				ShowDialogInput.SetActive(true);
				showDialog.SetActive(true);
				SelectPerso1.SetActive(true);
				SelectPerso2.SetActive(true);
				baseDialog.GetComponent<tk2dTextMesh>().text = "Dialog " + (dialogNum - 1);
				baseDialog.GetComponent<tk2dTextMesh>().Commit();
				buttonDialog[dialogNum - 1].spriteId = 57;
				buttonDialogInside[dialogNum - 1].color = Color.white;
				// First visit: the slot gets a placeholder so it counts as opened, and the lists
				// restart with one blank line whose two characters are "EMPTY".
				if (dialogCampaignTXT[dialogNum - 1] == null || dialogCampaignTXT[dialogNum - 1] == string.Empty)
				{
					dialogCampaignTXT[dialogNum - 1] = "Next";
					numiDiag = 1;
					dialogScrollPosi = 0;
					dialogLoc = 0;
					dialogText.Clear();
					dialogPerso1.Clear();
					dialogPerso2.Clear();
					dialogText.Add(string.Empty);
					dialogPerso1.Add("EMPTY");
					dialogPerso2.Add("EMPTY");
					ChangeSet1(dialogPerso1[0]);
					ChangeSet2(dialogPerso2[0]);
					canvasDialog.text = dialogText[0];
					DialogRight.SetActive(false);
					DialogLeft.SetActive(false);
					GoZone(-1);
					numiTXT.text = "#" + numiDiag;
					numiTXT.Commit();
				}
				else
				{
					RestoreTXT();
					ChangeSet1(dialogPerso1[0]);
					ChangeSet2(dialogPerso2[0]);
					canvasDialog.text = dialogText[0];
					txtResume.text = dialogText[0];
					
					// Restores the saved zone; 0 stands for the desk background and maps to
					// GoZone(-1), while 1 to 4 also restore the big map scroll position.
					switch (dialogLoc)
					{
						case 0:
							GoZone(-1);
							break;
						case 1:
							FondDesk.SetActive(false);
							bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value = dialogScrollPosi;
							GoZone(1);
							break;
						case 2:
							FondDesk.SetActive(false);
							bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value = dialogScrollPosi;
							GoZone(2);
							break;
						case 3:
							FondDesk.SetActive(false);
							bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value = dialogScrollPosi;
							GoZone(3);
							break;
						case 4:
							FondDesk.SetActive(false);
							bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value = dialogScrollPosi;
							GoZone(4);
							break;
					}
					DialogRight.SetActive(false);
					DialogLeft.SetActive(false);
					if (dialogText.Count > 1)
					{
						DialogRight.SetActive(true);
					}
					numiTXT.text = "#" + numiDiag;
					numiTXT.Commit();
				}
			}
			else
			{
				AudioController.Play("NotGood");
			}
		}
		else
		{
			AudioController.Play("NotGood");
		}
	}
	
	/// <summary>
	/// Opens map slot mapNum, using the same gate as dialogs: slot k needs at least k - 1 maps.
	/// </summary>
	void ShowMap(int mapNum)
	{
		ConsolideTXT();
		if (!GlobalData.questionAsk & dungeonCampaignTXT.Count > mapNum - 2)
		{
			AudioController.Play("Toggle");
			typeMap = true;
			stateSelect = mapNum;
			ResetAll();
			buttonMap[mapNum - 1].spriteId = 4;
			// The slot right after the last filled one is empty, so the map picker opens; any
			// earlier slot shows its stored level.
			if (dungeonCampaignTXT.Count == mapNum - 1)
			{
				LoadMap();
			}
			else
			{
				GlobalData.dungeonLayersTXT = dungeonCampaignTXT[mapNum - 1];
				ShowMiniMaps();
			}
		}
		else
		{
			AudioController.Play("NotGood");
		}
	}
	
	void CancelMenu2()
	{
		AudioController.Play("SubClick");
		canvasou.SetActive(true);
		Destroy(myQuestion);
		GlobalData.questionAsk = false;
	}
	
	/// <summary>
	/// Instantiates the map picker prefab under emptyQuestion, named HoldSave, and takes the modal
	/// lock.
	/// </summary>
	void LoadMap()
	{
		SaveMenu.SetActive(false);
		GlobalData.questionAsk = true;
		myQuestion = (GameObject)Instantiate(Resources.Load("Prefabs/Editor/HoldGUICampaign") as GameObject, emptyQuestion.transform.position, emptyQuestion.transform.rotation);
		myQuestion.transform.name = "HoldSave";
		myQuestion.transform.parent = emptyQuestion.transform;
	}
	
	/// <summary>
	/// Same as LoadMap but for the campaign picker, and the canvas is hidden while it is open.
	/// </summary>
	void LoadCampaign()
	{
		SaveMenu.SetActive(false);
		GlobalData.questionAsk = true;
		canvasou.SetActive(false);
		myQuestion = (GameObject)Instantiate(Resources.Load("Prefabs/Editor/HoldLoadCampaign") as GameObject, emptyQuestion.transform.position, emptyQuestion.transform.rotation);
		myQuestion.transform.name = "HoldSave";
		myQuestion.transform.parent = emptyQuestion.transform;
	}
	
	/// <summary>
	/// Hides every page panel and returns all page and map buttons to their unselected sprites (53
	/// and 1). Dialog and ShowMap then mark the chosen button with 57 or 4.
	/// </summary>
	void ResetAll()
	{
		canvasou.SetActive(true);
		showBook.SetActive(false);
		dialogActive = false;
		numiDiag = 1;
		numiTXT.text = "#1";
		numiTXT.Commit();
		bigMapScroll.SetActive(false);
		ShowDialogInput.SetActive(false);
		showDialog.SetActive(false);
		SelectPerso1.SetActive(false);
		SelectPerso2.SetActive(false);
		FondMenu.SetActive(false);
		ZoneHolder.SetActive(false);
		FondDesk.SetActive(true);
		showBigMap.SetActive(false);
		showMiniMap.SetActive(false);
		txtResume.text = string.Empty;
		baseDialog.SetActive(false);
		showTitle.SetActive(false);
		showBigText.SetActive(false);
		for (int i = 0; i < 11; i++)
		{
			buttonDialog[i].spriteId = 53;
		}
		for (int i = 0; i < 10; i++)
		{
			buttonMap[i].spriteId = 1;
		}
	}
	
	/// <summary>
	/// Static so panel prefabs can close themselves by name; the panels created here are named
	/// HoldSave or INFO1.
	/// </summary>
	public static void CancelMenu(string menuName)
	{
		AudioController.Play("SubClick");
		GameObject hehee = GameObject.Find(menuName);
		Destroy(hehee);
		GlobalData.questionAsk = false;
	}
	
	/// <summary>
	/// Cancel returns to the Campaign scene, and the coroutine blocks repeats until the button is
	/// released.
	/// </summary>
	private void KeysTest()
	{
		if (Input.GetButton("Cancel") & !cantHitKey)
		{
			AudioController.Play("SubClick");
			BackToCampaign();
			StartCoroutine(WaitForKeyUp("Cancel"));
		}
	}
	
	/// <summary>
	/// Yields one frame at a time until the button-up event, then re-arms KeysTest.
	/// </summary>
	private IEnumerator WaitForKeyUp(string hitkey)
	{		
		cantHitKey = true;
		do
		{
			yield return null;
		}
		while (!Input.GetButtonUp(hitkey));
		cantHitKey = false;
	}
	
	/// <summary>
	/// Decodes GlobalData.dungeonLayersTXT into the LevelData arrays, paints a 64x64 thumbnail of
	/// it, and fills the size and tier icons, names and comment for both the mini and big map
	/// views.
	/// </summary>
	void ShowMiniMaps()
	{
		showBigMap.SetActive(true);
		showMiniMap.SetActive(true);
		LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT,
									LevelData.dataTilesLayer,
									LevelData.dataSpecialTilesLayer,
									LevelData.dataRandomLayer,
									LevelData.dataObjectsLayer);
		// DETERMINE SIZE
		int levelXLength = 16;
		// Each size is centered in the 64-pixel texture: size 1 is 16 by 12 at offset 24,26
		// ((64-16)/2 and (64-12)/2), size 2 is 26 by 22 at 19,21, and size 3 is 36 by 32 at 14,16;
		// any other size falls back to size 1.
		int levelYLength = 12;
		int levelXPosi = 24;
		int levelZPosi = 26;
		if (GlobalData.DUNGEON_SIZE == 2)
		{
			levelXLength = 26;
			levelYLength = 22;
			levelXPosi = 19;
			levelZPosi = 21;
		}
		else if (GlobalData.DUNGEON_SIZE == 3)
		{
			levelXLength = 36;
			levelYLength = 32;
			levelXPosi = 14;
			levelZPosi = 16;
		}
		// A fresh texture per call, filled from colors so pixels outside the level stay
		// transparent.
		thumbShot =  new Texture2D(64, 64, TextureFormat.ARGB32, false);
		thumbShot.SetPixels(colors);
		// i and j run over texture pixels, and subtracting the offsets gives level cells; for size
		// 1, pixel 24,26 shows cell 0,0.
		for (int i = levelXPosi; i < levelXLength + levelXPosi; i++)
 		{
			for (int j = levelZPosi; j < levelYLength + levelZPosi; j++)
			{
				indexValues3 = LevelData.dataObjectsLayer[i - levelXPosi, j - levelZPosi].Split(chArray);
				// The first match wins: a tile in dataTilesLayer is grey, then ITEM 6, ITEM 7, any
				// MOB, any other ITEM and PLAYER each get their own color, and any other cell is
				// white.
				if (LevelData.dataTilesLayer[i - levelXPosi, j - levelZPosi])
				{
					thumbShot.SetPixel(i, j, Color.grey);
				}
				else if (indexValues3[0] == "ITEM" && indexValues3[1] == "6")
				{
					thumbShot.SetPixel(i, j, new Color(0.03f, 0.95f, 0.86f));
				}
				else if (indexValues3[0] == "ITEM" && indexValues3[1] == "7")
				{
					thumbShot.SetPixel(i, j, new Color(0.84f, 0.63f, 0f));
				}
				else if (indexValues3[0] == "MOB")
				{
					thumbShot.SetPixel(i, j, new Color(0.84f, 0f, 0f));
				}
				else if (indexValues3[0] == "ITEM")
				{
					thumbShot.SetPixel(i, j, new Color(0.33f, 0.53f, 0.82f));
				}
				else if (indexValues3[0] == "PLAYER")
				{
					thumbShot.SetPixel(i, j, new Color(0f, 0.84f, 0.21f));
				}
				else
				{
					thumbShot.SetPixel(i, j, Color.white);
				}
			}
		}
		thumbShot.Apply();
		TheMap.GetComponent<Renderer>().material.mainTexture = thumbShot;
		TheMap.GetComponent<Renderer>().material.mainTexture.filterMode = FilterMode.Point;
		TheMap.GetComponent<Renderer>().material.shader = shader1;
		// The dictionaries turn size and zone codes into sprite ids for the small and big views.
		toModifminiSize.spriteId = minisize[GlobalData.DUNGEON_SIZE];
		toModifminiTier.spriteId = minitier[GlobalData.DUNGEON_ZONE];
		toModifSize.spriteId = size[GlobalData.DUNGEON_SIZE];
		toModifTier.spriteId = tier[GlobalData.DUNGEON_ZONE];
		toModifTitle.text = GlobalData.DUNGEON_NAME;
		toModifTitle.Commit();
		toModifTitleBig.text = GlobalData.DUNGEON_NAME;
		toModifTitleBig.Commit();
		txtResume.text = GlobalData.DUNGEON_COMMENT;
		toModifCommentBig.text = GlobalData.DUNGEON_COMMENT;
		toModifCommentBig.Commit();
		// Each size gets fixed scales and positions for the big map and the mini map, so smaller
		// dungeons are drawn larger.
		if (GlobalData.DUNGEON_SIZE == 1)
		{
			bigMap.transform.localScale  = new Vector3(700, 700, 1);
			bigMap.transform.localPosition = new Vector3(-260, -270, -4);
			TheMap.transform.localScale  = new Vector3(320, 320, 1);
			TheMap.transform.localPosition = new Vector3(-164, -160, -3);
		}
		else if (GlobalData.DUNGEON_SIZE == 2)
		{
			bigMap.transform.localScale  = new Vector3(420, 420, 1);
			bigMap.transform.localPosition = new Vector3(-120, -130, -4);
			TheMap.transform.localScale  = new Vector3(200, 200, 1);
			TheMap.transform.localPosition = new Vector3(-104, -100, -3);
		}
		else if (GlobalData.DUNGEON_SIZE == 3)
		{
			bigMap.transform.localScale  = new Vector3(320, 320, 1);
			bigMap.transform.localPosition = new Vector3(-70, -81, -4);
			TheMap.transform.localScale  = new Vector3(150, 150, 1);
			TheMap.transform.localPosition = new Vector3(-74, -74, -3);
		}
		// The big map shares the same texture with point filtering, so cells stay sharp when
		// scaled.
		bigMap.GetComponent<Renderer>().material.mainTexture = thumbShot;
		bigMap.GetComponent<Renderer>().material.mainTexture.filterMode = FilterMode.Point;
		bigMap.GetComponent<Renderer>().material.shader = shader1;
	}
	
	/// <summary>
	/// Shows the chosen character material on the left portrait and records the choice for the
	/// current line; ChangeSet2 does the same for the right portrait.
	/// </summary>
	void ChangeSet1(string choice)
	{
		AudioController.Play("Toggle");
		Perso1.GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + choice) as Material;
		dialogPerso1[numiDiag - 1] = choice;
	}
	
	void ChangeSet2(string choice)
	{
		AudioController.Play("Toggle");
		Perso2.GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + choice) as Material;
		dialogPerso2[numiDiag - 1] = choice;
	}
	
	
	/// <summary>
	/// Picks a dialog background: -1 shows the desk and stores dialogLoc 0, while 1 to 4 show the
	/// scrollable big map with that zone's three materials and background and store the same
	/// number.
	/// </summary>
	void GoZone(int numi)
	{
		AudioController.Play("Toggle");
		switch (numi)
		{
			case -1:
				GoZone0.color = Color.white;
				GoZone1.color = new Color(1, 1, 1, 0.2f);
				GoZone2.color = new Color(1, 1, 1, 0.2f);
				GoZone3.color = new Color(1, 1, 1, 0.2f);
				GoZone4.color = new Color(1, 1, 1, 0.2f);
				FondDesk.SetActive(true);
				bigMapScroll.SetActive(false);
				dialogLoc = 0;
				break;
			case 1:
				GoZone0.color = new Color(1, 1, 1, 0.2f);
				GoZone1.color = Color.white;
				GoZone2.color = new Color(1, 1, 1, 0.2f);
				GoZone3.color = new Color(1, 1, 1, 0.2f);
				GoZone4.color = new Color(1, 1, 1, 0.2f);
				FondDesk.SetActive(false);
				bigMapScroll.SetActive(true);
				BigMap1.GetComponent<MeshRenderer>().material = Resources.Load("Materials/bg_map_Zone-I-AHD") as Material;
				BigMap2.GetComponent<MeshRenderer>().material = Resources.Load("Materials/bg_map_Zone-I-BHD") as Material;
				BigMap3.GetComponent<MeshRenderer>().material = Resources.Load("Materials/bg_map_Zone-I-CHD") as Material;
				FondMap1.SetActive(true);
				FondMap2.SetActive(false);
				FondMap3.SetActive(false);
				FondMap4.SetActive(false);
				dialogLoc = 1;
				break;
			case 2:
				GoZone0.color = new Color(1, 1, 1, 0.2f);
				GoZone1.color = new Color(1, 1, 1, 0.2f);
				GoZone2.color = Color.white;
				GoZone3.color = new Color(1, 1, 1, 0.2f);
				GoZone4.color = new Color(1, 1, 1, 0.2f);
				FondDesk.SetActive(false);
				bigMapScroll.SetActive(true);
				BigMap1.GetComponent<MeshRenderer>().material = Resources.Load("Materials/bg_map_Zone-II-AHD") as Material;
				BigMap2.GetComponent<MeshRenderer>().material = Resources.Load("Materials/bg_map_Zone-II-BHD") as Material;
				BigMap3.GetComponent<MeshRenderer>().material = Resources.Load("Materials/bg_map_Zone-II-CHD") as Material;
				FondMap1.SetActive(false);
				FondMap2.SetActive(true);
				FondMap3.SetActive(false);
				FondMap4.SetActive(false);
				dialogLoc = 2;
				break;
			case 3:
				GoZone0.color = new Color(1, 1, 1, 0.2f);
				GoZone1.color = new Color(1, 1, 1, 0.2f);
				GoZone2.color = new Color(1, 1, 1, 0.2f);
				GoZone3.color = Color.white;
				GoZone4.color = new Color(1, 1, 1, 0.2f);
				FondDesk.SetActive(false);
				bigMapScroll.SetActive(true);
				BigMap1.GetComponent<MeshRenderer>().material = Resources.Load("Materials/bg_map_Zone-III-AHD") as Material;
				BigMap2.GetComponent<MeshRenderer>().material = Resources.Load("Materials/bg_map_Zone-III-BHD") as Material;
				BigMap3.GetComponent<MeshRenderer>().material = Resources.Load("Materials/bg_map_Zone-III-CHD") as Material;
				FondMap1.SetActive(false);
				FondMap2.SetActive(false);
				FondMap3.SetActive(true);
				FondMap4.SetActive(false);
				dialogLoc = 3;
				break;
			case 4:
				GoZone0.color = new Color(1, 1, 1, 0.2f);
				GoZone1.color = new Color(1, 1, 1, 0.2f);
				GoZone2.color = new Color(1, 1, 1, 0.2f);
				GoZone3.color = new Color(1, 1, 1, 0.2f);
				GoZone4.color = Color.white;
				FondDesk.SetActive(false);
				bigMapScroll.SetActive(true);
				BigMap1.GetComponent<MeshRenderer>().material = Resources.Load("Materials/bg_map_Zone-IV-AHD") as Material;
				BigMap2.GetComponent<MeshRenderer>().material = Resources.Load("Materials/bg_map_Zone-IV-BHD") as Material;
				BigMap3.GetComponent<MeshRenderer>().material = Resources.Load("Materials/bg_map_Zone-IV-CHD") as Material;
				FondMap1.SetActive(false);
				FondMap2.SetActive(false);
				FondMap3.SetActive(false);
				FondMap4.SetActive(true);
				dialogLoc = 4;
				break;
			
		}
	}
	
	/// <summary>
	/// Packs the open text page into its dialogCampaignTXT slot after cleaning the text with
	/// Correct; map pages are left untouched.
	/// </summary>
	private void ConsolideTXT()
	{
		if (!typeMap)
		{
			if (stateSelect == 1)
			{
				title = Correct(title);
				intro = Correct(intro);
				intro2 = Correct(intro2);
				// Intro slot format: "intro|intro2", split on '|' again by GoLoadCampaign.
				dialogCampaignTXT[0] = intro + "|" + intro2;
			}
			else if (stateSelect == 11)
			{
				end = Correct(end);
				end2 = Correct(end2);
				dialogCampaignTXT[10] = end + "|" + end2;
			}
			else
			{
				// The current scroll value is read here, so it is saved even if the user never
				// changed zone.
				dialogScrollPosi = bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value;
				dialogCampaignTXT[stateSelect - 1] = string.Empty + dialogLoc + "$" + dialogScrollPosi + "$";
				for (int i = 0; i < dialogText.Count; i++)
				{
					dialogText[i] = Correct(dialogText[i]);
					// The slot is rebuilt from scratch each time; with zone 2, scroll 0.5 and two
					// lines it reads "2$0.5$A_B_hi|A_C_bye|".
					dialogCampaignTXT[stateSelect - 1] = dialogCampaignTXT[stateSelect - 1] + dialogPerso1[i] + "_" + dialogPerso2[i] + "_" + dialogText[i] + "|";
				}
			}
		}
	}
	
	private void RestoreTXT()
	{
		if (!typeMap && stateSelect != 11 && stateSelect != 1)
		{
			char[] delimiterChars2 = { '_' };
			char[] delimiterChars3 = { '|' };
			char[] delimiterChars4 = { '$' };
			string[] tresResult;
			string[] resultLevel = dialogCampaignTXT[stateSelect - 1].Split(delimiterChars4);
			dialogLoc = int.Parse(resultLevel[0]);
			dialogScrollPosi = float.Parse(resultLevel[1]);
			tresResult = resultLevel[2].Split(delimiterChars3);
			dialogPerso1.Clear();
			dialogPerso2.Clear();
			dialogText.Clear();
			// Every line ends with '|', so the last split element is empty and is skipped.
			for (int i = 0; i < tresResult.Length - 1; i++)
			{
				// The split is limited to 3 parts, so underscores inside the text stay in the
				// text; character names cannot contain one.
				string[] resultLevel2 = tresResult[i].Split(delimiterChars2, 3);
				dialogPerso1.Add(resultLevel2[0]);
				dialogPerso2.Add(resultLevel2[1]);
				dialogText.Add(resultLevel2[2]);
			}
			numiDiag = 1;
			numiTXT.text = "#" + numiDiag;
			numiTXT.Commit();
		}
	}
	
	/// <summary>
	/// Appends a blank line and moves to it. The new line's characters copy those of the line
	/// indexed by the previous numiDiag, and the left arrow appears because at least two lines
	/// exist.
	/// </summary>
	void AddDialog()
	{
		numiDiag++;
		dialogPerso1.Add(dialogPerso1[numiDiag - 2]);
		dialogPerso2.Add(dialogPerso2[numiDiag - 2]);
		dialogText.Add(string.Empty);
		canvasDialog.text = dialogText[numiDiag - 1];
		DialogLeft.SetActive(true);
		numiTXT.text = "#" + numiDiag;
		numiTXT.Commit();
		numiTXT.text = "#" + numiDiag;
	}
	
	void GoDialogRight()
	{
		AudioController.Play("Slide");
		numiDiag++;
		canvasDialog.text = dialogText[numiDiag - 1];
		Perso1.GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + dialogPerso1[numiDiag - 1]) as Material;
		Perso2.GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + dialogPerso2[numiDiag - 1]) as Material;
		if (numiDiag + 1 > dialogText.Count)
		{
			DialogRight.SetActive(false);
		}
		if (numiDiag <= dialogText.Count)
		{
			DialogLeft.SetActive(true);
		}
		numiTXT.text = "#" + numiDiag;
		numiTXT.Commit();
	}
	
	void GoDialogLeft()
	{
		AudioController.Play("Slide");
		numiDiag--;
		canvasDialog.text = dialogText[numiDiag - 1];
		Perso1.GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + dialogPerso1[numiDiag - 1]) as Material;
		Perso2.GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + dialogPerso2[numiDiag - 1]) as Material;
		if (numiDiag == 1)
		{
			DialogLeft.SetActive(false);
		}
		if (numiDiag < dialogText.Count)
		{
			DialogRight.SetActive(true);
		}
		numiTXT.text = "#" + numiDiag;
		numiTXT.Commit();
	}
	
	/// <summary>
	/// Expects CallFile to have packed the campaign already. An invalid campaign shows an alert for
	/// 3 seconds; otherwise the save panel opens under the modal lock.
	/// </summary>
	void SaveCampaign()
	{
		if (GlobalData.CampaignTXT == "NOTGOOD")
		{
			AudioController.Play("NotGood");
			AlertMessage.SetActive(true);
			Invoke("RemoveMess", 3.0f);
		}
		else
		{
			SaveMenu.SetActive(false);
			GlobalData.questionAsk = true;
			canvasou.SetActive(false);
			myQuestion = (GameObject)Instantiate(Resources.Load("Prefabs/Editor/HoldSaveCampaign") as GameObject, emptyQuestion.transform.position, emptyQuestion.transform.rotation);
			myQuestion.transform.name = "HoldSave";
			myQuestion.transform.parent = emptyQuestion.transform;
		}
	}
	void RemoveMess()
	{
		AlertMessage.SetActive(false);
	}
	
	void RemoveMess2()
	{
		AlertMessage2.SetActive(false);
	}
	
	/// <summary>
	/// Rebuilds the editor from GlobalData.CampaignTXT. Every dialog and map button except the
	/// intro and the first map is dimmed, then each part found in the string lights its button
	/// again.
	/// </summary>
	private void GoLoadCampaign()
	{
		ResetAll();
		stateSelect = 1;
		typeMap = false;
		showTitle.SetActive(true);
		showBigText.SetActive(true);
		dungeonCampaignTXT.Clear();
		dialogCampaignTXT = new string[11];
		
		for (int i = 0; i < 10; i++)
		{
			buttonDialogInside[i + 1].color = new Color(1, 1, 1, 0.2f);
			buttonMapInside[i].color = new Color(1, 1, 1, 0.2f);
			buttonMapTextInside[i].color = new Color(1, 1, 1, 0.2f);
		}
		char[] delimiterChars = { '~' };
		char[] delimiterChars2 = { '|' };
		int dialogsNums;
		string[] resulto;
		// Parts are title, map count, "intro|intro2", "end|end2", map 1, then a dialog and a map
		// for each further map, and an optional trailing dialog.
		resulto = GlobalData.CampaignTXT.Split(delimiterChars);
		title = resulto[0];
		dialogsNums = int.Parse(resulto[1]);
		string[] dialogNULL;
		dialogNULL = resulto[2].Split(delimiterChars2);
		intro = dialogNULL[0];
		if (dialogNULL.Length > 1)
		{
			intro2 = dialogNULL[1];
		}
		dialogNULL = resulto[3].Split(delimiterChars2);
		end = dialogNULL[0];
		if (dialogNULL.Length > 1)
		{
			end2 = dialogNULL[1];
		}
		if (end != string.Empty || end2 != string.Empty)
		{
			buttonDialogInside[10].color = Color.white;
		}
		canvasTitle.text = title;
		canvasBigText.text = intro;
		canvasBigText2.text = intro2;
		buttonMapInside[0].color = Color.white;
		buttonMapTextInside[0].color = Color.white;
		dungeonCampaignTXT.Add(resulto[4]);
		int sumi = 0;
		// Part indexes rise by 2 per pass: with 3 maps, pass 0 reads dialog 5 and map 6, and pass
		// 1 reads dialog 7 and map 8, leaving sumi at 2.
		for (int i = 0; i < dialogsNums - 1; i++)
		{
			dialogCampaignTXT[1 + i] = resulto[5 + i + sumi];
			if (dialogCampaignTXT[1 + i] != string.Empty)
			{
				buttonDialogInside[1 + i].color = Color.white;
			}
			dungeonCampaignTXT.Add(resulto[6 + i + sumi]);
			buttonMapInside[i + 1].color = Color.white;
			buttonMapTextInside[i + 1].color = Color.white;
			sumi++;
		}
		// Continuing the trace, a string longer than 4 + 3 + 2 = 9 parts has a tenth part, the
		// dialog after the last map, stored in slot 3.
		if (resulto.Length > 4 + dialogsNums + sumi)
		{
			dialogCampaignTXT[dialogsNums] = resulto[4 + dialogsNums + sumi];
			buttonDialogInside[dialogsNums].color = Color.white;
		}
	}
	
	/// <summary>
	/// Joins the whole campaign into GlobalData.CampaignTXT, or stores the marker "NOTGOOD" when
	/// there are fewer than two maps or no title; TryCampaign, SaveCampaign and ShowPublish test
	/// for that marker.
	/// </summary>
	private void ConsolidateFullCampaign()
	{
		if (dungeonCampaignTXT.Count < 2 || title == string.Empty)
		{
			GlobalData.CampaignTXT = "NOTGOOD";
		}
		else
		{
			// With two maps the result starts as "T~2~i|i2~e|e2~M1" and the loop adds "~D1~M2".
			GlobalData.CampaignTXT = title + "~" + dungeonCampaignTXT.Count + "~" + intro + "|" + intro2 + "~" + end + "|" + end2 + "~" + dungeonCampaignTXT[0];
			for (int i = 1; i < dungeonCampaignTXT.Count; i++)
			{
				GlobalData.CampaignTXT = GlobalData.CampaignTXT + "~" + dialogCampaignTXT[i] + "~" + dungeonCampaignTXT[i];
			}
			// The slot after the last map's index holds the dialog that follows it, if that page
			// was ever opened.
			if (dialogCampaignTXT[dungeonCampaignTXT.Count] != null)
			{
				GlobalData.CampaignTXT = GlobalData.CampaignTXT + "~" + dialogCampaignTXT[dungeonCampaignTXT.Count];
			}
		}
	}
	
	
	/// <summary>
	/// Publishing needs a named player and a valid campaign. CancelMenuSave closes the save menu,
	/// then the lock is taken again for the publish panel.
	/// </summary>
	private void ShowPublish()
	{
		ConsolideTXT();
		ConsolidateFullCampaign();
		if (GlobalData.PLAYER_NAME != "Guest" && GlobalData.CampaignTXT != "NOTGOOD")
		{
			CancelMenuSave();
			SaveMenu.SetActive(false);
			GlobalData.questionAsk = true;
			canvasou.SetActive(false);
			PublishPanel.SetActive(true);
			emptyTextPublishMapName.Commit();
			textPublishMapName.Commit();
			// The description field defaults to the intro, cut to its first 120 characters.
			if (intro.Length > 120)
			{
				emptyTextPublishMapDescription.text = intro.Substring(0, 120);
				textPublishMapDescription.text = intro.Substring(0, 120);
			}
			else
			{
				emptyTextPublishMapDescription.text = intro;
				textPublishMapDescription.text = intro;
			}
		}
		else
		{
			AlertMessage2.SetActive(true);
			Invoke("RemoveMess2", 3.0f);
			AudioController.Play("NotGood");
		}
	}
	
	/// <summary>
	/// Checks the map name and the description input in order, showing the first error in red. On
	/// success it stores the name and a cleaned comment in GlobalData, then starts PublishThis.
	/// </summary>
	private void PublishValidate()
	{
		string thistext = publishInput.Text;
		if (IsContainSpecialCharacters(textPublishMapName.text))
		{
			infoPublish.color = Color.red;
			infoPublish.text = "No special characters\nallowed in name";
			infoPublish.Commit();
			AudioController.Play("NotGood");
		}
		else if (textPublishMapName.text == string.Empty)
		{
			infoPublish.color = Color.red;
			infoPublish.text = "Empty name";
			infoPublish.Commit();
			AudioController.Play("NotGood");
		}
		else if (thistext.Contains("$"))
		{
			infoPublish.color = Color.red;
			infoPublish.text = "This special character\n$ is not allowed";
			infoPublish.Commit();
			AudioController.Play("NotGood");
		}
		else
		{
			GlobalData.DUNGEON_NAME = textPublishMapName.text;
			thistext = Regex.Replace(thistext, "$", " ");
			// Windows and Unix line breaks both become spaces, so the comment is one paragraph
			// before word wrapping at 45 characters.
			thistext = Regex.Replace(thistext, "\r\n?|\n", " ");
			thistext = GlobalData.WordWrap(thistext, 45); 
			thistext = thistext.Trim();
			GlobalData.DUNGEON_COMMENT = thistext;
			if (GlobalData.PLAYER_NAME != "Guest")
			{
				StartCoroutine(PublishThis());
			} // Fin du if GlobalData.PLAYER_NAME!="Guest"
			else
			{
				infoPublish.color = Color.red;
				infoPublish.text = "Log in your account\nbefore posting";
				infoPublish.Commit();
				AudioController.Play("NotGood");
			}
		}
	}
	
	/// <summary>
	/// First request: sends the creator, name, description, size, tier and a hash as query
	/// parameters, then waits for the reply.
	/// </summary>
	private IEnumerator PublishThis()
	{
		// The MD5 of player name, map name and secretKey goes with the request as the hash
		// parameter.
		string hash = GlobalData.Md5Sum(GlobalData.PLAYER_NAME + textPublishMapName.text + secretKey);
		string post_url = publishURL + "Creator=" + WWW.EscapeURL(GlobalData.PLAYER_NAME) + "&Name=" + WWW.EscapeURL(textPublishMapName.text) + "&Description=" + WWW.EscapeURL(textPublishMapDescription.text) + "&Type=2&Size=" + GlobalData.DUNGEON_SIZE + "&Tier=" + GlobalData.DUNGEON_ZONE + "&hash=" + hash;
		WWW hs_post = new WWW(post_url); 
		infoPublish.color = Color.green;
		infoPublish.text = "Connecting...";
		infoPublish.Commit();
		yield return hs_post;
		string result = hs_post.text;
		// The reply is prefixed with "map_" and becomes the upload tag; a network error or one
		// specific reply counts as failure.
		result = "map_" + result;
		if (hs_post.error != null || result == "map_§bad")
		{
			infoPublish.color = Color.red;
			infoPublish.text = "There was an error:\n" + hs_post.error;
			infoPublish.Commit();
			AudioController.Play("NotGood");
		}
		else if (hs_post.text.Length != 0)
		{
			// An empty reply ends the coroutine with "Connecting..." still shown.
			StartCoroutine(UploadMap(GlobalData.CampaignTXT, result));
		}
	}
	
	/// <summary>
	/// Second request: uploads the campaign string as a text file named after the tag. On success
	/// the panel closes and the lock is released; on failure the error code and message are shown.
	/// </summary>
	public IEnumerator UploadMap(string map, string tag) 
	{
		string myURL = "http://www.mapserver.example/database/ES2.php?webfilename=" + tag + ".txt";
		ES2Web web = new ES2Web(myURL + "&tag=map");
		yield return StartCoroutine(web.Upload<string>(map));
		if (web.isError)
		{
			Debug.LogError(web.errorCode + ":" + web.error);
			infoPublish.color = Color.red;
			infoPublish.text = web.errorCode + ":" + web.error;
			infoPublish.Commit();
			AudioController.Play("NotGood");
		}
		else
		{
			AudioController.Play("HealingTile");
			PublishPanel.SetActive(false);
			GlobalData.questionAsk = false;
			canvasou.SetActive(true);
		}
	}
	
	void ToCancelPublish()
	{
		PublishPanel.SetActive(false);
		GlobalData.questionAsk = false;
		canvasou.SetActive(true);
	}
	
	/// <summary>
	/// True when the string holds any character outside the bracket class; an empty string returns
	/// false, and PublishValidate checks for that separately.
	/// </summary>
	public bool IsContainSpecialCharacters(string stringToCheck)
	{
		Regex regex = new Regex(@"[^A-Za-z0-9 '-.\n]");
		return regex.IsMatch(stringToCheck);
	}
	
	/// <summary>
	/// Prepares GlobalData for a test play: clears all dialog and level slots, then parses
	/// GlobalData.CampaignTXT with the same layout as GoLoadCampaign.
	/// </summary>
	private void PrepareCampaign()
	{
		char[] delimiterChars = { '~' };
		GlobalData.campaignDialogs[0] = string.Empty;
		for (int i = 0; i < 10; i++)
		{
			GlobalData.campaignDialogs[i + 1] = string.Empty;
			GlobalData.campaignLevels[i] = string.Empty;
			GlobalData.campaignPosi = 0;
			GlobalData.campaignLenght = 2;
		}
		string[] result;
		result = GlobalData.CampaignTXT.Split(delimiterChars);
		GlobalData.campaignTitle = result[0];
		GlobalData.campaignLenght = int.Parse(result[1]);
		GlobalData.campaignDialogs[0] = result[2];
		GlobalData.campaignDialogs[10] = result[3];
		GlobalData.campaignLevels[0] = result[4];
		GlobalData.dungeonLayersTXT = GlobalData.campaignLevels[0];
		// Each level is put into dungeonLayersTXT and saved under CampaignMap1, CampaignMap2 and
		// so on, matching its 1-based position.
		SaveLevel.SaveLevelToPrefs("CampaignMap1");
		LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT,
										LevelData.dataTilesLayer,
										LevelData.dataSpecialTilesLayer,
										LevelData.dataRandomLayer,
										LevelData.dataObjectsLayer);
		int sumi = 0;
		// The same index trace as in GoLoadCampaign: parts 5 and 6, then 7 and 8, and so on.
		for (int i = 0; i < GlobalData.campaignLenght - 1; i++)
		{
			GlobalData.campaignDialogs[1 + i] = result[5 + i + sumi];
			GlobalData.campaignLevels[i + 1] = result[6 + i + sumi];
			GlobalData.dungeonLayersTXT = GlobalData.campaignLevels[i + 1];
			SaveLevel.SaveLevelToPrefs("CampaignMap" + (i + 2));
			sumi++;
		}
		if (result.Length > 4 + GlobalData.campaignLenght + sumi)
		{
			GlobalData.campaignDialogs[GlobalData.campaignLenght] = result[4 + GlobalData.campaignLenght + sumi];
		}
	}
	/// <summary>
	/// Packs the campaign as CallFile does, then asks whether to erase it while holding the modal
	/// lock.
	/// </summary>
	private void TrashClick()
	{
		Dialog(1);
		ConsolideTXT();
		ConsolidateFullCampaign();
		AudioController.Play("Trash");
		TrashQuestion.SetActive(true);
		ResetAll();
		GlobalData.questionAsk = true;
	}
	
	/// <summary>
	/// Clears the stored campaign and reloads this editor scene, so Start begins from an empty
	/// campaign.
	/// </summary>
	private void EraseYes()
	{
		GlobalData.questionAsk = false;
		AudioController.Play("Click");
		GlobalData.CampaignTXT = string.Empty;
		GlobalData.reInitEditorCampaign = false;
		Application.LoadLevel("CampaignEditor");
	}
	
	/// <summary>
	/// Closes the question, releases the lock and returns to the intro page.
	/// </summary>
	private void EraseNo()
	{
		GlobalData.questionAsk = false;
		TrashQuestion.SetActive(false);
		AudioController.Play("SubClick");
		Dialog(1);
	}

}
