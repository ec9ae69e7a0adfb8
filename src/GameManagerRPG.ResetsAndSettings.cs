// INCLUDES
using System;
using UnityEngine;
using System.Linq;



public partial class GameManagerRPG : MonoBehaviour
{

    /// <summary>
    /// Puts every hidden object back at the depth its grid cell gives it and switches it off again,
    /// then plays the power sound and calls ResetPower. Only z is recomputed: x and y are read from
    /// the object's current position and written back unchanged.
    /// </summary>
    private void BringBackHidden()
    {
        float current_xObject = 0;
        float current_yObject = 0;
        int loopCount;
        // Entries whose obj reads as null, such as objects Unity has already destroyed, are
        // skipped rather than failing, and the loop goes on with the next entry.
        for (loopCount = 0; loopCount < listHidden.Count; loopCount++)
        {
            if (listHidden[loopCount].obj != null)
            {
                current_xObject = listHidden[loopCount].obj.transform.position.x;
                current_yObject = listHidden[loopCount].obj.transform.position.y;
                // GlobalData.calcZ takes the stored grid cell (locX, locY), not the world
                // position, so the depth comes from where the entry belongs on the board.
                listHidden[loopCount].obj.transform.position = new Vector3(current_xObject, current_yObject, GlobalData.calcZ(listHidden[loopCount].locX, listHidden[loopCount].locY));
                // The object stays in listHidden after it is deactivated, so a later call still
                // finds it and resets it again.
                listHidden[loopCount].obj.SetActive(false);
            }
        }
        AudioController.Play("PowerSpell");
        ResetPower();
    }


    /// <summary>
    /// Does the same depth reset as BringBackHidden for listItems, but leaves every item active, so
    /// items stay visible once their depth is restored.
    /// </summary>
    private void BringBackItems()
    {
        float current_xObject = 0;
        float current_yObject = 0;
        int loopCount;
        for (loopCount = 0; loopCount < listItems.Count; loopCount++)
        {
            if (listItems[loopCount].obj != null)
            {
                current_xObject = listItems[loopCount].obj.transform.position.x;
                current_yObject = listItems[loopCount].obj.transform.position.y;
                listItems[loopCount].obj.transform.position = new Vector3(current_xObject, current_yObject, GlobalData.calcZ(listItems[loopCount].locX, listItems[loopCount].locY));

            }
        }
        AudioController.Play("PowerSpell");
        ResetPower();
    }


    /// <summary>
    /// Puts the board and the fight state back to empty before a level is built again. It clears
    /// the path and mob coordinate lists, the monster, hidden and item lists and the three door key
    /// counters, and replaces every layer grid with a new empty array.
    /// </summary>
    private void ZeroAll()
    {
        GlobalData.TotalBonusDef = 0;
        // RESET FOR GOOD
        aPathX.Clear();
        aPathY.Clear();
        aDir.Clear();
        aMobX.Clear();
        aMobY.Clear();

        listMonsters.Clear();
        listHidden.Clear();
        listItems.Clear();

		// Only indexes 0 to 2 of doorsKey are cleared, so this reset covers exactly three door key
		// counters.
		GlobalData.doorsKey[0] = 0;
		GlobalData.doorsKey[1] = 0;
		GlobalData.doorsKey[2] = 0;

		// The tile, object and dark grids are 36 by 32 cells, while the floor grid is 37 by 33,
		// one cell larger on each axis.
		tilesLayer = new GameObject[36, 32];
        floorLayer = new GameObject[37, 33];
        objectsLayer = new GameObject[36, 32];
        darksLayer = new GameObject[36, 32];

        // New arrays start filled with false, 0 or null, so each data layer reads as empty until
        // the level text is parsed into it again.
        LevelData.dataTilesLayer = new bool[36, 32];
        LevelData.dataSpecialTilesLayer = new int[36, 32];
        LevelData.dataRandomLayer = new bool[36, 32];
        LevelData.dataObjectsLayer = new string[36, 32];
        LevelData.dataDarksLayer = new bool[36, 32];
        LevelData.dataFullLayer = new bool[36, 32];

        // The column, row and index tables are set to null instead of being emptied, so any code
        // that reads them must wait until they are rebuilt.
        LevelData.levelColumns = null;
        LevelData.levelRows = null;
        LevelData.indexValues = null;

        humanHand.SetActive(false);
        monsterHand.SetActive(false);

		// Die 4 is only hidden; dice 2 and 3 below are also moved back to a stored pose.
		dice[4].SetActive(false);

        // For lop 2 and 3 the rest pose is copied from dice 7 and 8 (lop + 5), so both dice go
        // back to the same place every time this runs.
        for (int lop = 2; lop < 4; lop++)
        {
            dice[lop].SetActive(false);
            dice[lop].transform.position = dice[lop + 5].transform.position;
            dice[lop].transform.rotation = dice[lop + 5].transform.rotation;
        }

        // Dice 0 and 1, the click prompt and both player shadows are hidden only when the dice
        // roll display is off; when it is on they keep whatever state they had.
        if (GlobalData.showdiceroll == false)
        {
            ClickDice.SetActive(false);
            playerShadow1.SetActive(false);
            playerShadow2.SetActive(false);
            dice[0].SetActive(false);
            dice[1].SetActive(false);
        }
        diceBar.SetActive(false);

        // The fight flag is cleared both on UIManagerRPG and on this manager, so both classes
        // agree that no fight is running.
        UIManagerRPG.inFight = false;
        firstHit = true;
        cantRun = false;

        inFight = false;

        // Every fight modifier goes back to neutral. The two per-type arrays are replaced with new
        // five-slot arrays, which start at zero.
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
		// INIT VALUES FOR FIGHT
		cantHitKey = false;
		// attackResolved starts as true, so the first attack after the reset is not held back by
		// an earlier one.
		attackResolved = true;

	}

