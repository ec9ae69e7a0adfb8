/*
 * Reads saved game data through ES2 into the static fields of GlobalData and LevelData; no method
 * returns a value. The level and campaign loaders store a storage prefix in the shared path field
 * and read the text under the layers tag. Their bundled variants first copy a Resources text asset
 * into a PlayerPrefs entry under Temp/ and read it back. LoadPlayerPrefs restores the profile from
 * a file named after PLAYER_NAME, which it reads first, so every later key depends on that name.
 * The three save-point loaders rebuild a run from PlayerPrefs, and FirstLoadPlayerPrefs sets guest
 * defaults and writes any missing PlayerPrefs profile entries.
 */
using UnityEngine;

/// <summary>
/// Holds only static members, so callers use LoadLevelo.Method() and the results land in GlobalData
/// and LevelData rather than in any instance. None of the methods catch exceptions, so an error
/// raised inside an ES2 or Resources call goes straight back to the caller.
/// </summary>
public class LoadLevelo {

	/// <summary>
	/// Holds the storage prefix chosen by the last loader that ran. The first six methods below
	/// each overwrite it before building their key. The save-point and profile loaders neither read
	/// nor set it, so after they run it still holds whatever a level or campaign loader left, and
	/// any outside reader sees only that last prefix.
	/// </summary>
	public static string path;

	/// <summary>
	/// The constructor is empty, so creating an instance sets up nothing; all state lives in static
	/// fields.
	/// </summary>
	public LoadLevelo() {

	}

	/////-------------------ENGINE EDITOR--------------------///////
	public static void LoadCampaignToFile(string savename){
		//Editor Campaign Loader
		path = "Saves/CampaignsUser/";
		// ES2 takes the whole key as one string. The part before ? names the file,
		// savelocation=file selects disk storage and tag picks one entry inside it. For savename
		// "keep" the key is "Saves/CampaignsUser/keep.txt?savelocation=file&tag=layers", and the
		// string stored under tag layers becomes the editor's campaign text.
		GlobalData.CampaignTXT = ES2.Load<string>(path+savename+".txt?savelocation=file&tag=layers");
		// The flag is raised only after CampaignTXT holds the new text, so whatever reacts to it
		// sees the loaded campaign. This method only sets the flag and never clears it.
		GlobalData.reInitEditorCampaign = true;
	}
	
	/// <summary>
	/// Works like LoadCampaignToFile and differs only in the directory under Saves. User-made and
	/// downloaded campaigns with the same savename therefore resolve to different files.
	/// </summary>
	public static void LoadOnlineCampaignToFile(string savename){
		//Editor Campaign Loader
		path = "Saves/CampaignsOnline/";
		// Builds "Saves/CampaignsOnline/<savename>.txt" and reads its layers tag into the same
		// CampaignTXT field that the user loader fills, so whichever of the two calls runs last
		// decides the text.
		GlobalData.CampaignTXT = ES2.Load<string>(path+savename+".txt?savelocation=file&tag=layers");
		// Sends the same reinit signal as the user loader; the flag does not tell a reader which
		// directory the text came from.
		GlobalData.reInitEditorCampaign = true;
	}
	
	/// <summary>
	/// Loads a campaign shipped inside the build. The raw bytes of a text asset are copied
	/// unchanged into a PlayerPrefs entry, then read back through ES2, so the tag layout inside the
	/// asset is parsed exactly like a saved file. Unlike the two file loaders, it does not raise
	/// reInitEditorCampaign.
	/// </summary>
	public static void LoadOfficialCampaignToTxtAsset(string savename){
		// With savelocation=playerprefs, the Temp/ prefix becomes part of a PlayerPrefs key rather
		// than a folder on disk; for savename "intro" the key is "Temp/intro.txt".
		path = "Temp/";  
		TextAsset file = null;
		// Resources.Load takes a path relative to a Resources folder, without the file extension.
		// The asset must exist there, because its bytes are read on the next line with no null
		// check.
		file = (TextAsset)Resources.Load("Campaigns/"+savename, typeof(TextAsset));
		// SaveRaw stores the bytes as they are and adds no tags of its own. The asset must
		// therefore already be in ES2's tagged layout and contain a layers tag for the following
		// read to find it. The entry is rewritten on every call, so after the call it matches the
		// asset.
		ES2.SaveRaw(file.bytes, path+savename+".txt?savelocation=playerprefs");
		// This is the same tag read the file loaders use, only from PlayerPrefs; the result
		// replaces CampaignTXT.
		GlobalData.CampaignTXT = ES2.Load<string>(path+savename+".txt?savelocation=playerprefs&tag=layers");
	}
	
	/// <summary>
	/// Takes a number rather than a name. Dialog 3 is read from the Resources asset
	/// "BoardDialog/Dialog3" and staged under the PlayerPrefs key "Temp/3.txt", so the staging key
	/// carries only the number and not the BoardDialog prefix.
	/// </summary>
	public static void LoadBoardToTxtAsset(int savename){
		path = "Temp/";  
		TextAsset file = null;
		// The number is appended straight to the resource name, so -1 gives
		// "BoardDialog/Dialog-1". As in the campaign loader, the asset must exist because its
		// bytes are used without a null check.
		file = (TextAsset)Resources.Load("BoardDialog/Dialog"+savename, typeof(TextAsset));
		// A board numbered 3 and a campaign or level named "3" share the staging key "Temp/3.txt",
		// so each call overwrites what the other staged. This still works because each method
		// writes the entry and reads it back within the same call.
		ES2.SaveRaw(file.bytes, path+savename+".txt?savelocation=playerprefs");
		// The dialog text lands in CampaignTXT and replaces any campaign text loaded before, so a
		// caller that needs the campaign text afterwards has to load it again.
		GlobalData.CampaignTXT = ES2.Load<string>(path+savename+".txt?savelocation=playerprefs&tag=layers");
	}
	//////////-----------------------------------------------------------////////

	public static void LoadGameLevelToFile(string savename){
		// Both operands are bool, so & gives the same result as && here, except that both
		// comparisons are always evaluated. The branch is taken only when GameMode is neither
		// "EDITOR" nor "CAMPAIGNEDITOR". Application.dataPath gives the game's data folder, so
		// this path is absolute, while the editor paths below are relative.
		if( (GlobalData.GameMode != "EDITOR") & (GlobalData.GameMode != "CAMPAIGNEDITOR") ){
			//Official Levels Loader from Directory
			path = Application.dataPath + "/Levels/";
		} else {
			//Ediotr Levels Loader from Directory
			if(GlobalData.LOAD_MODE == 1){
				// A LOAD_MODE of 1 selects the puzzle folder; any other value, 0 included, falls
				// through to the Rpg folder in the else branch.
				path = "Saves/Puzzle/";
			} else {
				path = "Saves/Rpg/";
			}
		}
		// For savename "room" in the RPG editor the key is
		// "Saves/Rpg/room.txt?savelocation=file&tag=layers". The text goes into dungeonLayersTXT,
		// which the save-point loaders also fill, so whichever runs last decides the level text.
		GlobalData.dungeonLayersTXT = ES2.Load<string>(path+savename+".txt?savelocation=file&tag=layers");
	}

	/// <summary>
	/// Loads a level bundled in Resources by staging its bytes in PlayerPrefs, the same way the
	/// official campaign loader does, and puts the layers text into dungeonLayersTXT.
	/// </summary>
	public static void LoadGameLevelToTxtAsset(string savename){
		//Official Levels Loader from TextAsset
		path = "Temp/";  
		TextAsset file = null;
		// Chooses the Resources folder by DUNGEON_MODE, not by the LOAD_MODE the file loader uses:
		// 1 reads from Levels, and any other value reads from LevelsRPG.
		if(GlobalData.DUNGEON_MODE == 1){
			file = (TextAsset)Resources.Load("Levels/"+savename, typeof(TextAsset));
		} else {
			file = (TextAsset)Resources.Load("LevelsRPG/"+savename, typeof(TextAsset));
		}
		// The staging key "Temp/<savename>.txt" does not record which folder the asset came from.
		// A puzzle level, an RPG level and a campaign with the same name therefore reuse one
		// PlayerPrefs entry, and each load replaces the previous contents.
		ES2.SaveRaw(file.bytes, path+savename+".txt?savelocation=playerprefs");
		GlobalData.dungeonLayersTXT = ES2.Load<string>(path+savename+".txt?savelocation=playerprefs&tag=layers");
	}

	/// <summary>
	/// Reads a layers tag straight from PlayerPrefs, using savename as the whole key prefix and
	/// adding no directory. Passing "Temp/room" reads back what LoadGameLevelToTxtAsset staged for
	/// "room", while plain "room" addresses a different entry. This method does not touch path.
	/// </summary>
	public static void LoadGameLevelToPrefs(string savename){
		GlobalData.dungeonLayersTXT = ES2.Load<string>(savename+".txt?savelocation=playerprefs&tag=layers");
	}
	



	

	/// <summary>
	/// Restores a player's profile. It first takes the active player name from PlayerPrefs, then
	/// reads every other setting from a disk file named after that player. Each tag is loaded only
	/// if it exists, so a missing tag leaves the field at its current value instead of resetting
	/// it.
	/// </summary>
	public static void LoadPlayerPrefs() {
		// "savespot.txt" is a fixed PlayerPrefs entry holding the last player name. When it is
		// missing, PLAYER_NAME keeps whatever it already held, and that value still drives all the
		// keys below.
		if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=playername")) {
			GlobalData.PLAYER_NAME = ES2.Load<string> ("savespot.txt?savelocation=playerprefs&tag=playername");
		}

		//PROFILE TAGS


		if (ES2.Exists(GlobalData.PLAYER_NAME+".txt?savelocation=file&tag=levelreached")) {
			// LoadArray replaces the whole array reference, so LevelReached takes the saved length
			// rather than keeping the length it had before.
			GlobalData.LevelReached = ES2.LoadArray<int>(GlobalData.PLAYER_NAME+".txt?savelocation=file&tag=levelreached");
		}

