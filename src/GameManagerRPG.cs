/*
 * Builds the dungeon screen of an RPG and starts a level. Start wires the UI objects, then either
 * reloads a save point or makes a fresh hero, and loads level data and resources. It then builds
 * the scene layers and a path-finding grid (World) that begins with every cell blocked. InitTiles
 * draws the floor, border tiles and special pieces, and its third pass blocks wall cells again;
 * OpenRevealed then opens revealed, unwalled cells whose content check gives "0" or "PLAYER". Fire
 * pieces are kept in fireLayer so DrawQuadWalls can later remove and redraw them. State is shared
 * through static fields and the GlobalData and LevelData classes, and Awake sets Instance before
 * any Start runs.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class GameManagerRPG : MonoBehaviour
{
    /// <summary>
    /// Monster stores its type as a plain int, not as this enum.
    /// </summary>
    public enum MobType { Basic, Elemental, Vampiric, Magical, Poisonous, Undead }

    /// <summary>
    /// A mutable integer coordinate; World reads only X and Y, so Z is carried but unused here.
    /// </summary>
    public class Point3D
    {
        public int X, Y, Z;
        public Point3D(int x, int y, int z) { X = x; Y = y; Z = z; }
    }

    // The path-finding grid: a cell is blocked or open.
    public class World
    {
        /// <summary>
        /// Right is the column count and Top the row count; valid cells are 0..Right-1 by 0..Top-1.
        /// </summary>
        public readonly int Right, Top;
        /// <summary>
        /// Indexed [x, y]; a new array is all false, so every cell starts open until MarkPosition
        /// blocks it.
        /// </summary>
        readonly bool[,] blocked;
        /// <summary>
        /// The grid is two-dimensional; depth is taken as an argument but not kept.
        /// </summary>
        public World(int cols, int rows, int depth) { Right = cols; Top = rows; blocked = new bool[cols, rows]; }
        /// <summary>
        /// Points outside the grid are ignored without error, e.g. (-1, 5) or (36, 0) on a 36 by 32
        /// world change nothing.
        /// </summary>
        public void MarkPosition(Point3D p, bool isBlocked) { if (p.X >= 0 && p.Y >= 0 && p.X < Right && p.Y < Top) blocked[p.X, p.Y] = isBlocked; }
        /// <summary>
        /// Anything out of range counts as not free, so the grid edge acts as a wall;
        /// PositionIsFree(36, 0) is false on a 36 by 32 world.
        /// </summary>
        public bool PositionIsFree(int x, int y) { return x >= 0 && y >= 0 && x < Right && y < Top && !blocked[x, y]; }
    }

    /// <summary>
    /// Data for one monster on the map: its GameObjects (body, status, life bar), its grid cell and
    /// its combat numbers.
    /// </summary>
    public class Monster
    {
        public GameObject mob, mobStatus, mobBar;
        public int locX, locY, mobType, mobRank, mobLevel, zone, mobState, mobRound, mobRarity, mobLife;
        public bool mobAttack, isBoss;
        /// <summary>
        /// Each argument is copied into the field of the same name; the parameter order differs
        /// from the field order, so callers must follow this list.
        /// </summary>
        public Monster(GameObject mob, int locX, int locY, int mobType, int mobRank, int mobLevel, int zone, int mobState, GameObject mobStatus, int mobRound, bool mobAttack, int mobRarity, bool isBoss, int mobLife, GameObject mobBar)
        {
            this.mob = mob; this.locX = locX; this.locY = locY; this.mobType = mobType; this.mobRank = mobRank; this.mobLevel = mobLevel;
            this.zone = zone; this.mobState = mobState; this.mobStatus = mobStatus; this.mobRound = mobRound; this.mobAttack = mobAttack;
            this.mobRarity = mobRarity; this.isBoss = isBoss; this.mobLife = mobLife; this.mobBar = mobBar;
        }
    }

    /// <summary>
    /// Set in Awake, so other components can reach this manager from their own Start.
    /// </summary>
    public static GameManagerRPG Instance;
    public static int modif_MobAttack, modif_MobDefense, modif_PlayerAttack, modif_PlayerDefense;
    /// <summary>
    /// Static, so these flags are shared by every instance and outlive this component;
    /// attackResolved starts true, the others false.
    /// </summary>
    public static bool cantRun, cantClick, cantHitKey, finishingFight, attackResolved = true, UncurseAtTemple;
    public static bool idAtShop;
    int resolveX, resolveY;
    public static List<Monster> listMonsters = new List<Monster>();
    /// <summary>
    /// One shared generator, used by InitTiles to draw floor colours.
    /// </summary>
    static System.Random rand = new System.Random();

    private UIManagerRPG myUI;
    public tk2dCamera TCAM;
    /// <summary>
    /// The layers are 36 by 32 like the World grid; floorLayer is one larger in each direction.
    /// </summary>
    public GameObject[,] tilesLayer = new GameObject[36, 32], objectsLayer = new GameObject[36, 32], darksLayer = new GameObject[36, 32];
    public GameObject[,] fireLayer = new GameObject[36, 32], hiddenObjectsLayer = new GameObject[36, 32], floorLayer = new GameObject[37, 33];
    /// <summary>
    /// Replaced in Start by a new grid that is then fully blocked before the level is drawn.
    /// </summary>
    World world = new World(36, 32, 1);
    int[,] teleportCoord = new int[6, 2];
    bool teleport1A, teleport1B, teleport2A, teleport2B, teleport3A, teleport3B;
    int darkToClear;

    /// <summary>
    /// OpenRevealed reads indexValues2[0] right after calling testValues2(x, y) and compares it
    /// with "0" and "PLAYER".
    /// </summary>
    string[] indexValues = new string[4], indexValues2 = new string[4], indexTest = new string[4];
    int[] values = new int[4], values2 = new int[4];
    char[] chArray = new char[] { '-' };
    string actualPos = "", oldPos = "";
    float posX, posY;
    /// <summary>
    /// Pixel limits worked out from the screen size in Start.
    /// </summary>
    int dontGo, dontGo2, dontGo3;

    List<int> aPathX = new List<int>(), aPathY = new List<int>(), aDir = new List<int>(), aMobX = new List<int>(), aMobY = new List<int>();
    List<string> toReplace = new List<string>();
    List<int> toReplaceX = new List<int>(), toReplaceY = new List<int>();
    bool moreThanOne, moveToFight, inMovement;
    Vector3 newCamPosition;
    float smoothMove = 0.1f;

    List<Hidden> listHidden = new List<Hidden>();
    List<Item> listItems = new List<Item>();
    List<int> lootcommonToFind = new List<int>(), lootuncoToFind = new List<int>(), lootrareToFind = new List<int>();

    GameObject player, playerHolder, activeMob, mobLifeBar, hitPlayer, reward, actualDetail2;
    public GameObject gameM;
    tk2dSprite ombre;
    tk2dSpriteAnimator anim;
    tk2dSprite[] multiScript2, multiScriptLife, dice1Sprites, dice2Sprites;
    int numMob, activeMobRarity, mobRarity, rariplayer, mobDiceChosen, mobAdvance, poolmax, quart, counterlife = 1, plusB, test, npcx, npcy, miniActive, infoCompteur;
    int dieDamageNumber, dieEffectNumber, dieRarity;
    bool isBoss, inFight, firstHit = true, firstDamage, firstFireDamages, flameOn, nothurt = true, AnimeHitPlayer, altActivated, choosingSet, inventoryOn, infostart, isRolling, attackClicked;
    string hitPlayerName = "hitPlayer", numberName = "lifeNumber", npc5Name = "", npc5Level1 = "", npc5Level2 = "";
    string ContentReward1Npc1 = "", ContentReward2Npc1 = "", ContentReward1Npc2 = "", ContentReward2Npc2 = "", ContentReward1Npc3 = "", ContentReward2Npc3 = "";
    string ContentReward1Npc4 = "", ContentReward2Npc4 = "", ContentReward1Npc5 = "", ContentReward2Npc5 = "";
    float diviseur = 3f;

    int mobdamages, playerdamages, modifplayer, modifmob, bouncedamage, leechdamage, modif_PlayerDamages, modif_MobDamages;
    bool modif_FirstStrike, modif_PlayerParade, modif_MobParade, modif_PlayerSuperParade, modif_MobSuperParade, modif_healinfight, modif_healinfightMob, reUpMob, reUpPlayer;
    int[] modif_PlayerVsType = new int[5], modif_MobVsType = new int[5], diceFaceUp = new int[4];

    public GameObject cursor, CursorParticle, camSprite, LoadingTXT, fondNoirTotal, fondNoirTotalF, fondShowDice, clickDismiss, ClickDice, diceBar, humanHand, monsterHand;
    public GameObject playerShadow1, playerShadow2, mobShadow1, mobShadow2, fightdetailspot, fightdetailspot2, reUpMobTxt, reUpPlayerTxt, holderLifeM, holderLifeP;
    public GameObject animatedFlame, effectDragonFire, mobFigure, powerActivated, altPowerAnim1, altPowerAnim2, altPowerAnim3, aprotectPoison, aprotectUndead, adivineLight;
    public GameObject SpellButton, SpellSelected, chest, set1, set2, InventoryObj, UIHOLD, EQUIPEHOLD, myInfo;
    public GameObject Npc1, Npc2, Npc3, Npc4, Npc5, Npc1TXT, Npc2TXT, Npc3TXT, Npc4TXT, Npc5TXT;
    public GameObject Reward1Npc1, Reward2Npc1, Reward1Npc2, Reward2Npc2, Reward1Npc3, Reward2Npc3, Reward1Npc4, Reward2Npc4, Reward1Npc5, Reward2Npc5;
    public GameObject ask1NPC3, ask2NPC3, ask1NPC4, ask2NPC4;
    public GameObject damagePlayer1, damagePlayer2, damagePlayer3, damageMob1, damageMob2, damageMob3, icoDamagePlayer, icoEffectPlayer, icoDamageMob, icoEffectMob;
    public GameObject[] dice = new GameObject[9], holderLifeMob = new GameObject[5], holderLifePlayer = new GameObject[5], miniPower = new GameObject[3], cursed = new GameObject[4];
    public GameObject[] infoSpot = new GameObject[6], cadreP = new GameObject[3], iconPower = new GameObject[3], PersoFace = new GameObject[5];
    public GameObject[] set1damage = new GameObject[6], set1effect = new GameObject[6], set2damage = new GameObject[6], set2effect = new GameObject[6];
    public tk2dSprite DicePowerSprite, setNumSprite, icoStyle, playerFace;
    public tk2dSprite[] powerSprite = new tk2dSprite[3];
    public tk2dTextMesh effectDragonFireTxt, txtStyle, playerDetailStart, playerDetailEnd, mobDetailStart, mobDetailEnd, damageOnMobTxt, damageOnPlayerTxt;
    public tk2dTextMesh[] percentPower = new tk2dTextMesh[3];
    public tk2dTextMesh DiceSetNum1, DiceSetNum2, DiceSetNumber;
    public UnityEngine.UI.Text TextNpc1, TextReward1Npc1, TextReward2Npc1, TextNpc2, TextReward1Npc2, TextReward2Npc2, TextNpc3, TextReward1Npc3, TextReward2Npc3, TextAsk1Npc3, TextAsk2Npc3;
    public UnityEngine.UI.Text TextNpc4, TextReward1Npc4, TextReward2Npc4, TextAsk1Npc4, TextAsk2Npc4, TextNpc5, TextReward1Npc5, TextReward2Npc5;
    public tk2dUIScrollbar[] musicSlide = new tk2dUIScrollbar[1], soundSlide = new tk2dUIScrollbar[1];
    public tk2dSpriteCollectionData showmobi1, showmobi2, showmobi3, showmobi4, showmobi5;
    public Texture text1, text2, text3, text4;
    public Texture[] cursorTextures = new Texture[22];

    // No source gives these sprite-id tables: plain ids that keep every index in range.
    Color[] activeMobColor = { Color.white, new Color(0.4f, 0.6f, 1f, 1f), new Color(1f, 0.85f, 0.2f, 1f), new Color(1f, 0.4f, 0.1f, 1f) };
    int[] bigNumber = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
    int[] bigNumberG = { 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };
    int[] numIDRarity = { 21, 22, 23, 24 };
    int[] numIDSymbolDamage = { 25, 26, 27, 28, 29, 30, 31, 32, 33, 34 };
    /// <summary>
    /// Ids gives consecutive numbers: this is 100 to 149, and numberShowDamage below is 40 to 49.
    /// </summary>
    int[] numIDSymbolEffect = Ids(100, 50);
    int[] numberShowDamage = Ids(40, 10);
    int[] numberShowEffect = Ids(150, 51);
    int[] numberShowSpell = Ids(70, 20);
    /// <summary>
    /// Five rows of three ids each.
    /// </summary>
    int[,] numPower = { { 7, 6, 8 }, { 11, 10, 9 }, { 12, 14, 13 }, { 15, 17, 16 }, { 18, 19, 20 } };
    /// <summary>
    /// Three positions 40 units apart along x.
    /// </summary>
    Vector3[] miniPowerPos = { new Vector3(0, 0, 0), new Vector3(40, 0, 0), new Vector3(80, 0, 0) };
    /// <summary>
    /// Indexed [5, 2, 6]: five groups, each with two rows of six ids.
    /// </summary>
    int[,,] numIDFace = {
        { { 9, 26, 31, 34, 43, 50 }, { 3, 19, 25, 32, 45, 57 } },
        { { 5, 41, 42, 37, 48, 53 }, { 0, 38, 40, 39, 55, 49 } },
        { { 4, 13, 23, 15, 54, 52 }, { 8, 35, 22, 24, 56, 44 } },
        { { 2, 33, 16, 14, 47, 51 }, { 7, 18, 28, 27, 46, 58 } },
        { { 1, 21, 17, 20, 61, 62 }, { 6, 36, 30, 29, 59, 60 } },
    };

    /// <summary>
    /// Returns count consecutive ints starting at first; Ids(70, 20) gives 70 to 89, and a count of
    /// 0 gives an empty array.
    /// </summary>
    static int[] Ids(int first, int count) { int[] ids = new int[count]; for (int i = 0; i < count; i++) ids[i] = first + i; return ids; }

    // Sets tiles according to the tilemap, then draws the borders around all tiles, finally it draws the walls.
    public void InitTiles()
    {
        // The board data must be ready before dataTilesLayer is read below.
        LevelData.InitBoard();

        // The coloured floor is built only when VISUALIZATION_MODE is 1; in other modes no
        // floorLayer objects are created.
        if (GlobalData.VISUALIZATION_MODE == 1)
        {
            // toggle greys every other cell; it flips once per cell and once more at the end of
            // each column.
            bool toggle = false;
            // A bag of 16 colour indices: 0 to 4 three times each and 5 once. Cells draw from it
            // without replacement and it refills when empty, so every 16 cells use the colours in
            // those proportions.
            List<int> colors = new List<int> { 0, 1, 2, 3, 4, 5, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4 };
            // Only interior cells get a floor; the outer ring of columns and rows is skipped.
            for (int x = 1; x < GlobalData.COLUMNS - 1; x++)
            {
                for (int y = 1; y < GlobalData.ROWS - 1; y++)
                {
                    int index = rand.Next(colors.Count);
                    floorLayer[x, y] = Instantiate(LevelData.floorColorPrefabs[colors[index]], transform.position, transform.rotation) as GameObject;
                    floorLayer[x, y].name = "floor_" + x + "_" + y;
                    // Each cell is 64 units wide, and the floor sits at z 100, well apart from the
                    // fog at -3.
                    floorLayer[x, y].transform.position = new Vector3(x * 64, y * 64, 100);

                    // Greyed cells get half brightness.
                    if (toggle)
                        floorLayer[x, y].GetComponent<tk2dSprite>().color = new Color(0.5f, 0.5f, 0.5f, 1);

                    toggle = !toggle;

                    floorLayer[x, y].tag = "floor";
                    colors.RemoveAt(index);

                    if (colors.Count == 0)
                        colors = new List<int> { 0, 1, 2, 3, 4, 5, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4 };
                }
                // The extra flip makes each column start opposite to the one before. If ROWS is
                // 32, a column has 30 interior cells, an even number of flips, so without this
                // flip every row would be one solid shade.
                toggle = !toggle;
            }
        }

        // Each border tile is chosen from a 2x2 block of cells: (x, y), (x+1, y), (x, y+1) and
        // (x+1, y+1). The loops stop at COLUMNS-2 and ROWS-2 so x+1 and y+1 stay in range.
        for (int x = 0; x < GlobalData.COLUMNS - 1; x++)
        {
            for (int y = 0; y < GlobalData.ROWS - 1; y++)
            {
                // a is this cell, b the cell to its right, c the cell at y+1, d the diagonal one.
                bool a = LevelData.dataTilesLayer[x, y];
                bool b = LevelData.dataTilesLayer[x + 1, y];
                bool c = LevelData.dataTilesLayer[x, y + 1];
                bool d = LevelData.dataTilesLayer[x + 1, y + 1];

                // Fifteen of the sixteen patterns are handled; a block with no cell set gets no
                // tile. Prefabs 0 to 3 are single cells, 4 to 7 three cells, 8 to 11 two
                // side-by-side cells, 12 and 13 diagonal pairs, and 14 a full block.
                if (a && !b && c && d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[4], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    // The +32 puts the tile where the four cells meet; for x 3 and y 2 it lands at
                    // (224, 160), with z from calcZ.
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (!a && b && c && d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[5], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (a && b && !c && d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[6], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (a && b && c && !d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[7], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (!a && !b && c && !d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[2], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (!a && !b && !c && d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[1], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (!a && b && !c && !d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[0], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (a && !b && !c && !d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[3], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (a && !b && c && !d)
                {
                    // Prefabs 8 to 11 are the side pairs: a with c here, c with d, b with d, then
                    // a with b.
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[8], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (!a && !b && c && d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[9], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (!a && b && !c && d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[10], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";

                    tilesLayer[x, y].tag = "tile";
                }
                else if (a && b && !c && !d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[11], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (!a && b && c && !d)
                {
                    // The diagonal pairs: b with c uses prefab 13, and a with d, below, uses 12.
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[13], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
				}
                else if (a && !b && !c && d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[12], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
                else if (a && b && c && d)
                {
                    tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[14], transform.position, transform.rotation) as GameObject;
                    tilesLayer[x, y].name = "tile_" + x + "_" + y;
                    tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
                    tilesLayer[x, y].tag = "tile";
                }
            }
        }

        // Three passes in a fixed order: special pieces of value 1, then fire pieces of value 2,
        // then pieces of value 3 together with blocking the wall cells. Like the tiles, they stop
        // one short of the last column and row.
        for (int x = 0; x < GlobalData.COLUMNS - 1; x++)
        {
            for (int y = 0; y < GlobalData.ROWS - 1; y++)
            {
                DrawWalls(x, y, 1);
            }
        }

		for (int x = 0; x < GlobalData.COLUMNS - 1; x++)
		{
			for (int y = 0; y < GlobalData.ROWS - 1; y++)
			{
				DrawFireWalls(x, y, 2);
			}
		}

        for (int x = 0; x < GlobalData.COLUMNS - 1; x++)
        {
            for (int y = 0; y < GlobalData.ROWS - 1; y++)
            {
                DrawWalls(x, y, 3);
            }
        }
    }

	void Awake()
	{
		// Awake runs before any Start, so Instance is set before other scripts look for it.
		Instance = this;
	}

	void Start()
	{
		// UIManagerRPG must sit on the same GameObject; FirstInitUI is called on it at the end of
		// Start.
		myUI = gameObject.GetComponent<UIManagerRPG>();
		gameM = gameObject;
		// Inventory.Instance is set here, before the reload path calls ConvertTextToInventory on
		// it.
		Inventory.Instance = InventoryObj.GetComponent<Inventory>();
		GlobalData.DUNGEON_MODE = 2;
		// Class 4 gets 6 poison rounds, every other class 12.
		GlobalData.NbRoundPoison = GlobalData.PLAYER_CLASSNUM == 4 ? 6 : 12;
		// Scaled from a 640 by 480 layout. At 1280 by 960, dontGo is 1280 - 290 = 990, dontGo2 is
		// 960 - 90 = 870 and dontGo3 is 90.
		dontGo = Screen.width - Mathf.RoundToInt(Screen.width / 640f * 145f);
		dontGo2 = Screen.height - Mathf.RoundToInt(Screen.height / 480f * 45f);
		dontGo3 = Mathf.RoundToInt(Screen.height / 480f * 45f);
		// NPCs, their texts, curse marks, dice sets, chest and dice overlay all start hidden.
		Npc1.SetActive(false); Npc2.SetActive(false); Npc3.SetActive(false); Npc4.SetActive(false); Npc5.SetActive(false);
		Npc1TXT.SetActive(false); Npc2TXT.SetActive(false); Npc3TXT.SetActive(false); Npc4TXT.SetActive(false); Npc5TXT.SetActive(false);
		for (int i = 0; i < 4; i++) cursed[i].SetActive(false);
		set1.SetActive(false);
		set2.SetActive(false);
		chest.SetActive(false);
		fondShowDice.SetActive(false);
		clickDismiss.SetActive(false);
		idAtShop = false;
		UncurseAtTemple = false;
		// Clicks and keys start locked; the end of Start schedules CanGO one second later.
		cantClick = true;
		cantHitKey = true;
		AudioController.PlayMusic("MusicLevel");

		ZeroAll();
		// The flag is copied because the reload branch clears it, yet the choice between
		// ReplaceSomeEpic and AddSomeEpic below still needs it.
		bool reload = GlobalData.ReloadSavePointRPG;
		if (reload)
		{
			// Clearing the flag after loading means the next start of this scene makes a fresh
			// level unless the flag is set again.
			LoadLevelo.LoadPoint();
			Inventory.Instance.ConvertTextToInventory();
			GlobalData.ReloadSavePointRPG = false;
		}
		else
		{
			PrepReload();
			LevelData.InitDarkLayers();
			// Every one of the 36 by 32 cells starts at -1.
			LevelData.dataFullLife = new int[36, 32];
			for (int h = 0; h < 36; h++) for (int j = 0; j < 32; j++) LevelData.dataFullLife[h, j] = -1;
			NewLevelPlayer();
		}
		// Mob data and resources load on both paths before any of the scene is built.
		LevelData.InitMobsData();
		LevelData.LoadLevelResources();
		LevelData.LoadResources();
		GameData.LoadResources();
		// The dice table is indexed by the chosen set and the hero's class.
		GlobalData.diceChosen = GlobalData.playerDiceSet[GlobalData.setDiceChosen, GlobalData.PLAYER_CLASSNUM];

		world = new World(36, 32, 1);
		// Every cell starts blocked; only OpenRevealed, further down, opens cells, so dark cells
		// and walls stay closed.
		for (int x = 0; x < 36; x++) for (int y = 0; y < 32; y++) world.MarkPosition(new Point3D(x, y, 0), true);
		InitTiles();
		InitDarks();
		InitObjects();
		// A reload restores the saved epic items, a new level places new ones.
		if (reload) ReplaceSomeEpic();
		else AddSomeEpic();
		OpenRevealed();
		ReInitLoots();
		ReplaceCurses();
		placeBackMini();
		placeBackPower();
		retraceWizardEye();
		InitDamagedMobBar();
		initDiceSet1();
		initDiceSet2();
		// ChooseDiceSet takes a 1-based set number, while setDiceChosen is 0-based.
		ChooseDiceSet(GlobalData.setDiceChosen + 1);
		myUI.FirstInitUI();
		// The flame shows only while isOnFire is non-zero.
		animatedFlame.SetActive(GlobalData.isOnFire != 0);
		CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
		Invoke("CanGO", 1f);
	}

	// The hero of a new level: level 1 of the zone, class stats. No source gives these values: plain
	// stats that make the fights work.
	void NewLevelPlayer()
	{
		// Each zone starts 20 levels higher: zone 1 gives level 1, zone 3 gives level 41.
		int level = 1 + (GlobalData.DUNGEON_ZONE - 1) * 20;
		GlobalData.PLAYER_LEVEL = level;
		GlobalData.PLAYER_XP = 0;
		// Level 1 needs 30 XP and level 41 needs 1230.
		GlobalData.PLAYER_XPTOLEVEL = 30 * level;
		GlobalData.PLAYER_XPSURPLUS = 0;
		GlobalData.PLAYER_GOLD = 0;
		GlobalData.PLAYER_PIETY = 0;
		// Class 0 gets 10 extra life, so at level 1 it has 40 + 10 + 10 = 60, and every other
		// class has 50.
		GlobalData.PLAYER_LIFEMAX = 40 + 10 * level + (GlobalData.PLAYER_CLASSNUM == 0 ? 10 : 0);
		GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
		// Class 3 gets 10 extra mana; at level 1 that makes 22 against 12 for the others.
		GlobalData.PLAYER_MANAMAX = 10 + 2 * level + (GlobalData.PLAYER_CLASSNUM == 3 ? 10 : 0);
		GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
		// Classes 0 and 4 get +2 attack, so at level 1 they have 8 and the others 6.
		GlobalData.PLAYER_ATTACK = 4 + 2 * level + (GlobalData.PLAYER_CLASSNUM == 0 || GlobalData.PLAYER_CLASSNUM == 4 ? 2 : 0);
		// Class 0 gets +2 defense, so at level 1 it has 5 and the others 3.
		GlobalData.PLAYER_DEFENSE = 2 + level + (GlobalData.PLAYER_CLASSNUM == 0 ? 2 : 0);
		GlobalData.PLAYER_ATTACK_BONUS = 0;
		GlobalData.PLAYER_DEFENSE_BONUS = 0;
		GlobalData.PLAYER_ATTACK_BONUS_EQUIP = 0;
		GlobalData.PLAYER_DEFENSE_BONUS_EQUIP = 0;
		// All three slots, and the powers below, are reset to -1; charges start at 3.
		GlobalData.weaponEquiped = GlobalData.armorEquiped = GlobalData.accessoryEquiped = -1;
		GlobalData.weaponPower = GlobalData.armorPower = GlobalData.accessoryPower = -1;
		GlobalData.weaponCharge = GlobalData.armorCharge = GlobalData.accessoryCharge = 3;
		GlobalData.POISON_FORCE = 0;
		GlobalData.WEAKNESS_FORCE = 0;
		GlobalData.isPoisoned = false;
		GlobalData.isOnFire = 0;
		GlobalData.activePower = 0;
		// These lists live in GlobalData, so they are cleared here to keep a previous level's
		// entries out of the new one.
		GlobalData.wizardEyeLoc.Clear();
		GlobalData.listEpicX.Clear();
		GlobalData.listEpicY.Clear();
	}

	// A fog object on every dark cell, named "dark_x_y".
	void InitDarks()
	{
		// darkToClear counts the fog cells created below; 10 dark cells leave it at 10.
		darkToClear = 0;
		// Unlike InitTiles, this covers every column and row, the outer ones included.
		for (int x = 0; x < GlobalData.COLUMNS; x++)
			for (int y = 0; y < GlobalData.ROWS; y++)
				if (LevelData.dataDarksLayer[x, y])
				{
					darksLayer[x, y] = Instantiate(LevelData.floorPrefabs[0], transform.position, transform.rotation) as GameObject;
					darksLayer[x, y].name = "dark_" + x + "_" + y;
					darksLayer[x, y].transform.position = new Vector3(x * 64, y * 64, -3);
					darkToClear++;
				}
	}

	// Revealed cells that nothing stands on are open for the path finder.
	void OpenRevealed()
	{
		for (int x = 0; x < GlobalData.COLUMNS; x++)
			for (int y = 0; y < GlobalData.ROWS; y++)
			{
				// Fog cells and tile cells are skipped and stay blocked from Start.
				if (LevelData.dataDarksLayer[x, y] || LevelData.dataTilesLayer[x, y]) continue;
				testValues2(x, y);
				// Only a result of "0" or "PLAYER" opens the cell; any other value leaves it
				// blocked.
				if (indexValues2[0] == "0" || indexValues2[0] == "PLAYER") world.MarkPosition(new Point3D(x, y, 0), false);
			}
	}

	// The special tiles of value 1 (pass 1) and 3 (pass 3, water) get their pieces (sets 15 and 45);
	// pass 3 also shuts the walls for the path finder.
	void DrawWalls(int x, int y, int pass)
	{
		// The prefab index is pass times 15, so pass 1 uses prefab 15 and pass 3 prefab 45; the
		// piece sits on the cell corner with no +32 offset, at calcZ + 2.
		if (LevelData.dataSpecialTilesLayer[x, y] == pass)
		{
			GameObject piece = Instantiate(LevelData.levelPrefabs[pass * 15], transform.position, transform.rotation) as GameObject;
			piece.name = "special_" + x + "_" + y;
			piece.transform.position = new Vector3(x * 64, y * 64, GlobalData.calcZ(x, y) + 2);
		}
		// In pass 3 every tile cell is blocked, whatever its special value.
		if (pass == 3 && LevelData.dataTilesLayer[x, y]) world.MarkPosition(new Point3D(x, y, 0), true);
	}

	// Special tile 2 is fire (set 30): a flame object in fireLayer; walking on it sets the hero on fire.
	void DrawFireWalls(int x, int y, int valueWall)
	{
		// Nothing is drawn if the value differs or a flame is already there, so calling this twice
		// for one cell makes one flame. Value 2 gives prefab 30, placed at calcZ - 1.
		if (LevelData.dataSpecialTilesLayer[x, y] != valueWall || fireLayer[x, y] != null) return;
		fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[valueWall * 15], transform.position, transform.rotation) as GameObject;
		fireLayer[x, y].name = "fire_" + x + "_" + y;
		fireLayer[x, y].transform.position = new Vector3(x * 64, y * 64, GlobalData.calcZ(x, y) - 1);
	}

	// After a fire is put out, the fire pieces of the 2x2 block around it are drawn again.
	void DrawQuadWalls(int x, int y, int valueWall)
	{
		// The special value is cleared first, so the redraw below puts no new flame on (x, y)
		// itself.
		LevelData.dataSpecialTilesLayer[x, y] = 0;
		// Covers cells x-1..x and y-1..y, clamped at 0; for (0, 5) only (0, 4) and (0, 5) are
		// redrawn.
		for (int i = Mathf.Max(x - 1, 0); i <= x; i++)
			for (int j = Mathf.Max(y - 1, 0); j <= y; j++)
			{
				if (fireLayer[i, j] != null) Destroy(fireLayer[i, j]);
				// Destroy takes effect at the end of the frame, so the slot is set to null now, or
				// DrawFireWalls would still see the old flame and skip the cell.
				fireLayer[i, j] = null;
				DrawFireWalls(i, j, valueWall);
			}
	}
}
