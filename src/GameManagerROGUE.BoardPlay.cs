using UnityEngine;
using System.Collections.Generic;

// Input, path, cell reading, epics, loots and the end of a floor (no piece of this class had them;
// models: GameManager.3/.5/.6, GameManagerRPG.13, GameManagerCAMPAIGN).
public partial class GameManagerROGUE : MonoBehaviour {

	void Awake()
	{
		instance = this;
		world = new World(36, 32, 1);
		if (listMonsters == null) listMonsters = new List<MonsterR>();
		listHidden = new List<Hidden>();
		listItems = new List<Item>();
		InventoryObj.GetComponent<InventoryROGUE>();
		if (GlobalData.newRogueGame) NewRunPlayer();
	}

	// The hero of a new run, level 1 with class stats. No source gives these values: plain stats that
	// make the fights work (as GameManagerRPG.NewLevelPlayer).
	void NewRunPlayer()
	{
		GlobalData.PLAYER_LEVEL = 1;
		GlobalData.PLAYER_XP = 0;
		GlobalData.PLAYER_XPSURPLUS = 0;
		GlobalData.PLAYER_GOLD = 0;
		GlobalData.PLAYER_PIETY = 0;
		GlobalData.PLAYER_LIFEMAX = 50 + (GlobalData.PLAYER_CLASSNUM == 0 ? 10 : 0);
		GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
		GlobalData.PLAYER_MANAMAX = 12 + (GlobalData.PLAYER_CLASSNUM == 3 ? 10 : 0);
		GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
		GlobalData.PLAYER_ATTACK = 6 + (GlobalData.PLAYER_CLASSNUM == 0 || GlobalData.PLAYER_CLASSNUM == 4 ? 2 : 0);
		GlobalData.PLAYER_DEFENSE = 3 + (GlobalData.PLAYER_CLASSNUM == 0 ? 2 : 0);
		GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK;
		GlobalData.PLAYER_DEFENSE_TOTAL = GlobalData.PLAYER_DEFENSE;
		GlobalData.POISON_FORCE = 0;
		GlobalData.WEAKNESS_FORCE = 0;
		GlobalData.isPoisoned = false;
		GlobalData.isOnFire = 0;
		GlobalData.actualRogueLevel = 0;
		GlobalData.wizardEyeLocRogue.Clear();
	}

	void CanGO()
	{
		cantClick = false;
		cantHitKey = false;
	}

	// The hero's life changed by life (type: the monster type + 1, -1 for no source, 12 for poison): number and readouts.
	void ModifLife(int life, int type)
	{
		DrinkMe(life, type);
		myUI.UpdateLifeBar();
		myUI.UpdateLife();
	}

	void ModifLife2()
	{
		myUI.UpdateLife();
		myUI.UpdateLifeBar();
	}

	void unlockAchiev(int n)
	{
		if (GlobalData.achievUnlock[n]) return;
		GlobalData.achievUnlock[n] = true;
		Debug.Log("Achievement " + n + " unlocked");
		SaveLevel.SavePlayerPrefs();
	}

	void DestroyTagObjects(string tagName)
	{
		foreach (GameObject g in GameObject.FindGameObjectsWithTag(tagName)) Destroy(g);
	}

	void testIndex(int x, int y)
	{
		indexTest = LevelData.dataObjectsLayer[x, y].Split(chArray);
	}

	void testValues(int x, int y)
	{
		indexValues = LevelData.dataObjectsLayer[x, y].Split(chArray);
		for (int i = 1; i < 8; i++) values[i] = int.Parse(indexValues[i]);
	}

	void testValues2(int x, int y)
	{
		indexValues2 = LevelData.dataObjectsLayer[x, y].Split(chArray);
		for (int i = 1; i < 8; i++) values2[i] = int.Parse(indexValues2[i]);
	}

	// ------ PATH

