using UnityEngine;

// A hidden object (mob or trap) on a board cell, shown by some powers.
public class Hidden
{
	public GameObject obj;
	public int locX;
	public int locY;

	public Hidden(GameObject obj, int locX, int locY) { this.obj = obj; this.locX = locX; this.locY = locY; }
}
