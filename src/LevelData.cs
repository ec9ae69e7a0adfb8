using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Static level state shared by the menus, the four boards and the editors: the layers of the
/// current level, the prefab tables, the mob stats and the balance tables, and the level text.
///
/// Level text: 18 fields joined by '$':
///   [0] DUNGEON_NAME  [1] MAP_TYPE  [2] DUNGEON_SIZE  [3] DUNGEON_TYPE  [4] DUNGEON_COMMENT
///   [5] DUNGEON_STARTLEVEL  [6] BOSSLEVEL  [7] DRAGON  [8] DUNGEON_ZONE
///   [9..13] npc1Content..npc5Content, the entries of each joined by '@'
///   [14] tiles (0/1)  [15] special tiles (0..3)  [16] random (0/1)  [17] objects (cell strings)
/// A layer holds the board's ROWS rows joined by ';', each row its COLUMNS cells joined by ','.
/// The text never holds '~' (levels sit inside campaign strings).
/// </summary>
public static class LevelData {

	// Layers of the current level, indexed [column, row], allocated at the largest board size.
	public static bool[,] dataTilesLayer = new bool[36, 32];
	public static int[,] dataSpecialTilesLayer = new int[36, 32];
	public static bool[,] dataRandomLayer = new bool[36, 32];
	public static string[,] dataObjectsLayer = new string[36, 32];
	public static bool[,] dataDarksLayer = new bool[36, 32];
	public static bool[,] dataFullLayer = new bool[36, 32];
	public static int[,] dataFullLife = new int[36, 32];

	// Parse buffers: the '$' fields, the rows of a layer and the cells of a row.
	public static string[] indexValues;
	public static string[] levelRows;
	public static string[] levelColumns;

	// Mob stats [type, level-1]; the boards reallocate them with BOSSLEVEL levels.
	public static int[,] mobHP = new int[10, 100];
	public static int[,] mobATT = new int[10, 100];
	public static int[,] mobDEF = new int[10, 100];

	// Prefab tables: levelPrefabs 0-14 wall quads, 15-59 the three special wall sets;
	// floorPrefabs 0 and 5 darkness; mobsPrefabs 0 the life bar, 1-18 ranked mobs, 19+ other types.
	public static GameObject[] levelPrefabs = new GameObject[60];
	public static GameObject[] floorPrefabs = new GameObject[6];
	public static GameObject[] floorColorPrefabs = new GameObject[6];
	public static GameObject[] playerPrefabs = new GameObject[17];
	public static GameObject[] itemsPrefabs = new GameObject[34];
	public static GameObject[] mobsPrefabs = new GameObject[30];
	public static GameObject[] mobsBossPrefabs = new GameObject[30];

	// No source gives these values: attack reach beyond the next cell, per class.
	public static int[] playerRange = { 0, 2, 0, 1, 0 };
	// No source gives these values: life healed per revealed dark cell, per zone.
	public static int[] HealTiles = { 1, 2, 3, 4, 5 };
	// No source gives these values: damage of breaking a wall, per zone.
	public static int[] DamageTiles = { 2, 4, 6, 8, 10 };
	// No source gives these values: trap damage, per zone.
	public static int[] DamageTraps = { 5, 10, 15, 20, 25 };
	// No source gives these values: poison trap damage, per zone.
	public static int[] DamageTrapsPoison = { 3, 6, 9, 12, 15 };
	// No source gives these values: poison damage, tiers 1-3 of each zone.
	public static int[] DamagePoison = { 1, 2, 3, 2, 3, 4, 3, 4, 5, 4, 5, 6, 5, 6, 7 };
	// No source gives these values: fire damage per zone, [zone, 0] on ignition, [zone, 1] per stack.
	public static int[,] DamageFire = { { 4, 2 }, { 8, 4 }, { 12, 6 }, { 16, 8 }, { 20, 10 } };
	// No source gives these values: ice blast damage, per base zone.
	public static int[] DamageFrozeBlast = { 10, 20, 30, 40, 50 };
	// No source gives these values: life given by a chicken, per zone.
	public static int[] ChickenGive = { 10, 20, 30, 40, 50 };
	// No source gives these values: tier 1-3 of a level inside its 20-level zone (1-7, 8-14, 15+).
	public static int[] rapportLevel = Tiers(128, 7, 14);
	// No source gives these values: tier 1-3 of a mob from (mob level - player level + 2).
	public static int[] rapportLevel2 = Tiers(32, 1, 3);
	// No source gives these values: the shipped LevelsRPG floors a rogue run draws from, and the
	// floors of each of its five zones.
	static int[] rogueFloors = { 1, 2 };
	static int rogueFloorsPerZone = 2;

