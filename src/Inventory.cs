// The board game's inventory panel: the equipment table, the class loot pools and the carried loot.
using System.Collections.Generic;
using UnityEngine;

public class Inventory : MonoBehaviour
{
	public class Equip
	{
		public int type, rarity, id, power;
		public Equip(int type, int rarity, int id) { this.type = type; this.rarity = rarity; this.id = id; power = Powers[type - 1]; }
	}

	public static Inventory Instance;

	// No source gives the equipment table: 30 pieces, type 1-3 (weapon, armor, accessory) x rarity 1-3
	// (common, uncommon, rare) x id 1-3 plus three rare extras; the pools list the indices by rarity.
	// A piece's power (the LaunchSpell2 number its Use button casts): weapon 9 (magic missile),
	// armour 6 (shield), accessory 8 (regen).
	static readonly int[] Powers = { 9, 6, 8 };
	public static Equip[] equip = MakeEquip();
	public static List<int> poolCommonClass = Pool(1);
	public static List<int> poolUncommonClass = Pool(2);
	public static List<int> poolRareClass = Pool(3);

	// Carried loot, one cell code ("24-id", "25-potion", "26-scroll") an entry.
	public List<string> loots = new List<string>();

	public Vector3 posIn = new Vector3(0, 0, 0), posOut = new Vector3(-400, 0, 0);

	// What the panel shows: the carried entries by slot, then the pieces worn.
	public string text
	{
		get { return string.Join(" ", loots.ToArray()) + " | worn " + GlobalData.weaponEquiped + " " + GlobalData.armorEquiped + " " + GlobalData.accessoryEquiped; }
	}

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

	// The panel's buttons, slot = the entry's place in loots. A piece is put on (the one worn
	// before goes back into the bag); a potion is drunk, a scroll read; with the shop's identify
	// (GoIdentify) the potion or scroll is only made known.
	public void UseLoot(int slot)
	{
		if (slot < 0 || slot >= loots.Count) return;
		string[] l = loots[slot].Split('-');
		int n = int.Parse(l[1]);
		GameManagerRPG gm = GameManagerRPG.Instance;
		if (l[0] == "24")
		{
			loots.RemoveAt(slot);
			Wear(n);
		}
		else if (GameManagerRPG.idAtShop)
		{
			if (l[0] == "25") GlobalData.KnownPotions[n - 1] = true;
			else GlobalData.KnownScrolls[n - 1] = true;
			GameManagerRPG.idAtShop = false;
			gm.SendMessage("CallInv");
		}
		else
		{
			loots.RemoveAt(slot);
			if (l[0] == "25") { GlobalData.KnownPotions[n - 1] = true; gm.DrinkPotion(n); }
			else { GlobalData.KnownScrolls[n - 1] = true; gm.ReadScroll(n); }
		}
		gm.GetComponent<UIManagerRPG>().UpdatePlayerStats();
	}

	// A potion or a scroll thrown at the monster in the fight.
	public void ThrowLoot(int slot)
	{
		if (slot < 0 || slot >= loots.Count || loots[slot].StartsWith("24") || !GameManagerRPG.cantRun) { AudioController.Play("NotGood"); return; }
		string[] l = loots[slot].Split('-');
		loots.RemoveAt(slot);
		if (l[0] == "25") GameManagerRPG.Instance.MobDrinkPotion(int.Parse(l[1]));
		else GameManagerRPG.Instance.MobReadScroll(int.Parse(l[1]));
	}

	// At the temple (BuyUncurse): curse 0-3 (attack, defence, life, mana) is lifted.
	public void Uncurse(int curse)
	{
		if (!GameManagerRPG.UncurseAtTemple || !GlobalData.Cursed[curse]) { AudioController.Play("NotGood"); return; }
		GlobalData.Cursed[curse] = false;
		GameManagerRPG.Instance.cursed[curse].SetActive(false);
		GameManagerRPG.UncurseAtTemple = false;
		AudioController.Play("Benediction");
		GameManagerRPG.Instance.SendMessage("CallInv");
		GameManagerRPG.Instance.GetComponent<UIManagerRPG>().UpdatePlayerStats();
	}

	// Puts piece id on in its slot: what UseWeapon, UseArmor and UseAccessory read, and the bonus.
	void Wear(int id)
	{
		Equip e = equip[id];
		int worn = e.type == 1 ? GlobalData.weaponEquiped : e.type == 2 ? GlobalData.armorEquiped : GlobalData.accessoryEquiped;
		if (worn != -1)
		{
			loots.Add("24-" + worn);
			Bonus(worn, -1);
		}
		Bonus(id, 1);
		if (e.type == 1) { GlobalData.weaponEquiped = id; GlobalData.weaponPower = e.power; }
		else if (e.type == 2) { GlobalData.armorEquiped = id; GlobalData.armorPower = e.power; }
		else { GlobalData.accessoryEquiped = id; GlobalData.accessoryPower = e.power; }
		int charge = e.type == 1 ? GlobalData.weaponCharge : e.type == 2 ? GlobalData.armorCharge : GlobalData.accessoryCharge;
		GameManagerRPG.Instance.miniPower[e.type - 1].SetActive(charge >= 3);
		AudioController.Play("PickItem");
	}

	// A weapon adds its rarity to the attack, an armour to the defence.
	static void Bonus(int id, int sign)
	{
		if (equip[id].type == 1) GlobalData.PLAYER_ATTACK_BONUS_EQUIP += sign * equip[id].rarity;
		else if (equip[id].type == 2) GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += sign * equip[id].rarity;
	}

	public void MoveOut() { transform.localPosition = posOut; }

	public void MoveIn() { transform.localPosition = posIn; }
}
