using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Game state shared by every scene. Arrays and lists are allocated up front at the sizes the
/// scenes index, because many of them are read before any profile or level is loaded.
/// </summary>
public static class GlobalData {

	// ===== PROFILE (saved by SaveLevel.SavePlayerPrefs, read by LoadLevelo.LoadPlayerPrefs) =====

	public static string PLAYER_NAME = "Guest";
	public static string PLAYER_ID = "";
	public static string PLAYER_PASSWORD = "";
	public static string PLAYER_CLASS = "";
	public static string PLAYER_GENDER = "";
	public static int PLAYER_CLASSNUM;   // 0 Warrior, 1 Hunter, 2 Shaman, 3 Mage, 4 Thief
	public static int PLAYER_PITCH;
	public static int LevelsCreated;
	public static int officialDone;

	// Index 0 Puzzle, 1 Boardgame, 2 Adv. Void, 3 Rogue, 4 Rogue Void.
	public static int[] LevelReached = new int[5];
	public static bool[] ClassUnlocked = new bool[5];
	public static int[] lastLevelLoad = new int[3];   // 0 puzzle, 1 board, 2 void
	public static bool[] firstTimeHelp = new bool[4];

	// Dice: slot i holds i when die i is owned. playerDiceSet rows are set 1, set 2 and the
	// previewed die; columns are the classes.
	public static int[] ownedDice = new int[71];
	public static bool[] ownedNew = new bool[71];
	public static int[,] playerDiceSet = new int[3, 5];

	public static bool WARRIOR_GENDER;
	public static bool ARCHER_GENDER;
	public static bool PRIEST_GENDER;
	public static bool MAGE_GENDER;
	public static bool THIEF_GENDER;
	public static string[,] CharNames = new string[,] { { "", "", "", "", "" }, { "", "", "", "", "" } };   // [gender, class]

	public static string slot1Name = "";
	public static string slot2Name = "";
	public static string slot3Name = "";
	public static string slot4Name = "";
	public static string slot1Description = "";
	public static string slot2Description = "";
	public static string slot3Description = "";
	public static string slot4Description = "";

	// Options
	public static float SoundVolume = 1f;
	public static float MusicVolume = 1f;
	public static float NumVersionApp;
	public static bool showdiceroll;
	public static bool clickdicebar;
	public static bool showCursorEffect;
	public static bool showFightDetails;
	public static bool cameraPlayer;
	public static bool voiceOver;

	// Modes
	public static bool VOID;
	public static bool VOID_ENABLED;
	public static bool PUZZLE_ENABLED;
	public static bool ROGUE_ENABLED;

	// Resume flags of the rogue and campaign runs
	public static bool loadbackRogue;
	public static bool loadbackCampaign;
	public static bool newRogueGame;
	public static bool nextRogueLevel;
	public static bool newCampaignGame;
	public static bool nextCampaignLevel;

	// Save points
	public static bool ExistSavePointPUZZLE;
	public static bool ExistSavePointRPG;
	public static bool ExistSavePointROGUE;
	public static bool ExistSavePointCAMPAIGN;
	public static bool ReloadSavePointPUZZLE;
	public static bool ReloadSavePointRPG;
	public static bool ReloadSavePointROGUE;
	public static bool ReloadSavePointCAMPAIGN;
	public static bool ExistSavePointPUZZLEONLINE;
	public static bool ExistSavePointCAMPAIGNONLINE;
	public static bool ReloadSavePointPUZZLEONLINE;
	public static bool ReloadSavePointCAMPAIGNONLINE;

	// Last level text of each mode
	public static string rogueLevelToLoad = "";
	public static string roguedungeonLayersTXT = "";
	public static string rpgdungeonLayersTXT = "";
	public static string puzzledungeonLayersTXT = "";
	public static string CampaignTXT = "";

	// Level lists and scores; List*[0..4] are filled by the level browsers.
	public static List<string> ListLastPlayed = new List<string>();
	public static List<string> ListScoreClassic = new List<string>();
	public static List<string> ListScoreVoid = new List<string>();
	public static List<string>[] ListDungeonTXT = { new List<string>(), new List<string>(), new List<string>(), new List<string>(), new List<string>() };
	public static List<string>[] ListName = { new List<string>(), new List<string>(), new List<string>(), new List<string>(), new List<string>() };
	public static List<string>[] ListCode = { new List<string>(), new List<string>(), new List<string>(), new List<string>(), new List<string>() };
	public static List<int>[] ListSize = { new List<int>(), new List<int>(), new List<int>(), new List<int>(), new List<int>() };
	public static List<int>[] ListTier = { new List<int>(), new List<int>(), new List<int>(), new List<int>(), new List<int>() };
	public static List<Texture2D>[] ListTexture = { new List<Texture2D>(), new List<Texture2D>(), new List<Texture2D>(), new List<Texture2D>(), new List<Texture2D>() };

