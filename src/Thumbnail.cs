/*
 * Draws a small level preview once at start. Each of the 16 by 12 cells in the static LevelData
 * layers becomes one pixel of a new texture, which then replaces this object's material texture.
 */
using UnityEngine;

public class Thumbnail : MonoBehaviour 
{
	private Texture2D thumbShot;
	private int size;
	private string[ , ] datalayers;
	private bool[ , ] walllayers;
	private string[] indexValues3;
	private char[] charDelim3 = {'-'};

	public Texture2D MyTexture;

	void Start () 
	{
		datalayers = LevelData.dataObjectsLayer;
		walllayers= LevelData.dataTilesLayer;
		
		thumbShot = new Texture2D(64, 48, TextureFormat.ARGB32, false);
		
		for (int x=0; x<16; x++) 
		{
			for (int y=0; y<12; y++) 
			{
				// A wall in the tile layer wins over any object. Otherwise the text before the
				// first '-' picks the colour, so "MOB-3" gives red and an empty cell gives white.
				indexValues3 = datalayers[x,y].Split (charDelim3);
				
				if (walllayers[x,y] == true) 
				{
					thumbShot.SetPixel(x,y,Color.grey);
				}
				else if (indexValues3[0] == "MOB") 
				{
					thumbShot.SetPixel(x,y,Color.red);

				}
				else if (indexValues3[0] == "ITEM") 
				{
					thumbShot.SetPixel(x,y,Color.blue);

				}
				else 
				{
					thumbShot.SetPixel(x,y,Color.white);
				}
			}
		}

		// SetPixel only changes the CPU copy; Apply uploads it so the renderer shows it.
		thumbShot.Apply ();
		GetComponent<Renderer>().material.mainTexture = thumbShot;
	}
}
