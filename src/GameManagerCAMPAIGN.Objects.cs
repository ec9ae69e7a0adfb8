/*
 * Populates a campaign level from the per-cell layout data in three scans of the grid. The first
 * scan only records where the PLAYER cell is. The second scan spawns each MOB and ITEM, either
 * rolling fresh creature stats or reading back the stats saved on an earlier load, and files every
 * object into listMonsters, listItems or listHidden. The third scan, or a fallback at the recorded
 * position, creates the player, removes the dark tiles on and around it and clears the world flag
 * for the cells a creature can step onto. Every branch reads the shared buffers that testValues
 * and testValues2 fill, so any call to either replaces what the next lines see.
 */
using System;
using UnityEngine;
#pragma warning disable 649


public partial class GameManagerCAMPAIGN : MonoBehaviour
{
	/// <summary>
	/// Must run once per level load, because it clears listMonsters and resets objectsLayer before
	/// spawning, and the player is created last so that its reveal sees the creatures and items
	/// already placed. Cells are 64 units apart in x and y, with depth taken from GlobalData.calcZ.
	/// </summary>
	public void InitObjects ()
	{

		//first test : if a player is present on level better centre it
		for(int i=0;i<GlobalData.COLUMNS-1;i++)
		{
			// The loops stop at COLUMNS-2 and ROWS-2, as do the two later scans, so the last
			// column and row are never inspected. If several cells hold PLAYER, the last one
			// scanned wins. The position is needed before creatures are spawned, for the adjacency
			// test further down.
			for(int j=0;j<GlobalData.ROWS-1;j++)
			{
				testValues(i,j);
				if(indexValues[0]=="PLAYER")
				{
					GlobalData.PlayerPosX=i;
					GlobalData.PlayerPosY=j;
				}
			}
		}
	
		// Instantiate Items
		listMonsters.Clear();
		// Mathf.RoundToInt rounds halves to the even integer. With BOSSLEVEL 11, poolmax is 10 and
		// 10/4 = 2.5 gives quart 2; with BOSSLEVEL 4, poolmax is 3 and quart stays 1. This method
		// does not read either field again.
		poolmax=GlobalData.BOSSLEVEL-1;
		quart=1;
		if(poolmax>=4)
		{quart=Mathf.RoundToInt(poolmax/4f);}
		for(int i=0;i<GlobalData.COLUMNS-1;i++)
		{
			for(int j=0;j<GlobalData.ROWS-1;j++)
			{
				// Drops the reference without destroying anything. A cell that is neither MOB nor
				// ITEM stays null, and the PLAYER cell is filled only in the player scan.
				objectsLayer[i,j]=null;

				testValues(i,j);

				// CREATURES
				if(indexValues[0]=="MOB")
				{
					isBoss=false;
				
					string goodreference="";
					string goodclip="";
					int mobcombo=1;
					int mobcombogood=0;
					// On a fresh run the creature is rolled and its record rewritten; on a reload
					// (loadbackCampaign) the stored zone, combo values and boss flag are reused as
					// they are.
					if(!GlobalData.loadbackCampaign)
					{
						// Type 10 skips all rolling: its level, values[4] to values[6] and boss
						// flag stay as read, goodreference stays empty and it later loads from the
						// NPC creature folder instead. Its record below is still rebuilt from
						// those values.
						if(values[1]!=10)
						{
							// A level at or above BOSSLEVEL makes a boss and forces values[7] to
							// 1. A lower level leaves values[7] as it was read, so a flag of 1
							// still adds one to the rolled level even though isBoss is false.
							mobZoneOrigin=GlobalData.DUNGEON_ZONE;
							
							// The tile flag of a type 7 cell is cleared before the roll and set
							// true again after it, so whatever it held before, it ends up true.
							if(values[1]==7)
							{LevelData.dataTilesLayer[i,j]=false;}
						
							// Boss
							if(values[2]>=GlobalData.BOSSLEVEL){isBoss=true;values[7]=1;GlobalData.DUNGEON_BOSSTYPE=values[1];}
							else
							{isBoss=false;}
							
							// Random level
							if(values[7]==1)
							{values[2]=randomLevel(values[2]);values[2]++;} // bidouille pour les boss
							else
							{values[2]=randomLevel(values[2]);} // normal behaviour
							
							// Rappport de niveau
							mobcombo=LevelData.rapportLevel2[values[2]-GlobalData.PLAYER_LEVEL+2];
							
							// Creatures references
							goodreference="Prefabs/CreaturesZone"+mobZoneOrigin;
							if(GlobalData.VOID)
								{goodclip="Alt";}
							
							if(values[1]==7)
							{LevelData.dataTilesLayer[i,j]=true;}
							
							// mobcombo comes from rapportLevel2 indexed by mob level minus player
							// level plus 2: a level 5 mob against a level 4 player reads index 3,
							// and a mob two levels below reads index 0. The difference must keep
							// the index inside that table. Types 6 to 9 still keep the real combo
							// in values[6] but use prefab variant 1.
							mobcombogood=mobcombo;
							if(values[1]==6 || values[1]==7 || values[1]==8 || values[1]==9)
							{mobcombogood=1;}
							
							// These writes feed the record string built next, in the form
							// MOB-type-level-mob-zone-reference-combo-boss, and the reload branch
							// later reads these same positions back.
							values[4]=mobZoneOrigin;
							values[5]=mobcombogood;
							values[6]=mobcombo;
						}
						// MOB INFOS : index1_Type_index2_Level_index3_Mob_index4_Zone_index5_ReferenceType_index6_DiceCombo_index7_IsBoss
						LevelData.dataObjectsLayer[i,j]="MOB"+"-"+values[1]+"-"+values[2]+"-"+values[3]+"-"+values[4]+"-"+values[5]+"-"+values[6]+"-"+values[7];
					}
					else
					{
						// reload
						mobZoneOrigin=values[4];
						// On reload, types 8 and 9 take their prefabs from DUNGEON_BASEZONE rather
						// than the saved zone.
						if(values[1]==8 || values[1]==9)
						{mobZoneOrigin=GlobalData.DUNGEON_BASEZONE;}
						
						mobcombogood=values[5];
						mobcombo=values[6];
						// Creatures references
						goodreference="Prefabs/CreaturesZone"+mobZoneOrigin;
						if(GlobalData.VOID)
							{goodclip="Alt";}
						
						// The boss state comes only from the saved flag here, and it also sets
						// DUNGEON_BOSSTYPE, as the fresh path does.
						if(values[7]==1){isBoss=true;GlobalData.DUNGEON_BOSSTYPE=values[1];}
						else
						{isBoss=false;}
						
					}
					
					// Boss Substitution
					if(isBoss)
					{
						string mobRef2="";
						mobRef2=goodreference+"/"+"Zone"+mobZoneOrigin+"Type"+(values[1]+1)+"Mob"+mobcombogood+"Boss"+goodclip;
						// For zone 3, type 2, variant 1 with VOID set, this loads
						// Prefabs/CreaturesZone3/Zone3Type3Mob1BossAlt. The type in the path is
						// values[1]+1, and type 10 instead uses the NPC folder with values[3] as
						// the mob number.
						if(values[1]!=10)
						{objectsLayer[i,j]=Instantiate(Resources.Load(goodreference+"/"+"Zone"+mobZoneOrigin+"Type"+(values[1]+1)+"Mob"+mobcombogood+"Boss"+goodclip), transform.position, transform.rotation) as GameObject;}
						else
						{objectsLayer[i,j]=Instantiate(Resources.Load("Prefabs/CreaturesNPC"+"/"+"Type11"+"Mob"+values[3]+"Boss"), transform.position, transform.rotation) as GameObject;}
						// Bosses sit 6 units higher than ordinary creatures on the same cell.
						objectsLayer[i,j].transform.position = new Vector3(i * 64,j * 64 + 6, GlobalData.calcZ(i,j));
					}
					else
					{
						string mobRef2="";
						mobRef2=goodreference+"/"+"Zone"+mobZoneOrigin+"Type"+(values[1]+1)+"Mob"+mobcombogood+goodclip;
						if(values[1]!=10)
						{objectsLayer[i,j]=Instantiate(Resources.Load(goodreference+"/"+"Zone"+mobZoneOrigin+"Type"+(values[1]+1)+"Mob"+mobcombogood+goodclip), transform.position, transform.rotation) as GameObject;}
						else
						{objectsLayer[i,j]=Instantiate(Resources.Load("Prefabs/CreaturesNPC"+"/"+"Type11"+"Mob"+values[3]), transform.position, transform.rotation) as GameObject;}
						// An ordinary creature sits at cell corner (i*64, j*64), so a creature at
						// (2,3) lands at (128,192).
						objectsLayer[i,j].transform.position = new Vector3(i * 64,j * 64, GlobalData.calcZ(i,j));
					}
					
					// The mob_i_j name encodes the cell, so the object can be located again by its
					// coordinates.
					objectsLayer[i,j].name="mob_"+i+"_"+j;
					
					// The player reveal clears this flag only for cells that hold no creature,
					// wall or blocking item, so true marks the cell as taken.
					world.MarkPosition(new GameManagerCAMPAIGN.Point3D(i, j, 0), true);
					
					// Passes level, type and boss state, in that order, after the final level has
					// been rolled or read back.
					UpdateRedNumbers(objectsLayer[i,j],values[2],values[1],isBoss);
					
					if(GlobalData.PLAYER_CLASSNUM!=4 && values[1]==6)
					{
						hiddenObjectsLayer[i,j]=Instantiate(LevelData.itemsPrefabs[5] , objectsLayer[i,j].transform.position, objectsLayer[i,j].transform.rotation) as GameObject;
						objectsLayer[i,j].SetActive(false);
						listHidden.Add(new Hidden(objectsLayer[i,j],i,j));
					}
					
					if(GlobalData.PLAYER_CLASSNUM!=0 && values[1]==7)
					{
						objectsLayer[i,j].SetActive(false);
						listHidden.Add(new Hidden(objectsLayer[i,j],i,j));
					}
					
					// Types 6 and 7 skip TestRarity, so the mobRarity passed to MonsterR below is
					// whatever the field already holds.
					if(values[1]!=7 && values[1]!=6)
					{
						TestRarity(objectsLayer[i,j],values[2]);
					}
					
					// Player adjacent
					if((((i-1==GlobalData.PlayerPosX) & (j==GlobalData.PlayerPosY)) || ((i+1==GlobalData.PlayerPosX) & (j==GlobalData.PlayerPosY))|| ((j-1==GlobalData.PlayerPosY) & (i==GlobalData.PlayerPosX))|| ((j+1==GlobalData.PlayerPosY) & (i==GlobalData.PlayerPosX))) && values[1]!=7 && values[1]!=6 )
					{
						// This branch is taken when the creature is directly left, right, below or
						// above the recorded player cell (diagonals do not count) and is not type
						// 6 or 7. Such a creature starts awake. The status sprite from
						// playerPrefabs[14] is parented to the creature at local offset
						// (12,21,-2).
						GameObject spPrefab=Instantiate(LevelData.playerPrefabs[14], objectsLayer[i,j].transform.position, transform.rotation) as GameObject;
						anim=spPrefab.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Awake");
						spPrefab.transform.parent=objectsLayer[i,j].transform;
						spPrefab.transform.localPosition = new Vector3(12,21,-2);
						
						// The life bar is placed 31 units left of and 29 units below the creature
						// at z = -4, then parented and kept inactive until needed.
						mobLifeBar=Instantiate(LevelData.mobsPrefabs[0] , objectsLayer[i,j].transform.position, transform.rotation) as GameObject;
						mobLifeBar.transform.position = new Vector3( objectsLayer[i,j].transform.position.x-31,  objectsLayer[i,j].transform.position.y-29, -4);
						mobLifeBar.name="mobLifeBar";
						mobLifeBar.transform.parent = objectsLayer[i,j].transform;
						mobLifeBar.SetActive(false);
							
						// The state argument 1 marks the creature as awake. The level argument
						// after it is relative to the current 20-level band: level 45 with
						// DUNGEON_MINIZONE 3 gives 45 - 40 = 5.
						listMonsters.Add(new MonsterR(objectsLayer[i,j],i,j,values[1],values[5],mobcombo,values[2],(values[2]-(GlobalData.DUNGEON_MINIZONE-1)*20),mobZoneOrigin,1,spPrefab,0,false,mobRarity,isBoss,-1,mobLifeBar));
					}
					else
					{
						// Every other creature starts with the Sleeping clip and state 0, built
						// the same way as above.
						GameObject spPrefab=Instantiate(LevelData.playerPrefabs[14], objectsLayer[i,j].transform.position, transform.rotation) as GameObject;
						anim=spPrefab.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");
						spPrefab.transform.parent=objectsLayer[i,j].transform;
						spPrefab.transform.localPosition = new Vector3(12,21,-2);
						
						mobLifeBar=Instantiate(LevelData.mobsPrefabs[0] , objectsLayer[i,j].transform.position, transform.rotation) as GameObject;
						mobLifeBar.transform.position = new Vector3(objectsLayer[i,j].transform.position.x-31, objectsLayer[i,j].transform.position.y-29, -4);
						mobLifeBar.name="mobLifeBar";
						mobLifeBar.transform.parent = objectsLayer[i,j].transform;
						mobLifeBar.SetActive(false);

						listMonsters.Add(new MonsterR(objectsLayer[i,j],i,j,values[1],values[5],mobcombo,values[2],(values[2]-(GlobalData.DUNGEON_MINIZONE-1)*20),mobZoneOrigin,0,spPrefab,0,false,mobRarity,isBoss,-1,mobLifeBar));
					}
					
					// Awake
					if(GlobalData.DRAGON!=0 && (values[1]!=8 && values[1]!=9))
					{
						// anim still holds this creature's animator, so when DRAGON is non-zero
						// every creature except types 8 and 9 switches to Alert. The last entry in
						// listMonsters is the one just added.
						anim.Play("Alert");
						listMonsters[listMonsters.Count-1].mobState=2;
					}
				}
				
				// ITEMS
				if(indexValues[0]=="ITEM" && indexValues[1]!="99")
				{
					// Book of Spells (-> Itemization)
					if(values[1]==24)
					{
						// Equipment drops are looked up through InventoryCAMPAIGN.equip at index
						// values[2], and their prefab path concatenates type, rarity and id under
						// the current zone tier.
						objectsLayer[i,j]=Instantiate(Resources.Load("Prefabs/Drop/Tier"+GlobalData.DUNGEON_ZONE+"/Drop"+InventoryCAMPAIGN.equip[values[2]].type+InventoryCAMPAIGN.equip[values[2]].rarity+InventoryCAMPAIGN.equip[values[2]].id), transform.position, transform.rotation) as GameObject;
						// Items are placed one unit further along z than a creature on the same
						// cell would be.
						objectsLayer[i,j].transform.position = new Vector3(i * 64,j * 64, GlobalData.calcZ(i,j)+1);
					}
					// Potion Unknown / Potion
					else if(values[1]==25)
					{
						// KnownPotionsCampaign is zero-based while potion numbers start at 1. An
						// unidentified potion shows the generic DropPotion0 prefab.
						if(!GlobalData.KnownPotionsCampaign[values[2]-1])
						{objectsLayer[i,j]=Instantiate(Resources.Load("Prefabs/Drop/"+"DropPotion"+"0"), transform.position, transform.rotation) as GameObject;}
						else
						{objectsLayer[i,j]=Instantiate(Resources.Load("Prefabs/Drop/"+"DropPotion"+values[2]), transform.position, transform.rotation) as GameObject;}
						objectsLayer[i,j].transform.position = new Vector3(i * 64,j * 64, GlobalData.calcZ(i,j)+1);
					}
					// Scroll Unknown / Scroll
					else if(values[1]==26)
					{
						// Scrolls follow the same numbering: number values[2] is known at index
						// values[2]-1, and unknown scrolls show DropScroll0.
						if(!GlobalData.KnownScrollsCampaign[values[2]-1])
						{objectsLayer[i,j]=Instantiate(Resources.Load("Prefabs/Drop/"+"DropScroll"+"0"), transform.position, transform.rotation) as GameObject;}
						else
						{objectsLayer[i,j]=Instantiate(Resources.Load("Prefabs/Drop/"+"DropScroll"+values[2]), transform.position, transform.rotation) as GameObject;}
						objectsLayer[i,j].transform.position = new Vector3(i * 64,j * 64, GlobalData.calcZ(i,j)+1);
					}
					// Staff of Exploding Magic
					else if(values[1]==27)
					{
						// Type 27 always uses the Teleport4 prefab, whatever values[2] holds.
						objectsLayer[i,j]=Instantiate(Resources.Load("Prefabs/Items/Teleport4"), transform.position, transform.rotation) as GameObject;
						objectsLayer[i,j].transform.position = new Vector3(i * 64,j * 64, GlobalData.calcZ(i,j)+1);
					}
					// NPCs
					// 28 to 32 = npc
					else if(values[1]==28)
					{
						// Types 28 to 33 use itemsPrefabs four slots lower, so type 28 loads index
						// 24 and type 33 loads index 29.
						objectsLayer[i,j]=Instantiate(LevelData.itemsPrefabs[values[1]-4], transform.position, transform.rotation) as GameObject;
						objectsLayer[i,j].transform.position = new Vector3(i * 64, j * 64, GlobalData.calcZ(i,j)+1);
					}
					else if(values[1]==29)
					{
						objectsLayer[i,j]=Instantiate(LevelData.itemsPrefabs[values[1]-4], transform.position, transform.rotation) as GameObject;
						objectsLayer[i,j].transform.position = new Vector3(i * 64, j * 64, GlobalData.calcZ(i,j)+1);
					}
					else if(values[1]==30)
					{
						objectsLayer[i,j]=Instantiate(LevelData.itemsPrefabs[values[1]-4], transform.position, transform.rotation) as GameObject;
						objectsLayer[i,j].transform.position = new Vector3(i * 64, j * 64, GlobalData.calcZ(i,j)+1);
					}
					else if(values[1]==31)
					{
						objectsLayer[i,j]=Instantiate(LevelData.itemsPrefabs[values[1]-4], transform.position, transform.rotation) as GameObject;
						objectsLayer[i,j].transform.position = new Vector3(i * 64, j * 64, GlobalData.calcZ(i,j)+1);
					}
					else if(values[1]==32)
					{
						objectsLayer[i,j]=Instantiate(LevelData.itemsPrefabs[values[1]-4], transform.position, transform.rotation) as GameObject;
						objectsLayer[i,j].transform.position = new Vector3(i * 64, j * 64, GlobalData.calcZ(i,j)+1);
					}
					else if(values[1]==33)
					{
						objectsLayer[i,j]=Instantiate(LevelData.itemsPrefabs[values[1]-4], transform.position, transform.rotation) as GameObject;
						objectsLayer[i,j].transform.position = new Vector3(i * 64, j * 64, GlobalData.calcZ(i,j)+1);
					}
					// Items
					else
					{
						
						// Every other item type indexes itemsPrefabs directly by type, so the
						// array must have a slot for each such type.
						objectsLayer[i,j]=Instantiate(LevelData.itemsPrefabs[values[1]], transform.position, transform.rotation) as GameObject;
						objectsLayer[i,j].transform.position = new Vector3(i * 64, j * 64, GlobalData.calcZ(i,j)+1);
					}
					
					// The item_i_j name encodes the cell, the same way creature names do.
					objectsLayer[i,j].name="item_"+i+"_"+j;
					
					char[] splitter=new char[]{'#'};

					// Types missing from this switch, such as 23 to 27, are created but added to
					// neither list.
					switch(values[1])
					{
					case 0:
						// Only type 0 gets the book tag.
						objectsLayer[i,j].tag = "book";
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 1:
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 2:
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 3:
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 4:
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 5:
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 6:
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 7:
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					// Type 8 is listed as visible when seeTRAPS is set or the class number is 2.
					// Otherwise it is deactivated and listed as hidden.
					case 8:
						//Spike Trap
						if(GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM==2)
						{
							listItems.Add(new Item(objectsLayer[i,j],i,j));
						}
						else
						{
							objectsLayer[i,j].SetActive(false);
							listHidden.Add(new Hidden(objectsLayer[i,j],i,j));
						}
						break;
					// Type 9 is shown for class 3 or when seeTRAPS is set.
					case 9:
						//Fire Trap
						if(GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM==3)
						{
							listItems.Add(new Item(objectsLayer[i,j],i,j));
						}
						else
						{
							objectsLayer[i,j].SetActive(false);
							listHidden.Add(new Hidden(objectsLayer[i,j],i,j));
						}
						break;
					// Type 10 is shown for class 1 or when seeTRAPS is set.
					case 10:
						//Bouncing Chained Spiked Ball
						if(GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM==1)
						{
							listItems.Add(new Item(objectsLayer[i,j],i,j));
						}
						else
						{
							objectsLayer[i,j].SetActive(false);
							listHidden.Add(new Hidden(objectsLayer[i,j],i,j));
						}
						break;
					case 11:
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 12:
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 13:
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 14:
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 15:
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 16:
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 17:
						// Types 17 to 22 are three teleporter pairs, A and B. Each stores its cell
						// in teleportCoord rows 0 to 5 in type order and sets its presence flag. A
						// later cell of the same type overwrites the earlier one.
						teleportCoord[0,0]=i;teleportCoord[0,1]=j;
						teleport1A=true;
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 18:
						teleportCoord[1,0]=i;teleportCoord[1,1]=j;
						teleport1B=true;
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 19:
						teleportCoord[2,0]=i;teleportCoord[2,1]=j;
						teleport2A=true;
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 20:
						teleportCoord[3,0]=i;teleportCoord[3,1]=j;
						teleport2B=true;
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 21:
						teleportCoord[4,0]=i;teleportCoord[4,1]=j;
						teleport3A=true;
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 22:
						teleportCoord[5,0]=i;teleportCoord[5,1]=j;
						teleport3B=true;
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 28:
						// NPC entries are '#'-separated records chosen by values[2]-1. For types
						// 28 and 29, field 5 holds the sprite name, and TrimEnd strips every
						// trailing 'b' before the lookup, so "wizardbb" becomes "wizard".
						string[] separator=GlobalData.npc1Content[values[2]-1].Split(splitter);
						string tileaspect=separator[5].TrimEnd(new char[]{'b'});
						objectsLayer[i,j].GetComponent<tk2dSprite>().spriteId=objectsLayer[i,j].GetComponent<tk2dSprite>().GetSpriteIdByName(tileaspect);
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 29:
						
						string[] separator2=GlobalData.npc2Content[values[2]-1].Split(splitter);
						string tileaspect2=separator2[5].TrimEnd(new char[]{'b'});
						objectsLayer[i,j].GetComponent<tk2dSprite>().spriteId=objectsLayer[i,j].GetComponent<tk2dSprite>().GetSpriteIdByName(tileaspect2);
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 30:
						
						string[] separator3=GlobalData.npc3Content[values[2]-1].Split(splitter);
						// Types 30 to 32 take the sprite name from field 7 instead of field 5.
						string tileaspect3=separator3[7].TrimEnd(new char[]{'b'});
						objectsLayer[i,j].GetComponent<tk2dSprite>().spriteId=objectsLayer[i,j].GetComponent<tk2dSprite>().GetSpriteIdByName(tileaspect3);
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 31:
						
						string[] separator4=GlobalData.npc4Content[values[2]-1].Split(splitter);
						string tileaspect4=separator4[7].TrimEnd(new char[]{'b'});
						objectsLayer[i,j].GetComponent<tk2dSprite>().spriteId=objectsLayer[i,j].GetComponent<tk2dSprite>().GetSpriteIdByName(tileaspect4);
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					case 32:
						
						string[] separator5=GlobalData.npc5Content[values[2]-1].Split(splitter);
						string tileaspect5=separator5[7].TrimEnd(new char[]{'b'});
						objectsLayer[i,j].GetComponent<tk2dSprite>().spriteId=objectsLayer[i,j].GetComponent<tk2dSprite>().GetSpriteIdByName(tileaspect5);
						listItems.Add(new Item(objectsLayer[i,j],i,j));
						break;
					// Type 33 is shown only when seeTRAPS is set, with no class exception.
					case 33:
						if(GlobalData.seeTRAPS)
						{
							listItems.Add(new Item(objectsLayer[i,j],i,j));
						}
						else
						{
							objectsLayer[i,j].SetActive(false);
							listHidden.Add(new Hidden(objectsLayer[i,j],i,j));
						}
						break;
					}
				}
			}
		}
		
		// Runs after the creature scan, once every creature and its life bar exist.
		InitDamagedMobBar();
		// Then instantiate player
		bool isPlayer=false;
		// The player scan runs last, so the reveal checks below see the layout data with all
		// creatures and items in place.
		for(int a=0;a<GlobalData.COLUMNS-1;a++)
		{
			for(int b=0;b<GlobalData.ROWS-1;b++)
			{
				testValues(a,b); // Used by Player too
				// testValues2 fills the separate indexValues2 and values2 buffers. The neighbour
				// checks therefore read their cells without overwriting indexValues, which still
				// drives the PLAYER test.
				testValues2(a,b);
				if(indexValues[0]=="PLAYER")
				{
					isPlayer=true;
					// The player object is parented to a PlayerHolder object created at the same
					// position.
					objectsLayer[a,b] = Instantiate(LevelData.playerPrefabs[0], transform.position, transform.rotation) as GameObject;
					objectsLayer[a,b].name="player";
					objectsLayer[a,b].transform.position = new Vector3(a * 64,b * 64, GlobalData.calcZ(a,b));
					playerHolder=Instantiate(LevelData.playerPrefabs[16], objectsLayer[a,b].transform.position, transform.rotation) as GameObject;
					playerHolder.name="PlayerHolder";
					objectsLayer[a,b].transform.parent=playerHolder.transform;
					
					// anow and bnow are the columns to the left and right, cnow and dnow the rows
					// below and above. All of them must fall inside the arrays, so the player
					// cannot sit in row or column 0.
					int anow=a-1;
					int bnow=a+1;
					int cnow=b-1;
					int dnow=b+1;
					player=objectsLayer[a,b];
					// player must be assigned before InitLevelPlayer is called.
					InitLevelPlayer();
					
					// The player's rarity comes from the dice set chosen for the current class,
					// and it picks the colour of the OmbrePlayer shadow.
					rariplayer=GameRPGData.playerDice[GlobalData.playerDiceSet[GlobalData.setDiceChosen,GlobalData.PLAYER_CLASSNUM]].rarity;
					ombre=GameObject.Find("OmbrePlayer").GetComponent<tk2dSprite>();
					ombre.color=activeMobColor[rariplayer];
					
					GlobalData.PlayerPosX=a;
					GlobalData.PlayerPosY=b;
					
					// Reveal
					DestroyImmediate(darksLayer[a,b]);
					// darkToClear drops by one for each of the nine cells revealed, even when a
					// dark tile has already been removed.
					darkToClear--;
					LevelData.dataDarksLayer[a,b]=false;
					
					// The flag is cleared only for a cell with tile flag false that holds no MOB
					// or WALL and no ITEM of types 0-5, 8-15 or 27-33. For example, a teleporter
					// (17) or potion (25) cell is cleared, while a spike trap (8) cell stays
					// flagged.
					if((LevelData.dataTilesLayer[a,b]==false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && (!((indexValues2[0]=="ITEM") && ((values2[1]>-1) && (values2[1]<6)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>7) && (values2[1]<16)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>26) && (values2[1]<34))))))
					{
						world.MarkPosition(new GameManagerCAMPAIGN.Point3D(a, b, 0), false);
					}
					
					// The eight neighbours follow the same pattern: destroy the dark tile, mark it
					// revealed in LevelData, reload that cell into the second buffers, then apply
					// the same test.
					DestroyImmediate(darksLayer[anow,b]);
					darkToClear--;
					LevelData.dataDarksLayer[anow,b]=false;
					testValues2(anow,b);
					if((LevelData.dataTilesLayer[anow,b]==false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && (!((indexValues2[0]=="ITEM") && ((values2[1]>-1) && (values2[1]<6)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>7) && (values2[1]<16)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>26) && (values2[1]<34))))))
					{
						world.MarkPosition(new GameManagerCAMPAIGN.Point3D(anow, b, 0), false);
					}
					
