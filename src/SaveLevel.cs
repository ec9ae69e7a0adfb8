/*
 * Every write goes through ES2.Save with a key string of the form "name.txt?savelocation=…&tag=…":
 * the part before the question mark picks the entry, savelocation picks file or PlayerPrefs, and
 * the tag names the value inside it. The class keeps no state of its own and only copies the
 * current static fields of GlobalData and LevelData. SavePoint picks a key from GameMode and
 * GameState, then runs SaveBoard and SaveRun, adds three mode-wide values, and adds SaveHero and
 * the rogue fields only for the rogue key. SavePointCampaign sends the same work through
 * WriteCampaign, once or twice. Tags must match the reader's strings exactly, so renaming one here
 * alone cuts that value off from loading.
 */
using UnityEngine;

/// <summary>
/// Writes the profile and the in-level save points with Easy Save 2. Every key and tag is the one
/// that LoadLevelo reads back: the profile goes to the file named after PLAYER_NAME, the name pointer
/// and the save points go to PlayerPrefs.
/// </summary>
public static class SaveLevel {

	// Level text under "<key>.txt" tag "layers" (read by LoadLevelo.LoadGameLevelToPrefs).
	public static void SaveLevelToPrefs(string key) {
		// This writes the text already held in GlobalData.dungeonLayersTXT as it is; unlike
		// SaveBoard, it does not rebuild that text from the LevelData layers.
		ES2.Save(GlobalData.dungeonLayersTXT, key + ".txt?savelocation=playerprefs&tag=layers");
	}

	// The pointer to the current profile (read first by LoadPlayerPrefs).
	public static void SaveNamePrefs() {
		// The key is fixed rather than derived from the player, so it can be read before any
		// profile is known; each call replaces the earlier pointer.
		ES2.Save(GlobalData.PLAYER_NAME, "savespot.txt?savelocation=playerprefs&tag=playername");
	}

