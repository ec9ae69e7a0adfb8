/*
 * Resolves the player's powers once a target cell or monster is chosen, working directly on the
 * shared LevelData grid layers, the static listMonsters list and the player position in
 * GlobalData. The push and dash powers find the targeted monster's index by its cell. They then
 * need the player and monster to share a row or column with free, non-dark, tile-free cells
 * between them, and step the monster or the player up to three cells, putting the monster to
 * sleep. Most resolvers end with a sound and ResetPower. During a fight, several also reset the
 * monster at numMob to state 1 with full GlobalData.MOB_LIFE and call RemoveDice. Five of them
 * share achievement counter 8, which unlocks at 50.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class GameManagerROGUE : MonoBehaviour
{
	/// <summary>
	/// Set to false by ShieldRush and Tumble before they run; nothing in these methods reads it.
	/// </summary>
	private bool moreThanOne;
	private string name;
	/// <summary>
	/// Passed with activeMob to ColorRarity when a power resolves during a fight.
	/// </summary>
	private int activeMobRarity;
	/// <summary>
	/// Scratch reference to the last status animator fetched; every use reloads it with
	/// GetComponent before calling Play, so its previous value never matters.
	/// </summary>
	private tk2dSpriteAnimator anim;
	private GameObject mobStatus;
	/// <summary>
	/// Its Animation plays teleport in Teleport, and its sprite turns half transparent in Vanish.
	/// </summary>
	private GameObject player;
	/// <summary>
	/// Vanish sets this sprite's alpha to 0.
	/// </summary>
	private tk2dSprite ombre;
	/// <summary>
	/// The monster object of the current fight; after ColorRarity runs on it, its sprite colour is
	/// set to white when a power resolves in a fight.
	/// </summary>
	private GameObject activeMob;

	/// <summary>
	/// Filled by Reincarnate with every tk2dSprite on the mob object; Unity's
	/// GetComponentsInChildren includes the object itself, and at least five entries are needed
	/// since index 4 is written.
	/// </summary>
	private tk2dSprite[] multiScriptLife;
	/// <summary>
	/// Eight int slots; Reincarnate rebuilds the monster's cell string from slots 2 to 7 after
	/// calling testValues on that cell.
	/// </summary>
	private int[] values = new int[8];
	/// <summary>
	/// Pathing grid kept in step with dataObjectsLayer: ShieldRush marks the cell a monster leaves
	/// with false and the cell it enters with true.
	/// </summary>
	private GameManagerROGUE.World world;
	/// <summary>
	/// Pushes the monster at (mobAtX, mobAtY) away from the player, one cell per pass for up to
	/// three passes, moving the player one cell toward it and putting it to sleep each time. It
	/// needs the monster on the player's row or column with every cell strictly between holding the
	/// free marker, no dark and no tile; otherwise NotGood plays and nothing moves. A clear line
	/// whose first cell beyond the monster is blocked still counts as success and spends the power.
	/// </summary>
	private void ResolveShieldRush(int mobAtX, int mobAtY)
	{
		// The counter stops at 50; unlockAchiev(8) is called whenever the count has reached 50 and
		// the unlock flag is still unset.
		if (GlobalData.achievNumi [8] < 50) {
			GlobalData.achievNumi [8]++;
		}
		if (!GlobalData.achievUnlock [8] && GlobalData.achievNumi [8] >= 50) {
			unlockAchiev(8);
		}

		moreThanOne = false;
		bool flag = false;
		int num = 1;
		
		// The last match wins; if no monster sits at the given cell, numMob keeps whatever index
		// it held before and that monster is used.
		for (int i = 0; i < GameManagerROGUE.listMonsters.Count; i++)
		{
			if (GameManagerROGUE.listMonsters[i].locX == mobAtX && GameManagerROGUE.listMonsters[i].locY == mobAtY)
			{
				this.numMob = i;
			}
		}
		// flag2 becomes true only in an aligned branch whose line check passes; it picks between
		// the NotGood sound and the success block at the end.
		bool flag2 = false;
		// Monster to the right in the same row. For example, with the player at (2,5) and the
		// monster at (4,5), the check below looks only at (3,5); if the two are adjacent the loop
		// runs zero times and the line counts as clear.
		if (GlobalData.PlayerPosY == GameManagerROGUE.listMonsters[this.numMob].locY && GlobalData.PlayerPosX < GameManagerROGUE.listMonsters[this.numMob].locX)
		{
			flag2 = true;
			for (int j = GameManagerROGUE.listMonsters[this.numMob].locX - 1; j > GlobalData.PlayerPosX; j--)
			{
				// A cell blocks the line if its object string differs from the free marker, it is
				// dark, or it holds a tile; the loop keeps scanning after a block and only leaves
				// flag2 false.
				if (LevelData.dataObjectsLayer[j, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[j, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[j, GlobalData.PlayerPosY])
				{
					flag2 = false;
				}
			}
			if (flag2)
			{
				// cantRun is held true while the pushes run and is cleared again in the success
				// block below.
				cantRun = true;
				// num counts passes from 1, so the loop runs at most three times, and flag stops
				// it at the first blocked cell beyond the monster. Continuing the example, the
				// passes test (5,5), (6,5) and (7,5), so the monster ends no further than (7,5).
				do
				{if (LevelData.dataObjectsLayer[GameManagerROGUE.listMonsters[this.numMob].locX + 1, GameManagerROGUE.listMonsters[this.numMob].locY] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GameManagerROGUE.listMonsters[this.numMob].locX + 1, GameManagerROGUE.listMonsters[this.numMob].locY])
						{
							// The monster's cell string is copied forward before its old cell is
							// reset to the free marker, and locX changes only after both world
							// marks, which read the old locX.
							LevelData.dataObjectsLayer[GameManagerROGUE.listMonsters[this.numMob].locX + 1, GameManagerROGUE.listMonsters[this.numMob].locY] = LevelData.dataObjectsLayer[GameManagerROGUE.listMonsters[this.numMob].locX, GameManagerROGUE.listMonsters[this.numMob].locY];
							LevelData.dataObjectsLayer[GameManagerROGUE.listMonsters[this.numMob].locX, GameManagerROGUE.listMonsters[this.numMob].locY] = "0-0-0-1-0-0-0-0";
							world.MarkPosition(new GameManagerROGUE.Point3D (GameManagerROGUE.listMonsters [this.numMob].locX, GameManagerROGUE.listMonsters [this.numMob].locY, 0), false);
							world.MarkPosition(new GameManagerROGUE.Point3D (GameManagerROGUE.listMonsters [this.numMob].locX + 1, GameManagerROGUE.listMonsters [this.numMob].locY, 0), true);
							

							GameManagerROGUE.listMonsters [this.numMob].locX += 1;
							// One grid step is 64 world units; the object is renamed mob_x_y so
							// its name keeps matching its grid cell.
							GameManagerROGUE.listMonsters[this.numMob].mob.transform.position = new Vector3 (GameManagerROGUE.listMonsters [this.numMob].mob.transform.position.x + 64f, GameManagerROGUE.listMonsters [this.numMob].mob.transform.position.y, GameManagerROGUE.listMonsters [this.numMob].mob.transform.position.z);
							GameManagerROGUE.listMonsters[this.numMob].mob.name = string.Concat(new object[]
								{"mob_", GameManagerROGUE.listMonsters [this.numMob].locX, "_", GameManagerROGUE.listMonsters [this.numMob].locY

								});

							AudioController.Play("MoveMob");
							listMonsters[numMob].mobAttack = false;
							// The player's target is computed from GlobalData.PlayerPosX as it
							// stands on this pass.
							movePosition(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
							// Each successful pass resets the monster to state 0 and round 0 and
							// plays its Sleeping animation; the fight block below can later
							// overwrite mobState with 1.
							listMonsters[numMob].mobState = 0;
							listMonsters[numMob].mobRound = 0;
							anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
							anim.Play("Sleeping");
						}
						else
						{
							flag = true;
						}
						num++;
					}
				while (!flag && num <= 3);
			}
		}
		else if (GlobalData.PlayerPosY == GameManagerROGUE.listMonsters[this.numMob].locY && GlobalData.PlayerPosX > GameManagerROGUE.listMonsters[this.numMob].locX)
		{
			// Monster to the left in the same row: the mirror of the first branch, checking and
			// pushing toward lower x while the player steps to x-1.
			flag2 = true;
			for (int j = GameManagerROGUE.listMonsters[this.numMob].locX + 1; j < GlobalData.PlayerPosX; j++)
			{
				if (LevelData.dataObjectsLayer[j, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[j, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[j, GlobalData.PlayerPosY])
				{
					flag2 = false;
				}
			}
			if (flag2)
			{
				cantRun = true;
				do
				{
					if (LevelData.dataObjectsLayer[GameManagerROGUE.listMonsters[this.numMob].locX - 1, GameManagerROGUE.listMonsters[this.numMob].locY] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GameManagerROGUE.listMonsters[this.numMob].locX - 1, GameManagerROGUE.listMonsters[this.numMob].locY])
					{
						LevelData.dataObjectsLayer[GameManagerROGUE.listMonsters[this.numMob].locX - 1, GameManagerROGUE.listMonsters[this.numMob].locY] = LevelData.dataObjectsLayer[GameManagerROGUE.listMonsters[this.numMob].locX, GameManagerROGUE.listMonsters[this.numMob].locY];
						LevelData.dataObjectsLayer[GameManagerROGUE.listMonsters[this.numMob].locX, GameManagerROGUE.listMonsters[this.numMob].locY] = "0-0-0-1-0-0-0-0";
						world.MarkPosition(new GameManagerROGUE.Point3D (GameManagerROGUE.listMonsters [this.numMob].locX, GameManagerROGUE.listMonsters [this.numMob].locY, 0), false);
						world.MarkPosition(new GameManagerROGUE.Point3D (GameManagerROGUE.listMonsters [this.numMob].locX - 1, GameManagerROGUE.listMonsters [this.numMob].locY, 0), true);
						

						GameManagerROGUE.listMonsters [this.numMob].locX -= 1;
						GameManagerROGUE.listMonsters[this.numMob].mob.transform.position = new Vector3 (GameManagerROGUE.listMonsters [this.numMob].mob.transform.position.x - 64f, GameManagerROGUE.listMonsters [this.numMob].mob.transform.position.y, GameManagerROGUE.listMonsters [this.numMob].mob.transform.position.z);
						GameManagerROGUE.listMonsters[this.numMob].mob.name = string.Concat(new object[]
							{"mob_", GameManagerROGUE.listMonsters [this.numMob].locX, "_", GameManagerROGUE.listMonsters [this.numMob].locY

							});

						AudioController.Play("MoveMob");
						listMonsters[numMob].mobAttack = false;
						movePosition(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
						listMonsters[numMob].mobState = 0;
						listMonsters[numMob].mobRound = 0;
						anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");
					}
					else
					{
						flag = true;
					}
					num++;
				}
				while (!flag && num <= 3);
			}
		}
		else if (GlobalData.PlayerPosX == GameManagerROGUE.listMonsters[this.numMob].locX && GlobalData.PlayerPosY < GameManagerROGUE.listMonsters[this.numMob].locY)
		{
			// Same column with the monster at higher y: it is pushed toward higher y, its object
			// moves up 64 units, and the player steps to y+1.
			flag2 = true;
			for (int j = GameManagerROGUE.listMonsters[this.numMob].locY - 1; j > GlobalData.PlayerPosY; j--)
			{
				if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, j] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, j] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, j])
				{
					flag2 = false;
				}
			}
			if (flag2)
			{
				cantRun = true;
				do
				{
					if (LevelData.dataObjectsLayer[GameManagerROGUE.listMonsters[this.numMob].locX, GameManagerROGUE.listMonsters[this.numMob].locY + 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GameManagerROGUE.listMonsters[this.numMob].locX, GameManagerROGUE.listMonsters[this.numMob].locY + 1])
					{
						LevelData.dataObjectsLayer[GameManagerROGUE.listMonsters[this.numMob].locX, GameManagerROGUE.listMonsters[this.numMob].locY + 1] = LevelData.dataObjectsLayer[GameManagerROGUE.listMonsters[this.numMob].locX, GameManagerROGUE.listMonsters[this.numMob].locY];
						LevelData.dataObjectsLayer[GameManagerROGUE.listMonsters[this.numMob].locX, GameManagerROGUE.listMonsters[this.numMob].locY] = "0-0-0-1-0-0-0-0";
						world.MarkPosition(new GameManagerROGUE.Point3D (GameManagerROGUE.listMonsters [this.numMob].locX, GameManagerROGUE.listMonsters [this.numMob].locY, 0), false);
						world.MarkPosition(new GameManagerROGUE.Point3D (GameManagerROGUE.listMonsters [this.numMob].locX, GameManagerROGUE.listMonsters [this.numMob].locY + 1, 0), true);
						

						GameManagerROGUE.listMonsters [this.numMob].locY += 1;
						GameManagerROGUE.listMonsters[this.numMob].mob.transform.position = new Vector3 (GameManagerROGUE.listMonsters [this.numMob].mob.transform.position.x, GameManagerROGUE.listMonsters [this.numMob].mob.transform.position.y + 64f, GameManagerROGUE.listMonsters [this.numMob].mob.transform.position.z);
						GameManagerROGUE.listMonsters[this.numMob].mob.name = string.Concat(new object[]
							{"mob_", GameManagerROGUE.listMonsters [this.numMob].locX, "_", GameManagerROGUE.listMonsters [this.numMob].locY

							})
							;

						AudioController.Play("MoveMob");
						listMonsters[numMob].mobAttack = false;
						movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
						listMonsters[numMob].mobState = 0;
						listMonsters[numMob].mobRound = 0;
						anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");
					}
					else
					{
						flag = true;
					}
					num++;
				}
				while (!flag && num <= 3);
			}
		}
		else if (GlobalData.PlayerPosX == GameManagerROGUE.listMonsters[this.numMob].locX && GlobalData.PlayerPosY > GameManagerROGUE.listMonsters[this.numMob].locY)
		{
			// Same column with the monster at lower y: the mirror case, pushing toward lower y
			// while the player steps to y-1.
			flag2 = true;
			for (int j = GameManagerROGUE.listMonsters[this.numMob].locY + 1; j < GlobalData.PlayerPosY; j++)
			{
				if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, j] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, j] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, j])
				{
					flag2 = false;
				}
			}
			if (flag2)
			{
				cantRun = true;
				do
				{
					if (LevelData.dataObjectsLayer[GameManagerROGUE.listMonsters[this.numMob].locX, GameManagerROGUE.listMonsters[this.numMob].locY - 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GameManagerROGUE.listMonsters[this.numMob].locX, GameManagerROGUE.listMonsters[this.numMob].locY - 1])
					{
						LevelData.dataObjectsLayer[GameManagerROGUE.listMonsters[this.numMob].locX, GameManagerROGUE.listMonsters[this.numMob].locY - 1] = LevelData.dataObjectsLayer[GameManagerROGUE.listMonsters[this.numMob].locX, GameManagerROGUE.listMonsters[this.numMob].locY];
						LevelData.dataObjectsLayer[GameManagerROGUE.listMonsters[this.numMob].locX, GameManagerROGUE.listMonsters[this.numMob].locY] = "0-0-0-1-0-0-0-0";
						world.MarkPosition(new GameManagerROGUE.Point3D (GameManagerROGUE.listMonsters [this.numMob].locX, GameManagerROGUE.listMonsters [this.numMob].locY, 0), false);
						world.MarkPosition(new GameManagerROGUE.Point3D (GameManagerROGUE.listMonsters [this.numMob].locX, GameManagerROGUE.listMonsters [this.numMob].locY - 1, 0), true);
						

						GameManagerROGUE.listMonsters [this.numMob].locY -= 1;
						GameManagerROGUE.listMonsters[this.numMob].mob.transform.position = new Vector3 (GameManagerROGUE.listMonsters [this.numMob].mob.transform.position.x, GameManagerROGUE.listMonsters [this.numMob].mob.transform.position.y - 64f, GameManagerROGUE.listMonsters [this.numMob].mob.transform.position.z);
						GameManagerROGUE.listMonsters[this.numMob].mob.name = string.Concat(new object[]
							{"mob_", GameManagerROGUE.listMonsters [this.numMob].locX, "_", GameManagerROGUE.listMonsters [this.numMob].locY

							})
							;

						AudioController.Play("MoveMob");
						listMonsters[numMob].mobAttack = false;
						movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
						listMonsters[numMob].mobState = 0;
						listMonsters[numMob].mobRound = 0;
						anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");
					}
					else
					{
						flag = true;
					}
					num++;
				}
				while (!flag && num <= 3);
			}
		}
		// Diagonal or same-cell positions match no branch and also land here with flag2 false.
		if (!flag2)
		{
			AudioController.Play("NotGood");
		}
		else
		{
			// cantRun goes back to false, then ResetPower is called, so the power is spent even if
			// no push happened.
			cantRun = false;
			AudioController.Play("PowerSpell");
			this.ResetPower();
			// In a fight, the monster at numMob, which is the one just pushed, is set to state 1
			// with full GlobalData.MOB_LIFE after the passes set it to 0, and RemoveDice is
			// called.
			if (this.inFight)
			{
				this.ColorRarity(this.activeMob, this.activeMobRarity);
				this.activeMob.GetComponent<tk2dSprite>().color = Color.white;
				GameManagerROGUE.listMonsters[this.numMob].mobStatus.SetActive(true);
				this.anim = GameManagerROGUE.listMonsters[this.numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
				this.anim.Play("Sleeping");
				GameManagerROGUE.listMonsters[this.numMob].mobState = 1;
				GameManagerROGUE.listMonsters[this.numMob].mobLife = GlobalData.MOB_LIFE;
				this.RemoveDice();
			}
		}
	}

	/// <summary>
	/// Moves the player along a clear row or column to the cell beside the targeted monster, then
	/// steps the player back away from it up to three times, putting the monster to sleep on each
	/// step. The monster never moves. The line check and the closing success or NotGood handling
	/// match ShieldRush, and success still holds when no backward step was possible.
	/// </summary>
	private void ResolveTumble(int mobAtX, int mobAtY)
	{
		// Unlike ShieldRush, the counter rises only while achievement 8 is locked, and
		// unlockAchiev(8) is called once the count reaches 50.
		if (!GlobalData.achievUnlock [8]) {
			GlobalData.achievNumi [8]++;
			if (GlobalData.achievNumi [8] >= 50) {
				unlockAchiev(8);
			}
		}
		moreThanOne = false;
		bool flag = false;
		int num = 1;
		
		for (int i = 0; i < GameManagerROGUE.listMonsters.Count; i++)
		{
			if (GameManagerROGUE.listMonsters[i].locX == mobAtX && GameManagerROGUE.listMonsters[i].locY == mobAtY)
			{
				this.numMob = i;
			}
		}
		// In a fight the monster's status object is shown first, whether or not the power goes on
		// to succeed.
		if (this.inFight)
		{
			GameManagerROGUE.listMonsters[this.numMob].mobStatus.SetActive(true);
		}
		bool flag2 = false;
		// For example, with the player at (1,4) and the monster at (5,4), cells (2,4) to (4,4)
		// must be clear. The player lands on (4,4), then each pass tests the cell one lower in x
		// than GlobalData.PlayerPosX at that moment.
		if (GlobalData.PlayerPosY == GameManagerROGUE.listMonsters[this.numMob].locY && GlobalData.PlayerPosX < GameManagerROGUE.listMonsters[this.numMob].locX)
		{
			flag2 = true;
			for (int j = GameManagerROGUE.listMonsters[this.numMob].locX - 1; j > GlobalData.PlayerPosX; j--)
			{
				if (LevelData.dataObjectsLayer[j, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[j, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[j, GlobalData.PlayerPosY])
				{
					flag2 = false;
				}
			}
			if (flag2)
			{
				cantRun = true;
				// The landing cell is the monster's neighbour on the player's side; the line check
				// has already cleared it unless the player was adjacent, in which case it is the
				// player's own cell.
				movePosition(GameManagerROGUE.listMonsters [this.numMob].locX - 1, GameManagerROGUE.listMonsters [this.numMob].locY);
				// Up to three passes; each needs the next cell away from the monster to hold the
				// free marker and no tile, and darks are not tested here.
				do
				{
					if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY])
					{
						movePosition(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
						listMonsters[numMob].mobAttack = false;
						listMonsters[numMob].mobState = 0;
						listMonsters[numMob].mobRound = 0;
						anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");
					}
					else
					{
						flag = true;
					}
					num++;
				}
				while (!flag && num <= 3);

			}
		}
		else if (GlobalData.PlayerPosY == GameManagerROGUE.listMonsters[this.numMob].locY && GlobalData.PlayerPosX > GameManagerROGUE.listMonsters[this.numMob].locX)
		{

			// Monster to the left: the player lands at the monster's x+1 and steps toward higher
			// x.
			flag2 = true;
			for (int j = GameManagerROGUE.listMonsters[this.numMob].locX + 1; j < GlobalData.PlayerPosX; j++)
			{
				if (LevelData.dataObjectsLayer[j, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[j, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[j, GlobalData.PlayerPosY])
				{
					flag2 = false;
				}
			}
			if (flag2)
			{
				cantRun = true;
				movePosition(GameManagerROGUE.listMonsters[this.numMob].locX + 1, GameManagerROGUE.listMonsters[this.numMob].locY);
				do
				{
					if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY])
					{
						listMonsters[numMob].mobAttack = false;
						movePosition(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
						listMonsters[numMob].mobState = 0;
						listMonsters[numMob].mobRound = 0;
						anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");
					}
					else
					{
						flag = true;
					}
					num++;
				}
				while (!flag && num <= 3);
			}
		}
		else if (GlobalData.PlayerPosX == GameManagerROGUE.listMonsters[this.numMob].locX && GlobalData.PlayerPosY < GameManagerROGUE.listMonsters[this.numMob].locY)
		{

			// Same column with the monster at higher y: the player lands at its y-1 and steps
			// toward lower y.
			flag2 = true;
			for (int j = GameManagerROGUE.listMonsters[this.numMob].locY - 1; j > GlobalData.PlayerPosY; j--)
			{
				if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, j] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, j] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, j])
				{
					flag2 = false;
				}
			}
			if (flag2)
			{
				cantRun = true;
				movePosition(GameManagerROGUE.listMonsters[this.numMob].locX, GameManagerROGUE.listMonsters[this.numMob].locY - 1);
				do
				{
					if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1])
					{
						listMonsters[numMob].mobAttack = false;
						movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
						listMonsters[numMob].mobState = 0;
						listMonsters[numMob].mobRound = 0;
						anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");
					}
					else
					{
						flag = true;
					}
					num++;
				}
				while (!flag && num <= 3);
			}
		}
		else if (GlobalData.PlayerPosX == GameManagerROGUE.listMonsters[this.numMob].locX && GlobalData.PlayerPosY > GameManagerROGUE.listMonsters[this.numMob].locY)
		{

			// Same column with the monster at lower y: the player lands at its y+1 and steps
			// toward higher y.
			flag2 = true;
			for (int j = GameManagerROGUE.listMonsters[this.numMob].locY + 1; j < GlobalData.PlayerPosY; j++)
			{
				if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, j] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, j] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, j])
				{
					flag2 = false;
				}
			}
			if (flag2)
			{
				cantRun = true;
				movePosition(GameManagerROGUE.listMonsters[this.numMob].locX, GameManagerROGUE.listMonsters[this.numMob].locY + 1);
				do
				{
					if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1])
					{
						listMonsters[numMob].mobAttack = false;
						movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
						listMonsters[numMob].mobState = 0;
						listMonsters[numMob].mobRound = 0;
						anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");
					}
					else
					{
						flag = true;
					}
					num++;
				}
				while (!flag && num <= 3);
			}
		}
		if (!flag2)
		{
			AudioController.Play("NotGood");
		}
		else
		{
			cantRun = false;
			AudioController.Play("PowerSpell");
			this.ResetPower();
            // As in ShieldRush, the fight block sets the targeted monster at numMob to state 1
            // with full life after the passes set it to 0.
            if (this.inFight)
			{
				this.ColorRarity(this.activeMob, this.activeMobRarity);
				this.activeMob.GetComponent<tk2dSprite>().color = Color.white;
				GameManagerROGUE.listMonsters[this.numMob].mobStatus.SetActive(true);
				this.anim = GameManagerROGUE.listMonsters[this.numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
				this.anim.Play("Sleeping");
				GameManagerROGUE.listMonsters[this.numMob].mobState = 1;
				GameManagerROGUE.listMonsters[this.numMob].mobLife = GlobalData.MOB_LIFE;
				this.RemoveDice();
			}
		}
	}

	/// <summary>
	/// Turns the monster at (mobAtX, mobAtY) into a different random type. It rewrites the
	/// monster's cell string and swaps its body and life sprites to the new type while keeping its
	/// rank. There is no line check, achievement or fight handling here.
	/// </summary>
	private void ResolveReincarnate(int mobAtX, int mobAtY)
	{
		AudioController.Play("Benediction2");
		string text;
		int num;
		for (int i = 0; i < GameManagerROGUE.listMonsters.Count; i++)
		{
			if (GameManagerROGUE.listMonsters[i].locX == mobAtX && GameManagerROGUE.listMonsters[i].locY == mobAtY)
			{
				this.numMob = i;
			}
		}
		// Random.Range with int arguments excludes the upper bound, so num runs from 0 to 5; the
		// loop redraws until num differs from the current type, and a current type outside 0 to 5
		// exits on the first draw.
		do 
		{
			num = UnityEngine.Random.Range(0, 6);
		}
		while (GameManagerROGUE.listMonsters[this.numMob].mobType == num)
			;
		
		GameManagerROGUE.listMonsters[this.numMob].mobType = num;
		// Enum.GetName gives the MobType member name for num, used in the sprite names below; it
		// returns null when MobType has no member with that value.
		text = Enum.GetName(typeof(GameManagerROGUE.MobType), num);
		// testValues runs on the monster's cell before the string is rebuilt; the new string takes
		// its type from num and the other six fields from values[2] to values[7].
		this.testValues(GameManagerROGUE.listMonsters[this.numMob].locX, GameManagerROGUE.listMonsters[this.numMob].locY);
		LevelData.dataObjectsLayer[GameManagerROGUE.listMonsters[this.numMob].locX, GameManagerROGUE.listMonsters[this.numMob].locY] = string.Concat(new object[]
		                                                                                                                                                {
			"MOB-",
			num,
			"-",
			this.values[2],
			"-",
			this.values[3],
			"-",
			this.values[4],
			"-",
			this.values[5],
			"-",
			this.values[6],
			"-",
			this.values[7]
		});
		string empty;
		// The body sprite name is an optional boss- prefix, the type name, the rank, and an
		// optional -alt suffix when GlobalData.VOID is set, so a rank 2 boss in the void uses
		// boss- + type name + 2 + -alt.
		if (GlobalData.MOB_isBOSS)
		{
			empty = "boss-";
		}
		else
		{
			empty = string.Empty;
		}
		string empty2;
		if (GlobalData.VOID)
		{
			empty2 = "-alt";
		}
		else
		{
			empty2 = string.Empty;
		}
		this.multiScriptLife = GameManagerROGUE.listMonsters[this.numMob].mob.GetComponentsInChildren<tk2dSprite>();
		int spriteIdByName = GameManagerROGUE.listMonsters[this.numMob].mob.GetComponent<tk2dSprite>().GetSpriteIdByName(empty + text + GameManagerROGUE.listMonsters[this.numMob].mobRank + empty2);
		// The life sprite uses boss without the dash and never takes the -alt suffix, so a rank 2
		// boss gets bossfond3px- + type name + 2; for a non-boss, empty is still the empty string.
		if (GlobalData.MOB_isBOSS)
		{
			empty = "boss";
		}
		// Index 4 of the child sprite list takes the life sprite; both ids are looked up before
		// either sprite is changed.
		int spriteIdByName2 = this.multiScriptLife[4].GetSpriteIdByName(empty + "fond3px-" + text + GameManagerROGUE.listMonsters[this.numMob].mobRank);
		this.multiScriptLife[4].spriteId = spriteIdByName2;
		GameManagerROGUE.listMonsters[this.numMob].mob.GetComponent<tk2dSprite>().spriteId = spriteIdByName;
		this.ResetPower();
	}

	/// <summary>
	/// Puts to sleep any monster on the eight cells around the player, setting its mobState and
	/// mobRound to 0, then plays PowerSpell and calls ResetPower. It has no failure path and never
	/// sets numMob, so its fight block acts on the index left by an earlier call.
	/// </summary>
	private void ResolvePeace()
	{
		bool flag = false;
		int num = -1;
		if (!GlobalData.achievUnlock [8]) {
			GlobalData.achievNumi [8]++;
			if (GlobalData.achievNumi [8] >= 50) {
				unlockAchiev(8);
			}
		}
		// Neighbours are checked in the order (+1,0), (+1,+1), (0,+1), (-1,+1), (-1,0), (-1,-1),
		// (0,-1), (+1,-1) relative to the player; in each scan the last matching monster wins, and
		// an empty cell is skipped.
		for (int i = 0; i < GameManagerROGUE.listMonsters.Count; i++)
		{
			if (GameManagerROGUE.listMonsters[i].locX == GlobalData.PlayerPosX + 1 && GameManagerROGUE.listMonsters[i].locY == GlobalData.PlayerPosY)
			{
				num = i;
				flag = true;
			}
		}
		if (flag)
		{
			GameManagerROGUE.listMonsters[num].mobState = 0;
			GameManagerROGUE.listMonsters[num].mobRound = 0;
			this.anim = GameManagerROGUE.listMonsters[num].mobStatus.GetComponent<tk2dSpriteAnimator>();
			this.anim.Play("Sleeping");
		}
		flag = false;
		num = -1;
		for (int i = 0; i < GameManagerROGUE.listMonsters.Count; i++)
		{
			if (GameManagerROGUE.listMonsters[i].locX == GlobalData.PlayerPosX + 1 && GameManagerROGUE.listMonsters[i].locY == GlobalData.PlayerPosY + 1)
			{
				num = i;
				flag = true;
			}
		}
		if (flag)
		{
			GameManagerROGUE.listMonsters[num].mobState = 0;
			GameManagerROGUE.listMonsters[num].mobRound = 0;
			this.anim = GameManagerROGUE.listMonsters[num].mobStatus.GetComponent<tk2dSpriteAnimator>();
			this.anim.Play("Sleeping");
		}
		flag = false;
		num = -1;
		for (int i = 0; i < GameManagerROGUE.listMonsters.Count; i++)
		{
			if (GameManagerROGUE.listMonsters[i].locX == GlobalData.PlayerPosX && GameManagerROGUE.listMonsters[i].locY == GlobalData.PlayerPosY + 1)
			{
				num = i;
				flag = true;
			}
		}
		if (flag)
		{
			GameManagerROGUE.listMonsters[num].mobState = 0;
			GameManagerROGUE.listMonsters[num].mobRound = 0;
			this.anim = GameManagerROGUE.listMonsters[num].mobStatus.GetComponent<tk2dSpriteAnimator>();
			this.anim.Play("Sleeping");
		}
		flag = false;
		num = -1;
		for (int i = 0; i < GameManagerROGUE.listMonsters.Count; i++)
		{
			if (GameManagerROGUE.listMonsters[i].locX == GlobalData.PlayerPosX - 1 && GameManagerROGUE.listMonsters[i].locY == GlobalData.PlayerPosY + 1)
			{
				num = i;
				flag = true;
			}
		}
		if (flag)
		{
			GameManagerROGUE.listMonsters[num].mobState = 0;
			GameManagerROGUE.listMonsters[num].mobRound = 0;
			this.anim = GameManagerROGUE.listMonsters[num].mobStatus.GetComponent<tk2dSpriteAnimator>();
			this.anim.Play("Sleeping");
		}
		flag = false;
		num = -1;
		for (int i = 0; i < GameManagerROGUE.listMonsters.Count; i++)
		{
			if (GameManagerROGUE.listMonsters[i].locX == GlobalData.PlayerPosX - 1 && GameManagerROGUE.listMonsters[i].locY == GlobalData.PlayerPosY)
			{
				num = i;
				flag = true;
			}
		}
		if (flag)
		{
			GameManagerROGUE.listMonsters[num].mobState = 0;
			GameManagerROGUE.listMonsters[num].mobRound = 0;
			this.anim = GameManagerROGUE.listMonsters[num].mobStatus.GetComponent<tk2dSpriteAnimator>();
			this.anim.Play("Sleeping");
		}
		flag = false;
		num = -1;
		for (int i = 0; i < GameManagerROGUE.listMonsters.Count; i++)
		{
			if (GameManagerROGUE.listMonsters[i].locX == GlobalData.PlayerPosX - 1 && GameManagerROGUE.listMonsters[i].locY == GlobalData.PlayerPosY - 1)
			{
				num = i;
				flag = true;
			}
		}
		if (flag)
		{
			GameManagerROGUE.listMonsters[num].mobState = 0;
			GameManagerROGUE.listMonsters[num].mobRound = 0;
			this.anim = GameManagerROGUE.listMonsters[num].mobStatus.GetComponent<tk2dSpriteAnimator>();
			this.anim.Play("Sleeping");
		}
		flag = false;
		num = -1;
		for (int i = 0; i < GameManagerROGUE.listMonsters.Count; i++)
		{
			if (GameManagerROGUE.listMonsters[i].locX == GlobalData.PlayerPosX && GameManagerROGUE.listMonsters[i].locY == GlobalData.PlayerPosY - 1)
			{
				num = i;
				flag = true;
			}
		}
		if (flag)
		{
			GameManagerROGUE.listMonsters[num].mobState = 0;
			GameManagerROGUE.listMonsters[num].mobRound = 0;
			this.anim = GameManagerROGUE.listMonsters[num].mobStatus.GetComponent<tk2dSpriteAnimator>();
			this.anim.Play("Sleeping");
		}
		flag = false;
		num = -1;
		for (int i = 0; i < GameManagerROGUE.listMonsters.Count; i++)
		{
			if (GameManagerROGUE.listMonsters[i].locX == GlobalData.PlayerPosX + 1 && GameManagerROGUE.listMonsters[i].locY == GlobalData.PlayerPosY - 1)
			{
				num = i;
				flag = true;
			}
		}
		if (flag)
		{
			GameManagerROGUE.listMonsters[num].mobState = 0;
			GameManagerROGUE.listMonsters[num].mobRound = 0;
			this.anim = GameManagerROGUE.listMonsters[num].mobStatus.GetComponent<tk2dSpriteAnimator>();
			this.anim.Play("Sleeping");
		}
		flag = false;
		cantRun = false;
		AudioController.Play("PowerSpell");
		this.ResetPower();
		// If numMob points at a neighbour put to sleep above, state 1 set here replaces the 0 set
		// there.
		if (this.inFight)
		{
			this.ColorRarity(this.activeMob, this.activeMobRarity);
			this.activeMob.GetComponent<tk2dSprite>().color = Color.white;
			GameManagerROGUE.listMonsters[this.numMob].mobStatus.SetActive(true);
			this.anim = GameManagerROGUE.listMonsters[this.numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
			this.anim.Play("Sleeping");
			GameManagerROGUE.listMonsters[this.numMob].mobState = 1;
			GameManagerROGUE.listMonsters[this.numMob].mobLife = GlobalData.MOB_LIFE;
			this.RemoveDice();
		}
	}

	/// <summary>
	/// Changes the sprite of the dark overlay objects within two steps of the clicked cell,
	/// counting steps along rows and columns, then spends the power and records the cell.
	/// </summary>
	private void ResolveWizardEye(int ClickAtX, int ClickAtY)
	{
		GameObject gameObject;
		int num = ClickAtX;
		int num2 = ClickAtY;
		// Thirteen cells are visited: the clicked cell, two each way on its row, three on each of
		// rows y+1 and y-1, and one at y+2 and y-2. Cells with no object named dark_x_y are
		// skipped, and only the sprite id changes, with LevelData.dataDarksLayer left as it was.
		gameObject = GameObject.Find("dark_" + num + "_" + num2);
		if (gameObject != null)
		{
			gameObject.GetComponent<tk2dSprite>().spriteId = 19;
		}
		num = ClickAtX - 1;
		gameObject = GameObject.Find("dark_" + num + "_" + num2);
		if (gameObject != null)
		{
			gameObject.GetComponent<tk2dSprite>().spriteId = 19;
		}
		num = ClickAtX - 2;
		gameObject = GameObject.Find("dark_" + num + "_" + num2);
		if (gameObject != null)
		{
			gameObject.GetComponent<tk2dSprite>().spriteId = 19;
		}
		num = ClickAtX + 1;
		gameObject = GameObject.Find("dark_" + num + "_" + num2);
		if (gameObject != null)
		{
			gameObject.GetComponent<tk2dSprite>().spriteId = 19;
		}
		num = ClickAtX + 2;
		gameObject = GameObject.Find("dark_" + num + "_" + num2);
		if (gameObject != null)
		{
			gameObject.GetComponent<tk2dSprite>().spriteId = 19;
		}
		num = ClickAtX - 1;
		num2 = ClickAtY + 1;
		gameObject = GameObject.Find("dark_" + num + "_" + num2);
		if (gameObject != null)
		{
			gameObject.GetComponent<tk2dSprite>().spriteId = 19;
		}
		num = ClickAtX;
		num2 = ClickAtY + 1;
		gameObject = GameObject.Find("dark_" + num + "_" + num2);
		if (gameObject != null)
		{
			gameObject.GetComponent<tk2dSprite>().spriteId = 19;
		}
		num = ClickAtX + 1;
		num2 = ClickAtY + 1;
		gameObject = GameObject.Find("dark_" + num + "_" + num2);
		if (gameObject != null)
		{
			gameObject.GetComponent<tk2dSprite>().spriteId = 19;
		}
		num = ClickAtX;
		num2 = ClickAtY + 2;
		gameObject = GameObject.Find("dark_" + num + "_" + num2);
		if (gameObject != null)
		{
			gameObject.GetComponent<tk2dSprite>().spriteId = 19;
		}
		num = ClickAtX - 1;
		num2 = ClickAtY - 1;
		gameObject = GameObject.Find("dark_" + num + "_" + num2);
		if (gameObject != null)
		{
			gameObject.GetComponent<tk2dSprite>().spriteId = 19;
		}
		num = ClickAtX;
		num2 = ClickAtY - 1;
		gameObject = GameObject.Find("dark_" + num + "_" + num2);
		if (gameObject != null)
		{
			gameObject.GetComponent<tk2dSprite>().spriteId = 19;
		}
		num = ClickAtX + 1;
		num2 = ClickAtY - 1;
		gameObject = GameObject.Find("dark_" + num + "_" + num2);
		if (gameObject != null)
		{
			gameObject.GetComponent<tk2dSprite>().spriteId = 19;
		}
		num = ClickAtX;
		num2 = ClickAtY - 2;
		gameObject = GameObject.Find("dark_" + num + "_" + num2);
		if (gameObject != null)
		{
			gameObject.GetComponent<tk2dSprite>().spriteId = 19;
		}
		AudioController.Play("PowerSpell");
		this.ResetPower();
		// The click is stored as x-y text, so a click at (7,3) adds 7-3 to
		// GlobalData.wizardEyeLocRogue.
		GlobalData.wizardEyeLocRogue.Add(string.Empty + ClickAtX + "-" + ClickAtY);
	}

	/// <summary>
	/// Moves the player straight to the clicked cell, recentres the camera, places effect 10 and
	/// calls TracePath, then schedules EndTeleport for one second later.
	/// </summary>
	private void ResolveTeleport(int clickAtX, int clickAtY)
	{
		if (!GlobalData.achievUnlock [8]) {
			GlobalData.achievNumi [8]++;
			if (GlobalData.achievNumi [8] >= 50) {
				unlockAchiev(8);
			}
		}
		this.player.GetComponent<Animation>().Play("teleport");
		this.moveDirectPosition(clickAtX, clickAtY);
		this.CenterCamera(clickAtX, clickAtY);
		// cantRun is set true, and nothing in this method clears it; the scheduled EndTeleport
		// call runs afterwards.
		cantRun = true;
		this.PlaceEffect(10);
		this.TracePath();
		// Invoke finds EndTeleport by its name as a string, so renaming that method stops it being
		// called without a compile error; the delay follows Unity's scaled time.
		base.Invoke("EndTeleport", 1f);
		// The fight block uses numMob as it already stands, since this method never looks up a
		// monster.
		if (this.inFight)
		{
			this.ColorRarity(this.activeMob, this.activeMobRarity);
			this.activeMob.GetComponent<tk2dSprite>().color = Color.white;
			GameManagerROGUE.listMonsters[this.numMob].mobStatus.SetActive(true);
			this.anim = GameManagerROGUE.listMonsters[this.numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
			this.anim.Play("Sleeping");
			GameManagerROGUE.listMonsters[this.numMob].mobState = 1;
			GameManagerROGUE.listMonsters[this.numMob].mobLife = GlobalData.MOB_LIFE;
			this.RemoveDice();
		}
		AudioController.Play("Teleport");
		this.ResetPower();
	}

	/// <summary>
	/// Clears cantRun, plays PowerSpell and calls initFace, runs the same fight reset on the
	/// monster at numMob as the other powers, then makes the player half transparent and fully
	/// hides the ombre sprite.
	/// </summary>
	private void ResolveVanish()
	{
		if (!GlobalData.achievUnlock [8]) {
			GlobalData.achievNumi [8]++;
			if (GlobalData.achievNumi [8] >= 50) {
				unlockAchiev(8);
			}
		}
		cantRun = false;
		AudioController.Play("PowerSpell");
		this.initFace();
		if (this.inFight)
		{
			this.ColorRarity(this.activeMob, this.activeMobRarity);
			this.activeMob.GetComponent<tk2dSprite>().color = Color.white;
			GameManagerROGUE.listMonsters[this.numMob].mobStatus.SetActive(true);
			this.anim = GameManagerROGUE.listMonsters[this.numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
			this.anim.Play("Sleeping");
			GameManagerROGUE.listMonsters[this.numMob].mobState = 1;
			GameManagerROGUE.listMonsters[this.numMob].mobLife = GlobalData.MOB_LIFE;
			this.RemoveDice();
		}
		this.player.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.5f);
		this.ombre.color = new Color(1f, 1f, 1f, 0f);
	}

	private void ResolveBackstab()
	{
	}

}