	// Equipment tiers found, [item id, zone-1]; official campaigns reached.
	public static bool[,] UnlockEquipTier = new bool[100, 5];
	public static bool[,] UnlockEquipTierVoid = new bool[100, 5];
	public static bool[] reachOfficial = new bool[3];

	public static string[] lootsInInventoryTXTRPG = new string[0];
	public static string[] lootsInInventoryTXTRPGVOID = new string[0];
	public static bool[] InventoryFullRPG = new bool[0];
	public static bool[] InventoryFullRPGVOID = new bool[0];

	// Achievements: unlocked flags and progress counters.
	public static bool[] achievUnlock = new bool[25];
	public static int[] achievNumi = new int[25];

	// ===== IN-LEVEL SAVE POINT (SaveLevel.SavePoint*, LoadLevelo.LoadPoint*) =====

	public static string dungeonLayersTXT = "";

	public static float PLAYER_LIFE;
	public static float PLAYER_LIFEMAX;
	public static float PLAYER_MANA;
	public static float PLAYER_MANAMAX;
	public static float PLAYER_DEFENSE;
	public static float PLAYER_DEFENSE_TOTAL;
	public static float PLAYER_ATTACK;
	public static float PLAYER_ATTACK_TOTAL;
	public static int PLAYER_DEFENSE_BONUS;
	public static int PLAYER_ATTACK_BONUS;
	public static int PLAYER_ATTACK_BONUS_EQUIP;
	public static int PLAYER_DEFENSE_BONUS_EQUIP;
	public static int PLAYER_ATTACK_BONUS_POISON;
	public static int PLAYER_DAMAGES_TYPE;
	public static int PLAYER_LEVEL;
	public static int PLAYER_XP;
	public static int PLAYER_XPTOLEVEL;
	public static int PLAYER_XPSURPLUS;
	public static int PLAYER_GOLD;
	public static int PLAYER_PIETY;

	public static int MOB_ATTACK;
	public static int MOB_ATTACK_BONUS;
	public static int MOB_ATTACK_MALUS;
	public static int MOB_ATTACK_TOTAL;
	public static int MOB_DEFENSE;
	public static int MOB_DEFENSE_BONUS;
	public static int MOB_DEFENSE_MALUS;
	public static int MOB_DEFENSE_TOTAL;

	public static int spellTaken;
	public static int chikenTaken;
	public static int manaTaken;
	public static int POISON_FORCE;
	public static int POISON_POWER;
	public static int WEAKNESS_FORCE;
	public static int spellDamage;
	public static int LifeBonus;
	public static int ManaBonus;
	public static int BenedictionChosen;
	public static int religionChosen;
	public static int isOnFire;
	public static int activePower;
	public static int saveLeft;
	public static int setDiceChosen;
	public static int activeAltPower;
	public static int POWER_RegenRound;
	public static int vsELEMENTS;
	public static int PlayerPosX;
	public static int PlayerPosY;

	public static int weaponEquiped;
	public static int armorEquiped;
	public static int accessoryEquiped;
	public static int weaponCharge;
	public static int armorCharge;
	public static int accessoryCharge;
	public static int weaponPower;
	public static int armorPower;
	public static int accessoryPower;

	public static bool isPoisoned;
	public static bool WallSpell;
	public static bool IceSpell;
	public static bool ResistPoison;
	public static bool FirstStrike;
	public static bool ResistWeakness;
	public static bool BonusEvasion;
	public static bool BonusRestoreLife;
	public static bool BonusPlant;
	public static bool BonusEarth;
	public static bool BonusWalls;
	public static bool BonusUndead;
	public static bool BonusLifeAfterFight;
	public static bool BonusSpell;
	public static bool BonusDamages;
	public static bool BonusPoison;
	public static bool BonusEvade;
	public static bool BonusBlind;
	public static bool ReflectDamages;
	public static bool MobDetected;
	public static bool inReligion;
	public static bool Religious;
	public static bool buyItem1;
	public static bool buyItem2;
	public static bool buyItem3;
	public static bool buyItem4;
	public static bool deity1Bene1;
	public static bool deity1Bene2;
	public static bool deity2Bene1;
	public static bool deity2Bene2;
	public static bool InventoryFull;
	public static bool GOLDPOUCH;
	public static bool FIRERESIST;
	public static bool allDOORS;
	public static bool seeTRAPS;
	public static bool usePOISON;
	public static bool CLOAKvsPOISON;