	static int[] Tiers(int length, int last1, int last2) {
		int[] t = new int[length];
		for (int i = 0; i < length; i++) {
			t[i] = i <= last1 ? 1 : (i <= last2 ? 2 : 3);
		}
		return t;
	}

	/// <summary>
	/// Sets COLUMNS and ROWS from DUNGEON_SIZE (1: 16x12, 2: 26x22, 3: 36x32).
	/// </summary>
	public static void InitBoard() {
		if (GlobalData.DUNGEON_SIZE == 3) {
			GlobalData.COLUMNS = 36;
			GlobalData.ROWS = 32;
		} else if (GlobalData.DUNGEON_SIZE == 2) {
			GlobalData.COLUMNS = 26;
			GlobalData.ROWS = 22;
		} else {
			GlobalData.COLUMNS = 16;
			GlobalData.ROWS = 12;
		}
	}

	/// <summary>
	/// A fresh level starts dark on every cell of the board.
	/// </summary>
	public static void InitDarkLayers() {
		for (int i = 0; i < 36; i++) {
			for (int j = 0; j < 32; j++) {
				dataDarksLayer[i, j] = i < GlobalData.COLUMNS && j < GlobalData.ROWS;
			}
		}
	}

	/// <summary>
	/// Fills mobHP, mobATT and mobDEF for every type and level the arrays hold.
	/// No source gives these values: stats grow plainly with level, dragons and demons (8, 9) double.
	/// </summary>
	public static void InitMobsData() {
		for (int t = 0; t < mobHP.GetLength(0); t++) {
			int strong = (t == 8 || t == 9) ? 2 : 1;
			for (int l = 0; l < mobHP.GetLength(1); l++) {
				int level = l + 1;
				mobHP[t, l] = (8 + 4 * level) * strong;
				mobATT[t, l] = (1 + level) * strong;
				mobDEF[t, l] = (level / 2) * strong;
			}
		}
	}

	/// <summary>
	/// Tiles and floors of the current zone and display style.
	/// </summary>
	public static void LoadLevelResources() {
		string style = "Prefabs/Level/" + (GlobalData.VISUALIZATION_MODE == 1 ? "Board" : "Paper");
		for (int i = 0; i < levelPrefabs.Length; i++) {
			levelPrefabs[i] = Resources.Load(style + "Zone" + GlobalData.DUNGEON_ZONE + GlobalData.DUNGEON_ALTFLOOR + "/Tile" + i) as GameObject;
		}
		for (int i = 0; i < floorPrefabs.Length; i++) {
			floorPrefabs[i] = Resources.Load(style + "Floor" + i) as GameObject;
			floorColorPrefabs[i] = Resources.Load(style + "FloorColor" + i) as GameObject;
		}
	}

