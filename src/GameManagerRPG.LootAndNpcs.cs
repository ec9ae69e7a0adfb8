/*
 * Handles what happens when the hero uses or steps onto something on the dungeon board. Potions
 * and scrolls change the shared GlobalData stats or the active power. An item cell is routed by
 * its code to a pickup, trap, teleport, door, inventory loot or NPC panel. NPC panels are filled
 * from '#'-separated content lines and the NPC's cell is kept in npcx/npcy; the RewardsNPC methods
 * later pass the stored reward strings to TestReward, which can drink a potion, read a scroll or
 * drop equipment. Before the dice-select scene loads, epic monster positions and damaged monster
 * life are written into GlobalData and LevelData so they can be applied again after a reload.
 */
using UnityEngine;

public partial class GameManagerRPG : MonoBehaviour
{
	/// <summary>
	/// Applies potion effect numItem to the shared GlobalData stats and refreshes the UI. Numbers
	/// 10 to 12, and any number outside 1 to 12, do nothing. Each case that plays a sound sets its
	/// pitch from the player's pitch setting, and only when AudioController.Play returns an object.
	/// </summary>
	public void DrinkPotion(int numItem)
	{
		switch (numItem)
		{
			case 1:
			{
				// The damage is read per dungeon zone, so DUNGEON_ZONE must be at least 1 and
				// within DamageTraps; zone 1 reads entry 0.
				GlobalData.PLAYER_LIFE -= LevelData.DamageTraps[GlobalData.DUNGEON_ZONE-1];
				myUI.UpdateLife();
				myUI.UpdateLifeBar();
				AudioObject t = AudioController.Play("Ouch"+GlobalData.PLAYER_GENDER);
				if (t!=null)
				{
					t.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
				}
				myUI.UpdatePlayerStats();
			}
			break;
			case 2:
			{
				GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
				myUI.UpdateLife();
				myUI.UpdateLifeBar();
				AudioObject t = AudioController.Play("HealingTile");
				if (t!=null)
				{
					t.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
				}
				myUI.UpdatePlayerStats();
			}
			break;
			case 3:
			{
				GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
				AudioObject t = AudioController.Play("Mana");
				if (t!=null)
				{
					t.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
				}
				myUI.UpdatePlayerStats();
			}
			break;
			case 4:
			{
				AudioController.Play("WaterFootsteps");
				// The FireOff sound and hit animation play only while the hero is burning, but
				// fireOffPlayer runs every time this potion is drunk.
				if (GlobalData.isOnFire !=0)
				{	
					AudioObject t = AudioController.Play("FireOff");
					AnimeHitPlayer = true;
				}

				fireOffPlayer();	

				// Healing is indexed by the mini-zone rather than the zone the other cases use,
				// and it is capped at PLAYER_LIFEMAX: with life 40 of 50 and a gain of 15, life
				// ends at 50.
				GlobalData.PLAYER_LIFE += LevelData.ChickenGive[GlobalData.DUNGEON_MINIZONE - 1];
				if (GlobalData.PLAYER_LIFE>GlobalData.PLAYER_LIFEMAX)
				{
					GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
				}
				myUI.UpdateLife();
				myUI.UpdateLifeBar();
				
				AudioObject t2 = AudioController.Play("HealingTile");
				if (t2!=null)
				{
					t2.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
				}
				myUI.UpdatePlayerStats();
			}
			break;
			case 5:
			{
				// Weakness stacks with each drink, and ResistWeakness halves the attack penalty to
				// one point instead of two.
				GlobalData.WEAKNESS_FORCE++;
				initFace();

				if (GlobalData.ResistWeakness)
				{
					GlobalData.PLAYER_ATTACK_BONUS--;
				}
				else
				{
					GlobalData.PLAYER_ATTACK_BONUS-=2;
				}
				// Total attack is base plus equipment, plus 10 % of that sum per bonus point,
				// rounded up. With base plus equipment 25 and bonus −2, ceil(25 × −20 / 100) = −5,
				// giving a total of 20. With bonus 3, ceil(7.5) = 8, giving a total of 33.
				int attackbonus = Mathf.CeilToInt((GlobalData.PLAYER_ATTACK+GlobalData.PLAYER_ATTACK_BONUS_EQUIP)*(GlobalData.PLAYER_ATTACK_BONUS*10f)/100f);
				GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK+GlobalData.PLAYER_ATTACK_BONUS_EQUIP+attackbonus;
				myUI.WeaknessMalus();
	
				// With POWER_Vanish set, being hurt ends the active power through ResetPower; case
				// 6 does the same only when the new poison is stronger.
				if (GlobalData.POWER_Vanish)
				{
					ResetPower();
				}
	
				AudioObject t = AudioController.Play("Ouch"+GlobalData.PLAYER_GENDER);
				AnimeHitPlayer = true;

				if (t!=null)
				{
					t.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
				}
				myUI.UpdatePlayerStats();
			}
			break;
			case 6:
			{
				int lowerPower;
				// The index reduces to 3 × (zone − 1), so only the first of each zone's three
				// poison entries is read: zone 1 reads entry 0 and zone 2 reads entry 3.
				lowerPower = LevelData.DamagePoison[1 + 3 * (GlobalData.DUNGEON_ZONE - 1) - 1];

				if (lowerPower > GlobalData.POISON_POWER) // si le poison que l'on bois est plus fort que le poison que je possède
				{
					// Poison strength only ever rises here, and the damage is taken only when it
					// does. A weaker or equal poison still sets the poisoned flag, adds a stack
					// and restarts the round count.
					GlobalData.POISON_POWER = lowerPower;
					GlobalData.PLAYER_LIFE -= LevelData.DamageTrapsPoison[GlobalData.DUNGEON_ZONE-1];
					if (GlobalData.POWER_Vanish)
					{
						ResetPower();
					}
				}
				GlobalData.isPoisoned = true;
				GlobalData.POISON_FORCE++;
				GlobalData.POISON_ROUND = GlobalData.NbRoundPoison;
				
				myUI.PoisonMalus();
				initFace();

				AudioObject t = AudioController.Play("Ouch"+GlobalData.PLAYER_GENDER);
				AnimeHitPlayer = true;

				if (t!=null)
				{
					t.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
				}	
				myUI.UpdatePlayerStats();
			}
			break;	
			case 7: 
			{
				// Cases 7 and 8 add one bonus point and recompute the total with the same 10
				// %-per-point formula as case 5. For defence with base plus equipment 30 and bonus
				// 1, ceil(3) = 3 gives 33.
				GlobalData.PLAYER_ATTACK_BONUS++;
				int attackbonus = Mathf.CeilToInt((GlobalData.PLAYER_ATTACK+GlobalData.PLAYER_ATTACK_BONUS_EQUIP)*(GlobalData.PLAYER_ATTACK_BONUS*10f)/100f);
				GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK+GlobalData.PLAYER_ATTACK_BONUS_EQUIP+attackbonus;
				myUI.TakeAttackBoost();
			}
			break;
			case 8: 
			{
				GlobalData.PLAYER_DEFENSE_BONUS++;
				int defensebonus = Mathf.CeilToInt((GlobalData.PLAYER_DEFENSE+GlobalData.PLAYER_DEFENSE_BONUS_EQUIP)*(GlobalData.PLAYER_DEFENSE_BONUS*10f)/100f);
				GlobalData.PLAYER_DEFENSE_TOTAL = GlobalData.PLAYER_DEFENSE+GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+defensebonus;
				myUI.TakeDefenseBoost();
			}
			break;
			case 9:
			{
				// Piety is capped at 999, so 950 becomes 999 rather than 1050.
				GlobalData.PLAYER_PIETY += 100;
				if (GlobalData.PLAYER_PIETY>999){
					GlobalData.PLAYER_PIETY = 999;
				}
				AudioObject t = AudioController.Play("Benediction");
				if (t!=null)
				{
					t.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
				}	
				myUI.UpdatePlayerStats();
			}
			break;
			case 10:
			break;
			case 11:
			break;
			case 12:
			break;
		}
	}