	/// <summary>
	/// A* from the hero to (boardX, boardY) over the unblocked cells of world. aPathX/aPathY hold the
	/// cells from the hero's (index 0) to the target; toMoveNumbers is the number of steps.
	/// </summary>
	void TracePath()
	{
		aPathX.Clear(); aPathY.Clear(); aDir.Clear(); aMobX.Clear(); aMobY.Clear();
		toMoveNumbers = 0;
		DestroyTagObjects("path");
		int ex = GlobalData.boardX, ey = GlobalData.boardY;
		if (ex == GlobalData.PlayerPosX && ey == GlobalData.PlayerPosY) { aPathX.Add(ex); aPathY.Add(ey); return; }
		if (LevelData.dataDarksLayer[ex, ey]) return;
		List<Point3D> path = world.FindPath(GlobalData.PlayerPosX, GlobalData.PlayerPosY, ex, ey);
		if (path == null) return;
		for (int i = 0; i < path.Count; i++) {
			aPathX.Add(path[i].X);
			aPathY.Add(path[i].Y);
			if (i > 0) aDir.Add(path[i].X > path[i - 1].X ? 0 : path[i].Y > path[i - 1].Y ? 1 : path[i].X < path[i - 1].X ? 2 : 3);
		}
		toMoveNumbers = path.Count - 1;
		if (GlobalData.showCursorEffect) {
			for (int i = 1; i < aPathX.Count; i++) {
				GameObject mark = Instantiate(Resources.Load("Prefabs/GameUI/PathMark"), transform.position, transform.rotation) as GameObject;
				mark.transform.position = new Vector3(aPathX[i] * 64, aPathY[i] * 64, -2);
				mark.tag = "path";
			}
		}
	}

	// ------ INPUT

	/// <summary>
	/// One frame of input. A click on a cell walks the path there, fights the mob on it, picks up the
	/// item, breaks the wall, or fires the armed power; keys move one cell, centre or save.
	/// </summary>
	void KeysTest()
	{
		if (Input.GetButton("Fire1") && !cantClick && Input.mousePosition.x < dontGo && Input.mousePosition.y < dontGo2 && Input.mousePosition.y > dontGo3)
		{
			if (!cantRun) TracePath();
			moreThanOne = aPathX.Count > 2;
			originPointX = GlobalData.PlayerPosX;
			originPointY = GlobalData.PlayerPosY;
			ClickCell(GlobalData.boardX, GlobalData.boardY);
			StartCoroutine(WaitForButtonUp());
		}
		else if (Input.GetButton("Up") && !cantHitKey) StepTo(0, 1, "Up");
		else if (Input.GetButton("Down") && !cantHitKey) StepTo(0, -1, "Down");
		else if (Input.GetButton("Right") && !cantHitKey) StepTo(1, 0, "Right");
		else if (Input.GetButton("Left") && !cantHitKey) StepTo(-1, 0, "Left");
		else if (Input.GetButton("CenterCamera") && !cantHitKey) {
			CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
			StartCoroutine(WaitForKeyUp("CenterCamera"));
		}
		else if (Input.GetButton("Cancel") && !cantHitKey) {
			MainMenu();
			StartCoroutine(WaitForKeyUp("Cancel"));
		}
		moreThanOne = false;
	}

	void StepTo(int dx, int dy, string key)
	{
		int x = GlobalData.PlayerPosX + dx, y = GlobalData.PlayerPosY + dy;
		if (x < 1 || y < 1 || x > GlobalData.COLUMNS - 2 || y > GlobalData.ROWS - 2) return;
		GlobalData.boardX = x;
		GlobalData.boardY = y;
		if (!cantRun) TracePath();
		moreThanOne = false;
		originPointX = GlobalData.PlayerPosX;
		originPointY = GlobalData.PlayerPosY;
		ClickCell(x, y);
		StartCoroutine(WaitForKeyUp(key));
	}

