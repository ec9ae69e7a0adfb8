using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

// Input, path, cell reading, epics, loots and the end of a map (no piece of this class had them;
// models: GameManager.3/.5/.6, GameManagerRPG.13).
public partial class GameManagerCAMPAIGN : MonoBehaviour {

	void Awake()
	{
		instance = this;
		world = new World(36, 32, 1);
		darksLayer = new GameObject[36, 32];
		tilesLayer = new GameObject[36, 32];
		floorLayer = new GameObject[37, 33];
		inMovePos = new List<Vector3>();
		aPathX = new List<int>(); aPathY = new List<int>(); aDir = new List<int>(); aMobX = new List<int>(); aMobY = new List<int>();
		listHidden = new List<Hidden>();
		listItems = new List<Item>();
		if (listMonsters == null) listMonsters = new List<MonsterR>();
		indexValues2 = new string[8]; values2 = new int[8]; indexTest = new string[8];
		soundList = new string[6];
		miniPowerPos = new Vector3[3];
		iconPower = new GameObject[3];
		powerSprite = new tk2dSprite[3];
		modif_MobVsType = new int[6]; modif_PlayerVsType = new int[6];
		// Spell icon ids: no source gives them (69 = none).
		numberShowSpell = new int[] { 70, 71, 72, 73, 74, 75, 76, 77, 78, 79, 80, 81, 82, 83, 84, 85, 86, 87, 88, 89, 69 };
		numiRedNumbers = new int[] { 23, 43, 29, 18, 4, 8, 28, 32, 9, 1, 52 };
		if (rand == null) rand = new System.Random();
		smoothMove = 0.1f;
		nothurt = true;
		toModifLife = -1; toPlaySound = -1; toGoTeleport = -1; goPlaceEffect = -1;
		hitPlayerName = "hitPlayer";
		InventoryCAMPAIGN.Instance = InventoryObj.GetComponent<InventoryCAMPAIGN>();
	}

	// A new campaign's hero at level 1. No source gives the starting stats: plain values by class
	// (the warrior sturdier, the mage with more mana) that make the fights work.
	void NewCampaignHero()
	{
		int c = GlobalData.PLAYER_CLASSNUM;
		GlobalData.PLAYER_LIFEMAX = 50 + (c == 0 ? 10 : 0);
		GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
		GlobalData.PLAYER_MANAMAX = 12 + (c == 3 ? 10 : 0);
		GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
		GlobalData.PLAYER_ATTACK = 6 + (c == 0 || c == 4 ? 2 : 0);
		GlobalData.PLAYER_DEFENSE = 3 + (c == 0 ? 2 : 0);
		GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK;
		GlobalData.PLAYER_DEFENSE_TOTAL = GlobalData.PLAYER_DEFENSE;
		GlobalData.PLAYER_LEVEL = 1;
		GlobalData.PLAYER_XPTOLEVEL = 15;
		GlobalData.PLAYER_XP = 0;
		GlobalData.PLAYER_GOLD = 0;
		GlobalData.PLAYER_PIETY = 0;
		GlobalData.saveLeft = 3;
		GlobalData.isOnFire = 0;
		GlobalData.isPoisoned = false;
	}

	void CanGO()
	{
		cantClick = false;
		cantHitKey = false;
	}

	void ModifLife2()
	{
		myUI.UpdateLife();
		myUI.UpdateLifeBar();
	}

	void ModifLife(int life, int type)
	{
		DrinkMe(life, type);
	}

