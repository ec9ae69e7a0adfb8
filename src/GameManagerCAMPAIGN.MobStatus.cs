/*
 * Runs the per-turn state machine of the level's monsters and the selection and use of the
 * player's powers on the grid held in LevelData. TestMobStatus walks listMonsters and moves each
 * monster through states 0 to 3 (played as "Sleeping", "Awake", "Alert" and "Hunt") by checking
 * adjacency and a straight-line sight test against the object, dark and tile layers. In state 3 it
 * steps a monster one cell toward the player or flags an attack. ShowPower selects a power after
 * ResetPower has cleared every power flag and its UI, and GoActivePower later passes a target cell
 * to the matching resolver. ResolveSleep and ResolveRepulse find the target monster through the
 * shared numMob field and call ResetPower once the power is spent.
 */
using UnityEngine;
using DG.Tweening;

public partial class GameManagerCAMPAIGN : MonoBehaviour
{
	/// <summary>
	/// Advances every monster's state by one turn. Monsters on a cell flagged in dataDarksLayer are
	/// not touched. States 1 and 2 count mobRound down to fall back to 0 when the player is out of
	/// sight. State 3 counts down to fall back to 2. Sight only exists along the player's row or
	/// column, with every cell strictly between them passing the same three-layer test.
	/// </summary>
	private void TestMobStatus ()
	{
		bool		mobSight;
		// colonne and line hold the unit step from the monster toward the player, set only in
		// state 3; for example (1,0) when the player is to the right.
		int			colonne					= 0;
		int			line					= 0;

		// The whole update is skipped while cantRun is set or while the vanish power is active;
		// ResetPower clears POWER_Vanish.
		if (!cantRun & !GlobalData.POWER_Vanish)
		{
			for (int i = 0; i < listMonsters.Count; i++) 
			{
				// A monster standing on a dark cell keeps its state, its round counter and its
				// animation for this turn.
				if (!LevelData.dataDarksLayer[listMonsters[i].locX, listMonsters[i].locY]) 
				{
					switch (listMonsters[i].mobState) 
					{
					// MOB ENDORMI
					case 0:
						// The four branches test the four orthogonal neighbours of the monster;
						// diagonal contact does not wake it. Only mob types below 6 and types 8
						// and 9 can be woken here, so types 6, 7 and 10 or more stay in state 0
						// through this check.
						if (listMonsters[i].locX - 1 == GlobalData.PlayerPosX & listMonsters[i].locY == GlobalData.PlayerPosY & listMonsters[i].mobState == 0 & (listMonsters[i].mobType < 6 | (listMonsters[i].mobType >= 8 & listMonsters[i].mobType <= 9))) 
						{
							// Waking sets the counter from GlobalData.NbRoundAwake, which state 1
							// then spends one per turn while the player is out of sight.
							listMonsters[i].mobState = 1;
							anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator> ();
							listMonsters[i].mobRound = GlobalData.NbRoundAwake;
							anim.Play ("Awake");
						}
						else if (listMonsters[i].locX + 1 == GlobalData.PlayerPosX & listMonsters[i].locY == GlobalData.PlayerPosY & listMonsters[i].mobState == 0 & (listMonsters[i].mobType < 6 | (listMonsters[i].mobType >= 8 & listMonsters[i].mobType <= 9))) 
						{
							listMonsters[i].mobState = 1;
							anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator> ();
							listMonsters[i].mobRound = GlobalData.NbRoundAwake;
							anim.Play ("Awake");
						} 
						else if (listMonsters[i].locX == GlobalData.PlayerPosX & listMonsters[i].locY - 1 == GlobalData.PlayerPosY & listMonsters[i].mobState == 0 & (listMonsters[i].mobType < 6 | (listMonsters[i].mobType >= 8 & listMonsters[i].mobType <= 9))) 
						{
							listMonsters[i].mobState = 1;
							anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator> ();
							listMonsters[i].mobRound = GlobalData.NbRoundAwake;
							anim.Play ("Awake");
						} 
						else if (listMonsters[i].locX == GlobalData.PlayerPosX & listMonsters[i].locY + 1 == GlobalData.PlayerPosY & listMonsters[i].mobState == 0 & (listMonsters[i].mobType < 6 | (listMonsters[i].mobType >= 8 & listMonsters[i].mobType <= 9))) 
						{
							listMonsters[i].mobState = 1;
							anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator> ();
							listMonsters[i].mobRound = GlobalData.NbRoundAwake;
							anim.Play ("Awake");
						}
					break;
					// MOB ENDORMANT
					case 1:
						// The four branches are exclusive: the player shares either the row or the
						// column, never both unless on the monster's own cell, which matches none
						// of them. An adjacent player leaves the scan loop empty, so sight is
						// true.
						mobSight = false;
						if (GlobalData.PlayerPosY == listMonsters[i].locY & GlobalData.PlayerPosX > listMonsters[i].locX) 
						{
							mobSight = true;
							// Scans the cells strictly between monster and player. Any cell whose
							// object string differs from the one written into vacated cells, or
							// that is dark or has a tile, blocks sight. Example: monster at (3,5)
							// and player at (7,5) test (4,5), (5,5) and (6,5).
							for (int z = listMonsters[i].locX + 1; z < GlobalData.PlayerPosX; z++) 
							{
								if (LevelData.dataObjectsLayer[z, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[z, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[z, GlobalData.PlayerPosY]) 
								{
									mobSight = false;
								}
							}
						} 
						else if (GlobalData.PlayerPosY == listMonsters[i].locY & GlobalData.PlayerPosX < listMonsters[i].locX) 
						{
							mobSight = true;
							for (int z = listMonsters[i].locX - 1; z > GlobalData.PlayerPosX; z--) 
							{
								if (LevelData.dataObjectsLayer[z, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[z, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[z, GlobalData.PlayerPosY]) 
								{
									mobSight = false;
								}
							}
						} 
						else if (GlobalData.PlayerPosX == listMonsters[i].locX & GlobalData.PlayerPosY > listMonsters[i].locY) 
						{
							mobSight = true;
							for (int z = listMonsters[i].locY + 1; z < GlobalData.PlayerPosY; z++) 
							{
								if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, z] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, z] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, z]) 
								{
									mobSight = false;
								}
							}
						} 
						else if (GlobalData.PlayerPosX == listMonsters[i].locX & GlobalData.PlayerPosY < listMonsters[i].locY) 
						{
							mobSight = true;
							for (int z = listMonsters[i].locY - 1; z > GlobalData.PlayerPosY; z--) 
							{
								if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, z] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, z] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, z]) 
								{
									mobSight = false;
								}
							}
						}

						// Seeing the player in state 1 escalates to state 2 and restarts the
						// counter from NbRoundAlert, whatever value it had.
						if (mobSight) 
						{
							listMonsters[i].mobState = 2;
							listMonsters[i].mobRound = GlobalData.NbRoundAlert;
							anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator> ();
							anim.Play ("Alert");
						}
						else if (GlobalData.DRAGON == 0)
						{
							// The countdown only runs while GlobalData.DRAGON is 0, so otherwise
							// the monster stays in this state indefinitely. Only an exact hit on 0
							// sends it back to sleep. Example: NbRoundAwake 3 gives three unseen
							// turns, 3→2→1→0, then "Sleeping".
							listMonsters[i].mobRound--;
							if (listMonsters[i].mobRound == 0)
							{
								listMonsters[i].mobState = 0;
								anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator> ();
								anim.Play ("Sleeping");
							}
						}
					break;
					// MOB ALERTE
					case 2:
						// Same sight test as state 1. Success escalates to hunting with
						// NbRoundHunt rounds.
						mobSight = false;
						if (GlobalData.PlayerPosY == listMonsters[i].locY & GlobalData.PlayerPosX > listMonsters[i].locX) 
						{
							mobSight = true;
							for (int z = listMonsters[i].locX + 1; z < GlobalData.PlayerPosX; z++) 
							{
								if (LevelData.dataObjectsLayer[z, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[z, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[z, GlobalData.PlayerPosY]) 
								{
									mobSight = false;
								}
							}
						} 
						else if (GlobalData.PlayerPosY == listMonsters[i].locY & GlobalData.PlayerPosX < listMonsters[i].locX) 
						{
							mobSight = true;
							for (int z = listMonsters[i].locX - 1; z > GlobalData.PlayerPosX; z--) 
							{
								if (LevelData.dataObjectsLayer[z, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[z, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[z, GlobalData.PlayerPosY]) 
								{
									mobSight = false;
								}
							}
						} 
						else if (GlobalData.PlayerPosX == listMonsters[i].locX & GlobalData.PlayerPosY > listMonsters[i].locY) 
						{
							mobSight = true;
							for (int z = listMonsters[i].locY + 1; z < GlobalData.PlayerPosY; z++) 
							{
								if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, z] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, z] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, z]) 
								{
									mobSight = false;
								}
							}
						} 
						else if (GlobalData.PlayerPosX == listMonsters[i].locX & GlobalData.PlayerPosY < listMonsters[i].locY) 
						{
							mobSight = true;
							for (int z = listMonsters[i].locY - 1; z > GlobalData.PlayerPosY; z--) 
							{
								if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, z] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, z] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, z]) 
								{
									mobSight = false;
								}
							}
						}
						
						if (mobSight) 
						{
							listMonsters[i].mobState = 3;
							listMonsters[i].mobRound = GlobalData.NbRoundHunt;
							anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator> ();
							anim.Play ("Hunt");
						}
						else if (GlobalData.DRAGON == 0)
						{
							// Alert monsters fall straight back to 0, not to 1, when the counter
							// runs out under the same DRAGON condition.
							listMonsters[i].mobRound--;
							if (listMonsters[i].mobRound == 0)
							{
								listMonsters[i].mobState = 0;
								anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator> ();
								anim.Play ("Sleeping");
							}
						}
					break;
					// MOB CHASSE
					case 3:
						// The step direction is reset each turn, so a monster that does not see
						// the player keeps (0,0) and cannot move in this state.
						mobSight = false;
						colonne = 0;
						line = 0;
						if (GlobalData.PlayerPosY == listMonsters[i].locY & GlobalData.PlayerPosX > listMonsters[i].locX) 
						{
							mobSight = true;
							for (int z = listMonsters[i].locX + 1; z < GlobalData.PlayerPosX; z++) 
							{
								if (LevelData.dataObjectsLayer[z, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[z, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[z, GlobalData.PlayerPosY]) 
								{
									mobSight = false;
								}
							}
							// The step is recorded even when the scan finds a blocked cell; it is
							// used only when mobSight stays true.
							colonne = 1;
							line = 0;
						} 
						else if (GlobalData.PlayerPosY == listMonsters[i].locY & GlobalData.PlayerPosX < listMonsters[i].locX) 
						{
							mobSight = true;
							for (int z = listMonsters[i].locX - 1; z > GlobalData.PlayerPosX; z--) 
							{
								if (LevelData.dataObjectsLayer[z, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[z, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[z, GlobalData.PlayerPosY]) 
								{
									mobSight = false;
								}
							}
							colonne = -1;
							line = 0;
						} 
						else if (GlobalData.PlayerPosX == listMonsters[i].locX & GlobalData.PlayerPosY > listMonsters[i].locY) 
						{
							mobSight = true;
							for (int z = listMonsters[i].locY + 1; z < GlobalData.PlayerPosY; z++) 
							{
								if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, z] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, z] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, z]) 
								{
									mobSight = false;
								}
							}
							colonne = 0;
							line = 1;
						} 
						else if (GlobalData.PlayerPosX == listMonsters[i].locX & GlobalData.PlayerPosY < listMonsters[i].locY) 
						{
							mobSight = true;
							for (int z = listMonsters[i].locY - 1; z > GlobalData.PlayerPosY; z--) 
							{
								if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, z] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, z] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, z]) 
								{
									mobSight = false;
								}
							}
							colonne = 0;
							line = -1;
						}
						
						// With sight, the first cell toward the player has already passed the scan
						// unless the player is on it, so the move below enters a cell that passed
						// the same test.
						if (mobSight) 
						{
							// The player on the very next cell means contact. The monster stays
							// put, mobAttack is raised for code that resolves fights, and the hunt
							// counter is refilled so contact never lets it lapse.
							if (GlobalData.PlayerPosX == listMonsters[i].locX + colonne & GlobalData.PlayerPosY == listMonsters[i].locY + line) 
							{
								listMonsters[i].mobAttack = true;
								listMonsters[i].mobRound = GlobalData.NbRoundHunt;
							} 
							else 
							{
								// Types 6 and 7 hunt without moving. Unlike the wake check, every
								// type from 8 upward may move.
								if (listMonsters [i].mobType < 6 | (listMonsters [i].mobType >= 8)) 
								{
									// The monster's object string travels with it: it is copied to
									// the new cell, and the old cell gets the string that the
									// sight and repulse tests treat as passable.
									LevelData.dataObjectsLayer [listMonsters [i].locX + colonne, listMonsters [i].locY + line] = LevelData.dataObjectsLayer [listMonsters [i].locX, listMonsters [i].locY];
									LevelData.dataObjectsLayer [listMonsters [i].locX, listMonsters [i].locY] = "0-0-0-1-0-0-0-0";
									// world is told the old cell is free and the new one taken,
									// keeping its occupancy in step with dataObjectsLayer.
									world.MarkPosition(new GameManagerCAMPAIGN.Point3D(listMonsters [i].locX, listMonsters [i].locY, 0), false);
									world.MarkPosition(new GameManagerCAMPAIGN.Point3D(listMonsters [i].locX + colonne, listMonsters [i].locY + line, 0), true);
									listMonsters [i].locX += colonne;
									listMonsters [i].locY += line;
									// Grid cells are 64 world units apart. Example: moving to
									// (4,5) tweens to (256,320) over 0.1 s, keeping z. The
									// "movemob" id lets other code address these tweens.
									DG.Tweening.ShortcutExtensions.DOMove (listMonsters[i].mob.transform, new Vector3 (listMonsters [i].locX * 64, listMonsters [i].locY * 64, listMonsters [i].mob.transform.position.z), 0.1f, true).SetId ("movemob");
									// The GameObject name is rebuilt from the new cell so it keeps
									// the "mob_x_y" form used elsewhere to find monsters by
									// position.
									listMonsters [i].mob.name = "mob_" + listMonsters [i].locX + "_" + listMonsters [i].locY;
									AudioController.Play ("MoveMob");
									listMonsters [i].mobAttack = false;
								}
							}
						}
						else
						{
							// This countdown has no DRAGON condition, so a hunting monster always
							// decays after NbRoundHunt unseen turns. Seeing the player while
							// moving does not refill the counter; only contact does.
							listMonsters[i].mobRound--;
							if (listMonsters[i].mobRound == 0)
							{
							// Losing the player drops the monster to state 2 with a fresh alert
							// counter rather than straight to sleep.
							listMonsters[i].mobState = 2;
							listMonsters[i].mobRound = GlobalData.NbRoundAlert;
							anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator> ();
							anim.Play ("Alert");
							}
							listMonsters[i].mobAttack = false;
						}
					break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Selects power powaa (1 to 20) as the active one and shows its icon. Any other value still
	/// clears powers and leaves activePower at 0.
	/// </summary>
	private void ShowPower (int powaa)
	{
		// ResetPower runs first so flags from a previously chosen power never carry over. On its
		// alt branch it also clears altActivated before the check below.
		ResetPower ();

		if (!altActivated) 
		{
			switch (powaa) {
			case 1:
				GlobalData.activePower = 1;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				// numberShowSpell is indexed by power minus one, so it needs at least 20 entries;
				// power 1 shows entry 0.
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell [GlobalData.activePower - 1];
				break;
			case 2:
				GlobalData.activePower = 2;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell [GlobalData.activePower - 1];
				break;
			case 3:
				GlobalData.activePower = 3;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell [GlobalData.activePower - 1];
				break;
			case 4:
				GlobalData.activePower = 4;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell [GlobalData.activePower - 1];
				break;
			case 5:
				GlobalData.activePower = 5;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell [GlobalData.activePower - 1];
				break;
			case 6:
				GlobalData.activePower = 6;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell [GlobalData.activePower - 1];
				break;
			case 7:
				GlobalData.activePower = 7;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell [GlobalData.activePower - 1];
				break;
			case 8:
				GlobalData.activePower = 8;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell [GlobalData.activePower - 1];
				break;
			case 9:
				GlobalData.activePower = 9;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell [GlobalData.activePower - 1];
				break;
			case 10:
				GlobalData.activePower = 10;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell [GlobalData.activePower - 1];
				break;
			case 11:
				GlobalData.activePower = 11;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell [GlobalData.activePower - 1];
				break;
			case 12:
				GlobalData.activePower = 12;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell [GlobalData.activePower - 1];
				break;
			case 13:
				GlobalData.activePower = 13;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell [GlobalData.activePower - 1];
				break;
			case 14:
				GlobalData.activePower = 14;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell [GlobalData.activePower - 1];
				break;
			case 15:
				GlobalData.activePower = 15;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell [GlobalData.activePower - 1];
				break;
			case 16:
				GlobalData.activePower = 16;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell [GlobalData.activePower - 1];
				break;
			case 17:
				GlobalData.activePower = 17;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell [GlobalData.activePower - 1];
				break;
			case 18:
				GlobalData.activePower = 18;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell [GlobalData.activePower - 1];
				break;
			case 19:
				GlobalData.activePower = 19;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell [GlobalData.activePower - 1];
				break;
			case 20:
				GlobalData.activePower = 20;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell [GlobalData.activePower - 1];
				break;
			}
		}
	}

	/// <summary>
	/// Applies the currently selected power to the clicked cell (powerX, powerY). The resolvers
	/// look the monster up by this cell.
	/// </summary>
	private void GoActivePower (int powerX, int powerY)
	{
		if (!altActivated) 
		{
			// Only powers 1, 4, 6, 10 and 12 resolve here; 11 and every other value do nothing,
			// leaving the selection as it is.
			switch (GlobalData.activePower) 
			{
				case 1:
					ResolveSleep (powerX, powerY);
				break;
				case 4:
					ResolveRepulse (powerX, powerY);
				break;
				case 6:
					ResolveShieldRush (powerX, powerY);
				break;
				case 10:
					ResolveTumble (powerX, powerY);
				break;
				case 12:
					ResolveReincarnate (powerX, powerY);
				break;
				case 11:
				
				break;
			}
		} 
		else
		{
			// In alt mode the choice comes from activeAltPower instead, and only 6, 10 and 12 have
			// a resolver.
			switch (GlobalData.activeAltPower) 
			{
				case 6:
					ResolveShieldRush (powerX, powerY);
					break;
				case 10:
					ResolveTumble (powerX, powerY);
					break;
				case 12:
					ResolveReincarnate (powerX, powerY);
					break;
			}
		}
	}

	/// <summary>
	/// Returns every power-related flag and UI element to the idle state. It is called before a new
	/// selection and after a power resolves.
	/// </summary>
	private void ResetPower ()
	{
		CursorParticle.SetActive (false);

		// Clearing POWER_Vanish here lets TestMobStatus run again on the next turn.
		GlobalData.POWER_Reach = false;
		GlobalData.POWER_Regen = false;
		GlobalData.POWER_RegenRound = 0;
		GlobalData.POWER_Shot = false;
		GlobalData.POWER_WizardEye = false;
		GlobalData.POWER_FireMissile = false;
		GlobalData.POWER_Teleport = false;
		GlobalData.POWER_Vanish = false;
		GlobalData.POWER_BackStab = false;

		// The player's colour is restored only when a player exists and no fight is in progress.
		if (player != null & !inFight) 
		{
			ColorRarityPlayer ();
		}
		GlobalData.PowerSpell = false;
		GlobalData.PowerSpellAttack = false;
		// Only one of the two selections is cleared per call: the normal power when alt mode is
		// off, otherwise the alt power together with the alt flag.
		if (!altActivated) 
		{
			GlobalData.activePower = 0;
			// A dimmed button (alpha 0.2) and a fixed sprite id mark that no power is selected.
			SpellButton.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0.2f);
			SpellSelected.GetComponent<tk2dSprite> ().spriteId = 69;
		}
		else
		{
			altActivated = false;
			GlobalData.activeAltPower = 0;
		}
		powerActivated.SetActive (false);
		altPowerAnim1.SetActive (false);
		altPowerAnim2.SetActive (false);
		altPowerAnim3.SetActive (false);
		initFace ();
	}

	/// <summary>
	/// Puts the monster at (mobAtX, mobAtY) back into state 0 and then spends the power.
	/// </summary>
	private void ResolveSleep (int mobAtX, int mobAtY)
	{
		AudioController.Play ("PowerSpell");
		// The scan keeps the last monster on that cell. If none is there, numMob keeps the index
		// left by an earlier lookup.
		for (int i = 0; i < listMonsters.Count; i++) {
			if (listMonsters [i].locX == mobAtX & listMonsters [i].locY == mobAtY) {
				numMob = i;
			}
		}

		listMonsters [numMob].mobState = 0;
		// With mobRound 0 and state 0, the monster wakes again only through the adjacency check in
		// TestMobStatus.
		listMonsters [numMob].mobRound = 0;
		anim = listMonsters [numMob].mobStatus.GetComponent<tk2dSpriteAnimator> ();
		anim.Play ("Sleeping");
		ResetPower ();
	}

	/// <summary>
	/// Pushes the monster at (mobAtX, mobAtY) away from the player by up to three cells. This works
	/// only when the player shares its row or column and sight between them is clear. Each branch
	/// handles one side of the player and pushes in the opposite direction.
	/// </summary>
	private void ResolveRepulse (int mobAtX, int mobAtY)
	{
		// timer starts at 1 and the loop runs while it is at most 3, so the loop body runs at most
		// three times: 1→2, 2→3, 3→4.
		int				timer = 1;
		bool			execute = false;
		bool			move;

		for (int i = 0; i < listMonsters.Count; i++) 
		{
			if (listMonsters [i].locX == mobAtX & listMonsters [i].locY == mobAtY) 
			{
				numMob = i;
			}
		}
		// move ends true only if the player is in line with clear cells between. It alone decides
		// whether the power is spent.
		move = false;

		// Player to the left of the monster: the monster is pushed toward +x.
		if (GlobalData.PlayerPosY == listMonsters [numMob].locY & GlobalData.PlayerPosX < listMonsters [numMob].locX) 
		{
			move = true;
			for (int z = listMonsters [numMob].locX - 1; z > GlobalData.PlayerPosX; z--) {
				if (LevelData.dataObjectsLayer [z, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer [z, GlobalData.PlayerPosY] || LevelData.dataTilesLayer [z, GlobalData.PlayerPosY]) {
					move = false;
				}
			}
			if (move) 
			{
				do 
				{
					// A push cell must hold the vacated-cell string and have no tile. Darkness is
					// not checked here, unlike the line test. The first blocked cell ends the loop
					// through execute.
					if (LevelData.dataObjectsLayer [listMonsters [numMob].locX + 1, listMonsters [numMob].locY] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer [listMonsters [numMob].locX + 1, listMonsters [numMob].locY]) 
					{
						LevelData.dataObjectsLayer [listMonsters [numMob].locX + 1, listMonsters [numMob].locY] = LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY];
						LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY] = "0-0-0-1-0-0-0-0";
						world.MarkPosition(new GameManagerCAMPAIGN.Point3D(listMonsters [numMob].locX, listMonsters [numMob].locY, 0), false);
						world.MarkPosition(new GameManagerCAMPAIGN.Point3D(listMonsters [numMob].locX + 1, listMonsters [numMob].locY, 0), true);
						listMonsters [numMob].locX++;
						// The transform jumps 64 units at once rather than tweening, matching the
						// one-cell change in locX.
						listMonsters [numMob].mob.transform.position = new Vector3 (listMonsters [numMob].mob.transform.position.x + 64, listMonsters [numMob].mob.transform.position.y, listMonsters [numMob].mob.transform.position.z);
						listMonsters [numMob].mob.name = "mob_" + listMonsters [numMob].locX + "_" + listMonsters [numMob].locY;
						AudioController.Play ("MoveMob");
						listMonsters [numMob].mobAttack = false;
					}
					else
					{
						execute = true;
					}
					// The loop also counts turns that found a blocked cell; execute stops it there
					// anyway.
					timer++;
				} while (!execute & timer <= 3);
			}
		} 
		else if (GlobalData.PlayerPosY == listMonsters [numMob].locY & GlobalData.PlayerPosX > listMonsters [numMob].locX) 
		{
			move = true;
			for (int z = listMonsters [numMob].locX + 1; z < GlobalData.PlayerPosX; z++) 
			{
				if (LevelData.dataObjectsLayer [z, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer [z, GlobalData.PlayerPosY] || LevelData.dataTilesLayer [z, GlobalData.PlayerPosY]) 
				{
					move = false;
				}
			}
			if (move) 
			{
				do 
				{
					if (LevelData.dataObjectsLayer [listMonsters [numMob].locX - 1, listMonsters [numMob].locY] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer [listMonsters [numMob].locX - 1, listMonsters [numMob].locY]) 
					{
						LevelData.dataObjectsLayer [listMonsters [numMob].locX - 1, listMonsters [numMob].locY] = LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY];
						LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY] = "0-0-0-1-0-0-0-0";
						world.MarkPosition(new GameManagerCAMPAIGN.Point3D(listMonsters [numMob].locX, listMonsters [numMob].locY, 0), false);
						world.MarkPosition(new GameManagerCAMPAIGN.Point3D(listMonsters [numMob].locX - 1, listMonsters [numMob].locY, 0), true);
						listMonsters [numMob].locX--;
						listMonsters [numMob].mob.transform.position = new Vector3 (listMonsters [numMob].mob.transform.position.x - 64, listMonsters [numMob].mob.transform.position.y, listMonsters [numMob].mob.transform.position.z);
						listMonsters [numMob].mob.name = "mob_" + listMonsters [numMob].locX + "_" + listMonsters [numMob].locY;
						AudioController.Play ("MoveMob");
						listMonsters [numMob].mobAttack = false;
					}
					else 
					{
						execute = true;
					}
					timer++;
				} while (!execute & timer <= 3);
			}
		} 
		else if (GlobalData.PlayerPosX == listMonsters [numMob].locX & GlobalData.PlayerPosY < listMonsters [numMob].locY) 
		{
			move = true;
			for (int z = listMonsters [numMob].locY - 1; z > GlobalData.PlayerPosY; z--) 
			{
				if (LevelData.dataObjectsLayer [GlobalData.PlayerPosX, z] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer [GlobalData.PlayerPosX, z] || LevelData.dataTilesLayer [GlobalData.PlayerPosX, z]) 
				{
					move = false;
				}
			}
			if (move) 
			{
				do 
				{
					if (LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY + 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer [listMonsters [numMob].locX, listMonsters [numMob].locY + 1]) 
					{
						LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY + 1] = LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY];
						LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY] = "0-0-0-1-0-0-0-0";
						world.MarkPosition(new GameManagerCAMPAIGN.Point3D(listMonsters [numMob].locX, listMonsters [numMob].locY, 0), false);
						world.MarkPosition(new GameManagerCAMPAIGN.Point3D(listMonsters [numMob].locX, listMonsters [numMob].locY + 1, 0), true);
						listMonsters [numMob].locY++;
						listMonsters [numMob].mob.transform.position = new Vector3 (listMonsters [numMob].mob.transform.position.x, listMonsters [numMob].mob.transform.position.y + 64, listMonsters [numMob].mob.transform.position.z);
						listMonsters [numMob].mob.name = "mob_" + listMonsters [numMob].locX + "_" + listMonsters [numMob].locY;
						AudioController.Play ("MoveMob");
						listMonsters [numMob].mobAttack = false;
					}
					else 
					{
						execute = true;
					}
					timer++;
				} while (!execute & timer <= 3);
			}
		} 
		else if (GlobalData.PlayerPosX == listMonsters [numMob].locX & GlobalData.PlayerPosY > listMonsters [numMob].locY) 
		{
			move = true;
			for (int z = listMonsters [numMob].locY + 1; z < GlobalData.PlayerPosY; z++) 
			{
				if (LevelData.dataObjectsLayer [GlobalData.PlayerPosX, z] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer [GlobalData.PlayerPosX, z] || LevelData.dataTilesLayer [GlobalData.PlayerPosX, z]) 
				{
					move = false;
				}
			}
			if (move) 
			{
				do 
				{
					if (LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY - 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer [listMonsters [numMob].locX, listMonsters [numMob].locY - 1]) 
					{
						LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY - 1] = LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY];
						LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY] = "0-0-0-1-0-0-0-0";
						world.MarkPosition(new GameManagerCAMPAIGN.Point3D(listMonsters [numMob].locX, listMonsters [numMob].locY, 0), false);
						world.MarkPosition(new GameManagerCAMPAIGN.Point3D(listMonsters [numMob].locX, listMonsters [numMob].locY - 1, 0), true);
						listMonsters [numMob].locY--;
						listMonsters [numMob].mob.transform.position = new Vector3 (listMonsters [numMob].mob.transform.position.x, listMonsters [numMob].mob.transform.position.y - 64, listMonsters [numMob].mob.transform.position.z);
						listMonsters [numMob].mob.name = "mob_" + listMonsters [numMob].locX + "_" + listMonsters [numMob].locY;
						AudioController.Play ("MoveMob");
						listMonsters [numMob].mobAttack = false;
					}
					else 
					{
						execute = true;
					}
					timer++;
				} while (!execute & timer <= 3);
			}
		}
		// A failed line check plays "NotGood" and leaves the power selected for another target. A
		// clear line spends the power even when the monster could not move a single cell.
		if (!move) 
		{
			AudioController.Play ("NotGood");
		}
		else
		{
			AudioController.Play ("PowerSpell");
			ResetPower ();
		}
	}
}
