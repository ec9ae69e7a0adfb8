/*
 * Loads editor prefabs from Resources into static arrays that any code can read, picking asset
 * names from GlobalData settings. LoadResources must run before the arrays are read, because until
 * then every slot is null. Suffixes built from GlobalData (zone number or X, an RPG tag, the
 * alternate floor and the dungeon type) choose between prefab variants. The tool, door, key,
 * teleport, NPC and fire trap prefabs load only while editorPrefabs[0] is still null, so normally
 * just once. The zone-, mode- and type-dependent prefabs reload on every call, so calling it again
 * after GlobalData changes updates them.
 */
using UnityEngine;

public class EditorData : MonoBehaviour {
	/// <summary>
	/// Slots 0 to 45 are all filled together inside the guarded block of LoadResources, in pairs
	/// such as a tool and its Off or On variant.
	/// </summary>
	public static GameObject[] editorPrefabs = new GameObject[46];
	/// <summary>
	/// Twelve tile prefabs in three groups of four: plain tiles at 0 to 3, selected1 variants at 4
	/// to 7 and selected4 variants at 8 to 11. Each group uses the same order of floor or style,
	/// wall, fire wall and water.
	/// </summary>
	public static GameObject[] editorItems = new GameObject[12]; 
	/// <summary>
	/// Mob types 1 to 6 have three mobs each in slots 0 to 17. Types 7 to 10 have one mob each in
	/// slots 18 to 21.
	/// </summary>
	public static GameObject[] showMobPrefabs = new GameObject[22];
	/// <summary>
	/// Slots 0 to 10 are reloaded on every call with the current zone and type suffixes. Slots 11
	/// to 29 are loaded only on the first call.
	/// </summary>
	public static GameObject[] ShowItemPrefabs = new GameObject[30];
	/// <summary>
	/// One reference prefab per zone, 1 to 4 at indices 0 to 3, reloaded on every call.
	/// </summary>
	public static GameObject[] mobRef = new GameObject[4];
	