					DestroyImmediate(darksLayer[bnow,b]);
					darkToClear--;
					LevelData.dataDarksLayer[bnow,b]=false;
					testValues2(bnow,b);
					if((LevelData.dataTilesLayer[bnow,b]==false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && (!((indexValues2[0]=="ITEM") && ((values2[1]>-1) && (values2[1]<6)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>7) && (values2[1]<16)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>26) && (values2[1]<34))))))
					{
						world.MarkPosition(new GameManagerCAMPAIGN.Point3D(bnow, b, 0), false);
					}
					
					DestroyImmediate(darksLayer[anow,cnow]);
					darkToClear--;
					LevelData.dataDarksLayer[anow,cnow]=false;
					testValues2(anow,cnow);
					if((LevelData.dataTilesLayer[anow,cnow]==false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && (!((indexValues2[0]=="ITEM") && ((values2[1]>-1) && (values2[1]<6)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>7) && (values2[1]<16)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>26) && (values2[1]<34))))))
					{
						world.MarkPosition(new GameManagerCAMPAIGN.Point3D(anow, cnow, 0), false);
					}
					
					DestroyImmediate(darksLayer[a,cnow]);
					darkToClear--;
					LevelData.dataDarksLayer[a,cnow]=false;
					testValues2(a,cnow);
					if((LevelData.dataTilesLayer[a,cnow]==false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && (!((indexValues2[0]=="ITEM") && ((values2[1]>-1) && (values2[1]<6)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>7) && (values2[1]<16)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>26) && (values2[1]<34))))))
					{
						world.MarkPosition(new GameManagerCAMPAIGN.Point3D(a, cnow, 0), false);
					}
					
					DestroyImmediate(darksLayer[bnow,cnow]);
					darkToClear--;
					LevelData.dataDarksLayer[bnow,cnow]=false;
					testValues2(bnow,cnow);
					if((LevelData.dataTilesLayer[bnow,cnow]==false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && (!((indexValues2[0]=="ITEM") && ((values2[1]>-1) && (values2[1]<6)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>7) && (values2[1]<16)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>26) && (values2[1]<34))))))
					{
						world.MarkPosition(new GameManagerCAMPAIGN.Point3D(bnow, cnow, 0), false);
					}

					DestroyImmediate(darksLayer[anow,dnow]);
					darkToClear--;
					LevelData.dataDarksLayer[anow,dnow]=false;
					testValues2(anow,dnow);
					if((LevelData.dataTilesLayer[anow,dnow]==false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && (!((indexValues2[0]=="ITEM") && ((values2[1]>-1) && (values2[1]<6)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>7) && (values2[1]<16)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>26) && (values2[1]<34))))))
					{
						world.MarkPosition(new GameManagerCAMPAIGN.Point3D(anow, dnow, 0), false);
					}
					
					DestroyImmediate(darksLayer[a,dnow]);
					darkToClear--;
					LevelData.dataDarksLayer[a,dnow]=false;
					testValues2(a,dnow);
					if((LevelData.dataTilesLayer[a,dnow]==false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && (!((indexValues2[0]=="ITEM") && ((values2[1]>-1) && (values2[1]<6)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>7) && (values2[1]<16)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>26) && (values2[1]<34))))))
					{
						world.MarkPosition(new GameManagerCAMPAIGN.Point3D(a, dnow, 0), false);
					}
					
					DestroyImmediate(darksLayer[bnow,dnow]);
					darkToClear--;
					LevelData.dataDarksLayer[bnow,dnow]=false;
					testValues2(bnow,dnow);
					if((LevelData.dataTilesLayer[bnow,dnow]==false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && (!((indexValues2[0]=="ITEM") && ((values2[1]>-1) && (values2[1]<6)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>7) && (values2[1]<16)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>26) && (values2[1]<34))))))
					{
						world.MarkPosition(new GameManagerCAMPAIGN.Point3D(bnow, dnow, 0), false);
					}
				}
			}
		}

		// If no PLAYER cell was found, the player is created at the position kept in GlobalData,
		// either from the first scan or from earlier state.
		if(!isPlayer)
		{
			int anow=GlobalData.PlayerPosX;
			int bnow=GlobalData.PlayerPosY;
			
			isPlayer=true;
			objectsLayer[anow,bnow] = Instantiate(LevelData.playerPrefabs[0], transform.position, transform.rotation) as GameObject;
			objectsLayer[anow,bnow].name="player";
			objectsLayer[anow,bnow].transform.position = new Vector3(anow * 64,bnow * 64, GlobalData.calcZ(anow,bnow));
			playerHolder=Instantiate(LevelData.playerPrefabs[16], objectsLayer[anow,bnow].transform.position, transform.rotation) as GameObject;
			playerHolder.name="PlayerHolder";
			objectsLayer[anow,bnow].transform.parent=playerHolder.transform;
			
			int anow2=anow-1;
			// Here anow2 and bnow2 are the columns left and right of the player, and cnow2 and
			// dnow2 the rows below and above.
			int bnow2=anow+1;
			int cnow2=bnow-1;
			int dnow2=bnow+1;
			player=objectsLayer[anow,bnow];
			InitLevelPlayer();
			
			rariplayer=GameRPGData.playerDice[GlobalData.playerDiceSet[GlobalData.setDiceChosen,GlobalData.PLAYER_CLASSNUM]].rarity;
			ombre=GameObject.Find("OmbrePlayer").GetComponent<tk2dSprite>();
			ombre.color=activeMobColor[rariplayer];
			
			GlobalData.PlayerPosX=anow;
			GlobalData.PlayerPosY=bnow;
			
			// Reveal
			DestroyImmediate(darksLayer[anow,bnow]);
			darkToClear--;
			LevelData.dataDarksLayer[anow,bnow]=false;
			// Unlike the scan, nothing has loaded this cell into the second buffers yet, so
			// testValues2 must be called before the test.
			testValues2(anow,bnow);
			if((LevelData.dataTilesLayer[anow,bnow]==false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && (!((indexValues2[0]=="ITEM") && ((values2[1]>-1) && (values2[1]<6)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>7) && (values2[1]<16)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>26) && (values2[1]<34))))))
			{
				world.MarkPosition(new GameManagerCAMPAIGN.Point3D(anow, bnow, 0), false);
			}
			
			// The remaining eight cells repeat the scan's reveal, with the same bounds requirement
			// on the recorded position.
			DestroyImmediate(darksLayer[anow2,bnow]);
			darkToClear--;
			LevelData.dataDarksLayer[anow2,bnow]=false;
			testValues2(anow2,bnow);
			if((LevelData.dataTilesLayer[anow2,bnow]==false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && (!((indexValues2[0]=="ITEM") && ((values2[1]>-1) && (values2[1]<6)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>7) && (values2[1]<16)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>26) && (values2[1]<34))))))
			{
				world.MarkPosition(new GameManagerCAMPAIGN.Point3D(anow2, bnow, 0), false);
			}
			
			DestroyImmediate(darksLayer[bnow2,bnow]);
			darkToClear--;
			LevelData.dataDarksLayer[bnow2,bnow]=false;
			testValues2(bnow2,bnow);
			if((LevelData.dataTilesLayer[bnow2,bnow]==false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && (!((indexValues2[0]=="ITEM") && ((values2[1]>-1) && (values2[1]<6)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>7) && (values2[1]<16)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>26) && (values2[1]<34))))))
			{
				world.MarkPosition(new GameManagerCAMPAIGN.Point3D(bnow2, bnow, 0), false);
			}
			
			DestroyImmediate(darksLayer[anow2,cnow2]);
			darkToClear--;
			LevelData.dataDarksLayer[anow2,cnow2]=false;
			testValues2(anow2,cnow2);
			if((LevelData.dataTilesLayer[anow2,cnow2]==false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && (!((indexValues2[0]=="ITEM") && ((values2[1]>-1) && (values2[1]<6)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>7) && (values2[1]<16)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>26) && (values2[1]<34))))))
			{
				world.MarkPosition(new GameManagerCAMPAIGN.Point3D(anow2, cnow2, 0), false);
			}
			
			DestroyImmediate(darksLayer[anow,cnow2]);
			darkToClear--;
			LevelData.dataDarksLayer[anow,cnow2]=false;
			testValues2(anow,cnow2);
			if((LevelData.dataTilesLayer[anow,cnow2]==false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && (!((indexValues2[0]=="ITEM") && ((values2[1]>-1) && (values2[1]<6)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>7) && (values2[1]<16)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>26) && (values2[1]<34))))))
			{
				world.MarkPosition(new GameManagerCAMPAIGN.Point3D(anow, cnow2, 0), false);
			}
			
			DestroyImmediate(darksLayer[bnow2,cnow2]);
			darkToClear--;
			LevelData.dataDarksLayer[bnow2,cnow2]=false;
			testValues2(bnow2,cnow2);
			if((LevelData.dataTilesLayer[bnow2,cnow2]==false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && (!((indexValues2[0]=="ITEM") && ((values2[1]>-1) && (values2[1]<6)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>7) && (values2[1]<16)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>26) && (values2[1]<34))))))
			{
				world.MarkPosition(new GameManagerCAMPAIGN.Point3D(bnow2, cnow2, 0), false);
			}
			
			DestroyImmediate(darksLayer[anow2,dnow2]);
			darkToClear--;
			LevelData.dataDarksLayer[anow2,dnow2]=false;
			testValues2(anow2,dnow2);
			if((LevelData.dataTilesLayer[anow2,dnow2]==false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && (!((indexValues2[0]=="ITEM") && ((values2[1]>-1) && (values2[1]<6)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>7) && (values2[1]<16)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>26) && (values2[1]<34))))))
			{
				world.MarkPosition(new GameManagerCAMPAIGN.Point3D(anow2, dnow2, 0), false);
			}
			
			DestroyImmediate(darksLayer[anow,dnow2]);
			darkToClear--;
			LevelData.dataDarksLayer[anow,dnow2]=false;
			testValues2(anow,dnow2);
			if((LevelData.dataTilesLayer[anow,dnow2]==false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && (!((indexValues2[0]=="ITEM") && ((values2[1]>-1) && (values2[1]<6)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>7) && (values2[1]<16)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>26) && (values2[1]<34))))))
			{
				world.MarkPosition(new GameManagerCAMPAIGN.Point3D(anow, dnow2, 0), false);
			}
			
			DestroyImmediate(darksLayer[bnow2,dnow2]);
			darkToClear--;
			LevelData.dataDarksLayer[bnow2,dnow2]=false;
			testValues2(bnow2,dnow2);
			if((LevelData.dataTilesLayer[bnow2,dnow2]==false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && (!((indexValues2[0]=="ITEM") && ((values2[1]>-1) && (values2[1]<6)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>7) && (values2[1]<16)))) && (!((indexValues2[0]=="ITEM") && ((values2[1]>26) && (values2[1]<34))))))
			{
				world.MarkPosition(new GameManagerCAMPAIGN.Point3D(bnow2, dnow2, 0), false);
			}
		}
	}
}
