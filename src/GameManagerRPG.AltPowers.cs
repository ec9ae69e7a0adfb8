/*
 * Drives the dice-roll presentation, the die-face detail popups and the three class-specific
 * alternate powers of the RPG game manager. Each power slot has a charge in GlobalData.AltPower
 * from 0 to 100. AddAltPower fills the charges and placeBackPower rebuilds the slot icons to match
 * them. AltPower turns a slot click into a class-specific power ID through numPower and sends it
 * to LaunchAltUtil, LaunchAltEscape or LaunchAltAction. A successful launch goes through
 * ValidateAlt, which empties the charge and sets altActivated; toggling a power off goes through
 * UnValidateAlt, which refunds the charge to 100. Launches are gated by shared flags such as
 * GlobalData.PowerSpell, PowerSpellAttack, WallSpell, IceSpell, cantRun and inFight.
 */
using UnityEngine;




public partial class GameManagerRPG : MonoBehaviour
{
	
	/// <summary>
	/// Sets up a roll of four dice: shows the dice bar and hands, resets dice 0..3 onto the anchor
	/// objects dice[5..8], freezes their physics, shakes them, then picks a random face for each
	/// and tweens the die toward it. The dice array must hold at least nine entries, because index
	/// i+5 reaches 8.
	/// </summary>
	private void HideRollDice()
	{
		AudioController.Play("Dice");
		CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);		
		// StartCoroutine returns at the coroutine's first yield, so the rest of this method runs
		// in the same frame while the camera is still moving.
		StartCoroutine(WaitForCamera());
	
		diceBar.SetActive(true);
		humanHand.SetActive(true);
		monsterHand.SetActive(true);
		
		ClickDice.SetActive(false);
		
		playerShadow1.SetActive(false);
		playerShadow2.SetActive(false);


		dice[4].SetActive(true);
		for (var i=0;i<4;i++)
		{	
			dice[i].SetActive(true);
			// Each die i starts from the position of its anchor dice[i+5].
			dice[i].transform.position = dice[i+5].transform.position;
			dice[i].transform.rotation =Random.rotation;
		}

		// When aMobX has any entries, the mob's damage and effect dice (2 and 3) stay active but
		// their meshes are hidden and the mob icons are made fully transparent. Otherwise they are
		// shown and the icons get full white.
		if (aMobX.Count!=0)
		{
		   dice[2].GetComponent<MeshRenderer>().enabled=false;
		   dice[3].GetComponent<MeshRenderer>().enabled=false;
		   icoDamageMob.GetComponent<tk2dSprite>().color=Color.clear;
		   icoEffectMob.GetComponent<tk2dSprite>().color=Color.clear;
		}
	    else
		{
		   dice[2].GetComponent<MeshRenderer>().enabled=true;
		   dice[3].GetComponent<MeshRenderer>().enabled=true;
		   icoDamageMob.GetComponent<tk2dSprite>().color=Color.white;
		   icoEffectMob.GetComponent<tk2dSprite>().color=Color.white;
		}
		
		InitDicePlayer();
	    
		// Kinematic bodies with gravity off are not moved by physics, so only the tweens below
		// control the dice.
		dice[0].GetComponent<Rigidbody>().GetComponent<Rigidbody>().isKinematic=true;
		dice[1].GetComponent<Rigidbody>().GetComponent<Rigidbody>().isKinematic=true;
		dice[2].GetComponent<Rigidbody>().GetComponent<Rigidbody>().isKinematic=true;
		dice[3].GetComponent<Rigidbody>().GetComponent<Rigidbody>().isKinematic=true;
		
		dice[0].GetComponent<Rigidbody>().useGravity=false;
		dice[1].GetComponent<Rigidbody>().useGravity=false;
		dice[2].GetComponent<Rigidbody>().useGravity=false;
		dice[3].GetComponent<Rigidbody>().useGravity=false;
		
		// The shake lasts 0.2 seconds with an amplitude of 50 on x and 20 on y.
		Go.to(diceBar.transform,0.2f,new GoTweenConfig().shake(new Vector3(50, 20, 0), GoShakeType.Position));
      
		Go.to(dice[0].transform,0.2f,new GoTweenConfig().shake(new Vector3(50, 20, 0), GoShakeType.Position));
		Go.to(dice[1].transform,0.2f,new GoTweenConfig().shake(new Vector3(50, 20, 0), GoShakeType.Position));
		Go.to(dice[2].transform,0.2f,new GoTweenConfig().shake(new Vector3(50, 20, 0), GoShakeType.Position));
		Go.to(dice[3].transform,0.2f,new GoTweenConfig().shake(new Vector3(50, 20, 0), GoShakeType.Position));
		