	/// <summary>
	/// Resources.Load returns null for a path with no asset, and the as cast yields null for an
	/// asset that is not a GameObject. A bad name therefore leaves a null slot and does not throw
	/// here. If Pencil1 fails to load, editorPrefabs[0] stays null and the whole guarded block runs
	/// again on the next call.
	/// </summary>
	public static void LoadResources () {
		mobRef[0] = Resources.Load("Prefabs/Editor/refMobZone1") as GameObject;
		mobRef[1] = Resources.Load("Prefabs/Editor/refMobZone2") as GameObject;
		mobRef[2] = Resources.Load("Prefabs/Editor/refMobZone3") as GameObject;
		mobRef[3] = Resources.Load("Prefabs/Editor/refMobZone4") as GameObject;

		// type is RPG only when VOID is false and DUNGEON_MODE is not 1. Otherwise it stays empty
		// and adds nothing to a name. For example, with VOID false, mode 2 and zone 3 the spell
		// prefab is ShowSpell3RPG, and with mode 1 it is ShowSpell3.
		string type = "";
		if (!GlobalData.VOID && GlobalData.DUNGEON_MODE != 1) {
			type = "RPG";
		}

		// The zone suffix is the zone number unless the start level is above 80, in which case it
		// becomes X. A start level of 81 in zone 2 gives ShowLifeX, while 80 gives ShowLife2.
		string zone = "" + GlobalData.DUNGEON_ZONE;
		if (GlobalData.DUNGEON_STARTLEVEL > 80) {
			zone = "X";
		}

		ShowItemPrefabs[0] = Resources.Load("Prefabs/Editor/ItemSelected/ShowSpell" + zone + type) as GameObject;
		ShowItemPrefabs[1] = Resources.Load("Prefabs/Editor/ItemSelected/ShowLife" + zone + type) as GameObject;
		ShowItemPrefabs[2] = Resources.Load("Prefabs/Editor/ItemSelected/ShowMana" + zone + type) as GameObject;
		// Indices 3 to 7 use fixed names, so they do not vary with zone or type.
		ShowItemPrefabs[3] = Resources.Load("Prefabs/Editor/ItemSelected/ShowAttack") as GameObject;
		ShowItemPrefabs[4] = Resources.Load("Prefabs/Editor/ItemSelected/ShowDefense") as GameObject;
		ShowItemPrefabs[5] = Resources.Load("Prefabs/Editor/ItemSelected/ShowGold") as GameObject;
		ShowItemPrefabs[6] = Resources.Load("Prefabs/Editor/ItemSelected/ShowAltar") as GameObject;
		ShowItemPrefabs[7] = Resources.Load("Prefabs/Editor/ItemSelected/ShowShop") as GameObject;
		// The divine ward takes the zone suffix but never the RPG suffix, unlike its neighbours at
		// 9 and 10.
		ShowItemPrefabs[8] = Resources.Load("Prefabs/Editor/ItemSelected/ShowDivineWard" + zone) as GameObject;
		ShowItemPrefabs[9] = Resources.Load("Prefabs/Editor/ItemSelected/ShowMagicalWard" + zone + type) as GameObject;
		ShowItemPrefabs[10] = Resources.Load("Prefabs/Editor/ItemSelected/ShowNaturalTrap" + zone + type) as GameObject;

		// editorPrefabs[0] serves as the loaded flag for this block, which is why Pencil1 is
		// written at the end of the ShowItemPrefabs loads rather than first.
		if (editorPrefabs[0] == null) {
			ShowItemPrefabs[11] = Resources.Load("Prefabs/Editor/ItemSelected/ShowDoor1") as GameObject;
			ShowItemPrefabs[12] = Resources.Load("Prefabs/Editor/ItemSelected/ShowKey1") as GameObject;
			ShowItemPrefabs[13] = Resources.Load("Prefabs/Editor/ItemSelected/ShowDoor2") as GameObject;
			ShowItemPrefabs[14] = Resources.Load("Prefabs/Editor/ItemSelected/ShowKey2") as GameObject;
			ShowItemPrefabs[15] = Resources.Load("Prefabs/Editor/ItemSelected/ShowDoor3") as GameObject;
			ShowItemPrefabs[16] = Resources.Load("Prefabs/Editor/ItemSelected/ShowKey3") as GameObject;

			ShowItemPrefabs[17] = Resources.Load("Prefabs/Editor/ItemSelected/ShowTeleport1A") as GameObject;
			ShowItemPrefabs[18] = Resources.Load("Prefabs/Editor/ItemSelected/ShowTeleport1B") as GameObject;
			ShowItemPrefabs[19] = Resources.Load("Prefabs/Editor/ItemSelected/ShowTeleport2A") as GameObject;
			ShowItemPrefabs[20] = Resources.Load("Prefabs/Editor/ItemSelected/ShowTeleport2B") as GameObject;
			ShowItemPrefabs[21] = Resources.Load("Prefabs/Editor/ItemSelected/ShowTeleport3A") as GameObject;
			ShowItemPrefabs[22] = Resources.Load("Prefabs/Editor/ItemSelected/ShowTeleport3B") as GameObject;
		
			ShowItemPrefabs[23] = Resources.Load("Prefabs/Editor/ItemSelected/ShowInfoPanel") as GameObject;

			ShowItemPrefabs[24] = Resources.Load("Prefabs/Editor/ItemSelected/ShowNPC1") as GameObject;
			ShowItemPrefabs[25] = Resources.Load("Prefabs/Editor/ItemSelected/ShowNPC2") as GameObject;
			ShowItemPrefabs[26] = Resources.Load("Prefabs/Editor/ItemSelected/ShowNPC3") as GameObject;
			ShowItemPrefabs[27] = Resources.Load("Prefabs/Editor/ItemSelected/ShowNPC4") as GameObject;
			ShowItemPrefabs[28] = Resources.Load("Prefabs/Editor/ItemSelected/ShowNPC5") as GameObject;

			ShowItemPrefabs[29] = Resources.Load("Prefabs/Editor/ItemSelected/ShowFireTrap") as GameObject;
		

			// Tools come in pairs: Pencil1 and Eraser1 and the 4 variants here, with their Off
			// variants at 28 to 31.
			editorPrefabs[0] = Resources.Load("Prefabs/Editor/Pencil1") as GameObject;
			editorPrefabs[1] = Resources.Load("Prefabs/Editor/Eraser1") as GameObject;
			editorPrefabs[2] = Resources.Load("Prefabs/Editor/Pencil4") as GameObject;
			editorPrefabs[3] = Resources.Load("Prefabs/Editor/Eraser4") as GameObject;
			editorPrefabs[4] = Resources.Load("Prefabs/Editor/StampMob") as GameObject;
			editorPrefabs[5] = Resources.Load("Prefabs/Editor/StampItem") as GameObject;
			editorPrefabs[6] = Resources.Load("Prefabs/Editor/StampMobOff") as GameObject;
			editorPrefabs[7] = Resources.Load("Prefabs/Editor/StampItemOff") as GameObject;
			editorPrefabs[8] = Resources.Load("Prefabs/Editor/Trash") as GameObject;
			editorPrefabs[9] = Resources.Load("Prefabs/Editor/ToMove") as GameObject;
			editorPrefabs[10] = Resources.Load("Prefabs/Editor/Dice") as GameObject;
			editorPrefabs[11] = Resources.Load("Prefabs/Editor/TrashQuestion") as GameObject;
			editorPrefabs[12] = Resources.Load("Prefabs/Editor/DungeonType") as GameObject;
			editorPrefabs[13] = Resources.Load("Prefabs/Editor/DungeonTypeOn") as GameObject;
			editorPrefabs[14] = Resources.Load("Prefabs/Editor/DungeonSize") as GameObject;
			editorPrefabs[15] = Resources.Load("Prefabs/Editor/DungeonSizeOn") as GameObject;
			editorPrefabs[16] = Resources.Load("Prefabs/Editor/SaveHolder") as GameObject;
			editorPrefabs[17] = Resources.Load("Prefabs/Editor/HoldGUI") as GameObject;
			editorPrefabs[18] = Resources.Load("Prefabs/Editor/HoldSave") as GameObject;
			editorPrefabs[19] = Resources.Load("Prefabs/Editor/LimitedOn") as GameObject;
			editorPrefabs[20] = Resources.Load("Prefabs/Editor/LimitedOff") as GameObject;
			editorPrefabs[21] = Resources.Load("Prefabs/Editor/HoldLoadprefs") as GameObject;
			editorPrefabs[22] = Resources.Load("Prefabs/Editor/HoldSaveprefs") as GameObject;
			editorPrefabs[23] = Resources.Load("Prefabs/Editor/HelpE1") as GameObject;
			editorPrefabs[24] = Resources.Load("Prefabs/Editor/HelpE2") as GameObject;
			editorPrefabs[25] = Resources.Load("Prefabs/Editor/MainMenu") as GameObject;
			editorPrefabs[26] = Resources.Load("Prefabs/Editor/HoldPublish") as GameObject;
			editorPrefabs[27] = Resources.Load("Prefabs/Editor/HoldLoadOnline") as GameObject;
			editorPrefabs[28] = Resources.Load("Prefabs/Editor/Pencil1Off") as GameObject;
			editorPrefabs[29] = Resources.Load("Prefabs/Editor/Eraser1Off") as GameObject;
			editorPrefabs[30] = Resources.Load("Prefabs/Editor/Pencil4Off") as GameObject;
			editorPrefabs[31] = Resources.Load("Prefabs/Editor/Eraser4Off") as GameObject;
			editorPrefabs[32] = Resources.Load("Prefabs/Editor/DungeonFloor") as GameObject;
			editorPrefabs[33] = Resources.Load("Prefabs/Editor/DungeonFloorOn") as GameObject;
			editorPrefabs[34] = Resources.Load("Prefabs/Editor/DungeonMode") as GameObject;
			editorPrefabs[35] = Resources.Load("Prefabs/Editor/DungeonModeOn") as GameObject;
			editorPrefabs[36] = Resources.Load("Prefabs/Editor/DungeonZone") as GameObject;
			editorPrefabs[37] = Resources.Load("Prefabs/Editor/DungeonZoneOn") as GameObject;
			editorPrefabs[38] = Resources.Load("Prefabs/Editor/RandomOn") as GameObject;
			editorPrefabs[39] = Resources.Load("Prefabs/Editor/RandomOff") as GameObject;
			editorPrefabs[40] = Resources.Load("Prefabs/Editor/random") as GameObject;
			editorPrefabs[41] = Resources.Load("Prefabs/Editor/norandom") as GameObject;
			editorPrefabs[42] = Resources.Load("Prefabs/Editor/RandomOnItem") as GameObject;
			editorPrefabs[43] = Resources.Load("Prefabs/Editor/RandomOffItem") as GameObject;
			editorPrefabs[44] = Resources.Load("Prefabs/Editor/LimitedOnItem") as GameObject;
			editorPrefabs[45] = Resources.Load("Prefabs/Editor/LimitedOffItem") as GameObject;
		}
		
		// In visualization mode the zone suffix is worked out again by the same rule as above,
		// including X above level 80.
		if (GlobalData.VISUALIZATION_MODE == 1) {
			zone = "" + GlobalData.DUNGEON_ZONE;
			if (GlobalData.DUNGEON_STARTLEVEL > 80) {
				zone = "X";
			}
			editorItems[ 0] = Resources.Load("Prefabs/Editor/tileBoardForce" + zone) as GameObject;
			// Wall prefabs append DUNGEON_ALTFLOOR after the zone and never the RPG suffix. For
			// example, zone 2 with DUNGEON_ALTFLOOR 1 gives tileBoardWallZ21.
			editorItems[ 1] = Resources.Load("Prefabs/Editor/tileBoardWallZ" + zone + GlobalData.DUNGEON_ALTFLOOR) as GameObject;
			editorItems[ 2] = Resources.Load("Prefabs/Editor/tileBoardFireWall") as GameObject;
			editorItems[ 3] = Resources.Load("Prefabs/Editor/tileBoardWaterTile") as GameObject;
			// Only the selected floor and fire wall variants take the RPG suffix. The plain tiles
			// at 0 to 3 and the selected wall and water tiles do not.
			editorItems[ 4] = Resources.Load("Prefabs/Editor/tileselected1BoardForce" + zone + type) as GameObject;
			editorItems[ 5] = Resources.Load("Prefabs/Editor/tileselected1BoardWallZ" + zone + GlobalData.DUNGEON_ALTFLOOR) as GameObject;
			editorItems[ 6] = Resources.Load("Prefabs/Editor/tileselected1BoardFireWall" + type) as GameObject;
			editorItems[ 7] = Resources.Load("Prefabs/Editor/tileselected1BoardWaterTile") as GameObject;
			editorItems[ 8] = Resources.Load("Prefabs/Editor/tileselected4BoardForce" + zone + type) as GameObject;
			editorItems[ 9] = Resources.Load("Prefabs/Editor/tileselected4BoardWallZ" + zone + GlobalData.DUNGEON_ALTFLOOR) as GameObject;
			editorItems[10] = Resources.Load("Prefabs/Editor/tileselected4BoardFireWall" + type) as GameObject;
			editorItems[11] = Resources.Load("Prefabs/Editor/tileselected4BoardWaterTile") as GameObject;
		} else {
			int level = GlobalData.DUNGEON_TYPE;
			editorItems[ 0] = Resources.Load("Prefabs/Editor/tilePaperStyle" + level) as GameObject;
			editorItems[ 1] = Resources.Load("Prefabs/Editor/tilePaperWall") as GameObject;
			editorItems[ 2] = Resources.Load("Prefabs/Editor/tilePaperFireWall") as GameObject;
			editorItems[ 3] = Resources.Load("Prefabs/Editor/tilePaperWaterTile") as GameObject;
			editorItems[ 4] = Resources.Load("Prefabs/Editor/tileselected1PaperStyle" + level + type) as GameObject;
			editorItems[ 5] = Resources.Load("Prefabs/Editor/tileselected1PaperWall") as GameObject;
			editorItems[ 6] = Resources.Load("Prefabs/Editor/tileselected1PaperFireWall" + type) as GameObject;
			editorItems[ 7] = Resources.Load("Prefabs/Editor/tileselected1PaperWaterTile") as GameObject;
			editorItems[ 8] = Resources.Load("Prefabs/Editor/tileselected4PaperStyle" + level + type) as GameObject;
			editorItems[ 9] = Resources.Load("Prefabs/Editor/tileselected4PaperWall") as GameObject;
			editorItems[10] = Resources.Load("Prefabs/Editor/tileselected4PaperFireWall" + type) as GameObject;
			editorItems[11] = Resources.Load("Prefabs/Editor/tileselected4PaperWaterTile") as GameObject;
		}

		// Mob prefabs live in a per-zone folder named from DUNGEON_ZONE plus a slash. This folder
		// is never replaced by X, even above level 80. Zone 3 gives paths such as
		// Prefabs/Editor/MobSelectedZone3/Type1Mob1Selected.
		string myZone = "" + GlobalData.DUNGEON_ZONE + "/";

		// For types 1 to 6 the index is (type - 1) * 3 + (mob - 1). For example, Type2Mob3 lands
		// at 3 + 2 = 5.
		showMobPrefabs[0] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type1Mob1Selected") as GameObject;
		showMobPrefabs[1] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type1Mob2Selected") as GameObject;
		showMobPrefabs[2] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type1Mob3Selected") as GameObject;
		showMobPrefabs[3] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type2Mob1Selected") as GameObject;
		showMobPrefabs[4] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type2Mob2Selected") as GameObject;
		showMobPrefabs[5] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type2Mob3Selected") as GameObject;
		showMobPrefabs[6] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type3Mob1Selected") as GameObject;
		showMobPrefabs[7] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type3Mob2Selected") as GameObject;
		showMobPrefabs[8] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type3Mob3Selected") as GameObject;
		showMobPrefabs[9] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type4Mob1Selected") as GameObject;
		showMobPrefabs[10] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type4Mob2Selected") as GameObject;
		showMobPrefabs[11] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type4Mob3Selected") as GameObject;
		showMobPrefabs[12] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type5Mob1Selected") as GameObject;
		showMobPrefabs[13] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type5Mob2Selected") as GameObject;
		showMobPrefabs[14] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type5Mob3Selected") as GameObject;
		showMobPrefabs[15] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type6Mob1Selected") as GameObject;
		showMobPrefabs[16] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type6Mob2Selected") as GameObject;
		showMobPrefabs[17] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type6Mob3Selected") as GameObject;
		// From here on, each type has only Mob1, so slots 18 to 21 hold types 7, 8, 9 and 10 in
		// order.
		showMobPrefabs[18] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type7Mob1Selected") as GameObject;
		showMobPrefabs[19] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type8Mob1Selected") as GameObject;
		showMobPrefabs[20] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type9Mob1Selected") as GameObject;
		showMobPrefabs[21] = Resources.Load("Prefabs/Editor/MobSelectedZone" + myZone + "Type10Mob1Selected") as GameObject;
	}
}
