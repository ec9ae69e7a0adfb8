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
	// Kind 0 is a weapon, 1 an armour, 2 an accessory; a worn piece adds rarity + 1 to attack (weapon) or defence
	// (armour), and its power is the LaunchSpell2 number of its kind (fireball, antidote, reach).
	public static Equip[] equip = MakeEquip();
	static readonly int[] kindPower = { 4, 3, 5 };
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

	// Wears the carried piece of slot: it leaves the loot, the piece worn in its place comes back to it, and
	// the equipped slot, bonus and power that UseWeapon, UseArmor and UseAccessory read are set.
	public void EquipLoot(int slot)
	{
		int index = int.Parse(loots[slot].Split('-')[1]);
		Equip piece = equip[index];
		int worn = piece.type == 0 ? GlobalData.weaponEquiped : piece.type == 1 ? GlobalData.armorEquiped : GlobalData.accessoryEquiped;
		loots.RemoveAt(slot);
		if (worn != -1) loots.Add("24-" + worn);
		int bonus = piece.rarity + 1 - (worn != -1 ? equip[worn].rarity + 1 : 0);
		if (piece.type == 0) { GlobalData.weaponEquiped = index; GlobalData.weaponPower = kindPower[0]; GlobalData.PLAYER_ATTACK_BONUS_EQUIP += bonus; }
		else if (piece.type == 1) { GlobalData.armorEquiped = index; GlobalData.armorPower = kindPower[1]; GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += bonus; }
		else { GlobalData.accessoryEquiped = index; GlobalData.accessoryPower = kindPower[2]; }
		ReplaceItems();
		ConvertInventoryToText();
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
