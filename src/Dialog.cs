/*
 * Runs the story screen shown between campaign levels, with text drawn from
 * GlobalData.campaignDialogs. At position 0 it shows an intro book whose two pages are split on
 * '|'. Between levels it parses the dialogue stored for the current position with RestoreTXT and
 * pages through it with GoNext or GoSkip. After the last level it plays the final dialogue, then
 * the closing book at index 10, then the victory prefab with a reward check. StartLevel advances
 * GlobalData.campaignPosi and loads the dungeon scene. RestoreTXT must fill the three parallel
 * lists before ShowDialog reads them.
 */
using UnityEngine;

//These “using” commands gives us access to other software created by Unity that we will need to run certain functions
using UnityEngine.UI;
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;

//This is the declaration of our script.
//You can see the very similar looking names on the top.
//This needs to be the same as the file name! If it isn't, it can't run.
public class Dialog : MonoBehaviour {
	public GameObject bigMapScroll;
	public GameObject FondMenu;
	public GameObject Perso1;
	public GameObject Perso2;
	public GameObject BigMap1;
	public GameObject BigMap2;
	public GameObject BigMap3;
	public GameObject questionPlace;
	public GameObject BackEditor;
	public GameObject ShowReward;
	public GameObject FondDesk;
	public GameObject FondMap1;
	public GameObject FondMap2;
	public GameObject FondMap3;
	public GameObject FondMap4;
	public GameObject camUI;
	public GameObject LoadingTXT;
	
	public GameObject Skip;
	public GameObject Next;
	public GameObject Startou;
	public GameObject TitleLoc;

	
	/// <summary>
	/// 0 while the intro book is open, 10 while the closing book is open, 1 otherwise; GoStart
	/// reads it to choose between victory and the next level.
	/// </summary>
	private int stateSelect;
	private int posidiag;
	private bool typeMap;
	public tk2dTextMesh showTitle;
	public GameObject showBigText;
	public GameObject showBook;
	public GameObject showDialog;
	public Text BigText;
	public Text BigText2;
	public Text DialogText;
	private string title;
	private string intro;
	private string end;
	private string intro2;
	private string end2;
	private string[] dialog;
	private GameObject myQuestion;
	
	/// <summary>
	/// True while WaitForKeyUp waits for Cancel to be released, so holding the key triggers only
	/// one skip.
	/// </summary>
	private bool cantHitKey;
	private bool dialogActive;
	/// <summary>
	/// Scroll value read by RestoreTXT and pushed into the map scroll area whenever a map zone is
	/// shown.
	/// </summary>
	private float dialogScrollPosi;
	/// <summary>
	/// 0 means the desk background and 1 to 4 a map zone; it is set by RestoreTXT from the stored
	/// text and by GoZone.
	/// </summary>
	private int dialogLoc;
	/// <summary>
	/// These three lists are parallel: one index holds the left portrait, the right portrait and
	/// the text of the same page.
	/// </summary>
	private List<string> dialogText;
	private List<string> dialogPerso1;
	private List<string> dialogPerso2;
	/// <summary>
	/// Current page as a 1-based number; the list index is always numiDiag-1.
	/// </summary>
	private int numiDiag;


	
	// Use this for initialization
	void Start () {
		// On screens wider than 1440 pixels, auto scaling is turned off on the UI camera's first
		// resolution override.
		if(Screen.width>1440) camUI.GetComponent<tk2dCamera>().resolutionOverride[0].autoScaleMode=tk2dCameraResolutionOverride.AutoScaleMode.None;

		numiDiag=1;
		dialogActive=false;
		dialogScrollPosi=0;
		dialogLoc=0;
		dialogText = new List<string>();
		dialogPerso1 = new List<string>();
		dialogPerso2 = new List<string>();
		
		cantHitKey=false;
		if(GlobalData.GameMode=="EDITOR") BackEditor.SetActive(true);
		title = string.Empty;
		intro = string.Empty;
		end = string.Empty;
		intro2 = string.Empty;
		end2 = string.Empty;
		
		GlobalData.questionAsk=false;
		stateSelect=1;
		typeMap=false;
		
		AudioController.PlayMusic("MusicSelect");
		
		AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
		AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);
		
		Cursor.visible=true;
		showTitle.text=GlobalData.campaignTitle;
		showTitle.Commit();
		char[] delimitate = {'|'};
		bigMapScroll.SetActive(false);