	/// <summary>
	/// Player, items and mobs of the current zone.
	/// </summary>
	public static void LoadResources() {
		for (int i = 0; i < playerPrefabs.Length; i++) {
			playerPrefabs[i] = Resources.Load("Prefabs/Player/Player" + i) as GameObject;
		}
		for (int i = 0; i < itemsPrefabs.Length; i++) {
			itemsPrefabs[i] = Resources.Load("Prefabs/Items/Item" + i) as GameObject;
		}
		mobsPrefabs[0] = Resources.Load("Prefabs/GameUI/MobLifeBar") as GameObject;
		for (int i = 1; i < mobsPrefabs.Length; i++) {
			mobsPrefabs[i] = Resources.Load("Prefabs/Creatures/Zone" + GlobalData.DUNGEON_ZONE + "/Mob" + i) as GameObject;
			mobsBossPrefabs[i] = Resources.Load("Prefabs/Creatures/Zone" + GlobalData.DUNGEON_ZONE + "/Boss" + i) as GameObject;
		}
	}

	/// <summary>
	/// Draws a rogue run: rogueFloorsPerZone floors for each of the five zones. levelsRogue holds
	/// the LevelsRPG level number of each floor, typeLevelsRogue its zone (1-5), floorTypeRogue its
	/// floor art ("" or the alternative "a").
	/// </summary>
	public static void initRogueLevels() {
		GlobalData.levelsRogue = new List<int>();
		GlobalData.typeLevelsRogue = new List<int>();
		GlobalData.floorTypeRogue = new List<string>();
		for (int zone = 1; zone <= 5; zone++) {
			for (int f = 0; f < rogueFloorsPerZone; f++) {
				GlobalData.levelsRogue.Add(rogueFloors[Random.Range(0, rogueFloors.Length)]);
				GlobalData.typeLevelsRogue.Add(zone);
				GlobalData.floorTypeRogue.Add(Random.Range(0, 2) == 0 ? "" : "a");
			}
		}
	}

	/// <summary>
	/// BOSSLEVEL is the highest mob level on the board (at least 1): mobs of that level are bosses.
	/// </summary>
	public static void CalcMaxLevel() {
		GlobalData.BOSSLEVEL = 1;
		InitBoard();
		for (int i = 0; i < GlobalData.COLUMNS; i++) {
			for (int j = 0; j < GlobalData.ROWS; j++) {
				string[] cell = dataObjectsLayer[i, j].Split('-');
				if (cell[0] == "MOB" && int.Parse(cell[2]) > GlobalData.BOSSLEVEL) {
					GlobalData.BOSSLEVEL = int.Parse(cell[2]);
				}
			}
		}
	}

	/// <summary>
	/// DRAGON is the highest level of a dragon or demon (mob types 8, 9) on the board, 0 if none.
	/// </summary>
	public static void CalcDragonLevel() {
		GlobalData.DRAGON = 0;
		InitBoard();
		for (int i = 0; i < GlobalData.COLUMNS; i++) {
			for (int j = 0; j < GlobalData.ROWS; j++) {
				string[] cell = dataObjectsLayer[i, j].Split('-');
				if (cell[0] == "MOB" && (cell[1] == "8" || cell[1] == "9") && int.Parse(cell[2]) > GlobalData.DRAGON) {
					GlobalData.DRAGON = int.Parse(cell[2]);
				}
			}
		}
	}

	/// <summary>
	/// Builds the level text from the header globals and the board part of the four layers.
	/// </summary>
	public static string ConvertLevelToText(bool[,] tiles, int[,] special, bool[,] random, string[,] objects) {
		InitBoard();
		string[] f = new string[18];
		f[0] = GlobalData.DUNGEON_NAME;
		f[1] = "" + GlobalData.MAP_TYPE;
		f[2] = "" + GlobalData.DUNGEON_SIZE;
		f[3] = "" + GlobalData.DUNGEON_TYPE;
		f[4] = GlobalData.DUNGEON_COMMENT;
		f[5] = "" + GlobalData.DUNGEON_STARTLEVEL;
		f[6] = "" + GlobalData.BOSSLEVEL;
		f[7] = "" + GlobalData.DRAGON;
		f[8] = "" + GlobalData.DUNGEON_ZONE;
		f[9] = JoinNpc(GlobalData.npc1Content);
		f[10] = JoinNpc(GlobalData.npc2Content);
		f[11] = JoinNpc(GlobalData.npc3Content);
		f[12] = JoinNpc(GlobalData.npc4Content);
		f[13] = JoinNpc(GlobalData.npc5Content);
		StringBuilder[] layers = { new StringBuilder(), new StringBuilder(), new StringBuilder(), new StringBuilder() };
		for (int j = 0; j < GlobalData.ROWS; j++) {
			for (int i = 0; i < GlobalData.COLUMNS; i++) {
				string sep = i > 0 ? "," : (j > 0 ? ";" : "");
				layers[0].Append(sep).Append(tiles[i, j] ? "1" : "0");
				layers[1].Append(sep).Append(special[i, j]);
				layers[2].Append(sep).Append(random[i, j] ? "1" : "0");
				layers[3].Append(sep).Append(objects[i, j]);
			}
		}
		for (int k = 0; k < 4; k++) {
			f[14 + k] = layers[k].ToString();
		}
		return string.Join("$", f);
	}

