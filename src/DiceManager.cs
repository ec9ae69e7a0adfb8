/*
 * Runs the scene where the player picks a character class and fills two dice-set slots from a grid
 * of dice tiles, keeping the choices in GlobalData.playerDiceSet. For each class column,
 * playerDiceSet uses slots 0 and 1 for the two chosen dice and slot 2 for the die being previewed.
 * Start syncs audio, camera and class pickers with GlobalData and calls InitData, which loads
 * prefabs and builds the grid through ShowOwnedDice. Each tile's tk2dButtonOriginal is pointed at
 * diceManager with a message option that DiceChoose later turns back into a die id. InitSet2,
 * InitPouch1/2 and ShowChosenSet read the slots, so a slot must be written before they run. A
 * class pick calls ReinitAll, which rebuilds the whole grid, and StartRPG or Back leaves the
 * scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiceManager : MonoBehaviour

{
/// <summary>
/// textIntro is shown while neither set slot holds a die and textIntro2 while exactly one does;
/// ClearSet and DiceChoose switch between them as slots fill and empty.
/// </summary>
public GameObject textIntro;
public GameObject textIntro2;
public GameObject textStart;
public GameObject buttonStart;
public GameObject ChosenSet1;
public GameObject ChosenSet2;
public GameObject holderSet1;
public GameObject holderSet2;
	/// <summary>
	/// The last die id picked through DiceChoose, after its decrement; Start sets it to -1 before
	/// any pick.
	/// </summary>
	private int diceShowned;
public GameObject WarriorSelect;
public GameObject ArcherSelect;
public GameObject PriestSelect;
public GameObject MageSelect;
public GameObject ThiefSelect;
public GameObject ArcherOff;
public GameObject PriestOff;
public GameObject MageOff;
public GameObject ThiefOff;
/// <summary>
/// Markers placed 32 units left of and 35 units below the local position of the tile whose die
/// fills set slot 0 (miniCancel1) or slot 1 (miniCancel2).
/// </summary>
public GameObject miniCancel1;
public GameObject miniCancel2;
public GameObject buttonSet1;
public GameObject buttonSet2;
public GameObject playerMale;
public GameObject playerFemale;
/// <summary>
/// Six face previews each for the damage and the effect die shown in the detail panel. In face
/// order 0 to 5, InitSet2 writes the rarity frame into child sprite 2 and the face symbol into
/// child sprite 3.
/// </summary>
public GameObject []miniSet2Damage=new GameObject[6];
public GameObject []miniSet2Effect=new GameObject[6];

public GameObject diceSet2Contain;
public GameObject bigDice2;
public GameObject camUI;
/// <summary>
/// Detail prefab instance currently parented under bigDetail2. InitSet2 and ToggleMini2 destroy the
/// old one before creating a new one, so only one is ever attached.
/// </summary>
private GameObject actualDetail;
private GameObject actualDetail2;
public GameObject diceLoc;
public GameObject diceManager;
public GameObject contentLoc;
public GameObject set2Pad;
public GameObject set2NumberTxt;
public GameObject set2TypeTxt;
public GameObject set2RarityTxt;
/// <summary>
/// The face button last opened by ToggleMini2, or -1 while the big die view is closed; pressing the
/// same button a second time closes the view.
/// </summary>
private int lastButtonSelect1;
private int lastButtonSelect2;
public GameObject bigFond2;
public GameObject bigEffect2;
public GameObject bigRarity2;
private Texture text1;
private Texture text2;
private Texture text3;
private Texture text4;
public GameObject bigDetail2;
/// <summary>
/// InitDiceBag textures dice[0] and dice[1]. InitDiceSelect textures dice[2] and dice[3] as the
/// damage and effect die of the set in the detail panel, and this pair is hidden while the big die
/// face view is open.
/// </summary>
public GameObject []dice=new GameObject[4];
private tk2dSprite[] dice1Sprites;
private tk2dSprite[] dice2Sprites;
private GameObject diceChoose;
private GameObject diceNew;

/// <summary>
/// Every grid tile created by ShowOwnedDice, in creation order. aPlacer[0] is the first tile of the
/// rarity 0 pass and serves as the marker anchor when set slot 0 holds 0. ReinitAll destroys and
/// empties the list before it rebuilds.
/// </summary>
private List<GameObject> aPlacer=new List<GameObject>();

/// <summary>
/// Class index 0 to 4 shown by the pickers. ReinitAll and InitData keep it equal to
/// GlobalData.PLAYER_CLASSNUM, so methods that index playerDiceSet by either value read the same
/// class column.
/// </summary>
private int classSelected;
/// <summary>
/// Figure sprite ids indexed by class 0 to 4, for playerMale and playerFemale respectively.
/// </summary>
private int[] numIDMale={6,8,5,4,9};
private int[] numIDFemale={1,3,7,0,2};

private string type;
private int typeNumber;
private string rarityTxt;
private int rarityNum;
private int rarity;

/// <summary>
/// InitData fills these with prefabs Damage1 to Damage10 and Effect1 to Effect40, so a 1-based face
/// value v from damageDice or effectDice selects index v-1.
/// </summary>
private GameObject[] dataDetailsDamages = new GameObject[10];
private GameObject[] dataDetailsEffects = new GameObject[40];

	
	
	/// <summary>
	/// Rarity frame sprite ids indexed by rarity 0 to 3.
	/// </summary>
	private int[] numIDRarity={68,65,64,66};
		/// <summary>
		/// Big-die background: index 0 is used for damage faces and index 1 for effect faces in
		/// ToggleMini2.
		/// </summary>
		private int[] numIDFond={12,13};
	/// <summary>
	/// Damage symbol sprite ids; a damageDice value from 1 to 10 is reduced by one to index these
	/// ten entries.
	/// </summary>
	private int[] numIDSymbolDamage={5,4,2,6,1,3,7,0,10,8};
	  /// <summary>
	  /// Effect symbol sprite ids; an effectDice value from 1 to 40 is reduced by one to index
	  /// these forty entries.
	  /// </summary>
	  private int[] numIDSymbolEffect={22,28, 25, 18, 15,
			  32, 27, 29, 70, 21,
			  20, 19, 31, 14, 23,
			  24, 16, 30, 26, 17,

			  56, 52, 49, 53, 54,
			  59, 43, 55, 45, 46,
			  48, 61, 57, 47, 51,
			  44, 58, 62, 50, 60
	  };
		/// <summary>
		/// Pad and tile-square sprite ids, both indexed by the typeNumber that SetTxt derives from
		/// a die's class string.
		/// </summary>
		private int[] numIDPadType={15,5,25,32,7,16};
		private int[] numIDSquareType={15,5,25,32,7,16};
	
	  
	    /// <summary>
	    /// Scratch values shared by InitSet2, ToggleMini2, ShowOwnedDice and ShowChosenSet. Each
	    /// method sets them from the die it is drawing just before using them, so they carry no
	    /// meaning between calls.
	    /// </summary>
	    private int dieDamageNumber;
    private int dieEffectNumber;
		private int dieRarity;
	
		/// <summary>
		/// Scratch references to the tile or chosen-set object currently being filled in.
		/// </summary>
		private tk2dButtonOriginal findButton;
		private tk2dTextMesh findTxt;
    	private tk2dSprite []findSquare;
		/// <summary>
		/// GlobalData.PLAYER_CLASSNUM as it was when the scene opened. ReinitAll overwrites that
		/// global on every class pick, and Back restores this value.
		/// </summary>
		private int entryClass;
		/// <summary>
		/// True while set slot 0 or 1 of the current class holds a die. DiceChoose fills the first
		/// slot whose flag is false, and StartRPG needs both flags set.
		/// </summary>
		private bool set1full;
		private bool set2full;
		/// <summary>
		/// Prepares the scene in a fixed order. GameRPGData.InitDice runs before InitData, because
		/// InitData builds the grid from GameRPGData.playerDice, damageDice and effectDice. The
		/// pouches and pickers are set up after that, and the current class figure is drawn last.
		/// </summary>
		private void Start()
   {
			// Screens wider than 1440 pixels turn off auto scaling on the first two camera
			// resolution overrides.
			if(Screen.width>1440)
			{
				camUI.GetComponent<tk2dCamera>().resolutionOverride[0].autoScaleMode=tk2dCameraResolutionOverride.AutoScaleMode.None;
				camUI.GetComponent<tk2dCamera>().resolutionOverride[1].autoScaleMode=tk2dCameraResolutionOverride.AutoScaleMode.None;
			}
		// Sets the global physics gravity to zero for as long as this scene runs.
		Physics.gravity=new Vector3(0.0f,0.0f,0.0f);
			
			lastButtonSelect1=-1;
		lastButtonSelect2=-1;
		// dice[2] and dice[3] are made kinematic before their transforms are handed to Go.to, so
		// physics does not move their rigidbodies.
		dice[2].GetComponent<Rigidbody>().isKinematic=true;
		dice[3].GetComponent<Rigidbody>().isKinematic=true;
		Go.to(dice[2].transform, 30.0f,new GoTweenConfig().localPosition(new Vector3(302.0f,41.0f,48.0f), false).setIterations(-1, GoLoopType.PingPong).rotation(new Vector3(300.0f,170.0f, 160.0f), true));
		Go.to(dice[3].transform, 30.0f, new GoTweenConfig().localPosition(new Vector3(412.0f,41.0f,42.0f), false).setIterations(-1, GoLoopType.PingPong).rotation(new Vector3(300.0f,170.0f, 160.0f), true));

		// Applies the stored music and sound volumes before the scene music starts.
		AudioController.SetCategoryVolume("Music",GlobalData.MusicVolume);
		AudioController.SetCategoryVolume("SFX",GlobalData.SoundVolume);
		AudioController.PlayMusic("MusicDice");
		diceShowned=-1;
   	Cursor.visible=true;
		// Saved before any picker can change GlobalData.PLAYER_CLASSNUM, so that Back can restore
		// it.
		entryClass=GlobalData.PLAYER_CLASSNUM;
		 WarriorSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
	  ArcherSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		PriestSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		MageSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		ThiefSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
			GameRPGData.InitDice();
			InitData();
		// Clears any detail instance and hides the preview panel so the scene opens with no die in
		// view.
		DestroyImmediate(actualDetail2);
			diceSet2Contain.SetActive(false);
		// Checks only slot 0 of class column 0. A value of -1 shows the intro text and marks both
		// sets empty. Any other value draws both pouches and turns the start button to full white.
		if(GlobalData.playerDiceSet[0,0]==-1)
		{
			 textIntro.SetActive(true);
			set1full=false;
			set2full=false;
			
		}
		else
		{
			InitPouch1();
			InitPouch2();
			textStart.GetComponent<tk2dTextMesh>().color=Color.white;
			buttonStart.GetComponent<tk2dSprite>().color=Color.white;
		}
		// The lite build hides every picker except the warrior, and the checks below hide each
		// locked class. A picker hidden by either rule stays hidden.
		if(GlobalData.isLiteVersion)
		{
			ArcherSelect.SetActive(false);
			PriestSelect.SetActive(false);
			MageSelect.SetActive(false);
			ThiefSelect.SetActive(false);
		}
	if(!GlobalData.ClassUnlocked[1])
		{
			ArcherSelect.SetActive(false);

		}
		if(!GlobalData.ClassUnlocked[2])
		{
			PriestSelect.SetActive(false);

		}
		if(!GlobalData.ClassUnlocked[3])
		{
			MageSelect.SetActive(false);

		}
		if(!GlobalData.ClassUnlocked[4])
		{
			ThiefSelect.SetActive(false);

		}
		// On return from one of the three dungeon board scenes, the start button is hidden and
		// only the current class's picker stays active, so the player can change dice sets but not
		// the class.
		if(GlobalData.pageToReload=="DungeonBoardRPG"|GlobalData.pageToReload=="DungeonBoardRogue"|GlobalData.pageToReload=="DungeonBoardCampaign")
		{
			buttonStart.SetActive(false);
			if(GlobalData.PLAYER_CLASSNUM==0)
			{
				ArcherSelect.SetActive(false);
				PriestSelect.SetActive(false);
				MageSelect.SetActive(false);
				ThiefSelect.SetActive(false);
					
			}		
			else if(GlobalData.PLAYER_CLASSNUM==1)
			{
				WarriorSelect.SetActive(false);
				PriestSelect.SetActive(false);
				MageSelect.SetActive(false);
				ThiefSelect.SetActive(false);
			}
			else if(GlobalData.PLAYER_CLASSNUM==2)
			{
				ArcherSelect.SetActive(false);
				WarriorSelect.SetActive(false);
				MageSelect.SetActive(false);
				ThiefSelect.SetActive(false);
			}
			else if(GlobalData.PLAYER_CLASSNUM==3)
			{
				ArcherSelect.SetActive(false);
				PriestSelect.SetActive(false);
				WarriorSelect.SetActive(false);
				ThiefSelect.SetActive(false);
			}
			else if(GlobalData.PLAYER_CLASSNUM==4)
			{
				ArcherSelect.SetActive(false);
				PriestSelect.SetActive(false);
				MageSelect.SetActive(false);
				WarriorSelect.SetActive(false);
			}

		}
		
		// Turns on the picker and figures of the current class and sets classSelected.
		ShowCharFigure();

  }
	
	/// <summary>
	/// Input.GetButton is true on every frame while Cancel is held; Back starts the scene load on
	/// the first such frame.
	/// </summary>
	private void Update()
	{
		if(Input.GetButton("Cancel"))
			Back();
	}

  /// <summary>
  /// Switches on the picker for GlobalData.PLAYER_CLASSNUM, shows that class's male and female
  /// figures and copies the index into classSelected. A value outside 0 to 4 matches no case and
  /// leaves all of these unchanged.
  /// </summary>
  private void ShowCharFigure()
  {
	  switch(GlobalData.PLAYER_CLASSNUM)
	  {
		  case 0:
				WarriorSelect.GetComponent<tk2dUIToggleButton>().IsOn=true;
			  playerMale.GetComponent<tk2dSprite>().SetSprite(numIDMale[0]);
			  playerFemale.GetComponent<tk2dSprite>().SetSprite(numIDFemale[0]);
			  playerMale.GetComponent<tk2dSprite>().ForceBuild();
			  playerFemale.GetComponent<tk2dSprite>().ForceBuild();
			  classSelected=0;
			  break;
		  case 1:
				ArcherSelect.GetComponent<tk2dUIToggleButton>().IsOn=true;
			  playerMale.GetComponent<tk2dSprite>().SetSprite(numIDMale[1]);
			  playerFemale.GetComponent<tk2dSprite>().SetSprite(numIDFemale[1]);
			  playerMale.GetComponent<tk2dSprite>().ForceBuild();
			  playerFemale.GetComponent<tk2dSprite>().ForceBuild();
			  classSelected=1;
			  break;
		  case 2:
				PriestSelect.GetComponent<tk2dUIToggleButton>().IsOn=true;
			  playerMale.GetComponent<tk2dSprite>().SetSprite(numIDMale[2]);
			  playerFemale.GetComponent<tk2dSprite>().SetSprite(numIDFemale[2]);
			  playerMale.GetComponent<tk2dSprite>().ForceBuild();
			  playerFemale.GetComponent<tk2dSprite>().ForceBuild();
			  classSelected=2;
			  break;
		  case 3:
				MageSelect.GetComponent<tk2dUIToggleButton>().IsOn=true;
			  playerMale.GetComponent<tk2dSprite>().SetSprite(numIDMale[3]);
			  playerFemale.GetComponent<tk2dSprite>().SetSprite(numIDFemale[3]);
			  playerMale.GetComponent<tk2dSprite>().ForceBuild();
			  playerFemale.GetComponent<tk2dSprite>().ForceBuild();
			  classSelected=3;
			  break;
		  case 4:
				ThiefSelect.GetComponent<tk2dUIToggleButton>().IsOn=true;
			  playerMale.GetComponent<tk2dSprite>().SetSprite(numIDMale[4]);
			  playerFemale.GetComponent<tk2dSprite>().SetSprite(numIDFemale[4]);
			  playerMale.GetComponent<tk2dSprite>().ForceBuild();
			  playerFemale.GetComponent<tk2dSprite>().ForceBuild();
			  classSelected=4;
			  break;
	  }
  }
	/// <summary>
	/// Each Select method works as a radio group: it forces its own toggle on and the other four
	/// off, swaps both figures to the class sprites and sets classSelected. It then calls
	/// ReinitAll, which relies on classSelected already holding the new class.
	/// </summary>
	private void SelectWarrior()
	{
		AudioController.Play("Slide");
			WarriorSelect.GetComponent<tk2dUIToggleButton>().IsOn=true;
	  ArcherSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		PriestSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		MageSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		ThiefSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		playerMale.GetComponent<tk2dSprite>().SetSprite(numIDMale[0]);
			  playerFemale.GetComponent<tk2dSprite>().SetSprite(numIDFemale[0]);
			  playerMale.GetComponent<tk2dSprite>().ForceBuild();
			  playerFemale.GetComponent<tk2dSprite>().ForceBuild();
			  classSelected=0;
		ReinitAll();
	}
	private void SelectArcher()
	{
				AudioController.Play("Slide");
	  ArcherSelect.GetComponent<tk2dUIToggleButton>().IsOn=true;
		WarriorSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		PriestSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		MageSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		ThiefSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		playerMale.GetComponent<tk2dSprite>().SetSprite(numIDMale[1]);
			  playerFemale.GetComponent<tk2dSprite>().SetSprite(numIDFemale[1]);
			  playerMale.GetComponent<tk2dSprite>().ForceBuild();
			  playerFemale.GetComponent<tk2dSprite>().ForceBuild();
			  classSelected=1;
		ReinitAll();
	}
	private void SelectPriest()
	{
				AudioController.Play("Slide");
	  PriestSelect.GetComponent<tk2dUIToggleButton>().IsOn=true;
		WarriorSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		ArcherSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		MageSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		ThiefSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		playerMale.GetComponent<tk2dSprite>().SetSprite(numIDMale[2]);
			  playerFemale.GetComponent<tk2dSprite>().SetSprite(numIDFemale[2]);
			  playerMale.GetComponent<tk2dSprite>().ForceBuild();
			  playerFemale.GetComponent<tk2dSprite>().ForceBuild();
			  classSelected=2;
		ReinitAll();
	}
	private void SelectMage()
	{
				AudioController.Play("Slide");
	  MageSelect.GetComponent<tk2dUIToggleButton>().IsOn=true;
		WarriorSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		ArcherSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		PriestSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		ThiefSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		playerMale.GetComponent<tk2dSprite>().SetSprite(numIDMale[3]);
			  playerFemale.GetComponent<tk2dSprite>().SetSprite(numIDFemale[3]);
			  playerMale.GetComponent<tk2dSprite>().ForceBuild();
			  playerFemale.GetComponent<tk2dSprite>().ForceBuild();
			  classSelected=3;
		ReinitAll();
	}
	private void SelectThief()
	{
		AudioController.Play("Slide");
	  ThiefSelect.GetComponent<tk2dUIToggleButton>().IsOn=true;
		WarriorSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		ArcherSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		PriestSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		MageSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
		playerMale.GetComponent<tk2dSprite>().SetSprite(numIDMale[4]);
			  playerFemale.GetComponent<tk2dSprite>().SetSprite(numIDFemale[4]);
			  playerMale.GetComponent<tk2dSprite>().ForceBuild();
			  playerFemale.GetComponent<tk2dSprite>().ForceBuild();
			  classSelected=4;
		ReinitAll();
	}
	
	/// <summary>
	/// Each ReUp method only switches its own toggle off; it does not touch classSelected or any
	/// dice state.
	/// </summary>
	private void ReUpWarrior()
	{
		WarriorSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
	}
	
	private void ReUpArcher()
	{
		ArcherSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
	}
	
	private void ReUpPriest()
	{
		PriestSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
	}
	
	private void ReUpMage()
	{
		MageSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
	}
	
	private void ReUpThief()
	{
		ThiefSelect.GetComponent<tk2dUIToggleButton>().IsOn=false;
	}
	
	/// <summary>
	/// Restores the class the scene opened with, then reloads the scene named in
	/// GlobalData.pageToReload.
	/// </summary>
	private void Back()
	{
		
		GlobalData.PLAYER_CLASSNUM=entryClass;

		// An empty slot (-1) for the restored class is replaced by die 0, so the scene loaded next
		// finds a die id in both slots instead of -1.
		if(GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM]==-1)
		{GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM]=0;}
			if(GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM]==-1)
			 {GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM]=0;}
			
		Application.LoadLevel(GlobalData.pageToReload);
	}
	
	/// <summary>
	/// Fills the detail panel for the die in playerDiceSet[numSet, classSelected], where numSet 0
	/// or 1 is a chosen set and 2 is the preview. It closes the big die, textures the two 3D
	/// preview dice, fills all twelve mini faces, and opens the big face on damage face 0 with its
	/// detail prefab.
	/// </summary>
	private void InitSet2(int numSet)
		{
			
			DestroyImmediate(actualDetail2);
			bigDice2.SetActive(false);
			// All three values come from the same die record, which playerDiceSet[numSet,
			// classSelected] selects.
			dieDamageNumber=GameRPGData.playerDice[GlobalData.playerDiceSet[numSet,classSelected]].dieDamage;
    		dieEffectNumber=GameRPGData.playerDice[GlobalData.playerDiceSet[numSet,classSelected]].dieEffect;
			dieRarity=GameRPGData.playerDice[GlobalData.playerDiceSet[numSet,classSelected]].rarity;
			InitDiceSelect(numSet);
			
			// For each face i from 0 to 5, the damage and effect previews share the die's rarity
			// frame and take their symbol from row dieDamageNumber or dieEffectNumber.
			for(int i=0;i<6;i++)
			{
				 dice1Sprites=miniSet2Damage[i].GetComponentsInChildren<tk2dSprite>() ;
    			dice2Sprites=miniSet2Effect[i].GetComponentsInChildren<tk2dSprite>() ;
				dice1Sprites[2].spriteId=numIDRarity[dieRarity];
				// The -1 converts the 1-based face value into a table index; for example, a damage
				// value of 3 selects numIDSymbolDamage[2].
				dice1Sprites[3].spriteId=numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber,i]-1];
				dice2Sprites[2].spriteId=numIDRarity[dieRarity];
					dice2Sprites[3].spriteId=numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber,i]-1];
			}
			bigFond2.GetComponent<tk2dSprite>().spriteId=numIDFond[0];
			bigEffect2.GetComponent<tk2dSprite>().spriteId=numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber,0]-1];
			bigRarity2.GetComponent<tk2dSprite>().spriteId=numIDRarity[dieRarity];
			// The detail prefab is placed under bigDetail2 at its position and rotation, so it
			// appears where the panel's anchor sits.
			actualDetail2=((GameObject)Instantiate(dataDetailsDamages[GameRPGData.damageDice[dieDamageNumber,0]-1])); 
    		actualDetail2.transform.parent=bigDetail2.transform;
			actualDetail2.transform.position=bigDetail2.transform.position;
			actualDetail2.transform.rotation=bigDetail2.transform.rotation;
			
			 // SetTxt reads the PLAYER_CLASSNUM column, which equals classSelected here because
			 // InitData and ReinitAll keep the two in step. It fills type, typeNumber and
			 // rarityTxt for the three labels and the pad below.
			 SetTxt(GlobalData.playerDiceSet[numSet,GlobalData.PLAYER_CLASSNUM]);
			 set2Pad.GetComponent<tk2dSprite>().spriteId=numIDPadType[typeNumber];
			 set2NumberTxt.GetComponent<tk2dTextMesh>().text=""+GlobalData.playerDiceSet[numSet,classSelected];
			 set2NumberTxt.GetComponent<tk2dTextMesh>().Commit();
			 set2TypeTxt.GetComponent<tk2dTextMesh>().text=type;
			 set2TypeTxt.GetComponent<tk2dTextMesh>().Commit();
			 set2RarityTxt.GetComponent<tk2dTextMesh>().text=rarityTxt;
			 set2RarityTxt.GetComponent<tk2dTextMesh>().Commit();
		}
	
	
  /// <summary>
  /// Loads the detail, tile and new-tag prefabs, prepares ownedDice when it holds exactly two
  /// entries, syncs classSelected and builds the grid. Both set flags default to true and are
  /// cleared only by the ownedDice branch.
  /// </summary>
  private void InitData()
  {
    // Loop counters run from 1 so that they match the numbered prefab names, and each result is
    // stored one index lower.
    for(int leg=1;leg<=10;leg++)
    {
      dataDetailsDamages[leg-1]=Resources.Load("Prefabs/Dice/Damage"+leg) as GameObject;    
    }

        for(int leg=1;leg<=40;leg++)
    {
      dataDetailsEffects[leg-1]=Resources.Load("Prefabs/Dice/Effect"+leg) as GameObject;
    }
    diceChoose=Resources.Load("Prefabs/Dice/DiceChoose") as GameObject;
    diceNew=Resources.Load("Prefabs/Dice/NewTag") as GameObject;

    set1full=true;
		set2full=true;
		// When ownedDice has exactly two entries, it is replaced by a 71-entry array, one entry
		// per die id 0 to 70 as scanned in ShowOwnedDice.
		if(GlobalData.ownedDice.Length==2)
		{
			GlobalData.ownedDice=new int[71];
      // Entries 0, 1 and 2 are set to their own index. Dice 1 and 2 therefore count as owned
      // because their entry is nonzero, while die 0 is treated as owned by the i==0 tests in
      // ShowOwnedDice. All three are flagged new.
      for(int i=0;i<=2;i++)
      {
        GlobalData.ownedDice[i]=i;
				GlobalData.ownedNew[i]=true;
      }
        // The current class then starts with both set slots empty.
        GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM]=-1;
      GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM]=-1;
			set1full=false;
		set2full=false;
		}
		
		// classSelected must match PLAYER_CLASSNUM before ShowOwnedDice draws the markers and
		// tiles.
		classSelected=GlobalData.PLAYER_CLASSNUM;
    ShowOwnedDice();
  }
	
		/// <summary>
		/// Writes the shared fields type, typeNumber, rarityNum and rarityTxt from die diceSetNum,
		/// and callers read them right after the call. A class string not in the list keeps the
		/// previous typeNumber, and a rarity outside 0 to 3 keeps the previous rarityTxt. For
		/// example, classe "MAGE" with rarity 2 gives typeNumber 4 and "RARE".
		/// </summary>
		private void SetTxt(int diceSetNum)
	{
		type=GameRPGData.playerDice[diceSetNum].classe;
		rarityNum=GameRPGData.playerDice[diceSetNum].rarity;
		
		if (type == "BASIC")
			{
				typeNumber=0;
				
				}
		else if (type == "WARRIOR")
		{
				typeNumber=1;
			}
		else if(type == "ARCHER")
		{
			 typeNumber=2;
			}
		else if (type == "PRIEST")
			{
				typeNumber=3;
				
			}
		else if (type == "MAGE")
			{
				typeNumber=4;
				
			}
		else if (type == "THIEF")
			{
				typeNumber=5;
			}
		else if(type=="MONSTER")
		{
			typeNumber=6;
		}
		switch(rarityNum)
		{
				case 0:
					rarityTxt="COMMON";
						break;
				case 1:
					rarityTxt="UNCOM.";
						break;
				case 2:
					rarityTxt="RARE";
					break;
				case 3:
					rarityTxt="EPIC";
					break;
			
		}
			
		
	}
	
	
	/// <summary>
	/// Opens or closes the big single-face view for the preview die in slot 2. Buttons 1 to 6 are
	/// the damage faces and 7 to 12 the effect faces. Pressing a different button swaps the 3D dice
	/// for the big face, and pressing the same one again restores them.
	/// </summary>
	private void ToggleMini2(int dieNum)
	{
		DestroyImmediate(actualDetail2);
		if(lastButtonSelect2!=dieNum)
		{
			lastButtonSelect2=dieNum;
		dice[2].SetActive(false);
		dice[3].SetActive(false);
		bigDice2.SetActive(true);
			// Converts the button number to 0-based, so button 1 becomes face 0 of the damage die.
			dieNum--;
			dieDamageNumber=GameRPGData.playerDice[GlobalData.playerDiceSet[2,classSelected]].dieDamage;
    		dieEffectNumber=GameRPGData.playerDice[GlobalData.playerDiceSet[2,classSelected]].dieEffect;
			dieRarity=GameRPGData.playerDice[GlobalData.playerDiceSet[2,classSelected]].rarity;
			
			// Values 0 to 5 name a damage face and use the damage background, symbol table and
			// detail prefab.
			if(dieNum<=5)
			{
			bigFond2.GetComponent<tk2dSprite>().spriteId=numIDFond[0];
			bigEffect2.GetComponent<tk2dSprite>().spriteId=numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber,dieNum]-1];
			bigRarity2.GetComponent<tk2dSprite>().spriteId=numIDRarity[dieRarity];
			actualDetail2=((GameObject)Instantiate(dataDetailsDamages[GameRPGData.damageDice[dieDamageNumber,dieNum]-1])); 
    		actualDetail2.transform.parent=bigDetail2.transform;
			actualDetail2.transform.position=bigDetail2.transform.position;
			actualDetail2.transform.rotation=bigDetail2.transform.rotation;
			}
			else
			{
				// Effect faces are shifted back to 0 to 5; for example, button 9 becomes 8 and
				// then effect face 2.
				dieNum-=6;
				bigFond2.GetComponent<tk2dSprite>().spriteId=numIDFond[1];
			bigEffect2.GetComponent<tk2dSprite>().spriteId=numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber,dieNum]-1];
			bigRarity2.GetComponent<tk2dSprite>().spriteId=numIDRarity[dieRarity];
			actualDetail2=((GameObject)Instantiate(dataDetailsEffects[GameRPGData.effectDice[dieEffectNumber,dieNum]-1])); 
    		actualDetail2.transform.parent=bigDetail2.transform;
			actualDetail2.transform.position=bigDetail2.transform.position;
			actualDetail2.transform.rotation=bigDetail2.transform.rotation;
			}
		}
		
		else
		{
			// Same button pressed again: the 3D dice are shown again and the selection is cleared,
			// so the next press on any button opens the view.
			dice[2].SetActive(true);
			dice[3].SetActive(true);
			bigDice2.SetActive(false);
			lastButtonSelect2=-1;
		}
	
	
	}
	
	/// <summary>
	/// Builds one tile per die usable by the current class, laid out in a grid of seven columns.
	/// Each tile is wired to DiceChoose, drawn with its type, symbols and rarity, tagged, and
	/// locked when not owned, and the two set markers are moved onto their tiles. The diceLoc
	/// transform serves as the placement cursor for each new tile.
	/// </summary>
	private void ShowOwnedDice()
  	{
    // The grid starts at local (-374, -85), and tiles sit 130 units apart in both directions.
    float posX=-374.0f;
    float posY=-85.0f;
		 float posZ=-0.01f;
		 int xRow=0;
		int yRow=0;
		 diceLoc.transform.localPosition=new Vector3(posX,posY,posZ);
    // This is the first of four passes over die ids 0 to 70, one for each rarity from 0 to 3 in
    // order, so the grid lists dice by rarity and then by id. The four bodies are identical apart
    // from the rarity test, so a layout change has to be made in every one.
    for(int i=0; i<=70; i++)
    {
		
			// A classeNum of -1 makes a die usable by every class; otherwise it must equal the
			// current class.
			if((GameRPGData.playerDice[i].classeNum==-1|GameRPGData.playerDice[i].classeNum==GlobalData.PLAYER_CLASSNUM)&GameRPGData.playerDice[i].rarity==0)
			{
				aPlacer.Add(Instantiate(diceChoose,diceLoc.transform.position,diceLoc.transform.rotation) as GameObject);
				aPlacer[aPlacer.Count-1].transform.parent=contentLoc.transform;
				// The name "DiceChoose"+i is what DiceChoose and AddSet look up with
				// GameObject.Find to place the markers.
				aPlacer[aPlacer.Count-1].name="DiceChoose"+i;
				
				// Only owned dice, and die 0 always, receive a BouncingButton.
				if(i==0|GlobalData.ownedDice[i]!=0)
				{aPlacer[aPlacer.Count-1].AddComponent<BouncingButton>();}
        // The button sends ownedDice[i]+1, and DiceChoose subtracts one again. For an owned die
        // whose entry equals its id, the pick therefore resolves back to i and to the tile name
        // above.
        aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>().messageOption=GlobalData.ownedDice[i]+1;
        	aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>().targetObject=diceManager;
				
				aPlacer[aPlacer.Count-1].GetComponentInChildren<tk2dTextMesh>().text=""+i;
				aPlacer[aPlacer.Count-1].GetComponentInChildren<tk2dTextMesh>().Commit();
			// SetTxt supplies typeNumber for the square sprite below.
			SetTxt(i);
			 findButton=aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>();
			  findTxt=aPlacer[aPlacer.Count-1].GetComponentInChildren<tk2dTextMesh>();
			findSquare=aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dSprite>();
				dieDamageNumber=GameRPGData.playerDice[i].dieDamage;
    		dieEffectNumber=GameRPGData.playerDice[i].dieEffect;
			
			// Tile child sprites: 0 is the type square, 3 the damage symbol of face 5, 7 the
			// effect symbol of face 4, and 2 and 6 the rarity frames.
			findSquare[0].spriteId=numIDSquareType[typeNumber];
		findSquare[3].spriteId=numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber,5]-1];
				
		findSquare[7].spriteId=numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber,4]-1];
				
				findSquare[2].spriteId=numIDRarity[GameRPGData.playerDice[i].rarity];
				findSquare[6].spriteId=numIDRarity[GameRPGData.playerDice[i].rarity];
				
				// The new tag is parented to the tile and offset to its top-left at (-26, 26).
				GameObject newTag=Instantiate(diceNew,diceLoc.transform.position,diceLoc.transform.rotation) as GameObject;
				newTag.transform.parent=aPlacer[aPlacer.Count-1].transform;
			newTag.transform.localPosition=new Vector3(-26.0f,26.0f,-0.1f);
			// A die flagged new keeps the tag prefab's own sprite for this build only and has its
			// flag cleared. Any later rebuild, such as one after a class pick, shows the rarity
			// sprite instead.
			if(GlobalData.ownedNew[i])
			{GlobalData.ownedNew[i]=false;}
				else if(GameRPGData.playerDice[i].rarity==0)
				{newTag.GetComponent<tk2dSprite>().spriteId=42;}
				else if(GameRPGData.playerDice[i].rarity==1)
				{newTag.GetComponent<tk2dSprite>().spriteId=39;}
				else if(GameRPGData.playerDice[i].rarity==2)
				{newTag.GetComponent<tk2dSprite>().spriteId=41;}
				else if(GameRPGData.playerDice[i].rarity==3)
				{newTag.GetComponent<tk2dSprite>().spriteId=40;}
				
				
				// The slot 0 marker goes on a tile whose ownedDice entry equals the stored slot
				// value. The else below means a tile matching slot 0 is never also tested against
				// slot 1.
				if(GlobalData.ownedDice[i]==GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM])
				{
					float test=aPlacer[aPlacer.Count-1].transform.localPosition.x-32.0f;
					float test2=aPlacer[aPlacer.Count-1].transform.localPosition.y-35.0f;
					miniCancel1.SetActive(true);
					miniCancel1.transform.localPosition=new Vector3(test,test2,-0.2f);
					// A slot value of 0 also equals the ownedDice entry of every locked die, each
					// of which passes the test above. In that case the marker is pinned to
					// aPlacer[0] instead of the last matching tile.
					if(GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM]==0)
					{
						test=aPlacer[0].transform.localPosition.x-32.0f;
					test2=aPlacer[0].transform.localPosition.y-35.0f;
					miniCancel1.transform.localPosition=new Vector3(test,test2,-0.2f);
					}
					
				}
				else if (GlobalData.ownedDice[i]==GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM])
				{
					miniCancel2.SetActive(true);
					float test=aPlacer[aPlacer.Count-1].transform.localPosition.x-32.0f;
					float test2=aPlacer[aPlacer.Count-1].transform.localPosition.y-35.0f;
					miniCancel2.transform.localPosition=new Vector3(test,test2,-0.2f);
				}

				
				// Advances the cursor and wraps after seven columns. For example, after the
				// seventh tile xRow resets to 0 and yRow becomes 1, so the eighth tile is placed
				// at (-374, -215).
				xRow++;
				if(xRow==7)
				{
					xRow=0;
					yRow++;
				}
				diceLoc.transform.localPosition=new Vector3(posX+(xRow*130.0f),posY-(yRow*130.0f),posZ);
				// A die counts as locked when its ownedDice entry is 0, except die 0 itself. A
				// locked tile cannot be clicked, gets a lock pad and has its sprites faded.
				if(i!=0&GlobalData.ownedDice[i]==0)//Diceset locked
				{
					aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>().enabled=false;
					GameObject lockPad=Instantiate(Resources.Load("Prefabs/Dice/LockPad") as GameObject,aPlacer[aPlacer.Count-1].transform.position,aPlacer[aPlacer.Count-1].transform.rotation) as GameObject;
				lockPad.transform.parent=aPlacer[aPlacer.Count-1].transform;
					lockPad.transform.localPosition=new Vector3(-20.0f,-20.0f,-0.15f);
					
					// Sprites are fetched again after the lock pad is added, and indices 0 to 8
					// are dimmed to 20 percent alpha.
					findSquare=aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dSprite>();
					findSquare[0].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[1].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[2].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[3].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[4].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[5].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[6].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[7].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[8].color=new Color(1.0f,1.0f,1.0f,0.2f);
					
					tk2dTextMesh []findTxts;
					findTxts=aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dTextMesh>();
					findTxts[0].color=new Color(1.0f,1.0f,1.0f,0.2f);
					// The second text names where the die is earned. For example, rewardMode 3
					// with rewardLevel 12 reads "Rogue" and "Dungeon 12" on two lines. A mode
					// outside 0 to 4 leaves only the dungeon line.
					int modeToReach=GameRPGData.playerDice[i].rewardMode;
					string nameMode=string.Empty;
					 if(modeToReach==0)
						 {nameMode="Puzzle\n";}
					 if(modeToReach==1)
						 {nameMode="Boardgame\n";}
					if(modeToReach==2)
						 {nameMode="Adv. Void\n";}
					 if(modeToReach==3)
						 {nameMode="Rogue\n";}
					 if(modeToReach==4)
						 {nameMode="Rogue Void\n";}
					
					
					findTxts[1].text=nameMode+"Dungeon "+GameRPGData.playerDice[i].rewardLevel;
					
									
				}
			}
   		}
			// Pass for rarity 1 dice. The cursor position, row counters and aPlacer carry over
			// from the previous pass, so these tiles continue the same grid.
			for(int i=0; i<=70; i++)
    {
		
			if((GameRPGData.playerDice[i].classeNum==-1|GameRPGData.playerDice[i].classeNum==GlobalData.PLAYER_CLASSNUM)&GameRPGData.playerDice[i].rarity==1)
			{
				aPlacer.Add(Instantiate(diceChoose,diceLoc.transform.position,diceLoc.transform.rotation) as GameObject);
				aPlacer[aPlacer.Count-1].transform.parent=contentLoc.transform;
				aPlacer[aPlacer.Count-1].name="DiceChoose"+i;
				
				if(i==0|GlobalData.ownedDice[i]!=0)
				{aPlacer[aPlacer.Count-1].AddComponent<BouncingButton>();}
        aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>().messageOption=GlobalData.ownedDice[i]+1;
        aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>().targetObject=diceManager;
				aPlacer[aPlacer.Count-1].GetComponentInChildren<tk2dTextMesh>().text=""+i;
				aPlacer[aPlacer.Count-1].GetComponentInChildren<tk2dTextMesh>().Commit();
			SetTxt(i);

			 findButton=aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>();
			  findTxt=aPlacer[aPlacer.Count-1].GetComponentInChildren<tk2dTextMesh>();
			findSquare=aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dSprite>();
				dieDamageNumber=GameRPGData.playerDice[i].dieDamage;
    		dieEffectNumber=GameRPGData.playerDice[i].dieEffect;
			
			findSquare[0].spriteId=numIDSquareType[typeNumber];
		findSquare[3].spriteId=numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber,5]-1];
				
		findSquare[7].spriteId=numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber,4]-1];
				
				findSquare[2].spriteId=numIDRarity[GameRPGData.playerDice[i].rarity];
				findSquare[6].spriteId=numIDRarity[GameRPGData.playerDice[i].rarity];
				
				GameObject newTag=Instantiate(diceNew,diceLoc.transform.position,diceLoc.transform.rotation) as GameObject;
				newTag.transform.parent=aPlacer[aPlacer.Count-1].transform;
			newTag.transform.localPosition=new Vector3(-26.0f,26.0f,-0.1f);
			if(GlobalData.ownedNew[i])
			{GlobalData.ownedNew[i]=false;}
				else if(GameRPGData.playerDice[i].rarity==0)
				{newTag.GetComponent<tk2dSprite>().spriteId=42;}
				else if(GameRPGData.playerDice[i].rarity==1)
				{newTag.GetComponent<tk2dSprite>().spriteId=39;}
				else if(GameRPGData.playerDice[i].rarity==2)
				{newTag.GetComponent<tk2dSprite>().spriteId=41;}
				else if(GameRPGData.playerDice[i].rarity==3)
				{newTag.GetComponent<tk2dSprite>().spriteId=40;}

				if(GlobalData.ownedDice[i]==GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM])
				{
					float test=aPlacer[aPlacer.Count-1].transform.localPosition.x-32.0f;
					float test2=aPlacer[aPlacer.Count-1].transform.localPosition.y-35.0f;
					miniCancel1.SetActive(true);
					miniCancel1.transform.localPosition=new Vector3(test,test2,-0.2f);
					if(GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM]==0)
					{
						test=aPlacer[0].transform.localPosition.x-32.0f;
					test2=aPlacer[0].transform.localPosition.y-35.0f;
					miniCancel1.transform.localPosition=new Vector3(test,test2,-0.2f);
					}
					
				}
				else if (GlobalData.ownedDice[i]==GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM])
				{
					miniCancel2.SetActive(true);
					float test=aPlacer[aPlacer.Count-1].transform.localPosition.x-32.0f;
					float test2=aPlacer[aPlacer.Count-1].transform.localPosition.y-35.0f;
					miniCancel2.transform.localPosition=new Vector3(test,test2,-0.2f);
				}

				
				xRow++;
				if(xRow==7)
				{
					xRow=0;
					yRow++;
				}
				diceLoc.transform.localPosition=new Vector3(posX+(xRow*130.0f),posY-(yRow*130.0f),posZ);
				if(i!=0&GlobalData.ownedDice[i]==0)//Diceset locked
				{
					aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>().enabled=false;
					GameObject lockPad=Instantiate(Resources.Load("Prefabs/Dice/LockPad") as GameObject,aPlacer[aPlacer.Count-1].transform.position,aPlacer[aPlacer.Count-1].transform.rotation) as GameObject;
				lockPad.transform.parent=aPlacer[aPlacer.Count-1].transform;
					lockPad.transform.localPosition=new Vector3(-20.0f,-20.0f,-0.15f);
					
					findSquare=aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dSprite>();
					findSquare[0].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[1].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[2].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[3].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[4].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[5].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[6].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[7].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[8].color=new Color(1.0f,1.0f,1.0f,0.2f);
					
					tk2dTextMesh []findTxts;
					findTxts=aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dTextMesh>();
					findTxts[0].color=new Color(1.0f,1.0f,1.0f,0.2f);
										int modeToReach=GameRPGData.playerDice[i].rewardMode;
					string nameMode=string.Empty;
					 if(modeToReach==0)
						 {nameMode="Puzzle\n";}
					 if(modeToReach==1)
						 {nameMode="Boardgame\n";}
					if(modeToReach==2)
						 {nameMode="Adv. Void\n";}
					 if(modeToReach==3)
						 {nameMode="Rogue\n";}
					 if(modeToReach==4)
						 {nameMode="Rogue Void\n";}
					
					
					findTxts[1].text=nameMode+"Dungeon "+GameRPGData.playerDice[i].rewardLevel;
				}
			}
   		}
			for(int i=0; i<=70; i++)
    {
		
			// Pass for rarity 2 dice, with the same body and cursor carried over.
			if((GameRPGData.playerDice[i].classeNum==-1|GameRPGData.playerDice[i].classeNum==GlobalData.PLAYER_CLASSNUM)&GameRPGData.playerDice[i].rarity==2)
			{
				aPlacer.Add(Instantiate(diceChoose,diceLoc.transform.position,diceLoc.transform.rotation) as GameObject);
				aPlacer[aPlacer.Count-1].transform.parent=contentLoc.transform;
				aPlacer[aPlacer.Count-1].name="DiceChoose"+i;
				
				if(i==0|GlobalData.ownedDice[i]!=0)
				{aPlacer[aPlacer.Count-1].AddComponent<BouncingButton>();}
        aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>().messageOption=GlobalData.ownedDice[i]+1;
        aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>().targetObject=diceManager;
				aPlacer[aPlacer.Count-1].GetComponentInChildren<tk2dTextMesh>().text=""+i;
				aPlacer[aPlacer.Count-1].GetComponentInChildren<tk2dTextMesh>().Commit();
			SetTxt(i);
			 findButton=aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>();
			  findTxt=aPlacer[aPlacer.Count-1].GetComponentInChildren<tk2dTextMesh>();
			findSquare=aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dSprite>();
				dieDamageNumber=GameRPGData.playerDice[i].dieDamage;
    		dieEffectNumber=GameRPGData.playerDice[i].dieEffect;
			
			findSquare[0].spriteId=numIDSquareType[typeNumber];
		findSquare[3].spriteId=numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber,5]-1];
				
		findSquare[7].spriteId=numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber,4]-1];
				
				findSquare[2].spriteId=numIDRarity[GameRPGData.playerDice[i].rarity];
				findSquare[6].spriteId=numIDRarity[GameRPGData.playerDice[i].rarity];

				GameObject newTag=Instantiate(diceNew,diceLoc.transform.position,diceLoc.transform.rotation) as GameObject;
				newTag.transform.parent=aPlacer[aPlacer.Count-1].transform;
			newTag.transform.localPosition=new Vector3(-26.0f,26.0f,-0.1f);
			if(GlobalData.ownedNew[i])
			{GlobalData.ownedNew[i]=false;}
				else if(GameRPGData.playerDice[i].rarity==0)
				{newTag.GetComponent<tk2dSprite>().spriteId=42;}
				else if(GameRPGData.playerDice[i].rarity==1)
				{newTag.GetComponent<tk2dSprite>().spriteId=39;}
				else if(GameRPGData.playerDice[i].rarity==2)
				{newTag.GetComponent<tk2dSprite>().spriteId=41;}
				else if(GameRPGData.playerDice[i].rarity==3)
				{newTag.GetComponent<tk2dSprite>().spriteId=40;}
				
				
				
		if(GlobalData.ownedDice[i]==GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM])
				{
					float test=aPlacer[aPlacer.Count-1].transform.localPosition.x-32.0f;
					float test2=aPlacer[aPlacer.Count-1].transform.localPosition.y-35.0f;
					miniCancel1.SetActive(true);
					miniCancel1.transform.localPosition=new Vector3(test,test2,-0.2f);
					if(GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM]==0)
					{
						test=aPlacer[0].transform.localPosition.x-32.0f;
					test2=aPlacer[0].transform.localPosition.y-35.0f;
					miniCancel1.transform.localPosition=new Vector3(test,test2,-0.2f);
					}
					
				}
				else if (GlobalData.ownedDice[i]==GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM])
				{
					miniCancel2.SetActive(true);
					float test=aPlacer[aPlacer.Count-1].transform.localPosition.x-32.0f;
					float test2=aPlacer[aPlacer.Count-1].transform.localPosition.y-35.0f;
					miniCancel2.transform.localPosition=new Vector3(test,test2,-0.2f);
				}
				
				xRow++;
				if(xRow==7)
				{
					xRow=0;
					yRow++;
				}
				diceLoc.transform.localPosition=new Vector3(posX+(xRow*130.0f),posY-(yRow*130.0f),posZ);
				if(i!=0&GlobalData.ownedDice[i]==0)//Diceset locked
				{
					aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>().enabled=false;
					GameObject lockPad=Instantiate(Resources.Load("Prefabs/Dice/LockPad") as GameObject,aPlacer[aPlacer.Count-1].transform.position,aPlacer[aPlacer.Count-1].transform.rotation) as GameObject;
				lockPad.transform.parent=aPlacer[aPlacer.Count-1].transform;
					lockPad.transform.localPosition=new Vector3(-20.0f,-20.0f,-0.15f);
					
					findSquare=aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dSprite>();
					findSquare[0].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[1].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[2].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[3].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[4].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[5].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[6].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[7].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[8].color=new Color(1.0f,1.0f,1.0f,0.2f);
					
					tk2dTextMesh []findTxts;
					findTxts=aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dTextMesh>();
					findTxts[0].color=new Color(1.0f,1.0f,1.0f,0.2f);
										int modeToReach=GameRPGData.playerDice[i].rewardMode;
					string nameMode=string.Empty;
					 if(modeToReach==0)
						 {nameMode="Puzzle\n";}
					 if(modeToReach==1)
						 {nameMode="Boardgame\n";}
					if(modeToReach==2)
						 {nameMode="Adv. Void\n";}
					 if(modeToReach==3)
						 {nameMode="Rogue\n";}
					 if(modeToReach==4)
						 {nameMode="Rogue Void\n";}
					
					
					findTxts[1].text=nameMode+"Dungeon "+GameRPGData.playerDice[i].rewardLevel;
				}
			}
   		}
			for(int i=0; i<=70; i++)
    {
		
			// Pass for rarity 3 dice, the last group in the grid.
			if((GameRPGData.playerDice[i].classeNum==-1|GameRPGData.playerDice[i].classeNum==GlobalData.PLAYER_CLASSNUM)&GameRPGData.playerDice[i].rarity==3)
			{
				aPlacer.Add(Instantiate(diceChoose,diceLoc.transform.position,diceLoc.transform.rotation) as GameObject);
				aPlacer[aPlacer.Count-1].transform.parent=contentLoc.transform;
				aPlacer[aPlacer.Count-1].name="DiceChoose"+i;
				
				if(i==0|GlobalData.ownedDice[i]!=0)
				{aPlacer[aPlacer.Count-1].AddComponent<BouncingButton>();}
        aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>().messageOption=GlobalData.ownedDice[i]+1;
        aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>().targetObject=diceManager;
				aPlacer[aPlacer.Count-1].GetComponentInChildren<tk2dTextMesh>().text=""+i;
				aPlacer[aPlacer.Count-1].GetComponentInChildren<tk2dTextMesh>().Commit();
			SetTxt(i);
			 findButton=aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>();
			  findTxt=aPlacer[aPlacer.Count-1].GetComponentInChildren<tk2dTextMesh>();
			findSquare=aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dSprite>();
				dieDamageNumber=GameRPGData.playerDice[i].dieDamage;
    		dieEffectNumber=GameRPGData.playerDice[i].dieEffect;
			
			findSquare[0].spriteId=numIDSquareType[typeNumber];
		findSquare[3].spriteId=numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber,5]-1];
				
		findSquare[7].spriteId=numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber,4]-1];
				findSquare[2].spriteId=numIDRarity[GameRPGData.playerDice[i].rarity];
				findSquare[6].spriteId=numIDRarity[GameRPGData.playerDice[i].rarity];
				
				GameObject newTag=Instantiate(diceNew,diceLoc.transform.position,diceLoc.transform.rotation) as GameObject;
				newTag.transform.parent=aPlacer[aPlacer.Count-1].transform;
			newTag.transform.localPosition=new Vector3(-26.0f,26.0f,-0.1f);
			if(GlobalData.ownedNew[i])
			{GlobalData.ownedNew[i]=false;}
				else if(GameRPGData.playerDice[i].rarity==0)
				{newTag.GetComponent<tk2dSprite>().spriteId=42;}
				else if(GameRPGData.playerDice[i].rarity==1)
				{newTag.GetComponent<tk2dSprite>().spriteId=39;}
				else if(GameRPGData.playerDice[i].rarity==2)
				{newTag.GetComponent<tk2dSprite>().spriteId=41;}
				else if(GameRPGData.playerDice[i].rarity==3)
				{newTag.GetComponent<tk2dSprite>().spriteId=40;}

				if(GlobalData.ownedDice[i]==GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM])
				{
					float test=aPlacer[aPlacer.Count-1].transform.localPosition.x-32.0f;
					float test2=aPlacer[aPlacer.Count-1].transform.localPosition.y-35.0f;
					miniCancel1.SetActive(true);
					miniCancel1.transform.localPosition=new Vector3(test,test2,-0.2f);
					if(GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM]==0)
					{
						test=aPlacer[0].transform.localPosition.x-32.0f;
					test2=aPlacer[0].transform.localPosition.y-35.0f;
					miniCancel1.transform.localPosition=new Vector3(test,test2,-0.2f);
					}
					
				}
				else if (GlobalData.ownedDice[i]==GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM])
				{
					miniCancel2.SetActive(true);
					float test=aPlacer[aPlacer.Count-1].transform.localPosition.x-32.0f;
					float test2=aPlacer[aPlacer.Count-1].transform.localPosition.y-35.0f;
					miniCancel2.transform.localPosition=new Vector3(test,test2,-0.2f);
				}

				
				xRow++;
				if(xRow==7)
				{
					xRow=0;
					yRow++;
				}
				diceLoc.transform.localPosition=new Vector3(posX+(xRow*130.0f),posY-(yRow*130.0f),posZ);
				if(i!=0&GlobalData.ownedDice[i]==0)//Diceset locked
				{
					aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>().enabled=false;
					GameObject lockPad=Instantiate(Resources.Load("Prefabs/Dice/LockPad") as GameObject,aPlacer[aPlacer.Count-1].transform.position,aPlacer[aPlacer.Count-1].transform.rotation) as GameObject;
				lockPad.transform.parent=aPlacer[aPlacer.Count-1].transform;
					lockPad.transform.localPosition=new Vector3(-20.0f,-20.0f,-0.15f);
					
					findSquare=aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dSprite>();
					findSquare[0].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[1].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[2].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[3].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[4].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[5].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[6].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[7].color=new Color(1.0f,1.0f,1.0f,0.2f);
					findSquare[8].color=new Color(1.0f,1.0f,1.0f,0.2f);
					
					tk2dTextMesh []findTxts;
					findTxts=aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dTextMesh>();
					findTxts[0].color=new Color(1.0f,1.0f,1.0f,0.2f);
										int modeToReach=GameRPGData.playerDice[i].rewardMode;
					string nameMode=string.Empty;
					 if(modeToReach==0)
						 {nameMode="Puzzle\n";}
					 if(modeToReach==1)
						 {nameMode="Boardgame\n";}
					if(modeToReach==2)
						 {nameMode="Adv. Void\n";}
					 if(modeToReach==3)
						 {nameMode="Rogue\n";}
					 if(modeToReach==4)
						 {nameMode="Rogue Void\n";}
					
					
					findTxts[1].text=nameMode+"Dungeon "+GameRPGData.playerDice[i].rewardLevel;
				}
			}
   		}
  }
	
	/// <summary>
	/// Empties set slot 0 when setnum is 1, and slot 1 for any other value. It stores -1 in the
	/// slot, hides that slot's pouch and marker together with the preview panel and 3D dice, and
	/// dims the start button, since both sets are needed to start.
	/// </summary>
	private void ClearSet(int setnum)
	{
		AudioController.Play("SubClick");
		if(setnum==1)
		{
		
			DestroyImmediate(actualDetail);
			diceSet2Contain.SetActive(false);
			miniCancel1.SetActive(false);
			set1full=false;
			holderSet1.SetActive(false);
					dice[2].SetActive(false);
		dice[3].SetActive(false);
			GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM]=-1;
			// textIntro2 is used when the other set is still filled and textIntro when both sets
			// are now empty.
			if(set2full)
			{
				textIntro2.SetActive(true);
				textIntro.SetActive(false);
			}
			else
			{
				textIntro.SetActive(true);
				textIntro2.SetActive(false);
			}
			
			buttonStart.GetComponent<tk2dSprite>().color=new Color(1.0f,1.0f,1.0f,0.5f);
			textStart.GetComponent<tk2dTextMesh>().color=new Color(1.0f,1.0f,1.0f,0.5f);
		}
		else
		{
			DestroyImmediate(actualDetail);
			diceSet2Contain.SetActive(false);
			miniCancel2.SetActive(false);
			set2full=false;
			holderSet2.SetActive(false);
			dice[2].SetActive(false);
		dice[3].SetActive(false);
			GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM]=-1;
			if(set1full)
			{
				textIntro2.SetActive(true);
				textIntro.SetActive(false);
			}
			else
			{
				textIntro.SetActive(true);
				textIntro2.SetActive(false);
			}
			buttonStart.GetComponent<tk2dSprite>().color=new Color(1.0f,1.0f,1.0f,0.5f);
			textStart.GetComponent<tk2dTextMesh>().color=new Color(1.0f,1.0f,1.0f,0.5f);
		}
		
	}
	
	/// <summary>
	/// Handles a tile press. The option is decremented back into a die id. If slot 0 is empty the
	/// die fills it, otherwise if slot 1 is empty it fills that one, and if both are full the die
	/// is only previewed in slot 2. Filling a slot also moves its marker, draws its pouch and
	/// detail panel, and saves.
	/// </summary>
	private void DiceChoose(int chosen)
  {
    lastButtonSelect2=-1;
    // Undoes the +1 that ShowOwnedDice and ShowChosenSet add to the option.
    chosen--;
		
    diceShowned=chosen;
		if(!set1full)
		{
			
				// The preview slot is set to the same die, so ToggleMini2 shows this die's faces.
				GlobalData.playerDiceSet[2,classSelected]=chosen;
			miniCancel1.SetActive(true);
			diceSet2Contain.SetActive(true);
			// Finds the tile by the name ShowOwnedDice gave it. This lookup relies on the picked
			// value equalling the tile's die id.
			GameObject currentTranformChosen=GameObject.Find("DiceChoose"+chosen);
			
			float test=currentTranformChosen.transform.localPosition.x-32.0f;
					float test2=currentTranformChosen.transform.localPosition.y-35.0f;
					miniCancel1.transform.localPosition=new Vector3(test,test2,-0.2f);
					
				
			
			
			set1full=true;
			// The slot has to hold the die before InitPouch1 and InitSet2(0) run, because both
			// read it from playerDiceSet.
			GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM]=chosen;
					InitPouch1();
			InitSet2(0);
			// Once the other set is also filled, the hint is hidden and the start button returns
			// to full white.
			if(set2full)
				{
					textIntro2.SetActive(false);
				    textStart.GetComponent<tk2dTextMesh>().color=Color.white;
			buttonStart.GetComponent<tk2dSprite>().color=Color.white;
				}
				else
				{
					textIntro2.SetActive(true);
					textIntro.SetActive(false);
				}
			
			SaveLevel.SavePlayerPrefs();
			
			
		}
		else if(!set2full)
		{
			// Second slot, filled by the same steps as the first slot.
			GlobalData.playerDiceSet[2,classSelected]=chosen;
						miniCancel2.SetActive(true);
			GameObject currentTranformChosen=GameObject.Find("DiceChoose"+chosen);
			diceSet2Contain.SetActive(true);
			float test=currentTranformChosen.transform.localPosition.x-32.0f;
					float test2=currentTranformChosen.transform.localPosition.y-35.0f;
					miniCancel2.transform.localPosition=new Vector3(test,test2,-0.2f);
			set2full=true;
			GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM]=chosen;	
			InitPouch2();
			InitSet2(1);
			
			if(set1full)
				{
					textIntro2.SetActive(false);
				    textStart.GetComponent<tk2dTextMesh>().color=Color.white;
			buttonStart.GetComponent<tk2dSprite>().color=Color.white;
				}
				else
				{
					textIntro2.SetActive(true);
					textIntro.SetActive(false);
				}
			
			SaveLevel.SavePlayerPrefs();
			
		}
		else
		{
			
				// Both slots are full, so the die is only shown in the detail panel through
				// preview slot 2 and nothing is saved.
				GlobalData.playerDiceSet[2,classSelected]=chosen;
			diceSet2Contain.SetActive(true);
			InitSet2(2);
		}
			AudioController.Play("Toggle");
		
		
	}

	/// <summary>
	/// Rebuilds the scene for the newly picked class. It syncs PLAYER_CLASSNUM, hides the panels
	/// and markers, recomputes both set flags from the stored slots, redraws any filled pouch and
	/// then recreates every tile.
	/// </summary>
	private void ReinitAll()	
	{
		DestroyImmediate(actualDetail2);
		GlobalData.PLAYER_CLASSNUM=classSelected;
		diceSet2Contain.SetActive(false);
		
		holderSet1.SetActive(false);
		holderSet2.SetActive(false);
		miniCancel1.SetActive(false);
		miniCancel2.SetActive(false);
		dice[2].SetActive(false);
		dice[3].SetActive(false);
		// A slot counts as filled exactly when it does not hold -1.
		set1full=GlobalData.playerDiceSet[0,classSelected]!=-1;
		set2full=GlobalData.playerDiceSet[1,classSelected]!=-1;
		if(GlobalData.playerDiceSet[0,classSelected]!=-1)
		{
						
						InitPouch1();
		}
			if(GlobalData.playerDiceSet[1,classSelected]!=-1)
			{
						InitPouch2();
			}
			DestroyImmediate(actualDetail2);
						
			// DestroyImmediate removes the old tiles at once, so their names are gone before the
			// rebuilt tiles reuse them and a later GameObject.Find cannot match a stale tile.
			for(int i=aPlacer.Count-1;i>=0;i--)
			{DestroyImmediate(aPlacer[i]);}
			aPlacer.Clear();
			
       // ShowOwnedDice resets diceLoc to the grid origin, so the new grid starts at the top-left
       // again.
       ShowOwnedDice();
	}
	
	/// <summary>
	/// Copies the preview die in slot 2 into slot 0 when it differs from slot 1, or otherwise into
	/// slot 1 when it differs from slot 0. It then moves that slot's marker to the tile and shows
	/// the panel. A preview equal to both slots changes nothing.
	/// </summary>
	private void AddSet()
	{
		
		
		if(GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM]!=GlobalData.playerDiceSet[2,GlobalData.PLAYER_CLASSNUM])
		{
			 diceSet2Contain.SetActive(true);
			 GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM]=GlobalData.playerDiceSet[2,GlobalData.PLAYER_CLASSNUM];
			DestroyImmediate(actualDetail);
			set1full=true;
			 GameObject currentTranformChosen=GameObject.Find("DiceChoose"+GlobalData.playerDiceSet[2,GlobalData.PLAYER_CLASSNUM]);
			
			float test=currentTranformChosen.transform.localPosition.x-32.0f;
					float test2=currentTranformChosen.transform.localPosition.y-35.0f;
					miniCancel1.transform.localPosition=new Vector3(test,test2,-0.2f);
			InitSet2(0);
		}else if(GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM]!=GlobalData.playerDiceSet[2,GlobalData.PLAYER_CLASSNUM])
		{
			
				 diceSet2Contain.SetActive(true);
			GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM]=GlobalData.playerDiceSet[2,GlobalData.PLAYER_CLASSNUM];
			DestroyImmediate(actualDetail);
			set2full=true;
			GameObject currentTranformChosen=GameObject.Find("DiceChoose"+GlobalData.playerDiceSet[2,GlobalData.PLAYER_CLASSNUM]);
			
			float test=currentTranformChosen.transform.localPosition.x-32.0f;
					float test2=currentTranformChosen.transform.localPosition.y-35.0f;
					miniCancel2.transform.localPosition=new Vector3(test,test2,-0.2f);
			InitSet2(1);
			
			
			
		}
		
		
	}
	
	/// <summary>
	/// Loads the damage and effect textures named by the die in set slot bag from Resources under
	/// "Textures/" and applies them to dice[0] and dice[1].
	/// </summary>
	private void InitDiceBag(int bag)
	{
			dice[0].SetActive(true);
		dice[1].SetActive(true);
		text1=dice[0].GetComponent<Renderer>().material.mainTexture;
     	text2=dice[1].GetComponent<Renderer>().material.mainTexture;
		  text1=Resources.Load("Textures/"+GameRPGData.playerDice[GlobalData.playerDiceSet[bag,classSelected]].materialDamage) as Texture;
    text2=Resources.Load("Textures/"+GameRPGData.playerDice[GlobalData.playerDiceSet[bag,classSelected]].materialEffect) as Texture;
		  dice[0].GetComponent<Renderer>().material.mainTexture=text1;
     	dice[1].GetComponent<Renderer>().material.mainTexture=text2;
	}
	
		/// <summary>
		/// Applies the same two textures to dice[2] and dice[3], the preview pair, and shows both
		/// dice.
		/// </summary>
		private void InitDiceSelect(int bag)
	{
			dice[2].SetActive(true);
		dice[3].SetActive(true);
		text3=dice[2].GetComponent<Renderer>().material.mainTexture;
     	text4=dice[3].GetComponent<Renderer>().material.mainTexture;
		  text3=Resources.Load("Textures/"+GameRPGData.playerDice[GlobalData.playerDiceSet[bag,classSelected]].materialDamage) as Texture;
    text4=Resources.Load("Textures/"+GameRPGData.playerDice[GlobalData.playerDiceSet[bag,classSelected]].materialEffect) as Texture;
		  dice[2].GetComponent<Renderer>().material.mainTexture=text3;
     	dice[3].GetComponent<Renderer>().material.mainTexture=text4;
	}
	
	/// <summary>
	/// Shows the slot 0 pouch and draws the die stored in that slot, so the slot must not hold -1
	/// when this runs.
	/// </summary>
	private void InitPouch1()
	{holderSet1.SetActive(true);
		
		ShowChosenSet(ChosenSet1,GlobalData.playerDiceSet[0,classSelected]);
	}
	
	/// <summary>
	/// Shows the slot 1 pouch and draws its die under the same rule as InitPouch1.
	/// </summary>
	private void InitPouch2()
	{
		holderSet2.SetActive(true);
		ShowChosenSet(ChosenSet2,GlobalData.playerDiceSet[1,classSelected]);
	}
	
	/// <summary>
	/// Draws die setnum on a pouch with the same sprite layout as a grid tile. Its button sends
	/// ownedDice[setnum]+1, so pressing a pouch goes through DiceChoose like pressing the tile.
	/// </summary>
	private void ShowChosenSet(GameObject SET, int setnum)
	{
				findButton=SET.GetComponent<tk2dButtonOriginal>();
			  findTxt=SET.GetComponentInChildren<tk2dTextMesh>();
			findSquare=SET.GetComponentsInChildren<tk2dSprite>();
				findButton.messageOption=GlobalData.ownedDice[setnum]+1;
			findButton.targetObject=diceManager;
				findTxt.text=""+setnum;
				findTxt.Commit();
			SetTxt(setnum);
				dieDamageNumber=GameRPGData.playerDice[setnum].dieDamage;
    		dieEffectNumber=GameRPGData.playerDice[setnum].dieEffect;
			
			findSquare[0].spriteId=numIDSquareType[typeNumber];
		findSquare[3].spriteId=numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber,5]-1];
				
		findSquare[7].spriteId=numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber,4]-1];
				
				findSquare[2].spriteId=numIDRarity[GameRPGData.playerDice[setnum].rarity];
				findSquare[6].spriteId=numIDRarity[GameRPGData.playerDice[setnum].rarity];
	}
	
	/// <summary>
	/// Starts the game only when both sets are filled. It sets the mode globals, commits the class
	/// through SelectClass and loads one of four level-select scenes based on progress; otherwise
	/// it plays a refusal sound.
	/// </summary>
	private void StartRPG()
	{
		if(set1full&set2full)
		{
			AudioController.Play("Click");
			GlobalData.GameMode="NORMAL";
			GlobalData.GameState="RPG";
			GlobalData.DUNGEON_MODE=2;

				// SelectClass also saves the player preferences, so the class and sets are stored
				// before the scene changes.
				SelectClass(classSelected);

		// Progress index 1 is used when GlobalData.VOID is false and index 2 when it is true.
		if(!GlobalData.VOID)
		{
			// With no last-loaded level (0), the highest level reached picks the scene instead.
			// Below 32 gives scene 1, below 63 scene 2, below 94 scene 3 and anything else scene
			// 4. For example, LevelReached 70 loads SelectLevelRPG3, and the lite build always
			// loads SelectLevelRPG1.
			if(GlobalData.lastLevelLoad[1]==0)
			{
				if(GlobalData.LevelReached[1]<32|GlobalData.isLiteVersion)
				{Application.LoadLevel("SelectLevelRPG1");}
				else if(GlobalData.LevelReached[1]<63)
				{Application.LoadLevel("SelectLevelRPG2");}
				else if(GlobalData.LevelReached[1]<94)
				{Application.LoadLevel("SelectLevelRPG3");}
				else
				{Application.LoadLevel("SelectLevelRPG4");}
			}
			else
			{
				if(GlobalData.lastLevelLoad[1]<32|GlobalData.isLiteVersion)
				{Application.LoadLevel("SelectLevelRPG1");}
				else if(GlobalData.lastLevelLoad[1]<63)
				{Application.LoadLevel("SelectLevelRPG2");}
				else if(GlobalData.lastLevelLoad[1]<94)
				{Application.LoadLevel("SelectLevelRPG3");}
				else
				{Application.LoadLevel("SelectLevelRPG4");}
			}
	}
		else
		{
			if(GlobalData.lastLevelLoad[2]==0)
			{
				if(GlobalData.LevelReached[2]<32|GlobalData.isLiteVersion)
				{Application.LoadLevel("SelectLevelRPG1");}
				else if(GlobalData.LevelReached[2]<63)
				{Application.LoadLevel("SelectLevelRPG2");}
				else if(GlobalData.LevelReached[2]<94)
				{Application.LoadLevel("SelectLevelRPG3");}
				else
				{Application.LoadLevel("SelectLevelRPG4");}
			}
			else
			{
				if(GlobalData.lastLevelLoad[2]<32|GlobalData.isLiteVersion)
				{Application.LoadLevel("SelectLevelRPG1");}
				else if(GlobalData.lastLevelLoad[2]<63)
				{Application.LoadLevel("SelectLevelRPG2");}
				else if(GlobalData.lastLevelLoad[2]<94)
				{Application.LoadLevel("SelectLevelRPG3");}
				else
				{Application.LoadLevel("SelectLevelRPG4");}
			}
	}
		}
		else
		{
			AudioController.Play("NotGood");
		}

	}

	/// <summary>
	/// Shows set slot 0 in the detail panel by copying it into preview slot 2. Resetting
	/// lastButtonSelect2 makes the next face press open the big view instead of closing it.
	/// </summary>
	private void SwitchSet1()
	{
		miniCancel1.SetActive(true);
		diceSet2Contain.SetActive(true);
		lastButtonSelect2=-1;
		GlobalData.playerDiceSet[2,classSelected]=GlobalData.playerDiceSet[0,classSelected];
			InitPouch1();
		InitSet2(0);
		
	}

	/// <summary>
	/// Does the same as SwitchSet1 for set slot 1.
	/// </summary>
	private void SwitchSet2()
	{
		miniCancel2.SetActive(true);
		diceSet2Contain.SetActive(true);
		lastButtonSelect2=-1;
		GlobalData.playerDiceSet[2,classSelected]=GlobalData.playerDiceSet[1,classSelected];
			InitPouch2();
		InitSet2(1);
		
	}

	/// <summary>
	/// Writes the class number, name, gender and voice pitch into GlobalData for job 1 to 4 when
	/// that class is unlocked. Any other value, or a locked class, falls back to Warrior (class 0).
	/// For example, job 3 with ClassUnlocked[3] false becomes Warrior.
	/// </summary>
	private void SelectClass( int job)
	{
		if(job==1&GlobalData.ClassUnlocked[1])
		{
			GlobalData.PLAYER_CLASSNUM=1;
			GlobalData.PLAYER_CLASS="Archer";
			// Gender comes from the per-class flag, where true means "Male" and false means
			// "Female".
			if(GlobalData.ARCHER_GENDER==true)
			{GlobalData.PLAYER_GENDER="Male";}
			else
			{GlobalData.PLAYER_GENDER="Female";}
			
			GlobalData.PLAYER_PITCH=1;
		}
		else if(job==2&GlobalData.ClassUnlocked[2])
		{
			GlobalData.PLAYER_CLASSNUM=2;
			GlobalData.PLAYER_CLASS="Priest";
			if(GlobalData.PRIEST_GENDER==true)
			{GlobalData.PLAYER_GENDER="Male";}
			else
			{GlobalData.PLAYER_GENDER="Female";}
			
			GlobalData.PLAYER_PITCH=0;
		}
		else if(job==3&GlobalData.ClassUnlocked[3])
		{
			GlobalData.PLAYER_CLASSNUM=3;
			GlobalData.PLAYER_CLASS="Mage";
			if(GlobalData.MAGE_GENDER==true)
			{GlobalData.PLAYER_GENDER="Male";}
			else
			{GlobalData.PLAYER_GENDER="Female";}
			
			GlobalData.PLAYER_PITCH=2;
		}
		else if(job==4&GlobalData.ClassUnlocked[4])
		{
			GlobalData.PLAYER_CLASSNUM=4;
			GlobalData.PLAYER_CLASS="Thief";
			if(GlobalData.THIEF_GENDER==true)
			{GlobalData.PLAYER_GENDER="Male";}
			else
			{GlobalData.PLAYER_GENDER="Female";}
			
			GlobalData.PLAYER_PITCH=-2;
		}
		else
		{
			GlobalData.PLAYER_CLASSNUM=0;
			GlobalData.PLAYER_CLASS="Warrior";
			if(GlobalData.WARRIOR_GENDER==true)
			{GlobalData.PLAYER_GENDER="Male";}
			else
			{GlobalData.PLAYER_GENDER="Female";}
			
			GlobalData.PLAYER_PITCH=-1;
		}
		// The chosen class is saved together with the rest of the player preferences.
		SaveLevel.SavePlayerPrefs();
	}
}
