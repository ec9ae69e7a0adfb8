/*
 * Part of the campaign board manager: it resets per-level state, rolls random monster attributes,
 * tints sprites by rarity, switches scenes and builds small UI displays. ZeroAll and MiniInit
 * reallocate the 36×32 grids and reset combat modifiers and counters held in this class and in the
 * static GlobalData and LevelData. The randomType, randomRank and randomLevel methods each turn
 * one roll of 1–100, or the value passed in, into a type, rank or level. TestRarity then maps the
 * level and zone to a rarity that ColorRarity paints on the monster. The scene methods set
 * GlobalData flags, save where needed and then call Application.LoadLevel, so the flags must be
 * set before the load.
 */
using UnityEngine;
using DataModel;
using Pathfinding.Serialization.JsonFx;

public partial class GameManagerCAMPAIGN : MonoBehaviour
{
	void BringBackMobs ()
	{
		// Only the depth changes: x and y are kept and z is recomputed from each monster's grid
		// cell, which puts every monster back at its normal draw depth.
		var X = 0f;
		var Y = 0f;
		for (int iA = 0; iA < listMonsters.Count; iA++) {
			X = listMonsters [iA].mob.transform.position.x;
			Y = listMonsters [iA].mob.transform.position.y;
			listMonsters [iA].mob.transform.position = new Vector3 (X, Y, GlobalData.calcZ (listMonsters [iA].locX, listMonsters [iA].locY));
		}
		// The sound and ResetPower run once after the loop, even when the list is empty.
		AudioController.Play ("PowerSpell");
		ResetPower ();
	}
	void BringBackHidden ()
	{
		var X = 0f;
		var Y = 0f;
		for (int iA = 0; iA < listHidden.Count; iA++) {
			// Entries whose object is null are skipped; the others get their depth back and are
			// then hidden.
			if (listHidden [iA].obj != null) {
				X = listHidden [iA].obj.transform.position.x;
				Y = listHidden [iA].obj.transform.position.y;
				listHidden [iA].obj.transform.position = new Vector3 (X, Y, GlobalData.calcZ (listHidden [iA].locX, listHidden [iA].locY));
				listHidden [iA].obj.SetActive (false);
			}
		}
		AudioController.Play ("PowerSpell");
		ResetPower ();
	}
	void BringBackItems ()
	{
		var X = 0f;
		var Y = 0f;
		for (int iA = 0; iA < listItems.Count; iA++) {
			// Items keep their active state; only z is restored from the grid cell, and null
			// objects are skipped.
			if (listItems [iA].obj != null) {
				X = listItems [iA].obj.transform.position.x;
				Y = listItems [iA].obj.transform.position.y;
				listItems [iA].obj.transform.position = new Vector3 (X, Y, GlobalData.calcZ (listItems [iA].locX, listItems [iA].locY));
			}
		}
		AudioController.Play ("PowerSpell");
		ResetPower ();
	}
	void ZeroAll ()
	{
		// Empties the path and monster lists and gives every layer a fresh grid, so no object or
		// data from the previous board survives.
		aPathX.Clear ();
		aPathY.Clear ();
		aDir.Clear ();
		aMobX.Clear ();
		aMobY.Clear ();
		listMonsters.Clear ();
		listHidden.Clear ();
		listItems.Clear ();
		// The 36×32 size matches the largest dungeon, 36 columns by 32 rows, that MiniInit sets
		// for DUNGEON_SIZE 3. The floor grid is one larger in each dimension.
		tilesLayer = new GameObject[36, 32];
		floorLayer = new GameObject[37, 33];
		objectsLayer = new GameObject[36, 32];
		darksLayer = new GameObject[36, 32];
		LevelData.dataTilesLayer = new bool[36, 32];
		LevelData.dataSpecialTilesLayer = new int[36, 32];
		LevelData.dataRandomLayer = new bool[36, 32];
		LevelData.dataObjectsLayer = new string[36, 32];
		LevelData.dataDarksLayer = new bool[36, 32];
		LevelData.dataFullLayer = new bool[36, 32];
		LevelData.levelColumns = null;
		LevelData.levelRows = null;
		LevelData.indexValues = null;

		// All combat modifiers go back to neutral: flags false, bonuses zero, and new zero-filled
		// five-slot per-type arrays.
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
	}
	private void MiniInit ()
	{
		// MiniInit reallocates many of the same grids as ZeroAll, but not dataRandomLayer or
		// floorLayer, and it also creates hiddenObjectsLayer.
		SpellSelected = GameObject.Find ("SpellSelected");
		humanHand.SetActive (false);
		monsterHand.SetActive (false);
		dice [4].SetActive (false);
		// Dice 2 and 3 are hidden and moved to the position and rotation of dice 7 and 8, the J+5
		// entries.
		for (int J = 2; J < 4; J++) {
			dice [J].SetActive (false);
			dice [J].transform.position = dice [J + 5].transform.position;
			dice [J].transform.rotation = dice [J + 5].transform.rotation;
		}
		// With the dice roll display off, the click prompt, the player shadows and dice 0 and 1
		// are hidden as well.
		if (GlobalData.showdiceroll == false) {
			ClickDice.SetActive (false);
			playerShadow1.SetActive (false);
			playerShadow2.SetActive (false);
			dice [0].SetActive (false);
			dice [1].SetActive (false);
		}
		diceBar.SetActive (false);
		UIManagerCAMPAIGN.inFight = false;
		firstHit = true;
		cantRun = false;
		inFight = false;
		cantHitKey = false;
		attackResolved = true;
		activeMobRarity = 0;
		numiPlayerOnBar = new int[] {
			0,
			7,
			4,
			6,
			1,
			9,
			2,
			3,
			5,
			8
		};
		teleportCoord = new int[6, 2];
		GlobalData.isOnFire = 0;
		GlobalData.doorsKey = new int[3];
		LevelData.dataTilesLayer = new bool[36, 32];
		LevelData.dataObjectsLayer = new string[36, 32];
		LevelData.dataDarksLayer = new bool[36, 32];
		LevelData.dataFullLayer = new bool[36, 32];
		LevelData.dataSpecialTilesLayer = new int[36, 32];
		tilesLayer = new GameObject[36, 32];
		objectsLayer = new GameObject[36, 32];
		hiddenObjectsLayer = new GameObject[36, 32];
		darksLayer = new GameObject[36, 32];
		// The monster stat tables are 10 rows by BOSSLEVEL columns, so BOSSLEVEL must be set
		// before this runs.
		LevelData.mobHP = new int[10, GlobalData.BOSSLEVEL];
		LevelData.mobATT = new int[10, GlobalData.BOSSLEVEL];
		LevelData.mobDEF = new int[10, GlobalData.BOSSLEVEL];
		GlobalData.MOB_ATTACK = 1;
		GlobalData.MOB_ATTACK_TOTAL = 1;
		GlobalData.MOB_ATTACK_BONUS = 0;
		GlobalData.MOB_ATTACK_MALUS = 0;
		GlobalData.MOB_DEFENSE = 1;
		GlobalData.MOB_DEFENSE_BONUS = 0;
		GlobalData.MOB_DEFENSE_TOTAL = 1;
		GlobalData.MOB_DEFENSE_MALUS = 0;
		world = new World (36, 32, 1);
		// Any gender value other than these two leaves sex as it was.
		if (GlobalData.PLAYER_GENDER == "Female") {
			sex = "f";
		} else if (GlobalData.PLAYER_GENDER == "Male") {
			sex = "";
		}
		// Class number 4 gets 6 poison rounds; every other class gets 12.
		if (GlobalData.PLAYER_CLASSNUM == 4) {
			GlobalData.NbRoundPoison = 6;
		} else {
			GlobalData.NbRoundPoison = 12;
		}
		// Board size follows DUNGEON_SIZE: 1 gives 16×12, 2 gives 26×22 and 3 gives 36×32
		// (columns×rows). Any other value leaves ROWS and COLUMNS unchanged.
		if (GlobalData.DUNGEON_SIZE == 1) {
			GlobalData.ROWS = 12;
			GlobalData.COLUMNS = 16;
		} else if (GlobalData.DUNGEON_SIZE == 2) {
			GlobalData.ROWS = 22;
			GlobalData.COLUMNS = 26;
		} else if (GlobalData.DUNGEON_SIZE == 3) {
			GlobalData.ROWS = 32;
			GlobalData.COLUMNS = 36;
		}
	}
	private void TestRarity (GameObject Mobinou, int moblevel)
	{
		// 3 is the default, and it stays when DUNGEON_MINIZONE is outside 1–5. Each case tests the
		// boss level first and then falling multiples of quart, so the first threshold reached
		// decides. Example in zone 1 with DRAGON 0 and VOID false: a level of at least quart*4
		// gives 1, anything lower gives 0.
		mobRarity = 3;
		switch (GlobalData.DUNGEON_MINIZONE) {
		//mobRarity : 0 = 1 étoile / 1 = 2 étoiles / 2 = 3 étoiles / 3 = 4 étoiles (mage) ou 5 étoiles (dragon ou démon)
		case 1:
			if (GlobalData.DRAGON == 0 & GlobalData.VOID == false) {
				if (moblevel >= GlobalData.BOSSLEVEL) {
					mobRarity = 1;
				} else if (moblevel >= quart * 4) {
					mobRarity = 1;
				} else {
					mobRarity = 0;
				}
			} else if (GlobalData.VOID == false) {
				if (moblevel >= GlobalData.BOSSLEVEL) {
					mobRarity = 2;
				} else if (moblevel >= quart * 4) {
					mobRarity = 2;
				} else if (moblevel >= quart * 2) {
					mobRarity = 1;
				} else {
					mobRarity = 0;
				}
			} else if (GlobalData.DRAGON == 0 & GlobalData.VOID == true) {
				if (moblevel >= GlobalData.BOSSLEVEL) {
					mobRarity = 2;
				} else if (moblevel >= quart * 4) {
					mobRarity = 2;
				} else {
					mobRarity = 1;
				}
			} else {
				if (moblevel >= GlobalData.BOSSLEVEL) {
					mobRarity = 3;
				} else if (moblevel >= quart * 3) {
					mobRarity = 2;
				} else {
					mobRarity = 1;
				}
			}
			break;
		case 2:
			if (GlobalData.DRAGON == 0 & GlobalData.VOID == false) {
				if (moblevel >= GlobalData.BOSSLEVEL) {
					mobRarity = 2;
				} else if (moblevel >= quart * 3) {
					mobRarity = 1;
				} else {
					mobRarity = 0;
				}
			} else if (GlobalData.VOID == false) {
				if (moblevel >= GlobalData.BOSSLEVEL) {
					mobRarity = 2;
				} else if (moblevel >= quart * 3) {
					mobRarity = 2;
				} else if (moblevel >= quart * 2) {
					mobRarity = 1;
				} else {
					mobRarity = 0;
				}
			} else if (GlobalData.DRAGON == 0 & GlobalData.VOID == true) {
				if (moblevel >= GlobalData.BOSSLEVEL) {
					mobRarity = 2;
				} else if (moblevel >= quart * 3) {
					mobRarity = 2;
				} else {
					mobRarity = 1;
				}
			} else {
				if (moblevel >= GlobalData.BOSSLEVEL) {
					mobRarity = 3;
				} else if (moblevel >= quart * 4) {
					mobRarity = 3;
				} else if (moblevel >= quart * 2) {
					mobRarity = 2;
				} else {
					mobRarity = 1;
				}
			}
			break;
		case 3:
			if (GlobalData.DRAGON == 0 & GlobalData.VOID == false) {
				if (moblevel >= GlobalData.BOSSLEVEL) {
					mobRarity = 2;
				} else if (moblevel >= quart * 4) {
					mobRarity = 2;
				} else if (moblevel >= quart * 2) {
					mobRarity = 1;
				} else {
					mobRarity = 0;
				}
			} else if (GlobalData.VOID == false) {
				if (moblevel >= GlobalData.BOSSLEVEL) {
					mobRarity = 3;
				} else if (moblevel >= quart * 2) {
					mobRarity = 2;
				} else {
					mobRarity = 1;
				}
			} else if (GlobalData.DRAGON == 0 & GlobalData.VOID == true) {
				if (moblevel >= GlobalData.BOSSLEVEL) {
					mobRarity = 3;
				} else if (moblevel >= quart * 2) {
					mobRarity = 2;
				} else {
					mobRarity = 1;
				}
			} else {
				if (moblevel >= GlobalData.BOSSLEVEL) {
					mobRarity = 3;
				} else if (moblevel >= quart * 3) {
					mobRarity = 3;
				} else if (moblevel >= quart * 2) {
					mobRarity = 2;
				} else {
					mobRarity = 1;
				}
			}
			break;
		case 4:
			if (GlobalData.DRAGON == 0 & GlobalData.VOID == false) {
				if (moblevel >= GlobalData.BOSSLEVEL) {
					mobRarity = 3;
				} else if (moblevel >= quart * 3) {
					mobRarity = 2;
				} else if (moblevel >= quart * 2) {
					mobRarity = 1;
				} else {
					mobRarity = 0;
				}
			} else if (GlobalData.VOID == false) {
				if (moblevel >= GlobalData.BOSSLEVEL) {
					mobRarity = 3;
				} else if (moblevel >= quart * 4) {
					mobRarity = 3;
				} else if (moblevel >= quart * 2) {
					mobRarity = 2;
				} else {
					mobRarity = 1;
				}
			} else if (GlobalData.DRAGON == 0 & GlobalData.VOID == true) {
				if (moblevel >= GlobalData.BOSSLEVEL) {
					mobRarity = 3;
				} else if (moblevel >= quart * 4) {
					mobRarity = 3;
				} else if (moblevel >= quart * 2) {
					mobRarity = 2;
				} else {
					mobRarity = 1;
				}
			} else {
				if (moblevel >= GlobalData.BOSSLEVEL) {
					mobRarity = 3;
				} else if (moblevel >= quart * 2) {
					mobRarity = 3;
				} else {
					mobRarity = 2;
				}
			}
			break;
		case 5:
			if (GlobalData.DRAGON == 0 & GlobalData.VOID == false) {
				if (moblevel >= GlobalData.BOSSLEVEL) {
					mobRarity = 3;
				} else if (moblevel >= quart * 3) {
					mobRarity = 2;
				} else if (moblevel >= quart * 2) {
					mobRarity = 1;
				} else {
					mobRarity = 0;
				}
			} else if (GlobalData.VOID == false) {
				if (moblevel >= GlobalData.BOSSLEVEL) {
					mobRarity = 3;
				} else if (moblevel >= quart * 4) {
					mobRarity = 3;
				} else if (moblevel >= quart * 2) {
					mobRarity = 2;
				} else {
					mobRarity = 1;
				}
			} else if (GlobalData.DRAGON == 0 & GlobalData.VOID == true) {
				if (moblevel >= GlobalData.BOSSLEVEL) {
					mobRarity = 3;
				} else if (moblevel >= quart * 4) {
					mobRarity = 3;
				} else if (moblevel >= quart * 2) {
					mobRarity = 2;
				} else {
					mobRarity = 1;
				}
			} else {
				if (moblevel >= GlobalData.BOSSLEVEL) {
					mobRarity = 3;
				} else if (moblevel >= quart * 2) {
					mobRarity = 3;
				} else {
					mobRarity = 2;
				}
			}
			break;
		}
		// ColorRarity is called even when no case matched, with the default of 3.
		ColorRarity (Mobinou, mobRarity);
	}
	private void ColorRarity (GameObject monsto, int rari)
	{
		// The tint goes on the fifth tk2dSprite under the monster, so the prefab must have at
		// least five sprites. rari indexes activeMobColor and must be in range.
		if (monsto != null) {
			var multiScript = monsto.GetComponentsInChildren<tk2dSprite> ();
			multiScript [4].color = activeMobColor [rari];
		}
	}
	private void ColorRarityPlayer ()
	{
		if (player != null) {
			// The rarity comes from the die the player has chosen. While POWER_Vanish is set,
			// neither the shadow nor the body colour is changed.
			var rari = GameRPGData.playerDice [GlobalData.diceChosen].rarity;
			if ((GlobalData.POWER_Vanish == false)) {
				ombre.color = activeMobColor [rari];
			}
			// Poison takes priority over weakness: green for poison, red for weakness, white when
			// neither is active. initFace runs in every case.
			if ((GlobalData.POISON_FORCE > 0) & (GlobalData.POWER_Vanish == false)) {
				player.GetComponent<tk2dSprite> ().color = new Color (0.3f, 1f, 0.3f, 1f);
			} else if ((GlobalData.WEAKNESS_FORCE > 0) & (GlobalData.POWER_Vanish == false)) {
				player.GetComponent<tk2dSprite> ().color = new Color (1f, 0.3f, 0.3f, 1f);
			} else if ((GlobalData.POWER_Vanish == false)) {
				player.GetComponent<tk2dSprite> ().color = Color.white;
			}
			initFace ();
		}
	}
	void DestroyItem (int itemx, int itemy)
	{
		// Turning off the wall spell indicator, cursor particle and path markers ends targeting
		// before the cell is changed.
		AudioController.Play ("DestroyWall");
		myUI.wallActivated.SetActive (false);
		GlobalData.WallSpell = false;
		CursorParticle.SetActive (false);
		DestroyTagObjects ("path");
		// The object cell's data string is replaced with a fixed code, and the pathfinding world
		// is given false for this cell.
		LevelData.dataObjectsLayer [itemx, itemy] = "0-0-0-1-0-0-0-0";
		world.MarkPosition (new GameManagerCAMPAIGN.Point3D (itemx, itemy, 0), false);
		// An object must exist at this cell: target is used without a null check. It is pulled
		// forward to z -5, given a ZoomIcon and destroyed one second later.
		var target = objectsLayer [itemx, itemy];
		var hiddenonfire = target.AddComponent<ZoomIcon> ();
		target.transform.position = new Vector3 (target.transform.position.x, target.transform.position.y, -5f);
		Destroy (target, 1f);
	}
	int randomType (int mobtype)
	{
		// Random.Range with ints excludes the maximum, so hasard is 1–100 and every roll matches a
		// branch. The odds are 20% for type 0, 14% each for types 1–5 and 5% each for 6 and 7. The
		// value passed in is always overwritten.
		int hasard = UnityEngine.Random.Range (1, 101);
		if (hasard <= 20) {
			mobtype = 0;
		} else if (hasard <= 34) {
			mobtype = 1;
		} else if (hasard <= 48) {
			mobtype = 2;
		} else if (hasard <= 62) {
			mobtype = 3;
		} else if (hasard <= 76) {
			mobtype = 4;
		} else if (hasard <= 90) {
			mobtype = 5;
		} else if (hasard <= 95) {
			mobtype = 6;
		} else if (hasard <= 100) {
			mobtype = 7;
		}
		return mobtype;
	}
	int randomTypeDragon (int mobtype)
	{
		// Same scheme with a ninth type: 15% for type 0, 14% each for 1–5 and 5% each for 6, 7 and
		// 8, which totals 100.
		int hasard = UnityEngine.Random.Range (1, 101);
		if (hasard <= 15) {
			mobtype = 0;
		} else if (hasard <= 29) {
			mobtype = 1;
		} else if (hasard <= 43) {
			mobtype = 2;
		} else if (hasard <= 57) {
			mobtype = 3;
		} else if (hasard <= 71) {
			mobtype = 4;
		} else if (hasard <= 85) {
			mobtype = 5;
		} else if (hasard <= 90) {
			mobtype = 6;
		} else if (hasard <= 95) {
			mobtype = 7;
		} else if (hasard <= 100) {
			mobtype = 8;
		}
		return mobtype;
	}
	int randomTypeDemon (int mobtype)
	{
		// Ten types: 10% for type 0, 14% each for 1–5 and 5% each for 6–9.
		int hasard = UnityEngine.Random.Range (1, 101);
		if (hasard <= 10) {
			mobtype = 0;
		} else if (hasard <= 24) {
			mobtype = 1;
		} else if (hasard <= 38) {
			mobtype = 2;
		} else if (hasard <= 52) {
			mobtype = 3;
		} else if (hasard <= 66) {
			mobtype = 4;
		} else if (hasard <= 80) {
			mobtype = 5;
		} else if (hasard <= 85) {
			mobtype = 6;
		} else if (hasard <= 90) {
			mobtype = 7;
		} else if (hasard <= 95) {
			mobtype = 8;
		} else if (hasard <= 100) {
			mobtype = 9;
		}
		return mobtype;
	}
	int randomRank (int mobrank)
	{
		// The rank range depends on the zone, and mobZoneOrigin records which tier's range was
		// used. Range(a, b) yields a to b−1, so Range(1, 4) gives ranks 1–3. A zone outside 1–5
		// returns the passed rank and leaves mobZoneOrigin unchanged.
		int hasard = UnityEngine.Random.Range (1, 101);
		if (GlobalData.DUNGEON_MINIZONE == 1) {
			mobrank = UnityEngine.Random.Range (1, 4);
			mobZoneOrigin = 1;
		} else if (GlobalData.DUNGEON_MINIZONE == 2) {
			// Zone 2: 30% give rank 2–3 (tier 1) and 70% give rank 4–6 (tier 2).
			if (hasard <= 30) {
				mobrank = UnityEngine.Random.Range (2, 4);
				mobZoneOrigin = 1;
			} else {
				mobrank = UnityEngine.Random.Range (4, 7);
				mobZoneOrigin = 2;
			}
		} else if (GlobalData.DUNGEON_MINIZONE == 3) {
			// Zone 3: 20% give rank 3, 50% give 4–6 and 30% give 7–8.
			if (hasard <= 20) {
				mobrank = 3;
				mobZoneOrigin = 1;
			} else if (hasard <= 70) {
				mobrank = UnityEngine.Random.Range (4, 7);
				mobZoneOrigin = 2;
			} else {
				mobrank = UnityEngine.Random.Range (7, 9);
				mobZoneOrigin = 3;
			}
		} else if (GlobalData.DUNGEON_MINIZONE == 4) {
			// Zone 4: 30% give rank 4–6, 50% give 7–9 and 20% give rank 10 (tier 4).
			if (hasard <= 30) {
				mobrank = UnityEngine.Random.Range (4, 7);
				mobZoneOrigin = 2;
			} else if (hasard <= 80) {
				mobrank = UnityEngine.Random.Range (7, 10);
				mobZoneOrigin = 3;
			} else {
				mobrank = 10;
				mobZoneOrigin = 4;
			}
		} else if (GlobalData.DUNGEON_MINIZONE == 5) {
			// Zone 5: 20% give rank 5–6, 40% give 7–9 and 40% give 10–12.
			if (hasard <= 20) {
				mobrank = UnityEngine.Random.Range (5, 7);
				mobZoneOrigin = 2;
			} else if (hasard <= 60) {
				mobrank = UnityEngine.Random.Range (7, 10);
				mobZoneOrigin = 3;
			} else {
				mobrank = UnityEngine.Random.Range (10, 13);
				mobZoneOrigin = 4;
			}
		}
		return mobrank;
	}
	int randomLevel (int moblevel)
	{
		// Inputs are grouped in pairs: 0–2 become 0, 3–4 become 1, and so on up to 19–20, which
		// become 9. Negative inputs give 0, and inputs above 20 pass through unchanged.
		if (moblevel <= 2) {
			moblevel = 0;
		} else if (moblevel <= 4) {
			moblevel = 1;
		} else if (moblevel <= 6) {
			moblevel = 2;
		} else if (moblevel <= 8) {
			moblevel = 3;
		} else if (moblevel <= 10) {
			moblevel = 4;
		} else if (moblevel <= 12) {
			moblevel = 5;
		} else if (moblevel <= 14) {
			moblevel = 6;
		} else if (moblevel <= 16) {
			moblevel = 7;
		} else if (moblevel <= 18) {
			moblevel = 8;
		} else if (moblevel <= 20) {
			moblevel = 9;
		}
		// The offset is added to the player's level. Example: an input of 7 maps to 3, so with
		// PLAYER_LEVEL 5 the result is 8.
		moblevel = GlobalData.PLAYER_LEVEL + moblevel;
		return moblevel;
	}
	void GoNext ()
	{
		// These flags mark the next campaign start as a new game before the HallOfFame scene
		// loads.
		GlobalData.newCampaignGame = true;
		GlobalData.nextCampaignLevel = false;
		GlobalData.loadbackCampaign = false;
		GlobalData.questionAsk = false;
		LoadingTXT.SetActive (true);
		Application.LoadLevel ("HallOfFame");
	}
	void ChangeStyle ()
	{
		// VISUALIZATION_MODE toggles between 0 and 1. The label and icon are updated to the newly
		// chosen style, and the board is then saved and reloaded.
		if (GlobalData.VISUALIZATION_MODE == 0) {
			txtStyle.text = "BOARD STYLE";
			txtStyle.Commit ();
			icoStyle.spriteId = 8;
			GlobalData.VISUALIZATION_MODE = 1;
		} else {
			txtStyle.text = "PAPER STYLE";
			txtStyle.Commit ();
			icoStyle.spriteId = 9;
			GlobalData.VISUALIZATION_MODE = 0;
		}
		// The reload flags, save point and player prefs are written before GoReload, because
		// GoReload leaves the scene.
		GlobalData.reloadBoard = true;
		GlobalData.loadbackCampaign = true;
		GlobalData.ReloadSavePointCAMPAIGN = true;
		WhereAreMyEpics ();
		PlaceDamagedMobs ();
		SaveLevel.SavePointCampaign ();
		SaveLevel.SavePlayerPrefs ();
		GoReload ();
	}
	void ChangeMusic ()
	{
		// Only the first slider is read. Its value is stored globally and applied to the Music
		// category.
		GlobalData.MusicVolume = musicSlide [0].Value;
		AudioController.SetCategoryVolume ("Music", GlobalData.MusicVolume);
	}
	void ChangeSound ()
	{
		GlobalData.SoundVolume = soundSlide [0].Value;
		AudioController.SetCategoryVolume ("SFX", GlobalData.SoundVolume);
		// The click plays after the new SFX volume is applied, so it sounds at that volume.
		AudioController.Play ("Click");
	}
	void GoReload ()
	{
		GlobalData.newCampaignGame = false;
		GlobalData.nextCampaignLevel = false;
		// The flags tell the reloaded scene to restore the saved board rather than start fresh.
		// The inventory is converted to text before the save point is written.
		GlobalData.loadbackCampaign = true;
		GlobalData.reloadBoard = true;
		GlobalData.loadbackCampaign = true;
		InventoryCAMPAIGN.Instance.ConvertInventoryToText ();
		WhereAreMyEpics ();
		PlaceDamagedMobs ();
		SaveLevel.SavePointCampaign ();
		// The save point is marked as existing and MOB_LIFE is cleared before PrepReload and the
		// scene load.
		GlobalData.ExistSavePointCAMPAIGN = true;
		GlobalData.questionAsk = false;
		GlobalData.MOB_LIFE = 0;
		PrepReload ();
		LoadingTXT.SetActive (true);
		Application.LoadLevel ("DungeonBoardCampaign");
	}
	void initDiceNum ()
	{
		// The label shows the die index stored for the selected set and the player's class.
		DiceSetNumber.text = "# " + GlobalData.playerDiceSet [GlobalData.setDiceChosen, GlobalData.PLAYER_CLASSNUM];
	}
	void initDiceSet1 ()
	{
		// The set is activated first because GetComponentsInChildren without includeInactive skips
		// inactive children. It is hidden again at the end.
		set1.SetActive (true);
		int num = 0;
		dieDamageNumber = GameRPGData.playerDice [GlobalData.playerDiceSet [num, GlobalData.PLAYER_CLASSNUM]].dieDamage;
		dieEffectNumber = GameRPGData.playerDice [GlobalData.playerDiceSet [num, GlobalData.PLAYER_CLASSNUM]].dieEffect;
		dieRarity = GameRPGData.playerDice [GlobalData.playerDiceSet [num, GlobalData.PLAYER_CLASSNUM]].rarity;
		// Each of the six faces gets the die's rarity frame on sprite 2 and a face symbol on
		// sprite 3. Face values are 1-based, so a damage face of 3 picks numIDSymbolDamage[2].
		for (int k = 0; k < 6; k++) {
			dice1Sprites = set1damage [k].GetComponentsInChildren<tk2dSprite> ();
			dice2Sprites = set1effect [k].GetComponentsInChildren<tk2dSprite> ();
			dice1Sprites [2].spriteId = numIDRarity [dieRarity];
			dice1Sprites [3].spriteId = numIDSymbolDamage [GameRPGData.damageDice [dieDamageNumber, k] - 1];
			dice2Sprites [2].spriteId = numIDRarity [dieRarity];
			dice2Sprites [3].spriteId = numIDSymbolEffect [GameRPGData.effectDice [dieEffectNumber, k] - 1];
		}
		DiceSetNum1.text = "# " + GlobalData.playerDiceSet [0, GlobalData.PLAYER_CLASSNUM];
		set1.SetActive (false);
	}
	
