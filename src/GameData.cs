using UnityEngine;

/// <summary>
/// Prefab tables shared by the boards. Readers depend on the slot positions, so keep each index
/// tied to the same prefab. Slots that no board reads stay empty.
/// </summary>
public static class GameData {
	public static GameObject[] effectsPrefabs = new GameObject[14];
	public static GameObject[] inBoardPrefabs = new GameObject[21];
	public static GameObject[] showMobPrefabs = new GameObject[37];
	public static GameObject[] gamePrefabs = new GameObject[29];

	// Filled on first use, whichever branch a board's Start takes (a continued save calls no
	// LoadResources of its own).
	static GameData () {
		LoadResources();
	}

	public static void LoadResources () {
		// Effects played on the hero or a monster.
		effectsPrefabs[0] = Resources.Load("Prefabs/Effects/WallSpell") as GameObject;
		effectsPrefabs[1] = Resources.Load("Prefabs/Effects/Cure") as GameObject;
		effectsPrefabs[2] = Resources.Load("Prefabs/Effects/Ice") as GameObject;
		effectsPrefabs[3] = Resources.Load("Prefabs/Effects/Shatter") as GameObject;
		effectsPrefabs[6] = Resources.Load("Prefabs/Effects/Kill") as GameObject;
		effectsPrefabs[9] = Resources.Load("Prefabs/Effects/Heal") as GameObject;
		effectsPrefabs[10] = Resources.Load("Prefabs/Effects/Teleport") as GameObject;
		effectsPrefabs[11] = Resources.Load("Prefabs/Effects/Trap") as GameObject;
		effectsPrefabs[12] = Resources.Load("Prefabs/Effects/Weakness") as GameObject;
		effectsPrefabs[13] = Resources.Load("Prefabs/Effects/PoisonTrap") as GameObject;

		// Number pop-ups over the board: lost life, gained life, mana.
		inBoardPrefabs[4] = Resources.Load("Prefabs/InBoard/RedNumber") as GameObject;
		inBoardPrefabs[5] = Resources.Load("Prefabs/InBoard/GreenNumber") as GameObject;
		inBoardPrefabs[20] = Resources.Load("Prefabs/InBoard/BlueNumber") as GameObject;

		// Overlays of the selected monster: boss marker, boss-type icon, and 31+minizone for
		// type 10 monsters.
		showMobPrefabs[0] = Resources.Load("Prefabs/GameUI/BossSelected") as GameObject;
		showMobPrefabs[31] = Resources.Load("Prefabs/GameUI/BossTypeSelected") as GameObject;
		for (int zone = 1; zone <= 5; zone++) {
			showMobPrefabs[31 + zone] = Resources.Load("Prefabs/GameUI/MobSelectedZone" + zone + "Type11") as GameObject;
		}

		// Overlays of hidden monsters (type 7 for non-warriors, type 6 for non-thieves).
		gamePrefabs[22] = Resources.Load("Prefabs/GameUI/HiddenMob1") as GameObject;
		gamePrefabs[28] = Resources.Load("Prefabs/GameUI/HiddenMob2") as GameObject;
	}
}