	/// <summary>
	/// Maps scroll numItem to a power shown through ShowNewPower, or for 21 to 30 casts spell
	/// numItem through LaunchSpell2 with true. Numbers outside 1 to 30 do nothing. Scroll and power
	/// numbers differ; scroll 2, for example, selects power 20.
	/// </summary>
	public void ReadScroll(int numItem)
	{
		switch (numItem)
		{
			case 1 :
			{
				// ShowNewPower runs ResetPower and then sets activePower to its argument, so this
				// earlier assignment of the same value is replaced.
				GlobalData.activePower = 3;

				ShowNewPower(3);	
			}
			break;
			case 2 :
			{
				ShowNewPower(20);
			}
			break;
			
			case 3 :
			{
				ShowNewPower(11);
			}
			break;
			
			case 4 :
			{
				ShowNewPower(18);
			}
			break;

			case 5 :
			{
				ShowNewPower(7);
			}
			break;

			case 6 :
			{
				ShowNewPower(13);
			}
			break;

			case 7 :
			{
				ShowNewPower(5);
			}
			break;

			case 8 :
			{
				// Scrolls 8 and 16 only set activePower. They skip the ResetPower call, the spell
				// button colour and the selected-spell sprite that ShowNewPower updates.
				GlobalData.activePower = 16;
			}
			break;

			case 9 :
			{
				ShowNewPower(14);
			}
			break;

			case 10 :
			{
				ShowNewPower(9);
			}
			break;

			case 11 :
			{
				ShowNewPower(8);
			}
			break;
			case 12 :
			{
				ShowNewPower(12);
			}
			break;
			case 13 :
			{
				ShowNewPower(4);
			}
			break;
			case 14 :
			{
				ShowNewPower(6);
			}
			break;
			case 15 :
			{
				ShowNewPower(1);
			}
			break;
			case 16 :
			{
				GlobalData.activePower = 17;
			}
			break;
			case 17 :
			{
				ShowNewPower(10);
			}
			break;
			case 18 :
			{
				ShowNewPower(2);
			}
			break;
			case 19:
			{
				ShowNewPower(19);
			}
			break;
			case 20 :
			{
				ShowNewPower(15);
			}
			break;
			case 21:
			{
				LaunchSpell2(21, true);
			}
			break;
			case 22:
			{
				LaunchSpell2(22, true);
			}
			break;
			case 23:
			{
				LaunchSpell2(23, true);
			}
			break;
			case 24:
			{
				LaunchSpell2(24, true);
			}
			break;
			case 25:
			{
				LaunchSpell2(25, true);
			}
			break;
			case 26:
			{
				LaunchSpell2(26, true);
			}
			break;
			case 27:
			{
				LaunchSpell2(27, true);
			}
			break;
			case 28:
			{
				LaunchSpell2(28, true);
			}
			break;
			case 29:
			{
				LaunchSpell2(29, true);
			}
			break;
			case 30:
			{
				LaunchSpell2(30, true);
			}
			break;
		}
	}

	// ------ CURSE

	public void ReplaceCurses()
	{
		// Shows curse object i for each of the four slots whose GlobalData.Cursed flag is set;
		// slots that are not cursed are left as they are and never hidden here.
		if (GlobalData.Cursed[0])
		{
			cursed[0].SetActive(true);
		}
		if (GlobalData.Cursed[1])
		{
			cursed[1].SetActive(true);
		}
		if (GlobalData.Cursed[2])
		{
			cursed[2].SetActive(true);
		}
		if (GlobalData.Cursed[3])
		{
			cursed[3].SetActive(true);
		}
	}

	/// <summary>
	/// Marks a few random monsters that are not bosses and have a type below 6 as rarity 3, then
	/// recolours them. The count depends on DUNGEON_SIZE: size 1 gives 1, size 2 gives 2 or 3 and
	/// size 3 gives 3 or 4, because the integer Random.Range excludes its upper bound. Any other
	/// size gives 0.
	/// </summary>
	private void AddSomeEpic()
	{	
		int nbstart = 0;
		int rndnb = 0;

		if (GlobalData.DUNGEON_SIZE == 1)
		{
			nbstart = 1;
		}
		else if (GlobalData.DUNGEON_SIZE == 2)
		{
			nbstart = UnityEngine.Random.Range(2,4);
		}
		else if (GlobalData.DUNGEON_SIZE == 3)
		{
			nbstart = UnityEngine.Random.Range(3, 5);
		}

		// Nothing is marked unless there are more monsters than the count. Picks can repeat and
		// rejected picks are not retried, so fewer than nbstart monsters may end up epic.
		if (nbstart<listMonsters.Count)
		{
			for (int i=0; i<nbstart; i++)
			{
				rndnb = UnityEngine.Random.Range(0,listMonsters.Count);
				if (!listMonsters[rndnb].isBoss & listMonsters[rndnb].mobType<6)
				{
					listMonsters[rndnb].mobRarity = 3;
					ColorRarity(listMonsters[rndnb].mob, 3);		
				}
			}
		}
	}

