/*
 * Computes and displays the fight preview, reveals fog tiles around wizard-eye points, rolls and
 * places loot, plays hit tweens, toggles trap visibility, fires equipment powers, and applies
 * potions or scrolls that a monster uses. UpdateFightDetail reads the GlobalData attack and
 * defense totals plus the bouncedamage and leechdamage fields, and stores its results in the
 * mobdamages and playerdamages fields. MobDrinkPotion case 2 later displays mobdamages. DropLoot
 * writes each drop to three places: the scene grid objectsLayer, the saved string grid
 * LevelData.dataObjectsLayer, and world.MarkPosition. The potion and scroll handlers change
 * GlobalData mob stats in place and then refresh myUI and the mob's bar sprite.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public partial class GameManagerRPG : MonoBehaviour {

	/// <summary>
	/// Builds the two damage previews, start text (attack-defense=) and end text (base damage, then
	/// any percent modifier and its result). modplay and modmob are percent modifiers for the
	/// player's and the mob's hit, and their sign picks the rounding.
	/// </summary>
	void UpdateFightDetail(int modplay, int modmob){

		// Player attack is rounded up before the mob's defense is subtracted: attack 12.3, mob
		// defense 5, bounce 2 gives 13 - 5 + 2 = 10.
		int yourDamageStart = Mathf.CeilToInt(GlobalData.PLAYER_ATTACK_TOTAL) - GlobalData.MOB_DEFENSE_TOTAL + bouncedamage;

		int hisDamageStart = GlobalData.MOB_ATTACK_TOTAL - Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL) + leechdamage;

		// These reUp texts are only switched on here, never off, so hiding them is left to other
		// code.
		if(reUpPlayer){
			reUpPlayerTxt.SetActive (true);
		}
		if(reUpMob){
			reUpMobTxt.SetActive (true);
		}

		string addedleech = string.Empty;
		// The leech and bounce suffixes appear in the start text only when non-zero, as a "+N"
		// term.
		if(leechdamage != 0){
			addedleech = "^C15f2ddff+"+ leechdamage;
		}

		string addedbounce = string.Empty;
		if(bouncedamage != 0){
			addedbounce = "^C15f2ddff+" + bouncedamage;
		}

		// defensePlayer is both the value shown in the mob's start text and the value subtracted
		// in the two special cases below. With a defense of 10 and poison resistance it becomes 10
		// + ceil(2.0) = 12.
		int defensePlayer = Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL);
		if(GlobalData.ResistPoison && GlobalData.MOB_TYPE == 4){
			// The 20% poison-resistance bonus is added to the displayed defense and to the
			// damage in hisDamageStart.
			defensePlayer = Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL) + Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE_TOTAL * 20f / 100f);
			hisDamageStart = GlobalData.MOB_ATTACK_TOTAL - defensePlayer + leechdamage;
		}else if(GlobalData.MOB_TYPE == 3){
			// Type 3 counts only the base defense and the equipment's, as in ResolveAttack.
			defensePlayer = Mathf.CeilToInt(GlobalData.PLAYER_DEFENSE) + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP;
			hisDamageStart = GlobalData.MOB_ATTACK_TOTAL - defensePlayer + leechdamage;
		}

		// This default text is overwritten by the element branch below, so the bonus shows as a
		// different first term.
		playerDetailStart.text = Mathf.CeilToInt(GlobalData.PLAYER_ATTACK_TOTAL) + "-" + GlobalData.MOB_DEFENSE_TOTAL + addedbounce + "=";

		//	PRENDS EN COMPTE le vs ELEMENTS
		if(GlobalData.MOB_TYPE == 1 && GlobalData.vsELEMENTS > 0){
			// Only the player's side gets the element bonus. hisDamageStart is untouched, and the
			// bonus is added after the modifiers' base is fixed here.
			int buffFire = Mathf.CeilToInt(GlobalData.PLAYER_ATTACK_TOTAL) + GlobalData.vsELEMENTS;
			playerDetailStart.text = "^C15f2ddff" + buffFire + "^Cffffffff-"+ GlobalData.MOB_DEFENSE_TOTAL + addedbounce + "=";
			yourDamageStart += GlobalData.vsELEMENTS;

		}

		playerDetailStart.Commit ();

		// A non-zero mobAdvance blanks both mob preview lines (see also the end text below), but
		// playerdamages is still computed.
		if(mobAdvance == 0){
		mobDetailStart.text = GlobalData.MOB_ATTACK_TOTAL + "-" + defensePlayer + addedleech + "=";
		mobDetailStart.Commit ();
		}else{
			mobDetailStart.text = string.Empty;
			mobDetailStart.Commit ();
		}
		
		//	MOD 
		if(modplay > 0 ){	// PLAYER
		mobdamages = yourDamageStart + Mathf.CeilToInt((yourDamageStart * modplay / 100f));
		}else{	
		mobdamages = yourDamageStart + Mathf.FloorToInt((yourDamageStart * modplay / 100f));
		}	
		
		if(modmob > 0 ){ // MOB
		playerdamages = hisDamageStart + Mathf.CeilToInt((hisDamageStart * modmob / 100f));
		}else{
		playerdamages = hisDamageStart + Mathf.FloorToInt((hisDamageStart * modmob / 100f));
		}
		
			// NEW VERSION
			if(reUpMob){
				float tempy = GlobalData.MOB_ATTACK_TOTAL;
				if(GlobalData.MOB_ATTACK_TOTAL <= 0){
					tempy = 10;
				}
				playerdamages = Mathf.CeilToInt(tempy * 10f/100f);
			}
			if(reUpPlayer){
				float tempy = GlobalData.PLAYER_ATTACK_TOTAL;
				if(GlobalData.PLAYER_ATTACK_TOTAL <= 0){
					tempy = 10;	
				}
				mobdamages = Mathf.CeilToInt(tempy * 10f/100f);
			}
			
		// FIN NEW VERSION
		
		//	affiche le post calcul
		
		string middleModPlay;
		string middleModMob;
		
		// The "%=" segment with the final value appears only for a non-zero modifier. With a
		// modifier of 0 the end text shows just the base damage, even when reUp replaced the
		// stored value.
		if(modplay < 0 ){
			middleModPlay = "^Cd50000ff" + modplay + "%^Cfc971bff=" + mobdamages;
		}else{
			if(modplay > 0 ){
				middleModPlay = "^C00ff00ff+" + modplay + "%^Cfc971bff=" + mobdamages;
			}else{
				middleModPlay = string.Empty;
			}
		}
		
		if(modmob < 0 ){
			middleModMob = "^Cd50000ff" + modmob + "%^Cfc971bff=" + playerdamages;
		}else{
			if(modmob > 0 ){
				middleModMob = "^C00ff00ff+" + modmob + "%^Cfc971bff=" + playerdamages;
			}else{
				middleModMob = string.Empty;
			}
		}

		playerDetailEnd.text = "^Cfc971bff" + yourDamageStart + middleModPlay;
		playerDetailEnd.Commit ();
		
		if(mobAdvance == 0){
		mobDetailEnd.text = "^Cfc971bff" + hisDamageStart + middleModMob ;
		mobDetailEnd.Commit ();
		}else{
			mobDetailEnd.text = string.Empty;
			mobDetailEnd.Commit ();
		}

		}

	/// <summary>
	/// For each "x,y" string in GlobalData.wizardEyeLoc, split by chArray and parsed with int.Parse
	/// (which throws on non-numeric parts), sets sprite 19 on every tile named dark_X_Y within a
	/// Manhattan distance of 2: five on the centre row, three on each adjacent row and one two rows
	/// away, 13 in all. Names that match no object are skipped.
	/// </summary>
	void retraceWizardEye(){
		int temp;
		int temp2;
		
		int tempX = 0;
		int tempY = 0;

		string[] valTxt = new string[2];

		for (int cpt=0 ; cpt < GlobalData.wizardEyeLoc.Count; cpt++) {	
			
			valTxt = GlobalData.wizardEyeLoc[cpt].Split(chArray);
			temp = int.Parse(valTxt [0]);
			temp2 = int.Parse(valTxt [1]);
			
			tempX = temp;
			tempY = temp2;
			
			//	DIRECT
			GameObject thebasicdark = GameObject.Find("dark_" + tempX + "_" + tempY);
			if(thebasicdark != null){
				thebasicdark.GetComponent<tk2dSprite>().spriteId = 19;
			}
						
			tempX = temp - 1;
			thebasicdark = GameObject.Find("dark_" + tempX + "_" + tempY);
			if(thebasicdark != null){
				thebasicdark.GetComponent<tk2dSprite>().spriteId = 19;
			}
			tempX = temp - 2;
			thebasicdark = GameObject.Find("dark_" + tempX + "_" + tempY);
			if(thebasicdark != null){
				thebasicdark.GetComponent<tk2dSprite>().spriteId = 19;
			}
			
			tempX = temp + 1;
			thebasicdark = GameObject.Find("dark_" + tempX + "_" + tempY);
			if(thebasicdark != null){
				thebasicdark.GetComponent<tk2dSprite>().spriteId = 19;
			}
			tempX = temp + 2;
			thebasicdark = GameObject.Find("dark_" + tempX + "_" + tempY);
			if(thebasicdark != null){
				thebasicdark.GetComponent<tk2dSprite>().spriteId = 19;
			}
			
			// HAUT
			tempX = temp - 1;
			// tempY stays at temp2 + 1 for the next two lookups, which change only tempX.
			tempY = temp2 + 1;
			thebasicdark = GameObject.Find("dark_" + tempX + "_" + tempY);
			if(thebasicdark != null){
				thebasicdark.GetComponent<tk2dSprite>().spriteId = 19;
			}
			tempX = temp ;
			thebasicdark = GameObject.Find("dark_" + tempX + "_" + tempY);
			if(thebasicdark != null){
				thebasicdark.GetComponent<tk2dSprite>().spriteId = 19;
			}
			tempX = temp + 1;
			thebasicdark = GameObject.Find("dark_" + tempX + "_" + tempY);
			if(thebasicdark != null){
				thebasicdark.GetComponent<tk2dSprite>().spriteId = 19;
			}
			
			tempX = temp ;
			tempY = temp2 + 2;
			thebasicdark = GameObject.Find("dark_" + tempX + "_" + tempY);
			if(thebasicdark != null){
				thebasicdark.GetComponent<tk2dSprite>().spriteId = 19;
			}
			// BAS
			tempX = temp - 1;
			tempY = temp2 - 1;
			thebasicdark = GameObject.Find("dark_" + tempX + "_" + tempY);
			if(thebasicdark != null){
				thebasicdark.GetComponent<tk2dSprite>().spriteId = 19;
			}
			tempX = temp ;
			thebasicdark = GameObject.Find("dark_" + tempX + "_" + tempY);
			if(thebasicdark != null){
				thebasicdark.GetComponent<tk2dSprite>().spriteId = 19;
			}
			tempX = temp + 1;
			thebasicdark = GameObject.Find("dark_" + tempX + "_" + tempY);
			if(thebasicdark != null){
				thebasicdark.GetComponent<tk2dSprite>().spriteId = 19;
			}
			
			
			tempX = temp ;
			tempY = temp2 - 2;
			thebasicdark = GameObject.Find("dark_" + tempX + "_" + tempY);
			if(thebasicdark != null){
				thebasicdark.GetComponent<tk2dSprite>().spriteId = 19;
			}
			
		}
	}

	/// <summary>
	/// Clears all three input and movement locks at once.
	/// </summary>
	void CanGO(){
		cantClick = false;
		cantHitKey = false;
		inMovement = false;
	}
		
	/// <summary>
	/// The Slide sound plays on both opening and closing. inventoryOn true means MoveOut was the
	/// last call.
	/// </summary>
	private void CallInv(){
		
		AudioController.Play("Slide");

		if(inventoryOn == false){
			inventoryOn = true;
			InventoryObj.GetComponent<Inventory>().MoveOut();
		}else{
			inventoryOn = false;
			InventoryObj.GetComponent<Inventory>().MoveIn();
		}

	}
	
	/// <summary>
	/// Rolls a drop for the tile at (x, y). The first roll decides whether anything drops, a second
	/// chooses equipment, potion or scroll, and for equipment a third chooses rare, uncommon or
	/// common. Random.Range with int arguments excludes its maximum, so (1, 11) yields 1 to 10 and
	/// each threshold reads as "out of 10".
	/// </summary>
	private void DropLoot(int x, int y, int rariMob){
		
		AudioObject sound = AudioController.Play("Toggle");

		
		// Defaults: a 1-in-10 drop chance. Then 1 is equipment, 2 to 5 a potion and 6 to 10 a
		// scroll; for equipment, 1 is rare, 2 to 4 uncommon and the rest common.
		int chanceToDrop = 1;
		int chanceRiche = 1;
		int treshold = 5;
		int subRare = 1;
		int subUncommon = 4;
		

		
		// adapt depending on the game-mode BASIC/FULL
		if(GlobalData.VOID == false){
			if(GlobalData.LevelReached[1] < 32){
				subRare = 0;
				subUncommon = 0;

				if(GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL){
					chanceToDrop = 2;
					chanceRiche = 2;
					treshold = 6;
				}
			}else if(GlobalData.LevelReached[1] < 63){
				subRare = 0;
				subUncommon = 3;

				if(GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL){
					subUncommon = 4;
					chanceToDrop = 2;
					chanceRiche = 2;
					treshold = 6;
				}
			}else{
				subRare = 1;
				subUncommon = 4;

				if(GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL){
					chanceToDrop = 2;
					chanceRiche = 2;
					treshold = 6;
					subRare = 2;
					subUncommon = 6;

				}
			}
		}else{
			if(GlobalData.LevelReached[2] < 32){
				subRare = 0;
				subUncommon = 0;
				
				if(GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL){
					chanceToDrop = 2;
					chanceRiche = 2;
					treshold = 6;
				}
			}else if(GlobalData.LevelReached[2] < 63){
				subRare = 0;
				subUncommon = 3;
				
				if(GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL){
					subUncommon = 4;
					chanceToDrop = 2;
					chanceRiche = 2;
					treshold = 6;
				}
			}else{
				subRare = 1;
				subUncommon = 4;
				
				if(GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL){
					chanceToDrop = 2;
					chanceRiche = 2;
					treshold = 6;
					subRare = 2;
					subUncommon = 6;
					
				}
			}
		}
		
			
		// Applied after the level table, so rariMob 3 always gives a 5-in-10 drop chance, whatever
		// the level.
		if(rariMob == 3){
			chanceToDrop = 5;
		}

		if(Random.Range(1, 11) <= chanceToDrop){
			int vari = Random.Range(1, 11);

			if(vari <= chanceRiche){

				int genDrop = Random.Range(1, 11);

				int sousVari;
				int realItemID;

				if(genDrop <= subRare){

					// An empty "to find" list falls back to a uniform pick from the whole pool.
					// Otherwise the list holds indices into the pool, and only those entries can
					// drop.
					if(lootrareToFind.Count == 0){
						sousVari = Random.Range(0, Inventory.poolRareClass.Count);
						realItemID = Inventory.poolRareClass[sousVari];

					}else{
						sousVari = Random.Range(0, lootrareToFind.Count);
						realItemID = Inventory.poolRareClass[lootrareToFind[sousVari]];

					}

				}else if(genDrop <= subUncommon){
					if(lootuncoToFind.Count == 0){
						sousVari = Random.Range(0, Inventory.poolUncommonClass.Count);
						realItemID = Inventory.poolUncommonClass[sousVari];

					}else{
						sousVari = Random.Range(0, lootuncoToFind.Count);
						realItemID = Inventory.poolUncommonClass[lootuncoToFind[sousVari]];

					}
				}else{
					if(lootcommonToFind.Count == 0){
						sousVari = Random.Range(0, Inventory.poolCommonClass.Count);
						realItemID = Inventory.poolCommonClass[sousVari];

					}else{
						sousVari = Random.Range(0, lootcommonToFind.Count);
						realItemID = Inventory.poolCommonClass[lootcommonToFind[sousVari]];

					}

				}

				// on doit gerer le skin de la Drop en fonction de la zone (Tier)

				int tempTierDROP = GlobalData.DUNGEON_MINIZONE;
				// Drop skins exist only up to tier 4, so higher minizones reuse tier 4.
				if(tempTierDROP > 4){
					tempTierDROP = 4;
				}

				// The prefab path joins the equipment's type, rarity and id with no separators.
				// Its world position puts the tile at 64 units per grid step, one z unit behind
				// calcZ.
				objectsLayer[x, y] = Instantiate(Resources.Load("Prefabs/Drop/Tier" + tempTierDROP + "/Drop" + Inventory.equip[realItemID].type + Inventory.equip[realItemID].rarity +Inventory.equip[realItemID].id), transform.position, transform.rotation) as GameObject;
				objectsLayer[x, y].transform.position = new Vector3 (x * 64, y * 64, GlobalData.calcZ(x, y) + 1);

				// Category 24 marks equipment in the saved grid, followed by the item index;
				// potions use 25 and scrolls 26 below.
				LevelData.dataObjectsLayer[x, y] = "ITEM-24-" + realItemID + "-" + 0;

				world.MarkPosition(new Point3D(x,y,0), true);
				
			}else if(vari <= treshold){

				// Potion ids run from 1 to 6 + officialDone, and KnownPotions is indexed from 0,
				// hence sousVari - 1.
				int sousVari = Random.Range(1, 7 + GlobalData.officialDone);

				// An unidentified potion shows the generic prefab 0, but the saved grid still
				// records its real id.
				if (GlobalData.KnownPotions [sousVari - 1] == false) {					
					objectsLayer [x, y] = Instantiate (Resources.Load ("Prefabs/Drop/DropPotion0"), transform.position, transform.rotation) as GameObject;					
				} else {					
					objectsLayer [x, y] = Instantiate (Resources.Load ("Prefabs/Drop/DropPotion" + sousVari), transform.position, transform.rotation) as GameObject;
				}
				objectsLayer[x, y].transform.position = new Vector3 (x * 64, y * 64, GlobalData.calcZ(x, y) + 1);

				LevelData.dataObjectsLayer[x, y] = "ITEM-25-" + sousVari + "-" + 0;

				world.MarkPosition(new Point3D(x,y,0), true);

			}else{
				
				// Scroll ids run from 1 to 30, and KnownScrolls is indexed the same way as
				// KnownPotions.
				int sousVari = Random.Range(1, 31);

				if (GlobalData.KnownScrolls [sousVari - 1] == false) {					
					objectsLayer [x, y] = Instantiate (Resources.Load ("Prefabs/Drop/DropScroll0"), transform.position, transform.rotation) as GameObject;					
				} else {					
					objectsLayer [x, y] = Instantiate (Resources.Load ("Prefabs/Drop/DropScroll" + sousVari), transform.position, transform.rotation) as GameObject;
				}

				objectsLayer[x, y].transform.position = new Vector3 (x * 64, y * 64, GlobalData.calcZ(x, y) + 1);

				LevelData.dataObjectsLayer[x, y] = "ITEM-26-" + sousVari + "-" + 0;

				world.MarkPosition(new Point3D(x,y,0), true);
			}
		}
		
	}
	
	/// <summary>
	/// Finishing any running "HitPlayer" tweens first, and resetting the scale, means a new hit
	/// starts from the rest pose instead of stacking on a half-finished punch.
	/// </summary>
	private void AnimeHit(GameObject target){
		
		if(GlobalData.ShowAnim && target != null){
			
			DOTween.Complete("HitPlayer");
			
			target.transform.localScale = new Vector3(1f,1f,1f);
			// Both punches last 0.4 s with vibrato 50 and elasticity 1, and share one id so the
			// next call can complete them together.
			target.transform.DOPunchPosition(new Vector3(4f, -10f, 0f), 0.4f, 50, 1).SetId("HitPlayer");
			target.transform.DOPunchScale(new Vector3(0.1f, 0.2f, 0), 0.4f, 50, 1).SetId("HitPlayer");
			
		}
		
	}
	
	/// <summary>
	/// Same as AnimeHit under the "HitMob" id, but the scale is not reset before punching.
	/// </summary>
	private void AnimeHitMob(GameObject target){
		
		if(GlobalData.ShowAnim && target != null){
			
			DOTween.Complete("HitMob");
			
			target.transform.DOPunchPosition(new Vector3(4f, -10f, 0f), 0.4f, 50, 1).SetId("HitMob");
			target.transform.DOPunchScale(new Vector3(0.1f, 0.2f, 0), 0.4f, 50, 1).SetId("HitMob");
			
		}
		
	}
	
	//	Detecte les pieges "vision" SE ET clic item
	public void ShowAllTraps()
	{
		// Activates every natural, divine or magical trap in listHidden, whatever the player's
		// class; null entries are skipped.
		for(int i=0; i< listHidden.Count; i++)
		{
			if(listHidden[i].obj != null)
			{
				if(listHidden[i].obj.tag == "NaturalTrap" || listHidden[i].obj.tag == "DivineTrap" || listHidden[i].obj.tag == "MagicalTrap")
				{
					listHidden[i].obj.SetActive(true);
				}
			}
		}
	}
	//	Cache les Pieges
	public void UnShowAllTraps()
	{
		// Keeps a trap visible when seeTRAPS is on or the class matches its kind: class 1 natural,
		// 2 divine, 3 magical. Every other non-null entry, whether a trap or not, is deactivated.
		for(int i = 0; i < listHidden.Count; i++)
		{
			if(listHidden[i].obj != null)
			{
				if(listHidden[i].obj.tag == "NaturalTrap" && (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 1 )) 
				{
					listHidden[i].obj.SetActive(true);
				}else if(listHidden[i].obj.tag == "DivineTrap" && (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 2))
				{
					listHidden[i].obj.SetActive(true);
				}else if(listHidden[i].obj.tag == "MagicalTrap" && (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 3)) 
				{
					listHidden[i].obj.SetActive(true);
				}else{
					listHidden[i].obj.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// isPOSSIBLE set to true means the use is refused. A power fires only when weaponCharge is at
	/// least 3, and, while cantRun is set, only if the power is not -2, 1 or 8.
	/// </summary>
	public void UseWeapon(){

		bool isPOSSIBLE = false;
		if(GlobalData.weaponCharge < 3){
			isPOSSIBLE = true;
		}		
		if(cantRun && (GlobalData.weaponPower == -2 || GlobalData.weaponPower == 1 || GlobalData.weaponPower == 8)){
			isPOSSIBLE = true;
		}

		if(!isPOSSIBLE){

			miniPower[0].SetActive(false);
				
			// Power -2 is launched without becoming the active power.
			if(GlobalData.weaponPower != -2){
				GlobalData.activePower = GlobalData.weaponPower;
			}
			LaunchSpell2(GlobalData.weaponPower, false);
			
			// The charge is reset after launching, so it must build back to 3 before the next use.
			GlobalData.weaponCharge = 0;
		}else{
			AudioController.Play("FireOff");
		}
	}


	/// <summary>
	/// Same gate as UseWeapon, applied to armorCharge and armorPower, with mini power icon 1.
	/// </summary>
	public void UseArmor(){

		bool isPOSSIBLE = false;
		if(GlobalData.armorCharge < 3){
			isPOSSIBLE = true;
		}		
		if(cantRun && (GlobalData.armorPower == -2 || GlobalData.armorPower == 1 || GlobalData.armorPower == 8)){
			isPOSSIBLE = true;
		}

		if(!isPOSSIBLE){
			
			miniPower[1].SetActive(false);
			
			if(GlobalData.armorPower != -2){
				GlobalData.activePower = GlobalData.armorPower;
			}
			LaunchSpell2(GlobalData.armorPower, false);
			
			GlobalData.armorCharge = 0;
		}else{
			AudioController.Play("FireOff");
		}
	}


	/// <summary>
	/// Same gate as UseWeapon, applied to accessoryCharge and accessoryPower, with mini power icon
	/// 2.
	/// </summary>
	public void UseAccessory(){

		bool isPOSSIBLE = false;
		if(GlobalData.accessoryCharge < 3){
			isPOSSIBLE = true;
		}		
		if(cantRun && (GlobalData.accessoryPower == -2 || GlobalData.accessoryPower == 1 || GlobalData.accessoryPower == 8)){
			isPOSSIBLE = true;
		}

		if(!isPOSSIBLE){
			miniPower[2].SetActive(false);
			
			if(GlobalData.accessoryPower != -2){
				GlobalData.activePower = GlobalData.accessoryPower;
			}
			LaunchSpell2(GlobalData.accessoryPower, false);
						
			GlobalData.accessoryCharge = 0;
		}else{
			AudioController.Play("FireOff");
		}
	}

	/// <summary>
	/// Applies potion numItem to the active mob. Case 3, cases 9 to 12 only play a sound, and any
	/// other number does nothing.
	/// </summary>
	public void MobDrinkPotion(int numItem){
	
		switch ( numItem ) {

		// Zone-based damage comes from DamageTraps at index DUNGEON_ZONE - 1. The bar is rescaled
		// only if the mob survives: 30 of 120 life gives a y scale of 25.
		case 1:
			// Potion de Poison
			
			GlobalData.MOB_LIFE = GlobalData.MOB_LIFE - LevelData.DamageTraps[(GlobalData.DUNGEON_ZONE - 1)];
			AnimeHitMob(activeMob);
			myUI.ShowMobDamages( LevelData.DamageTraps[(GlobalData.DUNGEON_ZONE - 1)]);
			myUI.UpdateLifeMob();
			
			if(GlobalData.MOB_LIFE <= 0){
				KillTheMob();
			}else{
				
				ModifLifeMob(LevelData.DamageTraps[(GlobalData.DUNGEON_ZONE - 1)]);
				
				tk2dSprite thebar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
				thebar.scale = new Vector3(100,( GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX *1f ) * 100  , 100);

			}
			
			AudioController.Play("MobDeath" + GlobalData.MOB_TYPE);
			break;
			
		case 2:
			
			// The mob is restored to full life, while the damage popup shows whatever mobdamages
			// the last preview stored.
			GlobalData.MOB_LIFE = GlobalData.MOB_LIFEMAX;
			
			myUI.ShowMobDamages( mobdamages);
			myUI.UpdateLifeMob();
			
			tk2dSprite thebar2 = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
			thebar2.scale = new Vector3(100,( GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f ) * 100  , 100);

			AudioController.Play("HealingTile");
			break;
			
		case 3:

			AudioController.Play("NotGood");			
			
			break;
		case 4:

			// The heal is indexed by minizone, not zone, and is capped at MOB_LIFEMAX.
			GlobalData.MOB_LIFE = GlobalData.MOB_LIFE +  LevelData.ChickenGive[(GlobalData.DUNGEON_MINIZONE - 1)];
			
			if (GlobalData.MOB_LIFE > GlobalData.MOB_LIFEMAX) {
				GlobalData.MOB_LIFE = GlobalData.MOB_LIFEMAX;
			}
			myUI.UpdateLifeMob();

			tk2dSprite thebar4 = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
			thebar4.scale = new Vector3(100,( GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f ) * 100  , 100);

			AudioController.Play("HealingTile");

			break;
		case 5:
			// Lower ATT potion
			int tobuff = Mathf.CeilToInt(GlobalData.MOB_ATTACK * 20f / 100f);
			GlobalData.MOB_ATTACK = GlobalData.MOB_ATTACK - tobuff;

			myUI.UpdateLifeMob();
			myUI.UpdateMobStats();
			AudioController.Play ("MobDeath" + GlobalData.MOB_TYPE);

			break;
		case 6:
			// Poison gaz
			GlobalData.MobPoisoned = true;
			// The index reduces to 3 * (DUNGEON_ZONE - 1), so zone 2 reads entry 3. This case sets
			// the poison flag and calls neither KillTheMob nor a life check.
			int tdam = LevelData.DamagePoison[(1 + 3 * (GlobalData.DUNGEON_ZONE - 1)) - 1];
			GlobalData.MOB_LIFE = GlobalData.MOB_LIFE - tdam;
			AnimeHitMob(activeMob);
			myUI.ShowMobDamages(tdam);
			ModifLifeMob(tdam);
			
			tk2dSprite thebar3 = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
			thebar3.scale = new Vector3(100,( GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f ) * 100  , 100);
			
			AudioController.Play("MobDeath" + GlobalData.MOB_TYPE);
			break;

		case 7:
			// Attack rises by 10% and defense, in the next case, by 20%, both rounded up.
			GlobalData.MOB_ATTACK = GlobalData.MOB_ATTACK +  Mathf.CeilToInt(GlobalData.MOB_ATTACK *10f / 100f);			
			myUI.UpdateLifeMob();
			myUI.UpdateMobStats();
			AudioController.Play ("MobDeath" + GlobalData.MOB_TYPE);

			break;
			
		case 8:
			GlobalData.MOB_DEFENSE = GlobalData.MOB_DEFENSE +  Mathf.CeilToInt(GlobalData.MOB_DEFENSE *20f / 100f);
			myUI.UpdateLifeMob();
			myUI.UpdateMobStats();
			AudioController.Play ("MobDeath" + GlobalData.MOB_TYPE);
			break;
		case 9:
			AudioController.Play("NotGood");
			break;
		case 10:
			AudioController.Play("NotGood");
			break;
		case 11:
			AudioController.Play("NotGood");
			break;
		case 12:
			AudioController.Play("NotGood");		
			break;
		}
	}

	/// <summary>
	/// Applies scroll numItem to the mob. Most cases only play the Debuff sound, and only 8, 22,
	/// 23, 24 and 26 change state.
	/// </summary>
	public void MobReadScroll(int numItem){
		
		switch ( numItem ) {
		case 1:
			AudioController.Play("Debuff");
			
			break;
			
		case 2:
			// Magic Resist Scroll
			AudioController.Play("Debuff");
			
			break;
			
		case 3:

			AudioController.Play("Debuff");
			
			break;
		case 4:
			// Silence scroll
			AudioController.Play("Debuff");
			
			break;

		case 5:
			// Invi Power
			AudioController.Play("Debuff");
			
			break;

		case 6:
			// Lock Power
			AudioController.Play("Debuff");
			break;

		case 7:
			// Evil Eye
			AudioController.Play("Debuff");
			break;

		case 8:
			// This is the only case that sets the active power, and it plays no sound.
			GlobalData.activePower = 16;
			break;

		case 9:
			AudioController.Play("Debuff");
			break;

		case 10:
			AudioController.Play("Debuff");
			break;

		case 11:
			AudioController.Play("Debuff");
			break;

		case 12:
			AudioController.Play("Debuff");
			break;

		case 13:
			// defusal
			AudioController.Play("Debuff");
			break;

		case 14:
			// dispel
			AudioController.Play("Debuff");
			break;

		case 15:
			// repeat
			AudioController.Play("Debuff");
			break;

		case 16:
			// power boost
			AudioController.Play("Debuff");
			break;

		case 17:
			// furious
			AudioController.Play("Debuff");
			break;
		case 18:

			AudioController.Play("Debuff");
			break;

		case 19:
			// boo
			AudioController.Play("Debuff");
			break;

		case 20:
			// raging
			AudioController.Play("Debuff");
			break;

		case 21:
			// explo
			AudioController.Play("Debuff");
			break;

		case 22:
			// Attack and, in the next case, defense drop by 30%, rounded up: 10 becomes 10 - 3 =
			// 7.
			GlobalData.MOB_ATTACK = GlobalData.MOB_ATTACK - Mathf.CeilToInt(GlobalData.MOB_ATTACK *30f / 100f);
			myUI.UpdateLifeMob();
			myUI.UpdateMobStats();
			AudioController.Play ("MobDeath" + GlobalData.MOB_TYPE);

			break;
		case 23:
			GlobalData.MOB_DEFENSE = GlobalData.MOB_DEFENSE -  Mathf.CeilToInt(GlobalData.MOB_DEFENSE *30f / 100f);
			myUI.UpdateLifeMob();
			myUI.UpdateMobStats();
			AudioController.Play ("MobDeath" + GlobalData.MOB_TYPE);

			break;
		case 24:
			// This takes 30% of current life, not maximum, rounded up, so a mob at 1 life drops to
			// 0. Only the UI text is refreshed here, with no death check or bar rescale.
			GlobalData.MOB_LIFE = GlobalData.MOB_LIFE -  Mathf.CeilToInt(GlobalData.MOB_LIFE *30f / 100f);
			myUI.UpdateLifeMob();
			myUI.UpdateMobStats();
			AudioController.Play ("MobDeath" + GlobalData.MOB_TYPE);

			break;
		case 25:
			// seeker
			AudioController.Play("Debuff");
			break;

		case 26:

			// Same zone-damage effect as potion 1, including the kill check and the bar update.
			GlobalData.MOB_LIFE = GlobalData.MOB_LIFE - LevelData.DamageTraps[(GlobalData.DUNGEON_ZONE - 1)];
			AnimeHitMob(activeMob);
			myUI.ShowMobDamages( LevelData.DamageTraps[(GlobalData.DUNGEON_ZONE - 1)]);
			myUI.UpdateLifeMob();
			
			if(GlobalData.MOB_LIFE <= 0){
				KillTheMob();
			}else{
				
				ModifLifeMob(LevelData.DamageTraps[(GlobalData.DUNGEON_ZONE - 1)]);
				
				tk2dSprite thebar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
				thebar.scale = new Vector3(100,( GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX *1f ) * 100  , 100);				
			}
			
			AudioController.Play("MobDeath" + GlobalData.MOB_TYPE);

			break;
		case 27:
			// darkness
			AudioController.Play("Debuff");
			break;
		case 28:
			// anti-no
			AudioController.Play("Debuff");
			break;
		case 29:
			// resist
			AudioController.Play("Debuff");
			break;
		case 30:
			// leech
			AudioController.Play("Debuff");
			break;
			
			
		}
		
	}
}