	// The profile, in the file named after the player (tags of LoadPlayerPrefs).
	public static void SavePlayerPrefs() {
		// f ends in "tag=", so each call below only appends the tag: with PLAYER_NAME "hero" the
		// first key is "hero.txt?savelocation=file&tag=levelreached"; changing PLAYER_NAME before
		// this call sends the whole profile to another file.
		string f = GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=";

		ES2.Save(GlobalData.LevelReached, f + "levelreached");
		ES2.Save(GlobalData.ClassUnlocked, f + "ClassUnlocked");
		ES2.Save(GlobalData.PLAYER_ID, f + "playerid");
		ES2.Save(GlobalData.PLAYER_PASSWORD, f + "playerpassword");
		ES2.Save(GlobalData.LevelsCreated, f + "LevelsCreated");
		ES2.Save(GlobalData.NumVersionApp, f + "NumVersionApp");
		ES2.Save(GlobalData.officialDone, f + "officialDone");
		ES2.Save(GlobalData.slot1Name, f + "slot1Name");
		ES2.Save(GlobalData.slot1Description, f + "slot1Description");
		ES2.Save(GlobalData.slot2Name, f + "slot2Name");
		ES2.Save(GlobalData.slot2Description, f + "slot2Description");
		ES2.Save(GlobalData.slot3Name, f + "slot3Name");
		ES2.Save(GlobalData.slot3Description, f + "slot3Description");
		ES2.Save(GlobalData.slot4Name, f + "slot4Name");
		ES2.Save(GlobalData.slot4Description, f + "slot4Description");
		ES2.Save(GlobalData.PLAYER_CLASSNUM, f + "playerclassnum");
		ES2.Save(GlobalData.PLAYER_CLASS, f + "playerclass");
		ES2.Save(GlobalData.PLAYER_GENDER, f + "playergender");
		ES2.Save(GlobalData.WARRIOR_GENDER, f + "warriorgender");
		ES2.Save(GlobalData.ARCHER_GENDER, f + "archergender");
		ES2.Save(GlobalData.PRIEST_GENDER, f + "priestgender");
		ES2.Save(GlobalData.MAGE_GENDER, f + "magegender");
		// The tag differs from the field name here ("roguegender" for THIEF_GENDER); the reader
		// has to use the tag, not the field name.
		ES2.Save(GlobalData.THIEF_GENDER, f + "roguegender");
		ES2.Save(GlobalData.ListLastPlayed, f + "ListLastPlayed");
		// The five list slots are written by fixed indexes 0 to 4, so each List array needs at
		// least five entries; a shorter one throws at that line and the saves after it never run.
		ES2.Save(GlobalData.ListDungeonTXT[0], f + "ListDungeonTXT0");
		ES2.Save(GlobalData.ListDungeonTXT[1], f + "ListDungeonTXT1");
		ES2.Save(GlobalData.ListDungeonTXT[2], f + "ListDungeonTXT2");
		ES2.Save(GlobalData.ListDungeonTXT[3], f + "ListDungeonTXT3");
		ES2.Save(GlobalData.ListDungeonTXT[4], f + "ListDungeonTXT4");
		ES2.Save(GlobalData.ListName[0], f + "ListName0");
		ES2.Save(GlobalData.ListName[1], f + "ListName1");
		ES2.Save(GlobalData.ListName[2], f + "ListName2");
		ES2.Save(GlobalData.ListName[3], f + "ListName3");
		ES2.Save(GlobalData.ListName[4], f + "ListName4");
		ES2.Save(GlobalData.ListSize[0], f + "ListSize0");
		ES2.Save(GlobalData.ListSize[1], f + "ListSize1");
		ES2.Save(GlobalData.ListSize[2], f + "ListSize2");
		ES2.Save(GlobalData.ListSize[3], f + "ListSize3");
		ES2.Save(GlobalData.ListSize[4], f + "ListSize4");
		ES2.Save(GlobalData.ListTier[0], f + "ListTier0");
		ES2.Save(GlobalData.ListTier[1], f + "ListTier1");
		ES2.Save(GlobalData.ListTier[2], f + "ListTier2");
		ES2.Save(GlobalData.ListTier[3], f + "ListTier3");
		ES2.Save(GlobalData.ListTier[4], f + "ListTier4");
		ES2.Save(GlobalData.ListCode[0], f + "ListCode0");
		ES2.Save(GlobalData.ListCode[1], f + "ListCode1");
		ES2.Save(GlobalData.ListCode[2], f + "ListCode2");
		ES2.Save(GlobalData.ListCode[3], f + "ListCode3");
		ES2.Save(GlobalData.ListCode[4], f + "ListCode4");
		ES2.Save(GlobalData.ListTexture[0], f + "ListTexture0");
		ES2.Save(GlobalData.ListTexture[1], f + "ListTexture1");
		ES2.Save(GlobalData.ListTexture[2], f + "ListTexture2");
		ES2.Save(GlobalData.ListTexture[3], f + "ListTexture3");
		ES2.Save(GlobalData.ListTexture[4], f + "ListTexture4");
		ES2.Save(GlobalData.ownedDice, f + "ownedDice");
		ES2.Save(GlobalData.ownedNew, f + "ownedNew");
		ES2.Save(GlobalData.playerDiceSet, f + "playerDiceSet");
		ES2.Save(GlobalData.SoundVolume, f + "SoundVolume");
		ES2.Save(GlobalData.MusicVolume, f + "MusicVolume");
		// VOID is also written into rogue and campaign save points by SaveHero, so the profile and
		// a save point each hold their own copy.
		ES2.Save(GlobalData.VOID, f + "VOID");
		ES2.Save(GlobalData.VOID_ENABLED, f + "VOID_ENABLED");
		ES2.Save(GlobalData.PUZZLE_ENABLED, f + "PUZZLE_ENABLED");
		ES2.Save(GlobalData.ROGUE_ENABLED, f + "ROGUE_ENABLED");
		ES2.Save(GlobalData.ListScoreClassic, f + "ListScoreClassic");
		ES2.Save(GlobalData.ListScoreVoid, f + "ListScoreVoid");
		ES2.Save(GlobalData.firstTimeHelp, f + "firstTimeHelp");
		ES2.Save(GlobalData.PLAYER_PITCH, f + "PLAYER_PITCH");
		ES2.Save(GlobalData.loadbackRogue, f + "loadbackRogue");
		ES2.Save(GlobalData.loadbackCampaign, f + "loadbackCampaign");
		ES2.Save(GlobalData.rogueLevelToLoad, f + "rogueLevelToLoad");
		ES2.Save(GlobalData.newRogueGame, f + "newRogueGame");
		ES2.Save(GlobalData.nextRogueLevel, f + "nextRogueLevel");
		ES2.Save(GlobalData.newCampaignGame, f + "newCampaignGame");
		ES2.Save(GlobalData.nextCampaignLevel, f + "nextCampaignLevel");
		// Only the flags saying whether a save point exists or must be reloaded live in the
		// profile; the save points themselves go to PlayerPrefs through SavePoint and
		// WriteCampaign.
		ES2.Save(GlobalData.ExistSavePointPUZZLE, f + "ExistSavePointPUZZLE");
		ES2.Save(GlobalData.ReloadSavePointPUZZLE, f + "ReloadSavePointPUZZLE");
		ES2.Save(GlobalData.ExistSavePointRPG, f + "ExistSavePointRPG");
		ES2.Save(GlobalData.ReloadSavePointRPG, f + "ReloadSavePointRPG");
		ES2.Save(GlobalData.ExistSavePointROGUE, f + "ExistSavePointROGUE");
		ES2.Save(GlobalData.ReloadSavePointROGUE, f + "ReloadSavePointROGUE");
		ES2.Save(GlobalData.ExistSavePointCAMPAIGN, f + "ExistSavePointCAMPAIGN");
		ES2.Save(GlobalData.ReloadSavePointCAMPAIGN, f + "ReloadSavePointCAMPAIGN");
		ES2.Save(GlobalData.roguedungeonLayersTXT, f + "roguedungeonLayersTXT");
		ES2.Save(GlobalData.rpgdungeonLayersTXT, f + "rpgdungeonLayersTXT");
		ES2.Save(GlobalData.puzzledungeonLayersTXT, f + "puzzledungeonLayersTXT");
		ES2.Save(GlobalData.CampaignTXT, f + "CampaignTXT");
		ES2.Save(GlobalData.showdiceroll, f + "showdiceroll");
		ES2.Save(GlobalData.clickdicebar, f + "clickdicebar");
		ES2.Save(GlobalData.showCursorEffect, f + "showCursorEffect");
		ES2.Save(GlobalData.showFightDetails, f + "showFightDetails");
		ES2.Save(GlobalData.cameraPlayer, f + "cameraPlayer");
		ES2.Save(GlobalData.voiceOver, f + "voiceOver");
		ES2.Save(GlobalData.UnlockEquipTier, f + "UnlockEquipTier");
		ES2.Save(GlobalData.UnlockEquipTierVoid, f + "UnlockEquipTierVoid");
		ES2.Save(GlobalData.lastLevelLoad, f + "lastLevelLoad");
		ES2.Save(GlobalData.reachOfficial, f + "reachOfficial");
		ES2.Save(GlobalData.lootsInInventoryTXTRPG, f + "lootsInInventoryTXTRPG");
		ES2.Save(GlobalData.lootsInInventoryTXTRPGVOID, f + "lootsInInventoryTXTRPGVOID");
		ES2.Save(GlobalData.InventoryFullRPG, f + "InventoryFullRPG");
		ES2.Save(GlobalData.InventoryFullRPGVOID, f + "InventoryFullRPGVOID");
		ES2.Save(GlobalData.CharNames, f + "CharNames");
		ES2.Save(GlobalData.achievUnlock, f + "achievUnlock");
		ES2.Save(GlobalData.achievNumi, f + "achievNumi");
	}