	void ClickCell(int x, int y)
	{
		bool dark = LevelData.dataDarksLayer[x, y];
		bool found = aPathX.Count > 0;
		testValues(x, y);
		GlobalData.PlayerToMove = toMoveNumbers;

		// A power aimed at a lit cell where no monster stands goes on as for any other cell.
		if (GlobalData.PowerSpell && (!dark || GlobalData.POWER_WizardEye) && (GlobalData.POWER_WizardEye || GlobalData.POWER_Teleport || indexValues[0] == "MOB")) {
			if (GlobalData.POWER_WizardEye) ResolveWizardEye(x, y);
			else if (GlobalData.POWER_Teleport) ResolveTeleport(x, y);
			else GoActivePower(x, y);
		}
		else if (inFight) {
			if (!finishingFight && x == GlobalData.MOB_LOCX && y == GlobalData.MOB_LOCY) { attackClicked = true; StartAttack(x, y); }
		}
		else if (indexValues[0] == "MOB" && values[1] != 11 && !dark && found && InRange(x, y)) {
			attackClicked = true;
			moreThanOne = false;
			StartAttack(x, y);
		}
		else if (indexValues[0] == "MOB" && values[1] != 11 && !dark && found) {
			attackClicked = true;
			checkPath();
			WalkPath(toMoveNumbers - 1);
			if (!moreThanOne) StartAttack(x, y);
			else { moveToFight = true; goAttackX = x; goAttackY = y; FinishMovePlayer(smoothMove); }
		}
		else if (indexValues[0] == "PLAYER" && !cantRun) {
			AudioController.Play("Toggle");
			playerdamages = 0;
			TestPoison(1);
			TestFire(1);
			CheckHitPlayer();
			playerdamages = 0;
		}
		else if (indexValues[0] == "ITEM" && !dark && !cantRun && found) {
			if (GlobalData.WallSpell && values[1] >= 8 && values[1] <= 10) DestroyItem(x, y);
			else { checkPath(); TakeItem(x, y); }
		}
		else if (LevelData.dataTilesLayer[x, y] && !dark && !cantRun && found) {
			if (!GlobalData.WallSpell) { checkPath(); WalkPath(toMoveNumbers - 1); }
			destroyWall(x, y);
		}
		else if (!dark && !cantRun && found && toMoveNumbers > 0 && (indexValues[0] == "0" || LevelData.dataSpecialTilesLayer[x, y] != 0)) {
			checkPath();
			TestPoison(toMoveNumbers);
			if (LevelData.dataSpecialTilesLayer[x, y] == 2) { TestFire(toMoveNumbers - 1); putOnFirePlayer(); }
			WalkPath(toMoveNumbers);
			if (LevelData.dataSpecialTilesLayer[x, y] != 2) TestClickWater(x, y, toMoveNumbers);
			ShowDamages();
			MoveMonsters();
		}
	}

