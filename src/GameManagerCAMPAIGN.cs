/*
 * Sets up a campaign dungeon level when the scene starts, and holds the state the rest of the game
 * manager works on. Start reads the GlobalData flags and takes one of three paths: a new game, a
 * reload from a save point, or entry to the next level. Each path parses the dungeon text into
 * level arrays and then builds darks, objects, tiles, the player's dice and the camera.
 * InitNumbers clears the hero's run state and rebuilds the alt power icons. InitDarks lays the fog
 * cells and marks blocked cells in the World grid, whose FindPath routes in four directions with
 * A*. Much of the state lives in static GlobalData and LevelData fields, so the order of these
 * calls matters.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public partial class GameManagerCAMPAIGN : MonoBehaviour
{
	// variables declaration-------------------------------------------------------------  
	UIManagerCAMPAIGN myUI;
	
	int ratioWidth;
	
	/// <summary>
	/// InitDarks adds one to this for each dark cell it instantiates, and it does not reset the
	/// count first.
	/// </summary>
	int darkToClear;
	
	public GameObject effectFire;
	public tk2dTextMesh effectFireTxt;
	
	public GameObject Npc1;
	public GameObject Npc2;
	public GameObject Npc3;
	public GameObject Npc4;
	public GameObject Npc5;
	public GameObject Npc1TXT;
	public GameObject Npc2TXT;
	public GameObject Npc3TXT;
	public GameObject Npc4TXT;
	public GameObject Npc5TXT;
	
	List<Vector3> inMovePos;
	bool altActivated;
	
	bool AnimeHitPlayer;
	
	private static GameManagerCAMPAIGN instance;

	public GameObject daggers;
	
	int miniActive;
	
	public GameObject warningBoss;
	public GameObject warningZone;
	
	public GameObject mainMenuIntro;
	bool mainMenuOn;
	bool choosingSet;
	float fondCarreauX;
	float fondCarreauY;
	
	bool goDestroyWall;
	
	bool cantHitKey;
	
	int playerdamages;
	int mobdamages;
	
	int modifplayer;
	int modifmob;
	
	float timeLerped;
	
	bool modif_FirstStrike;
	int modif_PlayerDamages;
	/// <summary>
	/// These modifiers are static, so they are shared through the class rather than held per
	/// instance; InitNumbers sets all four back to 0.
	/// </summary>
	public static int modif_MobAttack;
	public static int modif_PlayerAttack;
	int modif_MobDamages;
	public static int modif_PlayerDefense;
	public static int modif_MobDefense;
	int activeSpellEffect;
	bool modif_PlayerParade;
	bool modif_MobParade;
	bool modif_PlayerSuperParade;
	bool modif_MobSuperParade;
	
	GameObject gameM;
	GameObject player;
	GameObject activeMob;
	GameObject playerLifeBar;
	GameObject playerManaBar;
	public GameObject levelName;
	public GameObject levelDescription;
	public GameObject camUI;
	GameObject animatedFlame;
	public GameObject SpellButton;
	public GameObject SpellSelected;
	public GameObject SaveNumber;
	
	public GameObject fondcarreau;
	
	/// <summary>
	/// Static and shared; Start replaces it with a new empty list each time it runs.
	/// </summary>
	public static List<MonsterR> listMonsters;
	bool onlyOneGhost;
	bool onlyOneAttack;
	bool onlyOneDefense;
	bool panActive;
	int mobDiceChosen;
	public tk2dCamera TCAM;
	int ratioHeight;
	bool testReloadCheckpoint;
	bool testExistCheckpoint;
	bool isOnline;
	
	tk2dSprite[] powerSprite;
	public GameObject[] cursed;
	public GameObject[] cadreP;
	private GameObject[] iconPower;
	public tk2dTextMesh[] percentPower;
	Vector3[] miniPowerPos;
	float diviseur;
	
	/// <summary>
	/// Indexed [column, row]. InitDarks writes only the cells whose dataDarksLayer entry is true
	/// and leaves the others as they were.
	/// </summary>
	public GameObject[,] darksLayer;
	
	bool flameOn;
	int[] numberShowSpell;
	int goPlaceEffect;
	int toGoTeleport;
	int toPlaySound;
	int toModifLife;
	string[] soundList;
	float pixelSize;
	
	/// <summary>
	/// Start indexes this by GlobalData.saveLeft to choose the sprite of the save counter.
	/// </summary>
	int[] numiRedNumbers;
	
	/// <summary>
	/// InitNumbers gives both arrays five zeroed entries.
	/// </summary>
	int[] modif_MobVsType;
	int[] modif_PlayerVsType;
	
	// COORD OF THE CELLS TO DISPLAY
	
	string[] indexValues2;
	int[] values2;
	
	// path-finding
	
	List<int> aPathX;
	List<int> aPathY;
	List<int> aDir;
	List<int> aMobX;
	List<int> aMobY;
	List<Hidden> listHidden;
	List<Item> listItems;
	
	int dontGo;
	int dontGo2;
	int dontGo3;
	
	
	/// <summary>
	/// Grid for FindPath. InitDarks marks cells in it, so it must exist and cover at least COLUMNS
	/// by ROWS before InitDarks runs.
	/// </summary>
	World world;
	/// <summary>
	/// MarkPosition reads only X and Y.
	/// </summary>
	public class Point3D { public int X, Y, Z; public Point3D(int x, int y, int z) { X = x; Y = y; Z = z; } }
	public class World {
		/// <summary>
		/// Every cell is open after construction until MarkPosition blocks it.
		/// </summary>
		bool[,] blocked;
		public int Width, Height;
		public World(int width, int height, int depth) { Width = width; Height = height; blocked = new bool[width, height]; }
		public void MarkPosition(Point3D p, bool isBlocked) { blocked[p.X, p.Y] = isBlocked; }
		// Plain A* over the 4 neighbours; the end cell may be blocked (a mob, an item, a wall to break). Returns start..end, or null.
		public List<Vector2> FindPath(int sx, int sy, int ex, int ey) {
			// g holds the best known step count from the start; from holds the encoded
			// predecessor, where -1 means none and stops the path walk.
			int[,] g = new int[Width, Height]; int[,] from = new int[Width, Height];
			for (int i = 0; i < Width; i++) for (int j = 0; j < Height; j++) { g[i, j] = int.MaxValue; from[i, j] = -1; }
			// A cell is encoded as x * Height + y. With Height 32, cell (3,5) becomes 101, and 101
			// / 32 = 3 and 101 % 32 = 5 decode it back.
			List<int> open = new List<int>(); g[sx, sy] = 0; open.Add(sx * Height + sy);
			// The four offsets are +x, +y, -x and -y; there are no diagonal steps.
			int[] dx = {1, 0, -1, 0}; int[] dy = {0, 1, 0, -1};
			while (open.Count > 0) {
				// A linear scan picks the open entry with the lowest g plus the Manhattan distance
				// to the end. Because the comparison is strict, a tie keeps the earlier entry. For
				// example, with the end at (5,5), a cell at (4,5) with g 3 scores 4, which beats
				// (5,3) with g 1, which scores 3 only if it is compared later and is lower.
				int best = 0;
				for (int k = 1; k < open.Count; k++) {
					int a = open[k], b = open[best];
					if (g[a / Height, a % Height] + Mathf.Abs(a / Height - ex) + Mathf.Abs(a % Height - ey) < g[b / Height, b % Height] + Mathf.Abs(b / Height - ex) + Mathf.Abs(b % Height - ey)) best = k;
				}
				int cur = open[best]; open.RemoveAt(best);
				int cx = cur / Height, cy = cur % Height;
				// The goal is tested when a cell is taken from the list, not when it is added.
				// With unit steps and the Manhattan estimate, this yields a shortest route.
				if (cx == ex && cy == ey) {
					List<Vector2> path = new List<Vector2>();
					// The walk runs back from the end and inserts at index 0, so the list runs
					// from start to end. The start has no predecessor, so the loop stops there.
					// When the start equals the end, the list holds one point.
					for (int c = cur; c != -1; c = from[c / Height, c % Height]) path.Insert(0, new Vector2(c / Height, c % Height));
					return path;
				}
				for (int d = 0; d < 4; d++) {
					int nx = cx + dx[d], ny = cy + dy[d];
					if (nx < 0 || ny < 0 || nx >= Width || ny >= Height) continue;
					// The start cell is never tested against blocked, so a route can begin on a
					// blocked cell.
					if (blocked[nx, ny] && !(nx == ex && ny == ey)) continue;
					// cur's g is finite here, so adding 1 cannot overflow. The Contains check
					// keeps at most one open entry per cell, and a cell already taken can be
					// re-added if a shorter route to it turns up.
					if (g[cx, cy] + 1 < g[nx, ny]) { g[nx, ny] = g[cx, cy] + 1; from[nx, ny] = cur; if (!open.Contains(nx * Height + ny)) open.Add(nx * Height + ny); }
				}
			}
			// The open list ran empty without reaching the end, so no route exists.
			return null;
		}
	}
	public enum MobType { Basic, Elemental, Vampiric, Magical, Poisonous, Undead }
	/// <summary>
	/// These flags are static, so their values outlive any one instance; Start resets idAtShop,
	/// UncurseAtTemple, cantClick, cantRun and finishingFight.
	/// </summary>
	public static bool idAtShop;
	
	public static bool UncurseAtTemple;
	
	public static bool finishingFight;
	public static bool cantClick;
	public static bool cantRun;

	/// <summary>
	/// The 36 by 32 bound matches the dataFullLife array that Start allocates.
	/// </summary>
	public GameObject[,] objectsLayer = new GameObject[36, 32];
	GameObject[,] hiddenObjectsLayer = new GameObject[36, 32];
	public GameObject[,] fireLayer = new GameObject[36, 32];
	string[] indexValues = new string[8];
	int[] values = new int[8];
	char[] chArray = new char[] { '-' };
	bool[,] testLayer;
	int[] availableTilesX, availableTilesY;
	int compte, dir, xtest, ytest;
	List<string> dataToPlace = new List<string>();
	List<string> mobToPlace = new List<string>();
	List<int> mobLevels = new List<int>();
	List<string> toReplace = new List<string>();
	List<int> toReplaceX = new List<int>();
	List<int> toReplaceY = new List<int>();
	int[,] teleportCoord = new int[6, 2];
	bool teleport1A, teleport1B, teleport2A, teleport2B, teleport3A, teleport3B;
	int mobRarity, mobZoneOrigin, poolmax, quart, numMob, activeMobRarity, mobAdvance, rariplayer, bouncedamage, leechdamage, plusB;
	int counterlife = 1;
	int toMoveNumbers, dieDamageNumber, dieEffectNumber, dieRarity;
	bool isBoss, inFight, attackMe, attackClicked, firstFireDamages, moveToFight, isRolling, inventoryOn, reUpMob, reUpPlayer, modif_healinfight, modif_healinfightMob;
	bool firstHit = true;
	int wallDamage;
	/// <summary>
	/// Static and starts true; the shown code does not change it.
	/// </summary>
	public static bool attackResolved = true;
	int[] diceFaceUp = new int[4];
	tk2dSpriteAnimator anim;
	GameObject mobLifeBar, actualDetail2;
	tk2dSprite ombre;
	tk2dSprite[] multiScriptLife, dice1Sprites, dice2Sprites, multiScript;
	Texture text1, text2, text3, text4;
	string sex, actualPos, oldPos;
	string numberName = "lifeNumber";
	float posX, posY, tomodX, tomodY;
	Vector3 newCamPosition;
	List<int> lootcommonToFind = new List<int>();
	List<int> lootuncoToFind = new List<int>();
	List<int> lootrareToFind = new List<int>();
	int UIRatio = 128, UIRatio2 = 256, resolveX, resolveY, originPointX, originPointY;
	int goAttackX = -1, goAttackY = -1;
	float toFireDamage = -1f, toPoisonDamage = -1f;
	public GameObject camSprite, cursor, ClickDice, diceBar, humanHand, monsterHand, playerShadow1, playerShadow2, icoDamageMob, icoEffectMob;
	public GameObject fondShowDice, fondNoirTotalF, clickDismiss, chest, set1, set2, deadRogue, InventoryObj, LoadingTXT, mainMenuEditor, mainMenuOnline;
	public GameObject powerActivated, altPowerAnim1, altPowerAnim2, altPowerAnim3, aprotectPoison, aprotectUndead, adivineLight, reUpMobTxt, reUpPlayerTxt;
	public GameObject fightdetailspot, fightdetailspot2, locDice1, locDice2, mobShadow1, mobShadow2;
	public GameObject[] dice = new GameObject[9];
	public GameObject[] miniPower = new GameObject[3];
	public GameObject[] set1damage = new GameObject[6];
	public GameObject[] set1effect = new GameObject[6];
	public GameObject[] set2damage = new GameObject[6];
	public GameObject[] set2effect = new GameObject[6];
	public tk2dSprite DicePowerSprite, setNumSprite, mobFigure, icoStyle, playerFace;
	public tk2dTextMesh txtStyle, playerDetailStart, playerDetailEnd, mobDetailStart, mobDetailEnd, DiceSetNumber, DiceSetNum1, DiceSetNum2;
	public tk2dUIToggleButton[] cursoreffect = new tk2dUIToggleButton[3];
	public tk2dUIToggleButton[] showfightdetails = new tk2dUIToggleButton[3];
	public tk2dUIToggleButton[] cameraplayer = new tk2dUIToggleButton[3];
	public tk2dUIToggleButton[] voiceover = new tk2dUIToggleButton[3];
	public tk2dUIToggleButton[] showdiceroll = new tk2dUIToggleButton[3];
	public tk2dUIToggleButton[] clickdicebar = new tk2dUIToggleButton[3];
	public tk2dUIScrollbar[] soundSlide = new tk2dUIScrollbar[3];
	public tk2dUIScrollbar[] musicSlide = new tk2dUIScrollbar[3];
	public Texture[] cursorTextures = new Texture[22];
	int[,,] numIDFace = {
		{ { 9, 26, 31, 34, 43, 50 }, { 3, 19, 25, 32, 45, 57 } },
		{ { 5, 41, 42, 37, 48, 53 }, { 0, 38, 40, 39, 55, 49 } },
		{ { 4, 13, 23, 15, 54, 52 }, { 8, 35, 22, 24, 56, 44 } },
		{ { 2, 33, 16, 14, 47, 51 }, { 7, 18, 28, 27, 46, 58 } },
		{ { 1, 21, 17, 20, 61, 62 }, { 6, 36, 30, 29, 59, 60 } },
	};
	int[] numIDRarity = { 68, 65, 64, 66 };
	int[] numIDSymbolDamage = { 5, 4, 2, 6, 1, 3, 7, 0, 10, 8 };
	int[] numIDSymbolEffect = { 22, 28, 25, 18, 15, 32, 27, 29, 70, 21, 20, 19, 31, 14, 23, 24, 16, 30, 26, 17,
		56, 52, 49, 53, 54, 59, 43, 55, 45, 46, 48, 61, 57, 47, 51, 44, 58, 62, 50, 60 };
	int[] numiPlayerOnBar;
	// No source gives these: plain rarity tints (common, uncommon, rare, epic), and each class's alt powers
	// (util, escape, action) taken in order from the sets the Launch* switches handle.
	public Color[] activeMobColor = { Color.white, new Color(0.4f, 1f, 0.4f, 1f), new Color(0.4f, 0.6f, 1f, 1f), new Color(0.8f, 0.4f, 1f, 1f) };
	int[,] numPower = { { 7, 6, 8 }, { 11, 10, 9 }, { 12, 14, 13 }, { 15, 17, 16 }, { 18, 19, 20 } };
	// Dice of the mobs by rarity and the damage/effect sprite ids: no source gives them, plain values.
	int[] mobDiceCommon = { 0, 1, 2, 0, 1, 2 };
	int[] mobDiceUnCommon = { 3, 4, 5, 3, 4, 5 };
	int[] mobDiceRare = { 6, 7, 8, 6, 7, 8 };
	int[] mobDiceEpic = { 9, 10, 11, 12 };
	int[] bigNumber = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
	int[] bigNumberG = { 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21 };
	int[] numberShowDamage = { 40, 41, 42, 43, 44, 45, 46, 47, 48, 49 };
	int[] numberShowEffect = new int[51];
	Vector3[] force = new Vector3[4];
	bool firstDamage;
	int test;
	tk2dSprite[] multiScript2;
	public GameObject effectDragonFire, holderLifeM, holderLifeP, icoDamagePlayer, icoEffectPlayer;
	public GameObject damageMob1, damageMob2, damageMob3, damagePlayer1, damagePlayer2, damagePlayer3;
	public GameObject[] holderLifeMob = new GameObject[5];
	public GameObject[] holderLifePlayer = new GameObject[5];
	public tk2dTextMesh effectDragonFireTxt, damageOnMobTxt, damageOnPlayerTxt;
	public tk2dSpriteCollectionData showmobi1, showmobi2, showmobi3, showmobi4, showmobi5;
	
	//-------------------------------------------------------------------------------------
	
	
	// Use this for initialization	=======================================================
	void Start()
	{
		// Taken from the same GameObject; Start ends by calling FirstInitUI on it.
		myUI = gameObject.GetComponent<UIManagerCAMPAIGN>() as UIManagerCAMPAIGN;
		// Sprite resolution follows screen width: a width of 480 selects "1x" and 481 selects
		// "2x".
		if (Screen.width > 480)
		{
			tk2dSystem.CurrentPlatform = "2x";
		}
		else
		{
			tk2dSystem.CurrentPlatform = "1x";
		}
		
		// The two online modes read the online save point flags; every other mode reads the
		// campaign ones.
		if (GlobalData.GameMode == "LISTLEVELS" || GlobalData.GameMode == "ONLINELEVELS") {
			testReloadCheckpoint = GlobalData.ReloadSavePointCAMPAIGNONLINE;
			testExistCheckpoint = GlobalData.ExistSavePointCAMPAIGNONLINE;
		} else {
			testReloadCheckpoint = GlobalData.ReloadSavePointCAMPAIGN;
			testExistCheckpoint = GlobalData.ExistSavePointCAMPAIGN;
		}
		
		if (GlobalData.GameMode == "ONLINELEVELS" || GlobalData.GameMode == "LISTLEVELS") {
			isOnline = true;
		} else {
			isOnline = false;
		}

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
		
		float ratioY = TCAM.nativeResolutionHeight;
		// With a 1024 by 768 screen, ratioWidthRaw is 768 / 1024 * 768 = 576 and ratioHeightRaw is
		// 768 / 768 * 1024 = 1024. That gives ratioHeight 576 and ratioWidth 1024, each rounded up
		// to a whole number.
		float ratioWidthRaw = (768f / Screen.width) * Screen.height;
		float ratioHeightRaw = (768f / Screen.height) * Screen.width;
		ratioHeight = Mathf.CeilToInt(ratioWidthRaw / 64 * 64);
		ratioWidth = Mathf.CeilToInt(ratioHeightRaw / 64 * 64);
		
		panActive = false;
		
		float temp1 = (Screen.width / 640f) * 145f;
		float temp2 = (Screen.height / 480f) * 45f;
		float temp3 = (Screen.height / 480f) * 45f;
		
		// These are screen-space limits scaled from a 640 by 480 layout. At 1280 by 960, temp1 is
		// 290, temp2 and temp3 are 90, so dontGo is 990, dontGo2 is 870 and dontGo3 is 90.
		dontGo = Screen.width - Mathf.RoundToInt(temp1);
		dontGo2 = Screen.height - Mathf.RoundToInt(temp2);
		dontGo3 = Mathf.RoundToInt(temp3);
		
		bool initLevel = false;
		
		// DRAGON is cleared here and read again near the end of Start, after the level has been
		// built, to choose the boss warning and music.
		GlobalData.DUNGEON_MODE = 4;
		GlobalData.DRAGON = 0;
		
		cursed[0].SetActive(false);
		cursed[1].SetActive(false);
		cursed[2].SetActive(false);
		cursed[3].SetActive(false);
		
		AnimeHitPlayer = false;
		
		// == INIT OF MOB ======================================
		
		GlobalData.MOB_REALLEVEL = 1;
		GlobalData.MOB_RANK = 1;
		GlobalData.MOB_REALRANK = 1;
		GlobalData.MOB_ZONE = 1;
		GlobalData.MOB_TYPE = 0;
		GlobalData.MOB_isBOSS = false;

		idAtShop = false;
		UncurseAtTemple = false;
		
		// Every cell starts at -1 in a fresh 36 by 32 array.
		LevelData.dataFullLife = new int[36, 32];
		for (int h = 0; h < 36; h++)
		{
			for (int j = 0; j < 32; j++)
			{
				LevelData.dataFullLife[h, j] = -1;
			}
		}

		inMovePos = new List<Vector3>();
		inMovePos.Clear();
		// Tweens that give no ease of their own now move at a constant speed.
		DOTween.defaultEaseType = Ease.Linear;
		
		goPlaceEffect = -1;
		// CanGO is invoked by name one second after Start.
		Invoke("CanGO", 1f);
		
		toGoTeleport = -1;
		toPlaySound = -1;
		toModifLife = -1;
		
		AnimeHitPlayer = false;
		
		goDestroyWall = false;
		
		soundList [0] = "Ouch" + GlobalData.PLAYER_GENDER;
		soundList [1] = "PickItem";
		soundList [2] = "DivineTrap";
		soundList [3] = "MagicTrap";
		soundList [4] = "NaturalTrap";
		soundList [5] = "Teleport";

		
		miniActive = 0;
		miniPowerPos[0] = new Vector3(-30, -35, -3);
		miniPowerPos[1] = new Vector3(10, -35, -3);
		miniPowerPos[2] = new Vector3(50, -34, 3);

		// == END INIT OF MOB =================================
		
		choosingSet = false;
		
		AudioController.PlayMusic("MusicLevel");
		AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
		AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);
		
		// == FOR CAMPAIGN ===========================
		
		if (GlobalData.loadbackCampaign){
			LoadLevelo.LoadPointCampaign();
			InventoryCAMPAIGN.Instance.ConvertTextToInventory();
			placeBackMini();
			placeBackPower();
			InventoryCAMPAIGN.Instance.ReplaceItems();
			Instance.ReplaceCurses();
		}
		
		cantClick = false;
		GlobalData.questionAsk = false;
		cantHitKey = false;
		
		cantRun = false;
		
		finishingFight = false;
		
		GlobalData.PowerSpell = false;
		
		aPathX = new List<int>();
		aPathY = new List<int>();
		aDir = new List<int>();
		aMobX = new List<int>();
		aMobY = new List<int>();
		listMonsters = new List<MonsterR> ();
		listMonsters.Clear ();
		listHidden = new List<Hidden> ();
		listItems = new List<Item> ();
		
		mainMenuOn = false;
		mainMenuIntro.SetActive(false);
		GameRPGData.InitDice();
		// If either class-0 entry of the two dice sets is unset (-1), set 0 gets dice 0 and set 1
		// gets dice 1, so there is always something to choose.
		if (GlobalData.playerDiceSet [0, 0] == -1
		    || GlobalData.playerDiceSet [1, 0] == -1) {
			GlobalData.playerDiceSet [0, 0] = 0;
			GlobalData.playerDiceSet [1, 0] = 1;
		}
		initDiceNum();
		initDiceSet1();
		initDiceSet2();
		// setDiceChosen counts from 0, while ChooseDiceSet takes 1 or 2.
		if (GlobalData.setDiceChosen == 0) {
			ChooseDiceSet(1);
		} else {
			ChooseDiceSet(2);			
		}
		
		// The daggers object stays visible only for class 4, which is also the class InitNumbers
		// gives poison.
		if (GlobalData.PLAYER_CLASSNUM != 4) {
			daggers.SetActive(false);
		}
		
		
		// diviseur is 1 in VOID mode and 2 otherwise.
		diviseur = 1;
		if (!GlobalData.VOID) {
			diviseur = 2;
		}
		
		if (GlobalData.newCampaignGame) {
			
			GlobalData.DUNGEON_MINIZONE = 1;
			
			// Alt powers start full at 100 unless VOID is set, in which case they start at 0.
			if (!GlobalData.VOID) {
				GlobalData.AltPower[0] = 100;
				GlobalData.AltPower[1] = 100;
				GlobalData.AltPower[2] = 100;
			}
			else {
				GlobalData.AltPower[0] = 0;
				GlobalData.AltPower[1] = 0;
				GlobalData.AltPower[2] = 0;				
			}
			
			GlobalData.lootsInInventoryTXT = "";
			GlobalData.InventoryFull = false;

			GlobalData.RogueBonusAttack = 0;
			GlobalData.RogueBonusDefense = 0;
			GlobalData.spellTaken = 0;
			
			GlobalData.PLAYER_ATTACK_BONUS_EQUIP = 0;
			GlobalData.PLAYER_ATTACK_BONUS = 0;
			GlobalData.PLAYER_DEFENSE_BONUS_EQUIP = 0;
			GlobalData.PLAYER_DEFENSE_BONUS = 0;
			GlobalData.TotalBonusDef = 0;
			
			GlobalData.inReligion = false;
			
 			GlobalData.POWER_Vaccine = false;
 			GlobalData.POWER_Antidote = false;
 			GlobalData.POWER_DivineLight = false;
			
 			GlobalData.activePower = 0;
 			
			onlyOneGhost = false;
			onlyOneAttack = false;
			onlyOneDefense = false;
			
			GlobalData.statMobKilled = new int[10];
			
			GlobalData.statTotalDamages = 0;
			GlobalData.statTotalReceive = 0;
			GlobalData.statTotalWalls = 0;
			GlobalData.statSpells = new int[3];
			
            GlobalData.PLAYER_LEVEL = 1;
            // With PLAYER_LEVEL fixed at 1, the product gives 30, but the level-1 branch
            // overwrites it, so a new game starts needing 15 XP.
            GlobalData.PLAYER_XPTOLEVEL = 30 * GlobalData.PLAYER_LEVEL;
            if (GlobalData.PLAYER_LEVEL == 1) {
				GlobalData.PLAYER_XPTOLEVEL = 15;
				} else if (GlobalData.PLAYER_LEVEL == 2) {
					GlobalData.PLAYER_XPTOLEVEL = 45;				
				}
			
			GlobalData.actualCampaignLevel = GlobalData.campaignPosi;
			NewCampaignHero();
			GameData.LoadResources();
		}
		else if (GlobalData.nextCampaignLevel) {
			// A board story enters its map with the board game's hero; with none yet, a new one.
			if (GlobalData.PLAYER_LIFEMAX <= 0) NewCampaignHero();
			// The mini and power slots are restored before the monster, hidden and item lists are
			// emptied for the new map.
			placeBackMini();
			placeBackPower();
			
			listMonsters.Clear ();
			listHidden.Clear ();
			listItems.Clear ();
			
			altActivated = false;
			
			GameData.LoadResources();
			
			// activePower counts from 1 and 0 means none, so value 2 selects numberShowSpell[1].
			if (GlobalData.activePower != 0) {
				SpellButton.GetComponent<tk2dSprite>().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			}
			
		}
		
		// campaignPosi counts from 1: position 3 reads campaignLevels[2].
		if (GlobalData.loadbackCampaign) {
			LoadLevelo.LoadPlayerPrefs();
			GlobalData.dungeonLayersTXT = GlobalData.campaignLevels[GlobalData.campaignPosi - 1];
		}
		// Parses the dungeon text into the tile, special tile, random and object arrays. The
		// new-game path parses the same text again below.
		LevelData.ConvertStringToLevelArrays (
			GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer,
			LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer,
			LevelData.dataObjectsLayer);
		
		
		
		// The zeroing, mini setup and InitNumbers run for a new game or a reload, but not on
		// level-up, so a hero moving on keeps stats, gold and XP. On a reload, LoadPointCampaign
		// runs again later, after these resets.
		if (!GlobalData.nextCampaignLevel) {
			ZeroAll();
			
			MiniInit();
			
			InitNumbers();
		}
		
		
		
		GameRPGData.InitDice();
		
		timeLerped = 0;
		
		// Gravity points along +z, the depth axis, rather than down the screen.
		Physics.gravity = new Vector3(0, 0, 1000);
		LevelData.LoadLevelResources();

		LevelData.LoadResources();

		LevelData.InitMobsData();

		// playerDiceSet is indexed [set, class], so set 1 of class 2 reads [1, 2].
		GlobalData.diceChosen = GlobalData.playerDiceSet[GlobalData.setDiceChosen, GlobalData.PLAYER_CLASSNUM];

		mobDiceChosen = 0;
		activeMob = null;
		
		playerdamages = 0;
		mobdamages = 0;
		
		modifplayer = 0;
		modifmob = 0;
		
		// The three branches are mutually exclusive. Each one clears the flags that would send a
		// later Start down another path.
		if (GlobalData.newCampaignGame) {
			
			// for first level
			
			MiniInit();
			LevelData.InitMobsData();
			
			GlobalData.RogueBonusAttack = 0;
			GlobalData.RogueBonusDefense = 0;
			GlobalData.spellTaken = 0;
			
			LevelData.ConvertStringToLevelArrays (
				GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer,
				LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer,
				LevelData.dataObjectsLayer);
			
			// The random layer is resolved and the dark layers are built before InitDarks. Darks
			// are laid first, then objects, then the epic additions, then tiles.
			CalcRandom();
			LevelData.InitDarkLayers();
			
			InitDarks();
			InitObjects();
			AddSomeEpic();
			
			InitTiles();
			InitDicePlayer();

			gameM = GameObject.Find("GAMEMANAGER");
			player = GameObject.Find("player");

			levelName.GetComponent<tk2dTextMesh>().text = GlobalData.DUNGEON_NAME;
			levelName.GetComponent<tk2dTextMesh>().Commit();
			levelDescription.GetComponent<tk2dTextMesh>().text = GlobalData.DUNGEON_COMMENT;
			levelDescription.GetComponent<tk2dTextMesh>().Commit();
			
			// Clearing the new-game flag keeps the next Start from treating the hero as brand new.
			GlobalData.newCampaignGame = false;

			initLevel = true;

			GlobalData.nextCampaignLevel = false;
			GlobalData.loadbackCampaign = false;
			
			GlobalData.diceChosen = GlobalData.playerDiceSet[GlobalData.setDiceChosen, GlobalData.PLAYER_CLASSNUM];
			
			mobDiceChosen = 0;
			activeMob = null;
			
			playerdamages = 0;
			mobdamages = 0;
			
			modifplayer = 0;
			modifmob = 0;
		}
		else if (GlobalData.loadbackCampaign) {

			// for savepoint

			GlobalData.newCampaignGame = false;
			GlobalData.nextCampaignLevel = false;

			GlobalData.questionAsk = false;
			GlobalData.MOB_LIFE = 0;
			
			LoadLevelo.LoadPointCampaign();
			// load level 
			// replace level layers
			
			InitDarks();
			InitTiles();
			InitObjects();
			ReplaceSomeEpic();
			InitDicePlayer();
			placeBackPower();

			gameM = GameObject.Find("GAMEMANAGER");
			player = GameObject.Find("player");
			
			levelName.GetComponent<tk2dTextMesh>().text = GlobalData.DUNGEON_NAME;
			levelName.GetComponent<tk2dTextMesh>().Commit();
			levelDescription.GetComponent<tk2dTextMesh>().text = GlobalData.DUNGEON_COMMENT;
			levelDescription.GetComponent<tk2dTextMesh>().Commit();
			
			// On a reload, the level name and description panels and the "FondNoir" cover are
			// removed at once rather than shown.
			Destroy(levelName);
			Destroy(levelDescription);
			GameObject textLoading = GameObject.Find("FondNoir");
			Destroy(textLoading);

			ShowUpgradePlayer ();
			
			
			if (GlobalData.activePower != 0) {
				SpellButton.GetComponent<tk2dSprite>().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			}
			
		}
		else if (GlobalData.nextCampaignLevel) {

			// for levelup

			GlobalData.wizardEyeLocCampaign.Clear();

			GlobalData.newCampaignGame = false;

			initLevel = true;

			GlobalData.loadbackCampaign = false;
			
			CalcRandom();
			LevelData.InitDarkLayers();
			
			InitDarks();
			InitObjects();
			AddSomeEpic();
			InitTiles();
			InitDicePlayer();
			
			gameM = GameObject.Find("GAMEMANAGER");
			player = GameObject.Find("player");
			
			levelName.GetComponent<tk2dTextMesh>().text = GlobalData.DUNGEON_NAME;
			levelName.GetComponent<tk2dTextMesh>().Commit();
			levelDescription.GetComponent<tk2dTextMesh>().text = GlobalData.DUNGEON_COMMENT;
			levelDescription.GetComponent<tk2dTextMesh>().Commit();
			
			// The zone warning appears once, and notNewZone then stays set until something outside
			// this method clears it.
			if (!GlobalData.notNewZone){
				warningZone.SetActive(true);
				GlobalData.notNewZone = true;
			}
			
		}
		

		playerLifeBar = GameObject.Find("PlayerLifeBar");
		playerManaBar = GameObject.Find("PlayerManaBar");
		
		float height = (GlobalData.ROWS * 64);
		float heightS = Screen.height;

		// InitNumbers sets Religious to false earlier in Start; here it is set back to true for
		// every path.
		GlobalData.Religious = true;
		// Each size step adds 640 to both sides of the background: size 1 is 1280 by 992, size 2
		// is 1920 by 1632, and size 3 is 2560 by 2272. Any other size leaves the scale unchanged.
		switch(GlobalData.DUNGEON_SIZE){
			case 1:
			fondCarreauX = 1280;
			fondCarreauY = 992;
			fondcarreau.transform.localScale = new Vector3(fondCarreauX, fondCarreauY, 1);
			break;
			case 2:
			fondCarreauX = 1280 + 640;
			fondCarreauY = 992 + 640;
			fondcarreau.transform.localScale = new Vector3(fondCarreauX, fondCarreauY, 1);
			break;
			case 3:
			fondCarreauX = 1280 + 640 + 640;
			fondCarreauY = 992 + 640 + 640;
			fondcarreau.transform.localScale = new Vector3(fondCarreauX, fondCarreauY, 1);
			break;
		}
		
		GlobalData.questionAsk = false;
		
		float ratio = 0;
		float posiSky = 0;
		
		float param = 128;
		
		Cursor.visible = true;
		
		// On screens taller than 768, the first resolution override of the UI camera stops
		// auto-scaling.
		if (Screen.height > 768)
		{
			camUI.GetComponent<tk2dCamera>().resolutionOverride[0].autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.None;
		}
		
		// Every path starts at zoom 1.5 with zoomState -1.
		TCAM.ZoomFactor = 1.5f;
		GlobalData.zoomState = -1;
		pixelSize = 1.5f;
		ChangeRatio(96f);

		CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
		StartCoroutine(WaitForCamera());

		animatedFlame = GameObject.Find("AnimatedFlame");
		animatedFlame.SetActive(false);
		flameOn = false;
		// Fire damage is read from DamageFire using the mini zone counted from 1, so zone 1 reads
		// row 0, column 1.
		if (GlobalData.isOnFire != 0) {
			animatedFlame.SetActive(true);
			flameOn = true;
			effectFire.SetActive(true);
			effectFireTxt.text = "" + LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE - 1, 1];
			effectFireTxt.Commit();
		}

		ShowUpgradePlayer();

		retraceWizardEye();

		InitLevelPlayer();
		
		initFace();

		SaveNumber.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[GlobalData.saveLeft];
		
  		// Only the level-up branch leaves nextCampaignLevel set, so only that path re-reads the
  		// inventory, the slots and the curses here.
  		if (GlobalData.nextCampaignLevel) 
 		{
			InventoryCAMPAIGN.Instance.ConvertTextToInventory();
			placeBackMini();
			placeBackPower();
			InventoryCAMPAIGN.Instance.ReplaceItems();
			Instance.ReplaceCurses();
		}

		
		// In a boss level the boss music replaces the level music; the warning banner is skipped
		// on a reload because loadbackCampaign is still set on that path.
		if (GlobalData.DRAGON != 0) {
			if (!GlobalData.loadbackCampaign) {
				warningBoss.SetActive(true);
			}
			AudioController.PauseMusic(0);
			AudioController.PlayMusic("BossMusic");
		}
		
		// A new game or a level-up writes a save point as soon as the level is built.
		// restartCampaignLevel is raised only around that call and is lowered by the next check.
		if (initLevel) { // for initialization during first time loading
			
			GlobalData.restartCampaignLevel = true;
			
			SaveLevel.SavePointCampaign();
			initLevel = false;
		}

		if (GlobalData.restartCampaignLevel) { // restart level
			
			GlobalData.restartCampaignLevel = false;

		}
		
		
		// The UI is set up and the active powers are placed only after the level, the player and
		// the camera exist.
		myUI.FirstInitUI();
		ReplaceActivePowers();
	}
	
	
	/// <summary>
	/// Clears the hero's equipment, bonuses, poison, religion, shop and blessing flags, XP and
	/// gold, and the fight modifiers. It then rebuilds the three alt power icons for the current
	/// class. Known potions and scrolls are reset only on a new game, so a reload keeps them.
	/// </summary>
	void InitNumbers()
	{
		GlobalData.weaponEquiped = -1;
		GlobalData.armorEquiped = -1;
		GlobalData.accessoryEquiped = -1;
		
		GlobalData.InventoryFull = false;
		
		GlobalData.PLAYER_ATTACK_BONUS_POISON = 0;
		GlobalData.GOLDPOUCH = false;
		GlobalData.FIRERESIST = false;
		GlobalData.vsELEMENTS = 0;
		GlobalData.allDOORS = false;
		GlobalData.seeTRAPS = false;
		GlobalData.CLOAKvsPOISON = false;
		
	    GlobalData.weaponEquiped = -1;
	    GlobalData.armorEquiped = -1;
	    GlobalData.accessoryEquiped = -1;

		GlobalData.weaponPower = -1;
		GlobalData.armorPower = -1;
		GlobalData.accessoryPower = -1;
		
  		GlobalData.weaponCharge = 3;
  		GlobalData.armorCharge = 3;
  		GlobalData.accessoryCharge = 3;

		// Four fresh curse flags, all false.
		GlobalData.Cursed = new bool[4];
		
		if (GlobalData.newCampaignGame) {
			GlobalData.KnownPotionsCampaign = new bool[12];
			GlobalData.KnownScrollsCampaign = new bool[30];
		}

		GlobalData.listEpicX.Clear();
		GlobalData.listEpicY.Clear();
		
		GlobalData.PLAYER_ATTACK_BONUS_EQUIP = 0;
		GlobalData.PLAYER_DEFENSE_BONUS_EQUIP = 0;
		
		GlobalData.PLAYER_DAMAGES_TYPE = 0;
		GlobalData.usePOISON = false;
		
		// Class 3 starts with damage type 1, and class 4 starts with poison in use.
		if (GlobalData.PLAYER_CLASSNUM == 3) {
			GlobalData.PLAYER_DAMAGES_TYPE = 1;
		}
		
		if (GlobalData.PLAYER_CLASSNUM == 4) {
			GlobalData.usePOISON = true;
		}
		
		ResetPower();
		GlobalData.activeAltPower = 0;
		altActivated = false;
		
		

		finishingFight = false;
		
		modif_FirstStrike = false;
		modif_PlayerDamages = 0;
		modif_MobDamages = 0;
		modif_PlayerDefense = 0;
		modif_MobDefense = 0;
		modif_MobParade = false;
		modif_PlayerParade = false;
		modif_MobSuperParade = false;
		modif_PlayerSuperParade = false;
		modif_PlayerAttack = 0;
		modif_MobAttack = 0;
		modif_MobVsType = new int[5];
		modif_PlayerVsType = new int[5];
		
		
		GlobalData.PowerSpell = false;
		activeSpellEffect = 0;
		
		GlobalData.activePower = 0;
		
		GlobalData.diceChosen = GlobalData.playerDiceSet[GlobalData.setDiceChosen, GlobalData.PLAYER_CLASSNUM];
		
		GlobalData.BonusEvasion = false;
		
		GlobalData.PLAYER_XP = 0;
		GlobalData.PLAYER_XPTOLEVEL = 15;
		GlobalData.PLAYER_XPSURPLUS = 0;
		GlobalData.spellTaken = 0;
		GlobalData.chikenTaken = 0;
		GlobalData.manaTaken = 0;
		GlobalData.PLAYER_GOLD = 0;
		GlobalData.PLAYER_PIETY = 0;
		
		GlobalData.PLAYER_ATTACK_BONUS = 0;
		GlobalData.PLAYER_DEFENSE_BONUS = 0;
		
		
		GlobalData.POISON_FORCE = 0;
		GlobalData.POISON_POWER = 0;
		GlobalData.WEAKNESS_FORCE = 0;
		GlobalData.isPoisoned = false;
		
		GlobalData.inReligion = false;

		GlobalData.WallSpell = false;
		GlobalData.IceSpell = false;
		
		
		GlobalData.LifeBonus = 0;
		GlobalData.ManaBonus = 0;
		
		GlobalData.ResistPoison = false;		
		GlobalData.FirstStrike = false;		
		GlobalData.ResistWeakness = false;		
		GlobalData.FirstStrike = false;		
		GlobalData.BonusEvasion = false;		
		GlobalData.BonusRestoreLife =	 false;
		GlobalData.BonusPlant =	 false;
		GlobalData.BonusEarth =	 false;
		GlobalData.BonusWalls =	 false;
		GlobalData.BonusUndead =	 false;
		GlobalData.BonusLifeAfterFight = false;		
		GlobalData.BonusMana = false;		
		GlobalData.BonusSpell =	 false;
		GlobalData.BonusDamages =	 false;
		GlobalData.ReflectDamages =	 false;
		GlobalData.BonusPoison =	 false;
		GlobalData.BonusEvade =	 false;
		GlobalData.BonusBlind =	 false;
		
		GlobalData.BenedictionChosen = 0;
		GlobalData.MobDetected = false;
		
		GlobalData.inReligion = false;
		GlobalData.Religious = false;
		
		GlobalData.buyItem1 = false;
		GlobalData.buyItem2 = false;
		GlobalData.buyItem3 = false;
		GlobalData.buyItem4 = false;

		GlobalData.deity1Bene1 = false;
		GlobalData.deity1Bene2 = false;
		GlobalData.deity2Bene1 = false;
		GlobalData.deity2Bene2 = false;
		


		// AltPower is replaced with a new array and then filled with 0 or 100 below. Any old icons
		// are destroyed before new ones are made, so calling this again does not stack icons.
		GlobalData.AltPower = new int[3];
			gameM = GameObject.Find("GAMEMANAGER");
			Destroy(iconPower[0]);
			Destroy(iconPower[1]);
			Destroy(iconPower[2]);
			
			// The prefab name combines the class and the slot: class 2, slot 1 loads
			// "Prefabs/GameUI/power2-1". Each icon is parented under its cadreP frame.
			iconPower[0] = Instantiate(
				Resources.Load("Prefabs/GameUI/power" + GlobalData.PLAYER_CLASSNUM + "-1") as GameObject,
				cadreP[0].transform.position, transform.rotation) as GameObject;
			iconPower[0].transform.parent = cadreP[0].transform;
			
			iconPower[1] = Instantiate(
				Resources.Load("Prefabs/GameUI/power" + GlobalData.PLAYER_CLASSNUM + "-2") as GameObject,
				cadreP[1].transform.position, transform.rotation) as GameObject;
			iconPower[1].transform.parent = cadreP[1].transform;

			iconPower[2] = Instantiate(
				Resources.Load("Prefabs/GameUI/power" + GlobalData.PLAYER_CLASSNUM + "-3") as GameObject,
				cadreP[2].transform.position, transform.rotation) as GameObject;
			iconPower[2].transform.parent = cadreP[2].transform;

			// Button clicks on the icons are sent to the GAMEMANAGER object.
			iconPower[0].GetComponent<tk2dButtonOriginal>().targetObject = gameM;
			iconPower[1].GetComponent<tk2dButtonOriginal>().targetObject = gameM;
			iconPower[2].GetComponent<tk2dButtonOriginal>().targetObject = gameM;
			
			powerSprite[0] = iconPower[0].GetComponent<tk2dSprite>();
			powerSprite[1] = iconPower[1].GetComponent<tk2dSprite>();
			powerSprite[2] = iconPower[2].GetComponent<tk2dSprite>();
		
		// In VOID mode the icons are dimmed to alpha 0.2 and show "0%". Otherwise the powers are
		// full and the percent text is made fully transparent.
		if (GlobalData.VOID) {
			GlobalData.AltPower[0] = 0;
			GlobalData.AltPower[1] = 0;
			GlobalData.AltPower[2] = 0;
			iconPower[0].GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.2f);
			iconPower[1].GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.2f);
			iconPower[2].GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.2f);
			percentPower[0].text = "0%";
			percentPower[0].Commit();
			percentPower[1].text = "0%";
			percentPower[1].Commit();
			percentPower[2].text = "0%";
			percentPower[2].Commit();
		}
		else {
			GlobalData.AltPower[0] = 100;
			GlobalData.AltPower[1] = 100;
			GlobalData.AltPower[2] = 100;
			percentPower[0].color = new Color(1, 1, 1, 0);
			percentPower[1].color = new Color(1, 1, 1, 0);
			percentPower[2].color = new Color(1, 1, 1, 0);
		}
		
		
	}
	/// <summary>
	/// Static accessor for the shared instance field; Start uses it to call ReplaceCurses.
	/// </summary>
	public static GameManagerCAMPAIGN Instance
	{
		get { return instance; }
	}
	
	//--------------------------------------------------------------------
	
	public void InitDarks()
	{
		// Loot lists are reset before the grid is walked.
		ReInitLoots();
		
		for (int mX = 0; mX < GlobalData.COLUMNS; mX++) {
			for (int mY = 0; mY < GlobalData.ROWS; mY++) {
				bool testDark = LevelData.dataDarksLayer[mX, mY];
				
				// Fills indexValues2 and values2 for this cell; the blocking test below reads
				// them.
				testValues2(mX, mY);
				
				if (testDark) {
					darksLayer[mX, mY] = Instantiate(
						LevelData.floorPrefabs[5], transform.position,
						transform.rotation) as GameObject;
					darksLayer[mX, mY].name = "dark_" + mX + "_" + mY;
					darkToClear++;
					// In visualization mode 1, a dark cell is shifted 4 left and 4 up from its
					// tile: cell (3,2) sits at (188, 132, -5) instead of (192, 128, -5).
					if (GlobalData.VISUALIZATION_MODE == 1) {
						darksLayer[mX, mY].transform.position = new Vector3(mX * 64 - 4,
						                                                    mY * 64 + 4,
						                                                    -5);
						
						world.MarkPosition(new Point3D(mX, mY, 0), true);
					}
					else {
						darksLayer[mX, mY].transform.position = new Vector3(mX * 64,
						                                                    mY * 64,
						                                                    -5);
					}
					world.MarkPosition(new Point3D(mX, mY, 0), true);
				} else if (LevelData.dataTilesLayer [mX, mY]
				           || indexValues2[0] == "MOB"
				           || indexValues2[0] == "WALL"
				           || (indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5))
				           || (indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))) {
					// A cell that is not dark is blocked for routing when its tile layer entry is
					// true, or it holds a MOB or a WALL, or it holds an ITEM of kind 0 to 5 or 8
					// to 15. Items of kind 6, 7 or above 15 leave the cell open.
					world.MarkPosition(new Point3D(mX, mY, 0), true);
				}
			}
		}
	}
	
	
}