    /// <summary>
    /// Picks mobRarity (0 to 3) from the dungeon zone, from the DRAGON and VOID flags and from how
    /// moblevel compares with BOSSLEVEL and with multiples of quart, then tints the monster. For a
    /// zone other than 1 to 4, mobRarity keeps the value it already had.
    /// </summary>
    private void TestRarity(GameObject Mobinou, int moblevel)
    {
        // 0 is NORMAL ; 1 is RARE ; 2 is EPIC ; 3 is LEGEND
        switch (GlobalData.DUNGEON_ZONE)
        {
            // In each zone the four branches are tested in this order: DRAGON 0 and not VOID,
            // DRAGON set and not VOID, DRAGON 0 and VOID, DRAGON set and VOID.
            case 1: // DUNGEON 1
                if ((GlobalData.DRAGON == 0) & (GlobalData.VOID == false))
                {
                    // The boss test comes first in every branch, so a mob at BOSSLEVEL or above
                    // always gets the highest rarity of its branch. Example: zone 1, DRAGON 0,
                    // VOID false, quart 5, BOSSLEVEL 30: level 22 gives 1 because 22 >= 20, and
                    // level 19 gives 0.
                    if (moblevel >= GlobalData.BOSSLEVEL)
                    {
                        mobRarity = 1;
                    }
                    else if (moblevel >= quart * 4)
                    {
                        mobRarity = 1;
                    }
                    else
                    {
                        mobRarity = 0;
                    }
                }
                else if (GlobalData.VOID == false)
                {
                    if (moblevel >= GlobalData.BOSSLEVEL)
                    {
                        mobRarity = 2;
                    }
                    else if (moblevel >= quart * 4)
                    {
                        mobRarity = 2;
                    }
                    else if (moblevel >= quart * 2)
                    {
                        mobRarity = 1;
                    }
                    else
                    {
                        mobRarity = 0;
                    }
                }
                else if ((GlobalData.DRAGON == 0) & (GlobalData.VOID == true))
                {
                    if (moblevel >= GlobalData.BOSSLEVEL)
                    {
                        mobRarity = 2;
                    }
                    else if (moblevel >= quart * 4)
                    {
                        mobRarity = 2;
                    }
                    else
                    {
                        mobRarity = 1;
                    }
                }
                else // DRAGON != 0
                {
                    if (moblevel >= GlobalData.BOSSLEVEL)
                    {
                        mobRarity = 3;
                    }
                    else if (moblevel >= quart * 3)
                    {
                        mobRarity = 2;
                    }
                    else
                    {
                        mobRarity = 1;
                    }
                }
                break;
            // In zone 2 with DRAGON 0 and VOID false, a boss is rated 2 while a mob at quart * 3
            // or more is rated 1. Example: quart 5, level 15 gives 1.
            case 2: // DUNGEON 2
                if ((GlobalData.DRAGON == 0) & (GlobalData.VOID == false))
                {
                    if (moblevel >= GlobalData.BOSSLEVEL)
                    {
                        mobRarity = 2;
                    }
                    else if (moblevel >= quart * 3)
                    {
                        mobRarity = 1;
                    }
                    else
                    {
                        mobRarity = 0;
                    }
                }
                else if (GlobalData.VOID == false)
                {
                    if (moblevel >= GlobalData.BOSSLEVEL)
                    {
                        mobRarity = 2;
                    }
                    else if (moblevel >= quart * 3)
                    {
                        mobRarity = 2;
                    }
                    else if (moblevel >= quart * 2)
                    {
                        mobRarity = 1;
                    }
                    else
                    {
                        mobRarity = 0;
                    }
                }
                else if ((GlobalData.DRAGON == 0) & (GlobalData.VOID == true))
                {
                    if (moblevel >= GlobalData.BOSSLEVEL)
                    {
                        mobRarity = 2;
                    }
                    else if (moblevel >= quart * 3)
                    {
                        mobRarity = 2;
                    }
                    else
                    {
                        mobRarity = 1;
                    }
                }
                else // DRAGON != 0
                {
                    if (moblevel >= GlobalData.BOSSLEVEL)
                    {
                        mobRarity = 3;
                    }
                    else if (moblevel >= quart * 4)
                    {
                        mobRarity = 3;
                    }
                    else if (moblevel >= quart * 2)
                    {
                        mobRarity = 2;
                    }
                    else
                    {
                        mobRarity = 1;
                    }
                }
                break;
            case 3: // DUNGEON 3
                if ((GlobalData.DRAGON == 0) & (GlobalData.VOID == false))
                {
                    if (moblevel >= GlobalData.BOSSLEVEL)
                    {
                        mobRarity = 2;
                    }
                    else if (moblevel >= quart * 4)
                    {
                        mobRarity = 2;
                    }
                    else if (moblevel >= quart * 2)
                    {
                        mobRarity = 1;
                    }
                    else
                    {
                        mobRarity = 0;
                    }
                }
                else if (GlobalData.VOID == false)
                {
                    if (moblevel >= GlobalData.BOSSLEVEL)
                    {
                        mobRarity = 3;
                    }
                    else if (moblevel >= quart * 2)
                    {
                        mobRarity = 2;
                    }
                    else
                    {
                        mobRarity = 1;
                    }
                }
                else if ((GlobalData.DRAGON == 0) & (GlobalData.VOID == true))
                {
                    if (moblevel >= GlobalData.BOSSLEVEL)
                    {
                        mobRarity = 3;
                    }
                    else if (moblevel >= quart * 2)
                    {
                        mobRarity = 2;
                    }
                    else
                    {
                        mobRarity = 1;
                    }
                }
                else // DRAGON != 0
                {
                    if (moblevel >= GlobalData.BOSSLEVEL)
                    {
                        mobRarity = 3;
                    }
                    else if (moblevel >= quart * 3)
                    {
                        mobRarity = 3;
                    }
                    else if (moblevel >= quart * 2)
                    {
                        mobRarity = 2;
                    }
                    else
                    {
                        mobRarity = 1;
                    }
                }
                break;
            case 4: // DUNGEON 4
                if ((GlobalData.DRAGON == 0) & (GlobalData.VOID == false))
                {
                    if (moblevel >= GlobalData.BOSSLEVEL)
                    {
                        mobRarity = 3;
                    }
                    else if (moblevel >= (quart * 3))
                    {
                        mobRarity = 2;
                    }
                    else if (moblevel >= (quart * 2))
                    {
                        mobRarity = 1;
                    }
                    else
                    {
                        mobRarity = 0;
                    }
                }
                else if (GlobalData.VOID == false)
                {
                    if (moblevel >= GlobalData.BOSSLEVEL)
                    {
                        mobRarity = 3;
                    }
                    else if (moblevel >= (quart * 4))
                    {
                        mobRarity = 3;
                    }
                    else if (moblevel >= (quart * 2))
                    {
                        mobRarity = 2;
                    }
                    else
                    {
                        mobRarity = 1;
                    }
                }
                else if ((GlobalData.DRAGON == 0) & (GlobalData.VOID == true))
                {
                    if (moblevel >= GlobalData.BOSSLEVEL)
                    {
                        mobRarity = 3;
                    }
                    else if (moblevel >= (quart * 4))
                    {
                        mobRarity = 3;
                    }
                    else if (moblevel >= (quart * 2))
                    {
                        mobRarity = 2;
                    }
                    else
                    {
                        mobRarity = 1;
                    }
                }
                else // DRAGON != 0
                {
                    if (moblevel >= GlobalData.BOSSLEVEL)
                    {
                        mobRarity = 3;
                    }
                    else if (moblevel >= (quart * 2))
                    {
                        mobRarity = 3;
                    }
                    else
                    {
                        mobRarity = 2;
                    }
                }
                break;
        }
        // The rarity just chosen is passed on directly, so the tint always matches mobRarity.
        ColorRarity(Mobinou, mobRarity);
    }


