/*
 * Drives a level-select map screen for levels 93 to 124, keeping separate progress for a normal
 * mode and a VOID mode. Start reads GlobalData to pick the progress slot (voidNum), then sets up
 * the background texture, the epilogue, the next-reward label and the continue button.
 * InitLevelButtons then hides map tags for unreached levels and scrolls the map toward the current
 * area. GoLevel, ContinueLevel and Dialog write the chosen level and mode into GlobalData before
 * switching scenes, so the target scene reads its setup from there. Back, GoDice and GoZone only
 * switch scenes.
 */
using UnityEngine;

public class SelectLevelManagerRPG4 : MonoBehaviour
{
    /// <summary>
    /// Holds a tk2dUIScrollableArea whose Value (scroll position from 0 to 1) and ContentLength
    /// InitLevelButtons sets from the player's progress.
    /// </summary>
    public GameObject bigMapScroll;
    /// <summary>
    /// Entry i - 93 is the tag for level i, so the 32 entries cover levels 93 through 124.
    /// </summary>
    public GameObject[] levelTAG = new GameObject[32];
    public GameObject[] levelTXT = new GameObject[32];
    public GameObject[] zoneBUTTON = new GameObject[4];
    public GameObject continueButton;
    public GameObject Epilogue;
    public GameObject fond;
    /// <summary>
    /// Index 0 is the background for the normal mode and index 1 for the VOID mode.
    /// </summary>
    public Texture2D[] fondTexture = new Texture2D[2];
    public tk2dTextMesh nextReward;
    public tk2dTextMesh continueExplain;
    public GameObject myLoading;
    /// <summary>
    /// Slot index into GlobalData.LevelReached and GlobalData.lastLevelLoad: 1 for the normal mode,
    /// 2 for VOID. Start must set it before InitLevelButtons runs, because that method reads it.
    /// </summary>
    private int voidNum = 1;
    private void Start()
    {
        AudioController.PlayMusic("MusicSelect");
        AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
        AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);      
        Cursor.visible = true;
        // The VOID branch reads and shows progress from slot 2.
        if (GlobalData.VOID)
        {
            voidNum = 2;
            //load epilogue
            if (GlobalData.LevelReached[voidNum] > 125)
            {
                Epilogue.SetActive(true);
            }
            //load fondTexture 
            fond.GetComponent<Renderer>().material.mainTexture = (Texture)fondTexture[1];
            // Point filtering keeps the pixel-art background sharp when it is scaled.
            fond.GetComponent<Renderer>().material.mainTexture.filterMode = FilterMode.Point;



            // The first threshold at or above the reached level sets the label. For example, a
            // reached level of 33 fails 30, passes 36 and shows "Dungeon 36". At 125 or above no
            // branch matches, so nextReward keeps its existing text.
            if (GlobalData.LevelReached[voidNum] <= 5)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 5";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 10)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 10";
                nextReward.Commit();
            }
            else
           if (GlobalData.LevelReached[voidNum] <= 15)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 15";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 20)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 20";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 25)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 25";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 30)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 30";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 36)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 36";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 41)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 41";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 46)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 46";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 51)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 51";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 56)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 56";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 61)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 61";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 67)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 67";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 72)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 72";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 77)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 77";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 82)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 82";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 87)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 87";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 92)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 92";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 98)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 98";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 103)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 103";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 108)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 108";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 113)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 113";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 118)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 118";
                nextReward.Commit();
            }
            else
            if (GlobalData.LevelReached[voidNum] <= 124)
            {
                nextReward.text = "BOARDGAME\nNext reward:\nDungeon 124";
                nextReward.Commit();
            }

        }
        else
        {
            // The normal mode reads slot 1 and uses its own thresholds, which differ from the VOID
            // list.
            voidNum = 1;
            //load fondTexture 
            fond.GetComponent<Renderer>().material.mainTexture = (Texture)fondTexture[0];
            fond.GetComponent<Renderer>().material.mainTexture.filterMode = FilterMode.Point;

                    //load epilogue
            if (GlobalData.LevelReached[voidNum] > 125)
            {
                Epilogue.SetActive(true);
            }
            
                // Same first-match rule as the VOID ladder. For example, a reached level of 94
                // fails 93, passes 98 and shows "Dungeon 98". This list also ends at 125.
                if (GlobalData.LevelReached[voidNum] <= 3)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 3";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 4)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 4";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 5)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 5";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 9)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 9";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 13)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 13";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 16)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 16";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 20)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 20";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 25)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 25";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 28)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 28";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 31)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 31";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 36)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 36";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 41)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 41";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 44)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 44";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 47)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 47";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 51)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 51";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 56)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 56";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 61)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 61";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 67)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 67";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 72)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 72";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 77)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 77";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 82)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 82";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 87)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 87";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 92)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 92";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 93)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 93";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 98)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 98";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 103)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 103";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 108)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 108";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 113)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 113";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 118)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 118";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 124)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 124";
                    nextReward.Commit();
                }
                else
                if (GlobalData.LevelReached[voidNum] <= 125)
                {
                    nextReward.text = "BOARDGAME\nNext reward:\nDungeon 125";
                    nextReward.Commit();
                
                }
        }


        // The continue button appears only when a save point exists. Its caption names the last
        // level loaded in the current mode's slot.
        if (GlobalData.ExistSavePointRPG)
        {
            continueButton.SetActive(true);

            if(!GlobalData.VOID) continueExplain.text = "Map " + GlobalData.lastLevelLoad[1];
            else continueExplain.text = "Map " + GlobalData.lastLevelLoad[2];
            continueExplain.Commit();
        }

        // Runs after the branches above, which set voidNum, since the method indexes progress by
        // that slot.
        InitLevelButtons();
        InitLevelButtons();
    }
    private void Update()
    {
        // Only one key is handled per frame: Cancel first, then h, then c.
        if (Input.GetButton("Cancel")) Back();
        else
        if (Input.GetKey("h"))
        {
            print("levelreached mode0: " + GlobalData.LevelReached[0]);
            print("levelreached mode1: " + GlobalData.LevelReached[1]);
            print("levelreached mode2: " + GlobalData.LevelReached[2]);
        }else if (Input.GetKey("c"))
        {
            // Pressing c sets mode 1's reached level to 126, past the epilogue threshold, and
            // prints all three slots.
            GlobalData.LevelReached[1] = 126;
            print("levelreached mode0: " + GlobalData.LevelReached[0]);
            print("levelreached mode1: " + GlobalData.LevelReached[1]);
            print("levelreached mode2: " + GlobalData.LevelReached[2]);
        }
    }
    /// <summary>
    /// Starts a level fresh. The level number is recorded in the current mode's slot of
    /// lastLevelLoad, which later sets the continue caption and the map scroll position.
    /// </summary>
    private void GoLevel(int lvlnumber)
    {
        AudioController.Play("Click");
        myLoading.SetActive(true);
        if (!GlobalData.VOID)
        {
            GlobalData.lastLevelLoad[1] = lvlnumber;
           
        }
        else
        {
            GlobalData.lastLevelLoad[2] = lvlnumber;
          
        }

        // Scene code reads both the "Level N" name and the plain number from GlobalData, so both
        // are set. For example, 97 gives "Level 97".
        GlobalData.levelToLoad = "Level " + lvlnumber;
        GlobalData.numberLevelToLoad = lvlnumber;
        // Only in the RPG game state is level data loaded and the scene switched. In any other
        // state the loading overlay is shown but nothing else happens.
        if (GlobalData.GameState == "RPG")
        {
            LoadLevelo.LoadGameLevelToTxtAsset(GlobalData.levelToLoad);
            // Parses GlobalData.dungeonLayersTXT, as it stands after the load call, into the four
            // LevelData layer arrays.
            LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer,
                LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
            // A fresh start clears both save-point flags, so the board does not restore an earlier
            // save.
            GlobalData.ExistSavePointRPG = false;
            GlobalData.ReloadSavePointRPG = false;
            GlobalData.GameMode = "NORMAL";
            Application.LoadLevel("DungeonBoardRPG");

        }


 
    }

    /// <summary>
    /// Resumes the last level played in the current mode's slot, using the stored number instead of
    /// a button argument.
    /// </summary>
    private void ContinueLevel()
    {
        AudioController.Play("Click");
        int lvlnumber;
        if (!GlobalData.VOID) lvlnumber = GlobalData.lastLevelLoad[1];
        else lvlnumber = GlobalData.lastLevelLoad[2];
        myLoading.SetActive(true);

        GlobalData.levelToLoad = "Level " + lvlnumber;
        GlobalData.numberLevelToLoad = lvlnumber;
        // Set before the scene switch so the loaded board knows to restore the save point.
        GlobalData.ReloadSavePointRPG = true;
        if (GlobalData.GameState == "RPG")
        {
            // Copies the saved RPG layer text into the working slot before the level load and
            // parse calls.
            GlobalData.dungeonLayersTXT = GlobalData.rpgdungeonLayersTXT;
            LoadLevelo.LoadGameLevelToTxtAsset(GlobalData.levelToLoad);
            LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer,
                LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
            GlobalData.GameMode = "NORMAL";
            Application.LoadLevel("DungeonBoardRPG");

        }



    }

    /// <summary>
    /// Hides every tag whose level number is not less than the reached level. For example, a
    /// reached level of 100 hides levels 100 to 124, which are tags 7 to 31. The scroll is then set
    /// from progress.
    /// </summary>
    private void InitLevelButtons()
    {
        for (int i = 93; i < 125; i++)
        {
            if (i > GlobalData.LevelReached[voidNum] - 1)
            {
                levelTAG[i - 93].SetActive(false);
            }

        }
        // Progress picks the scroll area. Up to 103 gives Value 0 and length 100, up to 113 gives
        // Value 0.5 and length 1366, and up to 125 gives Value 1 and length 2732. Above 125
        // neither field is changed here.
        if (GlobalData.LevelReached[voidNum] <= 103)
        {
            bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value = 0f;
            bigMapScroll.GetComponent<tk2dUIScrollableArea>().ContentLength = 100;
        }
        else if (GlobalData.LevelReached[voidNum] <= 113)
        {
            bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value = .5f;
            bigMapScroll.GetComponent<tk2dUIScrollableArea>().ContentLength = 1366;
        }
        else if (GlobalData.LevelReached[voidNum] <= 125)
        {
            bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value = 1;
            bigMapScroll.GetComponent<tk2dUIScrollableArea>().ContentLength = 2732;
        }

            // A nonzero last-loaded level overrides only the scroll Value, keeping the
            // ContentLength chosen from progress. For example, reached 120 and last 95 gives
            // length 2732 and Value 0.
            if (GlobalData.lastLevelLoad[voidNum] != 0){ 
                if (GlobalData.lastLevelLoad[voidNum] <= 103)
                    {
                        bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value = 0f;
                    }
                    else if (GlobalData.lastLevelLoad[voidNum] <= 113)
                    {
                        bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value = .5f;
                    }
                    else if (GlobalData.lastLevelLoad[voidNum] <= 125)
                    {
                        bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value = 1;
                    }
            }


    }

    /// <summary>
    /// Returns to the co-op selection when in COOP state, otherwise to the intro scene.
    /// </summary>
    private void Back()
    {
        if (GlobalData.GameState == "COOP")
            Application.LoadLevel("SelectCoop");
        else Application.LoadLevel("Intro");
    }
    private void GoDice()
    {
        // Records this scene's name so the dice scene can come back here.
        GlobalData.pageToReload = "SelectLevelRPG4";
        Application.LoadLevel("DiceSelect");
    }

    private void GoZone(int zone)
    {
        // Builds the scene name from the zone number. For example, zone 3 loads "SelectLevelRPG3".
        Application.LoadLevel("SelectLevelRPG" + zone);
    }

    /// <summary>
    /// Enters campaign mode for board numi. It records numi as the last level, loads the board
    /// text, parses it with PrepareCampaign, then opens the dialog scene.
    /// </summary>
    private void Dialog(int numi)
    {
        if (!GlobalData.VOID) GlobalData.lastLevelLoad[1] = numi;
        else GlobalData.lastLevelLoad[2] = numi;
        LoadLevelo.LoadBoardToTxtAsset(numi);// load board map
        GlobalData.DUNGEON_MODE = 4;
        GlobalData.GameState = "CAMPAIGN";
        PrepareCampaign();
        // PrepareCampaign resets campaignPosi to 1, so this override for board 126 must come after
        // that call.
        if (numi == 126) GlobalData.campaignPosi = 2;
        Application.LoadLevel("DialogRPG");

    }
   /// <summary>
   /// Splits GlobalData.CampaignTXT on '~'. The fields are, in order: title, length, opening
   /// dialog, the dialog stored at index 10, and the first map. After those come (dialog, map)
   /// pairs and an optional closing dialog. Each map is saved under CampaignMap1, CampaignMap2 and
   /// so on. int.Parse throws if field 1 is not an integer.
   /// </summary>
   internal static void PrepareCampaign()
    {
         char[] delimiterChars = { '~' };
        GlobalData.campaignDialogs[0] = string.Empty;
        // Clears dialog slots 1 to 10 and level slots 0 to 9, and resets the position and length
        // before parsing.
        for (int i = 0; i < 10; i++)
        {
            GlobalData.campaignDialogs[i + 1] = string.Empty;
            GlobalData.campaignLevels[i] = string.Empty;
            GlobalData.campaignPosi = 1;
            GlobalData.campaignLenght = 2;
        }

        string[] fields = GlobalData.CampaignTXT.Split(delimiterChars);

        GlobalData.campaignTitle = fields[0];
        GlobalData.campaignLenght = int.Parse(fields[1]);
     
        GlobalData.campaignDialogs[0] = fields[2];
        GlobalData.campaignDialogs[10] = fields[3];
        GlobalData.campaignLevels[0] = fields[4];
        GlobalData.dungeonLayersTXT = GlobalData.campaignLevels[0];
        // SaveLevelToPrefs is called right after dungeonLayersTXT is set to the first map, so the
        // first map is stored as CampaignMap1 before it is parsed into the layer arrays.
        SaveLevel.SaveLevelToPrefs("CampaignMap1");
        LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer,
               LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
        int j = 0;
        // j always equals i, so step i reads fields 5 + 2i and 6 + 2i. For example, length 3 reads
        // fields 5 and 6 into dialog 1 and CampaignMap2, then fields 7 and 8 into dialog 2 and
        // CampaignMap3, ending with j = 2.
        for (int i = 0; i < GlobalData.campaignLenght - 1; i++)
        {
            GlobalData.campaignDialogs[1 + i] = fields[5 + i + j];
            GlobalData.campaignLevels[i + 1] = fields[6 + i + j];
            GlobalData.dungeonLayersTXT = GlobalData.campaignLevels[i + 1];
            SaveLevel.SaveLevelToPrefs("CampaignMap" + (i + 2));
            j++;

        }
        // Restores the first map as the working layer text, because the loop left the last map
        // there.
        GlobalData.dungeonLayersTXT = GlobalData.campaignLevels[0];

        // The optional closing dialog sits just after the last pair. For length 3 that is field 4
        // + 3 + 2 = 9, stored at campaignDialogs[3]. For length 1 it is field 5, stored at
        // campaignDialogs[1].
        if (fields.Length > 4 + GlobalData.campaignLenght + j)
        {
            GlobalData.campaignDialogs[GlobalData.campaignLenght] = fields[4 + GlobalData.campaignLenght + j];
        }
    }
}