		string[] temp;
		// Position 0 is before the first level; a position equal to campaignLenght is after the
		// last level; anything else is between levels.
		if(GlobalData.campaignPosi==0){
			TitleLoc.transform.localPosition=new Vector3(0,-40,-5);
			showBigText.SetActive(true);
			// The first part fills the left page; the right page stays empty unless the text
			// contains a '|'.
			temp=GlobalData.campaignDialogs[0].Split(delimitate);
			stateSelect=0;
			intro = temp[0];
			if (temp.Length > 1) {
				intro2 = temp[1];
			}
			BigText.text=intro;
			BigText2.text=intro2;
			Startou.SetActive(true);
			showBook.SetActive(true);
		} else if(GlobalData.campaignPosi==GlobalData.campaignLenght){
			// After the last level, the final dialogue is shown if it is non-empty, otherwise the
			// closing book at index 10, otherwise victory straight away.
			if(GlobalData.campaignDialogs[GlobalData.campaignLenght]!=string.Empty){
				TitleLoc.transform.localPosition=new Vector3(0,-80,-5);
				RestoreTXT(GlobalData.campaignDialogs[GlobalData.campaignPosi]);
				ShowDialog(numiDiag-1);
				// A one-page dialogue hides Skip, since Next already ends it.
				if(dialogText.Count>1){
					Next.SetActive(true);
					Skip.SetActive(true);
					Startou.SetActive(false);
				} else {
					Next.SetActive(true);
					Skip.SetActive(false);
					Startou.SetActive(false);
				}
			} else if(GlobalData.campaignDialogs[10]!=string.Empty){
				TitleLoc.transform.localPosition=new Vector3(0,-40,-5);
				showBigText.SetActive(true);
				showBook.SetActive(true);
				temp=GlobalData.campaignDialogs[10].Split(delimitate);
				stateSelect=10;
				end = temp[0];
				if (temp.Length > 1) {
					end2 = temp[1];
				}
				BigText.text=end;
				BigText2.text=end2;
				Startou.SetActive(true);
			} else {
				TitleLoc.transform.localPosition=new Vector3(0,-80,-5);
				AudioController.Play("Victory");
				GameObject temp2=Instantiate (Resources.Load("Prefabs/UI/VictoryCampaign"), questionPlace.transform.position, transform.rotation) as GameObject;
				testReward();
			}
		} else {
			TitleLoc.transform.localPosition=new Vector3(0,-80,-5);
			RestoreTXT(GlobalData.campaignDialogs[GlobalData.campaignPosi]);
			ShowDialog(numiDiag-1);
			if(dialogText.Count>1){
				Next.SetActive(true);
				Skip.SetActive(true);
				Startou.SetActive(false);
			} else {
				Startou.SetActive(false);
				Next.SetActive(true);
				Skip.SetActive(false);
			}
		}
		
		
		
	}//End Start
	
	// Update is called once per frame
	void Update () {
		KeysTest();
	}//End Update



	/// <summary>
	/// Takes a 0-based page index. ChangeSet1 and ChangeSet2 write to numiDiag-1, not posi, so
	/// callers keep posi equal to numiDiag-1.
	/// </summary>
	void ShowDialog(int posi) {
		TitleLoc.transform.localPosition=new Vector3(0,-80,-5);
		Perso1.SetActive(true);
		Perso2.SetActive(true);
		showDialog.SetActive(true);
		FondMenu.SetActive(true);
		ChangeSet1(dialogPerso1[posi]);
		ChangeSet2(dialogPerso2[posi]);
		DialogText.text=dialogText[posi];
		// Restores the background stored with the dialogue. Cases 1 to 4 set the scroll value
		// before GoZone shows the map; any other value leaves the background as it is.
		switch(dialogLoc){
			case 0:
			GoZone(-1);
			break;
			case 1:
			FondDesk.SetActive(false);
			bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value=dialogScrollPosi;
			GoZone(1);
			break;
			case 2:
			FondDesk.SetActive(false);
			bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value=dialogScrollPosi;
			GoZone(2);
			break;
			case 3:
			FondDesk.SetActive(false);
			bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value=dialogScrollPosi;
			GoZone(3);
			break;
			case 4:
			FondDesk.SetActive(false);
			bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value=dialogScrollPosi;
			GoZone(4);
			break;
		}
		Next.SetActive(true);
		// With three pages, Skip shows on posi 0 and 1; at posi 2, 2+1 equals Count, so Skip is
		// hidden.
		if(dialogText.Count>1) Skip.SetActive(true);
		if(posi+1==dialogText.Count){
			Skip.SetActive(false);
		}
		
		
	}//End ShowDialog
	
	
	/// <summary>
	/// Hides the dialogue, book and map layers, brings back the desk, blanks both portraits and
	/// returns to page 1. The victory branches call it just before placing the victory prefab.
	/// </summary>
	void ResetAll(){
		dialogActive=false;
		numiDiag=1;
		showBook.SetActive(false);
		bigMapScroll.SetActive(false);
		showDialog.SetActive(false);
		FondMenu.SetActive(false);
		FondDesk.SetActive(true);
		showBigText.SetActive(false);
		Skip.SetActive(false);
		Next.SetActive(false);
		Startou.SetActive(false);
		Perso1.GetComponent<MeshRenderer>().material=Resources.Load("Materials/EMPTY") as Material;
		Perso2.GetComponent<MeshRenderer>().material=Resources.Load("Materials/EMPTY") as Material;
		
	}//End ResetAll


	/// <summary>
	/// Static, so other scripts can call it: it destroys the first object found by that name and
	/// clears questionAsk.
	/// </summary>
	public static void CancelMenu(string menuName){
		AudioController.Play("SubClick");
		GameObject go = GameObject.Find(menuName);
		Destroy(go);
		GlobalData.questionAsk=false;
	}//End CancelMenu
	
	/// <summary>
	/// Cancel acts as Skip. Because GetButton stays true every frame the key is held, the
	/// cantHitKey guard and the coroutine limit it to one skip per press.
	/// </summary>
	void KeysTest(){
		if(Input.GetButton("Cancel")){
			if(!cantHitKey){
				GoSkip();
				StartCoroutine(WaitForKeyUp("Cancel"));
			}//End can hit
		}//End Cancel
	}//End keyTest
	
	void GoSkip(){
		AudioController.Play("Toggle");
		char[] delimitate = {'|'};
		// Skipping the final dialogue goes to the ending book when one exists, or to victory when
		// it does not. Otherwise it starts the next level.
		if(GlobalData.campaignPosi==GlobalData.campaignLenght && GlobalData.campaignDialogs[10]!=string.Empty){
			bigMapScroll.SetActive(false);
			showDialog.SetActive(false);
			FondMenu.SetActive(false);
			FondDesk.SetActive(true);
			Startou.SetActive(true);
			Next.SetActive(false);
			Skip.SetActive(false);
			showBigText.SetActive(true);
			showBook.SetActive(true);
			string[] temp2=GlobalData.campaignDialogs[10].Split(delimitate);
			stateSelect=10;
			end = temp2[0];
			if (temp2.Length > 1) {
				end2 = temp2[1];
			}
			BigText.text=end;
			BigText2.text=end2;
		} else if(GlobalData.campaignPosi==GlobalData.campaignLenght){
			ResetAll();
			TitleLoc.transform.localPosition = new Vector3(0, -80, -5);
			AudioController.Play("Victory");
			GameObject temp2 = Instantiate(Resources.Load("Prefabs/UI/VictoryCampaign"), questionPlace.transform.position, transform.rotation) as GameObject;
			testReward();
		} else {
			StartLevel();
		}
	}//End GoSkip
	
	/// <summary>
	/// Moves forward one page while pages remain. With Count 3, numiDiag goes 1 to 2 (index 1),
	/// then 2 to 3 (index 2); on the next press it takes the end branch, which matches GoSkip.
	/// </summary>
	void GoNext(){
		AudioController.Play("Slide");
		char[] delimitate = {'|'};
		if(numiDiag<dialogText.Count){
			TitleLoc.transform.localPosition=new Vector3(0,-80,-5);
			numiDiag++;
			ShowDialog(numiDiag-1);
		} else {
			if(GlobalData.campaignPosi==GlobalData.campaignLenght && GlobalData.campaignDialogs[10]!=string.Empty){
				TitleLoc.transform.localPosition=new Vector3(0,-40,-5);
				bigMapScroll.SetActive(false);
				showDialog.SetActive(false);
				FondMenu.SetActive(false);
				FondDesk.SetActive(true);
				Startou.SetActive(true);
				Next.SetActive(false);
				Skip.SetActive(false);
				showBigText.SetActive(true);
				showBook.SetActive(true);
				string[] temp2=GlobalData.campaignDialogs[10].Split(delimitate);
				stateSelect=10;
				end = temp2[0];
				if (temp2.Length > 1) {
					end2 = temp2[1];
				}
				BigText.text=end;
				BigText2.text=end2;
			} else {
				if (GlobalData.campaignPosi == GlobalData.campaignLenght) {
					ResetAll();
					TitleLoc.transform.localPosition = new Vector3(0, -80, -5);
					AudioController.Play("Victory");
					GameObject temp2 = Instantiate(Resources.Load("Prefabs/UI/VictoryCampaign"), questionPlace.transform.position, transform.rotation) as GameObject;
					testReward();
				} else {
					StartLevel();
				}//End test
			}//End Test
		}//End Test
	}//End GoNext
	

	/// <summary>
	/// Sets the guard, then yields one frame at a time until GetButtonUp reports the release, then
	/// clears it.
	/// </summary>
	IEnumerator WaitForKeyUp(string hitkey){
		cantHitKey=true;
		do{
			yield return null;
		} while (!Input.GetButtonUp(hitkey));
		cantHitKey=false;
	}//End WaitForKeyUp
	
	
	/// <summary>
	/// "HERO" and "HEROb" become a material name built from PLAYER_CLASSNUM 0 to 4 and gender. Any
	/// gender other than "Male" gives the F form; class 2 female with "HEROb" gives "PLAY3Fb".
	/// Other names, or class numbers outside 0 to 4, pass through unchanged.
	/// </summary>
	void ChangeSet1(string choice){
		AudioController.Play("Toggle");
		if(choice=="HERO"){
			if(GlobalData.PLAYER_GENDER=="Male"){
				switch(GlobalData.PLAYER_CLASSNUM){
					case 0:
					choice="PLAY1M";
					break;
					case 1:
					choice="PLAY2M";
					break;
					case 2:
					choice="PLAY3M";
					break;
					case 3:
					choice="PLAY4M";
					break;
					case 4:
					choice="PLAY5M";
					break;
				}//End Class
			} else {
				switch(GlobalData.PLAYER_CLASSNUM){
					case 0:
					choice="PLAY1F";
					break;
					case 1:
					choice="PLAY2F";
					break;
					case 2:
					choice="PLAY3F";
					break;
					case 3:
					choice="PLAY4F";
					break;
					case 4:
					choice="PLAY5F";
					break;
				}//End Class
			}//End Male
		} else if(choice=="HEROb"){
			if(GlobalData.PLAYER_GENDER=="Male"){
				switch(GlobalData.PLAYER_CLASSNUM){
					case 0:
					choice="PLAY1Mb";
					break;
					case 1:
					choice="PLAY2Mb";
					break;
					case 2:
					choice="PLAY3Mb";
					break;
					case 3:
					choice="PLAY4Mb";
					break;
					case 4:
					choice="PLAY5Mb";
					break;
				}//End Class
			} else {
				switch(GlobalData.PLAYER_CLASSNUM){
					case 0:
					choice="PLAY1Fb";
					break;
					case 1:
					choice="PLAY2Fb";
					break;
					case 2:
					choice="PLAY3Fb";
					break;
					case 3:
					choice="PLAY4Fb";
					break;
					case 4:
					choice="PLAY5Fb";
					break;
				}//End Class
			}//End Male
		}
		Perso1.GetComponent<MeshRenderer>().material=Resources.Load("Materials/"+choice) as Material;
		// The resolved name is written back into the list, so a later visit to this page finds the
		// concrete name.
		dialogPerso1[numiDiag-1]=choice;
		
	}//End ChangeSet1
	
	/// <summary>
	/// Same mapping as ChangeSet1, but for the right portrait and dialogPerso2.
	/// </summary>
	void ChangeSet2(string choice){
		AudioController.Play("Toggle");
		if(choice=="HERO"){
			if(GlobalData.PLAYER_GENDER=="Male"){
				switch(GlobalData.PLAYER_CLASSNUM){
					case 0:
					choice="PLAY1M";
					break;
					case 1:
					choice="PLAY2M";
					break;
					case 2:
					choice="PLAY3M";
					break;
					case 3:
					choice="PLAY4M";
					break;
					case 4:
					choice="PLAY5M";
					break;
				}//End Class
			} else {
				switch(GlobalData.PLAYER_CLASSNUM){
					case 0:
					choice="PLAY1F";
					break;
					case 1:
					choice="PLAY2F";
					break;
					case 2:
					choice="PLAY3F";
					break;
					case 3:
					choice="PLAY4F";
					break;
					case 4:
					choice="PLAY5F";
					break;
				}//End Class
			}//End Male
		} else if(choice=="HEROb"){
			if(GlobalData.PLAYER_GENDER=="Male"){
				switch(GlobalData.PLAYER_CLASSNUM){
					case 0:
					choice="PLAY1Mb";
					break;
					case 1:
					choice="PLAY2Mb";
					break;
					case 2:
					choice="PLAY3Mb";
					break;
					case 3:
					choice="PLAY4Mb";
					break;
					case 4:
					choice="PLAY5Mb";
					break;
				}//End Class
			} else {
				switch(GlobalData.PLAYER_CLASSNUM){
					case 0:
					choice="PLAY1Fb";
					break;
					case 1:
					choice="PLAY2Fb";
					break;
					case 2:
					choice="PLAY3Fb";
					break;
					case 3:
					choice="PLAY4Fb";
					break;
					case 4:
					choice="PLAY5Fb";
					break;
				}//End Class
			}//End Male
		}
		
		Perso2.GetComponent<MeshRenderer>().material=Resources.Load("Materials/"+choice) as Material;
		dialogPerso2[numiDiag-1]=choice;
		
	}//End ChangeSet2
	
	/// <summary>
	/// -1 shows the desk. 1 to 4 load the three map strips of that zone and show only the matching
	/// FondMap. Both record dialogLoc; any other value changes nothing.
	/// </summary>
	void GoZone(int numi){
		AudioController.Play("Toggle");
		switch(numi){
			case -1:
			FondDesk.SetActive(true);
			bigMapScroll.SetActive(false);
			dialogLoc=0;
			break;
			case 1:
			FondDesk.SetActive(false);
			bigMapScroll.SetActive(true);
			BigMap1.GetComponent<MeshRenderer>().material=Resources.Load("Materials/bg_map_Zone-I-AHD") as Material;
			BigMap2.GetComponent<MeshRenderer>().material=Resources.Load("Materials/bg_map_Zone-I-BHD") as Material;
			BigMap3.GetComponent<MeshRenderer>().material=Resources.Load("Materials/bg_map_Zone-I-CHD") as Material;
			FondMap1.SetActive(true);
			FondMap2.SetActive(false);
			FondMap3.SetActive(false);
			FondMap4.SetActive(false);
			dialogLoc=1;
			break;
			case 2:
			FondDesk.SetActive(false);
			bigMapScroll.SetActive(true);
			BigMap1.GetComponent<MeshRenderer>().material=Resources.Load("Materials/bg_map_Zone-II-AHD") as Material;
			BigMap2.GetComponent<MeshRenderer>().material=Resources.Load("Materials/bg_map_Zone-II-BHD") as Material;
			BigMap3.GetComponent<MeshRenderer>().material=Resources.Load("Materials/bg_map_Zone-II-CHD") as Material;
			FondMap1.SetActive(false);
			FondMap2.SetActive(true);
			FondMap3.SetActive(false);
			FondMap4.SetActive(false);
			dialogLoc=2;
			break;
			case 3:
			FondDesk.SetActive(false);
			bigMapScroll.SetActive(true);
			BigMap1.GetComponent<MeshRenderer>().material=Resources.Load("Materials/bg_map_Zone-III-AHD") as Material;
			BigMap2.GetComponent<MeshRenderer>().material=Resources.Load("Materials/bg_map_Zone-III-BHD") as Material;
			BigMap3.GetComponent<MeshRenderer>().material=Resources.Load("Materials/bg_map_Zone-III-CHD") as Material;
			FondMap1.SetActive(false);
			FondMap2.SetActive(false);
			FondMap3.SetActive(true);
			FondMap4.SetActive(false);
			dialogLoc=3;
			break;
			case 4:
			FondDesk.SetActive(false);
			bigMapScroll.SetActive(true);
			BigMap1.GetComponent<MeshRenderer>().material=Resources.Load("Materials/bg_map_Zone-IV-AHD") as Material;
			BigMap2.GetComponent<MeshRenderer>().material=Resources.Load("Materials/bg_map_Zone-IV-BHD") as Material;
			BigMap3.GetComponent<MeshRenderer>().material=Resources.Load("Materials/bg_map_Zone-IV-CHD") as Material;
			FondMap1.SetActive(false);
			FondMap2.SetActive(false);
			FondMap3.SetActive(false);
			FondMap4.SetActive(true);
			dialogLoc=4;
			break;
		}
	}//End GoZone
	
	
	/// <summary>
	/// Expects "loc$scroll$entries", where every entry is "left_right_text" followed by '|'. For
	/// example, "2$0.5$HERO_KING_Hi|KING_HERO_Bye|" gives zone 2, scroll 0.5 and two pages.
	/// </summary>
	void RestoreTXT(string dialogCampaignTXT) {
		char[] delimitatedata = {'_'};
		char[] delimitatedata2 = {'|'};
		char[] delimitatedata3 = {'$'};
		
		string[] mylige = dialogCampaignTXT.Split(delimitatedata3);
		dialogLoc=int.Parse(mylige[0]);
		dialogScrollPosi=float.Parse(mylige[1]);
		string[] ldata = mylige[2].Split(delimitatedata2);
		string[] ldata2;
		dialogPerso1.Clear();
		dialogPerso2.Clear();
		dialogText.Clear();
		// Stopping at Length-1 drops the piece after the final '|'. Only the first two '_' split an
		// entry, so the text keeps its own '_'.
		for (int i = 0; i < ldata.Length-1; i++) {
			ldata2 = ldata[i].Split(delimitatedata, 3);
			dialogPerso1.Add(ldata2[0]);
			dialogPerso2.Add(ldata2[1]);
			dialogText.Add(ldata2[2]);
		}//End creation
		// Parsing replaces the whole dialogue, so paging starts over from the first page.
		numiDiag=1;
	}//End Restore
	
	
	void removeBadChar(string toCheck){
		toCheck = Regex.Replace( toCheck, @"~@$|_", " " );
	}//End removebadchar
	
	/// <summary>
	/// campaignPosi is raised first, so the level text comes from index posi-1 and the scene name
	/// uses the new value. From position 0 this loads campaignLevels[0] as "CampaignMap1".
	/// </summary>
	void StartLevel() {
		LoadingTXT.SetActive(true);
		GlobalData.GameState="CAMPAIGN";
		GlobalData.DUNGEON_MODE=4;
		GlobalData.campaignPosi++;
		GlobalData.loadbackCampaign=false;
		GlobalData.dungeonLayersTXT=GlobalData.campaignLevels[GlobalData.campaignPosi-1];
		GlobalData.levelToLoad="CampaignMap"+GlobalData.campaignPosi;
		// Fills the LevelData layer arrays from the level text before the scene load.
		LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);

		// The first level marks a new campaign game; later levels mark a continuation to the next
		// level.
		if(GlobalData.campaignPosi==1){
			GlobalData.loadbackCampaign=false;
			GlobalData.newCampaignGame=true;
			GlobalData.ReloadSavePointCAMPAIGN=false;
			GlobalData.nextCampaignLevel=false;
		} else {
			GlobalData.loadbackCampaign=false;
			GlobalData.newCampaignGame=false;
			GlobalData.ReloadSavePointCAMPAIGN=false;
			GlobalData.nextCampaignLevel=true;
		}
		GlobalData.restartCampaignLevel=false;
		Application.LoadLevel("DungeonBoardCAMPAIGN");
	}//End StartLevel

	/// <summary>
	/// Start button of the book: from the closing book (state 10) it shows victory, from the intro
	/// book it loads the first level.
	/// </summary>
	void GoStart(){
		if(stateSelect==10){
			ResetAll();
			AudioController.Play("Victory");
			GameObject temp2=Instantiate (Resources.Load("Prefabs/UI/VictoryCampaign"), questionPlace.transform.position, transform.rotation) as GameObject;
			testReward();
		} else {
			StartLevel();
		}
	}//End GoStart
	
	
	void GoBackEditor(){
		AudioController.Play("SubClick");
		// The flag is set before the scene load so the editor scene can see it.
		GlobalData.reInitEditorCampaign=true;
		Application.LoadLevel("CampaignEditor");
	}//End GoBackEditor
	
	/// <summary>
	/// officialDone moves up one step only when isOfficial is the next number: with done 1 and
	/// isOfficial 2 it becomes 2 and the reward shows, but replaying campaign 1 shows nothing.
	/// isOfficial -1 skips the check.
	/// </summary>
	void testReward() {
		if(GlobalData.isOfficial!=-1){
			if(GlobalData.officialDone==0 && GlobalData.isOfficial==1){
				GlobalData.officialDone=1;
				ShowReward.SetActive(true);
			} else if(GlobalData.officialDone==1 && GlobalData.isOfficial==2){
				GlobalData.officialDone=2;
				ShowReward.SetActive(true);
			} else if(GlobalData.officialDone==2 && GlobalData.isOfficial==3){
				GlobalData.officialDone=3;
				ShowReward.SetActive(true);
			}
		}//End official
	}//End reward
	
}//End Class
