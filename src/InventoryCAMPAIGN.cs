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

	// The panel holds 12 pieces of loot.
	public void ReplaceItems()
	{
		GlobalData.InventoryFull = loots.Count >= 12;
	}
}