	/// <summary>
	/// Gives rarity 3 and its colour back to every monster standing on a position stored in
	/// listEpicX and listEpicY, which WhereAreMyEpics fills. The two lists are parallel: index i of
	/// one pairs with index i of the other.
	/// </summary>
	private void ReplaceSomeEpic()
	{
		for (int i=0;i<GlobalData.listEpicX.Count;i++)
		{
			for (int j=0;j<listMonsters.Count;j++)
			{
	            if (listMonsters[j].locX == GlobalData.listEpicX[i] & listMonsters[j].locY == GlobalData.listEpicY[i])
				{
					listMonsters[j].mobRarity = 3;
					ColorRarity(listMonsters[j].mob, 3);
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the stored epic positions from scratch. Each monster with rarity 3 that is not a
	/// boss and has a type below 7 adds its locX and locY at the same index of the two lists.
	/// </summary>
	private void WhereAreMyEpics()
	{
		GlobalData.listEpicX.Clear();
		GlobalData.listEpicY.Clear();

		for (int i=0;i<listMonsters.Count;i++)
		{
			if (listMonsters[i].mobRarity == 3 & !listMonsters[i].isBoss & listMonsters[i].mobType<7)
			{
				GlobalData.listEpicX.Add(listMonsters[i].locX);
				GlobalData.listEpicY.Add(listMonsters[i].locY);
			}
		}
	}

	/// <summary>
	/// Refills the three to-find lists with the indices of the common, uncommon and rare pool
	/// entries whose equipment tier for the current zone is still locked. The lists hold indices,
	/// not class values. VOID selects UnlockEquipTierVoid instead of UnlockEquipTier, and zone 1
	/// reads column 0.
	/// </summary>
	public void ReInitLoots()
	{
		lootcommonToFind.Clear();
		lootuncoToFind.Clear();
		lootrareToFind.Clear();

		if (!GlobalData.VOID)
		{
			for (int i=0;i<Inventory.poolCommonClass.Count;i++)
			{
				if (!GlobalData.UnlockEquipTier[Inventory.poolCommonClass[i], GlobalData.DUNGEON_ZONE-1])
				{
					lootcommonToFind.Add(i);
				}
			}
			for (int i=0;i<Inventory.poolUncommonClass.Count;i++)
			{
				if (!GlobalData.UnlockEquipTier[Inventory.poolUncommonClass[i], GlobalData.DUNGEON_ZONE-1])
				{
					lootuncoToFind.Add(i);
				}
			}
			for (int i=0;i<Inventory.poolRareClass.Count;i++)
			{
				if (!GlobalData.UnlockEquipTier[Inventory.poolRareClass[i], GlobalData.DUNGEON_ZONE-1])
				{
					lootrareToFind.Add(i);
				}
			}
		}
		else
		{
			for (int i=0;i<Inventory.poolCommonClass.Count;i++)
			{
				if (!GlobalData.UnlockEquipTierVoid[Inventory.poolCommonClass[i], GlobalData.DUNGEON_ZONE-1])
				{
					lootcommonToFind.Add(i);
				}
			}
			for (int i=0;i<Inventory.poolUncommonClass.Count;i++)
			{
				if (!GlobalData.UnlockEquipTierVoid[Inventory.poolUncommonClass[i], GlobalData.DUNGEON_ZONE-1])
				{
					lootuncoToFind.Add(i);
				}
			}
			for (int i=0;i<Inventory.poolRareClass.Count;i++)
			{
				if (!GlobalData.UnlockEquipTierVoid[Inventory.poolRareClass[i], GlobalData.DUNGEON_ZONE-1])
				{
					lootrareToFind.Add(i);
				}
			}
		}
	}

	// ------ chest

	private void ChooseDiceChest()
	{
		// The dice screen is refused during a fight. Otherwise the inventory is turned to text and
		// the epic positions and damaged-mob life are recorded before SaveLevel.SavePoint is
		// called. Only then are the reload flags set, and the DiceSelect scene is loaded by name.
		if (inFight) 
		{
			AudioController.Play("NotGood");
		}
		else
		{	
			AudioController.Play("Click");
			
			GlobalData.questionAsk = false;
			GlobalData.pageToReload = "DungeonBoardRPG";
			GlobalData.reloadBoard = true;

			Inventory.Instance.ConvertInventoryToText();

			WhereAreMyEpics();
			PlaceDamagedMobs();

			SaveLevel.SavePoint();
			
			GlobalData.ExistSavePointRPG=true;
			GlobalData.MOB_LIFE = 0;

			GlobalData.ReloadSavePointRPG = true;
			PrepReload();

			Application.LoadLevel("DiceSelect");
		}
	}

	/// <summary>
	/// Writes each monster's current life into LevelData.dataFullLife at its cell and −1 into every
	/// other cell of the COLUMNS × ROWS grid, so no value from an earlier call survives. If two
	/// monsters share a cell, the later one in listMonsters wins.
	/// </summary>
	private void PlaceDamagedMobs()
	{
		for (int x=0;x<GlobalData.COLUMNS;x++)
		{
			for (int y=0;y<GlobalData.ROWS;y++)
			{
				LevelData.dataFullLife[x,y] = -1;
				for (int i=0; i<listMonsters.Count;i++)
			    {
					if (listMonsters[i].locX == x & listMonsters[i].locY == y)
					{
				    	LevelData.dataFullLife[x,y] = listMonsters[i].mobLife;
					}
			    }
			}
		}
	}
	
	/// <summary>
	/// Reads dataFullLife back: each monster whose cell is not −1 gets its mobLife restored and its
	/// life bar shown, scaled to its share of maximum life. Maximum life is the table HP for its
	/// type and level plus 10 % per rank above 1, rounded up: 40 HP at rank 3 gives 48, and 24 life
	/// then scales the bar's height to 50.
	/// </summary>
	private void InitDamagedMobBar()
	{
		for (int i=0; i<listMonsters.Count;i++)
	    {
			if (LevelData.dataFullLife[listMonsters[i].locX,listMonsters[i].locY] != -1)
			{	
				listMonsters[i].mobLife = LevelData.dataFullLife[listMonsters[i].locX,listMonsters[i].locY];

				// mobLevel must be at least 1, since level 1 reads column 0 of mobHP.
				int lifemax = LevelData.mobHP[listMonsters[i].mobType, listMonsters[i].mobLevel-1];
            	lifemax = Mathf.CeilToInt(lifemax + lifemax*(listMonsters[i].mobRank-1)*10f/100f);

				listMonsters[i].mobBar.SetActive(true);
                tk2dSprite t = listMonsters[i].mobBar.transform.GetComponent<tk2dSprite>();
    	        t.scale = new Vector3(100f,listMonsters[i].mobLife*1f/(lifemax*1f)*100f,100f);
			}
	    }
	}

	// --- power / spell
	public void ShowNewPower(int powernum)	
	{
        // Ends the current power before selecting the new one. powernum must be at least 1 and
        // within numberShowSpell, since power 1 reads its sprite id from entry 0.
        ResetPower();

        GlobalData.activePower = powernum;
		
		SpellButton.GetComponent<tk2dSprite>().color = Color.white;	

		SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
		AudioController.Play ("CastSpell");
	}

	/// <summary>
	/// The flag is raised before CallInv so it is already set when the inventory opens.
	/// </summary>
	private void GoIdentify()
	{
		idAtShop = true;
		CallInv();
	}

	/// <summary>
	/// As in GoIdentify, the flag is raised before CallInv opens the inventory.
	/// </summary>
	private void BuyUncurse()
	{
		UncurseAtTemple = true;
		CallInv();
	}

	/// <summary>
	/// Fills NPC 1's panel from the content line picked by values[2], which takeItem reads as the
	/// cell id; id 1 is entry 0. The line is split on '#' into at least six fields: text, reward 1
	/// label, reward 1 content, reward 2 label, reward 2 content, and a material name loaded from
	/// Materials in Resources for the portrait. Fewer fields throw IndexOutOfRangeException.
	/// </summary>
	private void FillUpNpc1 (int x, int y)
	{
		string content = GlobalData.npc1Content[values[2]-1];

        GlobalData.questionAsk = true;
        Reward1Npc1.SetActive(true);
		Reward2Npc1.SetActive(true);

	    char[] delimit = new[] {'#'};
	    string[] t = content.Split(delimit);
		TextNpc1.text=t[0];
		TextReward1Npc1.text=t[1];
		TextReward2Npc1.text=t[3];

		ContentReward1Npc1 = t[2];
		ContentReward2Npc1 = t[4];

		PersoFace[0].GetComponent<MeshRenderer>().material=Resources.Load("Materials/"+t[5]) as Material;

		// A reward button is hidden only when its label is empty and its content is EMPTY-0. For
		// "Hello#Take it#GOLD-50##EMPTY-0#face" the first button shows and the second is hidden.
		if (t[1]==string.Empty & t[2]=="EMPTY-0")
        {
       	 Reward1Npc1.SetActive(false);
        }

		if (t[3]==string.Empty & t[4]=="EMPTY-0")
        {
       	 Reward2Npc1.SetActive(false);
        }
	}

	/// <summary>
	/// Uses the same field layout as FillUpNpc1, with NPC 2's content list, widgets and portrait
	/// slot 1; here the portrait is loaded after the buttons are decided.
	/// </summary>
	private void FillUpNpc2 (int x, int y)
	{
		string content = GlobalData.npc2Content[values[2]-1];

        GlobalData.questionAsk = true;
        Reward1Npc2.SetActive(true);
		Reward2Npc2.SetActive(true);

	    char[] delimit = new[] {'#'};
	    string[] t = content.Split(delimit);
		TextNpc2.text=t[0];
		TextReward1Npc2.text=t[1];
		TextReward2Npc2.text=t[3];

		ContentReward1Npc2 = t[2];
		ContentReward2Npc2 = t[4];

		if (t[1]==string.Empty & t[2]=="EMPTY-0")
        {
       	 Reward1Npc2.SetActive(false);
        }

		if (t[3]==string.Empty & t[4]=="EMPTY-0")
        {
       	 Reward2Npc2.SetActive(false);
        }
		
		PersoFace[1].GetComponent<MeshRenderer>().material=Resources.Load("Materials/"+t[5]) as Material;
	}

	/// <summary>
	/// NPC 3's line needs at least eight '#' fields: text, reward 1 label, ask 1, reward 1 content,
	/// reward 2 label, ask 2, reward 2 content, and portrait material. The ask fields are shown as
	/// labels that RewardsNPC3 later parses as a gold cost.
	/// </summary>
	private void FillUpNpc3 (int x, int y)
	{
		string content = GlobalData.npc3Content[values[2]-1];

        GlobalData.questionAsk = true;
        Reward1Npc3.SetActive(true);
		Reward2Npc3.SetActive(true);
		ask1NPC3.SetActive(true);
		ask2NPC3.SetActive(true);

	    char[] delimit = new[] {'#'};
	    string[] t = content.Split(delimit);
		TextNpc3.text=t[0];
		TextReward1Npc3.text=t[1];
		TextReward2Npc3.text=t[4];
		TextAsk1Npc3.text=t[2];
		TextAsk2Npc3.text=t[5];

		ContentReward1Npc3 = t[3];
		ContentReward2Npc3 = t[6];

		// An ask of "0" hides its label; an empty ask stays visible but blank.
		if (t[2]=="0")
        {
       	 ask1NPC3.SetActive(false);
        }

		if (t[5]=="0")
        {
       	 ask2NPC3.SetActive(false);
        }
		
		// For NPC 3 an empty ask counts like "0" here. A button is hidden when it has no cost, no
		// label and EMPTY-0 content.
		if ((t[2]=="0" || t[2]==string.Empty) & t[1]==string.Empty & t[3]=="EMPTY-0")
        {
       	 Reward1Npc3.SetActive(false);
        }

		if ((t[5]=="0" || t[5]==string.Empty) & t[4]==string.Empty & t[6]=="EMPTY-0")
        {
       	 Reward2Npc3.SetActive(false);
        }
		PersoFace[2].GetComponent<MeshRenderer>().material=Resources.Load("Materials/"+t[7]) as Material;
	}

	/// <summary>
	/// Uses the same layout as FillUpNpc3 for NPC 4, whose ask is a piety cost that RewardsNPC4
	/// reads.
	/// </summary>
	private void FillUpNpc4 (int x, int y)
	{
		string content = GlobalData.npc4Content[values[2]-1];

        GlobalData.questionAsk = true;
        Reward1Npc4.SetActive(true);
		Reward2Npc4.SetActive(true);
		ask1NPC4.SetActive(true);
		ask2NPC4.SetActive(true);

	    char[] delimit = new[] {'#'};
	    string[] t = content.Split(delimit);
		TextNpc4.text=t[0];
		TextReward1Npc4.text=t[1];
		TextReward2Npc4.text=t[4];
		TextAsk1Npc4.text=t[2];
		TextAsk2Npc4.text=t[5];

		ContentReward1Npc4 = t[3];
		ContentReward2Npc4 = t[6];

		if (t[2]=="0")
        {
       	 ask1NPC4.SetActive(false);
        }

		if (t[5]=="0")
        {
       	 ask2NPC4.SetActive(false);
        }

		// Unlike NPC 3, only a literal "0" ask lets a button be hidden; an empty ask keeps it
		// shown.
		if (t[2]=="0" & t[1]==string.Empty & t[3]=="EMPTY-0")
        {
       	 Reward1Npc4.SetActive(false);
        }

		if (t[5]=="0" & t[4]==string.Empty & t[6]=="EMPTY-0")
        {
       	 Reward2Npc4.SetActive(false);
        }
		
	    PersoFace[3].GetComponent<MeshRenderer>().material=Resources.Load("Materials/"+t[7]) as Material;
	}

	/// <summary>
	/// NPC 5's line has the NPC 3 layout, but fields 2 and 5 are stored as monster levels instead
	/// of being shown. Field 7 is both the monster name later passed to CreateMonster and the
	/// portrait material.
	/// </summary>
	private void FillUpNpc5 (int x, int y)
	{
		string content = GlobalData.npc5Content[values[2]-1];

        GlobalData.questionAsk = true;
        Reward1Npc5.SetActive(true);
		Reward2Npc5.SetActive(true);

	    char[] delimit = new[] {'#'};
	    string[] t = content.Split(delimit);
		TextNpc5.text=t[0];
		TextReward1Npc5.text=t[1];
		TextReward2Npc5.text=t[4];
		
		npc5Level1 = t[2];
		npc5Level2 = t[5];
		npc5Name = t[7];

		ContentReward1Npc5 = t[3];
		ContentReward2Npc5 = t[6];

		if (t[2]=="0" & t[1]==string.Empty & t[3]=="EMPTY-0")
        {
       	 Reward1Npc5.SetActive(false);
        }

		if (t[5]=="0" & t[4]==string.Empty & t[6]=="EMPTY-0")
        {
       	 Reward2Npc5.SetActive(false);
        }

		PersoFace[4].GetComponent<MeshRenderer>().material=Resources.Load("Materials/"+t[7]) as Material;
	}

	/// <summary>
	/// Closes NPC panel numi (1 to 5) without any reward, plays a click and shows UIHOLD and
	/// EQUIPEHOLD again. Any other value only clears the flag and restores the HUD.
	/// </summary>
	private void CancelNPC (int numi)
	{
		GlobalData.questionAsk = false;

		switch (numi)
		{
		    case 1:
		        Npc1.SetActive(false);
		        Npc1TXT.SetActive(false);
		    break;
			case 2:
		        Npc2.SetActive(false);
		        Npc2TXT.SetActive(false);
		    break;
			case 3:
		        Npc3.SetActive(false);
		        Npc3TXT.SetActive(false);
		    break;
			case 4:
		        Npc4.SetActive(false);
		        Npc4TXT.SetActive(false);
		    break;
			case 5:
		        Npc5.SetActive(false);
		        Npc5TXT.SetActive(false);
		    break;
		}

		AudioController.Play("SubClick");
		UIHOLD.SetActive(true);
		EQUIPEHOLD.SetActive(true);
	}

	/// <summary>
	/// Runs one second after TestReward's ITEM case. It puts the new drop into objectsLayer at the
	/// NPC's cell, taking the place of the NPC object that Destroy(temp, 1f) removes after the same
	/// delay.
	/// </summary>
	private void ReplaceReward()
	{
		objectsLayer[npcx,npcy] = reward;
	}

	/// <summary>
	/// Gives NPC 1's reward numi at no cost and closes the panel; 1 means reward 1 and any other
	/// value reward 2. The NPC object is taken out of objectsLayer, zoomed in front at z −5 and
	/// destroyed after one second.
	/// </summary>
	private void RewardsNPC1 (int numi)
	{
		GlobalData.questionAsk = false;
		Npc1.SetActive(false);
		Npc1TXT.SetActive(false);
		UIHOLD.SetActive(true);
		EQUIPEHOLD.SetActive(true);
		
		GameObject temp;
		temp = objectsLayer[npcx,npcy];
		objectsLayer[npcx,npcy] = null;
		ZoomIcon icontemp = temp.AddComponent<ZoomIcon> ();
		temp.transform.position = new Vector3(temp.transform.position.x, temp.transform.position.y,-5f);

		// The cell is freed before TestReward runs, so an ITEM reward can write its own data entry
		// and mark the cell again.
		world.MarkPosition(new Point3D(npcx,npcy, 0), false);
		LevelData.dataObjectsLayer[npcx,npcy] = "0-0-0-1";
		
		char[] gm = new[] {'-'};

		if (numi == 1)
		{
			if (ContentReward1Npc1 !="EMPTY-0")
			{
				AudioController.Play("Benediction");
				TestReward(ContentReward1Npc1, temp);
			}
			else
			{
				AudioController.Play("Debuff");
			}
		}
		else
		{
			if (ContentReward2Npc1 !="EMPTY-0")
			{
				AudioController.Play("Benediction");
				TestReward(ContentReward2Npc1, temp);
			}
			else
			{
				AudioController.Play("Debuff");
			}
		}

		Destroy(temp,1f);
	}

	/// <summary>
	/// Works like RewardsNPC1 for NPC 2, except the NPC object stays in objectsLayer here; an ITEM
	/// reward replaces that slot through ReplaceReward.
	/// </summary>
	private void RewardsNPC2 (int numi)
	{
		GlobalData.questionAsk = false;
		Npc2.SetActive(false);
		Npc2TXT.SetActive(false);
		UIHOLD.SetActive(true);
		EQUIPEHOLD.SetActive(true);
		
		GameObject temp;
		temp = objectsLayer[npcx,npcy];
		ZoomIcon icontemp = temp.AddComponent<ZoomIcon> ();
		temp.transform.position = new Vector3(temp.transform.position.x, temp.transform.position.y,-5f);

		Destroy(temp,1f);
		world.MarkPosition(new Point3D(npcx,npcy, 0), false);
		LevelData.dataObjectsLayer[npcx,npcy] = "0-0-0-1";
		
		if (numi == 1)
		{
			if (ContentReward1Npc2 !="EMPTY-0")
			{
				AudioController.Play("Benediction");
				TestReward(ContentReward1Npc2, temp);
			}
			else
			{
				AudioController.Play("Debuff");
			}
		}
		else
		{
			if (ContentReward2Npc2 !="EMPTY-0")
			{
				AudioController.Play("Benediction");
				TestReward(ContentReward2Npc2, temp);
			}
			else
			{
				AudioController.Play("Debuff");
			}
		}

		Destroy(temp,1f);
	}

	/// <summary>
	/// Gives NPC 3's reward numi after charging its gold ask, read back from the ask label. If the
	/// player has too little gold, nothing is taken and the panel stays open. Otherwise the panel
	/// closes and the NPC object is zoomed and destroyed after one second.
	/// </summary>
	private void RewardsNPC3 (int numi)
	{
		bool cancompleteassk = true; 
		bool erasenpc = true; 
		GameObject temp;
		temp = objectsLayer[npcx,npcy];
				
		if (numi == 1)
		{
			string content = TextAsk1Npc3.text;
			// The ask label must hold an integer or be empty. An empty label counts as 0, as in
			// FillUpNpc3.
			int ask = content == string.Empty ? 0 : int.Parse(content);

			if (ask > 0)
			{
				// A cost equal to the gold held is accepted: with 50 gold and an ask of 50, the
				// player ends at 0.
				if (GlobalData.PLAYER_GOLD >= ask)
				{
					AudioController.Play("Money");

					GlobalData.PLAYER_GOLD-=ask;
					if (GlobalData.PLAYER_GOLD<0)
					{
						GlobalData.PLAYER_GOLD = 0;
					}
					myUI.UpdatePlayerStats();

					if (ContentReward1Npc3 !="EMPTY-0")
					{
						AudioController.Play("Benediction");
						TestReward(ContentReward1Npc3, temp);
						// When a reward is given, erasenpc turns false and the cell's data and
						// board mark are left to TestReward, which sets them for an ITEM reward.
						// An EMPTY-0 reward lets the block below clear the cell.
						erasenpc = false;
					}
					else
					{
						AudioController.Play("Debuff");
					}
				}
				else
				{
					AudioController.Play("NotGood");
					cancompleteassk = false;
				}
			}
			else
			{
				if (ContentReward1Npc3 !="EMPTY-0")
				{
					AudioController.Play("Benediction");
					TestReward(ContentReward1Npc3, temp);
					erasenpc = false;
				}
				else
				{
					AudioController.Play("Debuff");
				}
			}
		}
		else
		{

			string content = TextAsk2Npc3.text;
			int ask = content == string.Empty ? 0 : int.Parse(content);

			if (ask > 0)
			{
				if (GlobalData.PLAYER_GOLD >= ask)
				{
					AudioController.Play("Money");

					GlobalData.PLAYER_GOLD-=ask;
					if (GlobalData.PLAYER_GOLD<0)
					{
						GlobalData.PLAYER_GOLD = 0;
					}
					myUI.UpdatePlayerStats();

					if (ContentReward2Npc3 !="EMPTY-0")
					{
						AudioController.Play("Benediction");
						TestReward(ContentReward2Npc3, temp);
						erasenpc = false;
					}
					else
					{
						AudioController.Play("Debuff");
					}
				}
				else
				{
					AudioController.Play("NotGood");
					cancompleteassk = false;
				}
			}
			else
			{
				if (ContentReward2Npc3 !="EMPTY-0")
				{
					AudioController.Play("Benediction");
					TestReward(ContentReward2Npc3, temp);
					erasenpc = false;
				}
				else
				{
					AudioController.Play("Debuff");
				}
			}
		}

		// cancompleteassk is false only when the cost could not be paid.
		if (cancompleteassk)
		{
			GlobalData.questionAsk = false;
			Npc3.SetActive(false);
			Npc3TXT.SetActive(false);
			UIHOLD.SetActive(true);
			EQUIPEHOLD.SetActive(true);
			ZoomIcon icontemp = temp.AddComponent<ZoomIcon> ();
			temp.transform.position = new Vector3(temp.transform.position.x, temp.transform.position.y,-5f);
			
			if (erasenpc)
			{
				world.MarkPosition(new Point3D(npcx,npcy, 0), false);
				LevelData.dataObjectsLayer[npcx,npcy] = "0-0-0-1";
			}
			Destroy(temp,1f);
		}
		else
		{
			AudioController.Play("NotGood");
		}
	}

	/// <summary>
	/// Follows the same flow as RewardsNPC3, but the ask is a piety cost. When the ask can't be
	/// paid, only the inner NotGood plays and the panel stays open.
	/// </summary>
	private void RewardsNPC4 (int numi)
	{
		bool cancompleteassk = true; 
		bool erasenpc = true; 
		GameObject temp;
		temp = objectsLayer[npcx,npcy];
				
		if (numi == 1)
		{
			string content = TextAsk1Npc4.text;
			int ask = content == string.Empty ? 0 : int.Parse(content);

			if (ask > 0)
			{
				if (GlobalData.PLAYER_PIETY >= ask)
				{
					AudioController.Play("Benediction");

					GlobalData.PLAYER_PIETY-=ask;
					if (GlobalData.PLAYER_PIETY<0)
					{
						GlobalData.PLAYER_PIETY = 0;
					}
					myUI.UpdatePlayerStats();

					if (ContentReward1Npc4 !="EMPTY-0")
					{
						AudioController.Play("Benediction");
						TestReward(ContentReward1Npc4, temp);
						erasenpc = false;
					}
					else
					{
						AudioController.Play("Debuff");
					}
				}
				else
				{
					AudioController.Play("NotGood");
					cancompleteassk = false;
				}
			}
			else
			{
				if (ContentReward1Npc4 !="EMPTY-0")
				{
					AudioController.Play("Benediction");
					TestReward(ContentReward1Npc4, temp);
					erasenpc = false;
				}
				else
				{
					AudioController.Play("Debuff");
				}
			}
		}
		else
		{

			string content = TextAsk2Npc4.text;
			int ask = content == string.Empty ? 0 : int.Parse(content);

			if (ask > 0)
			{
				if (GlobalData.PLAYER_PIETY >= ask)
				{
					
					AudioController.Play("Benediction");

					GlobalData.PLAYER_PIETY-=ask;
					if (GlobalData.PLAYER_PIETY<0)
					{
						GlobalData.PLAYER_PIETY = 0;
					}
					myUI.UpdatePlayerStats();

					if (ContentReward2Npc4 !="EMPTY-0")
					{
						AudioController.Play("Benediction");
						TestReward(ContentReward2Npc4, temp);
						erasenpc = false;
					}
					else
					{
						AudioController.Play("Debuff");
					}
				}
				else
				{
					AudioController.Play("NotGood");
					cancompleteassk = false;
				}
			}
			else
			{
				if (ContentReward2Npc4 !="EMPTY-0")
				{
					AudioController.Play("Benediction");
					TestReward(ContentReward2Npc4, temp);
					erasenpc = false;
				}
				else
				{
					AudioController.Play("Debuff");
				}
			}
		}

		if (cancompleteassk)
		{
			GlobalData.questionAsk = false;
			Npc4.SetActive(false);
			Npc4TXT.SetActive(false);
			UIHOLD.SetActive(true);
			EQUIPEHOLD.SetActive(true);
			ZoomIcon icontemp = temp.AddComponent<ZoomIcon> ();
			temp.transform.position = new Vector3(temp.transform.position.x, temp.transform.position.y,-5f);
			
			if (erasenpc)
			{
				world.MarkPosition(new Point3D(npcx,npcy, 0), false);
				LevelData.dataObjectsLayer[npcx,npcy] = "0-0-0-1";
			}
			Destroy(temp,1f);
		}
	}

	/// <summary>
	/// Resolves NPC 5's choice numi. A level above 0 calls CreateMonster on the NPC's cell instead
	/// of giving a reward; a level of 0 or less gives the reward through TestReward. The level
	/// fields must be integers, or int.Parse throws FormatException.
	/// </summary>
	private void RewardsNPC5 (int numi)
	{
		GlobalData.questionAsk = false;
		Npc5.SetActive(false);
		Npc5TXT.SetActive(false);
		UIHOLD.SetActive(true);
		EQUIPEHOLD.SetActive(true);
		
		GameObject temp;
		temp = objectsLayer[npcx,npcy];
		ZoomIcon icontemp = temp.AddComponent<ZoomIcon> ();
		temp.transform.position = new Vector3(temp.transform.position.x, temp.transform.position.y,-5f);

		Destroy(temp,1f);
		// The cell is cleared before the branch, so CreateMonster or an ITEM reward can then write
		// its new data entry and mark it occupied.
		world.MarkPosition(new Point3D(npcx,npcy, 0), false);
		LevelData.dataObjectsLayer[npcx,npcy] = "0-0-0-1";
		
		if (numi == 1)
		{

			int level = int.Parse(npc5Level1);
			if (level > 0)
			{
				AudioController.Play("Debuff");
				CreateMonster(level, npc5Name);
			}
			else
			{
				if (ContentReward1Npc5 !="EMPTY-0")
				{
					AudioController.Play("Benediction");
					TestReward(ContentReward1Npc5, temp);
				}
				else
				{
					AudioController.Play("Debuff");
				}
			}
		}
		else
		{
			int level = int.Parse(npc5Level2);
			if (level > 0)
			{
				AudioController.Play("Debuff");
				CreateMonster(level, npc5Name);
			}
			else
			{
				if (ContentReward2Npc5 !="EMPTY-0")
				{
					AudioController.Play("Benediction");
					TestReward(ContentReward2Npc5, temp);
				}
				else
				{
					AudioController.Play("Debuff");
				}
			}
		}

		Destroy(temp,1f);
	}

	// The player steps onto an item cell: loot (equipment, potion, scroll) goes to the inventory,
	// a pickup (book, chicken, mana charm, attack or defence boost, chest of gold, key) is taken, a
	// door opens with its key, a trap hurts, an NPC opens its panel.
	void takeItem(int movex, int movey)
	{
		// The objects tagged "path" are removed before anything else happens on the cell.
		DestroyTagObjects("path");
		testValues(movex, movey);
		// After testValues, values[1] is the item code that selects the branch, and values[2] is
		// the id used for loot and NPC content.
		int code = values[1], id = values[2];
		if (code >= 28 && code <= 32)
		{
			// The hero stays beside the NPC while its panel is open.
			AudioController.Play("Read");
			GlobalData.questionAsk = true;
			(new[] { Npc1, Npc2, Npc3, Npc4, Npc5 })[code - 28].SetActive(true);
			(new[] { Npc1TXT, Npc2TXT, Npc3TXT, Npc4TXT, Npc5TXT })[code - 28].SetActive(true);
			// UIHOLD stays hidden while the panel is open; CancelNPC and the RewardsNPC methods
			// show it again.
			UIHOLD.SetActive(false);
			// The NPC's cell is kept for the reward methods, TestReward, ReplaceReward and
			// CreateMonster.
			npcx = movex;
			npcy = movey;
			// Code 28 opens NPC 1 and so on up to code 32, which takes the final else and opens
			// NPC 5.
			if (code == 28) FillUpNpc1(movex, movey);
			else if (code == 29) FillUpNpc2(movex, movey);
			else if (code == 30) FillUpNpc3(movex, movey);
			else if (code == 31) FillUpNpc4(movex, movey);
			else FillUpNpc5(movex, movey);
			return;
		}
		if ((code >= 6 && code <= 10) || code == 33)
		{
			// A trap stays where it is and hurts the hero who steps on it.
			movePosition(movex, movey);
			AudioController.Play("Ouch" + GlobalData.PLAYER_GENDER);
			GlobalData.PLAYER_LIFE -= LevelData.DamageTraps[GlobalData.DUNGEON_ZONE - 1];
			myUI.ShowPlayerDamages(LevelData.DamageTraps[GlobalData.DUNGEON_ZONE - 1]);
			ModifLife(-LevelData.DamageTraps[GlobalData.DUNGEON_ZONE - 1], -1);
			return;
		}
		if (code >= 17 && code <= 22)
		{
			// Teleports come in pairs (17-18, 19-20, 21-22): the hero steps on one and comes out of
			// the other, when both are on the board.
			movePosition(movex, movey);
			// Slots run from 0 to 5 in code order, and XOR with 1 swaps each pair: code 19 is slot
			// 2 and leads to slot 3, while code 22 is slot 5 and leads to slot 4.
			int other = (code - 17) ^ 1;
			// The flags are in slot order, matching the rows of teleportCoord.
			bool[] placed = { teleport1A, teleport1B, teleport2A, teleport2B, teleport3A, teleport3B };
			if (placed[other]) GoTeleport(other);
			return;
		}
		// Door codes 11, 13 and 15 use key counters 0, 1 and 2. With no key the hero doesn't move
		// and the door stays on the board.
		if ((code == 11 || code == 13 || code == 15) && GlobalData.doorsKey[(code - 11) / 2] == 0)
		{
			AudioController.Play("DoorClosed");
			return;
		}
		// Code 23, and any code above 26 not caught by the branches above, is ignored and the hero
		// does not move.
		if (code == 23 || code > 26) return;
		GameObject taken = objectsLayer[movex, movey];
		objectsLayer[movex, movey] = null;
		// The loop runs backwards so RemoveAt never shifts entries not yet visited, and every item
		// listed at the cell is removed.
		for (int i = listItems.Count - 1; i >= 0; i--)
			if (listItems[i].locX == movex && listItems[i].locY == movey) listItems.RemoveAt(i);
		LevelData.dataObjectsLayer[movex, movey] = "0-0-0-1";
		world.MarkPosition(new Point3D(movex, movey, 0), false);
		AudioController.Play("PickItem");
		// Codes 24 to 26 go to the inventory as "code-id", for example "25-4". Codes 0 to 5 and 11
		// to 16 go to TakePickup; a door that reaches this line has a key.
		if (code >= 24) Inventory.Instance.loots.Add(code + "-" + id);
		else TakePickup(code);
		if (taken != null) Destroy(taken);
		// The hero moves onto the cell only after it has been emptied.
		movePosition(movex, movey);
		myUI.UpdatePlayerStats();
	}

	// As the puzzle's pickups: books, chickens and mana charms are counted, a boost adds 10 %,
	// the chest holds 80 gold, a key opens its door (11-12, 13-14, 15-16).
	void TakePickup(int code)
	{
		switch (code)
		{
			case 0: GlobalData.spellTaken++; break;
			case 1: GlobalData.chikenTaken++; break;
			case 2: GlobalData.manaTaken++; break;
			case 3: GlobalData.PLAYER_ATTACK_BONUS++; myUI.TakeAttackBoost(); break;
			case 4: GlobalData.PLAYER_DEFENSE_BONUS++; myUI.TakeDefenseBoost(); break;
			case 5: GlobalData.PLAYER_GOLD += 80; myUI.ShowOverBonus(80); break;
			// Opening a door uses up one key from its counter. Keys 12, 14 and 16 raise counters
			// 0, 1 and 2, so key 14 opens door 13.
			case 11: case 13: case 15: GlobalData.doorsKey[(code - 11) / 2]--; AudioController.Play("OpenDoor"); break;
			case 12: case 14: case 16: GlobalData.doorsKey[(code - 12) / 2]++; break;
		}
	}

	// The hero comes out of teleport slot num (teleportCoord row).
	void GoTeleport(int num)
	{
		AudioController.Play("Teleport");
		PlaceEffect(10);
		// Row num of teleportCoord holds the exit's x in column 0 and y in column 1.
		moveDirectPosition(teleportCoord[num, 0], teleportCoord[num, 1]);
	}

	// An NPC reward "KIND-n": GOLD, PIETY, LIFE, MANA, ITEM (equipment), POTION or SCROLL; EMPTY-0 is nothing.
	void TestReward(string content, GameObject npc)
	{
		string[] r = content.Split(chArray);
		// A content with no second part gives n = 0, and a kind not listed below only refreshes
		// the stats.
		int n = r.Length > 1 ? int.Parse(r[1]) : 0;
		switch (r[0])
		{
			case "GOLD": GlobalData.PLAYER_GOLD += n; myUI.ShowOverBonus(80); break;
			case "PIETY": GlobalData.PLAYER_PIETY += n; myUI.ShowOverBonus(11); break;
			case "LIFE": HealPlayer(n); break;
			// Mana is capped at PLAYER_MANAMAX: 30 of 40 plus 25 gives 40.
			case "MANA": GlobalData.PLAYER_MANA = Mathf.Min(GlobalData.PLAYER_MANAMAX, GlobalData.PLAYER_MANA + n); break;
			// POTION and SCROLL reuse DrinkPotion and ReadScroll, so n is a potion or scroll
			// number there.
			case "POTION": DrinkPotion(n); break;
			case "SCROLL": ReadScroll(n); break;
			case "ITEM":
				// The ITEM case turns the NPC's cell into an equipment drop. n indexes
				// Inventory.equip, and the prefab path is built from the zone and the item's type,
				// rarity and id: zone 2, type 1, rarity 2 and id 5 load
				// "Prefabs/Drop/Tier2/Drop125".
				LevelData.dataObjectsLayer[npcx, npcy] = "ITEM-24-" + n + "-0";
				reward = Instantiate(Resources.Load("Prefabs/Drop/Tier" + GlobalData.DUNGEON_ZONE + "/Drop" + Inventory.equip[n].type + Inventory.equip[n].rarity + Inventory.equip[n].id), transform.position, transform.rotation) as GameObject;
				// Cells are 64 units apart, and the depth comes from calcZ for that cell.
				reward.transform.position = new Vector3(npcx * 64, npcy * 64, GlobalData.calcZ(npcx, npcy));
				listItems.Add(new Item(reward, npcx, npcy));
				world.MarkPosition(new Point3D(npcx, npcy, 0), true);
				// The drop reaches objectsLayer one second later, through ReplaceReward.
				Invoke("ReplaceReward", 1f);
				break;
		}
		myUI.UpdatePlayerStats();
	}

	// NPC 5 calls a monster of that level, named "Type" or "Type-material", onto its cell.
	void CreateMonster(int level, string name)
	{
		int type = 0;
		string[] parts = name.Split(chArray);
		// The first part of name is compared with the names of MobType values 0 to 5; if none
		// matches, type stays 0.
		for (int t = 0; t < 6; t++)
			if (System.Enum.GetName(typeof(MobType), t) == parts[0]) type = t;
		int rank = LevelData.rapportLevel[level];
		// The prefab index is type × 3 + rank, clamped to 1 to 18, so entry 0 is never picked as a
		// monster, since it serves as the life bar below. Type 2 at rank 1 gives 7.
		GameObject mob = Instantiate(LevelData.mobsPrefabs[Mathf.Clamp((type * 3) + rank, 1, 18)], transform.position, transform.rotation) as GameObject;
		mob.name = "mob_" + npcx + "_" + npcy;
		mob.transform.position = new Vector3(npcx * 64, npcy * 64, GlobalData.calcZ(npcx, npcy));
		GameObject bar = Instantiate(LevelData.mobsPrefabs[0], transform.position, transform.rotation) as GameObject;
		// The bar stays hidden until InitDamagedMobBar finds damaged life for this cell.
		bar.SetActive(false);
		// The cell's data entry now records the monster's type and level in place of the NPC.
		LevelData.dataObjectsLayer[npcx, npcy] = "MOB-" + type + "-" + level + "-0";
		objectsLayer[npcx, npcy] = mob;
		listMonsters.Add(new Monster(mob, npcx, npcy, type, rank, level, GlobalData.DUNGEON_ZONE, 2, null, 0, true, 0, false, -1, bar));
		world.MarkPosition(new Point3D(npcx, npcy, 0), true);
		AudioController.Play("Roar");
	}
}
