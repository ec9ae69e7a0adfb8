/*
 * Moves the monsters and items that are marked for re-placement onto free floor tiles around the
 * player, and starts a monster attack when one is ready. TestAvailableTiles pulls the marked
 * entries out of LevelData.dataObjectsLayer into mobToPlace, mobLevels and dataToPlace. It then
 * walks a square spiral outward from the player, using TestDir and the shared fields xtest, ytest,
 * dir and testLayer, and records free tiles in availableTilesX/Y, nearest first. CalcRandom puts
 * the entries back on those tiles, sending higher-level monsters to later, farther slices of the
 * list. The water helpers and MoveMonsters pass their work to TestFire, fireOffPlayer and
 * StartAttack.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;


public partial class GameManagerCAMPAIGN : MonoBehaviour {

	/// <summary>
	/// Rebuilds the placement lists, then empties them onto tiles from the spiral list. toChoose
	/// holds spiral indices that are still unused, so each tile is taken at most once. The list is
	/// cut into 3, 6 or 9 equal bands, set by GlobalData.DUNGEON_SIZE. A monster's level picks its
	/// band, so a low-level monster lands near the player and a high-level one farther away. Items
	/// are drawn from the whole clamped span.
	/// </summary>
	void CalcRandom()
	{
		//CLEANING ALL
		dataToPlace.Clear ();
		mobToPlace.Clear ();
		mobLevels.Clear ();
		// TestAvailableTiles fills all three lists and sets availableTilesX/Y and compte, so it
		// must run after the clears and before toChoose is built.
		TestAvailableTiles();
		List<int> toChoose = new List <int>();
		toChoose.Clear ();
		// toPop is the total to place; each placement below increments counter once.
		int toPop = dataToPlace.Count + mobToPlace.Count;
		for (int i = 0 ; i < compte ; i++) {
			toChoose.Add (i);
		}
		int randomPos = 0;
		int toMove = 0;
		int placeX = 0;
		int placeY = 0;
		int pos1;
		int pos2;
		int pos3;
		int pos4;
		int pos5;
		int pos6;
		int pos7;
		int pos8;
		int pos9;
		float division;
		int counter = 0;
		int mobLevel = 1;
		int lv1;
		int lv2;
		int lv3;
		int lv4;
		int lv5;
		int lv6;
		int lv7;
		int lv8;
		bool flag1 = false;
		int tutu = 0;

		// Any other DUNGEON_SIZE matches no case, and nothing is placed back.
		switch (GlobalData.DUNGEON_SIZE) {
		
		case 1:
		
			// The level thresholds split BOSSLEVEL into thirds; with BOSSLEVEL 30, lv1 = 10 and
			// lv2 = 20, so levels up to 10 use band 1, 11 to 20 band 2, and above 20 band 3.
			lv1 = Mathf.RoundToInt (GlobalData.BOSSLEVEL / 3f);
			lv2 = Mathf.RoundToInt (GlobalData.BOSSLEVEL / 3f*2f);
			
			// Each pass places at most one monster and then at most one item, so monsters and
			// items take turns until both lists are empty.
			while (counter != toPop)
			{
				// When free tiles run out, the loop stops and any entries still left stay in the
				// lists, unplaced.
				if (toChoose.Count == 0) {
					break;
				}
				
				// pos1 is the band width. With 30 free tiles it is ceil(10) = 10, so pos2 = 20 and
				// pos3 = 30, clamped to 29.
				division = Mathf.Ceil(toChoose.Count / 3f);
				
				pos1 = Mathf.RoundToInt(division);
				pos2 = pos1 + pos1;
				// Each boundary is clamped to between 1 and Count-1, so the indexing below stays
				// in range when few tiles remain. With 2 tiles, pos1 = 1 and pos2 and pos3 both
				// clamp to 1.
				pos2 = pos2 >= toChoose.Count ? toChoose.Count-1 : pos2;
				pos2 = pos2 < 1 ? 1 : pos2;
				pos3 = pos2 + pos1;
				pos3 = pos3 >= toChoose.Count ? toChoose.Count-1 : pos3;
				pos3 = pos3 < 1 ? 1 : pos3;
				
				// Random.Range(int,int) excludes its max and returns min when min equals max,
				// hence the 1-based draw and the -1 on indexing. With pos1 = 10 this picks index 0
				// to 8. With pos1 = 1 it always picks index 0.
				randomPos = UnityEngine.Random.Range(1,pos1);
				toMove = toChoose[randomPos-1];
				placeX = availableTilesX[toMove];
				placeY = availableTilesY[toMove];
				
				// The draw above is kept only for band 1; the other bands draw again inside their
				// own range.
				if (mobToPlace.Count != 0) {

					mobLevel = mobLevels[0];

					// This chain covers every level, so tutu always gets a band number from 1 to 3
					// here.
					if (mobLevel <= lv1) {
						tutu = 1;
					}else if (mobLevel > lv1 && mobLevel <= lv2) {
						tutu = 2;
					}else if (mobLevel > lv2) {
						tutu = 3;
					}

					flag1 = false;

					switch (tutu) {

						case 1:
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						// Removing the used index, and not the tile itself, keeps later draws from
						// reusing the tile. It also shifts the remaining indices, which is why the
						// bands are recomputed on every pass.
						toChoose.RemoveAt(randomPos-1);
						counter++;
						flag1 = true;
						break;
					
						case 2:
						// Band 2 with 30 free tiles is Range(10,20), giving randomPos 10 to 19,
						// which is index 9 to 18.
						randomPos = UnityEngine.Random.Range(pos1,pos2);
						toMove = toChoose[randomPos-1];
						placeX = availableTilesX[toMove];
						placeY = availableTilesY[toMove];
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						toChoose.RemoveAt(randomPos-1);
						counter++;
						flag1 = true;
						break;
					
						case 3:
						// Band 3 with 30 free tiles is Range(20,29), giving index 19 to 27.
						randomPos = UnityEngine.Random.Range(pos2,pos3);
						toMove = toChoose[randomPos-1];
						placeX = availableTilesX[toMove];
						placeY = availableTilesY[toMove];
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						toChoose.RemoveAt(randomPos-1);
						counter++;
						flag1 = true;
						break;
					}

					if (!flag1) {

						randomPos = UnityEngine.Random.Range(1,pos3);
						toMove = toChoose[randomPos-1];
						placeX = availableTilesX[toMove];
						placeY = availableTilesY[toMove];
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						toChoose.RemoveAt(randomPos-1);
						counter++;

					}
					
				}
				
				// Items ignore level and can land anywhere in index 0 to pos3-2.
				if (dataToPlace.Count != 0) {
					randomPos = UnityEngine.Random.Range(1,pos3);
					toMove = toChoose[randomPos-1];
					placeX = availableTilesX[toMove];
					placeY = availableTilesY[toMove];
					
					LevelData.dataObjectsLayer[placeX,placeY] = dataToPlace[0];
					dataToPlace.RemoveAt(0);
					toChoose.RemoveAt(randomPos-1);
					counter++;
				}
				
			}
			break;

		case 2:

			// There are six bands. With BOSSLEVEL 30 (step 5): lv1 = ceil(5)-1 = 4, lv2 = 9, lv3 =
			// ceil(17.5)-1 = 17, lv4 = ceil(22.5)-1 = 22, lv5 = ceil(27.5)-1 = 27.
			lv1 = Mathf.CeilToInt(GlobalData.BOSSLEVEL / 6f) - 1;
			lv2 = Mathf.CeilToInt(GlobalData.BOSSLEVEL / 6f*2f) - 1;
			lv3 = Mathf.CeilToInt(GlobalData.BOSSLEVEL / 6f*3.5f) - 1;
			lv4 = Mathf.CeilToInt(GlobalData.BOSSLEVEL / 6f*4.5f) - 1;
			lv5 = Mathf.CeilToInt(GlobalData.BOSSLEVEL / 6f*5.5f) - 1;

			while (counter != toPop)
			{
				if (toChoose.Count == 0) {
					break;
				}
				
				// With 30 free tiles the band width is 5, giving boundaries 5, 10, 15, 20, 25 and
				// 29 (30 clamped).
				division = Mathf.Ceil(toChoose.Count / 6f);
				
				pos1 = Mathf.RoundToInt(division);
				pos2 = pos1 + pos1;
				pos2 = pos2 >= toChoose.Count ? toChoose.Count-1 : pos2;
				pos2 = pos2 < 1 ? 1 : pos2;
				pos3 = pos2 + pos1;
				pos3 = pos3 >= toChoose.Count ? toChoose.Count-1 : pos3;
				pos3 = pos3 < 1 ? 1 : pos3;
				pos4 = pos3 + pos1;
				pos4 = pos4 >= toChoose.Count ? toChoose.Count-1 : pos4;
				pos4 = pos4 < 1 ? 1 : pos4;
				pos5 = pos4 + pos1;
				pos5 = pos5 >= toChoose.Count ? toChoose.Count-1 : pos5;
				pos5 = pos5 < 1 ? 1 : pos5;
				pos6 = pos5 + pos1;
				pos6 = pos6 >= toChoose.Count ? toChoose.Count-1 : pos6;
				pos6 = pos6 < 1 ? 1 : pos6;

				randomPos = UnityEngine.Random.Range(1,pos1);
				toMove = toChoose[randomPos-1];
				placeX = availableTilesX[toMove];
				placeY = availableTilesY[toMove];
				
				if (mobToPlace.Count != 0) {

					mobLevel = mobLevels[0];

					if (mobLevel <= lv1) {
						tutu = 1;
					}else if (mobLevel > lv1 && mobLevel <= lv2) {
						tutu = 2;
					}else if (mobLevel > lv2 && mobLevel <= lv3) {
						tutu = 3;
					}else if (mobLevel > lv3 && mobLevel <= lv4) {
						tutu = 4;
					}else if (mobLevel > lv4 && mobLevel <= lv5) {
						tutu = 5;
					}else if (mobLevel > lv5) {
						tutu = 6;
					}

					flag1 = false;

					switch (tutu) {

						case 1:
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						toChoose.RemoveAt(randomPos-1);
						counter++;
						flag1 = true;
						break;
					
						case 2:
						randomPos = UnityEngine.Random.Range(pos1,pos2);
						toMove = toChoose[randomPos-1];
						placeX = availableTilesX[toMove];
						placeY = availableTilesY[toMove];
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						toChoose.RemoveAt(randomPos-1);
						counter++;
						flag1 = true;
						break;
					
						case 3:
						randomPos = UnityEngine.Random.Range(pos2,pos3);
						toMove = toChoose[randomPos-1];
						placeX = availableTilesX[toMove];
						placeY = availableTilesY[toMove];
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						toChoose.RemoveAt(randomPos-1);
						counter++;
						flag1 = true;
						break;
					
						case 4:
						randomPos = UnityEngine.Random.Range(pos3,pos4);
						toMove = toChoose[randomPos-1];
						placeX = availableTilesX[toMove];
						placeY = availableTilesY[toMove];
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						toChoose.RemoveAt(randomPos-1);
						counter++;
						flag1 = true;
						break;
					
						case 5:
						randomPos = UnityEngine.Random.Range(pos4,pos5);
						toMove = toChoose[randomPos-1];
						placeX = availableTilesX[toMove];
						placeY = availableTilesY[toMove];
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						toChoose.RemoveAt(randomPos-1);
						counter++;
						flag1 = true;
						break;
					
						case 6:
						// Band 6 with those numbers is Range(25,29), which is index 24 to 27.
						randomPos = UnityEngine.Random.Range(pos5,pos6);
						toMove = toChoose[randomPos-1];
						placeX = availableTilesX[toMove];
						placeY = availableTilesY[toMove];
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						toChoose.RemoveAt(randomPos-1);
						counter++;
						flag1 = true;
						break;
					
					}

					if (!flag1) {

						randomPos = UnityEngine.Random.Range(1,pos6);
						toMove = toChoose[randomPos-1];
						placeX = availableTilesX[toMove];
						placeY = availableTilesY[toMove];
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						toChoose.RemoveAt(randomPos-1);
						counter++;

					}
					
				}
				
				if (dataToPlace.Count != 0) {
					randomPos = UnityEngine.Random.Range(1,pos6);
					toMove = toChoose[randomPos-1];
					placeX = availableTilesX[toMove];
					placeY = availableTilesY[toMove];
					
					LevelData.dataObjectsLayer[placeX,placeY] = dataToPlace[0];
					dataToPlace.RemoveAt(0);
					toChoose.RemoveAt(randomPos-1);
					counter++;
				}
				
			}
			break;

		case 3:

			// There are nine bands, and thresholds use RoundToInt on multiples of BOSSLEVEL/6.
			// With BOSSLEVEL 12: lv1 = 1, lv2 = round(3.6)-1 = 3, lv3 = 4, lv4 = 5.
			lv1 = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f) - 1;
			lv2 = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f*1.8f) - 1;
			lv3 = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f*2.5f) - 1;
			lv4 = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f*3f) - 1;
			lv5 = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f*3.6f) - 1;
			lv6 = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f*4.2f) - 1;
			lv7 = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f*4.8f) - 1;
			lv8 = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f*5.4f) - 1;

			while (counter != toPop)
			{
				if (toChoose.Count == 0) {
					break;
				}
				
				// With 18 free tiles the band width is 2, so pos1 = 2 and pos9 = 18, clamped to
				// 17; band 1 is then always index 0.
				division = Mathf.Ceil(toChoose.Count / 9f);
				
				pos1 = Mathf.RoundToInt(division);
				pos2 = pos1 + pos1;
				pos2 = pos2 >= toChoose.Count ? toChoose.Count-1 : pos2;
				pos2 = pos2 < 1 ? 1 : pos2;
				pos3 = pos2 + pos1;
				pos3 = pos3 >= toChoose.Count ? toChoose.Count-1 : pos3;
				pos3 = pos3 < 1 ? 1 : pos3;
				pos4 = pos3 + pos1;
				pos4 = pos4 >= toChoose.Count ? toChoose.Count-1 : pos4;
				pos4 = pos4 < 1 ? 1 : pos4;
				pos5 = pos4 + pos1;
				pos5 = pos5 >= toChoose.Count ? toChoose.Count-1 : pos5;
				pos5 = pos5 < 1 ? 1 : pos5;
				pos6 = pos5 + pos1;
				pos6 = pos6 >= toChoose.Count ? toChoose.Count-1 : pos6;
				pos6 = pos6 < 1 ? 1 : pos6;
				pos7 = pos6 + pos1;
				pos7 = pos7 >= toChoose.Count ? toChoose.Count-1 : pos7;
				pos7 = pos7 < 1 ? 1 : pos7;
				pos8 = pos7 + pos1;
				pos8 = pos8 >= toChoose.Count ? toChoose.Count-1 : pos8;
				pos8 = pos8 < 1 ? 1 : pos8;
				pos9 = pos8 + pos1;
				pos9 = pos9 >= toChoose.Count ? toChoose.Count-1 : pos9;
				pos9 = pos9 < 1 ? 1 : pos9;

				randomPos = UnityEngine.Random.Range(1,pos1);
				toMove = toChoose[randomPos-1];
				placeX = availableTilesX[toMove];
				placeY = availableTilesY[toMove];
				
				if (mobToPlace.Count != 0) {

					mobLevel = mobLevels[0];

					if (mobLevel <= lv1) {
						tutu = 1;
					}else if (mobLevel > lv1 && mobLevel <= lv2) {
						tutu = 2;
					}else if (mobLevel > lv2 && mobLevel <= lv3) {
						tutu = 3;
					}else if (mobLevel > lv3 && mobLevel <= lv4) {
						tutu = 4;
					}else if (mobLevel > lv4 && mobLevel <= lv5) {
						tutu = 5;
					}else if (mobLevel > lv5 && mobLevel <= lv6) {
						tutu = 6;
					}else if (mobLevel > lv6 && mobLevel <= lv7) {
						tutu = 7;
					}else if (mobLevel > lv7 && mobLevel <= lv8) {
						tutu = 8;
					}else if (mobLevel > lv8) {
						tutu = 9;
					}

					flag1 = false;

					switch (tutu) {

						case 1:
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						toChoose.RemoveAt(randomPos-1);
						counter++;
						flag1 = true;
						break;
					
						case 2:
						randomPos = UnityEngine.Random.Range(pos1,pos2);
						toMove = toChoose[randomPos-1];
						placeX = availableTilesX[toMove];
						placeY = availableTilesY[toMove];
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						toChoose.RemoveAt(randomPos-1);
						counter++;
						flag1 = true;
						break;
					
						case 3:
						randomPos = UnityEngine.Random.Range(pos2,pos3);
						toMove = toChoose[randomPos-1];
						placeX = availableTilesX[toMove];
						placeY = availableTilesY[toMove];
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						toChoose.RemoveAt(randomPos-1);
						counter++;
						flag1 = true;
						break;
					
						case 4:
						randomPos = UnityEngine.Random.Range(pos3,pos4);
						toMove = toChoose[randomPos-1];
						placeX = availableTilesX[toMove];
						placeY = availableTilesY[toMove];
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						toChoose.RemoveAt(randomPos-1);
						counter++;
						flag1 = true;
						break;
					
						case 5:
						randomPos = UnityEngine.Random.Range(pos4,pos5);
						toMove = toChoose[randomPos-1];
						placeX = availableTilesX[toMove];
						placeY = availableTilesY[toMove];
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						toChoose.RemoveAt(randomPos-1);
						counter++;
						flag1 = true;
						break;
					
						case 6:
						randomPos = UnityEngine.Random.Range(pos5,pos6);
						toMove = toChoose[randomPos-1];
						placeX = availableTilesX[toMove];
						placeY = availableTilesY[toMove];
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						toChoose.RemoveAt(randomPos-1);
						counter++;
						flag1 = true;
						break;
					
						case 7:
						randomPos = UnityEngine.Random.Range(pos6,pos7);
						toMove = toChoose[randomPos-1];
						placeX = availableTilesX[toMove];
						placeY = availableTilesY[toMove];
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						toChoose.RemoveAt(randomPos-1);
						counter++;
						flag1 = true;
						break;
					
						case 8:
						randomPos = UnityEngine.Random.Range(pos7,pos8);
						toMove = toChoose[randomPos-1];
						placeX = availableTilesX[toMove];
						placeY = availableTilesY[toMove];
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						toChoose.RemoveAt(randomPos-1);
						counter++;
						flag1 = true;
						break;
					
						case 9:
						randomPos = UnityEngine.Random.Range(pos8,pos9);
						toMove = toChoose[randomPos-1];
						placeX = availableTilesX[toMove];
						placeY = availableTilesY[toMove];
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						toChoose.RemoveAt(randomPos-1);
						counter++;
						flag1 = true;
						break;
					
					}

					if (!flag1) {

						randomPos = UnityEngine.Random.Range(1,pos9);
						toMove = toChoose[randomPos-1];
						placeX = availableTilesX[toMove];
						placeY = availableTilesY[toMove];
						LevelData.dataObjectsLayer[placeX,placeY] = mobToPlace[0];			
						mobToPlace.RemoveAt(0);
						mobLevels.RemoveAt(0);
						toChoose.RemoveAt(randomPos-1);
						counter++;

					}
					
				}
				
				if (dataToPlace.Count != 0) {
					randomPos = UnityEngine.Random.Range(1,pos9);
					toMove = toChoose[randomPos-1];
					placeX = availableTilesX[toMove];
					placeY = availableTilesY[toMove];
					
					LevelData.dataObjectsLayer[placeX,placeY] = dataToPlace[0];
					dataToPlace.RemoveAt(0);
					toChoose.RemoveAt(randomPos-1);
					counter++;
				}
				
			}
			break;

		}
	}

	/// <summary>
	/// Scans the grid once to count candidate tiles, lift out the marked monsters and items, and
	/// find the player. It then spirals out from the player until it has recorded that many
	/// candidates in availableTilesX/Y, with the count in compte.
	/// </summary>
	void TestAvailableTiles()
	{
		// Sized for the grid minus a one-cell border on every side.
		availableTilesX = new int [(GlobalData.COLUMNS-2)*(GlobalData.ROWS-2)];
		availableTilesY = new int [(GlobalData.COLUMNS-2)*(GlobalData.ROWS-2)];
		// The spiral grid is about twice the level in each direction, with its centre at
		// (COLUMNS+1, ROWS+1). This lets the walk reach any cell whichever corner the player
		// stands in.
		testLayer = new bool [GlobalData.COLUMNS*2+2,GlobalData.ROWS*2+2];
		dir = 1;
		compte = 0;
		int xtest2 = 0;
		int ytest2 = 0;
		// Every walk starts at the spiral grid's centre, which the offsets below map onto the
		// player.
		xtest = GlobalData.COLUMNS+1;
		ytest = GlobalData.ROWS+1;
		int nbToTest = 0;
		for (int i = 0 ; i < GlobalData.COLUMNS ; i++) {
			for (int j = 0 ; j < GlobalData.ROWS ; j++) {
				testValues(i,j);
				// testValues splits cell (i,j) into indexValues and values. A candidate is an open
				// tile whose special value isn't 1 or 2 and which doesn't hold the player.
				if (!LevelData.dataTilesLayer[i,j] && LevelData.dataSpecialTilesLayer[i,j] != 1 && LevelData.dataSpecialTilesLayer[i,j] != 2 &&  indexValues[0] != "PLAYER") {
					// A monster or item whose fourth value is 0 stays put, so its cell isn't
					// counted. Marked ones (value 1) are counted, since their cells are emptied
					// below.
					if ((indexValues[0] == "MOB" && values[3] == 0) || (indexValues[0] == "ITEM" && values[3] == 0)) {
						
					}else{
					nbToTest ++;
					}
				}
				// The monster string and its level (third value) go into parallel lists, which
				// CalcRandom consumes together from index 0.
				if (indexValues[0] == "MOB" && values[3] == 1) {
					mobToPlace.Add(LevelData.dataObjectsLayer[i,j]);
					mobLevels.Add(values[2]);
					// The lifted entry's cell is overwritten so nothing is left at the old spot.
					LevelData.dataObjectsLayer[i,j] = "0-0-0-1-0-0-0-0";
				}else if (indexValues[0] == "ITEM" && values[3] == 1){
					dataToPlace.Add(LevelData.dataObjectsLayer[i,j]);
					LevelData.dataObjectsLayer[i,j] = "0-0-0-1-0-0-0-0";
				}else if (indexValues[0] == "PLAYER"){
					GlobalData.PlayerPosX = i;
					GlobalData.PlayerPosY = j;
				}
			}
		}
		int refX = GlobalData.PlayerPosX;
		int refY = GlobalData.PlayerPosY;
		// Resets the visited map; only the centre starts as visited.
		for (int i = 0 ; i <= GlobalData.COLUMNS*2 ; i++) {
			for (int j = 0 ; j <= GlobalData.ROWS*2 ; j++) {
				testLayer[i,j] = false;
			}
		}
		testLayer[GlobalData.COLUMNS+1,GlobalData.ROWS+1] = true;
		// The offsets make the spiral grid's centre equal the player's cell. For a 10x8 level with
		// the player at (3,2), offsetX = -8 turns xtest 11 into 3, and offsetY = -7 turns ytest 9
		// into 2.
		int offsetX = -GlobalData.COLUMNS+refX-1;
		int offsetY = -GlobalData.ROWS+refY-1;
		// Ends once as many candidates have been recorded as were counted, so availableTiles lists
		// them nearest-first in spiral order.
		while (nbToTest != 0) {
			TestDir();
			testLayer[xtest,ytest] = true;
			xtest2 = xtest + offsetX;
			ytest2 = ytest + offsetY;
			// Spiral cells that fall off the level are clamped onto the nearest edge cell and
			// tested there.
			if (xtest2 < 0) {
				xtest2 = 0;
			}if (ytest2 < 0) {
				ytest2 = 0;
			}if (xtest2 > GlobalData.COLUMNS-1) {
				xtest2 = GlobalData.COLUMNS-1;
			}if (ytest2 > GlobalData.ROWS-1) {
				ytest2 = GlobalData.ROWS-1;
			}
			testValues(xtest2,ytest2);
			// Tested after the lifting pass, so lifted cells are read in their overwritten state.
			if (!LevelData.dataTilesLayer[xtest2,ytest2] && LevelData.dataSpecialTilesLayer[xtest2,ytest2] != 1 && LevelData.dataSpecialTilesLayer[xtest2,ytest2] != 2 && indexValues[0] != "PLAYER") {
				if ((indexValues[0] == "MOB" && values[3] == 0) || (indexValues[0] == "ITEM" && values[3] == 0)) {
					
				}else{
					// compte grows here, and CalcRandom reads it as the size of its index list.
					availableTilesX[compte] = xtest2;
					availableTilesY[compte] = ytest2;
					compte++;
					nbToTest--;	
				}
			}
		}
	}

	/// <summary>
	/// Moves (xtest, ytest) one cell along a square spiral; the caller marks each new cell as
	/// visited. dir runs 1 to 4 as +x, -y, -x, +y. A step onto a fresh cell keeps it and turns for
	/// the next call. A step onto a visited cell is replaced by a step in the previous direction if
	/// that cell is fresh, so the path hugs the visited area.
	/// </summary>
	void TestDir()
	{
		// Wraps dir into the range 1 to 4 after the increments below.
		if (dir == 5) {
			dir = 1;
		}if (dir == 0) {
			dir = 4;
		}
		switch (dir) {
		
		// From the centre (c,c) the walk goes (c+1,c), then (c+1,c-1) and (c,c-1), then (c-1,c-1).
		// The last step comes from case 4 hitting the visited centre and falling back to -x.
		case 1:
			xtest = xtest+1;
			if (!testLayer[xtest,ytest]) {
				dir = dir + 1;
			}else if (!testLayer[xtest-1,ytest+1]){
				xtest = xtest - 1;
				ytest = ytest + 1;
			}
			break;
		// In case 2 the fallback is net +x, in case 3 it is -y, and in case 4 it is -x.
		case 2:
			ytest = ytest-1;
			if (!testLayer[xtest,ytest]) {
				dir = dir + 1;
			}else if (!testLayer[xtest+1,ytest+1]){
				ytest = ytest + 1;
				xtest = xtest + 1;
			}
			break;
		case 3:
			xtest = xtest-1;
			if (!testLayer[xtest,ytest]) {
				dir = dir + 1;
			}else if (!testLayer[xtest+1,ytest-1]){
				xtest = xtest + 1;
				ytest = ytest - 1;
			}
			break;
		case 4:
			ytest = ytest+1;
			if (!testLayer[xtest,ytest]) {
				dir = dir + 1;
			}else if (!testLayer[xtest-1,ytest-1]){
				ytest = ytest - 1;
				xtest = xtest - 1;
			}
			break;
		}
	}

	/// <summary>
	/// A destination whose special value is 3 reduces the TestFire count by one and calls
	/// fireOffPlayer; any other tile passes toMove through unchanged.
	/// </summary>
	void TestWater(int x,int y,int toMove)
	{
		if (LevelData.dataSpecialTilesLayer[x,y] == 3) {
			TestFire(toMove-1);		
			fireOffPlayer();
		}else{
			TestFire(toMove);
		}
	}

	void TestClickWater(int x,int y,int toMove)
	{
		// Checks path steps 1 to toMove inclusive, skipping entry 0. aPathX/Y must hold at least
		// toMove+1 entries. Each step calls fireOffPlayer on a tile with special value 3, and
		// TestFire(1) otherwise.
		for (int i = 1 ; i <= toMove ; i ++) {
			if (LevelData.dataSpecialTilesLayer[aPathX[i],aPathY[i]] == 3) {
				fireOffPlayer();
			}else{
				TestFire(1);
			}
		}
	}

	/// <summary>
	/// Starts a fight with a monster that is in state 3 and has its attack flag set, unless a fight
	/// is already running. attackMe keeps the outcome for the rest of the class.
	/// </summary>
	void MoveMonsters()
	{
		int attackNum = -1;
		attackMe = false;
		// If several monsters match, the one with the highest index wins, since later matches
		// overwrite attackNum. With no match, attackNum stays -1 and attackMe stays false.
		for (int i = 0 ; i < listMonsters.Count ; i++) {
			if (listMonsters[i].mobState == 3 & listMonsters[i].mobAttack) {
				attackNum = i;
				attackMe = true;
			}
		}
		if (attackMe & !inFight) {
			attackClicked = false;
			AudioController.Play("MoveMob");
			GlobalData.boardX = listMonsters[attackNum].locX;
			GlobalData.boardY = listMonsters[attackNum].locY;
			firstHit = true;
			cantRun = true;
			// When moreThanOne is set, the player's move is finished before the monster's position
			// is stored and the attack starts.
			if (moreThanOne) {
				FinishMovePlayer(smoothMove);
			}
			GlobalData.MOB_LOCX = listMonsters[attackNum].locX;
			GlobalData.MOB_LOCY = listMonsters[attackNum].locY;
			// Both boardX/Y and MOB_LOCX/Y hold the chosen monster's cell by the time StartAttack
			// runs.
			StartAttack(listMonsters[attackNum].locX,listMonsters[attackNum].locY);

		}
	}

}