	// Save point of the current mode, under the key LoadPoint reads for it.
	public static void SavePoint() {
		// "savepoint" remains when GameState is none of the values tested, and also for an online
		// or list level whose state is not PUZZLE, RPG or CAMPAIGN, because the first branch takes
		// those modes whatever the state.
		string memo = "savepoint";
		// Online and list levels get their own keys so they don't overwrite the plain point of the
		// same state: GameMode "LISTLEVELS" with GameState "RPG" gives "savepointONLINERPG", while
		// GameMode "NORMAL" with "RPG" gives "savepointRPG".
		if (GlobalData.GameMode == "ONLINELEVELS" || GlobalData.GameMode == "LISTLEVELS") {
			// These three ifs are not chained, but GameState holds one string, so at most one of
			// them applies.
			if (GlobalData.GameState == "PUZZLE") { memo = "savepointONLINEPUZZLE"; }
			if (GlobalData.GameState == "RPG") { memo = "savepointONLINERPG"; }
			if (GlobalData.GameState == "CAMPAIGN") { memo = "savepointONLINECAMPAIGN"; }
		} else if (GlobalData.GameState == "ROGUE") { memo = "savepointROGUE";
		} else if (GlobalData.GameState == "PUZZLE") { memo = "savepointPUZZLE";
		} else if (GlobalData.GameState == "RPG") { memo = "savepointRPG";
		} else if (GlobalData.GameState == "CAMPAIGN") { memo = "savepointCAMPAIGN";
		}
		// For example "savepointRPG.txt?savelocation=playerprefs&tag="; every value of this save
		// point is stored under this one key, told apart by its tag.
		string k = memo + ".txt?savelocation=playerprefs&tag=";

		// The board text is also kept in savepointTXT, which the boards reload from.
		GlobalData.savepointTXT = SaveBoard(k);
		SaveRun(k);
		// These three are the shared variants; campaign points store their own Campaign variants
		// in WriteCampaign and rogue points add the Rogue variants below.
		ES2.Save(GlobalData.wizardEyeLoc, k + "wizardEyeLoc");
		ES2.Save(GlobalData.KnownPotions, k + "KnownPotions");
		ES2.Save(GlobalData.KnownScrolls, k + "KnownScrolls");

		// A rogue save point also holds what LoadPointRogue reads.
		if (memo == "savepointROGUE") {
			// Of the keys SavePoint can pick, only the rogue key gets class, gender and zone
			// through SaveHero.
			SaveHero(k);
			ES2.Save(GlobalData.RogueName, k + "RogueName");
			ES2.Save(GlobalData.levelsRogue, k + "levelsRogue");
			ES2.Save(GlobalData.typeLevelsRogue, k + "typeLevelsRogue");
			ES2.Save(GlobalData.floorTypeRogue, k + "floorTypeRogue");
			ES2.Save(GlobalData.actualRogueLevel, k + "actualRogueLevel");
			ES2.Save(GlobalData.DUNGEON_ZONE, k + "DUNGEON_ZONE");
			ES2.Save(GlobalData.DUNGEON_ALTFLOOR, k + "DUNGEON_ALTFLOOR");
			ES2.Save(GlobalData.wizardEyeLocRogue, k + "wizardEyeLocRogue");
			ES2.Save(GlobalData.KnownPotionsRogue, k + "KnownPotionsRogue");
			ES2.Save(GlobalData.KnownScrollsRogue, k + "KnownScrollsRogue");
			ES2.Save(GlobalData.reachSpecialROGUE, k + "reachSpecialROGUE");
			ES2.Save(GlobalData.passedBOSSLEVEL, k + "passedBOSSLEVEL");
			ES2.Save(GlobalData.notNewZone, k + "notNewZone");
			ES2.Save(GlobalData.POISON_ROUND, k + "POISON_ROUND");
			// statMobKilled is stored with each rogue or campaign save point rather than in the
			// profile.
			ES2.Save(GlobalData.statMobKilled, k + "statMobKilled");
		}
	}

