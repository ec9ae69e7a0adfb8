using UnityEngine;

// An item object on a board cell.
public class Item
{
	public GameObject obj;
	public int locX;
	public int locY;

	public Item(GameObject obj, int locX, int locY) { this.obj = obj; this.locX = locX; this.locY = locY; }
}
