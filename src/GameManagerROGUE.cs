/*
 * Sets up a rogue-mode dungeon scene and holds the grid pathfinder it uses. Start first settles
 * which of three entry modes applies: a new game, reloading a saved point, or moving to the next
 * level. It then resets shared GlobalData, turns the level text into LevelData arrays, and builds
 * darks, objects and tiles. After that it finds scene objects, sizes the background and places the
 * camera. InitNumbers zeroes the player's progress and rebuilds the three power icons, and
 * InitDarks spawns dark tiles and marks blocked cells in the World grid that FindPath searches.
 * Most state is shared through the static GlobalData and LevelData classes, so the call order in
 * Start matters.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public partial class GameManagerROGUE : MonoBehaviour {
	/// <summary>
	/// Plain grid coordinate; FindPath always fills Z with 0, and World only reads X and Y.
	/// </summary>
	public class Point3D { public int X, Y, Z; public Point3D(int x, int y, int z) { X = x; Y = y; Z = z; } }
	/// <summary>
	/// Walkability grid for pathing: blocked is indexed [x, y] and sized Width × Height, and the
	/// constructor's depth argument is not stored.
	/// </summary>
	public class World {
		bool[,] blocked;
		public int Width, Height;
		public World(int width, int height, int depth) { Width = width; Height = height; blocked = new bool[width, height]; }
		/// <summary>
		/// Coordinates outside the grid are dropped without error, so callers may mark any cell
		/// without range-checking first.
		/// </summary>
		public void MarkPosition(Point3D p, bool isBlocked) { if (p.X >= 0 && p.Y >= 0 && p.X < Width && p.Y < Height) blocked[p.X, p.Y] = isBlocked; }
		// Plain A* over the 4 neighbours; the end cell may be blocked (mob, item, wall). Returns start..end, or null.
		public List<Point3D> FindPath(int sx, int sy, int ex, int ey) {
			// Only the end is range-checked; the start must already lie inside the grid or the
			// array indexing below throws.
			if (ex < 0 || ey < 0 || ex >= Width || ey >= Height) return null;
			// Each cell is also encoded as one int, x * Height + y, so open entries and parent
			// links fit in plain ints; from keeps -1 for a cell with no parent.
			int[,] g = new int[Width, Height]; int[,] from = new int[Width, Height]; bool[,] closed = new bool[Width, Height];
			for (int i = 0; i < Width; i++) for (int j = 0; j < Height; j++) { g[i, j] = int.MaxValue; from[i, j] = -1; }
			// The start cell's own blocked flag is never read, so a path can begin on a blocked
			// cell.
			List<int> open = new List<int>(); g[sx, sy] = 0; open.Add(sx * Height + sy);
			int[] dx = {1, 0, -1, 0}; int[] dy = {0, 1, 0, -1};
			while (open.Count > 0) {
				// Linear scan for the lowest f = g + Manhattan distance; with strict less-than the
				// earliest entry wins ties, so the same grid always gives the same path.
				int best = 0, bestF = int.MaxValue;
				for (int k = 0; k < open.Count; k++) {
					int ax = open[k] / Height, ay = open[k] % Height;
					// Every step costs 1 and moves are 4-way, so the Manhattan estimate never
					// overstates the remaining cost and a cell taken from the open list already
					// has its shortest g.
					int f = g[ax, ay] + Math.Abs(ax - ex) + Math.Abs(ay - ey);
					if (f < bestF) { bestF = f; best = k; }
				}
				int cur = open[best]; open.RemoveAt(best);
				int cx = cur / Height, cy = cur % Height; closed[cx, cy] = true;
				// When start equals end the first pass lands here and returns a one-element path.
				if (cx == ex && cy == ey) {
					List<Point3D> path = new List<Point3D>();
					// Follows parent links back to the start, whose from stays -1, inserting at
					// the front to get start..end; e.g. start (0,0) and end (2,0) on an empty grid
					// give (0,0), (1,0), (2,0).
					for (int c = cur; c != -1; c = from[c / Height, c % Height]) path.Insert(0, new Point3D(c / Height, c % Height, 0));
					return path;
				}
				for (int d = 0; d < 4; d++) {
					int nx = cx + dx[d], ny = cy + dy[d];
					if (nx < 0 || ny < 0 || nx >= Width || ny >= Height || closed[nx, ny]) continue;
					// A blocked neighbour is entered only when it is the target, so a path can end
					// on a mob or wall but never pass through one.
					if (blocked[nx, ny] && !(nx == ex && ny == ey)) continue;
					// The Contains check keeps each cell in the open list once; a cheaper route
					// later only updates its g and from in place.
					if (g[cx, cy] + 1 < g[nx, ny]) { g[nx, ny] = g[cx, cy] + 1; from[nx, ny] = cur; if (!open.Contains(nx * Height + ny)) open.Add(nx * Height + ny); }
				}
			}
			// Open list exhausted: the target cannot be reached from the start.
			return null;
		}
	}
	public enum MobType { Basic, Elemental, Vampiric, Magical, Poisonous, Undead }

	public GameObject Npc1, Npc2, Npc3, Npc4, Npc5, Npc1TXT, Npc2TXT, Npc3TXT, Npc4TXT, Npc5TXT;
	public GameObject ClickDice, CursorParticle, InventoryObj, NameAtStart, altPowerAnim2, altPowerAnim3, camSprite, camUI, chest, clickDismiss, cursor, daggers, diceBar;
	public GameObject effectDragonFire, effectFire, fightdetailspot, fightdetailspot2, fondNoirTotal, fondNoirTotalF, fondShowDice, fondcarreau, holderLifeM, holderLifeP;
	public GameObject humanHand, monsterHand, icoDamageMob, icoEffectMob, locDice1, locDice2, mainMenuIntro, mobShadow1, mobShadow2, playerShadow1, playerShadow2;
	public GameObject reUpMobTxt, reUpPlayerTxt, set1, set2, startInfos, warningBoss, warningZone;
	public GameObject[] cadreP = new GameObject[3];
	public GameObject[] cursed = new GameObject[4];
	public GameObject[] dice = new GameObject[9];
	public GameObject[] miniPower = new GameObject[3];
	public tk2dCamera TCAM;
	public tk2dUITextInput MyNameInput;
	public tk2dTextMesh MyNameInputToFill, effectFireTxt, mobDetailStart, mobDetailEnd, playerDetailStart, playerDetailEnd;
	public tk2dTextMesh[] percentPower = new tk2dTextMesh[3];
	public tk2dSprite mobFigure, setNumSprite;

	GameObject gameM, animatedFlame, levelName, levelDescription, playerLifeBar, playerManaBar, playerHolder, mobLifeBar;
	Transform camera;
	GameObject[] iconPower = new GameObject[3];
	tk2dSprite[] powerSprite = new tk2dSprite[3];
	tk2dSprite[] multiScript, multiScript2;
	Texture text1, text2, text3, text4;

	/// <summary>
	/// Per-cell object grids indexed [column, row]; their 36 × 32 size is the upper bound for the
	/// GlobalData.COLUMNS and ROWS loops in InitDarks.
	/// </summary>
	GameObject[,] darksLayer = new GameObject[36, 32];
	GameObject[,] tilesLayer = new GameObject[36, 32];
	GameObject[,] fireLayer = new GameObject[36, 32];
	GameObject[,] objectsLayer = new GameObject[36, 32];
	GameObject[,] hiddenObjectsLayer = new GameObject[36, 32];
	GameObject[,] floorLayer = new GameObject[36, 32];

	string[] indexValues = new string[8];
	string[] indexValues2 = new string[8];
	string[] indexTest = new string[8];
	int[] values2 = new int[8];
	char[] chArray = { '-' };

	List<int> aPathX = new List<int>(), aPathY = new List<int>(), aDir = new List<int>(), aMobX = new List<int>(), aMobY = new List<int>();
	List<Vector3> inMovePos = new List<Vector3>();
	bool moveToFight, attackClicked, attackMe, panActive;
	int originPointX, originPointY, dontGo, dontGo2, dontGo3, ratioHeight, ratioWidth;
	float posX, posY, smoothMove = 0.1f, pixelSize, timeLerped, fondCarreauX, fondCarreauY, diviseur;
	string actualPos = "", oldPos = "";
	Vector3 newCamPosition;
	/// <summary>
	/// Static, so one generator is shared by every instance.
	/// </summary>
	static System.Random rand = new System.Random();

	/// <summary>
	/// Start resets toGoTeleport, toPlaySound, toModifLife and goPlaceEffect back to -1 each time
	/// the scene begins.
	/// </summary>
	int toModifLife = -1, toPlaySound = -1, toGoTeleport = -1, goPlaceEffect = -1, goDestroyX = -1, goDestroyY = -1, goAttackX = -1, goAttackY = -1;
	float toPoisonDamage = -1f, toFireDamage = -1f;
	bool goDestroyWall, AnimeHitPlayer, nothurt = true, firstFireDamages, flameOn;
	string hitPlayerName = "hitPlayer";
	string[] soundList = new string[6];

	bool firstHit = true, firstDamage, isRolling, mobAttakeMe, reUpMob, reUpPlayer, modif_healinfight, modif_healinfightMob, modif_FirstStrike;
	bool modif_PlayerParade, modif_MobParade, modif_PlayerSuperParade, modif_MobSuperParade;
	/// <summary>
	/// Static fields outlive this component across scene loads, which is why Start and InitNumbers
	/// set them explicitly.
	/// </summary>
	public static bool finishingFight;
	int playerdamages, mobdamages, modifplayer, modifmob, modif_PlayerDamages, modif_MobDamages, modif_plusheal, leechdamage, bouncedamage, mobAdvance;
	int resolveX, resolveY, mobDiceChosen, toPoison, activeSpellEffect;
	/// <summary>
	/// Static; InitNumbers zeroes all four of these.
	/// </summary>
	public static int modif_PlayerAttack, modif_PlayerDefense, modif_MobAttack, modif_MobDefense;
	int[] modif_MobVsType = new int[5], modif_PlayerVsType = new int[5];
	int[] diceFaceUp = new int[4];
	Vector3[] force = new Vector3[4];
	List<string> toReplace = new List<string>();
	List<int> toReplaceX = new List<int>(), toReplaceY = new List<int>();

	bool isBoss, onlyOneAttack, onlyOneDefense, onlyOneGhost, teleport1A, teleport1B, teleport2A, teleport2B, teleport3A, teleport3B;
	int mobZoneOrigin, mobRarity, rariplayer, poolmax, quart;
	int[,] teleportCoord = new int[6, 2];

	// Sprite ids and dice indices below have no values in the sources: plain values that make the rules work.
	int[] numberShowSpell = { 69, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };
	int[] numiRedNumbers = { 23, 43, 29, 18, 4, 8, 28, 32, 9, 1, 52 };
	Color[] activeMobColor = { Color.white, new Color(0.4f, 1f, 0.4f, 1f), new Color(0.4f, 0.6f, 1f, 1f), new Color(0.8f, 0.4f, 1f, 1f) };
	int[] mobDiceCommon = { 0, 1, 2, 3, 4, 5 };
	int[] mobDiceUnCommon = { 6, 7, 8, 9, 10, 11 };
	int[] mobDiceRare = { 12, 13, 14, 15, 16, 17 };
	int[] mobDiceEpic = { 18, 19, 20, 21 };
	int[,] numPower = { { 7, 6, 8 }, { 11, 10, 9 }, { 12, 14, 13 }, { 15, 17, 16 }, { 18, 19, 20 } };
	Vector3[] miniPowerPos = new Vector3[3];
	List<int> lootcommonToFind = new List<int>(), lootuncoToFind = new List<int>(), lootrareToFind = new List<int>();

	bool cantHitKey, choosingSet, inventoryOn, mainMenuOn;
	public static bool idAtShop, UncurseAtTemple;
	int miniActive;
	private static GameManagerROGUE instance;
	float tomodX, tomodY;
	bool[,] testLayer;
	int[] availableTilesX, availableTilesY;
	int compte, dir, xtest, ytest, toMoveNumbers, plusB, dieDamageNumber, dieEffectNumber, dieRarity;
	List<string> dataToPlace = new List<string>(), mobToPlace = new List<string>();
	List<int> mobLevels = new List<int>();
	string sex = "";
	public GameObject altPowerAnim1, aprotectPoison, aprotectUndead, adivineLight;
	public GameObject[] set1damage = new GameObject[6], set1effect = new GameObject[6], set2damage = new GameObject[6], set2effect = new GameObject[6];
	public tk2dTextMesh DiceSetNumber, DiceSetNum1, DiceSetNum2;
	public tk2dSprite playerFace;
	int[] numIDRarity = { 68, 65, 64, 66 };
	int[] numIDSymbolDamage = { 5, 4, 2, 6, 1, 3, 7, 0, 10, 8 };
	int[] numIDSymbolEffect = { 22, 28, 25, 18, 15, 32, 27, 29, 70, 21, 20, 19, 31, 14, 23, 24, 16, 30, 26, 17,
		56, 52, 49, 53, 54, 59, 43, 55, 45, 46, 48, 61, 57, 47, 51, 44, 58, 62, 50, 60 };
	int[,,] numIDFace = {
		{ { 9, 26, 31, 34, 43, 50 }, { 3, 19, 25, 32, 45, 57 } },
		{ { 5, 41, 42, 37, 48, 53 }, { 0, 38, 40, 39, 55, 49 } },
		{ { 4, 13, 23, 15, 54, 52 }, { 8, 35, 22, 24, 56, 44 } },
		{ { 2, 33, 16, 14, 47, 51 }, { 7, 18, 28, 27, 46, 58 } },
		{ { 1, 21, 17, 20, 61, 62 }, { 6, 36, 30, 29, 59, 60 } },
	};
	public Texture[] cursorTextures = new Texture[22];
	int counterlife = 1;
	string numberName = "lifeNumber";
	int[] numiPlayerOnBar;
	tk2dSprite[] dice1Sprites, dice2Sprites;
	int UIRatio = 128, UIRatio2 = 256;
	public GameObject[] holderLifeMob = new GameObject[5], holderLifePlayer = new GameObject[5];
	public GameObject damagePlayer1, damagePlayer2, damagePlayer3, damageMob1, damageMob2, damageMob3, icoDamagePlayer, icoEffectPlayer;
	public tk2dTextMesh effectDragonFireTxt, damageOnMobTxt, damageOnPlayerTxt;
	public tk2dSpriteCollectionData showmobi1, showmobi2, showmobi3, showmobi4, showmobi5;
	int[] bigNumber = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
	int[] bigNumberG = { 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };
	int[] numberShowDamage = { 40, 41, 42, 43, 44, 45, 46, 47, 48, 49 };
	int[] numberShowEffect = new int[51];
	int test;
	// Use this for initialization
	private void Start () {
		// myUI is fetched first because myUI.FirstInitUI is the second-to-last call in Start.
		myUI = gameObject.GetComponent<UIManagerROGUE> ();
		//CHECK platform
		if (Screen.width>480)
		{
			// Screens wider than 480 pixels use the 2x sprite platform; 480 or narrower use 1x.
			tk2dSystem.CurrentPlatform="2x";
		}else
		{
			tk2dSystem.CurrentPlatform="1x";
		}
		// The three entry flags are reduced to one: newRogueGame wins over loadbackRogue, which
		// wins over nextRogueLevel; e.g. with loadbackRogue and nextRogueLevel both true,
		// nextRogueLevel is cleared.
		if (GlobalData.newRogueGame)
		{
			GlobalData.loadbackRogue=false;
			GlobalData.nextRogueLevel=false;
		}else if (GlobalData.loadbackRogue)
		{
			GlobalData.newRogueGame=false;
			GlobalData.nextRogueLevel=false;
		}else if (GlobalData.nextRogueLevel)
		{
			GlobalData.loadbackRogue=false;
			GlobalData.newRogueGame=false;
		}
		
		//DISABLED MOBNAME PIC
		Npc1.SetActive(false);
		Npc2.SetActive(false);
		Npc3.SetActive(false);
		Npc4.SetActive(false);
		Npc5.SetActive(false);
		Npc1TXT.SetActive(false);
		Npc2TXT.SetActive(false);
		Npc3TXT.SetActive(false);
		Npc4TXT.SetActive(false);
		Npc5TXT.SetActive(false);
		
		//CALC RATIO FOR BG
		
		//GET RATIO
		float vOrigRatioHeight=TCAM.nativeResolutionHeight;
		// For a 1024 × 768 screen, presentRatioWidth is 768/1024 × 768 = 576 and
		// presentRatioHeight is 768/768 × 1024 = 1024; the /64*64 step keeps both, so ratioHeight
		// = 576 and ratioWidth = 1024.
		float presentRatioWidth=((768f/Screen.width)*Screen.height);
		float presentRatioHeight=((768f/Screen.height)*Screen.width);
		ratioHeight=Mathf.CeilToInt(presentRatioWidth/64*64);
		ratioWidth=Mathf.CeilToInt(presentRatioHeight/64*64);
		
		panActive=false;
		
		//Misc Initiations
		float myWidth=(Screen.width/640f)*145;
		float myHeight=(Screen.height/480f)*45;
		float myHeight2=(Screen.height/480f)*45;
		
		// Pixel limits scaled from a 640 × 480 reference: on a 1280 × 960 screen myWidth is 290
		// and myHeight 90, so dontGo = 990, dontGo2 = 870 and dontGo3 = 90.
		dontGo=Screen.width-Mathf.RoundToInt(myWidth);
		dontGo2=Screen.height-Mathf.RoundToInt(myHeight);
		dontGo3=Mathf.RoundToInt(myHeight2);
		
		GlobalData.DUNGEON_MODE=3;
		
		//Clean Cursed
		cursed[0].SetActive(false);
		cursed[1].SetActive(false);
		cursed[2].SetActive(false);
		cursed[3].SetActive(false);
		warningZone.SetActive(false);
		warningBoss.SetActive(false);
		
		//MOB ANIM =FALSE
		AnimeHitPlayer=false;
		
		//LEVEL MOB INIT
		GlobalData.MOB_REALLEVEL=1;
		// Mob level, rank, real rank and zone restart at 1 and the boss flag is cleared on every
		// scene start, whatever the entry mode.
		GlobalData.MOB_RANK=1;
		GlobalData.MOB_REALRANK=1;
		GlobalData.MOB_ZONE=1;
		GlobalData.MOB_TYPE=0;
		GlobalData.MOB_isBOSS=false;
		idAtShop=false;
		
		//uncurse at temple false
		UncurseAtTemple=false;
		
		// Initiating the Array in Enigma
		LevelData.dataFullLife=new int[36,32];
		
		// Every cell of the 36 × 32 life grid starts at -1, matching the size of the layer arrays
		// above.
		for (int i=0; i<36;i++)
		{
			for (int j=0; j<32; j++)
			{
				LevelData.dataFullLife[i,j]=-1;
			}
		}
		
		//List
		inMovePos=new List<Vector3>();
		inMovePos.Clear();
		
		// Applies to every DOTween tween created afterwards that does not set its own ease.
		DOTween.defaultEaseType=Ease.Linear;
		
		goPlaceEffect=-1;
		
		//Wait 1 sec
		
		Invoke("CanGO",1f);
		
		toGoTeleport=-1;
		
		//EFFECT INTEGER FOR SOUND
		toPlaySound=-1;
		
		//MODIFLIFE FOR TRAP
		toModifLife=-1;
		
		//PLAYERANIM
		AnimeHitPlayer=false;
		
		//LAVA DAMAGES TRUE ?
		goDestroyWall=false;
		
		//Effect Sound List
		soundList[0]="Ouch"+GlobalData.PLAYER_GENDER;
		soundList[1]="PickItem";
		soundList[2]="DivineTrap";
		soundList[3]="MagicTrap";
		soundList[4]="NaturalTrap";
		soundList[5]="Teleport";
		
		
		//Active POWERS INIT

		miniActive=0;
		// miniActive starts at 0, and the three mini power slots get fixed offsets; the third one
		// uses z = 3 where the first two use -3.
		miniPowerPos[0]=new Vector3(-30f,-35f,-3f);
		miniPowerPos[1]=new Vector3(10f,-35f,-3f);
		miniPowerPos[2]=new Vector3(50f,-34f,3f);	
		
		//Set Choosing
		
		choosingSet=false;
		
		//Play Music   
		
		AudioController.PlayMusic("MusicLevel");
		AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);   
		// Music and effect volumes come from the saved GlobalData values each time the scene
		// starts.
		AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);
		
		// Reload path: the save point and inventory text are restored first, then keys, powers,
		// inventory items and curses are put back in that order.
		if (GlobalData.loadbackRogue && !GlobalData.newRogueGame)
		{
			//Init Inventory First
			LoadLevelo.LoadPointRogue();
			InventoryROGUE.Instance.ConvertTextToInventory();
			
			//PLACE KEYS MINIS
			placeBackMini();
			placeBackPower();
			
			//PLACE INVENTORY ITems
			InventoryROGUE.Instance.ReplaceItems();
			
			//REPLACE CURSES
			Instance.ReplaceCurses();
		}
		
		//Allow Movements Init
		
		cantClick=false;
		
		//Init problem message
		
		GlobalData.questionAsk=false;
		cantHitKey=false;
		cantRun=false;
		finishingFight=false;
		
		//INIT POWER SPELL FALSE Palpatine Voice
		
		GlobalData.PowerSpell=false;
		
		
		//INIT Path xy
		
		aPathX=new List<int>();
		aPathY=new List<int>();
		aDir=new List<int>();
		aMobX=new List<int>();
		aMobY=new List<int>();
		
		//INIT MONSTER LIST / HIDDEN LIST
		
		listMonsters=new List<MonsterR>();
		listMonsters.Clear ();
		
		listHidden=new List<Hidden>();
		listItems=new List<Item>();
		
		//DISABLED MAIN MENU "new game" PANNEL 
		
		mainMenuOn=false;
		mainMenuIntro.SetActive(false);
		
		//Init the Number of Dice for the level

		GameRPGData.InitDice();
		
		//INIT Dice Set Player ?
		
		if (GlobalData.playerDiceSet[0,0]==-1 || GlobalData.playerDiceSet[1,0]==-1)
		{
			//INIT TWO SETS FOR THE PLAYER CLASS 1 == 0 2 == 4
			
			//PLAYER Set 1
			GlobalData.playerDiceSet[0,0]=0;
			//PLAYER Set 2
			GlobalData.playerDiceSet[1,0]=1;
			
		}
		// The dice numbers and both sets are built before ChooseDiceSet, which takes a 1-based
		// set: setDiceChosen 0 maps to 1 and any other value to 2.
		initDiceNum();
		initDiceSet1();
		initDiceSet2();
		if (GlobalData.setDiceChosen==0)
		{
			ChooseDiceSet(1);
		}else
		{
			ChooseDiceSet(2);
		}
		
		//SET DAGGER IF TRAITOR
		if (GlobalData.PLAYER_CLASSNUM!=4)
		{
			// The daggers stay visible only for class 4, the same class that InitNumbers gives
			// usePOISON.
			daggers.SetActive(false);
		}
		
		//Divider value for gui / or not
		diviseur=1f;
		// diviseur is 1 when GlobalData.VOID is set and 2 otherwise.
		if (!GlobalData.VOID)
		{
			diviseur=2f;
		}
		
		//Loading NEW ROGUE LIKE GAME
		
		if (GlobalData.newRogueGame)
		{
			//Ask for animation and forbid clicks
			
			GlobalData.questionAsk=true;
			// New game: clicks, restarts and keys (cantClick, cantRun, cantHitKey) are blocked
			// while the start panel with the name field is shown.
			cantClick=true;		
			
			//INIT GLOBALDATA	   
			
			GlobalData.RogueCompleted=false;       
			GlobalData.DUNGEON_MINIZONE=1;
			GlobalData.DUNGEON_ZONE=1;
			GlobalData.DUNGEON_BASEZONE=1;
			GlobalData.passedBOSSLEVEL=false;
			GlobalData.notNewZone=true;
			
			//ROGUE MODE
			GlobalData.RogueToMark=true;
			GlobalData.RogueMark=0;
			GlobalData.TotalBonusDef=0;
			GlobalData.inReligion=false;
			
			//SPECIALS
			GlobalData.reachSpecialROGUE = new bool[5];
			
			//ROGUE TURN BASED POWERS FALSE
			GlobalData.POWER_Vaccine=false;
			GlobalData.POWER_Antidote=false;
			GlobalData.POWER_DivineLight=false;
			GlobalData.activePower=0;
			
			//Loot Inventory
			GlobalData.lootsInInventoryTXT=String.Empty;
			
			//Inventory Full = FALSE
			GlobalData.InventoryFull=false;
			//Attack & Defense Bonus
			GlobalData.RogueBonusAttack=0;
			GlobalData.RogueBonusDefense=0;
			GlobalData.spellTaken=0;
			GlobalData.PLAYER_ATTACK_BONUS_EQUIP=0;
			GlobalData.PLAYER_ATTACK_BONUS=0;
			GlobalData.PLAYER_DEFENSE_BONUS_EQUIP=0;
			GlobalData.PLAYER_DEFENSE_BONUS=0;
			
			//ONCE A TIME
			onlyOneGhost=false;
			onlyOneAttack=false;
			onlyOneDefense=false;
			
			//Stat MOB KILLED
			GlobalData.statMobKilled=new int[10];
			GlobalData.statTotalDamages=0;
			GlobalData.statTotalReceive=0;
			GlobalData.statTotalWalls=0;
			GlobalData.statSpells=new int[3];

			//PLAYER LEVEL ROGUE AND XP TO LEVEL 
			GlobalData.PLAYER_LEVEL=1;
			// PLAYER_LEVEL was just set to 1, so the first branch applies and PLAYER_XPTOLEVEL
			// ends at 15, the same value InitNumbers sets.
			GlobalData.PLAYER_XPTOLEVEL = 30 * GlobalData.PLAYER_LEVEL;
			if (GlobalData.PLAYER_LEVEL==1)
			{
				GlobalData.PLAYER_XPTOLEVEL=15;
			}else if (GlobalData.PLAYER_LEVEL==2)
			{
				GlobalData.PLAYER_XPTOLEVEL=45;
			}

			
			//SHOW UP NAME GAME
			
			startInfos.SetActive(true);
			NameAtStart.SetActive(true);
			fondNoirTotalF.SetActive(true);
			
			//SET PLAYER NAME
			
			int myClass=GlobalData.PLAYER_CLASSNUM;
			int myGender;
			
			string myName;
			if (GlobalData.PLAYER_GENDER=="Male")
			{
				myGender=0;
			}else
			{
				myGender=1;
			}
			
			// A stored name for this gender and class takes precedence, and an empty entry falls
			// back to PLAYER_NAME; the gender index is 0 only for the exact string "Male" and 1
			// for anything else.
			if (GlobalData.CharNames[myGender,myClass]==String.Empty)
			{
				myName=GlobalData.PLAYER_NAME;
			}else
			{
				myName=GlobalData.CharNames[myGender,myClass];
			}
			
			GlobalData.RogueName=myName;
			
			MyNameInput.Text=myName;
			MyNameInputToFill.text=myName;
			MyNameInputToFill.Commit();
			
			fondNoirTotal.SetActive(true);
			
			GlobalData.questionAsk=true;

			
			//INIT FORBID RESTART
			
			cantRun=true;
			cantHitKey=true;
			
			//INIT clicks
			
			cantClick=true;
			
			//INIT the level Array First Level
			
			LevelData.initRogueLevels();
			
			//DEFINE LEVEL TO LOAD
			
			GlobalData.rogueLevelToLoad="Level "+GlobalData.levelsRogue[0];
			// The first entry of levelsRogue picks the level both as "Level N" text and as a
			// number, and actualRogueLevel restarts at 0.
			GlobalData.rogueNumberLevelToLoad=GlobalData.levelsRogue[0];
			GlobalData.actualRogueLevel=0;

			//LEVEL TO LOAD
			
			LoadLevelo.LoadGameLevelToTxtAsset(GlobalData.rogueLevelToLoad);
			// floorTypeRogue is indexed by level position, here 0; the next-level and reload paths
			// index it with actualRogueLevel.
			GlobalData.DUNGEON_ALTFLOOR=GlobalData.floorTypeRogue[0];
			//CHECK & INIT SOMES GLOBALDATA STRING
			GameData.LoadResources();
			
		}else if (GlobalData.nextRogueLevel)
		{
			//PLACE KEYS MINIS
			placeBackMini();
			placeBackPower();
			
			//CLEAN MONSTER/HIDDEN
			listMonsters.Clear ();
			listHidden.Clear();
			listItems.Clear();
			
			//ALT ACTIVATED FALSE
			altActivated=false;
			
			
			// Next level: mini-zone 5 forces floor "a", level position 0 calls Restart instead of
			// choosing a floor, and any other position takes floorTypeRogue[actualRogueLevel].
			if (GlobalData.DUNGEON_MINIZONE==5)
			{
				GlobalData.DUNGEON_ALTFLOOR="a";
			}else if (GlobalData.actualRogueLevel==0)
			{
				//RESTART
				Restart();
			}else
			{
				GlobalData.DUNGEON_ALTFLOOR=GlobalData.floorTypeRogue[GlobalData.actualRogueLevel];
			}
			
			//CHECK & INIT SOMES GLOBALDATA STRING OTHER STUFFS
			GameData.LoadResources();
			
			//ACTIVE POWER PLACE

			if (GlobalData.activePower!=0)
			{
				//reactive the button

				SpellButton.GetComponent<tk2dSprite>().color=Color.white;
				
				//Sprite picture
				
				SpellSelected.GetComponent<tk2dSprite>().spriteId=numberShowSpell[GlobalData.activePower-1];
			}
			
			//ACTIVE SPECIAL LEVELS SHOW
			
			if (GlobalData.rogueLevelToLoad =="Level 31" || GlobalData.rogueLevelToLoad =="Level 62" || 
			    GlobalData.rogueLevelToLoad =="Level 93" || GlobalData.rogueLevelToLoad =="Level 124" || GlobalData.rogueLevelToLoad =="Level 125")
			{
				// The same five level names are treated as boss levels here and again when the
				// title is chosen further down, so both lists must change together; activePower
				// above is 1-based, with 0 meaning none.
				warningBoss.SetActive(true);
				
				//VILLAIN SPOTTED 
				AudioController.PlayMusic("BossMusic");
			}

		}
		
		// Reload path: saved prefs load and roguedungeonLayersTXT is copied into dungeonLayersTXT
		// here, before the conversion below reads dungeonLayersTXT.
		if (GlobalData.loadbackRogue && !GlobalData.newRogueGame)
		{
			//heavy load
			LoadLevelo.LoadPlayerPrefs();
			GlobalData.dungeonLayersTXT=GlobalData.roguedungeonLayersTXT;
			
			//ALTENVIRONNMENT
			GlobalData.DUNGEON_ALTFLOOR=GlobalData.floorTypeRogue[GlobalData.actualRogueLevel];
		}
		
		//MODIFY Level
		
		LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT,LevelData.dataTilesLayer,LevelData.dataSpecialTilesLayer,LevelData.dataRandomLayer,LevelData.dataObjectsLayer);
		
		//INIT 0 Values
		
		if (!GlobalData.nextRogueLevel)
		{
			// ZeroAll, MiniInit and InitNumbers run for new games and reloads only, so a next
			// level keeps the current values; on a reload, LoadPointRogue runs again further down
			// after these resets.
			ZeroAll();
			//INIT MINIS
			MiniInit();
			//INIT NUMBERS
			InitNumbers();
		}

		//Reinit the Number of Dice for the level

		GameRPGData.InitDice();

		//INIT TIMELERP
		
		timeLerped=0.0f;
		
		//physics gravity  for falling lava wall

		Physics.gravity = new Vector3(0f, 0f, 1000f);

		//LOAD TILE ARRAY
		LevelData.LoadLevelResources();
		
		//LOAD RESOURCES
		LevelData.LoadResources();
		
		//LOAD MOBS
		
		LevelData.InitMobsData();
		
		//INIT Dice Number GameManager
		
		GlobalData.diceChosen=GlobalData.playerDiceSet[GlobalData.setDiceChosen,GlobalData.PLAYER_CLASSNUM];
		mobDiceChosen=0;
		//init gameobject
		activeMob=null;
		
		
		//MODIF INIT
		
		playerdamages=0;
		mobdamages=0;
		modifplayer=0;
		modifmob=0;
		
		//Check if is loaded dungeon completed
		
		bool loadOkCheck=false;
		
		//LOAD Value GAMEMANAGER
		
		//NEW GAME
		
		if (GlobalData.newRogueGame)
		{
			// Reached with newRogueGame still set; all three flags are cleared at the end of this
			// branch, so the next-level inventory block near the end of Start does not run for a
			// new game.
			GlobalData.loadbackRogue=false;
			GlobalData.nextRogueLevel=false;
			//INIT LEVELS
			MiniInit();
			
			//INIT ROGUE LIKE LEVEL
			GlobalData.RogueBonusAttack=0;
			GlobalData.RogueBonusDefense=0;
			GlobalData.spellTaken=0;
			
			//level data
			//LOAD NEW DUNGEON LAYERS
			LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT,LevelData.dataTilesLayer,LevelData.dataSpecialTilesLayer,LevelData.dataRandomLayer,LevelData.dataObjectsLayer);
			
			//CALC RANDOM PATH
			CalcRandom();
			
			//NEW DARK LAYER
			LevelData.InitDarkLayers();
			
			//INIT DARKS
			InitDarks();
			// After CalcRandom and InitDarkLayers prepare the data, darks are built first because
			// they mark the path grid, then objects, added epics and tiles.
			InitObjects();
			AddSomeEpic();
			InitTiles();
			//INIT DICE NUMBERS
			InitDicePlayer();

			//OBJECT NEW
			gameM=GameObject.Find ("GAMEMANAGER");
			player=GameObject.Find ("player");
			levelName=GameObject.Find("LevelName");
			levelDescription=GameObject.Find("LevelDescription");
			int myLevel=GlobalData.actualRogueLevel+1;
			
			levelName.GetComponent<tk2dTextMesh>().text=String.Empty;
			levelName.GetComponent<tk2dTextMesh>().Commit();
			levelDescription.GetComponent<tk2dTextMesh>().text=String.Empty;
			levelDescription.GetComponent<tk2dTextMesh>().Commit();
			
			GlobalData.newRogueGame=false;
			GlobalData.nextRogueLevel=false;
			GlobalData.loadbackRogue=false;
			//INIT Dice Number GameManager
			GlobalData.diceChosen=GlobalData.playerDiceSet[GlobalData.setDiceChosen,GlobalData.PLAYER_CLASSNUM];
			mobDiceChosen=0;
			// Tag Camera to value from globaldata
			camera=camSprite.transform;
			newCamPosition=camSprite.transform.position;


			//init gameobject
			activeMob=null;
			
			
			//MODIF INIT
			
			playerdamages=0;
			mobdamages=0;
			modifplayer=0;
			modifmob=0;
			
			// loadOkCheck records that one of the three entry branches ran; otherwise the fallback
			// below leaves the scene.
			loadOkCheck=true;
			
		}else if (GlobalData.loadbackRogue) //load at Level
			
		{
			// Reload branch: questionAsk is cleared and MOB_LIFE zeroed before LoadPointRogue, and
			// ReplaceSomeEpic is used where the other branches call AddSomeEpic.
			GlobalData.questionAsk=false;
			
			//load at level
			GlobalData.MOB_LIFE=0;
			LoadLevelo.LoadPointRogue();
			
			
			//CHECK DARK 
			InitDarks();
			
			//INIT TILES

			InitTiles();
			
			//INIT OBJECTS 
			
			InitObjects();
			ReplaceSomeEpic();
			//INIT DICE NUMBERS
			InitDicePlayer();
			//INIT POWER PLACE

			placeBackPower();

			//OBJECT NEW
			gameM=GameObject.Find ("GAMEMANAGER");
			player=GameObject.Find ("player");
			levelName=GameObject.Find("LevelName");
			levelDescription=GameObject.Find("LevelDescription");
			//NEW FOND NOIR MAIN
			GameObject myFond=GameObject.Find("FondNoir");
			
			//DESTROY LEVEL NAME ETC..
			Destroy(levelName);
			// On a reload the level title, description and the FondNoir object are destroyed,
			// while the next-level branch fills the title text instead.
			Destroy(levelDescription);
			Destroy(myFond);
			//Show Epic UI Menu
			ShowUpgradePlayer();
			
			//ACTIVE POWER PLACE
			
			if (GlobalData.activePower!=0)
			{

				//reactive the button
				SpellButton.GetComponent<tk2dSprite>().color=Color.white;
				
				//Sprite picture
				SpellSelected.GetComponent<tk2dSprite>().spriteId=numberShowSpell[GlobalData.activePower-1];
			}
			
			loadOkCheck=true;
			
			
		}else if (GlobalData.nextRogueLevel)
		{
			//Clean wizard eye
			GlobalData.wizardEyeLocRogue.Clear();
			
			//NEW DUNGEON LOADED FROM DUNGEONBOARD
			//content is in globalData.DungeonLayersTXT
			
			//CALC RANDOM PATH
			CalcRandom();

			//init dark
			
			LevelData.InitDarkLayers();
			// Next level: the wizard eye list was emptied just above, then the same build sequence
			// as a new game runs.
			InitDarks();
			InitObjects();
			AddSomeEpic();
			InitTiles();
			
			InitDicePlayer();

			//OBJECT NEW
			gameM=GameObject.Find ("GAMEMANAGER");
			player=GameObject.Find ("player");
			levelName=GameObject.Find("LevelName");
			levelDescription=GameObject.Find("LevelDescription");
			int myLevel=GlobalData.actualRogueLevel+1;

			//Warning Zone if not a special
			if (!GlobalData.notNewZone)
			{
				// warningZone is shown when notNewZone is false, and the flag is set back to true
				// so later scene starts skip it until it is cleared again.
				warningZone.SetActive(true);
				GlobalData.notNewZone=true;
			}

			// Boss levels get fixed titles and others get "DUNGEON " plus the 1-based position,
			// e.g. actualRogueLevel 4 gives "DUNGEON 5"; the description is "FINAL LEVEL" for
			// Level 125 and "ZONE n" otherwise.
			if (GlobalData.rogueLevelToLoad =="Level 31")
			{
				levelName.GetComponent<tk2dTextMesh>().text="DRAGONS LAIR 01";
			}else if (GlobalData.rogueLevelToLoad =="Level 62")
			{
				levelName.GetComponent<tk2dTextMesh>().text="DRAGONS LAIR 02";
			}else if (GlobalData.rogueLevelToLoad =="Level 93")
			{
				levelName.GetComponent<tk2dTextMesh>().text="DRAGONS LAIR 03";
			}else if (GlobalData.rogueLevelToLoad =="Level 124")
			{
				levelName.GetComponent<tk2dTextMesh>().text="DRAGONS LAIR 04";
			}else if (GlobalData.rogueLevelToLoad =="Level 125")
			{
				levelName.GetComponent<tk2dTextMesh>().text="THE DEMONS LAIR";
			}

			else
			{
				levelName.GetComponent<tk2dTextMesh>().text="DUNGEON "+myLevel;
			}
			levelName.GetComponent<tk2dTextMesh>().Commit();
			
			if (GlobalData.rogueLevelToLoad =="Level 125")
			{
				levelDescription.GetComponent<tk2dTextMesh>().text="FINAL LEVEL";
			}
			else
			{
				levelDescription.GetComponent<tk2dTextMesh>().text="ZONE "+GlobalData.DUNGEON_MINIZONE;
			}
			levelDescription.GetComponent<tk2dTextMesh>().Commit();
			
			loadOkCheck=true;
		}

		// None of the three entry flags was set, so the scene sets loadbackRogue and loads the
		// dungeon board scene instead.
		if (!loadOkCheck)
		{
			GlobalData.newRogueGame=false;
			GlobalData.nextRogueLevel=false;
			GlobalData.loadbackRogue=true;
			GlobalData.questionAsk=false;
			//Houston we have a problem
			Debug.Log ("Houston we have a problem");
			Application.LoadLevel("DungeonBoardROGUE");
		}
		
		//Interface Related
		

		playerLifeBar=GameObject.Find("PlayerLifeBar");
		playerManaBar=GameObject.Find("PlayerManaBar");
		
		float myDUNGEON_ROW=GlobalData.ROWS*64;
		float myHeightScreen=Screen.height;
		float posY;
		


		
		//INIT PLAYER RELIGIOUS
	
		GlobalData.Religious=true;

		//CHANGE FOND SIZE

		switch (GlobalData.DUNGEON_SIZE)
		{
		// Each size step adds 640 units to both axes of the background scale; values other than 1
		// to 3 leave the scale as it was.
		case 1 :
			fondCarreauX=1280;
			fondCarreauY=992;
			fondcarreau.transform.localScale=new Vector3(fondCarreauX,fondCarreauY,1f);
			break;
		case 2 :
			fondCarreauX=1920;
			fondCarreauY=1632;
			fondcarreau.transform.localScale=new Vector3(fondCarreauX,fondCarreauY,1f);
			break;
		case 3 :
			fondCarreauX=2560;
			fondCarreauY=2272;
			fondcarreau.transform.localScale=new Vector3(fondCarreauX,fondCarreauY,1f);
			break;
		}

		posY=128f;
		
		//INIT ZOOM State
		
		UnityEngine.Cursor.visible=true;
		// On screens taller than 768 pixels, the UI camera's first resolution override stops
		// auto-scaling.
		if (Screen.height>768)
		{
			camUI.GetComponent<tk2dCamera>().resolutionOverride[0].autoScaleMode=tk2dCameraResolutionOverride.AutoScaleMode.None;
		}
		
		// The starting zoom is 1.5, and the 96 passed to ChangeRatio is the 64-unit tile times
		// 1.5.
		TCAM.ZoomFactor=1.5f;
		GlobalData.zoomState=-1;
		pixelSize=1.5f;
		ChangeRatio(96);
		
		//INIT CAMERA POSITION
		
		CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
		
		//WAIT FOR CAMERA
		
		StartCoroutine(WaitForCamera());

		// GameObject.Find only returns active objects, so the flame must be looked up while still
		// active and hidden afterwards.
		animatedFlame=GameObject.Find("AnimatedFlame");
		animatedFlame.SetActive(false);
		flameOn=false;
		
		if (GlobalData.isOnFire!=0)
		{
			//ANIMATE THE FLAME ACTIVE 
			
			animatedFlame.SetActive(true);
			flameOn=true;
			
			//DAMAGES
			
			effectFire.SetActive(true);
			// DamageFire's first index is the 1-based mini-zone minus one, and column 1 is the
			// value shown as the fire damage text.
			effectFireTxt.text=String.Empty+LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE-1,1];
			effectFireTxt.Commit();
		}
		
		//LEVEL UPGRADE FROM SAVEGAME
		
		ShowUpgradePlayer();
		
		//CHECK TO REITIALIZE THE WIZARD EYE
		
		retraceWizardEye();
		
		//INIT LEVEL PLAYER
		
		InitLevelPlayer();
		initFace();

		//FIRST INVENTORY LOAD
		if (GlobalData.nextRogueLevel)
		{
			// Only the next-level path reaches this: the new-game branch cleared nextRogueLevel,
			// and a reload restored its inventory near the top of Start.
			InventoryROGUE.Instance.ConvertTextToInventory();
			
			//PLACE KEYS MINIS
			placeBackMini();
			placeBackPower();
			
			//PLACE INVENTORY ITems
			InventoryROGUE.Instance.ReplaceItems();

			//REPLACE CURSES
			Instance.ReplaceCurses();
		}

		//INIT MY UI
		myUI.FirstInitUI();
		
		//Replace Religious Active Powers if needed
		ReplaceActivePowers();

	}
	
	//INIT NUMBERS

	
	private void InitNumbers()
	{
		//Equipments
		GlobalData.weaponEquiped=-1;
		GlobalData.armorEquiped=-1;
		GlobalData.accessoryEquiped=-1;
		GlobalData.InventoryFull=false;


		GlobalData.PLAYER_ATTACK_BONUS_POISON=0;
		GlobalData.GOLDPOUCH=false;
		GlobalData.FIRERESIST=false;
		GlobalData.vsELEMENTS=0;
		GlobalData.allDOORS=false;
		GlobalData.seeTRAPS=false;
		GlobalData.CLOAKvsPOISON=false;
		//Init powers
		GlobalData.weaponEquiped=-1;
		GlobalData.armorEquiped=-1;
		GlobalData.accessoryEquiped=-1;
		GlobalData.weaponPower=-1;
		GlobalData.armorPower=-1;
		GlobalData.accessoryPower=-1;
		
		// Each of the three equipment slots starts with 3 charges and no power (-1).
		GlobalData.weaponCharge=3;
		GlobalData.armorCharge=3;
		GlobalData.accessoryCharge=3;
		//REINIT ALL KNOWS
		
		//CURSED
		
		GlobalData.Cursed=new bool[4];
		
		//POTIONS / SCROLLS
		if (GlobalData.newRogueGame)
		{
			// Known potions (12) and scrolls (30) reset only for a new game, so a reload keeps
			// what was identified.
			GlobalData.KnownPotionsRogue=new bool[12];
			GlobalData.KnownScrollsRogue=new bool[30];
		}
		
		//EPIC STUFF INIT
		
		GlobalData.listEpicX.Clear();
		GlobalData.listEpicY.Clear();

		//WEAPON PLAYER
		GlobalData.PLAYER_ATTACK_BONUS_EQUIP=0;

		//ARMOR PLAYER PROTEC
		GlobalData.PLAYER_DEFENSE_BONUS_EQUIP=0;
		
		//FIGHTER TYPE DAMAGES
		
		//0 physical
		//1 magic
		//2 undead
		//3 plants
		//4 earth
		
		GlobalData.PLAYER_DAMAGES_TYPE=0;
		GlobalData.usePOISON=false;
		
		//MAGE & WARRIOR
		if (GlobalData.PLAYER_CLASSNUM==3)
		{
			// Class 3 switches the damage type to 1; class 4 keeps type 0 but gets usePOISON.
			GlobalData.PLAYER_DAMAGES_TYPE=1;

		}
		
		//TRAITOR
		
		if (GlobalData.PLAYER_CLASSNUM==4)
		{
			GlobalData.usePOISON=true;
		}
		
		//SPELL TO ZERO
		
		ResetPower();
		
		//ALT ACTIVE POWER RESET
		
		GlobalData.activeAltPower=0;
		altActivated=false;

		//FINISHING FALSE

		finishingFight=false;
		
		//MODIFS
		modif_FirstStrike=false;
		modif_PlayerDamages=0;
		modif_MobDamages=0;
		modif_PlayerDefense=0;
		modif_MobDefense=0;
		modif_MobParade=false;
		modif_PlayerParade=false;
		modif_MobSuperParade=false;
		modif_PlayerSuperParade=false;
		modif_PlayerAttack=0;
		modif_MobAttack=0;
		modif_MobVsType=new int[5];
		modif_PlayerVsType=new int[5];
		
		
		//POWER SPELL
		
		GlobalData.PowerSpell=false;
		activeSpellEffect=0;
		GlobalData.activePower=0;
		
		//DiceChosen level
		
		GlobalData.diceChosen=GlobalData.playerDiceSet[GlobalData.setDiceChosen,GlobalData.PLAYER_CLASSNUM];
		
		//BonusEvasion
		
		GlobalData.BonusEvasion=false;
		
		
		//PLAYER LEVEL STUPID POINTS
		
		GlobalData.PLAYER_XP=0;
		// XP restarts at 0 with 15 needed for the next level, matching the new-game value in
		// Start.
		GlobalData.PLAYER_XPTOLEVEL=15;
		GlobalData.PLAYER_XPSURPLUS=0;
		
		
		
		//BENEDICTIONS IMPLANT
		
		GlobalData.spellTaken=0;
		GlobalData.chikenTaken=0;
		GlobalData.manaTaken=0;
		
		
		//---------------------------
		//RPG LIKE: POO level Globals
		
		GlobalData.PLAYER_GOLD=0;
		
		//---------------------------
		//RPG LIKE: Religion Globals
		
		GlobalData.PLAYER_PIETY=0;
		
		//---------------------------
		//RPG LIKE: ITEMS Globals
		GlobalData.PLAYER_ATTACK_BONUS=0;
		GlobalData.PLAYER_DEFENSE_BONUS=0;
		//---------------------------
		//RPG LIKE: Potions Globales // Global Player
		
		GlobalData.POISON_FORCE=0;
		GlobalData.POISON_POWER=0;
		GlobalData.WEAKNESS_FORCE=0;
		GlobalData.isPoisoned=false;
		GlobalData.inReligion=false;
		GlobalData.WallSpell=false;
		GlobalData.IceSpell=false;
		GlobalData.LifeBonus=0;
		GlobalData.ManaBonus=0;
		//RPG LIKE: Potions Globales // Global Mob
		GlobalData.ResistPoison=false;
		GlobalData.FirstStrike=false;
		GlobalData.ResistWeakness=false;
		GlobalData.FirstStrike=false;
		
		//RPG LIKE: Religion Globales (Benedictions Temple)
		GlobalData.BonusEvasion=false;
		GlobalData.BonusRestoreLife=false;
		GlobalData.BonusPlant=false;
		GlobalData.BonusEarth=false;
		GlobalData.BonusWalls=false;
		GlobalData.BonusUndead=false;
		GlobalData.BonusLifeAfterFight=false;
		GlobalData.BonusMana=false;
		GlobalData.BonusSpell=false;
		GlobalData.BonusDamages=false;
		GlobalData.ReflectDamages=false;
		GlobalData.BonusPoison=false;
		GlobalData.BonusEvade=false;
		GlobalData.BonusBlind=false;
		GlobalData.BenedictionChosen=0;
		GlobalData.MobDetected=false;
		GlobalData.inReligion=false;
		GlobalData.Religious=false;
		//Temple buyItem false
		GlobalData.buyItem1=false;
		GlobalData.buyItem2=false;
		GlobalData.buyItem3=false;
		GlobalData.buyItem4=false;
		GlobalData.deity1Bene1=false;
		GlobalData.deity1Bene2=false;
		GlobalData.deity2Bene1=false;
		GlobalData.deity2Bene2=false;
		
		GlobalData.AltPower=new int[3];
		
		gameM=GameObject.Find ("GAMEMANAGER");
		
		//POWER SPELLS ICONS
		
		//PREDESTROY THE ITEM INSIDE
		Destroy(iconPower[0]);
		// Icons from an earlier call are destroyed before new ones are made, so repeated calls do
		// not pile up copies in the frames.
		Destroy(iconPower[1]);
		Destroy(iconPower[2]);
		
		//incarnation of the token
		
		iconPower[0]=Instantiate((Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-1"+"") as GameObject), cadreP[0].transform.position, transform.rotation) as GameObject;
		// The prefab path is built from class number and slot, e.g. class 2, slot 1 loads
		// "Prefabs/GameUI/power2-1"; each copy is parented to its cadreP frame at that frame's
		// position.
		iconPower[0].transform.parent=cadreP[0].transform;
		iconPower[1]=Instantiate((Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-2"+"") as GameObject), cadreP[1].transform.position, transform.rotation) as GameObject;
		iconPower[1].transform.parent=cadreP[1].transform;
		iconPower[2]=Instantiate((Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-3"+"") as GameObject), cadreP[2].transform.position, transform.rotation) as GameObject;
		iconPower[2].transform.parent=cadreP[2].transform;
		
		
		//DEFINE GAMEOBJECT
		iconPower[0].GetComponent<tk2dButtonOriginal>().targetObject=gameM ;
		// Button presses on all three icons are sent to the GAMEMANAGER object found above.
		iconPower[1].GetComponent<tk2dButtonOriginal>().targetObject=gameM ;
		iconPower[2].GetComponent<tk2dButtonOriginal>().targetObject=gameM ;
		
		powerSprite[0]=iconPower[0].GetComponent<tk2dSprite>();
		powerSprite[1]=iconPower[1].GetComponent<tk2dSprite>();
		powerSprite[2]=iconPower[2].GetComponent<tk2dSprite>();
		
		// With VOID set, all three alt powers start at 0, icons at 20% alpha and text "0%";
		// otherwise they start at 100 with the percent text fully transparent.
		if (GlobalData.VOID)
		{
			//GRAY
			GlobalData.AltPower[0]=0;
			GlobalData.AltPower[1]=0;
			GlobalData.AltPower[2]=0;
			
			iconPower[0].GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,0.2f);
			iconPower[1].GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,0.2f);
			iconPower[2].GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,0.2f);
			
			percentPower[0].text="0%";
			percentPower[0].Commit();
			
			percentPower[1].text="0%";
			percentPower[1].Commit();
			
			percentPower[2].text="0%";
			percentPower[2].Commit();

		} else
		{
			//COLORED
			GlobalData.AltPower[0]=100;
			GlobalData.AltPower[1]=100;
			GlobalData.AltPower[2]=100;
			
			//TEXT TO INVISIBLE
			percentPower[0].color=new Color(1f,1f,1f,0f);
			percentPower[1].color=new Color(1f,1f,1f,0f);
			percentPower[2].color=new Color(1f,1f,1f,0f);
		}
		
	}
	
	/// <summary>
	/// Static accessor for the shared instance field; Start reaches ReplaceCurses through it.
	/// </summary>
	public static GameManagerROGUE Instance {
		get {
			return instance;
		}
	}
	
	
	public void InitDarks()
	{
		// ReInitLoots runs once before the grid scan, not per cell.
		ReInitLoots();
		// Scans GlobalData.COLUMNS × ROWS, which must stay within the 36 × 32 layer arrays and the
		// world grid size.
		for (int i=0; i<GlobalData.COLUMNS; i++)
		{
			for (int j=0; j<GlobalData.ROWS; j++)
			{
				// The blocking test below reads indexValues2 and values2 right after
				// testValues2(i, j) for this cell, so that call must stay before it.
				bool mydarks=LevelData.dataDarksLayer[i,j];
				//Check for values
				testValues2(i,j);

				if (mydarks)
				{
					//place the main floor first
					darksLayer[i,j]= Instantiate(LevelData.floorPrefabs[5], transform.position, transform.rotation) as GameObject;
					// Dark cells get a copy of floorPrefabs[5] named dark_i_j, placed at 64 units
					// per cell with z -5; ISO mode shifts it by -4 in x and +4 in y, and every
					// dark cell is marked blocked.
					darksLayer[i,j].name="dark_"+i+"_"+j;
					//Place the Main TILE
					if (GlobalData.VISUALIZATION_MODE==1)
					{
						//ISO
						darksLayer[i,j].transform.position=new Vector3((i*64)-4,(j*64)+4,-5f);
						//INIT the Point3D
						world.MarkPosition(new Point3D(i,j,0),true);
						
					}else
					{
						//2D
						darksLayer[i,j].transform.position=new Vector3(i*64,j*64,-5f);
					}
					//INIT the Point3D

					world.MarkPosition(new Point3D(i,j,0),true);
					
					
				}else
				{

					// A non-dark cell is blocked when its tile layer is set, or it holds a MOB, a
					// WALL, or an ITEM whose value is 0 to 5 or 8 to 15; ITEM values 6, 7 and
					// above 15 stay walkable, and cells matching nothing keep their current world
					// state.
					if (LevelData.dataTilesLayer[i,j] || indexValues2[0]=="MOB" || indexValues2[0]=="WALL" || 
					    (indexValues2[0]=="ITEM" && (values2[1]>=0 && values2[1]<=5)) ||
					    (indexValues2[0]=="ITEM" && (values2[1]>=8 && values2[1]<=15)))
					{

						world.MarkPosition(new Point3D(i,j,0),true);

					}
				}
			}
		}
	}
	
	
	
	
}