	void ModifLifeMob(int damage)
	{
		if (activeMob == null) return;
		GameObject ob = Instantiate(GameData.inBoardPrefabs[4], activeMob.transform.position, transform.rotation) as GameObject;
		ob.transform.position = new Vector3(activeMob.transform.position.x - 8, activeMob.transform.position.y - 9, -10);
		multiScriptLife = ob.GetComponentsInChildren<tk2dSprite>();
		int shown = Mathf.Abs(damage) % 1000;
		multiScriptLife[1].spriteId = multiScriptLife[1].GetSpriteIdByName("RedNumber" + (shown >= 100 ? shown / 100 : shown >= 10 ? shown / 10 : shown));
		if (shown >= 10) multiScriptLife[2].spriteId = multiScriptLife[2].GetSpriteIdByName("RedNumber" + (shown >= 100 ? (shown / 10) % 10 : shown % 10));
		if (shown >= 100) multiScriptLife[3].spriteId = multiScriptLife[3].GetSpriteIdByName("RedNumber" + shown % 10);
	}

	void ModifLifeTile(int x, int y)
	{
		counterlife++;
		GameObject lifenumTile = Instantiate(GameData.inBoardPrefabs[5], transform.position, transform.rotation) as GameObject;
		lifenumTile.transform.position = new Vector3(x * 64, y * 64, -10f);
		lifenumTile.name = "lifeNumber" + counterlife;
		modifTileNumUp(lifenumTile);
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

	void SetLayerRecursively(GameObject target, int layer)
	{
		target.layer = layer;
		foreach (Transform child in target.transform) SetLayerRecursively(child.gameObject, layer);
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
		List<Vector2> path = world.FindPath(GlobalData.PlayerPosX, GlobalData.PlayerPosY, ex, ey);
		if (path == null) return;
		for (int i = 0; i < path.Count; i++) {
			aPathX.Add((int)path[i].x);
			aPathY.Add((int)path[i].y);
			if (i > 0) aDir.Add(path[i].x > path[i - 1].x ? 0 : path[i].y > path[i - 1].y ? 1 : path[i].x < path[i - 1].x ? 2 : 3);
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
		else if (Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetButtonDown("ZoomMinus")) Zoom(1);
		else if (Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetButtonDown("ZoomPlus")) Zoom(-1);
		else if (Input.GetButton("PanRight") && !cantHitKey) Pan(-64, 0);
		else if (Input.GetButton("PanLeft") && !cantHitKey) Pan(64, 0);
		else if (Input.GetButton("PanUp") && !cantHitKey) Pan(0, -64);
		else if (Input.GetButton("PanDown") && !cantHitKey) Pan(0, 64);
		else if (Input.GetButton("Up") && !cantHitKey) StepTo(0, 1, "Up");
		else if (Input.GetButton("Down") && !cantHitKey) StepTo(0, -1, "Down");
		else if (Input.GetButton("Right") && !cantHitKey) StepTo(1, 0, "Right");
		else if (Input.GetButton("Left") && !cantHitKey) StepTo(-1, 0, "Left");
		else if (Input.GetButton("CenterCamera") && !cantHitKey) {
			CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
			StartCoroutine(WaitForKeyUp("CenterCamera"));
		}
		else if (Input.GetButton("SavePoint") && !cantHitKey) {
			SavePoint();
			StartCoroutine(WaitForKeyUp("SavePoint"));
		}
		else if (Input.GetButton("Cancel") && !cantHitKey) {
			MainMenu();
			StartCoroutine(WaitForKeyUp("Cancel"));
		}
		moreThanOne = false;
	}

	// Zoom states -2..2 (model: GameManager.KeysTest): camera zoom factor and board tile ratio per state.
	static readonly float[] zoomFactors = { 2f, 1.5f, 1f, 0.75f, 0.5f }, zoomRatios = { 128, 96, 64, 48, 32 };

	void Zoom(int step)
	{
		int z = GlobalData.zoomState + step;
		if (z < -2 || z > 2) return;
		TCAM.ZoomFactor = zoomFactors[z + 2];
		GlobalData.zoomState = z;
		CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
		StartCoroutine(WaitForCamera());
		ChangeRatio(zoomRatios[z + 2]);
	}

	// The camera's base moves one cell; keys wait until the camera is there.
	void Pan(float dx, float dy)
	{
		GlobalData.BasePosX += dx;
		GlobalData.BasePosY += dy;
		cantHitKey = true;
		camSprite.transform.DOMove(new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500f), smoothMove, true).SetId("camera").OnComplete(() => cantHitKey = false);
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
			if (x == GlobalData.MOB_LOCX && y == GlobalData.MOB_LOCY) { attackClicked = true; StartAttack(x, y); }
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
			TestFire(1);
			CheckHitPlayer();
			playerdamages = 0;
		}
		else if (LevelData.dataSpecialTilesLayer[x, y] == 2 && !dark && GlobalData.IceSpell) {
			LevelData.dataObjectsLayer[x, y] = "0-0-0-1-0-0-0-0";
			stopFire(x, y);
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
	/// full; a pickup (0-5) is taken as the puzzle's takeItem has it (model: GameManager.5); a trap (8-10, 33)
	/// strikes; the exit teleporter (27) ends the map.
	/// </summary>
	void TakeItem(int x, int y)
	{
		int type = values[1];
		bool full = GlobalData.InventoryFull;
		if (type >= 28 && type <= 32) { WalkPath(toMoveNumbers - 1); OpenNpc(type - 27, values[2]); return; }
		if (type >= 24 && type <= 26 && !full) {
			AudioController.Play("Coins");
			InventoryCAMPAIGN.Instance.loots.Add(type + "-" + values[2]);
			InventoryCAMPAIGN.Instance.ReplaceItems();
			InventoryCAMPAIGN.Instance.ConvertInventoryToText();
		}
		switch (type) {
			case 0: GlobalData.spellTaken++; break;			// book
			case 1: GlobalData.chikenTaken++; break;		// chicken
			case 2: GlobalData.manaTaken++; break;			// mana charm
			case 3: GlobalData.PLAYER_ATTACK_BONUS++; break;	// attack boost
			case 4: GlobalData.PLAYER_DEFENSE_BONUS++; break;	// defence boost
			case 5: GlobalData.PLAYER_GOLD += 80; myUI.ShowOverBonus(80); break;	// gold
		}
		if (type <= 5) { toPlaySound = 1; myUI.UpdatePlayerStats(); }
		// A teleporter (17-22) sends the hero to its pair (17 <-> 18 ...) once the move ends (model: GameManager.5).
		bool[] pairs = { teleport1B, teleport1A, teleport2B, teleport2A, teleport3B, teleport3A };
		if (type >= 17 && type <= 22 && pairs[type - 17]) toGoTeleport = (type - 17) ^ 1;
		if ((type >= 8 && type <= 10) || type == 33) StepOnTrap(type);
		WalkPath(toMoveNumbers);
		if (!(type >= 6 && type <= 10) && !(type >= 17 && type <= 23) && !(type >= 24 && type <= 26 && full)) {
			Destroy(objectsLayer[x, y]);
			world.MarkPosition(new Point3D(x, y, 0), false);
		}
		if (type == 27) WinMap();
		else MoveMonsters();
	}

	// A scene button (an inventory slot, 0-11): the carried piece is worn or read (InventoryCAMPAIGN),
	// then the hero's look and the mini-power icons show it.
	void UseLoot(int slot)
	{
		InventoryCAMPAIGN.Instance.UseLoot(slot);
		ShowUpgradePlayer();
		ReplaceActivePowers();
	}

	// A trap (model: GameManager.takeItem): the spike trap (8) weakens, the fire trap (9) hurts, the
	// spiked ball (10) poisons and the hidden trap (33) sets the hero on fire. The trap's sound
	// (soundList 2-4), its effect and the life lost show when the move ends (CheckHitPlayer).
	void StepOnTrap(int type)
	{
		AnimeHitPlayer = true;
		if (type == 8) {
			GlobalData.WEAKNESS_FORCE++;
			GlobalData.PLAYER_ATTACK_BONUS -= GlobalData.ResistWeakness ? 1 : 2;
			float ini = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP;
			GlobalData.PLAYER_ATTACK_TOTAL = ini + ini * (GlobalData.PLAYER_ATTACK_BONUS * 10f) / 100f;
			myUI.WeaknessMalus();
			goPlaceEffect = 12;
			toPlaySound = 2;
		} else if (type == 9) {
			toModifLife = LevelData.DamageTraps[GlobalData.DUNGEON_MINIZONE - 1];
			GlobalData.PLAYER_LIFE -= toModifLife;
			goPlaceEffect = 11;
			toPlaySound = 3;
		} else if (type == 10) {
			// A stronger poison than the hero's hurts; any poison renews the rounds and adds force.
			int newPow = LevelData.DamagePoison[(GlobalData.DUNGEON_ZONE - 1) * 3];
			if (newPow > GlobalData.POISON_POWER) {
				GlobalData.POISON_POWER = newPow;
				toModifLife = LevelData.DamageTrapsPoison[GlobalData.DUNGEON_ZONE - 1];
				GlobalData.PLAYER_LIFE -= toModifLife;
			}
			GlobalData.isPoisoned = true;
			GlobalData.POISON_FORCE++;
			GlobalData.POISON_ROUND = GlobalData.NbRoundPoison;
			myUI.PoisonMalus();
			goPlaceEffect = 13;
			toPlaySound = 4;
		} else {
			putOnFirePlayer();
		}
		initFace();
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

	// ------ END OF A MAP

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
	/// The map is won: the victory panel, then the campaign goes on through Dialog (GoNextMap).
	/// </summary>
	void WinMap()
	{
		cantRun = true;
		GlobalData.questionAsk = true;
		AudioController.Play("Victory");
		myUI.ReloadVictory();
	}

	/// <summary>
	/// The missing "next level" link: keep the hero, inventory and save point, then Dialog shows the
	/// story between maps and starts the next one (Dialog.StartLevel); after the last map it shows the
	/// final dialog and the ending (and, when trying, leads back to the editor: Dialog.GoBackEditor).
	/// </summary>
	void GoNextMap()
	{
		AudioController.Play("Click");
		InventoryCAMPAIGN.Instance.ConvertInventoryToText();
		GlobalData.questionAsk = false;
		GlobalData.restartCampaignLevel = false;
		GlobalData.newCampaignGame = false;
		GlobalData.nextCampaignLevel = true;
		GlobalData.loadbackCampaign = false;
		SaveLevel.SavePointCampaign();
		GlobalData.ExistSavePointCAMPAIGN = true;
		SaveLevel.SavePlayerPrefs();
		LoadingTXT.SetActive(true);
		Application.LoadLevel("Dialog");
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

	void TestPoison(int steps)
	{
		if (!GlobalData.isPoisoned || GlobalData.ResistPoison) return;
		int dmg = LevelData.DamagePoison[GlobalData.DUNGEON_MINIZONE - 1] * steps;
		playerdamages += dmg;
		if (!inFight) {
			if (toPoisonDamage == -1) toPoisonDamage = 0;
			toPoisonDamage += dmg;
		} else {
			GlobalData.PLAYER_LIFE -= dmg;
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
		for (int i = 0; i < InventoryCAMPAIGN.poolCommonClass.Count; i++)
			if (!unlocked[InventoryCAMPAIGN.poolCommonClass[i], zone]) lootcommonToFind.Add(i);
		for (int i = 0; i < InventoryCAMPAIGN.poolUncommonClass.Count; i++)
			if (!unlocked[InventoryCAMPAIGN.poolUncommonClass[i], zone]) lootuncoToFind.Add(i);
		for (int i = 0; i < InventoryCAMPAIGN.poolRareClass.Count; i++)
			if (!unlocked[InventoryCAMPAIGN.poolRareClass[i], zone]) lootrareToFind.Add(i);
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
