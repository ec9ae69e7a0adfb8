// The board game's inventory panel: the equipment table, the class loot pools and the carried loot.
using System.Collections.Generic;
using UnityEngine;

public class Inventory : MonoBehaviour
{
	public class Equip
	{
		public int type, rarity, id;
		public Equip(int type, int rarity, int id) { this.type = type; this.rarity = rarity; this.id = id; }
	}

	public static Inventory Instance;

	// No source gives the equipment table: 30 pieces, type 1-3 (weapon, armor, accessory) x rarity 1-3
	// (common, uncommon, rare) x id 1-3 plus three rare extras; the pools list the indices by rarity.
	public static Equip[] equip = MakeEquip();
	public static List<int> poolCommonClass = Pool(1);
	public static List<int> poolUncommonClass = Pool(2);
	public static List<int> poolRareClass = Pool(3);

	// Carried loot, one cell code ("24-id", "25-potion", "26-scroll") an entry.
	public List<string> loots = new List<string>();

	public Vector3 posIn = new Vector3(0, 0, 0), posOut = new Vector3(-400, 0, 0);

	static Equip[] MakeEquip()
	{
		List<Equip> list = new List<Equip>();
		for (int type = 1; type <= 3; type++)
			for (int rarity = 1; rarity <= 3; rarity++)
				for (int id = 1; id <= 3; id++) list.Add(new Equip(type, rarity, id));
		for (int type = 1; type <= 3; type++) list.Add(new Equip(type, 3, 4));
		return list.ToArray();
	}

	static List<int> Pool(int rarity)
	{
		List<int> pool = new List<int>();
		for (int i = 0; i < equip.Length; i++) if (equip[i].rarity == rarity) pool.Add(i);
		return pool;
	}

	void Awake() { Instance = this; }

	public void ConvertTextToInventory()
	{
		loots.Clear();
		foreach (string l in GlobalData.lootsInInventoryTXT.Split('#'))
			if (l != "") loots.Add(l);
	}

	public void ConvertInventoryToText()
	{
		GlobalData.lootsInInventoryTXT = string.Join("#", loots.ToArray());
	}

	public void MoveOut() { transform.localPosition = posOut; }

	public void MoveIn() { transform.localPosition = posIn; }
}
