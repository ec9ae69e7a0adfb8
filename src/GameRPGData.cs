using UnityEngine;

/// <summary>
/// One die: its class, rarity, the rows of its damage and effect faces, and the progress that
/// rewards it.
/// </summary>
public class DiceData {
	public string classe;        // BASIC, WARRIOR, ARCHER, PRIEST, MAGE, THIEF or MONSTER
	public int classeNum;        // -1 any class, else 0-4
	public int rarity;           // 0 common, 1 uncommon, 2 rare, 3 epic
	public int dieDamage;        // row of GameRPGData.damageDice
	public int dieEffect;        // row of GameRPGData.effectDice
	public int rewardMode;       // 0 Puzzle, 1 Boardgame, 2 Adv. Void, 3 Rogue, 4 Rogue Void
	public int rewardLevel;      // owned once LevelReached[rewardMode] is above it
	public string materialDamage;   // texture names under Resources/Textures/
	public string materialEffect;

	public DiceData(string classe, int classeNum, int rarity, int dieDamage, int dieEffect, int rewardMode, int rewardLevel) {
		this.classe = classe;
		this.classeNum = classeNum;
		this.rarity = rarity;
		this.dieDamage = dieDamage;
		this.dieEffect = dieEffect;
		this.rewardMode = rewardMode;
		this.rewardLevel = rewardLevel;
		materialDamage = "DieDamage" + rarity;
		materialEffect = "DieEffect" + rarity;
	}
}

/// <summary>
/// The dice of the board game: the 71 player dice, the monster dice and their face tables.
/// </summary>
public static class GameRPGData {

	public static DiceData[] playerDice = new DiceData[71];
	public static DiceData[] mobDice = new DiceData[22];

	// Damage faces, 6 per row (values 1-10: 1 fumble, 2-8 from -20 to +100, 9 parry, 10 parry
	// and +20). Plain values that make the rules work (no source gives them); rows get better
	// with rarity: 0-3 common, 4-7 uncommon, 8-10 rare, 11-13 epic.
	public static int[,] damageDice = new int[,] {
		{ 1, 2, 4, 4, 5, 9 },
		{ 1, 3, 4, 5, 5, 9 },
		{ 2, 3, 4, 5, 6, 9 },
		{ 1, 4, 4, 5, 6, 7 },
		{ 2, 4, 5, 6, 6, 9 },
		{ 3, 4, 5, 6, 7, 9 },
		{ 1, 4, 6, 6, 7, 8 },
		{ 3, 5, 5, 6, 7, 10 },
		{ 4, 5, 6, 6, 7, 10 },
		{ 2, 5, 6, 7, 7, 8 },
		{ 4, 5, 6, 7, 8, 10 },
		{ 5, 6, 7, 7, 8, 10 },
		{ 1, 6, 7, 8, 8, 10 },
		{ 5, 6, 7, 8, 9, 10 }
	};

	// Effect faces, 6 per row. Player values 1-40 (1-4 attack/defence up/down, 5 first strike,
	// 6 gold, 7 piety, 8 heal, 9 mana, 10 super parry, 11-20 +/- against a monster type, 21-40
	// powers 1-20); monster rows use 1-4, 8, 10 and 41-50 (against a class). Plain values that
	// make the rules work (no source gives them): rows 0-6 any class, 7-21 three per class
	// (warrior, archer, priest, mage, thief) with that class's powers, 22-27 monsters.
	public static int[,] effectDice = new int[,] {
		{ 1, 2, 3, 4, 5, 6 },
		{ 1, 3, 5, 6, 7, 9 },
		{ 1, 3, 7, 8, 9, 6 },
		{ 1, 1, 3, 3, 5, 10 },
		{ 11, 13, 15, 17, 19, 5 },
		{ 1, 3, 10, 21, 24, 25 },
		{ 1, 3, 5, 22, 23, 10 },
		{ 1, 3, 5, 26, 4, 6 },
		{ 1, 1, 3, 26, 27, 10 },
		{ 1, 3, 26, 27, 10, 5 },
		{ 1, 5, 29, 2, 3, 6 },
		{ 1, 5, 29, 30, 31, 3 },
		{ 29, 30, 31, 32, 5, 10 },
		{ 3, 7, 8, 28, 4, 1 },
		{ 3, 8, 28, 33, 7, 9 },
		{ 8, 28, 33, 34, 10, 7 },
		{ 1, 9, 35, 2, 3, 9 },
		{ 9, 35, 36, 37, 1, 3 },
		{ 35, 36, 37, 9, 10, 1 },
		{ 1, 5, 6, 38, 2, 4 },
		{ 5, 6, 38, 39, 1, 3 },
		{ 5, 38, 39, 40, 1, 10 },
		{ 1, 2, 3, 4, 1, 3 },
		{ 1, 3, 8, 2, 4, 1 },
		{ 1, 3, 8, 10, 41, 43 },
		{ 1, 3, 45, 47, 49, 10 },
		{ 1, 1, 3, 8, 10, 42 },
		{ 1, 3, 8, 10, 10, 1 }
	};

