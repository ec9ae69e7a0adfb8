/*
 * Runs one exchange of a dice fight on the board. StartAttack either walks the player toward a
 * target that is out of reach, or sets up the round. On the first hit it also starts the fight: it
 * picks the monster, charges powers, picks a mob die and shows the health bar. It stores the
 * target in resolveX/resolveY, then either calls RollDice or runs CalcDice, ResolveAttack and
 * ShowDiceBar at once. ThrowDice flings four physics dice and schedules SideUp, which reads their
 * faces and calls the same three methods. RemoveDice undoes the fight state, and RemoveDiceDeath
 * either delays it or shows a dismiss overlay.
 */
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public partial class GameManagerROGUE : MonoBehaviour {

    /// <summary>
    /// Player shadows always show; mob shadows only when aMobX is empty. Needs at least four force
    /// slots and nine dice, because dice[i+5] (dice 5 to 8) are read as rest transforms for dice 0
    /// to 3.
    /// </summary>
    private void ThrowDice()
    {
        playerShadow1.SetActive(true);
        playerShadow2.SetActive(true);
        if (aMobX.Count == 0)
        {
            mobShadow1.SetActive(true);
            mobShadow2.SetActive(true);
        }
        for (int i = 0; i < 2; i++)
        {
            // The aim point is random: x from -9 to -2, y from 0.5 to 4.5, z from -5 to -2. The
            // negative x puts it on the left for the first pair.
            Vector3 p = Vector3.zero + new Vector3(-2 - 7 * Random.value, Random.value * 4 + 0.5F, -2 - 3 * Random.value);
            // Lerp with t=1 returns p itself, so the rest position has no effect. The force points
            // away from p, with a size of 35 to 55. Example: p=(-5,2,-3) with size 40 gives about
            // (32.4,-13.0,19.5).
            force[i] = Vector3.Lerp(dice[i + 5].transform.position, p, 1).normalized * -(35 + Random.value * 20);
            for (int k = 0; k < 10; k++)
            {
                // Ten equal impulses add up to 300 times force[i]. The torque is drawn again on
                // each pass, is negative on every axis, and scales with the die's size.
                dice[i].GetComponent<Rigidbody>().AddForce(force[i] * 30, ForceMode.Impulse);
                dice[i].GetComponent<Rigidbody>().AddTorque(new Vector3(-50 * Random.value * dice[i].transform.localScale.magnitude, -50 * Random.value * dice[i].transform.localScale.magnitude, -50 * Random.value * dice[i].transform.localScale.magnitude), ForceMode.Impulse);
            }
        }

        for (int i = 2; i < 4; i++)
        {
            // Mirrors the first loop for dice 2 and 3, with x from 2 to 9, so this pair starts
            // from the other side.
            Vector3 p = Vector3.zero + new Vector3(2 + 7 * Random.value, Random.value * 4 + 0.5F, -2 - 3 * Random.value);
            force[i] = Vector3.Lerp(dice[i + 5].transform.position, p, 1).normalized * -(35 + Random.value * 20);
            for (int k = 0; k < 10; k++)
            {
                dice[i].GetComponent<Rigidbody>().AddForce(force[i] * 30, ForceMode.Impulse);
                dice[i].GetComponent<Rigidbody>().AddTorque(new Vector3(-50 * Random.value * dice[i].transform.localScale.magnitude, -50 * Random.value * dice[i].transform.localScale.magnitude, -50 * Random.value * dice[i].transform.localScale.magnitude), ForceMode.Impulse);
            }
        }

        isRolling = false;
        // SideUp runs by name after 1.5 seconds. The faces are read wherever the dice lie at that
        // moment, even if they are still moving.
        Invoke("SideUp", 1.5f);
    }

    /// <summary>
    /// Makes dice 0 to 3 kinematic, then reads each die's face. Of the six local axes (up, -up,
    /// right, -right, forward, -forward), it takes the one whose dot with (0,0,-1) is smallest,
    /// which is the axis pointing most nearly along +z. Those axes map to faces 1 to 6 in that
    /// order, and a tie keeps the earlier face. Example: forward=(0,0,1) gives -1, so the face is
    /// 5.
    /// </summary>
    private void SideUp()
    {
        int num = -1;
        // Calling GetComponent<Rigidbody> on the Rigidbody returns the same component. Freezing
        // the dice first keeps them from turning after the faces are read.
        dice[0].GetComponent<Rigidbody>().GetComponent<Rigidbody>().isKinematic = true;
        dice[1].GetComponent<Rigidbody>().GetComponent<Rigidbody>().isKinematic = true;
        dice[2].GetComponent<Rigidbody>().GetComponent<Rigidbody>().isKinematic = true;
        dice[3].GetComponent<Rigidbody>().GetComponent<Rigidbody>().isKinematic = true;
        for (int i = 0; i < 4; i++)
        {
            float val;
            float maxx = Vector3.Dot(dice[i].transform.up, new Vector3(0, 0, -1));
            // num starts again at 1 for each die, with the up axis as the first candidate.
            num = 1;
            val = Vector3.Dot(-dice[i].transform.up, new Vector3(0, 0, -1));
            if (val < maxx)
            {
                num = 2;
                maxx = val;
            }
            val = Vector3.Dot(dice[i].transform.right, new Vector3(0, 0, -1));
            if (val < maxx)
            {
                num = 3;
                maxx = val;
            }
            val = Vector3.Dot(-dice[i].transform.right, new Vector3(0, 0, -1));
            if (val < maxx)
            {
                num = 4;
                maxx = val;
            }
            val = Vector3.Dot(dice[i].transform.forward, new Vector3(0, 0, -1));
            if (val < maxx)
            {
                num = 5;
                maxx = val;
            }
            val = Vector3.Dot(-dice[i].transform.forward, new Vector3(0, 0, -1));
            if (val < maxx)
            {
                num = 6;
                maxx = val;
            }
            // diceFaceUp[i] always holds a value from 1 to 6 here.
            diceFaceUp[i] = num;
        }

        // Same order as StartAttack's branch without animation. ResolveAttack uses the coordinates
        // StartAttack stored before the roll.
        CalcDice();
        ResolveAttack(resolveX, resolveY);
        ShowDiceBar();
    }

    /// <summary>
    /// Ends a fight. It hides the fight UI and sends enemy dice 2 and 3 back to the transforms of
    /// dice 7 and 8, then hides them. Player dice 0 and 1 move to locDice1 and locDice2 over 0.1
    /// seconds with snapping on. Gravity comes back on for all four.
    /// </summary>
    public void RemoveDice()
    {

        fightdetailspot.SetActive(false);
        fightdetailspot2.SetActive(false);
        modif_healinfight = false;
        modif_healinfightMob = false;
        humanHand.SetActive(false);
        monsterHand.SetActive(false);
        dice[2].GetComponent<MeshRenderer>().enabled = true;
        dice[3].GetComponent<MeshRenderer>().enabled = true;

        icoDamageMob.GetComponent<tk2dSprite>().color = Color.white;
        icoEffectMob.GetComponent<tk2dSprite>().color = Color.white;

        dice[4].SetActive(false);
        for (int i = 2; i < 4; i++)
        {
            dice[i].SetActive(false);
            dice[i].GetComponent<Rigidbody>().useGravity = true;
            dice[i].transform.position = dice[i + 5].transform.position;
            dice[i].transform.rotation = dice[i + 5].transform.rotation;
        }

        dice[0].GetComponent<Rigidbody>().useGravity = true;
        dice[0].transform.DOMove(locDice1.transform.position, 0.1f, true);

        dice[1].GetComponent<Rigidbody>().useGravity = true;
        dice[1].transform.DOMove(locDice2.transform.position, 0.1f, true);

        ClickDice.SetActive(true);

        mobShadow1.SetActive(false);
        mobShadow2.SetActive(false);
        playerShadow1.SetActive(true);
        playerShadow2.SetActive(true);

        // With the dice display off, the player dice, shadows and click target are hidden again
        // right after being shown above.
        if (!GlobalData.showdiceroll)
        {
            ClickDice.SetActive(false);
            playerShadow1.SetActive(false);
            playerShadow2.SetActive(false);
            dice[0].SetActive(false);
            dice[1].SetActive(false);
        }
        
        diceBar.SetActive(false);
        // Clears the same modifiers StartAttack resets. With firstHit back to true, the next
        // StartAttack sets up a fresh fight.
        UIManagerROGUE.inFight = false;
        firstHit = true;
        cantRun = false;
        inFight = false;
        modif_FirstStrike = false;
        modif_PlayerDamages = 0;
        modif_MobDamages = 0;
        modif_PlayerDefense = 0;
        modif_MobDefense = 0;
        modif_MobParade = false;
        modif_PlayerParade = false;
        modif_MobSuperParade = false;
        modif_PlayerSuperParade = false;
        modif_PlayerAttack = 0;
        modif_MobAttack = 0;
        // New arrays of five zeros, one entry per type.
        modif_MobVsType = new int[5];
        modif_PlayerVsType = new int[5];


        myUI.refreshInfo();
        myUI.UpdatePlayerStats();
        TracePath();
        ColorRarityPlayer();
        finishingFight = false;
        GlobalData.MobPoisoned = false;

        clickDismiss.SetActive(false);
        fondNoirTotalF.SetActive(false);

        moreThanOne = false;

        // Forces any tween with the id "HitPlayer" to its end state, so the scale reset below is
        // not overwritten by a tween still running.
        DOTween.Complete("HitPlayer");

        if (player != null)
            player.transform.localScale = new Vector3(1f, 1f, 1f);
       
    }


    /// <summary>
    /// Without clickdicebar, cleanup runs by itself after 2 seconds. Otherwise only the dismiss
    /// overlay shows, and RemoveDice is not scheduled here.
    /// </summary>
    public void RemoveDiceDeath()
    {
        if (!GlobalData.clickdicebar)
        {
            Invoke("RemoveDice", 2F);
        }
        else
        {
            clickDismiss.SetActive(true);
            fondNoirTotalF.SetActive(true);
        }
    }

    /// <summary>
    /// Divides the base tiling by modifo. Example: base 10x10 with modifo 2 gives 5x5. Reading
    /// .material gives this renderer its own copy of the material.
    /// </summary>
    public void ChangeRatio(float modifo)
    {
       
        float ratioX = fondCarreauX / modifo;
        float ratioY = fondCarreauY / modifo;
        fondcarreau.GetComponent<Renderer>().material.mainTextureScale = new Vector2(ratioX, ratioY);
    }

    /// <summary>
    /// checkIfMobNext turns false when the target shares a row or column with originPoint, within
    /// range+1. Example: range 1, origin (3,3), target (3,5): the loop runs i=1 to 2, i=2 matches,
    /// so the target counts as in reach.
    /// </summary>
    private void StartAttack(int movex, int movey)
    {

        bool checkIfMobNext = true;
        if (!inFight)
        {
            // Only on first entry: it records how many path cells are queued and hides the cursor.
            mobAdvance = aMobX.Count;

            cursor.SetActive(false);
        }
        if (originPointX==movex)
        {
            
            for (int i = 1; i <= LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] + 1; i++)
            {
                if (originPointY + i== movey || originPointY - i== movey ){
                    checkIfMobNext = false;
                }
            }
        }
        else if (originPointY == movey)
        {
            
            for (int i = 1; i <= LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] + 1; i++)
            {
                if (originPointX + i == movex || originPointX - i == movex)
                {
                    checkIfMobNext = false;
                }
            }
        }

        goAttackX = movex;
        goAttackY = movey;
        
        // An out-of-reach target with a queued path moves the player first. moveToFight blocks a
        // second entry, and goAttackX/Y stay stored for the move.
        if (moreThanOne && !moveToFight && !inFight && checkIfMobNext && inMovePos.Count != 0 && !attackMe)
        {
            moveToFight = true;
            FinishMovePlayer(smoothMove);
        }
        else
        {
            attackMe = false;
            moveToFight = false;
            leechdamage = 0;
            bouncedamage = 0;
            reUpPlayerTxt.SetActive(false);
            reUpMobTxt.SetActive(false);
            reUpPlayer = false;
            reUpMob = false;
            fightdetailspot.SetActive(false);
            fightdetailspot2.SetActive(false);
            if (firstHit)
            {
                myUI.RefreshInfoFight(movex, movey);
            }
            holderLifeM.SetActive(false);
            holderLifeP.SetActive(false);

            modif_plusheal = 0;
            modif_healinfight = false;
            modif_healinfightMob = false;

            // Poison ticks at the start of every round, before the death check below.
            if (GlobalData.MobPoisoned)
            {
                mobdamages = GlobalData.thiefPoison;
                GlobalData.MOB_LIFE -= mobdamages;
                AnimeHitMob(activeMob);
                myUI.ShowMobDamages(mobdamages);
                ModifLifeMob(mobdamages);
            }

            // This check runs only in later rounds, so a mob brought to 0 or below here dies
            // without another roll.
            if (!firstHit && GlobalData.MOB_LIFE <= 0)
            {
                KillTheMob();
                playerdamages = 0;
                mobdamages = 0;
                modifplayer = 0;
                modifmob = 0;
                firstHit = true;
            }
            else
            {
                finishingFight = false;

                // Zeroed so TestPoison and TestFire add only this round's damage. It is applied as
                // negative life, then cleared again.
                playerdamages = 0;

                TestPoison(1);
                TestFire(1);

                if (playerdamages > 0)
                {
                    myUI.UpdatePlayerStats();
                    myUI.ShowPlayerDamages(playerdamages);
                    ModifLife(-playerdamages, -1);
                }

                playerdamages = 0;
                int SpellDamage = 0;


                // Once the fight is engaged, running is blocked and the target becomes the board
                // and mob location.
                cantRun = true;
                GlobalData.boardX = movex;
                GlobalData.boardY = movey;
                GlobalData.MOB_LOCX = movex;
                GlobalData.MOB_LOCY = movey;

                if (GlobalData.POWER_Vanish)
                    ResetPower();

                mobAttakeMe = true;

                modif_FirstStrike = false;
                modif_PlayerDamages = 0;
                modif_MobDamages = 0;
                modif_MobParade = false;
                modif_PlayerParade = false;
                modif_MobSuperParade = false;
                modif_PlayerSuperParade = false;
                modif_MobVsType = new int[5];
                modif_PlayerVsType = new int[5];
                modif_PlayerDefense = 0;
                modif_MobDefense = 0;
                modif_PlayerAttack = 0;
                modif_MobAttack = 0;



                // The first hit scans for the monster at the target, and the last match wins. If
                // none matches, numMob keeps its old value. Later rounds reuse mobInFightNum.
                if (firstHit)
                {
                    for (int i = 0; i < listMonsters.Count; i++)
                    {
                        if (listMonsters[i].locX == movex && listMonsters[i].locY == movey)
                        {
                            numMob = i;
                            GlobalData.mobInFightNum = numMob;
                        }
                    }
                }
                else
                {
                    numMob = GlobalData.mobInFightNum;
                }

                GlobalData.MOB_LEVEL = listMonsters[numMob].mobBaseLevel;
                GlobalData.MOB_REALLEVEL = listMonsters[numMob].mobLevel;
                GlobalData.MOB_RANK = listMonsters[numMob].mobRank;
                GlobalData.MOB_REALRANK = listMonsters[numMob].realRank;
                GlobalData.MOB_ZONE = listMonsters[numMob].mobZone;
                GlobalData.MOB_TYPE = listMonsters[numMob].mobType;
                GlobalData.MOB_isBOSS = listMonsters[numMob].isBoss;

                // An ice spell resolves on its own path and skips the dice and fight setup below.
                if (GlobalData.IceSpell)
                {
                
                    ResolveIceSpell(movex, movey);
                    
                }
                else
                {
                    // Stored for SideUp, which resolves the attack after the dice settle.
                    resolveX = movex;
                    resolveY = movey;
                    attackResolved = false;

                    testValues(movex, movey);
                    mobdamages = 0;
                    playerdamages = 0;
                    modifplayer = 0;
                    modifmob = 0;
                    myUI.refreshInfo();

                    UIManagerROGUE.inFight = true;
                    DestroyTagObjects("path");
                    if (firstHit)
                    {
                        inFight = true;

                        initFace();

                        // Reach is used up on engaging, and the class range drops by one.
                        if (GlobalData.POWER_Reach)
                        {
                            AudioController.Play("PowerSpell");
                            ResetPower();
                            LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] = LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] - 1;
                        }

                        listMonsters[numMob].mob.SetActive(true);
                        listMonsters[numMob].mobStatus.SetActive(false);

                        if (values[1] == 6 && GlobalData.PLAYER_CLASSNUM != 4)
                        {
                            Destroy(hiddenObjectsLayer[movex, movey]);
                            AudioObject impact = AudioController.Play("Gasp" + GlobalData.PLAYER_GENDER);
                            if (impact != null)
                            {
                                impact.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                            }

                        }

                        if (values[1] == 7 && GlobalData.PLAYER_CLASSNUM != 0)
                        {
                            AudioObject impact = AudioController.Play("Gasp" + GlobalData.PLAYER_GENDER);
                            if (impact != null)
                            {
                                impact.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                            }

                        }

                        // The player's cell comes first. When the attack came from a click, the
                        // path cells follow from last to first.
                        toPoison = 0;
                        toReplace.Clear();
                        toReplaceX.Clear();
                        toReplaceY.Clear();

                        toReplace.Add(LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY]);
                        toReplaceX.Add(GlobalData.PlayerPosX);
                        toReplaceY.Add(GlobalData.PlayerPosY);

                        if (attackClicked && aMobX.Count!=0)
                        {
                            for (int i = aMobX.Count-1; i >=0; i--)
                            {
                                toReplace.Add(LevelData.dataObjectsLayer[aMobX[i], aMobY[i]]);
                                toReplaceX.Add(aMobX[i]);
                                toReplaceY.Add(aMobY[i]);
                            }
                        }


                        ombre.color = new Color(0.7f, 0.0f, 0.0f, 1.0f);

                        activeMob = listMonsters[numMob].mob;
                        activeMobRarity = listMonsters[numMob].mobRarity;
                        // Random.Range with ints excludes the maximum, so common to rare pick
                        // index 0 to 5 and epic picks 0 to 3. Any other rarity leaves
                        // mobDiceChosen as it was.
                        switch (activeMobRarity)
                        {
                            case 0:
                                mobDiceChosen = mobDiceCommon[UnityEngine.Random.Range(0, 6)];
                                break;
                            case 1:
                                mobDiceChosen = mobDiceUnCommon[UnityEngine.Random.Range(0, 6)];
                                break;
                            case 2:
                                mobDiceChosen = mobDiceRare[UnityEngine.Random.Range(0, 6)];
                                break;
                            case 3:
                                mobDiceChosen = mobDiceEpic[UnityEngine.Random.Range(0, 4)];
                                break;
                        }


                        // Needs at least five child sprites. Sprite 0 turns green under poison
                        // except for types 4 and 5, and sprite 4 is always tinted dark red.
                        multiScript2 = activeMob.GetComponentsInChildren<tk2dSprite>();

                        if (GlobalData.usePOISON && GlobalData.MOB_TYPE != 4 && GlobalData.MOB_TYPE != 5)
                        {
                            multiScript2[0].color = new Color(0.3f, 1.0f, 0.3f, 1.0f);
                        }
                        multiScript2[4].color = new Color(0.7f, 0.0f, 0.0f, 1.0f);
                        


                        // At most one type bonus is added per fight start, and nothing here takes
                        // it away.
                        if (GlobalData.MOB_TYPE == 5 && GlobalData.BonusUndead)
                        {
                            GlobalData.PLAYER_ATTACK_BONUS += 2;
                        }
                        else if (GlobalData.MOB_TYPE == 4 && GlobalData.BonusPlant)
                        {
                            GlobalData.PLAYER_ATTACK_BONUS += 1;
                        }
                        else if (GlobalData.MOB_TYPE == 1 && GlobalData.BonusEarth)
                        {
                            GlobalData.PLAYER_ATTACK_BONUS += 1;
                        }

                        firstHit = false;
                        firstDamage = true;

                        listMonsters[numMob].mobBar.SetActive(true);
                        if (!GlobalData.MOB_isBOSS)
                        {
                            listMonsters[numMob].mobBar.transform.position = new Vector3(activeMob.transform.position.x - 31, activeMob.transform.position.y - 29, -4);
                        }
                        else
                        {
                            if (values[1] == 8 || values[1] == 9)
                            {
                                listMonsters[numMob].mobBar.transform.position = new Vector3(activeMob.transform.position.x - 54, activeMob.transform.position.y - 54, -4);
                            }
                            else
                            {
                                listMonsters[numMob].mobBar.transform.position = new Vector3(activeMob.transform.position.x - 31, activeMob.transform.position.y - 34, -4);
                            }
                        }

                        // Only the first power that applies fires. Shot takes 30% of current life,
                        // rounded up: 47 life loses 15 and drops to 32.
                        if (GlobalData.POWER_Shot)
                        {
                            AudioController.Play("PowerSpell");
                            SpellDamage = Mathf.CeilToInt(GlobalData.MOB_LIFE * 30f / 100f);
                            GlobalData.MOB_LIFE -= SpellDamage;
                            AnimeHitMob(listMonsters[numMob].mob);
                            myUI.ShowMobDamages(SpellDamage);
                            ModifLifeMob(SpellDamage);
                            ResetPower();
                        }
                        else if (GlobalData.POWER_DivineLight && GlobalData.MOB_TYPE == 5)
                        {
                            AudioController.Play("PowerSpell");
                            SpellDamage = Mathf.CeilToInt(GlobalData.MOB_LIFE * 50f / 100f);
                            GlobalData.MOB_LIFE -= SpellDamage;
                            AnimeHitMob(listMonsters[numMob].mob);
                            myUI.ShowMobDamages(SpellDamage);
                            ModifLifeMob(SpellDamage);
                            GlobalData.POWER_DivineLight = false;
                            placeBackMini();
                        }
                        else if (GlobalData.POWER_FireMissile)
                        {
                            AudioController.Play("PowerSpell");
                            // Fire Missile takes 40%, and type 3 takes half of that, rounded up.
                            // Example: 50 life gives 20, cut by 10 to 10.
                            SpellDamage = Mathf.CeilToInt(GlobalData.MOB_LIFE * 40f / 100f);

                            if (GlobalData.MOB_TYPE == 3)
                            {
                                SpellDamage -= Mathf.CeilToInt(SpellDamage * 50f / 100f);
                            }
                            GlobalData.MOB_LIFE -= SpellDamage;
                            AnimeHitMob(listMonsters[numMob].mob);
                            myUI.ShowMobDamages(SpellDamage);
                            ModifLifeMob(SpellDamage);
                            ResetPower();
                        }
                        else if (GlobalData.POWER_BackStab && aMobX.Count == 0 && LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY] == "PLAYER-0-1-0-0-0-0-0-0")
                        {
                            AudioController.Play("PowerSpell");
                            SpellDamage = Mathf.CeilToInt(GlobalData.MOB_LIFE * 40f / 100f);

                            GlobalData.MOB_LIFE -= SpellDamage;
                            AnimeHitMob(listMonsters[numMob].mob);
                            myUI.ShowMobDamages(SpellDamage);
                            ModifLifeMob(SpellDamage);

                            Vector3 tempPos = player.transform.position;

                            // The mob's cell data is read before MOB_LOCX/Y are set to the
                            // player's cell. It is written into that old player cell after
                            // movePosition.
                            string tempData = LevelData.dataObjectsLayer[GlobalData.MOB_LOCX, GlobalData.MOB_LOCY];
                           
                            world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);

                            world.MarkPosition(new Point3D(GlobalData.PlayerPosX, GlobalData.PlayerPosY, 0), true);

                            activeMob.name = "mob_" + GlobalData.PlayerPosX + "_" + GlobalData.PlayerPosY;

                            GlobalData.MOB_LOCX = GlobalData.PlayerPosX;
                            GlobalData.MOB_LOCY = GlobalData.PlayerPosY;
                            GlobalData.boardX = GlobalData.PlayerPosX;
                            GlobalData.boardY = GlobalData.PlayerPosY;

                            
                            movePosition(listMonsters[numMob].locX, listMonsters[numMob].locY);
                            if (moreThanOne)
                            {
                                FinishMovePlayer(smoothMove);
                            }


                            // listMonsters takes the new location, and the sprite moves to the
                            // player's old world position from tempPos.
                            LevelData.dataObjectsLayer[GlobalData.MOB_LOCX, GlobalData.MOB_LOCY] = tempData;
                            listMonsters[numMob].locX = GlobalData.MOB_LOCX;
                            listMonsters[numMob].locY = GlobalData.MOB_LOCY;

                            activeMob.transform.position = tempPos;

                            ResetPower();
                           
                        }


                        tk2dSprite tmp = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
                        // The bar's y scale is the life percentage. Example: 30 of 60 gives 50.
                        tmp.scale = new Vector3(100, GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f * 100f, 100);

                    }

                    ClickDice.SetActive(false);
                    // Shows the animated roll, or computes the round at once with the same three
                    // calls SideUp makes.
                    if (GlobalData.showdiceroll)
                    {
                        RollDice();
                    }
                    else
                    {
                        HideRollDice();
                        CalcDice();
                        ResolveAttack(resolveX, resolveY);
                        ShowDiceBar();
                    }
                }
            }
        }
    }
}