	// Campaign save point. A fresh level sets restartCampaignLevel: its start is then written both
	// as the save point and as the snapshot that a restart reloads ("savepointCAMPAIGNRESTART",
	// the key LoadPointCampaign reads while restartCampaignLevel is set).
	public static void SavePointCampaign() {
		// The plain campaign key is written every time. The restart key is only written while
		// restartCampaignLevel is set, so later saves with it cleared leave the restart snapshot
		// at the level's start.
		WriteCampaign("savepointCAMPAIGN");
		if (GlobalData.restartCampaignLevel) {
			WriteCampaign("savepointCAMPAIGNRESTART");
		}
	}

	/// <summary>
	/// One campaign snapshot under the given key: board, hero run, class and zone, then the
	/// campaign's own fields.
	/// </summary>
	static void WriteCampaign(string memo) {
		string k = memo + ".txt?savelocation=playerprefs&tag=";

		// The board text returned here is discarded, so a campaign save, unlike SavePoint, does
		// not update GlobalData.savepointTXT.
		SaveBoard(k);
		SaveRun(k);
		SaveHero(k);
		ES2.Save(GlobalData.campaignLevels, k + "campaignLevels");
		ES2.Save(GlobalData.campaignDialogs, k + "campaignDialogs");
		ES2.Save(GlobalData.campaignTitle, k + "campaignTitle");
		ES2.Save(GlobalData.campaignPosi, k + "campaignPosi");
		ES2.Save(GlobalData.campaignLenght, k + "campaignLenght");
		ES2.Save(GlobalData.actualCampaignLevel, k + "actualCampaignLevel");
		ES2.Save(GlobalData.wizardEyeLocCampaign, k + "wizardEyeLocCampaign");
		ES2.Save(GlobalData.KnownPotionsCampaign, k + "KnownPotionsCampaign");
		ES2.Save(GlobalData.KnownScrollsCampaign, k + "KnownScrollsCampaign");
		ES2.Save(GlobalData.statMobKilled, k + "statMobKilled");
		ES2.Save(GlobalData.isOfficial, k + "isOfficial");
	}