	// A mob in line with the hero, within the class range and with open floor between, is hit from here.
	bool InRange(int x, int y)
	{
		int px = GlobalData.PlayerPosX, py = GlobalData.PlayerPosY, d = Mathf.Abs(x - px) + Mathf.Abs(y - py);
		if ((x != px && y != py) || d < 2 || d > LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] + 1) return false;
		MobPath(x, y);
		for (int i = 0; i < aMobX.Count; i++)
			if (LevelData.dataDarksLayer[aMobX[i], aMobY[i]] || LevelData.dataTilesLayer[aMobX[i], aMobY[i]] || LevelData.dataObjectsLayer[aMobX[i], aMobY[i]] != "0-0-0-1-0-0-0-0") return false;
		return true;
	}

	// The cells the mob in fight still has to cross, in line, to stand next to the hero.
	void MobPath(int mx, int my)
	{
		aMobX.Clear();
		aMobY.Clear();
		int dx = System.Math.Sign(GlobalData.PlayerPosX - mx), dy = System.Math.Sign(GlobalData.PlayerPosY - my);
		if ((dx == 0) == (dy == 0)) return;
		for (int x = mx + dx, y = my + dy; x != GlobalData.PlayerPosX || y != GlobalData.PlayerPosY; x += dx, y += dy) {
			aMobX.Add(x);
			aMobY.Add(y);
		}
	}

	// Walks the path's first steps cells (index 1 on), as one tween when there are several.
	void WalkPath(int steps)
	{
		for (int t = 1; t <= steps && t < aPathX.Count; t++) movePosition(aPathX[t], aPathY[t]);
		if (moreThanOne && !moveToFight && steps > 0) FinishMovePlayer(smoothMove);
	}

	/// <summary>
	/// Walks onto an item: loot (24 equipment, 25 potion, 26 scroll) goes to the inventory unless it is
	/// full; the exit teleporter (27) leads to the next floor. Pickups 0-5 and traps 8-10 and 33 act as the
	/// puzzle's takeItem has them (model: GameManager.5), their sound, effect and number queued for
	/// CheckHitPlayer; the traps 8-10 stay on their cell.
	/// </summary>
	void TakeItem(int x, int y)
	{
		int type = values[1];
		bool full = GlobalData.InventoryFull;
		if (type >= 28 && type <= 32) { WalkPath(toMoveNumbers - 1); OpenNpc(type - 27, values[2]); return; }
		if (type >= 24 && type <= 26 && !full) {
			AudioController.Play("Coins");
			InventoryROGUE.Instance.loots.Add(type + "-" + values[2]);
			InventoryROGUE.Instance.ReplaceItems();
			InventoryROGUE.Instance.ConvertInventoryToText();
		}
		int zone = GlobalData.DUNGEON_MINIZONE - 1;
		switch (type) {
			case 0: toPlaySound = 1; GlobalData.spellTaken++; break;			// book
			case 1: toPlaySound = 1; GlobalData.chikenTaken++; break;		// chicken
			case 2: toPlaySound = 1; GlobalData.manaTaken++; break;			// mana charm
			case 3: toPlaySound = 1; GlobalData.PLAYER_ATTACK_BONUS++; break;	// attack buff
			case 4: toPlaySound = 1; GlobalData.PLAYER_DEFENSE_BONUS++; break;	// defence buff
			case 5: toPlaySound = 1; GlobalData.PLAYER_GOLD += 80; myUI.ShowOverBonus(80); break;	// gold
			case 8:	// weakness (divine trap)
				GlobalData.WEAKNESS_FORCE++;
				GlobalData.PLAYER_ATTACK_BONUS -= GlobalData.ResistWeakness ? 1 : 2;
				myUI.WeaknessMalus();
				AnimeHitPlayer = true; goPlaceEffect = 12; toPlaySound = 2;
				break;
			case 9:	// trap (magical trap)
				toModifLife = LevelData.DamageTraps[zone];
				GlobalData.PLAYER_LIFE -= toModifLife;
				AnimeHitPlayer = true; goPlaceEffect = 11; toPlaySound = 3;
				break;
			case 10:	// poison trap (natural trap): only a stronger poison hurts and raises the power
				if (LevelData.DamagePoison[zone * 3] > GlobalData.POISON_POWER) {
					GlobalData.POISON_POWER = LevelData.DamagePoison[zone * 3];
					toModifLife = LevelData.DamageTrapsPoison[zone];
					GlobalData.PLAYER_LIFE -= toModifLife;
				}
				GlobalData.isPoisoned = true;
				GlobalData.POISON_FORCE++;
				GlobalData.POISON_ROUND = GlobalData.NbRoundPoison;
				myUI.PoisonMalus();
				AnimeHitPlayer = true; goPlaceEffect = 13; toPlaySound = 4;
				break;
			case 33: putOnFirePlayer(); break;	// fire trap
		}
		initFace();
		myUI.UpdatePlayerStats();
		// A teleporter (17-22) sends the hero to its pair (17 <-> 18 ...) once the move ends (model: GameManager.5).
		bool[] pairs = { teleport1B, teleport1A, teleport2B, teleport2A, teleport3B, teleport3A };
		if (type >= 17 && type <= 22 && pairs[type - 17]) toGoTeleport = (type - 17) ^ 1;
		WalkPath(toMoveNumbers);
		if (!(type >= 6 && type <= 10) && !(type >= 17 && type <= 23) && !(type >= 24 && type <= 26 && full)) {
			Destroy(objectsLayer[x, y]);
			world.MarkPosition(new Point3D(x, y, 0), false);
		}
		if (type == 27) GoNextFloor();
		else MoveMonsters();
	}

	/// <summary>
	/// A carried loot pressed in the inventory panel (scene button): a piece of equipment is worn, its power
	/// shown when charged; a scroll is read (LaunchSpell2). Potions have no handler in this board;
	/// an empty slot does nothing.
	/// </summary>
	void UseLoot(int slot)
	{
		if (slot >= InventoryROGUE.Instance.loots.Count) return;
		string[] loot = InventoryROGUE.Instance.loots[slot].Split(chArray);
		if (loot[0] == "24") {
			AudioController.Play("PickItem");
			InventoryROGUE.Instance.EquipLoot(slot);
			ReplaceActivePowers();
			ShowUpgradePlayer();
			myUI.UpdatePlayerStats();
		} else if (loot[0] == "26") {
			InventoryROGUE.Instance.loots.RemoveAt(slot);
			InventoryROGUE.Instance.ReplaceItems();
			InventoryROGUE.Instance.ConvertInventoryToText();
			GlobalData.KnownScrollsRogue[int.Parse(loot[1]) - 1] = true;
			LaunchSpell2(int.Parse(loot[1]), true);
		}
	}

	// An NPC (items 28-32) speaks: its panel opens with the text of its entry (model: GameManager.FillUpNpc1,
	// without the rewards); CancelNPC closes it and the NPC stays.
	void OpenNpc(int npc, int entry)
	{
		string[][] contents = { GlobalData.npc1Content, GlobalData.npc2Content, GlobalData.npc3Content, GlobalData.npc4Content, GlobalData.npc5Content };
		GameObject[] texts = { Npc1TXT, Npc2TXT, Npc3TXT, Npc4TXT, Npc5TXT };
		AudioController.Play("Read");
		GlobalData.questionAsk = true;
		(new[] { Npc1, Npc2, Npc3, Npc4, Npc5 })[npc - 1].SetActive(true);
		texts[npc - 1].SetActive(true);
		tk2dTextMesh txt = texts[npc - 1].GetComponent<tk2dTextMesh>();
		if (txt != null) { txt.text = contents[npc - 1][entry - 1].Split('#')[0]; txt.Commit(); }
	}

	void CancelNPC(int npc)
	{
		GlobalData.questionAsk = false;
		(new[] { Npc1, Npc2, Npc3, Npc4, Npc5 })[npc - 1].SetActive(false);
		(new[] { Npc1TXT, Npc2TXT, Npc3TXT, Npc4TXT, Npc5TXT })[npc - 1].SetActive(false);
		AudioController.Play("SubClick");
	}

	// ------ NEXT FLOOR

	/// <summary>
	/// After the boss or the last mob: the exit teleporter (item 27) appears where the mob fell.
	/// </summary>
	void PlaceEndTeleporter()
	{
		int x = GlobalData.MOB_LOCX, y = GlobalData.MOB_LOCY;
		LevelData.dataObjectsLayer[x, y] = "ITEM-27-0-0-0-0-0-0";
		objectsLayer[x, y] = Instantiate(Resources.Load("Prefabs/Items/Teleport4"), transform.position, transform.rotation) as GameObject;
		objectsLayer[x, y].name = "item_" + x + "_" + y;
		objectsLayer[x, y].transform.position = new Vector3(x * 64, y * 64, GlobalData.calcZ(x, y));
		world.MarkPosition(new Point3D(x, y, 0), true);
		AudioController.Play("Teleport");
	}

	/// <summary>
	/// The exit teleporter: the next floor of the run is loaded with the hero, inventory and powers kept;
	/// after the last floor the run is complete.
	/// </summary>
	void GoNextFloor()
	{
		AudioController.Play("Teleport");
		InventoryROGUE.Instance.ConvertInventoryToText();
		GlobalData.questionAsk = false;
		cantRun = true;
		if (GlobalData.actualRogueLevel + 1 >= GlobalData.levelsRogue.Count) {
			GlobalData.RogueCompleted = true;
			GlobalData.newRogueGame = false;
			GlobalData.nextRogueLevel = false;
			GlobalData.loadbackRogue = false;
			GlobalData.ExistSavePointROGUE = false;
			SaveLevel.SavePlayerPrefs();
			Application.LoadLevel("HallOfFame");
			return;
		}
		GlobalData.actualRogueLevel++;
		// The floor's zone comes from the drawn run; a new zone is announced by the next floor's Start.
		GlobalData.notNewZone = GlobalData.typeLevelsRogue[GlobalData.actualRogueLevel] == GlobalData.DUNGEON_MINIZONE;
		GlobalData.DUNGEON_MINIZONE = GlobalData.typeLevelsRogue[GlobalData.actualRogueLevel];
		GlobalData.DUNGEON_BASEZONE = GlobalData.DUNGEON_MINIZONE;
		GlobalData.rogueNumberLevelToLoad = GlobalData.levelsRogue[GlobalData.actualRogueLevel];
		GlobalData.rogueLevelToLoad = "Level " + GlobalData.rogueNumberLevelToLoad;
		LoadLevelo.LoadGameLevelToTxtAsset(GlobalData.rogueLevelToLoad);
		GlobalData.newRogueGame = false;
		GlobalData.loadbackRogue = false;
		GlobalData.nextRogueLevel = true;
		SaveLevel.SavePlayerPrefs();
		Application.LoadLevel("DungeonBoardROGUE");
	}

	// ------ FIRE

	void TestFire(int force)
	{
		if (GlobalData.isOnFire == 0) return;
		if (force <= 0) force = 0;
		int burn = LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE - 1, 1];
		if (GlobalData.isOnFire <= force) {
			playerdamages += burn * GlobalData.isOnFire;
			AudioController.Play("FireOff");
			animatedFlame.SetActive(false);
			force = GlobalData.isOnFire;
			GlobalData.isOnFire = 0;
			flameOn = false;
			effectFire.SetActive(false);
		} else {
			playerdamages += burn * force;
			GlobalData.isOnFire -= force;
		}
		if (!inFight) {
			if (toFireDamage == -1) toFireDamage = 0;
			toFireDamage += burn * force;
		} else {
			GlobalData.PLAYER_LIFE -= burn * force;
		}
	}

	// Poison ticks like fire (model: GameManager.TestPoison): each step or round costs POISON_POWER life
	// until POISON_ROUND runs out and the poison is cured.
	void TestPoison(int steps)
	{
		if (!GlobalData.isPoisoned || steps <= 0) return;
		int dmg = GlobalData.POISON_POWER * Mathf.Min(steps, GlobalData.POISON_ROUND);
		playerdamages += dmg;
		if (!inFight) {
			if (toPoisonDamage == -1) toPoisonDamage = 0;
			toPoisonDamage += dmg;
		} else {
			GlobalData.PLAYER_LIFE -= dmg;
		}
		GlobalData.POISON_ROUND -= steps;
		if (GlobalData.POISON_ROUND <= 0) {
			GlobalData.POISON_ROUND = 0;
			GlobalData.isPoisoned = false;
			GlobalData.POISON_FORCE = 0;
			GlobalData.POISON_POWER = 0;
			myUI.PoisonMalus();
			initFace();
		}
	}

	// ------ CAMERA AND TILES

	void MoveCam()
	{
		if (GlobalData.PlayerPosX * 64 - GlobalData.BasePosX < UIRatio * pixelSize) {
			newCamPosition = new Vector3(GlobalData.BasePosX - 64, GlobalData.BasePosY, -500);
			MoveToPosition(newCamPosition, smoothMove);
			GlobalData.BasePosX -= 64;
		} else if (GlobalData.PlayerPosX * 64 - GlobalData.BasePosX > (Screen.width - UIRatio2) * pixelSize) {
			newCamPosition = new Vector3(GlobalData.BasePosX + 64, GlobalData.BasePosY, -500);
			MoveToPosition(newCamPosition, smoothMove);
			GlobalData.BasePosX += 64;
		} else if (GlobalData.PlayerPosY * 64 - GlobalData.BasePosY < UIRatio * pixelSize) {
			newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY - 64, -500);
			MoveToPosition(newCamPosition, smoothMove);
			GlobalData.BasePosY -= 64;
		} else if (GlobalData.PlayerPosY * 64 - GlobalData.BasePosY > (Screen.height - UIRatio) * pixelSize) {
			newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY + 64, -500);
			MoveToPosition(newCamPosition, smoothMove);
			GlobalData.BasePosY += 64;
		}
	}

	void EraseQuadTiles(int quadX, int quadY)
	{
		for (int x = quadX - 1; x < quadX + 1; ++x)
			for (int y = quadY - 1; y < quadY + 1; ++y)
				Destroy(tilesLayer[x, y]);
	}

	// The tile prefab for each pattern of the four corner cells (a b c d as bits 8 4 2 1), as InitTiles picks it.
	static readonly int[] quadPrefab = { -1, 1, 2, 9, 0, 10, 13, 5, 3, 12, 8, 4, 11, 6, 7, 14 };

	void DrawQuadTiles(int quadX, int quadY)
	{
		for (int x = quadX - 1; x < quadX + 1; ++x)
			for (int y = quadY - 1; y < quadY + 1; ++y) {
				int k = (LevelData.dataTilesLayer[x, y] ? 8 : 0) + (LevelData.dataTilesLayer[x + 1, y] ? 4 : 0)
					+ (LevelData.dataTilesLayer[x, y + 1] ? 2 : 0) + (LevelData.dataTilesLayer[x + 1, y + 1] ? 1 : 0);
				if (quadPrefab[k] < 0) continue;
				tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[quadPrefab[k]], transform.position, transform.rotation) as GameObject;
				tilesLayer[x, y].name = "tile_" + x + "_" + y;
				tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
				tilesLayer[x, y].tag = "tile";
			}
	}

	/// <summary>
	/// After a reload: the armed spell, the alt power and the charged mini-powers show again.
	/// </summary>
	void ReplaceActivePowers()
	{
		if (GlobalData.activePower != 0) {
			CursorParticle.SetActive(true);
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
		}
		if (GlobalData.WallSpell) myUI.wallActivated.SetActive(true);
		if (GlobalData.IceSpell) myUI.iceActivated.SetActive(true);
		if (GlobalData.weaponCharge >= 3 && GlobalData.weaponPower != -1) miniPower[0].SetActive(true);
		if (GlobalData.armorCharge >= 3 && GlobalData.armorPower != -1) miniPower[1].SetActive(true);
		if (GlobalData.accessoryCharge >= 3 && GlobalData.accessoryPower != -1) miniPower[2].SetActive(true);
	}

	// ------ CURSES, EPICS, LOOTS, DAMAGED MOBS

	public void ReplaceCurses()
	{
		for (int i = 0; i < 4; i++) if (GlobalData.Cursed[i]) cursed[i].SetActive(true);
	}

	void AddSomeEpic()
	{
		int nbstart = 0;
		if (GlobalData.DUNGEON_SIZE == 1) nbstart = 1;
		else if (GlobalData.DUNGEON_SIZE == 2) nbstart = Random.Range(2, 4);
		else if (GlobalData.DUNGEON_SIZE == 3) nbstart = Random.Range(3, 5);
		if (nbstart < listMonsters.Count) {
			for (int i = 0; i < nbstart; i++) {
				int rndnb = Random.Range(0, listMonsters.Count);
				if (!listMonsters[rndnb].isBoss & listMonsters[rndnb].mobType < 6) {
					listMonsters[rndnb].mobRarity = 3;
					ColorRarity(listMonsters[rndnb].mob, 3);
				}
			}
		}
	}

	void ReplaceSomeEpic()
	{
		for (int i = 0; i < GlobalData.listEpicX.Count; i++)
			for (int j = 0; j < listMonsters.Count; j++)
				if (listMonsters[j].locX == GlobalData.listEpicX[i] & listMonsters[j].locY == GlobalData.listEpicY[i]) {
					listMonsters[j].mobRarity = 3;
					ColorRarity(listMonsters[j].mob, 3);
				}
	}

	void WhereAreMyEpics()
	{
		GlobalData.listEpicX.Clear();
		GlobalData.listEpicY.Clear();
		for (int i = 0; i < listMonsters.Count; i++)
			if (listMonsters[i].mobRarity == 3 & !listMonsters[i].isBoss & listMonsters[i].mobType < 7) {
				GlobalData.listEpicX.Add(listMonsters[i].locX);
				GlobalData.listEpicY.Add(listMonsters[i].locY);
			}
	}

	public void ReInitLoots()
	{
		lootcommonToFind.Clear();
		lootuncoToFind.Clear();
		lootrareToFind.Clear();
		bool[,] unlocked = GlobalData.VOID ? GlobalData.UnlockEquipTierVoid : GlobalData.UnlockEquipTier;
		int zone = GlobalData.DUNGEON_ZONE - 1;
		for (int i = 0; i < InventoryROGUE.poolCommonClass.Count; i++)
			if (!unlocked[InventoryROGUE.poolCommonClass[i], zone]) lootcommonToFind.Add(i);
		for (int i = 0; i < InventoryROGUE.poolUncommonClass.Count; i++)
			if (!unlocked[InventoryROGUE.poolUncommonClass[i], zone]) lootuncoToFind.Add(i);
		for (int i = 0; i < InventoryROGUE.poolRareClass.Count; i++)
			if (!unlocked[InventoryROGUE.poolRareClass[i], zone]) lootrareToFind.Add(i);
	}

	void PlaceDamagedMobs()
	{
		for (int x = 0; x < GlobalData.COLUMNS; x++)
			for (int y = 0; y < GlobalData.ROWS; y++) {
				LevelData.dataFullLife[x, y] = -1;
				for (int i = 0; i < listMonsters.Count; i++)
					if (listMonsters[i].locX == x & listMonsters[i].locY == y) LevelData.dataFullLife[x, y] = listMonsters[i].mobLife;
			}
	}

	void InitDamagedMobBar()
	{
		for (int i = 0; i < listMonsters.Count; i++) {
			if (LevelData.dataFullLife[listMonsters[i].locX, listMonsters[i].locY] != -1) {
				listMonsters[i].mobLife = LevelData.dataFullLife[listMonsters[i].locX, listMonsters[i].locY];
				int lifemax = LevelData.mobHP[listMonsters[i].mobType, listMonsters[i].mobLevel - 1];
				lifemax = Mathf.CeilToInt(lifemax + lifemax * (listMonsters[i].mobRank - 1) * 10f / 100f);
				listMonsters[i].mobBar.SetActive(true);
				tk2dSprite t = listMonsters[i].mobBar.transform.GetComponent<tk2dSprite>();
				t.scale = new Vector3(100f, listMonsters[i].mobLife * 1f / (lifemax * 1f) * 100f, 100f);
			}
		}
	}
}
