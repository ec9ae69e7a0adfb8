// The campaign's inventory panel: the board game's tables and panel, with the carried loot kept between maps.
using UnityEngine;

public class InventoryCAMPAIGN : Inventory
{
	public new static InventoryCAMPAIGN Instance;

	void Awake() { Instance = this; }

	public void ConvertTextToInventory()
	{
		loots.Clear();
		if (!string.IsNullOrEmpty(GlobalData.lootsInInventoryTXT))
			loots.AddRange(GlobalData.lootsInInventoryTXT.Split('#'));
	}

	// A carried piece pressed in the panel: equipment (24) is worn in its slot (the piece worn there
	// goes back to the panel), a scroll (26) is read (GameManagerCAMPAIGN.LaunchSpell2); potions
	// have no handler; an empty slot does nothing. No source gives a piece's mini-power: piece n
	// fires power n % 20 + 1.
	public new void UseLoot(int slot)
	{
		if (slot >= loots.Count) return;
		string[] loot = loots[slot].Split('-');
		int n = int.Parse(loot[1]), worn = -1;
		if (loot[0] == "26") {
			GlobalData.KnownScrollsCampaign[n - 1] = true;
			GameManagerCAMPAIGN.Instance.LaunchSpell2(n, true);
		} else if (loot[0] != "24") return;
		else if (equip[n].type == 1) { worn = GlobalData.weaponEquiped; GlobalData.weaponEquiped = n; GlobalData.weaponPower = n % 20 + 1; }
		else if (equip[n].type == 2) { worn = GlobalData.armorEquiped; GlobalData.armorEquiped = n; GlobalData.armorPower = n % 20 + 1; }
		else { worn = GlobalData.accessoryEquiped; GlobalData.accessoryEquiped = n; GlobalData.accessoryPower = n % 20 + 1; }
		loots.RemoveAt(slot);
		if (worn != -1) loots.Add("24-" + worn);
		ConvertInventoryToText();
		ReplaceItems();
	}

	// The panel holds 12 pieces of loot.
	public void ReplaceItems()
	{
		GlobalData.InventoryFull = loots.Count >= 12;
	}
}
