/*
 * Runs the dungeon board's shop (gold), temple blessings (piety), mana spells and consumables. It
 * also applies fire and poison damage per step, scrolls the camera, and handles menu, save and
 * scene changes. Everything reads and writes the static GlobalData fields and shows results
 * through myUI. Purchases and blessings check a price, plus a flag or a BenedictionChosen value,
 * before they deduct, apply the effect and call ToCancel; a failed check only plays the NotGood
 * sound. Fire and poison damage comes straight off life during a fight and is queued otherwise.
 * Scene changes set GlobalData flags and strings before Application.LoadLevel.
 */
using UnityEngine;

public partial class GameManager : MonoBehaviour
{

/// <summary>
/// Burns up to force fire stacks; each stack costs DamageFire[DUNGEON_ZONE-1,1], so DUNGEON_ZONE
/// must be at least 1. Example with 4 per stack: isOnFire 3 and force 5 take the first branch,
/// which burns all 3 stacks for 12 and clears the fire visuals. Force 2 takes the else branch,
/// which burns 2 stacks for 8 and leaves isOnFire at 1.
/// </summary>
void TestFire(int force)
{
if(GlobalData.isOnFire != 0)
{
// A negative force is raised to 0, so it can never add stacks or heal; with 0 the else branch adds
// no damage.
if(force <= 0)
{
	force = 0;
}

if(GlobalData.isOnFire <= force)
{
playerdamages += LevelData.DamageFire[GlobalData.DUNGEON_ZONE-1,1] * GlobalData.isOnFire;

AudioController.Play("FireOff");
animatedFlame.SetActive(false);
// Must run before isOnFire is zeroed, otherwise the real stack count is lost.
force = GlobalData.isOnFire;
GlobalData.isOnFire = 0;

flameOn = false;
effectFire.SetActive(false);
effectDragonFire.SetActive(false);
}
else
{
playerdamages += LevelData.DamageFire[GlobalData.DUNGEON_ZONE-1,1] * force;

GlobalData.isOnFire -= force;
}

// playerdamages grows in both cases, but only inside a fight does PLAYER_LIFE drop at once;
// outside one the amount waits in toFireDamage.
if(!inFight)
{
// -1 marks an empty queue; resetting to 0 first keeps the first addition from coming out one
// short.
if(toFireDamage == -1)
{
	toFireDamage = 0;
}

// force has been lowered to the stacks actually burned, so the queued amount matches the amount
// added to playerdamages.
toFireDamage += LevelData.DamageFire[GlobalData.DUNGEON_ZONE-1,1] * force;
}
else
{
GlobalData.PLAYER_LIFE -= LevelData.DamageFire[GlobalData.DUNGEON_ZONE-1,1] * force;
}

}
}

/// <summary>
/// These three remove a spawned effect by its object name; GameObject.Find returns a single object,
/// so each call clears at most one instance.
/// </summary>
void DestroyEffectWall()
{
GameObject thiseffect = GameObject.Find("WallEffect");
Destroy(thiseffect);
}
void DestroyEffectIce()
{
GameObject thiseffect = GameObject.Find("IceSpellEffect");
Destroy(thiseffect);
}
void DestroyEffectCure()
{
GameObject thiseffect = GameObject.Find("CureEffect");
Destroy(thiseffect);
}
		 
/// <summary>
/// Pattern shared by the gold purchases: both the gold check and the one-time buyItem flag must
/// pass, then gold is taken, the effect applied, ToCancel called and the flag set so the slot can't
/// be bought twice. On bools, &amp; evaluates both sides but yields the same result as &amp;&amp;.
/// </summary>
void BuyWeapon1()
{
if(GlobalData.PLAYER_GOLD>=70  & !GlobalData.buyItem1)
{
AudioController.Play("Cash");
GlobalData.PLAYER_GOLD -= 70;
myUI.ShowWeapon1();
GlobalData.PLAYER_ATTACK_BONUS++;
// Each attack bonus point adds 10% of base attack: ATTACK 20 with bonus 2 gives 20*20/100 = 4, so
// ATTACK_TOTAL becomes 24. The total is rebuilt from base each time, so repeated calls don't
// compound.
float BONUS = GlobalData.PLAYER_ATTACK*(GlobalData.PLAYER_ATTACK_BONUS * 10f) / 100f;
GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + BONUS;
myUI.TakeAttackBoost();
myUI.UpdatePlayerStats();
ToCancel();
GlobalData.buyItem1 = true;
ShowUpgradePlayer();
initGoldNum();
}
else{
AudioController.Play("NotGood");
}
}

void BuyArmor1()
{
if(GlobalData.PLAYER_GOLD>=70 & !GlobalData.buyItem2)
{
AudioController.Play("Cash");
GlobalData.PLAYER_GOLD -= 70;
myUI.ShowArmor1();
GlobalData.PLAYER_DEFENSE_BONUS++;
// Same 10%-per-point rule applied to defense.
float BONUS = GlobalData.PLAYER_DEFENSE*(GlobalData.PLAYER_DEFENSE_BONUS * 10f) / 100f;
GlobalData.PLAYER_DEFENSE_TOTAL = GlobalData.PLAYER_DEFENSE + BONUS;
myUI.TakeDefenseBoost();
myUI.UpdatePlayerStats();
ToCancel();
GlobalData.buyItem2 = true;
ShowUpgradePlayer();
initGoldNum();
}
else{
AudioController.Play("NotGood");
}
}

void BuyArmor2()
{
// BuyArmor2, BuyArcherBoots, BuyPriestCross and BuyMageAmulet all test and set buyItem3 and call
// ShowArmor2, so buying any one of them locks out the other three.
if(GlobalData.PLAYER_GOLD>=70 & !GlobalData.buyItem3)
{
AudioController.Play("Cash");
GlobalData.PLAYER_GOLD -= 70;
myUI.ShowArmor2();
GlobalData.PLAYER_DEFENSE_BONUS++;
float BONUS = GlobalData.PLAYER_DEFENSE*(GlobalData.PLAYER_DEFENSE_BONUS * 10f) / 100f;
GlobalData.PLAYER_DEFENSE_TOTAL = GlobalData.PLAYER_DEFENSE + BONUS;
myUI.TakeDefenseBoost();
myUI.UpdatePlayerStats();
ToCancel();
GlobalData.buyItem3 = true;
ShowUpgradePlayer();
initGoldNum();
}
else{
AudioController.Play("NotGood");
}
}

void BuyArcherBoots()
{
if(GlobalData.PLAYER_GOLD>=70 & !GlobalData.buyItem3)
{
AudioController.Play("Cash");
GlobalData.PLAYER_GOLD -= 70;
myUI.ShowArmor2();
// Same value Marduk1 and Ratri1 assign; Ratri2 raises it to 2.
GlobalData.MOB_ATTACK_MALUS = 1;
GlobalData.BonusEvasion=true;
ToCancel();
GlobalData.buyItem3 = true;
ShowUpgradePlayer();
initGoldNum();
}
else{
AudioController.Play("NotGood");
}
}

void BuyPriestCross()
{
if(GlobalData.PLAYER_GOLD>=70 & !GlobalData.buyItem3)
{
AudioController.Play("Cash");
GlobalData.PLAYER_GOLD -= 70;
myUI.ShowArmor2();
GlobalData.BonusRestoreLife=true;
ToCancel();
GlobalData.buyItem3 = true;
ShowUpgradePlayer();
initGoldNum();
}
else{
AudioController.Play("NotGood");
}
}

void BuyMageAmulet()
{
if(GlobalData.PLAYER_GOLD>=70 & !GlobalData.buyItem3)
{
AudioController.Play("Cash");
GlobalData.PLAYER_GOLD -= 70;
myUI.ShowArmor2();
GlobalData.BonusMana = true;
GlobalData.ManaBonus += 20;
// Mana is raised first, and MANAMAX then grows from the new PLAYER_MANA. Example: MANA 50 with
// ManaBonus going from 0 to 20 makes MANA 50 + 10 = 60, then MANAMAX grows by ceil(60*20/100) =
// 12. ManaBonus accumulates, so a later Hecate1 adds to it.
GlobalData.PLAYER_MANA += Mathf.CeilToInt(GlobalData.PLAYER_MANA * GlobalData.ManaBonus / 100f);
GlobalData.PLAYER_MANAMAX += Mathf.CeilToInt(GlobalData.PLAYER_MANA * GlobalData.ManaBonus / 100f);
myUI.UpdatePlayerStats();
ToCancel();
GlobalData.buyItem3 = true;
ShowUpgradePlayer();
initGoldNum();
}
else{
AudioController.Play("NotGood");
}
}

/// <summary>
/// Buying only fills the potion slot; healing happens in DrinkHeal, which clears buyItem4 so
/// another potion can be bought.
/// </summary>
void BuyPotion()
{
if(GlobalData.PLAYER_GOLD>=100 & !GlobalData.buyItem4)
{
AudioController.Play("Cash");
GlobalData.PLAYER_GOLD -= 100;
myUI.ShowPotion();
myUI.UpdatePlayerStats();
ToCancel();
GlobalData.buyItem4 = true;
initGoldNum();
}
else{
AudioController.Play("NotGood");
}
}

void BuyMana()
{
// Refused once manaTaken equals 20; this method doesn't change the count itself, while UseMana
// lowers it.
if(GlobalData.PLAYER_GOLD >=50 & !(GlobalData.manaTaken == 20))
{
AudioController.Play("Cash");
myUI.TakeManaCharm();
GlobalData.PLAYER_GOLD -=50;
myUI.UpdatePlayerStats();
initGoldNum();

ToCancel();
}
else{
AudioController.Play("NotGood");
}
}

void BuyChicken()
{
// Same rule for chikenTaken, which UseChicken lowers.
if(GlobalData.PLAYER_GOLD >=50 & !(GlobalData.chikenTaken == 20))
{
AudioController.Play("Cash");
myUI.TakeChicken();
GlobalData.PLAYER_GOLD -=50;
myUI.UpdatePlayerStats();
initGoldNum();

ToCancel();
}
else{
AudioController.Play("NotGood");
}
}

void DrinkHeal()
{
// The item name includes PLAYER_CLASS, so only the current class's shop icon is removed.
GameObject id = GameObject.Find("ShopItem4"+GlobalData.PLAYER_CLASS);
Destroy(id);
GameObject d = GameObject.Find("buttonUI6");
Destroy(d);
GlobalData.buyItem4 = false;
PlaceEffect(9);
AudioController.Play("HealingTile");
// Heals half of LIFEMAX and clamps: LIFEMAX 30 and LIFE 20 give 35, which is cut back to 30.
GlobalData.PLAYER_LIFE += (GlobalData.PLAYER_LIFEMAX/2f);
if(GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
{
	GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
}
myUI.UpdatePlayerStats();
}

/// <summary>
/// Paid in piety with no one-time flag, so it can be repeated while piety lasts.
/// </summary>
void BuyCleansing()
{
if(GlobalData.PLAYER_PIETY >= 40)
{
AudioController.Play("Benediction");
GlobalData.PLAYER_PIETY -= 40;
initPietyNum();
AudioController.Play("CastSpell");
GameObject effect = Instantiate (GameData.effectsPrefabs[1] as GameObject,player.transform.position,transform.rotation) as GameObject;
effect.transform.parent = player.transform;
effect.transform.localPosition = new Vector3 (0,0,-4);
effect.name = "CureEffect";

myUI.ActiveSpell2();
GlobalData.isPoisoned = false;
GlobalData.POISON_FORCE = 0;
GlobalData.POISON_POWER = 0;

// Weakness is undone: its force returns once with ResistWeakness, twice without. WEAKNESS_FORCE 1
// without resistance gives +2 bonus points, which the next lines turn into +20% attack.
if(GlobalData.ResistWeakness)
{
GlobalData.PLAYER_ATTACK_BONUS += GlobalData.WEAKNESS_FORCE;
}
else
{
GlobalData.PLAYER_ATTACK_BONUS += GlobalData.WEAKNESS_FORCE * 2;
}

float BONUS = GlobalData.PLAYER_ATTACK*(GlobalData.PLAYER_ATTACK_BONUS * 10f) / 100f;
GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + BONUS;
// Cleared after use so a second cleansing adds nothing more.
GlobalData.WEAKNESS_FORCE = 0;

myUI.UpdatePlayerStats();
ToCancel();
ColorRarityPlayer();
}
else
{
AudioController.Play("NotGood");
}
}

/// <summary>
/// BenedictionChosen runs two tracks. Ishtar1, Silvanus1, Hel1, Hecate1 and Kali1 set 1 and are
/// refused at 1 or 2. Marduk1, Dunatis1, Idun1, Tyche1 and Ratri1 set 3 and are refused at 3 or 4.
/// The field holds one value, so a first tier on one track replaces a choice made on the other.
/// </summary>
void BuyIshtar1()
{
if(GlobalData.PLAYER_PIETY >= 50 & !(GlobalData.BenedictionChosen == 1) & !(GlobalData.BenedictionChosen == 2))
{
AudioController.Play("Benediction");
GlobalData.PLAYER_PIETY -= 50;
initPietyNum();
GlobalData.BenedictionChosen = 1;
GlobalData.LifeBonus = 10;
GlobalData.ResistPoison = false;
// LifeBonus is assigned, not added, and applied with rounding up: LIFEMAX 45 grows by ceil(4.5) =
// 5 to 50, and life is refilled to 50.
GlobalData.PLAYER_LIFEMAX += Mathf.CeilToInt(GlobalData.PLAYER_LIFEMAX * GlobalData.LifeBonus / 100f);
GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;

myUI.ShowBenediction();
myUI.UpdatePlayerStats();
ToCancel();

}
else
{
AudioController.Play("NotGood");
}
}

void BuyIshtar2()
{
// A second tier needs the exact first-tier value (1 on this track, 3 on the other) and moves it to
// 2 or 4, which also closes the first tier again.
if(GlobalData.PLAYER_PIETY >= 100 & GlobalData.BenedictionChosen == 1)
{
AudioController.Play("Benediction");
GlobalData.PLAYER_PIETY -= 100;
initPietyNum();
GlobalData.BenedictionChosen = 2;
// Poison resistance plus a full reset of the current poison; Silvanus2, Idun2 and Kali2 repeat
// this block.
GlobalData.ResistPoison = true;
GlobalData.POISON_FORCE = 0;
GlobalData.POISON_POWER = 0;
GlobalData.isPoisoned = false;

myUI.RemovePoison();

// The effect is parented to the player with a z offset and named so DestroyEffectCure can find it.
GameObject effect = Instantiate (GameData.effectsPrefabs[1] as GameObject,player.transform.position,transform.rotation) as GameObject;
effect.transform.parent = player.transform;
effect.transform.localPosition = new Vector3 (0,0,-4);
effect.name = "CureEffect";

ColorRarityPlayer();

myUI.ShowBenediction();
myUI.UpdatePlayerStats();
ToCancel();
initFace();
}
else
{
AudioController.Play("NotGood");
}
}

void BuyMarduk1()
{
if(GlobalData.PLAYER_PIETY >= 50 & !(GlobalData.BenedictionChosen == 3) & !(GlobalData.BenedictionChosen == 4))
{
AudioController.Play("Benediction2");
GlobalData.PLAYER_PIETY -= 50;
initPietyNum();
GlobalData.BenedictionChosen = 3;
GlobalData.ResistWeakness = false;
GlobalData.MOB_ATTACK_MALUS = 1;

myUI.ShowBenediction();
myUI.UpdatePlayerStats();
ToCancel();

}
else
{
AudioController.Play("NotGood");
}
}

void BuyMarduk2()
{
if(GlobalData.PLAYER_PIETY >= 100 & GlobalData.BenedictionChosen == 3 )
{
AudioController.Play("Benediction2");
GlobalData.PLAYER_PIETY -= 100;
initPietyNum();
GlobalData.BenedictionChosen = 4;
GlobalData.ResistWeakness = true;
// Returns WEAKNESS_FORCE bonus points one at a time; with 0 nothing is added. Hel2 uses the same
// loop.
for(int i = 0;i<GlobalData.WEAKNESS_FORCE;i++)
{
GlobalData.PLAYER_ATTACK_BONUS++;
}

myUI.ShowBenediction();
myUI.UpdatePlayerStats();
ToCancel();

}
else
{
AudioController.Play("NotGood");
}
}

void Silvanus1()
{
if(GlobalData.PLAYER_PIETY >= 50 & !(GlobalData.BenedictionChosen == 1) & !(GlobalData.BenedictionChosen == 2) )
{
AudioController.Play("Benediction2");
GlobalData.PLAYER_PIETY -= 50;
initPietyNum();
GlobalData.BenedictionChosen = 1;
GlobalData.BonusPlant = true;
myUI.ShowBenediction();
myUI.UpdatePlayerStats();
ToCancel();

}
else
{
AudioController.Play("NotGood");
}
}

void Silvanus2()
{
if(GlobalData.PLAYER_PIETY >= 100 & GlobalData.BenedictionChosen == 1)
{
AudioController.Play("Benediction");
GlobalData.PLAYER_PIETY -= 100;
initPietyNum();
GlobalData.BenedictionChosen = 2;
GlobalData.ResistPoison = true;
GlobalData.POISON_FORCE = 0;
GlobalData.POISON_POWER = 0;
GlobalData.isPoisoned = false;

myUI.RemovePoison();

GameObject effect = Instantiate (GameData.effectsPrefabs[1] as GameObject,player.transform.position,transform.rotation) as GameObject;
effect.transform.parent = player.transform;
effect.transform.localPosition = new Vector3 (0,0,-4);
effect.name = "CureEffect";
ColorRarityPlayer();
myUI.ShowBenediction();
myUI.UpdatePlayerStats();
ToCancel();
initFace();

}
else
{
AudioController.Play("NotGood");
}
}

void Dunatis1()
{
if(GlobalData.PLAYER_PIETY >= 50 & !(GlobalData.BenedictionChosen == 3) & !(GlobalData.BenedictionChosen == 4))
{
AudioController.Play("Benediction2");
GlobalData.PLAYER_PIETY -= 50;
initPietyNum();
GlobalData.BenedictionChosen = 3;
GlobalData.BonusEarth = true;

myUI.ShowBenediction();
myUI.UpdatePlayerStats();
ToCancel();

}
else
{
AudioController.Play("NotGood");
}
}

void Dunatis2()
{
if(GlobalData.PLAYER_PIETY >= 100 & GlobalData.BenedictionChosen == 3)
{
AudioController.Play("Benediction2");
GlobalData.PLAYER_PIETY -= 100;
initPietyNum();
GlobalData.BenedictionChosen = 4;
GlobalData.BonusWalls = true;

myUI.ShowBenediction();
myUI.UpdatePlayerStats();
ToCancel();

}
else
{
AudioController.Play("NotGood");
}
}

void Hel1()
{
if(GlobalData.PLAYER_PIETY >= 50 & !(GlobalData.BenedictionChosen == 1) & !(GlobalData.BenedictionChosen == 2))
{
AudioController.Play("Benediction2");
GlobalData.PLAYER_PIETY -= 50;
initPietyNum();
// Refreshes the piety display after the deduction.
initPietyNum();
GlobalData.BenedictionChosen = 1;
GlobalData.BonusUndead = true;

myUI.ShowBenediction();
myUI.UpdatePlayerStats();
ToCancel();

}
else
{
AudioController.Play("NotGood");
}
}

void Hel2()
{
if(GlobalData.PLAYER_PIETY >= 100 & GlobalData.BenedictionChosen == 1)
{
AudioController.Play("Benediction2");
GlobalData.PLAYER_PIETY -= 100;
initPietyNum();
GlobalData.BenedictionChosen = 2;
GlobalData.ResistWeakness = true;
for(int i = 0;i<GlobalData.WEAKNESS_FORCE;i++)
{
GlobalData.PLAYER_ATTACK_BONUS++;
}

myUI.ShowBenediction();
myUI.UpdatePlayerStats();
ToCancel();

}
else
{
AudioController.Play("NotGood");
}
}

void Idun1()
{
if(GlobalData.PLAYER_PIETY >= 50 & !(GlobalData.BenedictionChosen == 3) & !(GlobalData.BenedictionChosen == 4))
{
AudioController.Play("Benediction2");
GlobalData.PLAYER_PIETY -= 50;
initPietyNum();
GlobalData.BenedictionChosen = 3;
GlobalData.BonusLifeAfterFight = true;
GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX ;

myUI.ShowBenediction();
myUI.UpdatePlayerStats();
ToCancel();

}
else
{
AudioController.Play("NotGood");
}
}

void Idun2()
{
if(GlobalData.PLAYER_PIETY >= 100 & GlobalData.BenedictionChosen == 3)
{
AudioController.Play("Benediction2");
GlobalData.PLAYER_PIETY -= 100;
initPietyNum();
GlobalData.BenedictionChosen = 4;
GlobalData.ResistPoison = true;
GlobalData.POISON_FORCE = 0;
GlobalData.POISON_POWER = 0;
GlobalData.isPoisoned = false;

myUI.RemovePoison();

GameObject effect = Instantiate (GameData.effectsPrefabs[1] as GameObject,player.transform.position,transform.rotation) as GameObject;
effect.transform.parent = player.transform;
effect.transform.localPosition = new Vector3 (0,0,-4);
effect.name = "CureEffect";
ColorRarityPlayer();

myUI.ShowBenediction();
myUI.UpdatePlayerStats();
ToCancel();
initFace();
}
else
{
AudioController.Play("NotGood");
}
}

void Hecate1()
{
if(GlobalData.PLAYER_PIETY >= 50 & !(GlobalData.BenedictionChosen == 1) & !(GlobalData.BenedictionChosen == 2))
{
AudioController.Play("Benediction2");
GlobalData.PLAYER_PIETY -= 50;
initPietyNum();
GlobalData.BenedictionChosen = 1;
GlobalData.BonusMana = true;
GlobalData.ManaBonus += 10;
// Flat +10 to mana and its maximum, while ManaBonus also grows by 10.
GlobalData.PLAYER_MANA += 10;
GlobalData.PLAYER_MANAMAX += 10;

myUI.ShowBenediction();
myUI.UpdatePlayerStats();
ToCancel();

}
else
{
AudioController.Play("NotGood");
}
}

void Hecate2()
{
if(GlobalData.PLAYER_PIETY >= 100 & GlobalData.BenedictionChosen == 1)
{
AudioController.Play("Benediction2");
GlobalData.PLAYER_PIETY -= 100;
initPietyNum();
GlobalData.BenedictionChosen = 2;
GlobalData.BonusSpell = true;

myUI.ShowBenediction();
myUI.UpdatePlayerStats();
ToCancel();

}
else
{
AudioController.Play("NotGood");
}
}

void Tyche1()
{
if(GlobalData.PLAYER_PIETY >= 50 & !(GlobalData.BenedictionChosen == 3) & !(GlobalData.BenedictionChosen == 4))
{
AudioController.Play("Benediction2");
GlobalData.PLAYER_PIETY -= 50;
initPietyNum();
GlobalData.BenedictionChosen = 3;
// Adds one attack bonus point, worth 10% of base attack under the formula used by the shop.
GlobalData.PLAYER_ATTACK_BONUS += 1;
GlobalData.BonusDamages = true;

myUI.ShowBenediction();
myUI.UpdatePlayerStats();
ToCancel();

}
else
{
AudioController.Play("NotGood");
}
}

void Tyche2()
{
if(GlobalData.PLAYER_PIETY >= 100 & GlobalData.BenedictionChosen == 3)
{
AudioController.Play("Benediction2");
GlobalData.PLAYER_PIETY -= 100;
initPietyNum();
GlobalData.BenedictionChosen = 4;
GlobalData.ReflectDamages = true;
myUI.ShowBenediction();
myUI.UpdatePlayerStats();
ToCancel();

}
else
{
AudioController.Play("NotGood");
}
}

void Kali1()
{
if(GlobalData.PLAYER_PIETY >= 50 & !(GlobalData.BenedictionChosen == 1) & !(GlobalData.BenedictionChosen == 2))
{
AudioController.Play("Benediction2");
GlobalData.PLAYER_PIETY -= 50;
initPietyNum();
GlobalData.BenedictionChosen = 1;
// Doubles thiefPoison on each purchase; repeat buys are limited by the BenedictionChosen guard.
GlobalData.thiefPoison *= 2;
GlobalData.BonusPoison = true;

myUI.ShowBenediction();
myUI.UpdatePlayerStats();
ToCancel();

}
else
{
AudioController.Play("NotGood");
}
}

void Kali2()
{
if(GlobalData.PLAYER_PIETY >= 100 & GlobalData.BenedictionChosen == 1)
{
AudioController.Play("Benediction2");
GlobalData.PLAYER_PIETY -= 100;
initPietyNum();
GlobalData.BenedictionChosen = 2;
GlobalData.ResistPoison = true;
GlobalData.POISON_FORCE = 0;
GlobalData.POISON_POWER = 0;
GlobalData.isPoisoned = false;

myUI.RemovePoison();

GameObject effect = Instantiate (GameData.effectsPrefabs[1] as GameObject,player.transform.position,transform.rotation) as GameObject;
effect.transform.parent = player.transform;
effect.transform.localPosition = new Vector3 (0,0,-4);
effect.name = "CureEffect";
ColorRarityPlayer();

myUI.ShowBenediction();
myUI.UpdatePlayerStats();
ToCancel();
initFace();
}
else
{
AudioController.Play("NotGood");
}
}

void Ratri1()
{
if(GlobalData.PLAYER_PIETY >= 50 & !(GlobalData.BenedictionChosen == 3) & !(GlobalData.BenedictionChosen == 4))
{
AudioController.Play("Benediction2");
GlobalData.PLAYER_PIETY -= 50;
initPietyNum();
GlobalData.BenedictionChosen = 3;
GlobalData.MOB_ATTACK_MALUS = 1;
GlobalData.BonusEvade = true;
myUI.ShowBenediction();
myUI.UpdatePlayerStats();
ToCancel();

}
else
{
AudioController.Play("NotGood");
}
}

void Ratri2()
{
if(GlobalData.PLAYER_PIETY >= 100 & GlobalData.BenedictionChosen == 3 )
{
AudioController.Play("Benediction2");
GlobalData.PLAYER_PIETY -= 100;
initPietyNum();
GlobalData.BenedictionChosen = 4;
GlobalData.BonusBlind = true;
// Raises the malus from the 1 set by Ratri1 to 2.
GlobalData.MOB_ATTACK_MALUS = 2;

myUI.ShowBenediction();
myUI.UpdatePlayerStats();
ToCancel();
}
else
{
AudioController.Play("NotGood");
}
}

/// <summary>
/// Scrolls one 64-pixel tile when the player's pixel position, measured from BasePos, leaves the
/// margins. The else-if chain moves at most one axis per call. Example: margin UIRatio*pixelSize =
/// 128, player tile 3 and BasePosX 100 give 192 - 100 = 92 &lt; 128, so the camera moves left and
/// BasePosX becomes 36.
/// </summary>
void MoveCam()
{
if(GlobalData.PlayerPosX*64 - GlobalData.BasePosX < UIRatio * pixelSize)
{
newCamPosition = new Vector3(GlobalData.BasePosX - 64, GlobalData.BasePosY, -500);
MoveToPosition(newCamPosition, smoothMove);
// BasePos is updated in step with the target, so the next call measures from the new edge.
GlobalData.BasePosX-=64;
}
else if(GlobalData.PlayerPosX*64 - GlobalData.BasePosX > (Screen.width-UIRatio2) * pixelSize)
{
newCamPosition = new Vector3(GlobalData.BasePosX + 64, GlobalData.BasePosY, -500);
MoveToPosition(newCamPosition, smoothMove);
GlobalData.BasePosX+=64;
}
else if(GlobalData.PlayerPosY*64 - GlobalData.BasePosY < UIRatio * pixelSize)
{
newCamPosition = new Vector3(GlobalData.BasePosX , GlobalData.BasePosY - 64, -500);
MoveToPosition(newCamPosition, smoothMove);
GlobalData.BasePosY-=64;
}
else if(GlobalData.PlayerPosY*64 - GlobalData.BasePosY > (Screen.height-UIRatio) * pixelSize)
{
newCamPosition = new Vector3(GlobalData.BasePosX , GlobalData.BasePosY + 64, -500);
MoveToPosition(newCamPosition, smoothMove);
GlobalData.BasePosY+=64;
}
	 
}

void BackEditor()
{
// Same ratio reset as ToMain before the scene changes.
ChangeRatio(64);
	 // Set before the load so the flag is already there when the next scene reads GlobalData.
	 GlobalData.ReloadTested = true;
	LoadingTXT.SetActive(true);
	Application.LoadLevel("Editor");
}

void Help()
{
// questionAsk works as a modal lock: Help, MainMenu and SavePoint refuse while it is true.
if(!GlobalData.questionAsk & !inFight)
{
GlobalData.questionAsk = true;

UIHOLD.SetActive(false);
// Blurs the board behind the help panel; UIHOLD is hidden first.
camSprite.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;

myUI.ShowHelp();
}
}

void ClickMore(int helpnum){myUI.ShowHelpMore(helpnum);}
void ClickLess(int helpnum){myUI.ShowHelpLess(helpnum);}

/// <summary>
/// Removes the object named NewClass before the win screen is shown.
/// </summary>
void ToNext()
{
GameObject MyObject = GameObject.Find ("NewClass");
Destroy(MyObject);
myUI.WinLevel();
}

void MainMenu()
{
if(!mainMenuOn & !GlobalData.questionAsk & !inFight)
{
AudioController.Play("Click");
	 camSprite.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
GlobalData.questionAsk = true;

// GameMode picks which of three menu panels opens; any mode other than those listed falls back to
// the intro panel.
if(GlobalData.GameMode == "ONLINELEVELS" || GlobalData.GameMode == "LISTLEVELS")
{
mainMenuOnline.SetActive(true);
}
else if (GlobalData.GameMode == "EDITOR" )
{
mainMenuEditor.SetActive(true);
}
else
{
mainMenuIntro.SetActive(true);
}

// Each of the three entries in the toggle and slider arrays is synced, not only the one for the
// panel just shown.
for(int i = 0;i<3;i++)
{
if(GlobalData.showCursorEffect){cursoreffect[i].IsOn = true;}
else {cursoreffect[i].IsOn = false;}

if(GlobalData.showFightDetails){showfightdetails[i].IsOn = true;}
else {showfightdetails[i].IsOn = false;}

if(GlobalData.cameraPlayer){cameraplayer[i].IsOn = true;}
else {cameraplayer[i].IsOn = false;}

if(GlobalData.voiceOver){voiceover[i].IsOn = true;}
else {voiceover[i].IsOn = false;}

soundSlide[i].Value = GlobalData.SoundVolume;
musicSlide[i].Value = GlobalData.MusicVolume;


}

mainMenuOn = true;

// Mode 1 shows the board label and sprite 8; every other value shows the paper label and sprite 9.
if(GlobalData.VISUALIZATION_MODE == 1)
{
	txtStyle.text ="BOARD STYLE";
	txtStyle.Commit();
	icoStyle.spriteId = 8;
}
else
{
	txtStyle.text ="PAPER STYLE";
	txtStyle.Commit();
	icoStyle.spriteId = 9;
}
}
}

void ToMain()
{
AudioController.Play("Click");
ChangeRatio(64);

GlobalData.questionAsk = false;
GlobalData.moveState = false;
// Copies the current layers string into the puzzle copy before saving.
GlobalData.puzzledungeonLayersTXT = GlobalData.dungeonLayersTXT;

// These flags are set before SavePoint and SavePlayerPrefs run.
GlobalData.ExistSavePointPUZZLE = true;
GlobalData.ReloadSavePointPUZZLE = true;

	SaveLevel.SavePoint ();
	SaveLevel.SavePlayerPrefs();
LoadingTXT.SetActive(true);
Application.LoadLevel("Intro");
}

void SavePoint()
{
// Refused while a dialog is open or while cantRun is set.
if(!GlobalData.questionAsk & !cantRun)
{
AudioController.Play("Click");
myUI.ShowSavePoint();
GlobalData.questionAsk = true;

SaveLevel.SavePoint();
GlobalData.ExistSavePointPUZZLE = true;
// ReturnToGame clears the lock after one second of scaled game time, keeping a second save from
// starting meanwhile.
Invoke("ReturnToGame",1);
}
else
{
AudioController.Play("NotGood");
}
}

void ReturnToGame()
{
GlobalData.questionAsk = false;
}

void LoadPoint()
{
	// & binds tighter than ||, so this reads (isOnline and an online save exists) or (offline and
	// an offline save exists); with no matching save the level restarts.
	if(isOnline & GlobalData.ExistSavePointPUZZLEONLINE || !isOnline & GlobalData.ExistSavePointPUZZLE)
	{
GlobalData.questionAsk = false;
	GlobalData.MOB_LIFE = 0;

	if(GlobalData.ExistSavePointPUZZLE){GlobalData.ReloadSavePointPUZZLE = true;}

// The saved layout replaces the live one and is parsed into the LevelData arrays before the scene
// reloads.
GlobalData.dungeonLayersTXT = GlobalData.savepointTXT;
LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT,LevelData.dataTilesLayer,LevelData.dataSpecialTilesLayer,LevelData.dataRandomLayer,LevelData.dataObjectsLayer);
LoadingTXT.SetActive(true);
Application.LoadLevel("DungeonBoard");
}

else{ToRestart();}
}

/// <summary>
/// Poison ticks like fire: each step costs POISON_POWER life, queued in toPoisonDamage outside a
/// fight, until POISON_ROUND runs out and the poison is cured.
/// </summary>
void TestPoison(int steps)
{
// Example: POISON_POWER 2, POISON_ROUND 3, steps 5 give rounds 3 and damage 6. POISON_ROUND drops
// to -2, is clamped to 0, and the poison ends.
if(GlobalData.isPoisoned && steps > 0)
{
int rounds = Mathf.Min(steps, GlobalData.POISON_ROUND);
int damage = GlobalData.POISON_POWER * rounds;
playerdamages += damage;
if(!inFight)
{
if(toPoisonDamage == -1) toPoisonDamage = 0;
toPoisonDamage += damage;
}
else
{
GlobalData.PLAYER_LIFE -= damage;
}
// Lowered by steps rather than rounds, so a large step count overshoots; the clamp below restores
// 0.
GlobalData.POISON_ROUND -= steps;
if(GlobalData.POISON_ROUND <= 0)
{
GlobalData.POISON_ROUND = 0;
GlobalData.isPoisoned = false;
GlobalData.POISON_FORCE = 0;
GlobalData.POISON_POWER = 0;
myUI.RemovePoison();
ColorRarityPlayer();
}
}
}

// Spell costs in mana. No source gives them: plain values.
const int WallSpellCost = 5, CureSpellCost = 10, IceSpellCost = 15;

/// <summary>
/// Returns false without taking mana when it is short; callers stop at once on false.
/// </summary>
bool PaySpell(int cost)
{
if(GlobalData.PLAYER_MANA < cost)
{
AudioController.Play("NotGood");
return false;
}
GlobalData.PLAYER_MANA -= cost;
AudioController.Play("CastSpell");
return true;
}

void SpellDestroyWall()
{
// || short-circuits: while WallSpell is already active, PaySpell isn't called and no mana is
// spent.
if(GlobalData.WallSpell || !PaySpell(WallSpellCost)) return;
GlobalData.WallSpell = true;
myUI.wallActivated.SetActive(true);
ShowParticle(0);
myUI.UpdatePlayerStats();
}

void SpellCureAll()
{
// No active-flag check here, so the cure can be cast repeatedly.
if(!PaySpell(CureSpellCost)) return;
GameObject effect = Instantiate (GameData.effectsPrefabs[1] as GameObject,player.transform.position,transform.rotation) as GameObject;
effect.transform.parent = player.transform;
effect.transform.localPosition = new Vector3 (0,0,-4);
effect.name = "CureEffect";
// Removes the named cure effect after one second.
Invoke("DestroyEffectCure", 1);
myUI.ActiveSpell2();
GlobalData.isPoisoned = false;
GlobalData.POISON_FORCE = 0;
GlobalData.POISON_POWER = 0;
GlobalData.POISON_ROUND = 0;
myUI.RemovePoison();
// Same weakness refund as BuyCleansing: once with ResistWeakness, twice without.
GlobalData.PLAYER_ATTACK_BONUS += GlobalData.ResistWeakness ? GlobalData.WEAKNESS_FORCE : GlobalData.WEAKNESS_FORCE * 2;
GlobalData.WEAKNESS_FORCE = 0;
GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK * (GlobalData.PLAYER_ATTACK_BONUS * 10f) / 100f;
ColorRarityPlayer();
myUI.UpdatePlayerStats();
}

void SpellIceBlast()
{
// As with the wall spell, an active ice spell blocks recasting before any mana is paid.
if(GlobalData.IceSpell || !PaySpell(IceSpellCost)) return;
GlobalData.IceSpell = true;
myUI.iceActivated.SetActive(true);
ShowParticle(1);
GameObject flame = Instantiate (GameData.effectsPrefabs[2] as GameObject,player.transform.position,transform.rotation) as GameObject;
flame.transform.parent = player.transform;
flame.name = "IceFlame";
myUI.UpdatePlayerStats();
}

void UseChicken()
{
GlobalData.chikenTaken--;
// Heal amount comes from the per-zone table, then is clamped: LIFE 25, LIFEMAX 30 and a table
// value of 10 give 30. ModifLife gets the full table value.
int heal = LevelData.ChickenGive[GlobalData.DUNGEON_ZONE-1];
GlobalData.PLAYER_LIFE = Mathf.Min(GlobalData.PLAYER_LIFE + heal, GlobalData.PLAYER_LIFEMAX);
PlaceEffect(9);
AudioController.Play("Heal");
ModifLife(heal);
myUI.UpdatePlayerStats();
myUI.ShowCounters();
}

void UseMana()
{
GlobalData.manaTaken--;
// Refills mana to its maximum; DrinkMe receives that maximum rounded up.
GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
AudioController.Play("Heal");
DrinkMe(Mathf.CeilToInt(GlobalData.PLAYER_MANAMAX), 1);
myUI.UpdatePlayerStats();
myUI.ShowCounters();
}
}