    /// <summary>
    /// Tints one sprite of a monster with the colour kept in activeMobColor for its rarity; a null
    /// monster is ignored.
    /// </summary>
    private void ColorRarity(GameObject monsto, int rari)
    {
        if (monsto != null)
        {
            // The tinted sprite is the fifth tk2dSprite returned from the monster's hierarchy, so
            // the monster prefab must have at least five of them.
            tk2dSprite[] multiScriptMOB = monsto.GetComponentsInChildren<tk2dSprite>();
            multiScriptMOB[4].color = activeMobColor[rari];
        }
    }


    /// <summary>
    /// Colours the player from the rarity of the chosen die and from status effects, then refreshes
    /// the face portrait.
    /// </summary>
    private void ColorRarityPlayer()
    {
        if (player != null)
        {
            // The rarity is read from the die at GlobalData.diceChosen, not from the player, so
            // changing the chosen die changes the shadow colour.
            int rariomobinet = GameRPGData.playerDice[GlobalData.diceChosen].rarity;

			// While POWER_Vanish is on, neither the shadow nor the player sprite is touched, so
			// the colour set for vanishing stays in place.
			if (GlobalData.POWER_Vanish == false)
			{
				ombre.color = activeMobColor[rariomobinet];
			}
            // Poison is tested before weakness, so a player with both gets the green tint, not the
            // red one.
            if ((GlobalData.POISON_FORCE > 0) & (GlobalData.POWER_Vanish == false))
            {
                player.GetComponent<tk2dSprite>().color = new Color(0.3f, 1.0f, 0.3f, 1.0f);
            }
            else if ((GlobalData.WEAKNESS_FORCE > 0) & (GlobalData.POWER_Vanish == false))
            {
                player.GetComponent<tk2dSprite>().color = new Color(1.0f, 0.3f, 0.3f, 1.0f);
            }
            else if (GlobalData.POWER_Vanish == false)
            {
                player.GetComponent<tk2dSprite>().color = Color.white;
            }
            // initFace runs even while vanished, so the portrait still follows the fight and
            // status flags.
            initFace();
        }
    }



    /// <summary>
    /// Removes the object on cell (itemx, itemy) with the wall spell: the spell is turned off, its
    /// cursor and UI marker are hidden, path markers are cleared and the cell is emptied before the
    /// object is animated away.
    /// </summary>
    void DestroyItem(int itemx, int itemy)
    {
        AudioController.Play("DestroyWall");
        myUI.wallActivated.SetActive(false);
        GlobalData.WallSpell = false;
        CursorParticle.SetActive(false);

        // Objects tagged "path" are destroyed because the way through the board changes once this
        // cell is emptied.
        DestroyTagObjects("path");
        // "0-0-0-1" is the same value written for emptied cells in KillTheMob and stopFire, so the
        // saved level treats this cell like any other cleared one.
        LevelData.dataObjectsLayer[itemx, itemy] = "0-0-0-1";
        world.MarkPosition(new Point3D(itemx, itemy, 0), false);

        // The object is read from objectsLayer at the same cell, so that entry must not be null
        // when this is called.
        GameObject toDestroy = objectsLayer[itemx, itemy];
        ZoomIcon puff1 = toDestroy.AddComponent<ZoomIcon>();
        // Moving it to z -5 draws it in front of the board during the ZoomIcon animation that runs
        // while it waits to be destroyed.
        toDestroy.transform.position = new Vector3(toDestroy.transform.position.x, toDestroy.transform.position.y, -5);
        // The one second delay gives the added ZoomIcon time to play before the object is removed.
        Destroy(toDestroy, 1.0f);
    }



    /// <summary>
    /// Switches the board look between modes 0 and 1, updates the label and icon, saves the
    /// settings and reloads the board scene.
    /// </summary>
    void ChangeStyle()
    {
        // Mode 0 becomes 1 with sprite 8, and anything other than 0 becomes 0 with sprite 9, so
        // the value always ends at 0 or 1.
        if (GlobalData.VISUALIZATION_MODE == 0)
        {
            txtStyle.text = "BOARD STYLE";
            txtStyle.Commit();
            icoStyle.spriteId = 8;
            GlobalData.VISUALIZATION_MODE = 1;
        }
        else
        {
            txtStyle.text = "PAPER STYLE";
            txtStyle.Commit();
            icoStyle.spriteId = 9;
            GlobalData.VISUALIZATION_MODE = 0;
        }
        // ReloadSavePointRPG is raised here, before GoReload writes a new save point, so the
        // reloaded scene starts from that point.
        GlobalData.reloadBoard = true;
        GlobalData.ReloadSavePointRPG = true;
        Inventory.Instance.ConvertInventoryToText();
        WhereAreMyEpics();
        PlaceDamagedMobs();
        // The settings are saved before GoReload loads a new scene.
        SaveLevel.SavePlayerPrefs();
        GoReload();
    }

    /// <summary>
    /// Copies the first music slider's value into GlobalData and applies it to the "Music" category
    /// at once.
    /// </summary>
    void ChangeMusic()
    {
        GlobalData.MusicVolume = musicSlide[0].Value;
        AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
    }

