/*
 * A plain data holder: the constructor copies its seventeen arguments, in declared order, into the
 * same-named public fields, with no checks or defaults, and callers then change those fields in
 * place.
 */
using UnityEngine;

// A mob on a rogue/campaign/board floor: its object, cell and fight state (fields read and written by the board managers).
public class MonsterR
{
	public GameObject mob;
	public int locX;
	public int locY;
	public int mobType;
	public int mobRank;
	public int realRank;
	public int mobLevel;
	public int mobBaseLevel;
	public int mobZone;
	public int mobState;
	public GameObject mobStatus;
	public int mobRound;
	public bool mobAttack;
	public int mobRarity;
	public bool isBoss;
	public int mobLife;
	public GameObject mobBar;

	/// <summary>
	/// Many neighbouring parameters share the type int, so arguments passed in the wrong order
	/// still compile; match the field order above when calling.
	/// </summary>
	public MonsterR(GameObject mob, int locX, int locY, int mobType, int mobRank, int realRank, int mobLevel, int mobBaseLevel, int mobZone, int mobState, GameObject mobStatus, int mobRound, bool mobAttack, int mobRarity, bool isBoss, int mobLife, GameObject mobBar)
	{
		this.mob = mob; this.locX = locX; this.locY = locY; this.mobType = mobType; this.mobRank = mobRank; this.realRank = realRank;
		this.mobLevel = mobLevel; this.mobBaseLevel = mobBaseLevel; this.mobZone = mobZone; this.mobState = mobState; this.mobStatus = mobStatus;
		this.mobRound = mobRound; this.mobAttack = mobAttack; this.mobRarity = mobRarity; this.isBoss = isBoss; this.mobLife = mobLife; this.mobBar = mobBar;
	}
}