	// The board: its level text (current layers) and the dark, full and life layers.
	static string SaveBoard(string k) {
		// Four layers are merged into one string by LevelData.ConvertLevelToText and stored under
		// "Layers"; the darks, full and life layers below are handed to ES2 as they are.
		string text = LevelData.ConvertLevelToText(LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
		ES2.Save(text, k + "Layers");
		ES2.Save(LevelData.dataDarksLayer, k + "dataDarksLayer");
		ES2.Save(LevelData.dataFullLayer, k + "dataFullLayer");
		// When dataFullLife is null, nothing is written for this tag on this call.
		if (LevelData.dataFullLife != null) {
			ES2.Save(LevelData.dataFullLife, k + "dataFullLife");
		}
		// Returning the text lets SavePoint keep the same string in savepointTXT without
		// converting the layers a second time.
		return text;
	}

	// The hero's stats, powers, equipment and position (common to every save point).
	static void SaveRun(string k) {
		// Each tag is written once and only under this key, so the order of these calls makes no
		// difference to what is stored.
		ES2.Save(GlobalData.PLAYER_LIFE, k + "PLAYER_LIFE");
		ES2.Save(GlobalData.PLAYER_LIFEMAX, k + "PLAYER_LIFEMAX");
		ES2.Save(GlobalData.PLAYER_MANA, k + "PLAYER_MANA");
		ES2.Save(GlobalData.PLAYER_MANAMAX, k + "PLAYER_MANAMAX");
		ES2.Save(GlobalData.PLAYER_DEFENSE, k + "PLAYER_DEFENSE");
		ES2.Save(GlobalData.PLAYER_DEFENSE_BONUS, k + "PLAYER_DEFENSE_BONUS");
		ES2.Save(GlobalData.PLAYER_DEFENSE_TOTAL, k + "PLAYER_DEFENSE_TOTAL");
		ES2.Save(GlobalData.PLAYER_ATTACK, k + "PLAYER_ATTACK");
		ES2.Save(GlobalData.PLAYER_ATTACK_BONUS, k + "PLAYER_ATTACK_BONUS");
		ES2.Save(GlobalData.PLAYER_ATTACK_TOTAL, k + "PLAYER_ATTACK_TOTAL");
		// The current fight's mob modifiers and totals (here and further down) travel with the
		// hero's stats, so a reload restores them as they were.
		ES2.Save(GlobalData.MOB_ATTACK_BONUS, k + "MOB_ATTACK_BONUS");
		ES2.Save(GlobalData.MOB_ATTACK_MALUS, k + "MOB_ATTACK_MALUS");
		ES2.Save(GlobalData.MOB_DEFENSE_BONUS, k + "MOB_DEFENSE_BONUS");
		ES2.Save(GlobalData.MOB_DEFENSE_MALUS, k + "MOB_DEFENSE_MALUS");
		ES2.Save(GlobalData.PLAYER_LEVEL, k + "PLAYER_LEVEL");
		ES2.Save(GlobalData.PLAYER_XP, k + "PLAYER_XP");
		ES2.Save(GlobalData.PLAYER_XPTOLEVEL, k + "PLAYER_XPTOLEVEL");
		ES2.Save(GlobalData.PLAYER_XPSURPLUS, k + "PLAYER_XPSURPLUS");
		ES2.Save(GlobalData.spellTaken, k + "spellTaken");
		ES2.Save(GlobalData.chikenTaken, k + "chikenTaken");
		ES2.Save(GlobalData.manaTaken, k + "manaTaken");
		ES2.Save(GlobalData.PLAYER_GOLD, k + "PLAYER_GOLD");
		ES2.Save(GlobalData.PLAYER_PIETY, k + "PLAYER_PIETY");
		ES2.Save(GlobalData.POISON_FORCE, k + "POISON_FORCE");
		ES2.Save(GlobalData.POISON_POWER, k + "POISON_POWER");
		ES2.Save(GlobalData.WEAKNESS_FORCE, k + "WEAKNESS_FORCE");
		ES2.Save(GlobalData.isPoisoned, k + "isPoisoned");
		ES2.Save(GlobalData.WallSpell, k + "WallSpell");
		ES2.Save(GlobalData.IceSpell, k + "IceSpell");
		ES2.Save(GlobalData.spellDamage, k + "spellDamage");
		ES2.Save(GlobalData.LifeBonus, k + "LifeBonus");
		ES2.Save(GlobalData.ManaBonus, k + "ManaBonus");
		ES2.Save(GlobalData.ResistPoison, k + "ResistPoison");
		ES2.Save(GlobalData.FirstStrike, k + "FirstStrike");
		ES2.Save(GlobalData.ResistWeakness, k + "ResistWeakness");
		ES2.Save(GlobalData.BonusEvasion, k + "BonusEvasion");
		ES2.Save(GlobalData.BonusRestoreLife, k + "BonusRestoreLife");
		ES2.Save(GlobalData.BonusPlant, k + "BonusPlant");
		ES2.Save(GlobalData.BonusEarth, k + "BonusEarth");
		ES2.Save(GlobalData.BonusWalls, k + "BonusWalls");
		ES2.Save(GlobalData.BonusUndead, k + "BonusUndead");
		ES2.Save(GlobalData.BonusLifeAfterFight, k + "BonusLifeAfterFight");
		ES2.Save(GlobalData.BonusSpell, k + "BonusSpell");
		ES2.Save(GlobalData.BonusDamages, k + "BonusDamages");
		ES2.Save(GlobalData.ReflectDamages, k + "ReflectDamages");
		ES2.Save(GlobalData.BonusPoison, k + "BonusPoison");
		ES2.Save(GlobalData.BonusEvade, k + "BonusEvade");
		ES2.Save(GlobalData.BonusBlind, k + "BonusBlind");
		ES2.Save(GlobalData.BenedictionChosen, k + "BenedictionChosen");
		ES2.Save(GlobalData.religionChosen, k + "religionChosen");
		ES2.Save(GlobalData.MobDetected, k + "MobDetected");
		ES2.Save(GlobalData.inReligion, k + "inReligion");
		ES2.Save(GlobalData.Religious, k + "Religious");
		ES2.Save(GlobalData.MOB_ATTACK, k + "MOB_ATTACK");
		ES2.Save(GlobalData.MOB_ATTACK_TOTAL, k + "MOB_ATTACK_TOTAL");
		ES2.Save(GlobalData.MOB_DEFENSE, k + "MOB_DEFENSE");
		ES2.Save(GlobalData.MOB_DEFENSE_TOTAL, k + "MOB_DEFENSE_TOTAL");
		ES2.Save(GlobalData.buyItem1, k + "buyItem1");
		ES2.Save(GlobalData.buyItem2, k + "buyItem2");
		ES2.Save(GlobalData.buyItem3, k + "buyItem3");
		ES2.Save(GlobalData.buyItem4, k + "buyItem4");
		ES2.Save(GlobalData.deity1Bene1, k + "deity1Bene1");
		ES2.Save(GlobalData.deity1Bene2, k + "deity1Bene2");
		ES2.Save(GlobalData.deity2Bene1, k + "deity2Bene1");
		ES2.Save(GlobalData.deity2Bene2, k + "deity2Bene2");
		ES2.Save(GlobalData.isOnFire, k + "isOnFire");
		ES2.Save(GlobalData.doorsKey, k + "doorsKey");
		ES2.Save(GlobalData.activePower, k + "activePower");
		ES2.Save(GlobalData.saveLeft, k + "saveLeft");
		ES2.Save(GlobalData.setDiceChosen, k + "setDiceChosen");
		// The tags start in lower case ("playerPosX") while the fields do not; the reader must use
		// the tag.
		ES2.Save(GlobalData.PlayerPosX, k + "playerPosX");
		ES2.Save(GlobalData.PlayerPosY, k + "playerPosY");
		ES2.Save(GlobalData.POWER_Antidote, k + "POWER_Antidote");
		ES2.Save(GlobalData.POWER_Vaccine, k + "POWER_Vaccine");
		ES2.Save(GlobalData.POWER_DivineLight, k + "POWER_DivineLight");
		ES2.Save(GlobalData.AltPower, k + "AltPower");
		ES2.Save(GlobalData.activeAltPower, k + "activeAltPower");
		ES2.Save(GlobalData.weaponEquiped, k + "weaponEquiped");
		ES2.Save(GlobalData.armorEquiped, k + "armorEquiped");
		ES2.Save(GlobalData.accessoryEquiped, k + "accessoryEquiped");
		ES2.Save(GlobalData.weaponCharge, k + "weaponCharge");
		ES2.Save(GlobalData.armorCharge, k + "armorCharge");
		ES2.Save(GlobalData.accessoryCharge, k + "accessoryCharge");
		ES2.Save(GlobalData.weaponPower, k + "weaponPower");
		ES2.Save(GlobalData.armorPower, k + "armorPower");
		ES2.Save(GlobalData.accessoryPower, k + "accessoryPower");
		ES2.Save(GlobalData.lootsInInventoryTXT, k + "lootsInInventoryTXT");
		ES2.Save(GlobalData.InventoryFull, k + "InventoryFull");
		ES2.Save(GlobalData.PLAYER_ATTACK_BONUS_EQUIP, k + "PLAYER_ATTACK_BONUS_EQUIP");
		ES2.Save(GlobalData.PLAYER_DEFENSE_BONUS_EQUIP, k + "PLAYER_DEFENSE_BONUS_EQUIP");
		ES2.Save(GlobalData.PLAYER_DAMAGES_TYPE, k + "PLAYER_DAMAGES_TYPE");
		// playerRange is the one value in this list taken from LevelData rather than GlobalData.
		ES2.Save(LevelData.playerRange, k + "playerRange");
		ES2.Save(GlobalData.PLAYER_ATTACK_BONUS_POISON, k + "PLAYER_ATTACK_BONUS_POISON");
		ES2.Save(GlobalData.GOLDPOUCH, k + "GOLDPOUCH");
		ES2.Save(GlobalData.FIRERESIST, k + "FIRERESIST");
		ES2.Save(GlobalData.vsELEMENTS, k + "vsELEMENTS");
		ES2.Save(GlobalData.allDOORS, k + "allDOORS");
		ES2.Save(GlobalData.seeTRAPS, k + "seeTRAPS");
		ES2.Save(GlobalData.usePOISON, k + "usePOISON");
		ES2.Save(GlobalData.CLOAKvsPOISON, k + "CLOAKvsPOISON");
		ES2.Save(GlobalData.Cursed, k + "Cursed");
		// The epic lists are saved as whole collections, one tag per coordinate list.
		ES2.Save(GlobalData.listEpicX, k + "listEpicX");
		ES2.Save(GlobalData.listEpicY, k + "listEpicY");
		ES2.Save(GlobalData.POWER_Vanish, k + "POWER_Vanish");
		ES2.Save(GlobalData.PowerSpell, k + "PowerSpell");
		ES2.Save(GlobalData.PowerSpellAttack, k + "PowerSpellAttack");
		ES2.Save(GlobalData.POWER_Reach, k + "POWER_Reach");
		ES2.Save(GlobalData.POWER_Regen, k + "POWER_Regen");
		ES2.Save(GlobalData.POWER_RegenRound, k + "POWER_RegenRound");
		ES2.Save(GlobalData.POWER_Shot, k + "POWER_Shot");
		ES2.Save(GlobalData.POWER_WizardEye, k + "POWER_WizardEye");
		ES2.Save(GlobalData.POWER_FireMissile, k + "POWER_FireMissile");
		ES2.Save(GlobalData.POWER_Teleport, k + "POWER_Teleport");
		ES2.Save(GlobalData.POWER_BackStab, k + "POWER_BackStab");
	}

	// Class, gender and zone of the hero (campaign and rogue save points).
	static void SaveHero(string k) {
		// The class number is tagged "PLAYER_CLASSNUM" here but "playerclassnum" in the profile,
		// so the two stores cannot share reading code; the gender tags are the same in both.
		ES2.Save(GlobalData.PLAYER_CLASSNUM, k + "PLAYER_CLASSNUM");
		ES2.Save(GlobalData.PLAYER_CLASS, k + "PLAYER_CLASS");
		ES2.Save(GlobalData.PLAYER_GENDER, k + "PLAYER_GENDER");
		ES2.Save(GlobalData.RogueBonusAttack, k + "RogueBonusAttack");
		ES2.Save(GlobalData.RogueBonusDefense, k + "RogueBonusDefense");
		ES2.Save(GlobalData.VOID, k + "VOID");
		ES2.Save(GlobalData.DUNGEON_MINIZONE, k + "DUNGEON_MINIZONE");
		ES2.Save(GlobalData.DUNGEON_BASEZONE, k + "DUNGEON_BASEZONE");
		ES2.Save(GlobalData.WARRIOR_GENDER, k + "warriorgender");
		ES2.Save(GlobalData.ARCHER_GENDER, k + "archergender");
		ES2.Save(GlobalData.PRIEST_GENDER, k + "priestgender");
		ES2.Save(GlobalData.MAGE_GENDER, k + "magegender");
		ES2.Save(GlobalData.THIEF_GENDER, k + "roguegender");
	}
}