	/// <summary>
	/// Reads a level text into the given arrays (filled in place) and sets the header globals,
	/// COLUMNS and ROWS. Cells off the board are cleared. Rogue and campaign boards (DUNGEON_MODE
	/// 3, 4) use 8-field object cells: shorter cells, as puzzle and board-game levels have, are
	/// padded with "-0".
	/// </summary>
	public static void ConvertStringToLevelArrays(string txt, bool[,] tiles, int[,] special, bool[,] random, string[,] objects) {
		indexValues = txt.Split('$');
		GlobalData.DUNGEON_NAME = indexValues[0];
		GlobalData.MAP_TYPE = int.Parse(indexValues[1]);
		GlobalData.DUNGEON_SIZE = int.Parse(indexValues[2]);
		GlobalData.DUNGEON_TYPE = int.Parse(indexValues[3]);
		GlobalData.DUNGEON_COMMENT = indexValues[4];
		GlobalData.DUNGEON_STARTLEVEL = int.Parse(indexValues[5]);
		GlobalData.BOSSLEVEL = int.Parse(indexValues[6]);
		GlobalData.DRAGON = int.Parse(indexValues[7]);
		GlobalData.DUNGEON_ZONE = int.Parse(indexValues[8]);
		GlobalData.npc1Content = SplitNpc(indexValues[9]);
		GlobalData.npc2Content = SplitNpc(indexValues[10]);
		GlobalData.npc3Content = SplitNpc(indexValues[11]);
		GlobalData.npc4Content = SplitNpc(indexValues[12]);
		GlobalData.npc5Content = SplitNpc(indexValues[13]);
		InitBoard();

		int fields = GlobalData.DUNGEON_MODE >= 3 ? 8 : 4;
		string empty = Pad("0-0-0-1", fields);
		for (int i = 0; i < tiles.GetLength(0); i++) {
			for (int j = 0; j < tiles.GetLength(1); j++) {
				tiles[i, j] = false;
				special[i, j] = 0;
				random[i, j] = false;
				objects[i, j] = empty;
			}
		}
		for (int k = 0; k < 4; k++) {
			levelRows = indexValues[14 + k].Split(';');
			for (int j = 0; j < levelRows.Length; j++) {
				levelColumns = levelRows[j].Split(',');
				for (int i = 0; i < levelColumns.Length; i++) {
					string v = levelColumns[i];
					if (k == 0) tiles[i, j] = v == "1";
					else if (k == 1) special[i, j] = int.Parse(v);
					else if (k == 2) random[i, j] = v == "1";
					else objects[i, j] = Pad(v, fields);
				}
			}
		}
	}

	static string Pad(string cell, int fields) {
		for (int n = cell.Split('-').Length; n < fields; n++) {
			cell += "-0";
		}
		return cell;
	}

	static string JoinNpc(string[] entries) {
		return entries == null ? "" : string.Join("@", entries);
	}

	static string[] SplitNpc(string field) {
		return field.Length == 0 ? new string[0] : field.Split('@');
	}
}
