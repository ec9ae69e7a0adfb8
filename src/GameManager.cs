/*
 * Sets up a grid-based dungeon level in Unity. Awake registers the single instance and the game
 * state. Start reads the global settings, resets player and level state through InitNumbers,
 * builds the board layers, and sizes the background and camera before handing off to the UI. Cells
 * are 64 units apart, and the layer arrays are sized for the largest 36 x 32 board, of which only
 * COLUMNS x ROWS is used. InitDarks marks blocked cells in a World grid that the nested A*
 * PathFinder searches. Much state lives in static GlobalData and LevelData, so InitNumbers must
 * set the board size and rebuild World before level data is converted and InitDarks runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;
using DG.Tweening;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
    public GameObject fondcarreau;
    public GameObject ombrecarreau;
    private UIManager myUI;
    public tk2dCamera TCAM;

    private float zoomModif = 1.0f;
    private bool panActive;
    public GameObject staticBatcher, restartQuestion, UIHOLD;

    public tk2dSprite iconGoMain;

    private string ContentReward1Npc1 = string.Empty;
    private string ContentReward2Npc1 = string.Empty;
    private string ContentReward1Npc2 = string.Empty;
    private string ContentReward2Npc2 = string.Empty;
    private string ContentReward1Npc3 = string.Empty;
    private string ContentReward2Npc3 = string.Empty;
    private string ContentReward1Npc4 = string.Empty;
    private string ContentReward2Npc4 = string.Empty;
    private string ContentReward1Npc5 = string.Empty;
    private string ContentReward2Npc5 = string.Empty;

    int npcx, npcy, ratioWidth;
    List<Vector3> inMovePos;
    bool moreThanOne;
    bool moveToFight;

    public Text TEXTOUDEBUG;
    public tk2dUIToggleButton[] cursoreffect;
    public tk2dUIToggleButton[] showfightdetails;
    public tk2dUIToggleButton[] cameraplayer;
    public tk2dUIToggleButton[] voiceover;
    public tk2dUIScrollbar[] soundSlide;
    public tk2dUIScrollbar[] musicSlide;

    public GameObject LoadingTXT;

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
    private string npc5Name;
    private string npc5Level1;
    private string npc5Level2;

    public GameObject Reward1Npc1;
    public GameObject Reward2Npc1;
    public GameObject Reward1Npc2;
    public GameObject Reward2Npc2;
    public GameObject Reward1Npc3;
    public GameObject Reward2Npc3;
    public GameObject Reward1Npc4;
    public GameObject Reward2Npc4;
    public GameObject Reward1Npc5;
    public GameObject Reward2Npc5;

    public Text TextNpc1;
    public Text TextReward1Npc1;
    public Text TextReward2Npc1;
    public Text TextNpc2;
    public Text TextReward1Npc2;
    public Text TextReward2Npc2;
    public Text TextNpc3;
    public Text TextReward1Npc3;
    public Text TextReward2Npc3;
    public Text TextAsk1Npc3;
    public Text TextAsk2Npc3;
    public Text TextNpc4;
    public Text TextReward1Npc4;
    public Text TextReward2Npc4;
    public Text TextAsk1Npc4;
    public Text TextAsk2Npc4;

    public Text TextNpc5;
    public Text TextReward1Npc5;
    public Text TextReward2Npc5;

    public GameObject ask1NPC3, ask2NPC3, ask1NPC4, ask2NPC4;

    public GameObject effectFire, effectDragonFire;

    public tk2dTextMesh effectFireTxt;
    public tk2dTextMesh effectDragonFireTxt;
    protected GoTweenChain chain;
    protected AbstractGoTween _tween;
    protected AbstractGoTween _tween2;

    public GameObject fondNoirTotal;
    public GameObject[] infoSpot;
    private GameObject playerHolder;
    private int test;
    private int infoCompteur;
    private int plusB;

    private bool attackClicked;
    private float CalculZ;
    private int maxlevelmob;
    private int playerdamages;

    public GameObject daggers;

    private int toMoveNumbers;
    private float modifX;
    private float modifY;
    private float timeLerped;
    private float xLimit;
    private float yLimit;
    private float xMod;
    private float yMod;
    private float fondCarreauX;
    private float fondCarreauY;
    private Vector3 newCamPosition;

    private bool firstDamage;
    private bool teleport1A, teleport1B, teleport2A, teleport2B, teleport3A, teleport3B;

    private string sex;

    public GameObject gameM;
    public GameObject cursor;
    [HideInInspector]
    public GameObject[] PersoFace = new GameObject[5];

    private GameObject toMove;
    private GameObject player;
    private tk2dSprite ombre;

    private GameObject playerlevel, activeMob, detectedObject, activeSound, activeSound2, hitPlayer, hitMob, playerLifeBar, playerManaBar;
    public GameObject levelName, levelDescription;
    private GameObject mobLifeBar;

    public GameObject camSprite;
    public GameObject camUI;
    private Transform camera;

    private GameObject animatedFlame;
    public GameObject CursorParticle;

    public Texture[] cursorTextures = new Texture[2];

    private int UIRatio, UIRatio2;

    private float bougeX;
    private float bougeY;

    private bool firstFireDamages;
    private bool twosounds;
    private bool mobInWall;

    /// <summary>
    /// The board layers are allocated at the largest dungeon size, 36 columns by 32 rows, and
    /// indexed [column, row]. Smaller dungeons use only the first COLUMNS x ROWS entries, and
    /// InitNumbers reallocates these arrays on every level start.
    /// </summary>
    [HideInInspector]
    public GameObject[,] tilesLayer = new GameObject[36, 32];
    [HideInInspector]
    public GameObject[,] fireLayer = new GameObject[36, 32];
    [HideInInspector]
    public GameObject[] floorLayer = new GameObject[1184];
    [HideInInspector]
    public GameObject[,] objectsLayer = new GameObject[36, 32];
    [HideInInspector]
    public GameObject[,] darksLayer = new GameObject[36, 32];

    private string numberName = "lifeNumber";
    private string numberName2 = "lifeBonus";
    private int[] numiRedNumbers = new int[11];
    private string numberNameMob = "lifeNumberMob";
    string hitPlayerName = "hitPlayer";
    string hitMobName = "hitMob";

    private Vector3 mousePos;
    private bool nothurt = true;

    private float pixelSize = 1.0f;

    private float posX;
    private float posY;
    private float mouseX;
    private float mouseY;
    private float tomodX;
    private float tomodY;

    List<string> toReplace = new List<string>();
    List<int> toReplaceX = new List<int>();
    List<int> toReplaceY = new List<int>();

    // Camera smoothing
    private float currentRatio;
    private float smoothMove = 0.1f;
    private float xFactor = 32f;
    private float xScale = 1.0f;

    private char[] chArray = new char[] { "-"[0] };

    private int[,] teleportCoord = new int[6, 2];

    // scripts
    private tk2dSprite script;
    private tk2dSprite[] multiScript;
    private tk2dSprite[] multiScript2;
    private tk2dSprite[] multiScriptLife;
    private tk2dSprite[] multiScriptLife2;
    private tk2dSprite[] multiScriptLifeMob;

    private bool firstHit = true;

    private SearchNode pathFound;

    private string[] indexValues = new string[4];
    private string[] indexValues2 = new string[4];
    private string[] indexTest = new string[4];
    private int[] values = new int[4];
    private int[] values2 = new int[4];

    List<int> aPathX = new List<int>();
    List<int> aPathY = new List<int>();
    List<int> aDir = new List<int>();
    List<int> aMobX = new List<int>();
    List<int> aMobY = new List<int>();

    string oldPos;
    string actualPos;

    private int[,,] numIDFace = {
        { { 9, 26, 31, 34, 43, 50 },
          { 3, 19, 25, 32, 45, 57 } },
        { { 5, 41, 42, 37, 48, 53 },
          { 0, 38, 40, 39, 55, 49 } },
        { { 4, 13, 23, 15, 54, 52 },
          { 8, 35, 22, 24, 56, 44 } },
        { { 2, 33, 16, 14, 47, 51 },
          { 7, 18, 28, 27, 46, 58 } },
        { { 1, 21, 17, 20, 61, 62 },
          { 6, 36, 30, 29, 59, 60 } },
    };

    /// <summary>
    /// This is built from whatever COLUMNS and ROWS hold when the component is created. InitNumbers
    /// replaces it once the dungeon size is set, so no cell should be marked before that call.
    /// </summary>
    World world = new World(GlobalData.COLUMNS, GlobalData.ROWS, 1);
    int numPrefab;
    int dontGo;
    int dontGo2;
    int dontGo3;
    int ratioHeight;
    /// <summary>
    /// These flags are static, so every GameManager and any other code share them, and they keep
    /// their value across scene reloads. Start sets cantClick and cantHitKey to true and cantRun to
    /// false on each level start.
    /// </summary>
    public static bool cantClick = false;
    public static bool cantHitKey = false;
    private static System.Random rand = new System.Random();
    public static bool cantRun = false;

    /// <summary>
    /// Set in Awake, so the Instance property returns the most recently awakened GameManager, or
    /// null before any Awake has run.
    /// </summary>
    private static GameManager instance;
    bool testReloadCheckpoint, testExistCheckpoint;
    private bool isOnline;
    /// <summary>
    /// Start sets goPlaceEffect, toGoTeleport, toPlaySound and toModifLife back to -1 on every
    /// level start.
    /// </summary>
    private int goPlaceEffect = -1;
    private int toGoTeleport = -1;
    private int toPlaySound = -1;
    private int toModifLife = -1;
    private int goAttackX = -1;
    private int goAttackY = -1;
    private int goDestroyX = -1;
    private int goDestroyY = -1;

    private float toPoisonDamage = -1.0f;
    private float toFireDamage = -1.0f;

    /// <summary>
    /// The six sound names are filled in Start, with entry 0 built from the player's gender.
    /// </summary>
    private string[] soundList = new string[6];

    private string detectedBefore = "empty";
    private bool inFight;
    private bool AnimeHitPlayer;
    private string firsttwo = string.Empty;
    private int counterlife = 1;
    private int countermob = 1;
    private bool inMovement;
    private bool goDestroyWall;
    public GameObject mainMenuIntro;
    public GameObject mainMenuOnline;
    public GameObject mainMenuEditor;
    private bool mainMenuOn;
    private bool flameOn;
    public tk2dTextMesh txtStyle;
    public tk2dSprite icoStyle;
    public tk2dTextMesh textGoMain;
    private bool randomLoaded;
    public tk2dSprite playerFace;
    private int originPointX;
    private int originPointY;

    /// <summary>
    /// Unity runs every Awake in a scene before any Start, so Instance and GameState are already
    /// set when other components start.
    /// </summary>
    public void Awake()
    {
        instance = this;
        GlobalData.GameState = "PUZZLE";
    }

    /// <summary>
    /// The order of the steps matters. InitNumbers sets ROWS, COLUMNS and fresh layer arrays, then
    /// the level data is filled and the Init* methods read it, and only then are the camera and UI
    /// placed around the player that those methods produce.
    /// </summary>
    void Start()
    {

        myUI = gameObject.GetComponent<UIManager>();

        // Selects the 2x sprite assets for screens wider than 480 pixels and the 1x assets
        // otherwise.
        if (Screen.width > 480)
        {
            tk2dSystem.CurrentPlatform = "2x";
        }
        else
        {
            tk2dSystem.CurrentPlatform = "1x";
        }

        // LISTLEVELS and ONLINELEVELS use their own pair of checkpoint flags, and the same two
        // modes set isOnline just below.
        if (GlobalData.GameMode == "LISTLEVELS" || GlobalData.GameMode == "ONLINELEVELS")
        {
            testReloadCheckpoint = GlobalData.ReloadSavePointPUZZLEONLINE;
            testExistCheckpoint = GlobalData.ExistSavePointPUZZLEONLINE;
        }
        else
        {
            testReloadCheckpoint = GlobalData.ReloadSavePointPUZZLE;
            testExistCheckpoint = GlobalData.ExistSavePointPUZZLE;
        }

        if (GlobalData.GameMode == "ONLINELEVELS" || GlobalData.GameMode == "LISTLEVELS")
        {
            isOnline = true;
        }
        else
        {
            isOnline = false;
        }

        // All five NPCs and their text panels start hidden.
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

        this.panActive = false;

        float oh = TCAM.nativeResolutionHeight;
        // These scale the screen so its other side matches 768. For example, at 1024 x 768, a =
        // 768 / 1024 * 768 = 576 and b = 768 / 768 * 1024 = 1024.
        float a = (768f / Screen.width) * (Screen.height);
        float b = (768f / Screen.height) * (Screen.width);
        ratioHeight = Mathf.CeilToInt(a / 64 * 64);
        ratioWidth = Mathf.CeilToInt(b / 64 * 64);
        this.panActive = false;

        // These are pixel thresholds scaled from a 640 x 480 reference. For example, at 1280 x
        // 960, c = 290 so dontGo = 990, d = 90 so dontGo2 = 870, and dontGo3 = 90.
        float c = (Screen.width / 640f) * 145f;
        float d = (Screen.height / 480f) * 45f;
        float e = (Screen.height / 480f) * 45f;
        dontGo = Screen.width - (Mathf.RoundToInt(c));
        dontGo2 = Screen.height - (Mathf.RoundToInt(d));

        dontGo3 = Mathf.RoundToInt(e);

        // Input starts locked here, and CanGO is scheduled one second later.
        cantClick = true;
        cantHitKey = true;
        inMovement = true;
        moveToFight = false;
        GlobalData.questionAsk = false;
        inMovePos = new List<Vector3>();
        inMovePos.Clear();
        DOTween.defaultEaseType = Ease.Linear;
        goPlaceEffect = -1;
        
        Invoke("CanGO", 1.0f);

        toGoTeleport = -1;
        toPlaySound = -1;
        toModifLife = -1;
        AnimeHitPlayer = false;
        goDestroyWall = false;

        soundList[0] = "Ouch" + GlobalData.PLAYER_GENDER;
        soundList[1] = "PickItem";
        soundList[2] = "DivineTrap";
        soundList[3] = "MagicTrap";
        soundList[4] = "NaturalTrap";
        soundList[5] = "Teleport";

        GlobalData.spellTaken = 0;
        GlobalData.PLAYER_ATTACK_BONUS = 0;
        GlobalData.PLAYER_DEFENSE_BONUS = 0;

        AudioController.PlayMusic("MusicLevel");
        AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
        AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);
        GlobalData.reachSpecialROGUE = new bool[5];

        // A fresh start, meaning no checkpoint reload, clears the saved-checkpoint flag that
        // belongs to the current mode.
        if (testReloadCheckpoint == false)
        {
            if (isOnline)
            {
                GlobalData.ExistSavePointPUZZLEONLINE = false;
            }
            else
            {
                GlobalData.ExistSavePointPUZZLE = false;
            }
        }


        // In editor mode the go-to-main button is relabelled and its icon is switched to sprite 4.
        if(GlobalData.GameMode == "EDITOR")
        {
            textGoMain.text = "EDITOR";
            textGoMain.Commit();
            iconGoMain.spriteId = 4;
        }
        GlobalData.questionAsk = false;
        cantRun = false;
        aPathX = new List<int>();
        aPathY = new List<int>();
        aDir = new List<int>();
        aMobX = new List<int>();
        aMobY = new List<int>();

        mainMenuOn = false;
        mainMenuIntro.SetActive(false);
        ZeroAll();

        if (GlobalData.PLAYER_CLASSNUM != 4)
        {
            daggers.SetActive(false);
        }

        // InitNumbers must run before the LevelData calls and the Init* methods, because it sets
        // ROWS and COLUMNS and reallocates the arrays they fill and loop over.
        InitNumbers();
        timeLerped = 0.0f;

        // Gravity points along +z at 1000 rather than along the usual y axis.
        Physics.gravity = new Vector3(0, 0, 1000);
        
        LevelData.LoadLevelResources();
        LevelData.LoadResources();
        LevelData.InitMobsData();

        // A fresh start parses the dungeon text into the LevelData layers. A checkpoint reload
        // calls LoadLevelo.LoadPoint instead, and both paths then build darks, tiles and objects
        // in the same order.
        if (testReloadCheckpoint == false)
        {
            LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);

            // The unparsed level text is kept in restartTXT.
            GlobalData.restartTXT = GlobalData.dungeonLayersTXT;

            // The dark layer data is prepared before InitDarks, which reads
            // LevelData.dataDarksLayer for every cell.
            LevelData.InitDarkLayers();
            InitDarks();
            InitTiles();
            InitObjects();

            // The lookup by the name "player" comes after the three Init calls.
            player = GameObject.Find("player");

            levelName.GetComponent<tk2dTextMesh>().text = GlobalData.DUNGEON_NAME;
            levelName.GetComponent<tk2dTextMesh>().Commit();

            levelDescription.GetComponent<tk2dTextMesh>().text = GlobalData.DUNGEON_COMMENT;
            levelDescription.GetComponent<tk2dTextMesh>().Commit();
        }
        else
        {
            LoadLevelo.LoadPoint();
            InitDarks();
            InitTiles();
            InitObjects();

            player = GameObject.Find("player");

            GameObject i = GameObject.Find("FondNoir");
            
            // On a checkpoint reload, the level title, the level description and the "FondNoir"
            // object are destroyed.
            Destroy(levelName);
            Destroy(levelDescription);
            Destroy(i);

            ShowUpgradePlayer();
        }

        playerLifeBar = GameObject.Find("PlayerLifeBar");
        playerManaBar = GameObject.Find("PlayerManaBar");

        float huh = GlobalData.ROWS * 64;
        float h88h = Screen.height;

        GlobalData.Religious = true;

        // The background is scaled to the board size plus 256 wide and 224 high. For example, size
        // 1 is 16 x 12 cells = 1024 x 768, giving 1280 x 992. Any other DUNGEON_SIZE leaves the
        // scale unchanged.
        switch (GlobalData.DUNGEON_SIZE)
        {
            case 1:
                fondCarreauX = (float)1280.0;
                fondCarreauY = (float)992.0;
                fondcarreau.transform.localScale = new Vector3(fondCarreauX, fondCarreauY, 1);
                break;
            case 2:
                fondCarreauX = (float)1920.0;
                fondCarreauY = (float)1632.0;
                fondcarreau.transform.localScale = new Vector3(fondCarreauX, fondCarreauY, 1);
                break;
            case 3:
                fondCarreauX = (float)2560.0;
                fondCarreauY = (float)2272.0;
                fondcarreau.transform.localScale = new Vector3(fondCarreauX, fondCarreauY, 1);
                break;

        }

        GlobalData.questionAsk = false;

        float posx, posy;
        float ceboulie = 128.0f;

        Cursor.visible = true;
        posx = (Screen.width - GlobalData.COLUMNS * 64f) / 2f;
        posy = (Screen.height - GlobalData.ROWS * 64f) / 2f;

        // When the screen is taller than 768, auto scaling on the UI camera's first resolution
        // override is turned off.
        if (Screen.height > 768)
        {
            camUI.GetComponent<tk2dCamera>().resolutionOverride[0].autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.None;
        }

        // The zoom starts at 1.5, and ChangeRatio receives 96, which is the 64-unit cell times
        // that 1.5 zoom, so pixelSize, ZoomFactor and that ratio must stay in step.
        TCAM.ZoomFactor = 1.5f;
        GlobalData.zoomState = -1;
        pixelSize = 1.5f;
        ChangeRatio(96);
        CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);

        // The camera is centred on the player's stored cell before the WaitForCamera coroutine
        // starts.
        StartCoroutine(WaitForCamera());

        // A "NextRandom" level is saved to prefs under "OnlineLevel", and levelToLoad is renamed
        // so later loads use that saved copy.
        if (GlobalData.levelToLoad == "NextRandom")
        {
            SaveLevel.SaveLevelToPrefs("OnlineLevel");
            GlobalData.levelToLoad = "OnlineLevel";
        }

        // The flame is found while still active, because GameObject.Find does not return inactive
        // objects, and is then hidden until the fire check below.
        animatedFlame = GameObject.Find("AnimatedFlame");
        animatedFlame.SetActive(false);

        InitLevelPlayer();

        flameOn = false;
        if (GlobalData.isOnFire != 0)
        {
            animatedFlame.SetActive(true);
            flameOn = true;
            effectFire.SetActive(true);
            // DUNGEON_ZONE is 1-based, so zone 1 reads row 0 of DamageFire, column 1.
            effectFireTxt.text = string.Empty + LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1, 1];
            effectFireTxt.Commit();
        }

        ShowUpgradePlayer();

        // This runs only for "Level 1" when the puzzle checkpoint is not being reloaded and the
        // mode is not LISTLEVELS. It blocks all input behind a black overlay and shows the first
        // info spot.
        if (GlobalData.levelToLoad == "Level 1" && (GlobalData.ReloadSavePointPUZZLE == false && GlobalData.GameMode != "LISTLEVELS"))
        {
            GlobalData.firstTimeHelp[1] = false;
            GlobalData.questionAsk = true;
            cantRun = true;
            cantHitKey = true;
            cantClick = true;
            fondNoirTotal.SetActive(true);
            levelName.SetActive(false);
            levelDescription.SetActive(false);
            infoCompteur = 0;
            infoSpot[infoCompteur].SetActive(true);
        }

        // Faces, UI and active powers are set last, after the player state above exists.
        initFace();

        myUI.FirstInitUI();

        ReplaceActivePowers();
    }

    // INIT GLOBAL VARIABLES
    private void InitNumbers()
    {

        // These three key counters are zeroed here, and the array is replaced by a new int[3]
        // further down.
        GlobalData.doorsKey[0] = 0;
        GlobalData.doorsKey[1] = 0;
        GlobalData.doorsKey[2] = 0;

        teleportCoord = new int[6, 2];

        numiRedNumbers[0] = 23;
        numiRedNumbers[1] = 43;
        numiRedNumbers[2] = 29;
        numiRedNumbers[3] = 18;
        numiRedNumbers[4] = 4;
        numiRedNumbers[5] = 8;
        numiRedNumbers[6] = 28;
        numiRedNumbers[7] = 32;
        numiRedNumbers[8] = 9;
        numiRedNumbers[9] = 1;
        numiRedNumbers[10] = 52;

        GlobalData.isOnFire = 0;

        // Any gender value other than "Female" or "Male" leaves sex unchanged.
        if (GlobalData.PLAYER_GENDER == "Female")
        {
            sex = "f";
        }
        else if (GlobalData.PLAYER_GENDER == "Male")
        {
            sex = string.Empty;
        }

        // Class 4 has 6 poison rounds and every other class has 12. The same class number also
        // keeps the daggers shown in Start.
        if (GlobalData.PLAYER_CLASSNUM == 4)
        {
            GlobalData.NbRoundPoison = 6;
        }
        else
        {
            GlobalData.NbRoundPoison = 12;
        }

        GlobalData.BonusEvasion = false;

        // The board dimensions come from the size: 1 gives 16 x 12 cells, 2 gives 26 x 22, and 3
        // gives 36 x 32. Any other value keeps the previous ROWS and COLUMNS.
        if (GlobalData.DUNGEON_SIZE == 1)
        {
            GlobalData.ROWS = 12;
            GlobalData.COLUMNS = 16;
        }
        else if (GlobalData.DUNGEON_SIZE == 2)
        {
            GlobalData.ROWS = 22;
            GlobalData.COLUMNS = 26;
        }
        else if (GlobalData.DUNGEON_SIZE == 3)
        {
            GlobalData.ROWS = 32;
            GlobalData.COLUMNS = 36;
        }

        GlobalData.doorsKey = new int[3];

        // These data arrays are always 36 x 32 whatever the dungeon size, so loops bounded by
        // COLUMNS and ROWS stay inside them.
        LevelData.dataTilesLayer = new bool[36, 32];
        LevelData.dataObjectsLayer = new string[36, 32];
        LevelData.dataDarksLayer = new bool[36, 32];
        LevelData.dataFullLayer = new bool[36, 32];
        LevelData.dataSpecialTilesLayer = new int[36, 32];

        tilesLayer = new GameObject[36, 32];
        objectsLayer = new GameObject[36, 32];
        darksLayer = new GameObject[36, 32];
		
        // There are ten rows of mob stats, each with BOSSLEVEL columns.
        LevelData.mobHP = new int[10, GlobalData.BOSSLEVEL];
        LevelData.mobATT = new int[10, GlobalData.BOSSLEVEL];
        LevelData.mobDEF = new int[10, GlobalData.BOSSLEVEL];

        GlobalData.PLAYER_XP = 0;
        // The starting level jumps 20 per zone, and the XP target is 30 times that. For example,
        // zone 3 gives level 41 and 1230 XP.
        GlobalData.PLAYER_LEVEL = 1 + ((GlobalData.DUNGEON_ZONE - 1) * 20);
        GlobalData.PLAYER_XPTOLEVEL = 30 * (1 + ((GlobalData.DUNGEON_ZONE - 1) * 20));
        GlobalData.PLAYER_XPSURPLUS = 0;
        GlobalData.spellTaken = 0;
        GlobalData.chikenTaken = 0;
        GlobalData.manaTaken = 0;
        GlobalData.PLAYER_GOLD = 0;
        GlobalData.PLAYER_PIETY = 0;

        GlobalData.PLAYER_LEVEL = 1 + ((GlobalData.DUNGEON_ZONE - 1) * 20);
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
        GlobalData.BonusRestoreLife = false;
        GlobalData.BonusPlant = false;
        GlobalData.BonusEarth = false;
        GlobalData.BonusWalls = false;
        GlobalData.BonusUndead = false;
        GlobalData.BonusLifeAfterFight = false;
        GlobalData.BonusMana = false;
        GlobalData.BonusSpell = false;
        GlobalData.BonusDamages = false;
        GlobalData.ReflectDamages = false;
        GlobalData.BonusPoison = false;
        GlobalData.BonusEvade = false;
        GlobalData.BonusBlind = false;
        GlobalData.BenedictionChosen = 0;
        GlobalData.MobDetected = false;
        GlobalData.inReligion = false;
        GlobalData.Religious = false;
        GlobalData.MOB_ATTACK = 1;
        GlobalData.MOB_ATTACK_TOTAL = 1;
        GlobalData.MOB_ATTACK_BONUS = 0;
        GlobalData.MOB_ATTACK_MALUS = 0;
        GlobalData.MOB_DEFENSE = 1;
        GlobalData.MOB_DEFENSE_BONUS = 0;
        GlobalData.MOB_DEFENSE_TOTAL = 1;
        GlobalData.MOB_DEFENSE_MALUS = 0;
        GlobalData.buyItem1 = false;
        GlobalData.buyItem2 = false;
        GlobalData.buyItem3 = false;
        GlobalData.buyItem4 = false;

        GlobalData.deity1Bene1 = false;
        GlobalData.deity1Bene2 = false;
        GlobalData.deity2Bene1 = false;
        GlobalData.deity2Bene2 = false;

        // World is rebuilt last, so its width and height match the COLUMNS and ROWS chosen above.
        world = new World(GlobalData.COLUMNS, GlobalData.ROWS, 1);
    }

    public static GameManager Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// This walks every board cell. Dark cells get a dark sprite and are marked blocked. Other
    /// cells are marked blocked if they hold a tile, a MOB, a WALL, or an ITEM whose type is 0 to 5
    /// or 8 to 15. All remaining cells, including items of type 6, 7 or above 15, stay free for
    /// PathFinder.
    /// </summary>
    public void InitDarks()
    {
        bool test;

        for (int i = 0; i < GlobalData.COLUMNS; i++)
        {
            for (int j = 0; j < GlobalData.ROWS; j++)
            {
                test = LevelData.dataDarksLayer[i, j];

                // testValues2 is called for every cell before the check below reads indexValues2
                // and values2, which this method does not write itself.
                testValues2(i, j);

                if (test)
                {
                    // Every dark cell uses floorPrefabs[0] and is named "dark_column_row", for
                    // example "dark_3_2".
                    darksLayer[i, j] = Instantiate(LevelData.floorPrefabs[0], transform.position, transform.rotation) as GameObject;
                    darksLayer[i, j].name = "dark_" + i + "_" + j;

                    // Mode 1 shifts the dark sprite 4 units left and 4 units up. For example, cell
                    // (3, 2) goes to (188, 132, -5) instead of (192, 128, -5).
                    if (GlobalData.VISUALIZATION_MODE == 1)
                    {
                        darksLayer [i , j ].transform.position = new Vector3 ((i * 64)-4, (j * 64)+4, -5);
                        world.MarkPosition(new Point3D(i, j, 0), true);
                    }
                    else
                    {
                        darksLayer[i, j].transform.position = new Vector3(i * 64, j * 64, -5);
                    }
                    world.MarkPosition(new Point3D(i, j, 0), true);
                }
                else
                {
                    if (LevelData.dataTilesLayer[i, j] || indexValues2[0] == "MOB" || indexValues2[0] == "WALL" || (indexValues2[0] == "ITEM" && ((values2[1] >= 0 && values2[1] <= 5) || (values2[1] >= 8 && values2[1] <= 15))))
                    {
                        world.MarkPosition(new Point3D(i, j, 0), true);
                    }
                }
            }
        }
    }

    // Path finding: a plain A* over the board cells (4 neighbours, unit cost).
    public struct Point3D
    {
        /// <summary>
        /// Every Point3D built in this file uses Z = 0, which matches World's depth of 1. As a
        /// struct key in a Dictionary it compares all three fields.
        /// </summary>
        public int X, Y, Z;
        public Point3D(int x, int y, int z) { X = x; Y = y; Z = z; }
    }

    /// <summary>
    /// Holds a blocked flag for each cell, and every cell starts free.
    /// </summary>
    public class World
    {
        public readonly int Width, Height, Depth;
        readonly bool[,,] blocked;

        public World(int width, int height, int depth)
        {
            Width = width; Height = height; Depth = depth;
            blocked = new bool[width, height, depth];
        }

        /// <summary>
        /// A point outside the grid is ignored rather than raising an index error.
        /// </summary>
        public void MarkPosition(Point3D p, bool isBlocked)
        {
            if (Inside(p)) blocked[p.X, p.Y, p.Z] = isBlocked;
        }

        public bool Inside(Point3D p)
        {
            return p.X >= 0 && p.Y >= 0 && p.Z >= 0 && p.X < Width && p.Y < Height && p.Z < Depth;
        }

        /// <summary>
        /// A point is free only if it is inside the grid and not marked. Points off the board count
        /// as blocked.
        /// </summary>
        public bool PositionIsFree(Point3D p)
        {
            return Inside(p) && !blocked[p.X, p.Y, p.Z];
        }
    }

    /// <summary>
    /// A node in the search chain. next points one step closer to the cell where the search began.
    /// </summary>
    public class SearchNode
    {
        public Point3D position;
        /// <summary>
        /// pathCost counts the steps already taken, and cost adds the Manhattan estimate to the
        /// goal.
        /// </summary>
        public int cost, pathCost;
        public SearchNode next;

        public SearchNode(Point3D position, int cost, int pathCost, SearchNode next)
        {
            this.position = position; this.cost = cost; this.pathCost = pathCost; this.next = next;
        }
    }

    public static class PathFinder
    {
        /// <summary>
        /// There are four moves of unit length: right, left, up and down, with no diagonals.
        /// </summary>
        static readonly int[,] steps = { { 1, 0 }, { -1, 0 }, { 0, 1 }, { 0, -1 } };

        /// Returns the path as a chain from start to end (start.next ... end), or null.
        public static SearchNode FindPath(World world, Point3D start, Point3D end)
        {
            // seen keeps the best node found for each cell. Nodes taken from open are not closed,
            // so a cell reached again by a shorter route is added again.
            Dictionary<Point3D, SearchNode> seen = new Dictionary<Point3D, SearchNode>();
            List<SearchNode> open = new List<SearchNode>();
            // Searched from the end back to the start, so the next links run start to end.
            SearchNode first = new SearchNode(end, Distance(end, start), 0, null);
            // The search starts from end, and end itself is never tested for being free, so a
            // blocked target such as a mob cell can still be reached.
            open.Add(first);
            seen[end] = first;
            while (open.Count > 0)
            {
                // A linear scan picks the lowest cost. On ties the earliest node in the list wins.
                SearchNode best = open[0];
                foreach (SearchNode n in open) if (n.cost < best.cost) best = n;
                open.Remove(best);
                // Reaching start ends the search, and the start node's next chain leads to end.
                // For example, on an open board from (0,0) to (2,0) the chain is (0,0), (1,0),
                // (2,0), then null.
                if (best.position.X == start.X && best.position.Y == start.Y) return best;
                for (int i = 0; i < 4; i++)
                {
                    Point3D p = new Point3D(best.position.X + steps[i, 0], best.position.Y + steps[i, 1], 0);
                    // The start cell is accepted even when it is marked blocked, such as the cell
                    // the player stands on.
                    bool isStart = p.X == start.X && p.Y == start.Y;
                    if (!isStart && !world.PositionIsFree(p)) continue;
                    // For cells other than start, PositionIsFree has already checked bounds, so
                    // this test only matters for a start point that lies off the board.
                    if (!world.Inside(p)) continue;
                    int pathCost = best.pathCost + 1;
                    SearchNode old;
                    // A cell is skipped if a route to it of equal or shorter length is already
                    // known.
                    if (seen.TryGetValue(p, out old) && old.pathCost <= pathCost) continue;
                    // The node links back to best, which is one step nearer end. Its cost is the
                    // steps taken so far plus the remaining Manhattan distance to start.
                    SearchNode node = new SearchNode(p, pathCost + Distance(p, start), pathCost, best);
                    seen[p] = node;
                    open.Add(node);
                }
            }
            // The open list ran out without reaching start, so no route exists.
            return null;
        }

        /// <summary>
        /// Manhattan distance never overestimates on a four-neighbour unit-cost grid, so the first
        /// time start is removed from open it is reached by a shortest route.
        /// </summary>
        static int Distance(Point3D a, Point3D b)
        {
            return Math.Abs(a.X - b.X) + Math.Abs(a.Y - b.Y);
        }
    }
}
