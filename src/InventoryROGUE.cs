using UnityEngine;
using System.Collections.Generic;

// The rogue run's inventory panel (on the board's InventoryObj): the equipment catalogue, the loot pools
// by rarity, and the loots carried, kept as text in GlobalData.lootsInInventoryTXT ("type-id" joined by '#').
public class InventoryROGUE : MonoBehaviour
{
	public class Equip
	{
		public int type, rarity, id;
		public Equip(int type, int rarity, int id) { this.type = type; this.rarity = rarity; this.id = id; }
	}

	public static InventoryROGUE Instance;

	// The catalogue has no values in the sources: plain values (3 kinds x 3 rarities x 4 pieces) that make the drops work.
	public static Equip[] equip = MakeEquip();
	public static List<int> poolCommonClass = Pool(0);
	public static List<int> poolUncommonClass = Pool(1);
	public static List<int> poolRareClass = Pool(2);

	public List<string> loots = new List<string>();
	public const int Slots = 12;

	static Equip[] MakeEquip()
	{
		Equip[] e = new Equip[36];
		for (int i = 0; i < 36; i++) e[i] = new Equip(i / 12, (i / 4) % 3, i % 4 + 1);
		return e;
	}

	static List<int> Pool(int rarity)
	{
		List<int> p = new List<int>();
		for (int i = 0; i < equip.Length; i++) if (equip[i].rarity == rarity) p.Add(i);
		return p;
	}

	void Awake()
	{
		Instance = this;
	}

	public void ConvertTextToInventory()
	{
		loots.Clear();
		foreach (string l in GlobalData.lootsInInventoryTXT.Split('#'))
			if (l != "") loots.Add(l);
		GlobalData.InventoryFull = loots.Count >= Slots;
	}

	public void ConvertInventoryToText()
	{
		GlobalData.lootsInInventoryTXT = string.Join("#", loots.ToArray());
		GlobalData.InventoryFull = loots.Count >= Slots;
	}

	// Lays the carried loots out as icons in the panel, one per slot.
	public void ReplaceItems()
	{
		foreach (Transform child in transform) Destroy(child.gameObject);
		for (int i = 0; i < loots.Count && i < Slots; i++) {
			GameObject icon = new GameObject("loot_" + i + "_" + loots[i]);
			icon.transform.parent = transform;
			icon.transform.localPosition = new Vector3((i % 4) * 64, -(i / 4) * 64, -1);
		}
		GlobalData.InventoryFull = loots.Count >= Slots;
	}

	// The panel slides into view and back.
	public void MoveOut()
	{
		transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
	}

	public void MoveIn()
	{
		transform.localPosition = new Vector3(-1000, transform.localPosition.y, transform.localPosition.z);
	}
}