		// Class unlock flags come back as a bool array that also replaces the existing array
		// whole.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ClassUnlocked")) {
			GlobalData.ClassUnlocked = ES2.LoadArray<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ClassUnlocked");
		}

		// The account id and password are stored as plain strings under separate tags in the
		// player's file.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=playerid")) {
			GlobalData.PLAYER_ID = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=playerid");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=playerpassword")) {
			GlobalData.PLAYER_PASSWORD = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=playerpassword");
		}

		// LevelsCreated is a single int counter; when its tag is absent, the field keeps the value
		// it already had.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=LevelsCreated")) {
			GlobalData.LevelsCreated = ES2.Load<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=LevelsCreated");
		} 

		// NumVersionApp is read as a float, so whatever writes this tag must store a float under
		// it.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=NumVersionApp")) {
			GlobalData.NumVersionApp = ES2.Load<float>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=NumVersionApp");
		}

		// officialDone is a single int, unlike reachOfficial further down, which comes back as a
		// bool array.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=officialDone")) {
			GlobalData.officialDone = ES2.Load<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=officialDone");
		}

		// Four save slots follow, each with a name and a description under separate tags; a slot
		// whose tags are missing keeps its previous strings.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=slot1Name")) {
			GlobalData.slot1Name = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=slot1Name");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=slot1Description")) {
			GlobalData.slot1Description = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=slot1Description");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=slot2Name")) {
			GlobalData.slot2Name = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=slot2Name");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=slot2Description")) {
			GlobalData.slot2Description = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=slot2Description");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=slot3Name")) {
			GlobalData.slot3Name = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=slot3Name");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=slot3Description")) {
			GlobalData.slot3Description = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=slot3Description");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=slot4Name")) {
			GlobalData.slot4Name = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=slot4Name");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=slot4Description")) {
			GlobalData.slot4Description = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=slot4Description");
		} 

		// The class is stored twice, as a number and as a string, under separate tags. The two are
		// read independently, so nothing here checks that they agree.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=playerclassnum")) {
			GlobalData.PLAYER_CLASSNUM = ES2.Load<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=playerclassnum");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=playerclass")) {
			GlobalData.PLAYER_CLASS = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=playerclass");
		} 

		// PLAYER_GENDER is a string, whereas the per-class gender entries that follow are bools.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=playergender")) {
			GlobalData.PLAYER_GENDER = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=playergender");
		} 

		// Each class has one bool for its chosen gender. The lower-case tag names do not always
		// match the fields: roguegender fills THIEF_GENDER, so any saver must use that same tag
		// for the value to come back.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=warriorgender")) {
			GlobalData.WARRIOR_GENDER = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=warriorgender");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=archergender")) {
			GlobalData.ARCHER_GENDER = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=archergender");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=priestgender")) {
			GlobalData.PRIEST_GENDER = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=priestgender");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=magegender")) {
			GlobalData.MAGE_GENDER = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=magegender");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=roguegender")) {
			GlobalData.THIEF_GENDER = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=roguegender");
		} 

		// ListLastPlayed is a List of strings, and LoadList replaces the list object whole.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListLastPlayed")) {
			GlobalData.ListLastPlayed = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListLastPlayed");
		}
		
		// The next six families (ListDungeonTXT, ListName, ListSize, ListTier, ListCode,
		// ListTexture) use indices 0 to 4, with the index appended to the tag, so ListName3 fills
		// element 3. Elements are assigned one at a time, so each outer array must already exist
		// with at least five entries. A missing tag leaves that element as it was.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListDungeonTXT0")) {
			GlobalData.ListDungeonTXT[0] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListDungeonTXT0");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListDungeonTXT1")) {
			GlobalData.ListDungeonTXT[1] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListDungeonTXT1");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListDungeonTXT2")) {
			GlobalData.ListDungeonTXT[2] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListDungeonTXT2");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListDungeonTXT3")) {
			GlobalData.ListDungeonTXT[3] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListDungeonTXT3");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListDungeonTXT4")) {
			GlobalData.ListDungeonTXT[4] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListDungeonTXT4");
		}

		// Names for the same five indices; element i comes from tag ListName<i>.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListName0")) {
			GlobalData.ListName[0] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListName0");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListName1")) {
			GlobalData.ListName[1] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListName1");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListName2")) {
			GlobalData.ListName[2] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListName2");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListName3")) {
			GlobalData.ListName[3] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListName3");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListName4")) {
			GlobalData.ListName[4] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListName4");
		}

		// Size entries are int lists, read with LoadList<int> for indices 0 to 4.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListSize0")) {
			GlobalData.ListSize[0] = ES2.LoadList<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListSize0");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListSize1")) {
			GlobalData.ListSize[1] = ES2.LoadList<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListSize1");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListSize2")) {
			GlobalData.ListSize[2] = ES2.LoadList<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListSize2");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListSize3")) {
			GlobalData.ListSize[3] = ES2.LoadList<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListSize3");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListSize4")) {
			GlobalData.ListSize[4] = ES2.LoadList<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListSize4");
		}

		// Tier entries are also int lists, one per index from 0 to 4.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListTier0")) {
			GlobalData.ListTier[0] = ES2.LoadList<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListTier0");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListTier1")) {
			GlobalData.ListTier[1] = ES2.LoadList<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListTier1");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListTier2")) {
			GlobalData.ListTier[2] = ES2.LoadList<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListTier2");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListTier3")) {
			GlobalData.ListTier[3] = ES2.LoadList<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListTier3");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListTier4")) {
			GlobalData.ListTier[4] = ES2.LoadList<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListTier4");
		}

		// Code entries are string lists for indices 0 to 4.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListCode0")) {
			GlobalData.ListCode[0] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListCode0");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListCode1")) {
			GlobalData.ListCode[1] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListCode1");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListCode2")) {
			GlobalData.ListCode[2] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListCode2");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListCode3")) {
			GlobalData.ListCode[3] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListCode3");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListCode4")) {
			GlobalData.ListCode[4] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListCode4");
		}

		// Texture lists are read as Texture2D from the player's file, so the image data travels
		// inside that save rather than as separate assets.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListTexture0")) {
			GlobalData.ListTexture[0] = ES2.LoadList<Texture2D>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListTexture0");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListTexture1")) {
			GlobalData.ListTexture[1] = ES2.LoadList<Texture2D>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListTexture1");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListTexture2")) {
			GlobalData.ListTexture[2] = ES2.LoadList<Texture2D>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListTexture2");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListTexture3")) {
			GlobalData.ListTexture[3] = ES2.LoadList<Texture2D>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListTexture3");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListTexture4")) {
			GlobalData.ListTexture[4] = ES2.LoadList<Texture2D>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListTexture4");
		}

		// Dice ownership comes back as an int array, with a separate bool array, ownedNew, read
		// next; both replace the existing arrays whole.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ownedDice")) {
			GlobalData.ownedDice = ES2.LoadArray<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ownedDice");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ownedNew")) {
			GlobalData.ownedNew = ES2.LoadArray<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ownedNew");
		} 

		// Load2DArray returns a rectangular [,] array, so playerDiceSet takes the saved row and
		// column counts.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=playerDiceSet")) {
			GlobalData.playerDiceSet = ES2.Load2DArray<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=playerDiceSet");
		} 

		// The volumes are floats; a missing tag leaves the current volume untouched.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=SoundVolume")) {
			GlobalData.SoundVolume = ES2.Load<float>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=SoundVolume");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=MusicVolume")) {
			GlobalData.MusicVolume = ES2.Load<float>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=MusicVolume");
		} 

		// VOID and the three *_ENABLED flags are profile-level switches. LoadPointCampaign and
		// LoadPointRogue read VOID again from their save points and overwrite the value loaded
		// here.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=VOID")) {
			GlobalData.VOID = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=VOID");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=VOID_ENABLED")) {
			GlobalData.VOID_ENABLED = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=VOID_ENABLED");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=PUZZLE_ENABLED")) {
			GlobalData.PUZZLE_ENABLED = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=PUZZLE_ENABLED");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ROGUE_ENABLED")) {
			GlobalData.ROGUE_ENABLED = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ROGUE_ENABLED");
		} 

		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListScoreClassic")) {
			GlobalData.ListScoreClassic = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListScoreClassic");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListScoreVoid")) {
			GlobalData.ListScoreVoid = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ListScoreVoid");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=firstTimeHelp")) {
			GlobalData.firstTimeHelp = ES2.LoadArray<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=firstTimeHelp");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=PLAYER_PITCH")) {
			GlobalData.PLAYER_PITCH = ES2.Load<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=PLAYER_PITCH");
		} 
		
		// These flags steer the save-point loaders. nextRogueLevel and nextCampaignLevel decide
		// whether LoadPointRogue and LoadPointCampaign restore the saved map and player position
		// or skip them. If the profile is loaded before those methods run, the values read here
		// decide what they restore.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=loadbackRogue")) {
			GlobalData.loadbackRogue = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=loadbackRogue");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=loadbackCampaign")) {
			GlobalData.loadbackCampaign = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=loadbackCampaign");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=rogueLevelToLoad")) {
			GlobalData.rogueLevelToLoad = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=rogueLevelToLoad");
		} 

		// newRogueGame and newCampaignGame sit beside the next-level flags and are each read as a
		// single bool.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=newRogueGame")) {
			GlobalData.newRogueGame = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=newRogueGame");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=nextRogueLevel")) {
			GlobalData.nextRogueLevel = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=nextRogueLevel");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=newCampaignGame")) {
			GlobalData.newCampaignGame = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=newCampaignGame");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=nextCampaignLevel")) {
			GlobalData.nextCampaignLevel = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=nextCampaignLevel");
		} 
		
		// Each mode (PUZZLE, RPG, ROGUE, CAMPAIGN) has an Exist flag and a Reload flag stored in
		// the profile file. The save points themselves live in PlayerPrefs under keys such as
		// "savepointPUZZLE", which LoadPoint builds.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ExistSavePointPUZZLE")) {
			GlobalData.ExistSavePointPUZZLE = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ExistSavePointPUZZLE");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ReloadSavePointPUZZLE")) {
			GlobalData.ReloadSavePointPUZZLE = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ReloadSavePointPUZZLE");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ExistSavePointRPG")) {
			GlobalData.ExistSavePointRPG = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ExistSavePointRPG");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ReloadSavePointRPG")) {
			GlobalData.ReloadSavePointRPG = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ReloadSavePointRPG");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ExistSavePointROGUE")) {
			GlobalData.ExistSavePointROGUE = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ExistSavePointROGUE");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ReloadSavePointROGUE")) {
			GlobalData.ReloadSavePointROGUE = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ReloadSavePointROGUE");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ExistSavePointCAMPAIGN")) {
			GlobalData.ExistSavePointCAMPAIGN = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ExistSavePointCAMPAIGN");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ReloadSavePointCAMPAIGN")) {
			GlobalData.ReloadSavePointCAMPAIGN = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=ReloadSavePointCAMPAIGN");
		} 
		
		// These per-mode layer strings are saved in the profile file. They are separate from
		// dungeonLayersTXT, which the level and save-point loaders fill.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=roguedungeonLayersTXT")) {
			GlobalData.roguedungeonLayersTXT = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=roguedungeonLayersTXT");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=rpgdungeonLayersTXT")) {
			GlobalData.rpgdungeonLayersTXT = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=rpgdungeonLayersTXT");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=puzzledungeonLayersTXT")) {
			GlobalData.puzzledungeonLayersTXT = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=puzzledungeonLayersTXT");
		} 
		
		// The editor campaign loaders also write CampaignTXT, so loading a profile after them
		// replaces the editor's campaign text with the text saved here.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=CampaignTXT")) {
			GlobalData.CampaignTXT = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=CampaignTXT");
		} 

		// Display and control options follow, one bool each; a missing tag keeps the current
		// setting.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=showdiceroll")) {
			GlobalData.showdiceroll = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=showdiceroll");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=clickdicebar")) {
			GlobalData.clickdicebar = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=clickdicebar");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=showCursorEffect")) {
			GlobalData.showCursorEffect = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=showCursorEffect");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=showFightDetails")) {
			GlobalData.showFightDetails = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=showFightDetails");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=cameraPlayer")) {
			GlobalData.cameraPlayer = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=cameraPlayer");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=voiceOver")) {
			GlobalData.voiceOver = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=voiceOver");
		} 

		// Equipment tier unlocks are 2D bool arrays, one plain and one with the Void suffix. Each
		// replaces the existing array with the saved dimensions.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=UnlockEquipTier")) {
			GlobalData.UnlockEquipTier = ES2.Load2DArray<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=UnlockEquipTier");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=UnlockEquipTierVoid")) {
			GlobalData.UnlockEquipTierVoid = ES2.Load2DArray<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=UnlockEquipTierVoid");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=lastLevelLoad")) {
			GlobalData.lastLevelLoad = ES2.LoadArray<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=lastLevelLoad");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=reachOfficial")) {
			GlobalData.reachOfficial = ES2.LoadArray<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=reachOfficial");
		} 

		// Inventory loot comes as string arrays, one plain and one with the VOID suffix, followed
		// by matching InventoryFull bool arrays. The save-point loaders use a different field, the
		// single string lootsInInventoryTXT.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=lootsInInventoryTXTRPG")) {
			GlobalData.lootsInInventoryTXTRPG = ES2.LoadArray<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=lootsInInventoryTXTRPG");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=lootsInInventoryTXTRPGVOID")) {
			GlobalData.lootsInInventoryTXTRPGVOID = ES2.LoadArray<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=lootsInInventoryTXTRPGVOID");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=InventoryFullRPG")) {
			GlobalData.InventoryFullRPG = ES2.LoadArray<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=InventoryFullRPG");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=InventoryFullRPGVOID")) {
			GlobalData.InventoryFullRPGVOID = ES2.LoadArray<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=InventoryFullRPGVOID");
		} 
		
		// CharNames is a 2D string array, read whole.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=CharNames")) {
			GlobalData.CharNames = ES2.Load2DArray<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=CharNames");
		} 

		// Achievements are copied element by element into the existing array instead of replacing
		// it, so GlobalData.achievUnlock keeps its own length. If the saved array is shorter, the
		// trailing entries keep their current values: with 10 live and 8 saved, entries 8 and 9
		// are left untouched.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=achievUnlock")) {
			bool[] achievUnlock = ES2.LoadArray<bool>(GlobalData.PLAYER_NAME+".txt?savelocation=file&tag=achievUnlock");
			for(int i=0; i<achievUnlock.Length; i++){
				// Index i runs over the saved length and is also used on the live array, so a
				// saved array longer than the live one would throw IndexOutOfRangeException at the
				// first index past the live length.
				GlobalData.achievUnlock[i] = achievUnlock[i];
			}
		}

		// The int counters in achievNumi use the same element-wise copy, so the saved length must
		// not exceed the length of the live array.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=file&tag=achievNumi")) {
			int[] achievNumi = ES2.LoadArray<int>(GlobalData.PLAYER_NAME+".txt?savelocation=file&tag=achievNumi");
			for(int i=0; i<achievNumi.Length; i++){
				GlobalData.achievNumi[i] = achievNumi[i];
			}
		}
	}

	
	/// <summary>
	/// Restores a mid-level save point from PlayerPrefs. It first picks a key prefix from GameMode
	/// and GameState, then reloads the map layers, the player's and mobs' stats, equipment and
	/// powers. Most tags are read without an Exists check, so the method relies on the save point
	/// having been written in full. Only dataFullLife and the block of power flags at the end are
	/// optional.
	/// </summary>
	public static void LoadPoint() {
		// This fallback prefix stays in place when none of the branches below matches, for example
		// for ROGUE in an online mode or for an unrecognised GameState.
		string memo = "savepoint";
		
		// Online and listed levels use their own keys, kept apart from the local save points. This
		// check comes first, so GameMode "LISTLEVELS" with GameState "RPG" yields
		// "savepointONLINERPG" rather than "savepointRPG".
		if(GlobalData.GameMode == "ONLINELEVELS" || GlobalData.GameMode == "LISTLEVELS") { 
			// These are three plain ifs rather than an else chain, and at most one can match
			// because GameState holds a single value. There is no online ROGUE key, so that case
			// keeps "savepoint".
			if(GlobalData.GameState == "PUZZLE") { memo = "savepointONLINEPUZZLE"; }
			if(GlobalData.GameState == "RPG") { memo = "savepointONLINERPG"; }
			if(GlobalData.GameState == "CAMPAIGN") { memo = "savepointONLINECAMPAIGN"; }
		} else if(GlobalData.GameState == "ROGUE") { memo = "savepointROGUE";
		} else if(GlobalData.GameState == "PUZZLE") { memo = "savepointPUZZLE";
		} else if(GlobalData.GameState == "RPG")    { memo = "savepointRPG";
		} else if(GlobalData.GameState == "CAMPAIGN")    { memo = "savepointCAMPAIGN";
		}
		
		// The tag here is "Layers" with a capital L, unlike the "layers" tag the level loaders
		// read, so whatever writes the save point must use this spelling. Outside the online modes
		// with GameState "PUZZLE", the key is
		// "savepointPUZZLE.txt?savelocation=playerprefs&tag=Layers".
		GlobalData.dungeonLayersTXT = ES2.Load<string>(memo+".txt?savelocation=playerprefs&tag=Layers");
		// Keeps a copy of the restored layer text in savepointTXT. Only this loader sets it; the
		// campaign and rogue loaders do not.
		GlobalData.savepointTXT = GlobalData.dungeonLayersTXT;
		// Passes the text and the four LevelData layer arrays to the converter. This must run
		// after dungeonLayersTXT is assigned, or it would convert the previous text.
		LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
		// The dark and full layers are not part of the layer text. They are stored as 2D bool
		// arrays that replace LevelData's arrays whole, so their size follows the save rather than
		// the converted layers.
		LevelData.dataDarksLayer = ES2.Load2DArray<bool>(memo+".txt?savelocation=playerprefs&tag=dataDarksLayer");
		LevelData.dataFullLayer = ES2.Load2DArray<bool>(memo+".txt?savelocation=playerprefs&tag=dataFullLayer");
		// dataFullLife is optional; when its tag is absent, the array keeps whatever it held
		// before the call.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=dataFullLife")) {
			LevelData.dataFullLife = ES2.Load2DArray<int>(memo+".txt?savelocation=playerprefs&tag=dataFullLife");
		}
		// Player stats are stored as base, bonus and total values under separate tags and restored
		// exactly as saved. Nothing here recomputes a total from its parts, so the totals come
		// back exactly as they were written.
		GlobalData.PLAYER_LIFE = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_LIFE");
		// The maximum values are stored apart from the current life and mana, so a reload restores
		// both the current amounts and their caps rather than refilling to the maximum.
		GlobalData.PLAYER_LIFEMAX = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_LIFEMAX");
		GlobalData.PLAYER_MANA = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_MANA");
		GlobalData.PLAYER_MANAMAX = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_MANAMAX");
		GlobalData.PLAYER_DEFENSE = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_DEFENSE");
		// The bonuses are ints while the base and total values are floats, so each tag is read
		// with the type it was saved with.
		GlobalData.PLAYER_DEFENSE_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_DEFENSE_BONUS");
		GlobalData.PLAYER_DEFENSE_TOTAL = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_DEFENSE_TOTAL");
		GlobalData.PLAYER_ATTACK = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK");
		GlobalData.PLAYER_ATTACK_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK_BONUS");
		GlobalData.PLAYER_ATTACK_TOTAL = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK_TOTAL");
		GlobalData.MOB_ATTACK_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_ATTACK_BONUS");
		GlobalData.MOB_ATTACK_MALUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_ATTACK_MALUS");
		GlobalData.MOB_DEFENSE_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_DEFENSE_BONUS");
		GlobalData.MOB_DEFENSE_MALUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_DEFENSE_MALUS");
		// PLAYER_XPTOLEVEL and PLAYER_XPSURPLUS are stored values; they are not derived from
		// PLAYER_XP here.
		GlobalData.PLAYER_LEVEL = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_LEVEL");
		GlobalData.PLAYER_XP = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_XP");
		GlobalData.PLAYER_XPTOLEVEL = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_XPTOLEVEL");
		GlobalData.PLAYER_XPSURPLUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_XPSURPLUS");
		// spellTaken, chikenTaken and manaTaken are single int counters, and their tag spellings
		// must match the saver exactly.
		GlobalData.spellTaken = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=spellTaken");
		GlobalData.chikenTaken = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=chikenTaken");
		GlobalData.manaTaken = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=manaTaken");
		GlobalData.PLAYER_GOLD = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_GOLD");
		GlobalData.PLAYER_PIETY = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_PIETY");
		GlobalData.PLAYER_LEVEL = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_LEVEL");
		GlobalData.PLAYER_ATTACK_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK_BONUS");
		GlobalData.PLAYER_DEFENSE_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_DEFENSE_BONUS");
		// The poison state is restored as saved, with its ints followed by the isPoisoned flag, so
		// a poisoning that was active at save time is still active after the reload.
		GlobalData.POISON_FORCE = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=POISON_FORCE");
		GlobalData.POISON_POWER = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=POISON_POWER");
		GlobalData.WEAKNESS_FORCE = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=WEAKNESS_FORCE");
		GlobalData.isPoisoned = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=isPoisoned");
		GlobalData.WallSpell = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=WallSpell");
		GlobalData.IceSpell = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=IceSpell");
		GlobalData.spellDamage = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=spellDamage");
		// LifeBonus and ManaBonus are ints, while the Resist*, FirstStrike and Bonus* entries that
		// follow are bool flags under one tag each.
		GlobalData.LifeBonus = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=LifeBonus");
		GlobalData.ManaBonus = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=ManaBonus");
		GlobalData.ResistPoison = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=ResistPoison");
		GlobalData.FirstStrike = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=FirstStrike");
		GlobalData.ResistWeakness = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=ResistWeakness");
		GlobalData.BonusEvasion = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusEvasion");
		GlobalData.BonusRestoreLife = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusRestoreLife");
		GlobalData.BonusPlant = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusPlant");
		GlobalData.BonusEarth = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusEarth");
		GlobalData.BonusWalls = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusWalls");
		GlobalData.BonusUndead = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusUndead");
		GlobalData.BonusLifeAfterFight = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusLifeAfterFight");
		GlobalData.BonusSpell = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusSpell");
		GlobalData.BonusDamages = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusDamages");
		GlobalData.ReflectDamages = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=ReflectDamages");
		GlobalData.BonusPoison = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusPoison");
		GlobalData.BonusEvade = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusEvade");
		GlobalData.BonusBlind = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusBlind");
		// The religion state is two ints, the chosen religion and the chosen benediction, followed
		// by three bools.
		GlobalData.BenedictionChosen = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=BenedictionChosen");
		GlobalData.religionChosen = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=religionChosen");
		// MobDetected is restored too, so the detection state at save time carries over.
		GlobalData.MobDetected = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=MobDetected");
		GlobalData.inReligion = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=inReligion");
		GlobalData.Religious = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=Religious");
		// Mob attack and defence values, including their total, bonus and malus, are stored under
		// separate int tags.
		GlobalData.MOB_ATTACK = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_ATTACK");
		GlobalData.MOB_ATTACK_TOTAL = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_ATTACK_TOTAL");
		GlobalData.MOB_ATTACK_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_ATTACK_BONUS");
		GlobalData.MOB_ATTACK_MALUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_ATTACK_MALUS");
		GlobalData.MOB_DEFENSE = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_DEFENSE");
		GlobalData.MOB_DEFENSE_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_DEFENSE_BONUS");
		GlobalData.MOB_DEFENSE_TOTAL = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_DEFENSE_TOTAL");
		GlobalData.MOB_DEFENSE_MALUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_DEFENSE_MALUS");
		// Four shop purchase flags and four deity benefit flags follow, one bool each.
		GlobalData.buyItem1 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=buyItem1");
		GlobalData.buyItem2 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=buyItem2");
		GlobalData.buyItem3 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=buyItem3");
		GlobalData.buyItem4 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=buyItem4");
		GlobalData.deity1Bene1 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=deity1Bene1");
		GlobalData.deity1Bene2 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=deity1Bene2");
		GlobalData.deity2Bene1 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=deity2Bene1");
		GlobalData.deity2Bene2 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=deity2Bene2");

		GlobalData.isOnFire = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=isOnFire");
		// doorsKey is an int array that replaces the existing one whole, so its length follows the
		// save.
		GlobalData.doorsKey = ES2.LoadArray<int>(memo+".txt?savelocation=playerprefs&tag=doorsKey");
		GlobalData.activePower = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=activePower");
		GlobalData.saveLeft = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=saveLeft");
		GlobalData.setDiceChosen = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=setDiceChosen");
		GlobalData.activePower = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=activePower");
		// This loader always restores the position, whereas the campaign and rogue loaders skip it
		// when moving to the next level. The tags are playerPosX and playerPosY with a lower-case
		// p, while the fields start with an upper-case P.
		GlobalData.PlayerPosX = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=playerPosX");
		GlobalData.PlayerPosY = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=playerPosY");

		GlobalData.POWER_Antidote = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Antidote");
		GlobalData.POWER_Vaccine = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Vaccine");
		GlobalData.POWER_DivineLight = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_DivineLight");
		// AltPower is an int array that replaces the existing one whole. activeAltPower is read as
		// a separate int, so nothing here checks it against the array's length.
		GlobalData.AltPower = ES2.LoadArray<int>(memo+".txt?savelocation=playerprefs&tag=AltPower");
		GlobalData.activeAltPower = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=activeAltPower");


		// This loader fills the unsuffixed wizardEyeLoc, KnownPotions and KnownScrolls, while
		// LoadPointCampaign and LoadPointRogue use the Campaign- and Rogue-suffixed fields, so
		// each kind of save point keeps its own discoveries.
		GlobalData.wizardEyeLoc = ES2.LoadList<string>(memo+".txt?savelocation=playerprefs&tag=wizardEyeLoc");
		GlobalData.KnownPotions = ES2.LoadArray<bool>(memo+".txt?savelocation=playerprefs&tag=KnownPotions");
		GlobalData.KnownScrolls = ES2.LoadArray<bool>(memo+".txt?savelocation=playerprefs&tag=KnownScrolls");

		// The equipped item ids come with their charge and power, three values each for weapon,
		// armor and accessory. They are unguarded here, while the campaign and rogue loaders read
		// them only when present.
		GlobalData.weaponEquiped = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=weaponEquiped");
		GlobalData.armorEquiped = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=armorEquiped");
		GlobalData.accessoryEquiped = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=accessoryEquiped");
		GlobalData.weaponCharge = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=weaponCharge");
		GlobalData.armorCharge = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=armorCharge");
		GlobalData.accessoryCharge = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=accessoryCharge");
		GlobalData.weaponPower = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=weaponPower");
		GlobalData.armorPower = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=armorPower");
		GlobalData.accessoryPower = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=accessoryPower");
		
		// The inventory is one string, lootsInInventoryTXT, unlike the string arrays
		// LoadPlayerPrefs reads from the profile.
		GlobalData.lootsInInventoryTXT = ES2.Load<string>(memo+".txt?savelocation=playerprefs&tag=lootsInInventoryTXT");
		GlobalData.InventoryFull = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=InventoryFull");
		// The equipment bonuses are restored as saved, separately from PLAYER_ATTACK_BONUS, and
		// are not recomputed from the equipped items.
		GlobalData.PLAYER_ATTACK_BONUS_EQUIP = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK_BONUS_EQUIP");
		GlobalData.PLAYER_DEFENSE_BONUS_EQUIP = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_DEFENSE_BONUS_EQUIP");
		
		// The damage type, attack range and poison attack bonus follow; the range array goes into
		// LevelData, not GlobalData.
		GlobalData.PLAYER_DAMAGES_TYPE = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_DAMAGES_TYPE");
		LevelData.playerRange = ES2.LoadArray<int>(memo+".txt?savelocation=playerprefs&tag=playerRange");
		GlobalData.PLAYER_ATTACK_BONUS_POISON = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK_BONUS_POISON");
		
		// Item effect flags follow, with vsELEMENTS read as an int among the bools.
		GlobalData.GOLDPOUCH = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=GOLDPOUCH");
		GlobalData.FIRERESIST = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=FIRERESIST");
		GlobalData.vsELEMENTS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=vsELEMENTS");
		GlobalData.allDOORS = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=allDOORS");
		GlobalData.seeTRAPS = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=seeTRAPS");
		GlobalData.usePOISON = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=usePOISON");
		GlobalData.CLOAKvsPOISON = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=CLOAKvsPOISON");
		// Cursed is a bool array. The epic coordinates come back as two separate int lists, X and
		// Y, each replacing its list object whole.
		GlobalData.Cursed = ES2.LoadArray<bool>(memo+".txt?savelocation=playerprefs&tag=Cursed");
		GlobalData.listEpicX = ES2.LoadList<int>(memo+".txt?savelocation=playerprefs&tag=listEpicX");
		GlobalData.listEpicY = ES2.LoadList<int>(memo+".txt?savelocation=playerprefs&tag=listEpicY");

		// From here on each tag is checked with Exists first. A save point written without these
		// powers still loads, and each field keeps its current value, which may be left over from
		// an earlier run.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_Vanish")) {
			GlobalData.POWER_Vanish = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Vanish");
		}

		
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=PowerSpell")) {
			GlobalData.PowerSpell = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=PowerSpell");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=PowerSpellAttack")) {
			GlobalData.PowerSpellAttack = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=PowerSpellAttack");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_Reach")) {
			GlobalData.POWER_Reach = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Reach");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_Regen")) {
			GlobalData.POWER_Regen = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Regen");
		}
		
		// POWER_RegenRound is the only int in this optional block; the other power entries are
		// bools.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_RegenRound")) {
			GlobalData.POWER_RegenRound = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=POWER_RegenRound");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_Shot")) {
			GlobalData.POWER_Shot = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Shot");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_WizardEye")) {
			GlobalData.POWER_WizardEye = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_WizardEye");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_FireMissile")) {
			GlobalData.POWER_FireMissile = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_FireMissile");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_Teleport")) {
			GlobalData.POWER_Teleport = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Teleport");
		}
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_BackStab")) {
			GlobalData.POWER_BackStab = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_BackStab");
		}
	}


	
	/// <summary>
	/// Restores a campaign save point from "savepointCAMPAIGN", or from "savepointCAMPAIGNRESTART"
	/// when restarting a level. When nextCampaignLevel is set, the map layers and the player
	/// position are skipped, and only the character and campaign progress are restored. Compared
	/// with LoadPoint, it also reads class, campaign list and zone data, and it guards the
	/// equipment and effect tags with Exists.
	/// </summary>
	public static void LoadPointCampaign() {
		string memo = "savepointCAMPAIGN";
		
		// When restartCampaignLevel is set it replaces the default prefix. The restart key set is
		// read with exactly the same tags, so both save points need the full set of unguarded
		// tags.
		if(GlobalData.restartCampaignLevel) {
			memo = "savepointCAMPAIGNRESTART";
		}
		
		// When nextCampaignLevel is true, none of the map reads below happen and LevelData keeps
		// whatever layers it held; the saved map is restored only when the flag is false.
		if(!GlobalData.nextCampaignLevel) {

			// Restores the layers the same way LoadPoint does, except that savepointTXT is not
			// updated.
			GlobalData.dungeonLayersTXT = ES2.Load<string>(memo+".txt?savelocation=playerprefs&tag=Layers");
			LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
			// The dark and full layers replace LevelData's arrays only on this resume path.
			LevelData.dataDarksLayer = ES2.Load2DArray<bool>(memo+".txt?savelocation=playerprefs&tag=dataDarksLayer");
			LevelData.dataFullLayer = ES2.Load2DArray<bool>(memo+".txt?savelocation=playerprefs&tag=dataFullLayer");
			if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=dataFullLife")) {
				LevelData.dataFullLife = ES2.Load2DArray<int>(memo+".txt?savelocation=playerprefs&tag=dataFullLife");
			}
		}
		
		// Campaign progress follows, all unguarded: the arrays of level and dialog names, the
		// title, the current position and the length. The length tag is spelled campaignLenght,
		// like the field, and must match the saver exactly.
		GlobalData.campaignLevels = ES2.LoadArray<string>(memo+".txt?savelocation=playerprefs&tag=campaignLevels");
		GlobalData.campaignDialogs = ES2.LoadArray<string>(memo+".txt?savelocation=playerprefs&tag=campaignDialogs");
		GlobalData.campaignTitle = ES2.Load<string>(memo+".txt?savelocation=playerprefs&tag=campaignTitle");
		GlobalData.campaignPosi = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=campaignPosi");
		GlobalData.campaignLenght = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=campaignLenght");
		
		// This is the same stat block as LoadPoint, tag for tag, read without Exists checks.
		GlobalData.PLAYER_LIFE = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_LIFE");
		GlobalData.PLAYER_LIFEMAX = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_LIFEMAX");
		GlobalData.PLAYER_MANA = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_MANA");
		GlobalData.PLAYER_MANAMAX = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_MANAMAX");
		GlobalData.PLAYER_DEFENSE = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_DEFENSE");
		GlobalData.PLAYER_DEFENSE_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_DEFENSE_BONUS");
		GlobalData.PLAYER_DEFENSE_TOTAL = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_DEFENSE_TOTAL");
		GlobalData.PLAYER_ATTACK = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK");
		GlobalData.PLAYER_ATTACK_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK_BONUS");
		GlobalData.PLAYER_ATTACK_TOTAL = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK_TOTAL");
		GlobalData.MOB_ATTACK_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_ATTACK_BONUS");
		GlobalData.MOB_ATTACK_MALUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_ATTACK_MALUS");
		GlobalData.MOB_DEFENSE_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_DEFENSE_BONUS");
		GlobalData.MOB_DEFENSE_MALUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_DEFENSE_MALUS");
		GlobalData.PLAYER_LEVEL = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_LEVEL");
		GlobalData.PLAYER_XP = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_XP");
		GlobalData.PLAYER_XPTOLEVEL = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_XPTOLEVEL");
		GlobalData.PLAYER_XPSURPLUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_XPSURPLUS");
		GlobalData.spellTaken = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=spellTaken");
		GlobalData.chikenTaken = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=chikenTaken");
		GlobalData.manaTaken = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=manaTaken");
		GlobalData.PLAYER_GOLD = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_GOLD");
		GlobalData.PLAYER_PIETY = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_PIETY");
		GlobalData.PLAYER_LEVEL = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_LEVEL");
		GlobalData.PLAYER_ATTACK_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK_BONUS");
		GlobalData.PLAYER_DEFENSE_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_DEFENSE_BONUS");
		GlobalData.POISON_FORCE = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=POISON_FORCE");
		GlobalData.POISON_POWER = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=POISON_POWER");
		GlobalData.WEAKNESS_FORCE = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=WEAKNESS_FORCE");
		GlobalData.isPoisoned = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=isPoisoned");
		GlobalData.WallSpell = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=WallSpell");
		GlobalData.IceSpell = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=IceSpell");
		GlobalData.spellDamage = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=spellDamage");
		GlobalData.LifeBonus = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=LifeBonus");
		GlobalData.ManaBonus = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=ManaBonus");
		GlobalData.ResistPoison = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=ResistPoison");
		GlobalData.FirstStrike = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=FirstStrike");
		GlobalData.ResistWeakness = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=ResistWeakness");
		GlobalData.BonusEvasion = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusEvasion");
		GlobalData.BonusRestoreLife = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusRestoreLife");
		GlobalData.BonusPlant = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusPlant");
		GlobalData.BonusEarth = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusEarth");
		GlobalData.BonusWalls = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusWalls");
		GlobalData.BonusUndead = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusUndead");
		GlobalData.BonusLifeAfterFight = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusLifeAfterFight");
		GlobalData.BonusSpell = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusSpell");
		GlobalData.BonusDamages = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusDamages");
		GlobalData.ReflectDamages = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=ReflectDamages");
		GlobalData.BonusPoison = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusPoison");
		GlobalData.BonusEvade = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusEvade");
		GlobalData.BonusBlind = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusBlind");
		GlobalData.BenedictionChosen = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=BenedictionChosen");
		GlobalData.religionChosen = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=religionChosen");
		GlobalData.MobDetected = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=MobDetected");
		GlobalData.inReligion = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=inReligion");
		GlobalData.Religious = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=Religious");
		GlobalData.MOB_ATTACK = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_ATTACK");
		GlobalData.MOB_ATTACK_TOTAL = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_ATTACK_TOTAL");
		GlobalData.MOB_ATTACK_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_ATTACK_BONUS");
		GlobalData.MOB_ATTACK_MALUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_ATTACK_MALUS");
		GlobalData.MOB_DEFENSE = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_DEFENSE");
		GlobalData.MOB_DEFENSE_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_DEFENSE_BONUS");
		GlobalData.MOB_DEFENSE_TOTAL = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_DEFENSE_TOTAL");
		GlobalData.MOB_DEFENSE_MALUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_DEFENSE_MALUS");
		GlobalData.buyItem1 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=buyItem1");
		GlobalData.buyItem2 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=buyItem2");
		GlobalData.buyItem3 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=buyItem3");
		GlobalData.buyItem4 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=buyItem4");
		GlobalData.deity1Bene1 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=deity1Bene1");
		GlobalData.deity1Bene2 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=deity1Bene2");
		GlobalData.deity2Bene1 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=deity2Bene1");
		GlobalData.deity2Bene2 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=deity2Bene2");
		
		// Status, keys, remaining saves, the dice set and the active power follow, as in
		// LoadPoint.
		GlobalData.isOnFire = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=isOnFire");
		GlobalData.doorsKey = ES2.LoadArray<int>(memo+".txt?savelocation=playerprefs&tag=doorsKey");
		GlobalData.activePower = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=activePower");
		GlobalData.saveLeft = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=saveLeft");
		GlobalData.setDiceChosen = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=setDiceChosen");
		GlobalData.activePower = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=activePower");


		// The position is restored only when resuming within a level; when moving to the next
		// campaign level it is skipped and the position already in memory stays.
		if(!GlobalData.nextCampaignLevel) {
			GlobalData.PlayerPosX = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=playerPosX");
			GlobalData.PlayerPosY = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=playerPosY");
		}
		// Class and gender come from the save point here, under the upper-case tags
		// PLAYER_CLASSNUM, PLAYER_CLASS and PLAYER_GENDER, and overwrite the profile values
		// LoadPlayerPrefs reads under lower-case tags.
		GlobalData.PLAYER_CLASSNUM = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_CLASSNUM");
		GlobalData.PLAYER_CLASS = ES2.Load<string>(memo+".txt?savelocation=playerprefs&tag=PLAYER_CLASS");
		GlobalData.PLAYER_GENDER = ES2.Load<string>(memo+".txt?savelocation=playerprefs&tag=PLAYER_GENDER");
		// actualCampaignLevel is optional. Unlike actualRogueLevel in the rogue loader, it is read
		// even when moving to the next level.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=actualCampaignLevel")) {
			GlobalData.actualCampaignLevel = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=actualCampaignLevel");
		}
		// The rogue attack and defence bonuses are also kept in campaign saves and are read
		// unguarded.
		GlobalData.RogueBonusAttack = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=RogueBonusAttack");
		GlobalData.RogueBonusDefense = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=RogueBonusDefense");

		GlobalData.POWER_Antidote = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Antidote");
		GlobalData.POWER_Vaccine = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Vaccine");
		GlobalData.POWER_DivineLight = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_DivineLight");
		// VOID is taken from the save point and overwrites the profile flag, so the value saved
		// with this run wins.
		GlobalData.VOID = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=VOID");
		// AltPower and activeAltPower are read as in LoadPoint, with the array replaced whole.
		GlobalData.AltPower = ES2.LoadArray<int>(memo+".txt?savelocation=playerprefs&tag=AltPower");
		GlobalData.activeAltPower = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=activeAltPower");
		
		// The zone numbers are optional. This loader reads the mini and base zones but not
		// DUNGEON_ZONE or DUNGEON_ALTFLOOR, which only the rogue loader restores.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=DUNGEON_MINIZONE")) {
			GlobalData.DUNGEON_MINIZONE = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=DUNGEON_MINIZONE");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=DUNGEON_BASEZONE")) {
			GlobalData.DUNGEON_BASEZONE = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=DUNGEON_BASEZONE");
		}

		// These campaign-specific discovery fields are separate from the ones LoadPoint and
		// LoadPointRogue fill.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=wizardEyeLocCampaign")) {
			GlobalData.wizardEyeLocCampaign = ES2.LoadList<string>(memo+".txt?savelocation=playerprefs&tag=wizardEyeLocCampaign");
		}

		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=KnownPotionsCampaign")) {
			GlobalData.KnownPotionsCampaign = ES2.LoadArray<bool>(memo+".txt?savelocation=playerprefs&tag=KnownPotionsCampaign");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=KnownScrollsCampaign")) {
			GlobalData.KnownScrollsCampaign = ES2.LoadArray<bool>(memo+".txt?savelocation=playerprefs&tag=KnownScrollsCampaign");
		}
		
		// The kills so far count in the score at the end of the campaign.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=statMobKilled")) {
			GlobalData.statMobKilled = ES2.LoadArray<int>(memo+".txt?savelocation=playerprefs&tag=statMobKilled");
		}

		
		// From here on the equipment, inventory and effect tags are read only if present, so a
		// save point that lacks them leaves the current values in place.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=weaponEquiped")) {
			GlobalData.weaponEquiped = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=weaponEquiped");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=armorEquiped")) {
			GlobalData.armorEquiped = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=armorEquiped");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=accessoryEquiped")) {
			GlobalData.accessoryEquiped = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=accessoryEquiped");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=weaponCharge")) {
			GlobalData.weaponCharge = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=weaponCharge");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=armorCharge")) {
			GlobalData.armorCharge = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=armorCharge");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=accessoryCharge")) {
			GlobalData.accessoryCharge = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=accessoryCharge");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=weaponPower")) {
			GlobalData.weaponPower = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=weaponPower");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=armorPower")) {
			GlobalData.armorPower = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=armorPower");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=accessoryPower")) {
			GlobalData.accessoryPower = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=accessoryPower");
		}
		
		// The inventory string and its full flag are optional here, though LoadPoint reads them
		// unconditionally.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=lootsInInventoryTXT")) {
			GlobalData.lootsInInventoryTXT = ES2.Load<string>(memo+".txt?savelocation=playerprefs&tag=lootsInInventoryTXT");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=InventoryFull")) {
			GlobalData.InventoryFull = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=InventoryFull");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK_BONUS_EQUIP")) {
			GlobalData.PLAYER_ATTACK_BONUS_EQUIP = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK_BONUS_EQUIP");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=PLAYER_DEFENSE_BONUS_EQUIP")) {
			GlobalData.PLAYER_DEFENSE_BONUS_EQUIP = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_DEFENSE_BONUS_EQUIP");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=PLAYER_DAMAGES_TYPE")) {
			GlobalData.PLAYER_DAMAGES_TYPE = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_DAMAGES_TYPE");
		}
		
		// playerRange goes into LevelData, as in LoadPoint, but only when the tag exists.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=playerRange")) {
			LevelData.playerRange = ES2.LoadArray<int>(memo+".txt?savelocation=playerprefs&tag=playerRange");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK_BONUS_POISON")) {
			GlobalData.PLAYER_ATTACK_BONUS_POISON = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK_BONUS_POISON");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=GOLDPOUCH")) {
			GlobalData.GOLDPOUCH = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=GOLDPOUCH");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=FIRERESIST")) {
			GlobalData.FIRERESIST = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=FIRERESIST");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=vsELEMENTS")) {
			GlobalData.vsELEMENTS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=vsELEMENTS");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=allDOORS")) {
			GlobalData.allDOORS = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=allDOORS");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=seeTRAPS")) {
			GlobalData.seeTRAPS = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=seeTRAPS");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=usePOISON")) {
			GlobalData.usePOISON = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=usePOISON");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=CLOAKvsPOISON")) {
			GlobalData.CLOAKvsPOISON = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=CLOAKvsPOISON");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=Cursed")) {
			GlobalData.Cursed = ES2.LoadArray<bool>(memo+".txt?savelocation=playerprefs&tag=Cursed");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=listEpicX")) {
			GlobalData.listEpicX = ES2.LoadList<int>(memo+".txt?savelocation=playerprefs&tag=listEpicX");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=listEpicY")) {
			GlobalData.listEpicY = ES2.LoadList<int>(memo+".txt?savelocation=playerprefs&tag=listEpicY");
		}

		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_Vanish")) {
			GlobalData.POWER_Vanish = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Vanish");
		}

		// The per-class gender flags saved with the campaign override the profile's values, and
		// roguegender again fills THIEF_GENDER.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=warriorgender")) {
			GlobalData.WARRIOR_GENDER = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=warriorgender");
		} 
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=archergender")) {
			GlobalData.ARCHER_GENDER = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=archergender");
		} 
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=priestgender")) {
			GlobalData.PRIEST_GENDER = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=priestgender");
		} 
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=magegender")) {
			GlobalData.MAGE_GENDER = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=magegender");
		} 
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=roguegender")) {
			GlobalData.THIEF_GENDER = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=roguegender");
		} 
		
		// isOfficial is read without an Exists check in the middle of the optional tags, so a
		// campaign save point needs this tag as well.
		GlobalData.isOfficial = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=isOfficial");
		
		// The optional power flags follow, in the same set and order as LoadPoint's.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=PowerSpell")) {
			GlobalData.PowerSpell = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=PowerSpell");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=PowerSpellAttack")) {
			GlobalData.PowerSpellAttack = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=PowerSpellAttack");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_Reach")) {
			GlobalData.POWER_Reach = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Reach");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_Regen")) {
			GlobalData.POWER_Regen = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Regen");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_RegenRound")) {
			GlobalData.POWER_RegenRound = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=POWER_RegenRound");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_Shot")) {
			GlobalData.POWER_Shot = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Shot");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_WizardEye")) {
			GlobalData.POWER_WizardEye = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_WizardEye");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_FireMissile")) {
			GlobalData.POWER_FireMissile = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_FireMissile");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_Teleport")) {
			GlobalData.POWER_Teleport = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Teleport");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_BackStab")) {
			GlobalData.POWER_BackStab = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_BackStab");
		}
	}

	
	/// <summary>
	/// Restores a rogue-run save point from the fixed key "savepointROGUE". When nextRogueLevel is
	/// set, it skips the saved map, the player position and the current level index, keeping the
	/// character and the run's level list; otherwise it restores the floor exactly. It also reads
	/// rogue-only data: the level lists, zone and floor type, special reach flags, the boss flag
	/// and the poison round.
	/// </summary>
	public static void LoadPointRogue() {
		// There is no restart variant here; unlike the campaign loader, every call reads the same
		// key.
		string memo = "savepointROGUE";
		
		// The map layers are reloaded only when resuming the current floor; when moving to the
		// next floor, LevelData is left as it is.
		if(!GlobalData.nextRogueLevel) {
			// The saved layer text is converted into the four LevelData arrays before the dark and
			// full layers are replaced.
			GlobalData.dungeonLayersTXT = ES2.Load<string>(memo+".txt?savelocation=playerprefs&tag=Layers");
			LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
			LevelData.dataDarksLayer = ES2.Load2DArray<bool>(memo+".txt?savelocation=playerprefs&tag=dataDarksLayer");
			LevelData.dataFullLayer = ES2.Load2DArray<bool>(memo+".txt?savelocation=playerprefs&tag=dataFullLayer");
			if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=dataFullLife")) {
				LevelData.dataFullLife = ES2.Load2DArray<int>(memo+".txt?savelocation=playerprefs&tag=dataFullLife");
			}
		}
		
		// This is the same unguarded stat block as in LoadPoint and LoadPointCampaign.
		GlobalData.PLAYER_LIFE = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_LIFE");
		GlobalData.PLAYER_LIFEMAX = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_LIFEMAX");
		GlobalData.PLAYER_MANA = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_MANA");
		GlobalData.PLAYER_MANAMAX = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_MANAMAX");
		GlobalData.PLAYER_DEFENSE = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_DEFENSE");
		GlobalData.PLAYER_DEFENSE_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_DEFENSE_BONUS");
		GlobalData.PLAYER_DEFENSE_TOTAL = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_DEFENSE_TOTAL");
		GlobalData.PLAYER_ATTACK = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK");
		GlobalData.PLAYER_ATTACK_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK_BONUS");
		GlobalData.PLAYER_ATTACK_TOTAL = ES2.Load<float>(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK_TOTAL");
		GlobalData.MOB_ATTACK_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_ATTACK_BONUS");
		GlobalData.MOB_ATTACK_MALUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_ATTACK_MALUS");
		GlobalData.MOB_DEFENSE_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_DEFENSE_BONUS");
		GlobalData.MOB_DEFENSE_MALUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_DEFENSE_MALUS");
		GlobalData.PLAYER_LEVEL = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_LEVEL");
		GlobalData.PLAYER_XP = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_XP");
		GlobalData.PLAYER_XPTOLEVEL = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_XPTOLEVEL");
		GlobalData.PLAYER_XPSURPLUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_XPSURPLUS");
		GlobalData.spellTaken = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=spellTaken");
		GlobalData.chikenTaken = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=chikenTaken");
		GlobalData.manaTaken = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=manaTaken");
		GlobalData.PLAYER_GOLD = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_GOLD");
		GlobalData.PLAYER_PIETY = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_PIETY");
		GlobalData.PLAYER_LEVEL = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_LEVEL");
		GlobalData.PLAYER_ATTACK_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK_BONUS");
		GlobalData.PLAYER_DEFENSE_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_DEFENSE_BONUS");
		GlobalData.POISON_FORCE = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=POISON_FORCE");
		GlobalData.POISON_POWER = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=POISON_POWER");
		GlobalData.WEAKNESS_FORCE = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=WEAKNESS_FORCE");
		GlobalData.isPoisoned = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=isPoisoned");
		GlobalData.WallSpell = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=WallSpell");
		GlobalData.IceSpell = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=IceSpell");
		GlobalData.spellDamage = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=spellDamage");
		GlobalData.LifeBonus = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=LifeBonus");
		GlobalData.ManaBonus = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=ManaBonus");
		GlobalData.ResistPoison = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=ResistPoison");
		GlobalData.FirstStrike = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=FirstStrike");
		GlobalData.ResistWeakness = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=ResistWeakness");
		GlobalData.BonusEvasion = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusEvasion");
		GlobalData.BonusRestoreLife = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusRestoreLife");
		GlobalData.BonusPlant = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusPlant");
		GlobalData.BonusEarth = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusEarth");
		GlobalData.BonusWalls = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusWalls");
		GlobalData.BonusUndead = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusUndead");
		GlobalData.BonusLifeAfterFight = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusLifeAfterFight");
		GlobalData.BonusSpell = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusSpell");
		GlobalData.BonusDamages = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusDamages");
		GlobalData.ReflectDamages = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=ReflectDamages");
		GlobalData.BonusPoison = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusPoison");
		GlobalData.BonusEvade = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusEvade");
		GlobalData.BonusBlind = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=BonusBlind");
		GlobalData.BenedictionChosen = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=BenedictionChosen");
		GlobalData.religionChosen = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=religionChosen");
		GlobalData.MobDetected = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=MobDetected");
		GlobalData.inReligion = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=inReligion");
		GlobalData.Religious = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=Religious");
		GlobalData.MOB_ATTACK = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_ATTACK");
		GlobalData.MOB_ATTACK_TOTAL = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_ATTACK_TOTAL");
		GlobalData.MOB_ATTACK_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_ATTACK_BONUS");
		GlobalData.MOB_ATTACK_MALUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_ATTACK_MALUS");
		GlobalData.MOB_DEFENSE = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_DEFENSE");
		GlobalData.MOB_DEFENSE_BONUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_DEFENSE_BONUS");
		GlobalData.MOB_DEFENSE_TOTAL = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_DEFENSE_TOTAL");
		GlobalData.MOB_DEFENSE_MALUS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=MOB_DEFENSE_MALUS");
		GlobalData.buyItem1 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=buyItem1");
		GlobalData.buyItem2 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=buyItem2");
		GlobalData.buyItem3 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=buyItem3");
		GlobalData.buyItem4 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=buyItem4");
		GlobalData.deity1Bene1 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=deity1Bene1");
		GlobalData.deity1Bene2 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=deity1Bene2");
		GlobalData.deity2Bene1 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=deity2Bene1");
		GlobalData.deity2Bene2 = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=deity2Bene2");
		
		GlobalData.isOnFire = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=isOnFire");
		GlobalData.doorsKey = ES2.LoadArray<int>(memo+".txt?savelocation=playerprefs&tag=doorsKey");
		GlobalData.activePower = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=activePower");
		GlobalData.saveLeft = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=saveLeft");
		GlobalData.setDiceChosen = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=setDiceChosen");
		GlobalData.activePower = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=activePower");
		// The position is restored only when resuming the same floor.
		if(!GlobalData.nextRogueLevel) {
			GlobalData.PlayerPosX = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=playerPosX");
			GlobalData.PlayerPosY = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=playerPosY");
		}
		// Class data come from the save point and overwrite the profile's values, as in the
		// campaign loader.
		GlobalData.PLAYER_CLASSNUM = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_CLASSNUM");
		GlobalData.PLAYER_CLASS = ES2.Load<string>(memo+".txt?savelocation=playerprefs&tag=PLAYER_CLASS");
		GlobalData.PLAYER_GENDER = ES2.Load<string>(memo+".txt?savelocation=playerprefs&tag=PLAYER_GENDER");
		// Only this loader reads RogueName, and it does so without an Exists check.
		GlobalData.RogueName = ES2.Load<string>(memo+".txt?savelocation=playerprefs&tag=RogueName");
		GlobalData.RogueBonusAttack = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=RogueBonusAttack");
		GlobalData.RogueBonusDefense = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=RogueBonusDefense");

		GlobalData.POWER_Antidote = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Antidote");
		GlobalData.POWER_Vaccine = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Vaccine");
		GlobalData.POWER_DivineLight = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_DivineLight");
		// VOID from the save point wins over the profile flag, as in the campaign loader.
		GlobalData.VOID = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=VOID");
		GlobalData.AltPower = ES2.LoadArray<int>(memo+".txt?savelocation=playerprefs&tag=AltPower");
		GlobalData.activeAltPower = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=activeAltPower");
		
		// The run's level list, level types and floor types are optional lists. LoadList replaces
		// each list whole, so the run's layout matches the save.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=levelsRogue")) {
			GlobalData.levelsRogue = ES2.LoadList<int>(memo+".txt?savelocation=playerprefs&tag=levelsRogue");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=typeLevelsRogue")) {
			GlobalData.typeLevelsRogue = ES2.LoadList<int>(memo+".txt?savelocation=playerprefs&tag=typeLevelsRogue");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=floorTypeRogue")) {
			GlobalData.floorTypeRogue = ES2.LoadList<string>(memo+".txt?savelocation=playerprefs&tag=floorTypeRogue");
		}
		
		// actualRogueLevel is restored only when resuming, so on the next-level path the index
		// already in memory is kept.
		if(!GlobalData.nextRogueLevel) {
			if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=actualRogueLevel")) {
				GlobalData.actualRogueLevel = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=actualRogueLevel");
			}
		}
		
		// DUNGEON_ZONE and the DUNGEON_ALTFLOOR string are read only by this loader; the mini and
		// base zones are also read by the campaign loader.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=DUNGEON_ZONE")) {
			GlobalData.DUNGEON_ZONE = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=DUNGEON_ZONE");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=DUNGEON_ALTFLOOR")) {
			GlobalData.DUNGEON_ALTFLOOR = ES2.Load<string>(memo+".txt?savelocation=playerprefs&tag=DUNGEON_ALTFLOOR");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=DUNGEON_MINIZONE")) {
			GlobalData.DUNGEON_MINIZONE = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=DUNGEON_MINIZONE");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=DUNGEON_BASEZONE")) {
			GlobalData.DUNGEON_BASEZONE = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=DUNGEON_BASEZONE");
		}
		
		// These rogue-specific discovery fields are kept apart from the campaign and plain
		// save-point ones.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=wizardEyeLocRogue")) {
			GlobalData.wizardEyeLocRogue = ES2.LoadList<string>(memo+".txt?savelocation=playerprefs&tag=wizardEyeLocRogue");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=KnownPotionsRogue")) {
			GlobalData.KnownPotionsRogue = ES2.LoadArray<bool>(memo+".txt?savelocation=playerprefs&tag=KnownPotionsRogue");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=KnownScrollsRogue")) {
			GlobalData.KnownScrollsRogue = ES2.LoadArray<bool>(memo+".txt?savelocation=playerprefs&tag=KnownScrollsRogue");
		}
		
		// The kills so far count in the score at the end of the run.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=statMobKilled")) {
			GlobalData.statMobKilled = ES2.LoadArray<int>(memo+".txt?savelocation=playerprefs&tag=statMobKilled");
		}
		
		
		// The equipment, inventory and effect tags are optional here, as in the campaign loader.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=weaponEquiped")) {
			GlobalData.weaponEquiped = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=weaponEquiped");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=armorEquiped")) {
			GlobalData.armorEquiped = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=armorEquiped");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=accessoryEquiped")) {
			GlobalData.accessoryEquiped = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=accessoryEquiped");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=weaponCharge")) {
			GlobalData.weaponCharge = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=weaponCharge");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=armorCharge")) {
			GlobalData.armorCharge = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=armorCharge");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=accessoryCharge")) {
			GlobalData.accessoryCharge = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=accessoryCharge");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=weaponPower")) {
			GlobalData.weaponPower = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=weaponPower");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=armorPower")) {
			GlobalData.armorPower = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=armorPower");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=accessoryPower")) {
			GlobalData.accessoryPower = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=accessoryPower");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=lootsInInventoryTXT")) {
			GlobalData.lootsInInventoryTXT = ES2.Load<string>(memo+".txt?savelocation=playerprefs&tag=lootsInInventoryTXT");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=InventoryFull")) {
			GlobalData.InventoryFull = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=InventoryFull");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK_BONUS_EQUIP")) {
			GlobalData.PLAYER_ATTACK_BONUS_EQUIP = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK_BONUS_EQUIP");
		}

		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=PLAYER_DEFENSE_BONUS_EQUIP")) {
			GlobalData.PLAYER_DEFENSE_BONUS_EQUIP = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_DEFENSE_BONUS_EQUIP");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=PLAYER_DAMAGES_TYPE")) {
			GlobalData.PLAYER_DAMAGES_TYPE = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_DAMAGES_TYPE");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=playerRange")) {
			LevelData.playerRange = ES2.LoadArray<int>(memo+".txt?savelocation=playerprefs&tag=playerRange");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK_BONUS_POISON")) {
			GlobalData.PLAYER_ATTACK_BONUS_POISON = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=PLAYER_ATTACK_BONUS_POISON");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=GOLDPOUCH")) {
			GlobalData.GOLDPOUCH = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=GOLDPOUCH");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=FIRERESIST")) {
			GlobalData.FIRERESIST = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=FIRERESIST");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=vsELEMENTS")) {
			GlobalData.vsELEMENTS = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=vsELEMENTS");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=allDOORS")) {
			GlobalData.allDOORS = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=allDOORS");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=seeTRAPS")) {
			GlobalData.seeTRAPS = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=seeTRAPS");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=usePOISON")) {
			GlobalData.usePOISON = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=usePOISON");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=CLOAKvsPOISON")) {
			GlobalData.CLOAKvsPOISON = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=CLOAKvsPOISON");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=Cursed")) {
			GlobalData.Cursed = ES2.LoadArray<bool>(memo+".txt?savelocation=playerprefs&tag=Cursed");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=listEpicX")) {
			GlobalData.listEpicX = ES2.LoadList<int>(memo+".txt?savelocation=playerprefs&tag=listEpicX");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=listEpicY")) {
			GlobalData.listEpicY = ES2.LoadList<int>(memo+".txt?savelocation=playerprefs&tag=listEpicY");
		}

		// Rogue-only progress follows, all optional: reachSpecialROGUE as a bool array, and
		// passedBOSSLEVEL and notNewZone as bools.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=reachSpecialROGUE")) {
			GlobalData.reachSpecialROGUE = ES2.LoadArray<bool>(memo+".txt?savelocation=playerprefs&tag=reachSpecialROGUE");
		}

		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=passedBOSSLEVEL")) {
			GlobalData.passedBOSSLEVEL = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=passedBOSSLEVEL");
		}

		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=notNewZone")) {
			GlobalData.notNewZone = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=notNewZone");
		}

		// Only rogue runs restore POISON_ROUND; the other loaders leave it at whatever value it
		// holds.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POISON_ROUND")) {
			GlobalData.POISON_ROUND = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=POISON_ROUND");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_Vanish")) {
			GlobalData.POWER_Vanish = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Vanish");
		}
		
		// The gender flags from the save point override the profile's values, as in the campaign
		// loader.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=warriorgender")) {
			GlobalData.WARRIOR_GENDER = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=warriorgender");
		} 
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=archergender")) {
			GlobalData.ARCHER_GENDER = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=archergender");
		} 
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=priestgender")) {
			GlobalData.PRIEST_GENDER = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=priestgender");
		} 
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=magegender")) {
			GlobalData.MAGE_GENDER = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=magegender");
		} 
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=roguegender")) {
			GlobalData.THIEF_GENDER = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=roguegender");
		} 
		
		// The optional power flags follow, in the same set as the other two save-point loaders.
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=PowerSpell")) {
			GlobalData.PowerSpell = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=PowerSpell");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=PowerSpellAttack")) {
			GlobalData.PowerSpellAttack = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=PowerSpellAttack");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_Reach")) {
			GlobalData.POWER_Reach = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Reach");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_Regen")) {
			GlobalData.POWER_Regen = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Regen");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_RegenRound")) {
			GlobalData.POWER_RegenRound = ES2.Load<int>(memo+".txt?savelocation=playerprefs&tag=POWER_RegenRound");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_Shot")) {
			GlobalData.POWER_Shot = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Shot");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_WizardEye")) {
			GlobalData.POWER_WizardEye = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_WizardEye");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_FireMissile")) {
			GlobalData.POWER_FireMissile = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_FireMissile");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_Teleport")) {
			GlobalData.POWER_Teleport = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_Teleport");
		}
		
		if (ES2.Exists(memo+".txt?savelocation=playerprefs&tag=POWER_BackStab")) {
			GlobalData.POWER_BackStab = ES2.Load<bool>(memo+".txt?savelocation=playerprefs&tag=POWER_BackStab");
		}
	}

	

	
	/// <summary>
	/// Sets up a guest profile in PlayerPrefs. It resets several fields to defaults, then for each
	/// core profile tag either loads the stored value or, if none exists, writes the current value
	/// so that later calls find it. Every key uses savelocation=playerprefs, which keeps this
	/// profile apart from the file-based one LoadPlayerPrefs reads. The list, dice, score and
	/// option tags at the end are only loaded, never written.
	/// </summary>
	public static void FirstLoadPlayerPrefs() {
		// Sets the first four entries to 1, so LevelReached must already have at least four
		// elements; any further entries keep their values.
		for(int i=0; i<4; i++){
			GlobalData.LevelReached[i] = 1;
		}

		// Every key below starts from "Guest.txt" until a stored name is loaded; the id and
		// password get the same literal so a first run writes them as defaults.
		GlobalData.PLAYER_NAME = "Guest";
		GlobalData.PLAYER_ID = "Guest";
		GlobalData.PLAYER_PASSWORD = "Guest";
		GlobalData.LevelsCreated = 0;
		
		
		// Load or write: an existing entry replaces LevelReached whole; otherwise the array, with
		// its first four entries set to 1, is written, so the next call takes the load branch.
		if (ES2.Exists(GlobalData.PLAYER_NAME+".txt?savelocation=playerprefs&tag=levelreached")) {
			GlobalData.LevelReached = ES2.LoadArray<int>(GlobalData.PLAYER_NAME+".txt?savelocation=playerprefs&tag=levelreached");
		} else {
			ES2.Save(GlobalData.LevelReached, GlobalData.PLAYER_NAME+".txt?savelocation=playerprefs&tag=levelreached");
		}

		// ClassUnlocked gets index 0 set to true and indices 1 to 4 set to false, in memory only.
		// This method never loads or saves ClassUnlocked, so only a later load such as
		// LoadPlayerPrefs replaces these values. The array needs at least five elements.
		GlobalData.ClassUnlocked[0] = true;
		for(int i=1; i<5; i++){
			GlobalData.ClassUnlocked[i] = false;
		}
		
		// The key is built from "Guest", but a stored name replaces PLAYER_NAME, and every key
		// after this uses the new value: with "Hero" stored here, the next lookup is
		// "Hero.txt?savelocation=playerprefs&tag=playerid". The levelreached entry above is always
		// read under the guest key.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=playername")) {
			GlobalData.PLAYER_NAME = ES2.Load<string> (GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=playername");
		} else {
			ES2.Save (GlobalData.PLAYER_NAME, GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=playername");
		}
		
		// If the entry is missing, the id, which is "Guest" at this point, is written under the
		// current name's key.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=playerid")) {
			GlobalData.PLAYER_ID = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=playerid");
		} else {
			ES2.Save (GlobalData.PLAYER_ID, GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=playerid");
		}

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=playerpassword")) {
			GlobalData.PLAYER_PASSWORD = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=playerpassword");
		} else {
			ES2.Save (GlobalData.PLAYER_PASSWORD, GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=playerpassword");
		}

		// LevelsCreated starts at 0 and is written as 0 when no entry exists yet.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=LevelsCreated")) {
			GlobalData.LevelsCreated = ES2.Load<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=LevelsCreated");
		} else {
			ES2.Save (GlobalData.LevelsCreated, GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=LevelsCreated");
		}
		
		// The slot names and descriptions follow the same pattern; a missing entry is written with
		// whatever the field holds at this point.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot1Name")) {
			GlobalData.slot1Name = ES2.Load<string> (GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot1Name");
		} else {
			ES2.Save (GlobalData.slot1Name, GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot1Name");
		}

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot1Description")) {
			GlobalData.slot1Description = ES2.Load<string> (GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot1Description");
		} else {
			ES2.Save (GlobalData.slot1Description, GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot1Description");
		}

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot2Name")) {
			GlobalData.slot2Name = ES2.Load<string> (GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot2Name");
		} else {
			ES2.Save (GlobalData.slot2Name, GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot2Name");
		}
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot2Description")) {
			GlobalData.slot2Description = ES2.Load<string> (GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot2Description");
		} else {
			ES2.Save (GlobalData.slot2Description, GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot2Description");
		}

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot3Name")) {
			GlobalData.slot3Name = ES2.Load<string> (GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot3Name");
		} else {
			ES2.Save (GlobalData.slot3Name, GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot3Name");
		}
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot3Description")) {
			GlobalData.slot3Description = ES2.Load<string> (GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot3Description");
		} else {
			ES2.Save (GlobalData.slot3Description, GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot3Description");
		}

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot4Name")) {
			GlobalData.slot4Name = ES2.Load<string> (GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot4Name");
		} else {
			ES2.Save (GlobalData.slot4Name, GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot4Name");
		}
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot4Description")) {
			GlobalData.slot4Description = ES2.Load<string> (GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot4Description");
		} else {
			ES2.Save (GlobalData.slot4Description, GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=slot4Description");
		}

		// The class and gender tags use the same lower-case names as in the file profile, but in
		// PlayerPrefs; a missing entry is written with the current in-memory value.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=playerclassnum")) {
			GlobalData.PLAYER_CLASSNUM = ES2.Load<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=playerclassnum");
		} else {
			ES2.Save (GlobalData.PLAYER_CLASSNUM, GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=playerclassnum");
		}
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=playerclass")) {
			GlobalData.PLAYER_CLASS = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=playerclass");
		} else {
			ES2.Save (GlobalData.PLAYER_CLASS, GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=playerclass");
		}

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=playergender")) {
			GlobalData.PLAYER_GENDER = ES2.Load<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=playergender");
		} else {
			ES2.Save (GlobalData.PLAYER_GENDER, GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=playergender");
		}

		// The gender flags follow per class, with roguegender again mapped to THIEF_GENDER.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=warriorgender")) {
			GlobalData.WARRIOR_GENDER = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=warriorgender");
		} else {
			ES2.Save (GlobalData.WARRIOR_GENDER, GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=warriorgender");
		}
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=archergender")) {
			GlobalData.ARCHER_GENDER = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=archergender");
		} else {
			ES2.Save (GlobalData.ARCHER_GENDER, GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=archergender");
		}
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=priestgender")) {
			GlobalData.PRIEST_GENDER = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=priestgender");
		} else {
			ES2.Save (GlobalData.PRIEST_GENDER, GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=priestgender");
		}
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=magegender")) {
			GlobalData.MAGE_GENDER = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=magegender");
		} else {
			ES2.Save (GlobalData.MAGE_GENDER, GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=magegender");
		}
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=roguegender")) {
			GlobalData.THIEF_GENDER = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=roguegender");
		} else {
			ES2.Save (GlobalData.THIEF_GENDER, GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=roguegender");
		}


		
		// From here on entries are only loaded. Nothing is written when a tag is missing, so these
		// fields keep their current values and no key is created.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListLastPlayed")) {
			GlobalData.ListLastPlayed = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListLastPlayed");
		}
		// The five ListDungeonTXT elements, indices 0 to 4, are filled one at a time, so the outer
		// array must already hold five entries.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListDungeonTXT0")) {
			GlobalData.ListDungeonTXT[0] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListDungeonTXT0");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListDungeonTXT1")) {
			GlobalData.ListDungeonTXT[1] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListDungeonTXT1");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListDungeonTXT2")) {
			GlobalData.ListDungeonTXT[2] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListDungeonTXT2");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListDungeonTXT3")) {
			GlobalData.ListDungeonTXT[3] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListDungeonTXT3");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListDungeonTXT4")) {
			GlobalData.ListDungeonTXT[4] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListDungeonTXT4");
		}
		

		// ListName elements 0 to 4 follow the same pattern.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListName0")) {
			GlobalData.ListName[0] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListName0");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListName1")) {
			GlobalData.ListName[1] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListName1");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListName2")) {
			GlobalData.ListName[2] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListName2");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListName3")) {
			GlobalData.ListName[3] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListName3");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListName4")) {
			GlobalData.ListName[4] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListName4");
		}


		// The ListSize int lists follow the same pattern.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListSize0")) {
			GlobalData.ListSize[0] = ES2.LoadList<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListSize0");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListSize1")) {
			GlobalData.ListSize[1] = ES2.LoadList<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListSize1");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListSize2")) {
			GlobalData.ListSize[2] = ES2.LoadList<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListSize2");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListSize3")) {
			GlobalData.ListSize[3] = ES2.LoadList<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListSize3");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListSize4")) {
			GlobalData.ListSize[4] = ES2.LoadList<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListSize4");
		}


		// The ListTier int lists follow the same pattern.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListTier0")) {
			GlobalData.ListTier[0] = ES2.LoadList<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListTier0");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListTier1")) {
			GlobalData.ListTier[1] = ES2.LoadList<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListTier1");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListTier2")) {
			GlobalData.ListTier[2] = ES2.LoadList<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListTier2");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListTier3")) {
			GlobalData.ListTier[3] = ES2.LoadList<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListTier3");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListTier4")) {
			GlobalData.ListTier[4] = ES2.LoadList<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListTier4");
		}


		// The ListCode string lists follow the same pattern.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListCode0")) {
			GlobalData.ListCode[0] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListCode0");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListCode1")) {
			GlobalData.ListCode[1] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListCode1");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListCode2")) {
			GlobalData.ListCode[2] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListCode2");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListCode3")) {
			GlobalData.ListCode[3] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListCode3");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListCode4")) {
			GlobalData.ListCode[4] = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListCode4");
		}


		// The texture lists are loaded from PlayerPrefs, and each element replaces a whole list.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListTexture0")) {
			GlobalData.ListTexture[0] = ES2.LoadList<Texture2D>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListTexture0");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListTexture1")) {
			GlobalData.ListTexture[1] = ES2.LoadList<Texture2D>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListTexture1");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListTexture2")) {
			GlobalData.ListTexture[2] = ES2.LoadList<Texture2D>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListTexture2");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListTexture3")) {
			GlobalData.ListTexture[3] = ES2.LoadList<Texture2D>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListTexture3");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListTexture4")) {
			GlobalData.ListTexture[4] = ES2.LoadList<Texture2D>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListTexture4");
		}


		// The dice data (owned ids, new flags and the 2D dice set) are loaded as in
		// LoadPlayerPrefs, but from PlayerPrefs.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ownedDice")) {
			GlobalData.ownedDice = ES2.LoadArray<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ownedDice");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ownedNew")) {
			GlobalData.ownedNew = ES2.LoadArray<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ownedNew");
		} 

		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=playerDiceSet")) {
			GlobalData.playerDiceSet = ES2.Load2DArray<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=playerDiceSet");
		} 
		
		// The volumes are read as floats and keep their current values when absent.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=SoundVolume")) {
			GlobalData.SoundVolume = ES2.Load<float>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=SoundVolume");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=MusicVolume")) {
			GlobalData.MusicVolume = ES2.Load<float>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=MusicVolume");
		} 
		
		// These are the mode switches; the VOID value loaded here can later be overwritten by a
		// campaign or rogue save point.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=VOID")) {
			GlobalData.VOID = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=VOID");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=VOID_ENABLED")) {
			GlobalData.VOID_ENABLED = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=VOID_ENABLED");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=PUZZLE_ENABLED")) {
			GlobalData.PUZZLE_ENABLED = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=PUZZLE_ENABLED");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ROGUE_ENABLED")) {
			GlobalData.ROGUE_ENABLED = ES2.Load<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ROGUE_ENABLED");
		} 
		
		
		// The score lists replace the existing lists whole when present.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListScoreClassic")) {
			GlobalData.ListScoreClassic = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListScoreClassic");
		} 
		
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListScoreVoid")) {
			GlobalData.ListScoreVoid = ES2.LoadList<string>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=ListScoreVoid");
		} 

		// firstTimeHelp replaces the existing array whole, so its length follows the save.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=firstTimeHelp")) {
			GlobalData.firstTimeHelp = ES2.LoadArray<bool>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=firstTimeHelp");
		} 

		// PLAYER_PITCH is the last tag read. Achievements, save-point flags, display options and
		// the other profile tags that LoadPlayerPrefs reads are not touched here.
		if (ES2.Exists(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=PLAYER_PITCH")) {
			GlobalData.PLAYER_PITCH = ES2.Load<int>(GlobalData.PLAYER_NAME + ".txt?savelocation=playerprefs&tag=PLAYER_PITCH");
		} 
	}
}