	public static bool POWER_Antidote;
	public static bool POWER_Vaccine;
	public static bool POWER_DivineLight;
	public static bool POWER_Vanish;
	public static bool POWER_Reach;
	public static bool POWER_Regen;
	public static bool POWER_Shot;
	public static bool POWER_WizardEye;
	public static bool POWER_FireMissile;
	public static bool POWER_Teleport;
	public static bool POWER_BackStab;
	public static bool PowerSpell;
	public static bool PowerSpellAttack;

	public static int[] doorsKey = new int[3];
	public static int[] AltPower = new int[3];
	public static bool[] Cursed = new bool[4];
	public static List<int> listEpicX = new List<int>();
	public static List<int> listEpicY = new List<int>();
	public static string lootsInInventoryTXT = "";

	// Identified potions and scrolls, one set per mode.
	public static List<string> wizardEyeLoc = new List<string>();
	public static List<string> wizardEyeLocCampaign = new List<string>();
	public static List<string> wizardEyeLocRogue = new List<string>();
	public static bool[] KnownPotions = new bool[12];
	public static bool[] KnownPotionsCampaign = new bool[12];
	public static bool[] KnownPotionsRogue = new bool[12];
	public static bool[] KnownScrolls = new bool[30];
	public static bool[] KnownScrollsCampaign = new bool[30];
	public static bool[] KnownScrollsRogue = new bool[30];

	// Zones (1-based; they index the zone tables with zone-1)
	public static int DUNGEON_ZONE = 1;
	public static int DUNGEON_MINIZONE = 1;
	public static int DUNGEON_BASEZONE = 1;
	public static string DUNGEON_ALTFLOOR = "";
	public static int RogueBonusAttack;
	public static int RogueBonusDefense;

	// Campaign run
	public static string[] campaignLevels = Blank(10);
	public static string[] campaignDialogs = Blank(11);   // 0 intro, 1..9 between maps, 10 ending
	public static string campaignTitle = "";
	public static int campaignPosi;
	public static int campaignLenght;
	public static int actualCampaignLevel;
	public static int isOfficial;

	// Rogue run
	public static string RogueName = "";
	public static int actualRogueLevel;
	public static List<int> levelsRogue = new List<int>();
	public static List<int> typeLevelsRogue = new List<int>();
	public static List<string> floorTypeRogue = new List<string>();
	public static bool[] reachSpecialROGUE = new bool[5];
	public static bool passedBOSSLEVEL;
	public static bool notNewZone;

	// ===== NOT SAVED =====

	// Flow and menus
	public static string GameMode = "";    // NORMAL, EDITOR, CAMPAIGNEDITOR, ONLINELEVELS, LISTLEVELS
	public static string GameState = "";   // PUZZLE, RPG, ROGUE, CAMPAIGN, COOP
	public static string levelToLoad = "";
	public static string pageToReload = "";
	public static string restartTXT = "";
	public static string savepointTXT = "";
	public static string MultiLastJoin = "";
	public static int DUNGEON_MODE;   // 1 puzzle, 2 RPG, 3 rogue, 4 campaign
	public static int LOAD_MODE;
	public static int ListLevelToLoad;
	public static int numberLevelToLoad;
	public static int rogueNumberLevelToLoad;
	public static int zoomState;
	public static bool questionAsk;
	public static bool moveState;
	public static bool reloadBoard;
	public static bool reInitEditor;
	public static bool reInitEditorCampaign;
	public static bool restartCampaignLevel;
	public static bool ReloadTested;
	public static bool ResetLogIn;
	public static float NumVersion;
	public static float BasePosX;
	public static float BasePosY;