	public static void InitDice() {
		// Player dice: (class, class number, rarity, damage row, effect row, reward mode, reward
		// level). Plain values that make the rules work (no source gives them): dice 0-2 are the
		// starting dice (level 0, always granted); the others follow the "Next reward" ladders of
		// the board game (mode 1) and Adv. Void (mode 2), plus a few for Puzzle and Rogue, spread
		// over the classes with rarity rising with the level.
		playerDice[0] = new DiceData("BASIC", -1, 0, 0, 0, 1, 0);
		playerDice[1] = new DiceData("BASIC", -1, 0, 1, 1, 1, 0);
		playerDice[2] = new DiceData("BASIC", -1, 0, 2, 2, 1, 0);
		playerDice[3] = new DiceData("WARRIOR", 0, 0, 0, 7, 1, 5);
		playerDice[4] = new DiceData("ARCHER", 1, 0, 1, 10, 1, 9);
		playerDice[5] = new DiceData("PRIEST", 2, 0, 2, 13, 1, 13);
		playerDice[6] = new DiceData("MAGE", 3, 0, 3, 16, 1, 20);
		playerDice[7] = new DiceData("THIEF", 4, 0, 0, 19, 1, 25);
		playerDice[8] = new DiceData("BASIC", -1, 0, 1, 0, 1, 28);
		playerDice[9] = new DiceData("WARRIOR", 0, 1, 4, 8, 1, 36);
		playerDice[10] = new DiceData("ARCHER", 1, 1, 5, 11, 1, 41);
		playerDice[11] = new DiceData("PRIEST", 2, 1, 6, 14, 1, 44);
		playerDice[12] = new DiceData("MAGE", 3, 1, 7, 17, 1, 51);
		playerDice[13] = new DiceData("THIEF", 4, 1, 4, 20, 1, 56);
		playerDice[14] = new DiceData("BASIC", -1, 1, 5, 3, 1, 61);
		playerDice[15] = new DiceData("WARRIOR", 0, 2, 8, 9, 1, 67);
		playerDice[16] = new DiceData("ARCHER", 1, 2, 9, 12, 1, 72);
		playerDice[17] = new DiceData("PRIEST", 2, 2, 10, 15, 1, 77);
		playerDice[18] = new DiceData("MAGE", 3, 2, 8, 18, 1, 82);
		playerDice[19] = new DiceData("THIEF", 4, 2, 9, 21, 1, 87);
		playerDice[20] = new DiceData("BASIC", -1, 2, 10, 5, 1, 92);
		playerDice[21] = new DiceData("WARRIOR", 0, 2, 8, 9, 1, 93);
		playerDice[22] = new DiceData("ARCHER", 1, 3, 11, 12, 1, 98);
		playerDice[23] = new DiceData("PRIEST", 2, 3, 12, 15, 1, 103);
		playerDice[24] = new DiceData("MAGE", 3, 3, 13, 18, 1, 108);
		playerDice[25] = new DiceData("THIEF", 4, 3, 11, 21, 1, 113);
		playerDice[26] = new DiceData("BASIC", -1, 3, 12, 4, 1, 118);
		playerDice[27] = new DiceData("WARRIOR", 0, 3, 13, 9, 1, 124);
		playerDice[28] = new DiceData("ARCHER", 1, 0, 2, 10, 2, 5);
		playerDice[29] = new DiceData("PRIEST", 2, 0, 3, 13, 2, 10);
		playerDice[30] = new DiceData("MAGE", 3, 0, 0, 16, 2, 15);
		playerDice[31] = new DiceData("THIEF", 4, 0, 1, 19, 2, 20);
		playerDice[32] = new DiceData("BASIC", -1, 0, 2, 1, 2, 25);
		playerDice[33] = new DiceData("WARRIOR", 0, 0, 3, 7, 2, 30);
		playerDice[34] = new DiceData("ARCHER", 1, 1, 6, 11, 2, 36);
		playerDice[35] = new DiceData("PRIEST", 2, 1, 7, 14, 2, 41);
		playerDice[36] = new DiceData("MAGE", 3, 1, 4, 17, 2, 46);
		playerDice[37] = new DiceData("THIEF", 4, 1, 5, 20, 2, 51);
		playerDice[38] = new DiceData("BASIC", -1, 1, 6, 4, 2, 56);
		playerDice[39] = new DiceData("WARRIOR", 0, 1, 7, 8, 2, 61);
		playerDice[40] = new DiceData("ARCHER", 1, 2, 9, 12, 2, 67);
		playerDice[41] = new DiceData("PRIEST", 2, 2, 10, 15, 2, 72);
		playerDice[42] = new DiceData("MAGE", 3, 2, 8, 18, 2, 77);
		playerDice[43] = new DiceData("THIEF", 4, 2, 9, 21, 2, 82);
		playerDice[44] = new DiceData("BASIC", -1, 2, 10, 6, 2, 87);
		playerDice[45] = new DiceData("WARRIOR", 0, 2, 8, 9, 2, 92);
		playerDice[46] = new DiceData("ARCHER", 1, 3, 11, 12, 2, 98);
		playerDice[47] = new DiceData("PRIEST", 2, 3, 12, 15, 2, 103);
		playerDice[48] = new DiceData("MAGE", 3, 3, 13, 18, 2, 108);
		playerDice[49] = new DiceData("THIEF", 4, 3, 11, 21, 2, 113);
		playerDice[50] = new DiceData("BASIC", -1, 3, 12, 5, 2, 118);
		playerDice[51] = new DiceData("WARRIOR", 0, 3, 13, 9, 2, 124);
		playerDice[52] = new DiceData("ARCHER", 1, 0, 0, 10, 0, 5);
		playerDice[53] = new DiceData("PRIEST", 2, 1, 4, 14, 0, 10);
		playerDice[54] = new DiceData("MAGE", 3, 1, 5, 17, 0, 15);
		playerDice[55] = new DiceData("THIEF", 4, 2, 9, 21, 0, 20);
		playerDice[56] = new DiceData("BASIC", -1, 3, 11, 4, 0, 25);
		playerDice[57] = new DiceData("WARRIOR", 0, 3, 12, 9, 0, 30);
		playerDice[58] = new DiceData("ARCHER", 1, 0, 1, 10, 3, 3);
		playerDice[59] = new DiceData("PRIEST", 2, 1, 6, 14, 3, 6);
		playerDice[60] = new DiceData("MAGE", 3, 1, 7, 17, 3, 9);
		playerDice[61] = new DiceData("THIEF", 4, 2, 10, 21, 3, 12);
		playerDice[62] = new DiceData("BASIC", -1, 2, 8, 5, 3, 15);
		playerDice[63] = new DiceData("WARRIOR", 0, 3, 13, 9, 3, 18);
		playerDice[64] = new DiceData("ARCHER", 1, 3, 11, 12, 3, 21);
		playerDice[65] = new DiceData("PRIEST", 2, 0, 2, 13, 4, 3);
		playerDice[66] = new DiceData("MAGE", 3, 1, 4, 17, 4, 6);
		playerDice[67] = new DiceData("THIEF", 4, 1, 5, 20, 4, 9);
		playerDice[68] = new DiceData("BASIC", -1, 2, 9, 6, 4, 12);
		playerDice[69] = new DiceData("WARRIOR", 0, 3, 12, 9, 4, 15);
		playerDice[70] = new DiceData("ARCHER", 1, 3, 13, 12, 4, 18);
		// Monster dice: 0-5 common, 6-11 uncommon, 12-17 rare, 18-21 epic. Plain values (no
		// source gives them).
		for (int i = 0; i < 22; i++) {
			int rarity = i < 6 ? 0 : (i < 12 ? 1 : (i < 18 ? 2 : 3));
			int damageRow = rarity == 0 ? i % 4 : (rarity == 1 ? 4 + i % 4 : (rarity == 2 ? 8 + i % 3 : 11 + i % 3));
			int effectRow = rarity == 0 ? 22 + i % 2 : (rarity == 1 ? 24 + i % 2 : (rarity == 2 ? 26 : 27));
			mobDice[i] = new DiceData("MONSTER", -1, rarity, damageRow, effectRow, 0, 0);
		}
	}
}