    /// <summary>
    /// Same as ChangeMusic for the "SFX" category; the click afterwards plays at the new volume, so
    /// the player hears the change.
    /// </summary>
    void ChangeSound()
    {
        GlobalData.SoundVolume = soundSlide[0].Value;
        AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);
        AudioController.Play("Click");
    }

    /// <summary>
    /// Writes a fresh save point of the current board and loads the board scene again from it.
    /// </summary>
    void GoReload()
    {
        GlobalData.reloadBoard = true;

        // Inventory, epic positions and damaged mobs are updated before SaveLevel.SavePoint so
        // that the save point holds their current state.
        Inventory.Instance.ConvertInventoryToText();
        WhereAreMyEpics();
        PlaceDamagedMobs();

        SaveLevel.SavePoint();
        GlobalData.ExistSavePointRPG = true;

        GlobalData.questionAsk = false;
        // MOB_LIFE is set to zero so no fight is carried into the reloaded scene.
        GlobalData.MOB_LIFE = 0;

        // The level text is taken from savepointTXT after SaveLevel.SavePoint has run, then parsed
        // into the four data layers, so the reloaded board is built from what was just saved.
        GlobalData.dungeonLayersTXT = GlobalData.savepointTXT;
        LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);

        LoadingTXT.SetActive(true);
        // Application.LoadLevel replaces the scene, so anything in this scene that is not kept in
        // a static class such as GlobalData or LevelData is lost.
        Application.LoadLevel(("DungeonBoardRPG")); // NEXT BOARD
    }


	/// <summary>
	/// Shows the number of the die set that is chosen for the current class.
	/// </summary>
	void initDiceNum()
	{
		DiceSetNumber.text = "# " + GlobalData.playerDiceSet[GlobalData.setDiceChosen, GlobalData.PLAYER_CLASSNUM];
	}

	/// <summary>
	/// Fills the six damage faces and six effect faces of the panel for die set 0 with the chosen
	/// die's rarity frame and symbols, then hides the panel again.
	/// </summary>
	void initDiceSet1()
	{
		// The panel is switched on first because GetComponentsInChildren skips inactive children
		// by default, so the sprites would not be found while it is hidden.
		set1.SetActive(true);

		int diceSetNummer = 0;

		// The set table maps a set and a class to an index in playerDice; that die's damage table,
		// effect table and rarity are stored in shared fields, which initDiceSet2 overwrites.
		dieDamageNumber = GameRPGData.playerDice[GlobalData.playerDiceSet[diceSetNummer, GlobalData.PLAYER_CLASSNUM]].dieDamage;
		dieEffectNumber = GameRPGData.playerDice[GlobalData.playerDiceSet[diceSetNummer, GlobalData.PLAYER_CLASSNUM]].dieEffect;
		dieRarity = GameRPGData.playerDice[GlobalData.playerDiceSet[diceSetNummer, GlobalData.PLAYER_CLASSNUM]].rarity;

		for (int lop2 = 0; lop2 < 6; lop2++)
		{
			dice1Sprites = set1damage[lop2].GetComponentsInChildren<tk2dSprite>();
			dice2Sprites = set1effect[lop2].GetComponentsInChildren<tk2dSprite>();
			// On each face, sprite 2 is the rarity frame and sprite 3 is the symbol.
			dice1Sprites[2].spriteId = numIDRarity[dieRarity];
			// Face values in damageDice and effectDice count from 1, hence the minus one for the
			// zero-based sprite tables. Example: a face value of 3 uses numIDSymbolDamage[2].
			dice1Sprites[3].spriteId = numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber, lop2] - 1];
			dice2Sprites[2].spriteId = numIDRarity[dieRarity];
			dice2Sprites[3].spriteId = numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber, lop2] - 1];
		}
		DiceSetNum1.text = "# " + GlobalData.playerDiceSet[0, GlobalData.PLAYER_CLASSNUM];
		set1.SetActive(false);
	}

	/// <summary>
	/// Same as initDiceSet1 for die set 1, writing into the second panel and its number label.
	/// </summary>
	void initDiceSet2()
	{
		set2.SetActive(true);

		int diceSetNummer = 1;

		dieDamageNumber = GameRPGData.playerDice[GlobalData.playerDiceSet[diceSetNummer, GlobalData.PLAYER_CLASSNUM]].dieDamage;
		dieEffectNumber = GameRPGData.playerDice[GlobalData.playerDiceSet[diceSetNummer, GlobalData.PLAYER_CLASSNUM]].dieEffect;
		dieRarity = GameRPGData.playerDice[GlobalData.playerDiceSet[diceSetNummer, GlobalData.PLAYER_CLASSNUM]].rarity;

		for (int lop2 = 0; lop2 < 6; lop2++)
		{
			dice1Sprites = set2damage[lop2].GetComponentsInChildren<tk2dSprite>();
			dice2Sprites = set2effect[lop2].GetComponentsInChildren<tk2dSprite>();
			dice1Sprites[2].spriteId = numIDRarity[dieRarity];
			dice1Sprites[3].spriteId = numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber, lop2] - 1];
			dice2Sprites[2].spriteId = numIDRarity[dieRarity];
			dice2Sprites[3].spriteId = numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber, lop2] - 1];

		}

		DiceSetNum2.text = "# " + GlobalData.playerDiceSet[1, GlobalData.PLAYER_CLASSNUM];
		set2.SetActive(false);
	}



	/// <summary>
	/// Leaves the board for dialog 126; Dialog also sets campaignPosi to 2 for that number.
	/// </summary>
	void ToCredits ()
	{
		GlobalData.questionAsk = false;
		AudioController.Play("Click");
		Dialog(126);
	}


    /// <summary>
    /// Shows a floating number above the player for a hit, a gain or a drain, and with a type other
    /// than -1 adds a hit effect on the player. Numbers up to three digits are shown.
    /// </summary>
    public void DrinkMe(int life, int type) // human hit by a mob
    {
        bool between10 = false;
        bool between100 = false;

        // Unity's Mathf.Sign returns 1 for zero, so a life of 0 shows green. Example: -37 picks
        // "Red" and prefab 4, and 12 picks "Green" and prefab 5.
        string suitcase = (Mathf.Sign(life) == -1 ? "Red" : "Green");
        int indexing = (suitcase == "Red" ? 4 : 5);
        // A drain overrides the colour and prefab chosen above, so it always shows blue with
        // prefab 20, whatever the sign.
        if (type == 1) // the mob has drained the player
        {
            suitcase = "Blue";
            indexing = 20;
        }

        // counterlife runs 1, 2 and then goes back to 0, so the popups are named lifeNumber1 and
        // lifeNumber2 in turn, and numberName keeps the latest name.
        counterlife++;
        GameObject Effect1 = (GameObject)Instantiate(GameData.inBoardPrefabs[indexing], player.transform.position, transform.rotation);
        // The popup is placed 8 units left of and 16 units above the player, at z -10.
        Effect1.transform.position = new Vector3((player.transform.position.x - 8), (player.transform.position.y + 16), -10);
        Effect1.name = "lifeNumber" + counterlife;
        numberName = "lifeNumber" + counterlife;
        // The sign is flipped for any negative value, drains included, so it becomes positive
        // before its digits are split. Digit sprites are looked up by name, and a negative digit
        // would build a name such as "RedNumber-3".
        life = (life < 0 ? -life : life);

        // HIT this ?
        if (type != -1)
        {
            // The hit effect prefab is playerPrefabs[3 + type], parented to the player at local z
            // -5 so that it follows the player.
            hitPlayer = (GameObject)Instantiate(LevelData.playerPrefabs[3 + type], player.transform.position, transform.rotation);
            hitPlayer.transform.parent = player.transform;
            hitPlayer.transform.localPosition = new Vector3(0, 0, -5);
            hitPlayer.name = "hitPlayer";
            hitPlayerName = "hitPlayer";
        }

        // The value is split into its ones, tens and hundreds digits. Example: 37 gives 7, 3 and
        // 0, so the two-digit branch puts 7 in sprite 2 and 3 in sprite 1.
        int lifeOne = life % 10;
        int lifeTen = (life / 10) % 10;
        int lifeHQ = (life / 100) % 10;

        if (lifeTen < 1) between10 = true;
        if (lifeHQ < 1) between100 = true;

        multiScriptLife = Effect1.GetComponentsInChildren<tk2dSprite>();

        // The hundreds test comes first, so 105 still fills three sprites (1, 0, 5) even though
        // its tens digit is zero. Sprite 1 always holds the leftmost digit.
        if (!between100)
        {
            int tobe1 = multiScriptLife[3].GetSpriteIdByName(suitcase + "Number" + lifeOne);
            multiScriptLife[3].spriteId = tobe1;

            int tobe10 = multiScriptLife[2].GetSpriteIdByName(suitcase + "Number" + lifeTen);
            multiScriptLife[2].spriteId = tobe10;

            int tobeHQ = multiScriptLife[1].GetSpriteIdByName(suitcase + "Number" + lifeHQ);
            multiScriptLife[1].spriteId = tobeHQ;
        }
        else if (!between10)
        {
            int tobe1 = multiScriptLife[2].GetSpriteIdByName(suitcase + "Number" + lifeOne);
            multiScriptLife[2].spriteId = tobe1;

            int tobe10 = multiScriptLife[1].GetSpriteIdByName(suitcase + "Number" + lifeTen);
            multiScriptLife[1].spriteId = tobe10;
        }
        else
        {
            int tobe1 = multiScriptLife[1].GetSpriteIdByName(suitcase + "Number" + lifeOne);
            multiScriptLife[1].spriteId = tobe1;
        }

        if (counterlife == 2)
        {
            counterlife = 0;
        }
    }



    /// <summary>
    /// Shows a green heal number above the active mob with the same digit layout as DrinkMe, 9
    /// units below its position. The value is not negated, so life is expected to be between 0 and
    /// 999.
    /// </summary>
    void HealMob(int life)
    {
        bool between10 = false;
        bool between100 = false;

        string suitcase = "Green";
        int indexing = 5;

        GameObject Effect1 = (GameObject)Instantiate(GameData.inBoardPrefabs[indexing], activeMob.transform.position, transform.rotation);
        Effect1.transform.position = new Vector3((activeMob.transform.position.x - 8), (activeMob.transform.position.y - 9), -10);

        // Example: 8 gives ones 8, tens 0 and hundreds 0, so only sprite 1 is set, to
        // "GreenNumber8".
        int lifeOne = life % 10;
        int lifeTen = (life / 10) % 10;
        int lifeHQ = (life / 100) % 10;

        if (lifeTen < 1) between10 = true;
        if (lifeHQ < 1) between100 = true;

        multiScriptLife = Effect1.GetComponentsInChildren<tk2dSprite>();

        if (!between100)
        {
            int tobe1 = multiScriptLife[3].GetSpriteIdByName(suitcase + "Number" + lifeOne);
            multiScriptLife[3].spriteId = tobe1;

            int tobe10 = multiScriptLife[2].GetSpriteIdByName(suitcase + "Number" + lifeTen);
            multiScriptLife[2].spriteId = tobe10;

            int tobeHQ = multiScriptLife[1].GetSpriteIdByName(suitcase + "Number" + lifeHQ);
            multiScriptLife[1].spriteId = tobeHQ;
        }
        else if (!between10)
        {
            int tobe1 = multiScriptLife[2].GetSpriteIdByName(suitcase + "Number" + lifeOne);
            multiScriptLife[2].spriteId = tobe1;

            int tobe10 = multiScriptLife[1].GetSpriteIdByName(suitcase + "Number" + lifeTen);
            multiScriptLife[1].spriteId = tobe10;
        }
        else
        {
            int tobe1 = multiScriptLife[1].GetSpriteIdByName(suitcase + "Number" + lifeOne);
            multiScriptLife[1].spriteId = tobe1;
        }
    }

    /// <summary>
    /// Same as HealMob, but the number is placed over the player.
    /// </summary>
    void HealPlayer(int life)
    {
        bool between10 = false;
        bool between100 = false;

        string suitcase = "Green";
        int indexing = 5;

        GameObject Effect1 = (GameObject)Instantiate(GameData.inBoardPrefabs[indexing], player.transform.position, transform.rotation);
        Effect1.transform.position = new Vector3((player.transform.position.x - 8), (player.transform.position.y - 9), -10);

        int lifeOne = life % 10;
        int lifeTen = (life / 10) % 10;
        int lifeHQ = (life / 100) % 10;

        if (lifeTen < 1) between10 = true;
        if (lifeHQ < 1) between100 = true;

        multiScriptLife = Effect1.GetComponentsInChildren<tk2dSprite>();

        if (!between100)
        {
            int tobe1 = multiScriptLife[3].GetSpriteIdByName(suitcase + "Number" + lifeOne);
            multiScriptLife[3].spriteId = tobe1;

            int tobe10 = multiScriptLife[2].GetSpriteIdByName(suitcase + "Number" + lifeTen);
            multiScriptLife[2].spriteId = tobe10;

            int tobeHQ = multiScriptLife[1].GetSpriteIdByName(suitcase + "Number" + lifeHQ);
            multiScriptLife[1].spriteId = tobeHQ;
        }
        else if (!between10)
        {
            int tobe1 = multiScriptLife[2].GetSpriteIdByName(suitcase + "Number" + lifeOne);
            multiScriptLife[2].spriteId = tobe1;

            int tobe10 = multiScriptLife[1].GetSpriteIdByName(suitcase + "Number" + lifeTen);
            multiScriptLife[1].spriteId = tobe10;
        }
        else
        {
            int tobe1 = multiScriptLife[1].GetSpriteIdByName(suitcase + "Number" + lifeOne);
            multiScriptLife[1].spriteId = tobe1;
        }
    }


    /// <summary>
    /// Ends a won fight: updates achievement counters, awards power charges, applies bonuses, frees
    /// the mob's cell, then either wins the level or drops loot, and finally removes the mob from
    /// listMonsters.
    /// </summary>
    void KillTheMob()
    {
        // Counter 13 goes up on every kill and unlocks at 500.
        if (GlobalData.achievUnlock[13] == false)
        {
            GlobalData.achievNumi[13]++;
            if (GlobalData.achievNumi[13] >= 500) unlockAchiev(13);
        }
        // Counter 10 goes up only for type 0 mobs in zone 1, but the threshold of 100 is checked
        // on every kill.
        if (GlobalData.achievUnlock[10] == false)
        {
            if ((GlobalData.MOB_TYPE == 0) & (GlobalData.DUNGEON_ZONE == 1))
            {
                GlobalData.achievNumi[10]++;
            }
            if (GlobalData.achievNumi[10] >= 100) unlockAchiev(10);
        }
        // Achievement 11 unlocks on a single kill of a mob at least three levels above the player.
        // Example: player level 5 and mob level 8.
        if ((GlobalData.achievUnlock[11] == false) && (GlobalData.MOB_LEVEL >= (GlobalData.PLAYER_LEVEL + 3)))
        {
            unlockAchiev(11);
        }
        if (GlobalData.achievUnlock[14] == false)
        {
            if ((GlobalData.MOB_TYPE == 6) && (GlobalData.PLAYER_CLASSNUM != 4))
            {
                GlobalData.achievNumi[14]++;
            }
            if (GlobalData.achievNumi[14] >= 50) unlockAchiev(14);
        }

        if (GlobalData.achievUnlock[17] == false)
        {
            if (GlobalData.MOB_TYPE == 8)
            {
                GlobalData.achievNumi[17]++;
            }
            if (GlobalData.achievNumi[17] >= 10) unlockAchiev(17);
        }

        // finishingFight is set before the effects and delayed calls below are started.
        finishingFight = true;

        PlaceEffectMob(6);

        AddAltPower();

        // Each kill adds one charge to weapon, armor and accessory; a mini power icon is shown
        // once its charge reaches 3 and the matching power is not -1.
        GlobalData.weaponCharge++;
        GlobalData.armorCharge++;
        GlobalData.accessoryCharge++;
        if ((GlobalData.weaponCharge >= 3) & (GlobalData.weaponPower != -1))
        {
            miniPower[0].SetActive(true);
        }
        if ((GlobalData.armorCharge >= 3) & (GlobalData.armorPower != -1))
        {
            miniPower[1].SetActive(true);
        }
        if ((GlobalData.accessoryCharge >= 3) & (GlobalData.accessoryPower != -1))
        {
            miniPower[2].SetActive(true);
        }

        // test if player had gained attak reduction && drained mob
        if (((GlobalData.MOB_TYPE == 4) & (GlobalData.BonusPlant)) ||
            ((GlobalData.MOB_TYPE == 1) & (GlobalData.BonusEarth)))
        {
            GlobalData.PLAYER_ATTACK_BONUS--;
            // The total attack is rebuilt as base plus equipment, plus 10% of that sum for each
            // bonus point, rounded up. Example: 20 and 0 with a bonus that falls from 3 to 2 gives
            // 20 + ceil(4) = 24.
            float Attacknum = (float)GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + Mathf.CeilToInt( (float)((GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * (GlobalData.PLAYER_ATTACK_BONUS*10)) / 100);
            GlobalData.PLAYER_ATTACK_TOTAL = Attacknum;
        }

        // An undead kill with BonusUndead takes two bonus points instead of one.
        if ( (GlobalData.MOB_TYPE == 5) & (GlobalData.BonusUndead) )
        {
            GlobalData.PLAYER_ATTACK_BONUS = GlobalData.PLAYER_ATTACK_BONUS - 2;
            float Attacknum = (float)GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + Mathf.CeilToInt( (float)((GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * (GlobalData.PLAYER_ATTACK_BONUS*10)) / 100);
            GlobalData.PLAYER_ATTACK_TOTAL = Attacknum;
        }

        // plusB adds up the healing from both bonuses, each 20% of maximum life rounded up, and
        // life is capped at PLAYER_LIFEMAX after each one.
        plusB = 0;
        if (GlobalData.BonusRestoreLife == true)
        {
            plusB = plusB + Mathf.CeilToInt((GlobalData.PLAYER_LIFEMAX * 20f) / 100f);
            GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFE + plusB;
            if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX) GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
        }
        if (GlobalData.BonusLifeAfterFight == true)
        {
            plusB = plusB + Mathf.CeilToInt((GlobalData.PLAYER_LIFEMAX * 20f) / 100f);
            GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFE + plusB;
            if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX) GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
        }
        // The life display updates are called after one second, and only when some healing was
        // given.
        if (plusB > 0)
        {
            Invoke("ModifLife2", 1.0f);
            Invoke("ShowAfterLife", 1.0f);
        }

        // The mob's bar and cell are cleared while numMob still points at it; the list entry is
        // removed only at the end.
        listMonsters[numMob].mobBar.SetActive(false);
        ombre.color = activeMobColor[rariplayer];

        // The cell is updated in world and in the object layer together, so the grid and the saved
        // level text agree.
        world.MarkPosition(new Point3D(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY, 0), false);
        LevelData.dataObjectsLayer[GlobalData.MOB_LOCX, GlobalData.MOB_LOCY] = "0-0-0-1";

        // With clickdicebar off, the dice are removed after two seconds; with it on, the dismiss
        // button and the full black background are shown and wait for a click.
        if (GlobalData.clickdicebar == false) Invoke("RemoveDice", 2.0f);
        else
        {
            clickDismiss.SetActive(true);
            fondNoirTotalF.SetActive(true);
        }

        // Each string kept in toReplace is written back to its cell (toReplaceX, toReplaceY) in
        // the object layer.
        for (int cat = 0; cat < toReplace.Count; cat++)
        {
            LevelData.dataObjectsLayer[toReplaceX[cat], toReplaceY[cat]] = toReplace[cat];
        }

        // The level is won when a boss dies, or when this was the last monster; Count <= 1 is used
        // because the dead mob is still in the list. Either way the player must still be alive.
        // Otherwise loot drops using this mob's rarity.
        if ((GlobalData.MOB_LEVEL >= GlobalData.BOSSLEVEL) && (GlobalData.PLAYER_LIFE > 0))
        {
            myUI.WinLevel();
        }
        else if ((listMonsters.Count <= 1) && (GlobalData.PLAYER_LIFE > 0))
        {
            myUI.WinLevel();
        }
        else
        {
            myUI.UpdatePlayerStats();
            DropLoot(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY, listMonsters[numMob].mobRarity);
        }

        // The board focus moves to the dead mob's cell before refreshInfo runs.
        GlobalData.boardX = GlobalData.MOB_LOCX;
        GlobalData.boardY = GlobalData.MOB_LOCY;
        myUI.refreshInfo();
        // Removal comes last because DropLoot and the lines above read listMonsters[numMob].
        listMonsters.RemoveAt(numMob);
    }

    /// <summary>
    /// Closes the info screen. In the step-by-step tour it hides the current spot and shows the
    /// next one, and after the sixth spot it gives back control; otherwise it gives back control
    /// and destroys myInfo.
    /// </summary>
    private void OffInfo()
    {
        if (infostart)
        {
            infoSpot[infoCompteur].SetActive(false);
            infoCompteur++;
            // infoCompteur reaching 6 means spots 0 to 5 have all been shown, and the locks on
            // running, keys and clicks are lifted.
            if (infoCompteur == 6)
            {
                GlobalData.questionAsk = false;
                cantRun = false;
                cantHitKey = false;
                cantClick = false;
                fondNoirTotal.SetActive(false);
            }
            else
            {
                AudioController.Play("Toggle");
                infoSpot[infoCompteur].SetActive(true);
            }
        }
        else
        {
            GlobalData.questionAsk = false;
            cantRun = false;
            cantHitKey = false;
            cantClick = false;
            fondNoirTotal.SetActive(false);
            Destroy(myInfo);
        }
    }

    void nada()
    {
        // DO NOTHING
    }

    /// <summary>
    /// Shows the active protection icons packed into consecutive slots of miniPowerPos, so no gaps
    /// are left between them.
    /// </summary>
    void placeBackMini()
    {
        aprotectPoison.SetActive(false);
        aprotectUndead.SetActive(false);
        adivineLight.SetActive(false);

        // miniActive counts the icons placed. Example: with only Vaccine and DivineLight on, they
        // take slots 0 and 1.
        miniActive = 0;

        if (GlobalData.POWER_Antidote == true)
        {
            aprotectPoison.SetActive(true);
            aprotectPoison.transform.localPosition = miniPowerPos[miniActive];
            miniActive++;
        }
        if (GlobalData.POWER_Vaccine == true)
        {
            aprotectUndead.SetActive(true);
            aprotectUndead.transform.localPosition = miniPowerPos[miniActive];
            miniActive++;
        }
        if (GlobalData.POWER_DivineLight == true)
        {
            adivineLight.SetActive(true);
            adivineLight.transform.localPosition = miniPowerPos[miniActive];
            miniActive++;
        }
    }

    /// <summary>
    /// Picks the portrait sprite from numIDFace by class, gender (0, or 1 only for exactly
    /// "Female") and a state from 0 to 5.
    /// </summary>
    void initFace()
    {
        int cambio = 0;
        if (GlobalData.PLAYER_GENDER == "Female") cambio = 1;

        int onflight = 0;
        // States: 4 is fighting while poisoned, 5 fighting while weak, 1 fighting, 2 poisoned, 3
        // weak and 0 none. Poison wins over weakness in and out of a fight.
        if (inFight & (GlobalData.POISON_FORCE > 0)) onflight = 4;
        else if (inFight & (GlobalData.WEAKNESS_FORCE > 0)) onflight = 5;
        else if (inFight) onflight = 1;
        else if (GlobalData.POISON_FORCE > 0) onflight = 2;
        else if (GlobalData.WEAKNESS_FORCE > 0) onflight = 3;

        playerFace.spriteId = numIDFace[GlobalData.PLAYER_CLASSNUM, cambio, onflight];
    }

    /// <summary>
    /// Puts out fire at cell (iciX, iciY) with the ice spell: ends the spell, plays its effect and
    /// clears the cell in every data layer and in world.
    /// </summary>
    void stopFire(int iciX, int iciY)
    {
        // A grid cell is 64 units wide, so cell (3, 2) is at (192, 128).
        float toposX = (iciX) * 64;
        float toposY = (iciY) * 64;

        myUI.iceActivated.SetActive(false);
        AudioController.Play("IceSpell");
        // The fire-off sound follows the ice sound one second later through soundOffFire.
        Invoke("soundOffFire", 1f);

        // The flame is found by its scene name "IceFlame", so only an object with exactly that
        // name is removed.
        GameObject fireweFlame = GameObject.Find("IceFlame");
        Destroy(fireweFlame);
        GlobalData.IceSpell = false;

        GameObject Effect6 = (GameObject)Instantiate(GameData.effectsPrefabs[2], transform.position, transform.rotation);
        Effect6.transform.position = new Vector3(toposX, toposY, -4);
        Effect6.name = "IceSpellEffect";

        // The object, tile and special tile layers are all emptied, so the cell saves as plain
        // floor.
        LevelData.dataObjectsLayer[iciX, iciY] = "0-0-0-1";
        LevelData.dataTilesLayer[iciX, iciY] = false;
        LevelData.dataSpecialTilesLayer[iciX, iciY] = 0;
        world.MarkPosition(new Point3D(iciX, iciY, 0), false);
        for (int AA = iciX - 1; AA < iciX + 1; AA++)
        {
            for (int BB = iciY - 1; BB < iciY + 1; BB++)
            {
                Destroy(fireLayer[AA, BB]);
            }
        }
        DrawQuadWalls(iciX, iciY, 2);
    }

    void soundOffFire()
    {
        AudioController.Play("FireOff");
    }

	// The ending dialog of the board game.
	void Dialog(int numi)
	{
		// The dialog number is stored in slot 2 of lastLevelLoad when VOID is set and in slot 1
		// otherwise.
		GlobalData.lastLevelLoad[GlobalData.VOID ? 2 : 1] = numi;
		LoadLevelo.LoadBoardToTxtAsset(numi);
		GlobalData.DUNGEON_MODE = 4;
		GlobalData.GameState = "CAMPAIGN";
		SelectLevelManagerRPG4.PrepareCampaign();
		// Only dialog 126 moves campaignPosi to 2; for other numbers it keeps its current value.
		if (numi == 126) GlobalData.campaignPosi = 2;
		Application.LoadLevel("DialogRPG");
	}

	/// <summary>
	/// Unlocks achievement n once and saves at once; calling it again for the same n does nothing,
	/// so the save also happens only once.
	/// </summary>
	void unlockAchiev(int n)
	{
		if (GlobalData.achievUnlock[n]) return;
		GlobalData.achievUnlock[n] = true;
		Debug.Log("Achievement " + n + " unlocked");
		SaveLevel.SavePlayerPrefs();
	}

	/// <summary>
	/// Plays effect prefab n on the player's cell, at z -5, and removes it after one second.
	/// </summary>
	void PlaceEffect(int n)
	{
		GameObject fx = Instantiate(GameData.effectsPrefabs[n], transform.position, transform.rotation) as GameObject;
		fx.transform.position = new Vector3(GlobalData.PlayerPosX * 64, GlobalData.PlayerPosY * 64, -5);
		Destroy(fx, 1f);
	}

	/// <summary>
	/// Same as PlaceEffect, placed on the current mob's cell.
	/// </summary>
	void PlaceEffectMob(int n)
	{
		GameObject fx = Instantiate(GameData.effectsPrefabs[n], transform.position, transform.rotation) as GameObject;
		fx.transform.position = new Vector3(GlobalData.MOB_LOCX * 64, GlobalData.MOB_LOCY * 64, -5);
		Destroy(fx, 1f);
	}

	/// <summary>
	/// Puts out the fire on the player by clearing isOnFire, hiding both flame objects and clearing
	/// flameOn together.
	/// </summary>
	void fireOffPlayer()
	{
		GlobalData.isOnFire = 0;
		animatedFlame.SetActive(false);
		effectDragonFire.SetActive(false);
		flameOn = false;
		AudioController.Play("FireOff");
	}

	/// <summary>
	/// Gives control back after a teleport; initFace is called after inFight is cleared because the
	/// portrait depends on it.
	/// </summary>
	void EndTeleport()
	{
		cantRun = false;
		inFight = false;
		initFace();
	}

	/// <summary>
	/// Sets the layer on go and on every descendant, depth first.
	/// </summary>
	static void SetLayerRecursively(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform) SetLayerRecursively(child.gameObject, layer);
	}

	// The monster's level in red digits on its sprite.
	void UpdateRedNumbers(GameObject mob, int level, int type)
	{
		// The last two sprites in the hierarchy show the tens and the ones, and their ids are
		// looked up through the first sprite.
		tk2dSprite[] digits = mob.GetComponentsInChildren<tk2dSprite>();
		// A mob with fewer than three sprites is left unchanged.
		if (digits.Length < 3) return;
		// Example: level 7 gives "RedNumber0" and "RedNumber7", and level 42 gives "RedNumber4"
		// and "RedNumber2".
		digits[digits.Length - 2].spriteId = digits[0].GetSpriteIdByName("RedNumber" + (level / 10));
		digits[digits.Length - 1].spriteId = digits[0].GetSpriteIdByName("RedNumber" + (level % 10));
	}

	/// <summary>
	/// Shows the player's level in blue digits on the scene objects PlayerLevel (ones),
	/// PlayerLevel2 (tens) and PlayerLevel3 (hundreds).
	/// </summary>
	void InitLevelPlayer()
	{
		for (int i = 1; i <= 3; i++)
		{
			GameObject digit = GameObject.Find(i == 1 ? "PlayerLevel" : "PlayerLevel" + i);
			// A digit object that is not in the scene is skipped, so a layout with fewer digit
			// objects still works.
			if (digit == null) continue;
			// Example: level 123 sets 3, 2 and 1.
			int d = i == 1 ? GlobalData.PLAYER_LEVEL % 10 : i == 2 ? GlobalData.PLAYER_LEVEL / 10 % 10 : GlobalData.PLAYER_LEVEL / 100;
			digit.GetComponent<tk2dSprite>().spriteId = digit.GetComponent<tk2dSprite>().GetSpriteIdByName("BlueNumber" + d);
		}
	}

	/// <summary>
	/// Parses the current level text into the four data layers so the next board scene is built
	/// from it.
	/// </summary>
	public static void PrepReload()
	{
		LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
		GlobalData.questionAsk = false;
	}

	// A save point of the board (the "SavePoint" key).
	void SavePoint()
	{
		// Saving is refused during a fight, with the "NotGood" sound.
		if (inFight) { AudioController.Play("NotGood"); return; }
		// Inventory, epics and damaged mobs are written first so that the save point holds them,
		// then the flag and the settings are saved.
		Inventory.Instance.ConvertInventoryToText();
		WhereAreMyEpics();
		PlaceDamagedMobs();
		SaveLevel.SavePoint();
		GlobalData.ExistSavePointRPG = true;
		SaveLevel.SavePlayerPrefs();
		AudioController.Play("Click");
	}

	// Back to the save point, or the level from its start when there is none.
	void LoadPoint()
	{
		// The question flag and MOB_LIFE are reset on both paths, so no prompt or fight is carried
		// into the reloaded board.
		GlobalData.questionAsk = false;
		GlobalData.MOB_LIFE = 0;
		// With a save point the board reloads from it and shows the loading text.
		if (GlobalData.ExistSavePointRPG)
		{
			GlobalData.ReloadSavePointRPG = true;
			GlobalData.reloadBoard = true;
			LoadingTXT.SetActive(true);
			Application.LoadLevel("DungeonBoardRPG");
		}
		else
		{
			// Without one, the level's own file is loaded into the level text and parsed by
			// PrepReload before the scene loads, so the board starts from the beginning.
			GlobalData.ReloadSavePointRPG = false;
			LoadLevelo.LoadGameLevelToTxtAsset(GlobalData.levelToLoad);
			PrepReload();
			Application.LoadLevel("DungeonBoardRPG");
		}
	}
}