		for (var i=0;i<4;i++)
		{		
			 // The tweens below use relative rotations, so each die must first sit at its anchor's
			 // rotation. The end orientation is then anchor rotation plus the face offset.
			 dice[i].transform.rotation = dice[i+5].transform.rotation;
		}
		
		
		 // The integer Random.Range excludes its upper bound, so each face is 1 to 6.
		 diceFaceUp[0]=Random.Range(1, 7);
		 diceFaceUp[1]=Random.Range(1, 7);	
		 diceFaceUp[2]=Random.Range(1, 7);	
		 diceFaceUp[3]=Random.Range(1, 7);	
		
		 for (var i=0;i<4;i++)
		 {
			 // Each face value maps to a fixed relative Euler offset tweened over 0.2 seconds. For
			 // example, a 2 turns the die by 270 degrees on x.
			 switch(diceFaceUp[i])
			 {
				case 1: 
				Go.to(dice[i].transform,0.2f,new GoTweenConfig().rotation(new Vector3(0, 90,90),true));
			    break;
				case 2: 
				Go.to(dice[i].transform,0.2f,new GoTweenConfig().rotation(new Vector3(270, 0,0),true));
			    break;
				case 3: 
				Go.to(dice[i].transform,0.2f,new GoTweenConfig().rotation(new Vector3(90, 270,0),true));
			    break;
				case 4: 
				Go.to(dice[i].transform,0.2f,new GoTweenConfig().rotation(new Vector3(90, 90,0),true));			    
				break;
			    case 5: 
				Go.to(dice[i].transform,0.2f,new GoTweenConfig().rotation(new Vector3(0, 0,270),true));					
				break;
				case 6: 
				Go.to(dice[i].transform,0.2f,new GoTweenConfig().rotation(new Vector3(0, 180,0),true));
				break;
			 }
		 } 
	}
	
	
	/// <summary>
	/// Plays the heal sound, calls DrinkMe with plusB and -1, and shows plusB through the UI's
	/// over-life display.
	/// </summary>
	private void ShowAfterLife()
	{
		AudioController.Play("Heal");
		DrinkMe(plusB,-1);
		myUI.ShowOverLife(plusB);
	}
	
	private void diceinfo(string tellMe)
	{
		fondShowDice.SetActive(true);
		
		// Removes the previous popup so only one detail prefab sits under fondShowDice.
		DestroyImmediate(actualDetail2);
		indexTest=tellMe.Split(chArray);
		
		int test=0;
		if (indexTest[0]=="eff")
		{
			test=1;
		}
		
		
		// int.Parse throws on non-numeric text, and indexing fails if tellMe splits into fewer
		// than three parts.
		int DieN=int.Parse(indexTest[1]); 
		int LineDiceSelect= int.Parse(indexTest[2]);
		LineDiceSelect--;
		DieN--;
        // playerDiceSet maps the die slot and the player's class to an index into playerDice. That
        // entry gives the row used in damageDice or effectDice.
        int DieDamage = GameRPGData.playerDice[GlobalData.playerDiceSet[DieN,GlobalData.PLAYER_CLASSNUM]].dieDamage;  
	    int DieEffect = GameRPGData.playerDice[GlobalData.playerDiceSet[DieN,GlobalData.PLAYER_CLASSNUM]].dieEffect;
		if (test==0)
		{
			int result= GameRPGData.damageDice[DieDamage,LineDiceSelect];
			// The prefab name is built from the table value. A value with no matching resource
			// makes Resources.Load return null, and Instantiate then fails.
			actualDetail2= Instantiate(Resources.Load("Prefabs/Dice/Damage"+result) as GameObject,fondShowDice.transform.position, fondShowDice.transform.rotation) as GameObject;	
		}
		else
		{
			int result= GameRPGData.effectDice[DieEffect,LineDiceSelect];
			actualDetail2= Instantiate(Resources.Load("Prefabs/Dice/Effect"+result) as GameObject,fondShowDice.transform.position, fondShowDice.transform.rotation) as GameObject;		

		}
		
		// Parenting to fondShowDice makes the local position below relative to the popup
		// background.
		actualDetail2.transform.parent=fondShowDice.transform;
		SetLayerRecursively(actualDetail2,16);
		actualDetail2.transform.localPosition =new Vector3(-186,0,-5);
	}
	
	/// <summary>
	/// numi indexes cursorTextures. Reading Renderer.material gives this renderer its own material
	/// instance, so the texture change does not reach other objects that share the material.
	/// </summary>
	private void ShowParticle(int numi)
	{
		CursorParticle.SetActive(true);
		CursorParticle.GetComponent<Renderer>().material.mainTexture=cursorTextures[numi];
	}
	
	/// <summary>
	/// Same lookup and popup as diceinfo. It does not move the instance to layer 16, and it places
	/// the instance at z -2 instead of -5.
	/// </summary>
	private void effectinfo(string tellMe)
	{
		fondShowDice.SetActive(true);
		
		DestroyImmediate(actualDetail2);
		indexTest=tellMe.Split(chArray);
		int test=0;
 
		if (indexTest[0]=="eff")
		{
			test=1;
		}
		int DieN=int.Parse(indexTest[1]); 
		int LineDiceSelect= int.Parse(indexTest[2]);
		LineDiceSelect--;
		DieN--;
        int DieDamage = GameRPGData.playerDice[GlobalData.playerDiceSet[DieN,GlobalData.PLAYER_CLASSNUM]].dieDamage;  
	    int DieEffect = GameRPGData.playerDice[GlobalData.playerDiceSet[DieN,GlobalData.PLAYER_CLASSNUM]].dieEffect;
		if (test==0)
		{
			int result= GameRPGData.damageDice[DieDamage,LineDiceSelect];
			actualDetail2= Instantiate(Resources.Load("Prefabs/Dice/Damage"+result) as GameObject,fondShowDice.transform.position, fondShowDice.transform.rotation) as GameObject;	
		}
		else
		{
			int result= GameRPGData.effectDice[DieEffect,LineDiceSelect];
			actualDetail2= Instantiate(Resources.Load("Prefabs/Dice/Effect"+result) as GameObject,fondShowDice.transform.position, fondShowDice.transform.rotation) as GameObject;		

		}
		
		actualDetail2.transform.parent=fondShowDice.transform;
		actualDetail2.transform.localPosition =new Vector3(-186,0,-2);
	}
	
	
	/// <summary>
	/// powerNum comes in 1-based (1..3) and becomes a slot index. A fully charged slot launches
	/// only when no alt power is active and PowerSpell is off. Once altActivated is set, any slot
	/// click is forwarded whatever its charge, which lets the Launch methods' else branches toggle
	/// an armed power off. Both paths need cantClick and questionAsk false and attackResolved true.
	/// For example, a click on button 2 with the slot at 100 calls
	/// LaunchAltEscape(numPower[class,1]).
	/// </summary>
	private void AltPower(int powerNum)
	{
		powerNum--;
		
		if (GlobalData.AltPower[powerNum]==100 && !cantClick && !GlobalData.questionAsk && attackResolved && !GlobalData.PowerSpell && !altActivated)
		{
			if (powerNum==0)
			{
				LaunchAltUtil(numPower[GlobalData.PLAYER_CLASSNUM,powerNum]);
			}
			else
			if (powerNum==1)
			{
				LaunchAltEscape(numPower[GlobalData.PLAYER_CLASSNUM,powerNum]);
			}
			else
			if (powerNum==2)
			{
				LaunchAltAction(numPower[GlobalData.PLAYER_CLASSNUM,powerNum]);
			}
						
		}
		else
		if (!cantClick && !GlobalData.questionAsk && attackResolved && altActivated)
		{
			if (powerNum==0)
			{
				LaunchAltUtil(numPower[GlobalData.PLAYER_CLASSNUM,powerNum]);
			}
			else
			if (powerNum==1)
			{
				LaunchAltEscape(numPower[GlobalData.PLAYER_CLASSNUM,powerNum]);
			}					
			else
			if (powerNum==2)
			{
				LaunchAltAction(numPower[GlobalData.PLAYER_CLASSNUM,powerNum]);
			}		
			
			
		}
		else
		{
			AudioController.Play("NotGood");
		}
		
	}
	
	/// <summary>
	/// Rebuilds the three power icons from the prefabs "Prefabs/GameUI/power{class}-{1..3}" inside
	/// the cadreP frames and caches their sprites in powerSprite. A slot below 100 gets an icon at
	/// alpha 0.2 and a white "NN%" label. A full slot gets a transparent label and keeps the
	/// prefab's icon color. For example, class 2, slot 0 loads "power2-1".
	/// </summary>
	private void placeBackPower()
	{
	     if (iconPower[0]!=null)
		 {
		   DestroyImmediate(iconPower[0]);
		 }
		if (iconPower[1]!=null)
		 {
		   DestroyImmediate(iconPower[1]);
		 }
		 if (iconPower[2]!=null)
		 {
		   DestroyImmediate(iconPower[2]);
		 }
	
	
			
		// The new icon takes the manager's own rotation, not the frame's.
		iconPower[0]=Instantiate(Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-1") as GameObject,cadreP[0].transform.position, transform.rotation) as GameObject;
		iconPower[0].transform.parent=cadreP[0].transform;
		
		iconPower[1]=Instantiate(Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-2") as GameObject,cadreP[1].transform.position, transform.rotation) as GameObject;
		iconPower[1].transform.parent=cadreP[1].transform;
		
		iconPower[2]=Instantiate(Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-3") as GameObject,cadreP[2].transform.position, transform.rotation) as GameObject;
		iconPower[2].transform.parent=cadreP[2].transform;
		
		// Button clicks on the icons are sent to gameM.
		iconPower[0].GetComponent<tk2dButtonOriginal>().targetObject=gameM;
		iconPower[1].GetComponent<tk2dButtonOriginal>().targetObject=gameM;
		iconPower[2].GetComponent<tk2dButtonOriginal>().targetObject=gameM;
		

		powerSprite[0]=iconPower[0].GetComponent<tk2dSprite>();
		powerSprite[1]=iconPower[1].GetComponent<tk2dSprite>();
		powerSprite[2]=iconPower[2].GetComponent<tk2dSprite>();
		
		if (GlobalData.AltPower[0]<100)
		{
  		    iconPower[0].GetComponent<tk2dSprite>().color= new Color(1,1,1,0.2f);	
			percentPower[0].color= Color.white;
			percentPower[0].text=""+GlobalData.AltPower[0]+"%";            
			// The tk2d text mesh shows the new text and color only after Commit.
			percentPower[0].Commit();
		}
	    else 
		{
			percentPower[0].color= new Color(1,1,1,0);
		}
		

		if (GlobalData.AltPower[1]<100)
		{
  		    iconPower[1].GetComponent<tk2dSprite>().color= new Color(1,1,1,0.2f);	
			
			percentPower[1].color= Color.white;
			percentPower[1].text=""+GlobalData.AltPower[1]+"%"; 
			percentPower[1].Commit();
		}
		else
		{
			percentPower[1].color= new Color(1,1,1,0);
		}
		

		if (GlobalData.AltPower[2]<100)
		{
  		    iconPower[2].GetComponent<tk2dSprite>().color= new Color(1,1,1,0.2f);	
			percentPower[2].color= Color.white;
			percentPower[2].text=""+GlobalData.AltPower[2]+"%";             
			percentPower[2].Commit();
		}
		else
		{
			percentPower[2].color= new Color(1,1,1,0);
		}
	}
	
	/// <summary>
	/// Adds charge to all three slots, clamped at 100: 20/18/15 when GlobalData.VOID is set,
	/// otherwise 35/25/20. The icons and labels are then refreshed. For example, slot 2 at 90
	/// without VOID becomes 110, is clamped to 100, its label is hidden and its icon turns white.
	/// Slot 1 at 50 with VOID becomes 68 and shows "68%".
	/// </summary>
	private void AddAltPower()
	{
		if (GlobalData.VOID)
		{
		 GlobalData.AltPower[0]=GlobalData.AltPower[0]+20;	
		 if (GlobalData.AltPower[0]>100)
	     {
	        GlobalData.AltPower[0]=100;
	     }
		
		 GlobalData.AltPower[1]=GlobalData.AltPower[1]+18;	
		 if (GlobalData.AltPower[1]>100)
	     {
	        GlobalData.AltPower[1]=100;
	     }
		
		 GlobalData.AltPower[2]=GlobalData.AltPower[2]+15;	
	     if (GlobalData.AltPower[2]>100)
	     {
	        GlobalData.AltPower[2]=100;
	     }
		}
		else
		{
		 GlobalData.AltPower[0]=GlobalData.AltPower[0]+35;	
		 if (GlobalData.AltPower[0]>100)
	     {
	        GlobalData.AltPower[0]=100;
	     }
		
		 GlobalData.AltPower[1]=GlobalData.AltPower[1]+25;	
		 if (GlobalData.AltPower[1]>100)
	     {
	        GlobalData.AltPower[1]=100;
	     }
		
		 GlobalData.AltPower[2]=GlobalData.AltPower[2]+20;	
	     if (GlobalData.AltPower[2]>100)
	     {
	        GlobalData.AltPower[2]=100;
	     }
		}
	
			// The below-100 branch changes only the label's text, not its color, so it relies on
			// the label having been made white earlier by placeBackPower or ValidateAlt.
			if (GlobalData.AltPower[0]<100)
			{
	  		    iconPower[0].GetComponent<tk2dSprite>().color= new Color(1,1,1,0.2f);	
				percentPower[0].text=""+GlobalData.AltPower[0]+"%";  
				percentPower[0].Commit();                      
				
			}
		    else 
			{
				// Reaching 100 hides the percentage and restores the icon to full white.
				percentPower[0].color= new Color(1,1,1,0);
				iconPower[0].GetComponent<tk2dSprite>().color= Color.white;
			}
			
	
			if (GlobalData.AltPower[1]<100)
			{
				iconPower[1].GetComponent<tk2dSprite>().color= new Color(1,1,1,0.2f);					
				percentPower[1].text=""+GlobalData.AltPower[1]+"%"; 
				percentPower[1].Commit();
			}
			else
			{
				
				percentPower[1].color= new Color(1,1,1,0);
				iconPower[1].GetComponent<tk2dSprite>().color= Color.white;
			}
			
	
			if (GlobalData.AltPower[2]<100)
			{
	  		    iconPower[2].GetComponent<tk2dSprite>().color= new Color(1,1,1,0.2f);	
				percentPower[2].text=""+GlobalData.AltPower[2]+"%";     
				percentPower[2].Commit();      
			}
			else
			{
				
				percentPower[2].color= new Color(1,1,1,0);
				iconPower[2].GetComponent<tk2dSprite>().color= Color.white;
			}
	}
	
	/// <summary>
	/// Handles slot-0 powers by class power ID. IDs 7, 11 and 18 act at once: they set z to -8 on
	/// every monster, hidden object or item, keeping x and y, and schedule a restore after 3
	/// seconds. IDs 12 and 15 arm a cursor mode by setting PowerSpell. A later click, made while
	/// PowerSpell is set, goes to the else branch, which disarms and refunds the charge. Any other
	/// ID does nothing.
	/// </summary>
	private void LaunchAltUtil(int numPower)
	{
		switch(numPower)
		{
		 
	
		case 7:
		if (!GlobalData.PowerSpell && !cantRun) {
									
			float positionMobX =0;
			float positionMobY = 0;
			AudioController.Play("CastSpell");
			altPowerAnim1.SetActive(true);
			for (var i=0; i<listMonsters.Count;i++)				
			{
				positionMobX = listMonsters[i].mob.transform.position.x;
				positionMobY = listMonsters[i].mob.transform.position.y;
				
				listMonsters[i].mob.transform.position = new Vector3(positionMobX, positionMobY, -8f);			
			}
			
			// Invoke calls BringBackMobs by name after 3 seconds. The string is not checked at
			// compile time, so renaming that method breaks this call.
			Invoke("BringBackMobs", 3f);
			ValidateAlt(0);
		} else {
			AudioController.Play("NotGood");
		}
		break;
		
		case 11:
		if (!GlobalData.PowerSpell && !cantRun) {
			float positionHiddenX =0;
			float positionHiddenY = 0;
			AudioController.Play("CastSpell");
			altPowerAnim1.SetActive(true);
			for (var i=0; i<listHidden.Count;i++)				
			{
				// Entries whose obj is null are skipped.
				if (listHidden[i].obj != null)
				{
						// Hidden objects are activated before being moved so that they become
						// visible.
						listHidden[i].obj.SetActive(true);
					positionHiddenX = listHidden[i].obj.transform.position.x;
					positionHiddenY = listHidden[i].obj.transform.position.y;
					
					listHidden[i].obj.transform.position = new Vector3(positionHiddenX, positionHiddenY , -8f);			
				}
			}
			
			Invoke("BringBackHidden", 3f);
			ValidateAlt(0);
		} else {
			AudioController.Play("NotGood");
		}
		break;
		
		
		case 12:
		// This else branch also runs when WallSpell, IceSpell or cantRun blocks the cast. It then
		// clears PowerSpell, calls ResetPower and refunds the slot to 100 through UnValidateAlt.
		if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
			altPowerAnim1.SetActive(true);
			
			AudioController.Play("CastSpell");
			GlobalData.PowerSpell=true;
			if (GlobalData.showCursorEffect) {
				ShowParticle(16);
			}
			
			ValidateAlt(0);
		} else {
			altPowerAnim1.SetActive(false);
			GlobalData.PowerSpell=false;
			ResetPower();
			UnValidateAlt(0);
		}
		break;
		
		
		case 15:
		if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
			altPowerAnim1.SetActive(true);
			GlobalData.POWER_WizardEye = true;
			AudioController.Play("CastSpell");
			if (GlobalData.showCursorEffect) {
				ShowParticle(18);
			}
			
			GlobalData.PowerSpell=true;
			ValidateAlt(0);
		} else {
			altPowerAnim1.SetActive(false);
			GlobalData.PowerSpell=false;
			ResetPower();
			UnValidateAlt(0);
		}
		break;
		
		
		
		case 18:
		if (!GlobalData.PowerSpell && !cantRun) {
			float positionItemX =0;
			float positionItemY = 0;
			AudioController.Play("CastSpell");
			altPowerAnim1.SetActive(true);
			for (var i=0; i<listItems.Count;i++)				
			{
				if (listItems[i].obj != null)
				{
					positionItemX = listItems[i].obj.transform.position.x;
					positionItemY = listItems[i].obj.transform.position.y;
					
					listItems[i].obj.transform.position = new Vector3(positionItemX, positionItemY , -8f);			
				}
			}
			
			Invoke("BringBackItems", 3f);
			ValidateAlt(0);
		} else {
			AudioController.Play("NotGood");
		}
		break;
		
		
		
		}
		
	}
	
	/// <summary>
	/// Handles slot-1 powers. IDs 6, 10 and 17 arm a cursor mode through PowerSpell and disarm on
	/// the next click. When cantRun is set, 6 and 10 resolve straight away against the mob position
	/// in MOB_LOCX and MOB_LOCY. IDs 14 and 19 resolve at once, and when blocked they play NotGood
	/// without any refund.
	/// </summary>
	private void LaunchAltEscape(int numPower)
	{
		switch(numPower)
		{
		
			case 6:
			if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
				altPowerAnim2.SetActive(true);
				AudioController.Play("CastSpell");
				GlobalData.PowerSpell=true;
				if (GlobalData.showCursorEffect) {
					ShowParticle(13);
				}
				ValidateAlt(1);
				if (cantRun) {
					// ValidateAlt runs first, so the charge is already spent and altActivated is
					// already set when the resolve happens.
					ResolveShieldRush(GlobalData.MOB_LOCX,GlobalData.MOB_LOCY);
				}
			} else {
				altPowerAnim2.SetActive(false);
				GlobalData.PowerSpell=false;
				ResetPower();
				UnValidateAlt(1);
			}
			break;
			
			case 10:
			if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
				altPowerAnim2.SetActive(true);
				AudioController.Play("CastSpell");
				GlobalData.PowerSpell=true;
				
				if (GlobalData.showCursorEffect) {
					ShowParticle(15);
				}
				ValidateAlt(1);
				if (cantRun) {
					ResolveTumble(GlobalData.MOB_LOCX,GlobalData.MOB_LOCY);
				}
			} else {
				altPowerAnim2.SetActive(false);
				GlobalData.PowerSpell=false;
				ResetPower();
				UnValidateAlt(1);
			}
			break;
		   
		   
		   
			case 14:
			if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
				altPowerAnim2.SetActive(true);
				
				AudioController.Play("Benediction");
				ValidateAlt(1);
				ResolvePeace();
				
			} else {
				AudioController.Play("NotGood");
			}
			break;
			
			
			case 17:
			if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
				altPowerAnim2.SetActive(true);
				GlobalData.POWER_Teleport = true;
	
				AudioController.Play("CastSpell");
				if (GlobalData.showCursorEffect) {
					ShowParticle(20);
				}
				GlobalData.PowerSpell=true;
				ValidateAlt(1);
			} else {
				altPowerAnim2.SetActive(false);
				GlobalData.PowerSpell=false;
				ResetPower();
				UnValidateAlt(1);
			}
			break;
			
			case 19:
			if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
				GlobalData.POWER_Vanish = true;
				altPowerAnim2.SetActive(true);
				AudioController.Play("Benediction");
				ValidateAlt(1);
				ResolveVanish();
			} else {
				AudioController.Play("NotGood");
			}
			break;
			
		}
		
	}
	
	
	/// <summary>
	/// Handles slot-2 powers. ID 8 starts four regeneration rounds. IDs 9, 16 and 20 arm an attack
	/// through PowerSpellAttack when cantRun is false. During a fight they instead deal instant
	/// damage to the current mob. ID 13 triggers its effect outside a fight, and inside a fight
	/// deals damage only when MOB_TYPE is 5.
	/// </summary>
	private void LaunchAltAction(int numPower)
	{
		switch(numPower)
		{
		
		
			case 8:
			// Both branches do the same thing, so regeneration starts whenever PowerSpell is off
			// and either cantRun is false or inFight is true.
			if (!GlobalData.PowerSpell && !cantRun) {
				GlobalData.POWER_Regen = true;
				GlobalData.POWER_RegenRound = 4;
				AudioController.Play("CastSpell");
				altPowerAnim3.SetActive(true);
				ValidateAlt(2);
			} else if (!GlobalData.PowerSpell && inFight) {
				GlobalData.POWER_Regen = true;
				GlobalData.POWER_RegenRound = 4;
				AudioController.Play("CastSpell");
				altPowerAnim3.SetActive(true);
				ValidateAlt(2);
			} else {
				AudioController.Play("NotGood");			
			}
			break;
			
			case 9:
			if (!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell & !GlobalData.PowerSpellAttack & !cantRun) {
				GlobalData.POWER_Shot = true;
				altPowerAnim3.SetActive(true);
				AudioController.Play("CastSpell");
				GlobalData.PowerSpellAttack=true;
				
				if (GlobalData.showCursorEffect) {
					ShowParticle(14);
				}
				ValidateAlt(2);
				
			} else if (!GlobalData.PowerSpell && inFight) {
				AudioController.Play("PowerSpell");

				// Damage is 20% of a percentage of MOB_LIFEMAX, each step rounded up. For example,
				// MOB_LIFEMAX 50 gives ceil(15) = 15, then ceil(3) = 3.
				int damageMobArrow =Mathf.CeilToInt(30f * GlobalData.MOB_LIFEMAX /100f);
				damageMobArrow =Mathf.CeilToInt(damageMobArrow * 20f /100f);
				
				GlobalData.MOB_LIFE = GlobalData.MOB_LIFE - damageMobArrow;
				
				myUI.ShowMobDamages(damageMobArrow);
				
				// At zero or less, KillTheMob runs before the life change is reported. Otherwise
				// the health bar is rescaled.
				if (GlobalData.MOB_LIFE <=0)
				{
					KillTheMob();
					ModifLifeMob(damageMobArrow);
				}
				else
				{
					ModifLifeMob(damageMobArrow);
	     		    // numMob selects the fought monster in listMonsters. The bar's y scale is life
	     		    // over max times 100, so 30 of 50 gives 60.
	     		    tk2dSprite mobBar=(listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>()); 
				    mobBar.scale= new Vector3(100,GlobalData.MOB_LIFE*1f/GlobalData.MOB_LIFEMAX*1f*100,100);				
				}	
	
				

				ValidateAlt(2);
				ResetPower();

				
			} else {
				altPowerAnim3.SetActive(false);
				GlobalData.PowerSpellAttack=false;
				ResetPower();
				UnValidateAlt(2);
			}
			break;
		
		
	
		case 13:
		if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
			GlobalData.POWER_DivineLight = true;

			AudioController.Play("CastSpell");
			// Clears the active power, restores the mini icons, dims the spell button and changes
			// the selected-spell sprite.
			GlobalData.activePower=0;
			placeBackMini();
			SpellButton.GetComponent<tk2dSprite>().color=new Color(1,1,1,0.2f);
			SpellSelected.GetComponent<tk2dSprite>().spriteId=69;
			
			
			ValidateAlt(2);			
			// altActivated is set by ValidateAlt and cleared right away, so this power spends its
			// charge but leaves AltPower's toggle path closed.
			altActivated=false;
		} else if (!GlobalData.PowerSpell && inFight && GlobalData.MOB_TYPE == 5) {
			AudioController.Play("PowerSpell");

			// Uses 50% in the first step, so MOB_LIFEMAX 50 gives 25, then 5.
			int damageMobArrow =Mathf.CeilToInt(50f * GlobalData.MOB_LIFEMAX /100f);
			damageMobArrow =Mathf.CeilToInt(damageMobArrow * 20f /100f);
			
			GlobalData.MOB_LIFE = GlobalData.MOB_LIFE - damageMobArrow;

			myUI.ShowMobDamages(damageMobArrow);

			if (GlobalData.MOB_LIFE <=0)
			{
				KillTheMob();
				ModifLifeMob(damageMobArrow);
			}
			else
			{
				ModifLifeMob(damageMobArrow);
     		    tk2dSprite mobBar=(listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>()); 
			    mobBar.scale= new Vector3(100,GlobalData.MOB_LIFE*1f/GlobalData.MOB_LIFEMAX*1f*100,100);				
			}	

			ValidateAlt(2);
			ResetPower();
		
		} else {
			AudioController.Play("NotGood");			
		}
		break;
		
		case 16:
		if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GlobalData.PowerSpellAttack && !cantRun) {
			
			GlobalData.POWER_FireMissile = true;
			altPowerAnim3.SetActive(true);
			AudioController.Play("CastSpell");
			if (GlobalData.showCursorEffect) {
				ShowParticle(19);
			}
			
			GlobalData.PowerSpellAttack=true;
			ValidateAlt(2);
		} else if (!GlobalData.PowerSpell && inFight) {
			AudioController.Play("PowerSpell");

			// Uses 40% in the first step, so MOB_LIFEMAX 50 gives 20, then 4.
			int damageMobArrow =Mathf.CeilToInt(40f * GlobalData.MOB_LIFEMAX /100f);
			damageMobArrow =Mathf.CeilToInt(damageMobArrow * 20f /100f);
			
			GlobalData.MOB_LIFE = GlobalData.MOB_LIFE - damageMobArrow;
			myUI.ShowMobDamages(damageMobArrow);

			if (GlobalData.MOB_LIFE <=0)
			{
				KillTheMob();
				ModifLifeMob(damageMobArrow);
			}
			else
			{
				ModifLifeMob(damageMobArrow);
     		    tk2dSprite mobBar=(listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>()); 
			    mobBar.scale= new Vector3(100,GlobalData.MOB_LIFE*1f/GlobalData.MOB_LIFEMAX*1f*100,100);				
			}	

			ValidateAlt(2);
			ResetPower();
		
		} else {
			altPowerAnim3.SetActive(false);
			GlobalData.PowerSpellAttack=false;
			ResetPower();
			UnValidateAlt(2);
		}
		break;

		case 20:
		if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GlobalData.PowerSpellAttack && !cantRun) {
			GlobalData.POWER_BackStab = true;
			altPowerAnim3.SetActive(true);
			AudioController.Play("CastSpell");
			if (GlobalData.showCursorEffect) {
				ShowParticle(21);
			}
			GlobalData.PowerSpellAttack=true;
			ValidateAlt(2);
		} else if (!GlobalData.PowerSpell && inFight) {

			AudioController.Play("PowerSpell");
			// Same 40% then 20% formula as the fire missile case.
			int damageMobArrow =Mathf.CeilToInt(40f * GlobalData.MOB_LIFEMAX /100f);
			damageMobArrow =Mathf.CeilToInt(damageMobArrow * 20f /100f);
			
			GlobalData.MOB_LIFE = GlobalData.MOB_LIFE - damageMobArrow;
			myUI.ShowMobDamages(damageMobArrow);

			if (GlobalData.MOB_LIFE <=0)
			{
				KillTheMob();
				ModifLifeMob(damageMobArrow);
			}
			else
			{
				ModifLifeMob(damageMobArrow);
     		    tk2dSprite mobBar=(listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>()); 
			    mobBar.scale= new Vector3(100,GlobalData.MOB_LIFE*1f/GlobalData.MOB_LIFEMAX*1f*100,100);				
			}	

			ValidateAlt(2);
			ResetPower();
		
		} else {
			altPowerAnim3.SetActive(false);
			GlobalData.PowerSpellAttack=false;
			ResetPower();
			UnValidateAlt(2);
		}
		break;
		
		}
		
	}
	
	
	/// <summary>
	/// Spends the slot: sets altActivated, drops the charge to 0, records the class power ID in
	/// GlobalData.activeAltPower, dims the icon and shows a white "0%".
	/// </summary>
	private void ValidateAlt(int powerNum)
	{
		altActivated=true;
	    AudioController.Play("Spell");	
		GlobalData.AltPower[powerNum]=0;	
		GlobalData.activeAltPower=numPower[GlobalData.PLAYER_CLASSNUM,powerNum];
		iconPower[powerNum].GetComponent<tk2dSprite>().color= new Color(1,1,1,0.2f);
		
		percentPower[powerNum].color= Color.white;
		percentPower[powerNum].text=""+GlobalData.AltPower[powerNum]+"%"; 
		percentPower[powerNum].Commit();
	}
	
	/// <summary>
	/// Undoes ValidateAlt: clears altActivated, refunds the charge to 100, restores the icon to
	/// white, hides the label and hides the cursor particle. activeAltPower is still set to the
	/// slot's power ID.
	/// </summary>
	private void UnValidateAlt(int powerNum)
	{
		altActivated=false;
		AudioController.Play("Debuff");
		GlobalData.AltPower[powerNum]=100;	
		GlobalData.activeAltPower=numPower[GlobalData.PLAYER_CLASSNUM,powerNum];
		iconPower[powerNum].GetComponent<tk2dSprite>().color= Color.white;
		percentPower[powerNum].color= new Color(1,1,1,0);
		CursorParticle.SetActive(false);
	}
	
   	/// <summary>
   	/// Turns off the powerActivated indicator and the cursor particle and clears PowerSpell. It
   	/// leaves the alt-power charges and altActivated as they are.
   	/// </summary>
   	private void RestoreDicePower()
	{
       powerActivated.SetActive(false);
	     CursorParticle.SetActive(false);
	   AudioController.Play("Debuff");
	    GlobalData.PowerSpell=false;
	
	}
	
	
}