	void initDiceSet2 ()
	{
		// Same as initDiceSet1, but for the second die slot (row 1) and the set2 objects.
		set2.SetActive (true);
		int num = 1;
		dieDamageNumber = GameRPGData.playerDice [GlobalData.playerDiceSet [num, GlobalData.PLAYER_CLASSNUM]].dieDamage;
		dieEffectNumber = GameRPGData.playerDice [GlobalData.playerDiceSet [num, GlobalData.PLAYER_CLASSNUM]].dieEffect;
		dieRarity = GameRPGData.playerDice [GlobalData.playerDiceSet [num, GlobalData.PLAYER_CLASSNUM]].rarity;
		for (int k = 0; k < 6; k++) {
			dice1Sprites = set2damage [k].GetComponentsInChildren<tk2dSprite> ();
			dice2Sprites = set2effect [k].GetComponentsInChildren<tk2dSprite> ();
			dice1Sprites [2].spriteId = numIDRarity [dieRarity];
			dice1Sprites [3].spriteId = numIDSymbolDamage [GameRPGData.damageDice [dieDamageNumber, k] - 1];
			dice2Sprites [2].spriteId = numIDRarity [dieRarity];
			dice2Sprites [3].spriteId = numIDSymbolEffect [GameRPGData.effectDice [dieEffectNumber, k] - 1];
		}
		DiceSetNum2.text = "# " + GlobalData.playerDiceSet [1, GlobalData.PLAYER_CLASSNUM];
		set2.SetActive (false);
	}
	void Restart ()
	{
		// The save point is loaded first. The level text is then taken from campaignLevels at
		// campaignPosi−1, because campaignPosi counts from 1, and parsed into the existing
		// LevelData arrays.
		GlobalData.MOB_LIFE = 0;
		GlobalData.restartCampaignLevel = true;
		GlobalData.ReloadSavePointCAMPAIGN = true;
		GlobalData.reloadBoard = true;
		GlobalData.loadbackCampaign = true;
		LoadLevelo.LoadPointCampaign ();
		GlobalData.newCampaignGame = false;
		GlobalData.nextCampaignLevel = false;
		GlobalData.questionAsk = false;
		GlobalData.dungeonLayersTXT = GlobalData.campaignLevels [GlobalData.campaignPosi - 1];
		// The target arrays must already be allocated, since they are passed in to be filled.
		LevelData.ConvertStringToLevelArrays (GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
		LoadingTXT.SetActive (true);
		Application.LoadLevel ("DungeonBoardCampaign");
	}
	void modifTileNumUp (GameObject lifenumTile)
	{
		bool IsAlone = false;
		bool IsTwo = false;
		string numberColor = "Green";
		// The heal value for the current zone, at index zone−1, is split into units, tens and
		// hundreds digits.
		int nID = LevelData.HealTiles [GlobalData.DUNGEON_MINIZONE - 1];
		int ni = nID % 10;
		int nj = nID / 10 % 10;
		int nk = nID / 100 % 10;
		
		// IsAlone means the tens digit is 0 and IsTwo means the hundreds digit is 0. IsTwo is
		// tested first, so 105 still shows three digits. Digits from the thousands up are dropped.
		if (nj < 1)
			IsAlone = true;
		if (nk < 1)
			IsTwo = true;
		multiScriptLife = lifenumTile.GetComponentsInChildren<tk2dSprite> ();
		
		// Three digits fill sprites 3, 2 and 1 from units to hundreds; two digits use 2 and 1; one
		// digit uses 1. Example: 125 sets sprite 3 to GreenNumber5, 2 to GreenNumber2 and 1 to
		// GreenNumber1.
		if (IsTwo == false) {
			int spritelife1 = multiScriptLife [3].GetSpriteIdByName (numberColor + "Number" + ni);
			multiScriptLife [3].spriteId = spritelife1;
			int spritelife2 = multiScriptLife [2].GetSpriteIdByName (numberColor + "Number" + nj);
			multiScriptLife [2].spriteId = spritelife2;
			int spritelife3 = multiScriptLife [1].GetSpriteIdByName (numberColor + "Number" + nk);
			multiScriptLife [1].spriteId = spritelife3;
		} else if (IsAlone == false) {
			int spritelife1 = multiScriptLife [2].GetSpriteIdByName (numberColor + "Number" + ni);
			multiScriptLife [2].spriteId = spritelife1;
			int spritelife2 = multiScriptLife [1].GetSpriteIdByName (numberColor + "Number" + nj);
			multiScriptLife [1].spriteId = spritelife2;
		} else {
			int spritelife1 = multiScriptLife [1].GetSpriteIdByName (numberColor + "Number" + ni);
			multiScriptLife [1].spriteId = spritelife1;
		}
	}
	void ToCredits ()
	{
		// The flags are set for a new game, the "Victoire" object is removed and movement is
		// blocked before the end details are shown.
		GlobalData.questionAsk = true;
		AudioController.Play ("Click");
		GlobalData.newCampaignGame = true;
		GlobalData.nextCampaignLevel = false;
		GlobalData.loadbackCampaign = false;
		GameObject bidule;
		bidule = GameObject.Find ("Victoire");
		Destroy (bidule);
		cantRun = true;
		deadRogue.SetActive (true);
		myUI.ShowEndDetails ();
	}
	public void DrinkMe (int life, int type)
	{
		bool IsAlone = false;
		bool IsTwo = false;
		// Negative amounts use red (prefab 4). Zero and positive amounts use green (prefab 5),
		// since Mathf.Sign returns 1 for 0. Type 1 overrides both with blue (prefab 20).
		string numberColor = (Mathf.Sign (life) == -1) ? "Red" : "Green";
		int modelNumber = (numberColor == "Red") ? 4 : 5;

		if (type == 1) {
			numberColor = "Blue";
			modelNumber = 20;
		}

		// counterlife cycles 1, 2, 1, 2, so the spawned numbers are named lifeNumber1 and
		// lifeNumber2 in turn. numberName records the latest one.
		counterlife++;
		GameObject lifenumTile;
		lifenumTile = Instantiate (GameData.inBoardPrefabs [modelNumber], player.transform.position, transform.rotation) as GameObject;
		// The number appears up and to the left of the player at z −10, in front of the board.
		lifenumTile.transform.position = new Vector3 (player.transform.position.x - 8f, player.transform.position.y + 16f, -10f);
		lifenumTile.name = "lifeNumber" + counterlife;
		numberName = "lifeNumber" + counterlife;
		// Digits are taken from the absolute value. Example: −37 gives red, units 7, tens 3 and
		// hundreds 0, so sprite 2 shows RedNumber7 and sprite 1 shows RedNumber3.
		life = (life < 0) ? -life : life;
		int ni = life % 10;
		int nj = life / 10 % 10;
		int nk = life / 100 % 10;
		
		if (nj < 1)
			IsAlone = true;
		if (nk < 1)
			IsTwo = true;
		multiScriptLife = lifenumTile.GetComponentsInChildren<tk2dSprite> ();
		
		if (IsTwo == false) {
			int spritelife1 = multiScriptLife [3].GetSpriteIdByName (numberColor + "Number" + ni);
			multiScriptLife [3].spriteId = spritelife1;
			int spritelife2 = multiScriptLife [2].GetSpriteIdByName (numberColor + "Number" + nj);
			multiScriptLife [2].spriteId = spritelife2;
			int spritelife3 = multiScriptLife [1].GetSpriteIdByName (numberColor + "Number" + nk);
			multiScriptLife [1].spriteId = spritelife3;
		} else if (IsAlone == false) {
			int spritelife1 = multiScriptLife [2].GetSpriteIdByName (numberColor + "Number" + ni);
			multiScriptLife [2].spriteId = spritelife1;
			int spritelife2 = multiScriptLife [1].GetSpriteIdByName (numberColor + "Number" + nj);
			multiScriptLife [1].spriteId = spritelife2;
		} else {
			int spritelife1 = multiScriptLife [1].GetSpriteIdByName (numberColor + "Number" + ni);
			multiScriptLife [1].spriteId = spritelife1;
		}
		// The reset happens after naming, so the next call produces lifeNumber1 again.
		if (counterlife == 2) {
			counterlife = 0;
		}
	}

}