	// Level header (set by LevelData.ConvertStringToLevelArrays)
	public static string DUNGEON_NAME = "";
	public static string DUNGEON_COMMENT = "";
	public static int DUNGEON_SIZE;   // 1 16x12, 2 26x22, 3 36x32
	public static int DUNGEON_TYPE;
	public static int MAP_TYPE;
	public static int DUNGEON_STARTLEVEL;
	public static int BOSSLEVEL;
	public static int DRAGON;
	public static int DUNGEON_BOSSTYPE;
	public static int COLUMNS;
	public static int ROWS;

	// NPC texts, '#'-separated, indexed by the NPC number-1 of the cell. Plain defaults (no
	// source gives them): an NPC that talks and offers nothing, until a level sets its own.
	public static string[] npc1Content = Repeat("Hello traveller.##EMPTY-0##EMPTY-0#NPC1", 10);
	public static string[] npc2Content = Repeat("Hello traveller.##EMPTY-0##EMPTY-0#NPC2", 10);
	public static string[] npc3Content = Repeat("Hello traveller.##0#EMPTY-0##0#EMPTY-0#NPC3", 10);
	public static string[] npc4Content = Repeat("Hello traveller.##0#EMPTY-0##0#EMPTY-0#NPC4", 10);
	public static string[] npc5Content = Repeat("Hello traveller.##0#EMPTY-0##0#EMPTY-0#NPC5", 10);

	// Board and fight
	public static int boardX;
	public static int boardY;
	public static int MOB_LEVEL;
	public static int MOB_LIFE;
	public static int MOB_LIFEMAX;
	public static int MOB_LOCX;
	public static int MOB_LOCY;
	public static int MOB_RANK;
	public static int MOB_REALLEVEL;
	public static int MOB_REALRANK;
	public static int MOB_TYPE;
	public static int MOB_ZONE;
	public static bool MOB_isBOSS;
	public static int mobInFightNum;
	public static int diceChosen;
	public static int PlayerToMove;
	public static int KillType;
	public static int TotalBonusDef;
	public static int NbRoundPoison;
	public static int POISON_ROUND;
	public static int VISUALIZATION_MODE;   // 0 paper, 1 board
	public static bool MobPoisoned;
	public static bool BonusMana;
	public static int thiefPoison = 5;   // poison dagger damage per round (no source gives it; doubled by a blessing)

	// End of run statistics
	public static int RogueMark;
	public static bool RogueCompleted;
	public static bool RogueToMark;
	public static int[] statMobKilled = new int[10];
	public static int[] statSpells = new int[3];
	public static int statTotalDamages;
	public static int statTotalReceive;
	public static int statTotalWalls;

	// Edition and tuning constants
	public static bool isLiteVersion;
	public static bool ShowAnim = true;   // hit animations on
	public static int NbRoundAwake = 3;   // turns before an awake monster falls asleep again
	public static int NbRoundAlert = 4;   // turns before an alerted monster calms down
	public static int NbRoundHunt = 5;    // turns a hunting monster keeps chasing without sight

	public enum DRAW_MODE { WALLS = 1, FIRE_WALLS = 2, CONDUCTOR = 3 }

	static string[] Blank(int n) {
		return Repeat("", n);
	}

	static string[] Repeat(string s, int n) {
		string[] a = new string[n];
		for (int i = 0; i < n; i++) a[i] = s;
		return a;
	}

	// Hex MD5 (lower case) of the UTF-8 text, for the server hash.
	public static string Md5Sum(string strToEncrypt) {
		byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(strToEncrypt));
		StringBuilder sb = new StringBuilder();
		foreach (byte b in hash) sb.Append(b.ToString("x2"));
		return sb.ToString();
	}

	// Wraps the text at word boundaries so no line is longer than width (a longer word keeps its
	// own line).
	public static string WordWrap(string text, int width) {
		StringBuilder sb = new StringBuilder();
		int lineLength = 0;
		foreach (string word in text.Split(' ')) {
			if (word.Length == 0) continue;
			if (lineLength > 0 && lineLength + 1 + word.Length > width) {
				sb.Append('\n');
				lineLength = 0;
			} else if (lineLength > 0) {
				sb.Append(' ');
				lineLength++;
			}
			sb.Append(word);
			lineLength += word.Length;
		}
		return sb.ToString();
	}

	// Sprite depth of a cell: rows further up the board lie further back, so lower rows draw in
	// front. Items add 1; walls (calcZ1) sit 2 behind their row. All stay in front of the floor (99).
	public static float calcZ(int x, int y) {
		return y * 3f;
	}

	public static float calcZ1(int x, int y) {
		return y * 3f + 2f;
	}
}
