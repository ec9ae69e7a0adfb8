/*
 * Handles the in-game side of GameManager: it picks the player sprite for bought items, moves
 * between the result, search and main-menu panels, reloads level data, positions the camera, and
 * draws wall pieces. Camera methods turn a tile or pixel target into a camera corner snapped to
 * the 64-pixel grid. They store it in GlobalData.BasePosX/Y and hand it to a DOTween move tagged
 * "camera". Wall drawing reads LevelData.dataSpecialTilesLayer in 2x2 windows and picks one of 15
 * prefabs per wall type from which corners match. CreateFire writes fire into the level layers
 * first, then redraws the nearby windows into fireLayer, so the data must change before the
 * drawing. Menu handlers share state through GlobalData and the cantClick flag.
 */
using UnityEngine;
using DG.Tweening;

public partial class GameManager : MonoBehaviour {

    /// <summary>
    /// Turns the three buyItem flags into a sprite-name suffix: 1, 2 or 3 for a single item, 4 for
    /// items 1+2, 5 for 1+3, 6 for 2+3 and 7 for all three. The seven blocks test exclusive flag
    /// combinations, so at most one assignment runs. With no item bought, no block matches and the
    /// current sprite stays.
    /// </summary>
    private void ShowUpgradePlayer()
    {
        // The sprite is swapped by looking up an id by name in the tk2d sprite's collection and
        // assigning spriteId.
        tk2dSprite tk2d = player.GetComponent<tk2dSprite>();


        if (GlobalData.buyItem1 == true)
        {
            if (GlobalData.buyItem2 == false)
            {
                if (GlobalData.buyItem3 == false)
                {
                    // Name is "player" + class number + the sex field + suffix, e.g. class 2 with
                    // only item 1 bought gives "player2" + sex + "1".
                    int newID = tk2d.GetSpriteIdByName("player" + GlobalData.PLAYER_CLASSNUM + sex + "1");
                    tk2d.spriteId = newID;
                }
            }
        }
        if (GlobalData.buyItem1 == false)
        {
            if (GlobalData.buyItem2 == true)
            {
                if (GlobalData.buyItem3 == false)
                {
                    int newID = tk2d.GetSpriteIdByName("player" + GlobalData.PLAYER_CLASSNUM + sex + "2");
                    tk2d.spriteId = newID;
                }
            }
        }
        if (GlobalData.buyItem1 == false)
        {
            if (GlobalData.buyItem2 == false)
            {
                if (GlobalData.buyItem3 == true)
                {
                    int newID = tk2d.GetSpriteIdByName("player" + GlobalData.PLAYER_CLASSNUM + sex + "3");
                    tk2d.spriteId = newID;
                }
            }
        }
        if (GlobalData.buyItem1 == true)
        {
            if (GlobalData.buyItem2 == true)
            {
                if (GlobalData.buyItem3 == false)
                {
                    int newID = tk2d.GetSpriteIdByName("player" + GlobalData.PLAYER_CLASSNUM + sex + "4");
                    tk2d.spriteId = newID;
                }
            }
        }
        if (GlobalData.buyItem1 == true)
        {
            if (GlobalData.buyItem2 == false)
            {
                if (GlobalData.buyItem3 == true)
                {
                    int newID = tk2d.GetSpriteIdByName("player" + GlobalData.PLAYER_CLASSNUM + sex + "5");
                    tk2d.spriteId = newID;
                }
            }
        }
        if (GlobalData.buyItem1 == false)
        {
            if (GlobalData.buyItem2 == true)
            {
                if (GlobalData.buyItem3 == true)
                {
                    int newID = tk2d.GetSpriteIdByName("player" + GlobalData.PLAYER_CLASSNUM + sex + "6");
                    tk2d.spriteId = newID;
                }
            }
        }
        // All three flags set is the only case that gives suffix "7".
        if (GlobalData.buyItem1 == true)
        {
            if (GlobalData.buyItem2 == true)
            {
                if (GlobalData.buyItem3 == true)
                {
                    int newID = tk2d.GetSpriteIdByName("player" + GlobalData.PLAYER_CLASSNUM + sex + "7");
                    tk2d.spriteId = newID;
                }
            }
        }

    }

    /// <summary>
    /// Shows the message on the detected-button UI only while cantRun is false; otherwise the call
    /// does nothing.
    /// </summary>
    private void Tooltip(string message)
    {
        if (cantRun == false)
        {
            myUI.ShowDetectedButton(message);
        }
    }

    /// <summary>
    /// Replaces the rating panel with the online search panel under the "QuestionPlace" object. It
    /// also points the BACK button at gameM, so objects named "QuestionPlace" and "BACK" must exist
    /// when this runs.
    /// </summary>
    private void ToNewSearch()
    {
        // DestroyImmediate removes the rating panel at once rather than at the end of the frame.
        DestroyImmediate(GameObject.Find("QuestionRate"));
        GameObject myPlace = GameObject.Find("QuestionPlace");
        // The prefab is created at the placeholder's position, then parented and moved to a fixed
        // local offset.
        GameObject search = Instantiate(Resources.Load("Prefabs/Online/SearchOnlineManager") as GameObject, myPlace.transform.position, transform.rotation) as GameObject;
        search.transform.parent = myPlace.transform;
        // Local z of -4 sets this panel's depth relative to its parent; the main-menu variant uses
        // -10.
        search.transform.localPosition = new Vector3(-170, -133, -4);
        // Cancel finds this panel by the name "SearchUI" to destroy it, so both search variants
        // must keep this name.
        search.name = "SearchUI";
        GameObject BACK = GameObject.Find("BACK");
        // BACK now sends its message to gameM.
        BACK.GetComponent<tk2dButtonClassic>().targetObject = gameM;
    }

    /// <summary>
    /// Opens the search panel from the online main menu. It first blocks clicks and records a save
    /// point, so the current level can be returned to.
    /// </summary>
    private void ToNewSearchMenu()
    {
        cantClick = true;
        // Saves the point, then copies the current level text into savepointTXT and flags that a
        // puzzle save point exists.
        SaveLevel.SavePoint();
        GlobalData.savepointTXT = GlobalData.dungeonLayersTXT;
        GlobalData.ExistSavePointPUZZLE = true;
        // The online main menu is hidden before the search panel appears over the same area.
        mainMenuOnline.SetActive(false);
        GameObject myPlace = GameObject.Find("QuestionPlace");
        GameObject search = Instantiate(Resources.Load("Prefabs/Online/SearchOnlineManagerMenu") as GameObject, myPlace.transform.position, transform.rotation) as GameObject;
        search.transform.parent = myPlace.transform;
        // Deeper local z (-10) than the in-game variant (-4).
        search.transform.localPosition = new Vector3(-170, -133, -10);
        search.name = "SearchUI";
        GameObject BACK = GameObject.Find("BACK");
        BACK.GetComponent<tk2dButtonClassic>().targetObject = gameM;
    }

    /// <summary>
    /// Closes the search panel and rebuilds the end screen that was under it.
    /// </summary>
    private void Cancel()
    {
        GameObject go = GameObject.Find("SearchUI");
        DestroyImmediate(go);
        // A life of zero or less reloads the death screen; any positive life reloads the victory
        // screen.
        if (GlobalData.PLAYER_LIFE <= 0)
        {
            myUI.ReloadDeath();
        }
        else
        {
            myUI.ReloadVictory();
        }
    }

    /// <summary>
    /// Turns off the menu blur on the camera sprite, then returns through LoadPoint.
    /// </summary>
    private void CancelOnlineMenu()
    {
        camSprite.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;
        this.LoadPoint();
    }

    /// <summary>
    /// Closes whichever main menu belongs to the current GameMode and removes the blur. It then
    /// copies the settings controls into GlobalData, applies the volumes and saves the player prefs
    /// before clicks are allowed again.
    /// </summary>
    private void CancelMain()
    {
        GlobalData.questionAsk = false;
        mainMenuOn = false;
        // ONLINELEVELS and LISTLEVELS share the online menu and EDITOR has its own menu. Every
        // other mode, including NORMAL, falls back to the intro menu.
        if (GlobalData.GameMode == "ONLINELEVELS" || GlobalData.GameMode == "LISTLEVELS")
        {
            mainMenuOnline.SetActive(false);
        }
        else if (GlobalData.GameMode == "EDITOR")
        {
            mainMenuEditor.SetActive(false);
        }
        else
        {
            mainMenuIntro.SetActive(false);
        }
        camSprite.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;
        // Only element 0 of each slider and toggle array is read.
        GlobalData.SoundVolume = soundSlide[0].Value;
        GlobalData.MusicVolume = musicSlide[0].Value;

        // Each if/else pair stores the toggle's IsOn value in the matching GlobalData flag.
        if (cursoreffect[0].IsOn == true)
        {
            GlobalData.showCursorEffect = true;
        }
        else
        {
            GlobalData.showCursorEffect = false;
        }

        if (showfightdetails[0].IsOn == true)
        {
            GlobalData.showFightDetails = true;
        }
        else
        {
            GlobalData.showFightDetails = false;
        }
        if (cameraplayer[0].IsOn == true)
        {
            GlobalData.cameraPlayer = true;
        }
        else
        {
            GlobalData.cameraPlayer = false;
        }
        if (voiceover[0].IsOn == true)
        {
            GlobalData.voiceOver = true;
        }
        else
        {
            GlobalData.voiceOver = false;
        }
        // Volumes are pushed to the "Music" and "SFX" audio categories only after GlobalData holds
        // the new slider values.
        AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
        AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);
        // Saves the updated settings through SaveLevel.SavePlayerPrefs before clicks are
        // unblocked.
        SaveLevel.SavePlayerPrefs();
        cantClick = false;
    }

    /// <summary>
    /// Reloads the current level's layer arrays from the source that matches GlobalData.GameMode.
    /// For a mode not named here, only the final conversion runs, on whatever text dungeonLayersTXT
    /// already holds.
    /// </summary>
    public static void PrepReload()
    {
        
        if (GlobalData.GameMode == "NORMAL")
        {

            // NORMAL levels are loaded by GlobalData.levelToLoad through the txt-asset loader.
            LoadLevelo.LoadGameLevelToTxtAsset(GlobalData.levelToLoad);

        }
        if (GlobalData.GameMode == "EDITOR" || GlobalData.GameMode == "ONLINELEVELS")
        {
            // Editor and online levels are loaded by the same index through the prefs loader.
            LoadLevelo.LoadGameLevelToPrefs(GlobalData.levelToLoad);
          
        }
        if (GlobalData.GameMode == "LISTLEVELS")
        {

            // List mode takes the text directly from the first list in ListDungeonTXT, at index
            // ListLevelToLoad.
            GlobalData.dungeonLayersTXT = GlobalData.ListDungeonTXT[0][GlobalData.ListLevelToLoad];
        }
        // Parses dungeonLayersTXT into the four LevelData arrays: tiles, special tiles, random and
        // objects. Everything that reads these layers afterwards sees the reloaded level.
        LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
        GlobalData.questionAsk = false;

        
    }

    /// <summary>
    /// Sends the first toMoveNumbers steps of the stored path to goPlace, one step at a time.
    /// </summary>
    private void checkPath()
    {
        if (aPathX.Count != 0)
        {
            // The loop is bounded by toMoveNumbers, not by the list length, so both aPathX and
            // aPathY need at least that many entries.
            for (int i = 0; i < toMoveNumbers; i++)
            {

                goPlace(aPathX[i], aPathY[i]);
            }
        }
    }

    /// <summary>
    /// Computes the bottom-left camera position that frames tile (X, Y) for the current zoom state.
    /// It snaps that position up to the next multiple of 64, stores it in GlobalData.BasePosX/Y and
    /// tweens the camera there over smoothMove seconds. A zoomState other than -2..2 matches no
    /// branch and the camera stays put.
    /// </summary>
    private void CenterCamera(int X, int Y)
    {

        if (GlobalData.zoomState == 0)
        {
            // Zoom 0 takes the tile's pixel position minus half of the adjusted view size, minus
            // 32. For example, X=10 with ratioWidth 1024 gives 640 - 496 - 32 = 112.
            tomodX = (X * 64) - ((ratioWidth - 32f) / 2f) - 32;
            tomodY = (Y * 64) - ((TCAM.nativeResolutionHeight + 64f) / 2f) - 32;
            // CeilToInt rounds up to whole tiles: 112/64 = 1.75 becomes 2, giving 128. A negative
            // value such as -112 gives -1.75, rounds to -1 and becomes -64.
            tomodX = Mathf.CeilToInt(tomodX / 64) * 64;
            tomodY = Mathf.CeilToInt(tomodY / 64) * 64;
            // Shared base position; the same value also becomes the target for the tween at z
            // -500.
            GlobalData.BasePosX = tomodX;
            GlobalData.BasePosY = tomodY;
            newCamPosition = new Vector3(tomodX, tomodY, -500f);
            MoveToPosition(newCamPosition, smoothMove);
        }
        else if (GlobalData.zoomState == 1)
        {
            // Zoom 1 scales the half-view offset by 1.5 and trims 64 from the width instead of 32.
            tomodX = (X * 64) - ((ratioWidth - 64f) / 2f) * 1.5f - 32;
            tomodY = (Y * 64) - ((TCAM.nativeResolutionHeight + 64f) / 2f) * 1.5f - 32;
            tomodX = Mathf.CeilToInt(tomodX / 64) * 64;
            tomodY = Mathf.CeilToInt(tomodY / 64) * 64;
            GlobalData.BasePosX = tomodX;
            GlobalData.BasePosY = tomodY;
            newCamPosition = new Vector3(tomodX, tomodY, -500f);
            MoveToPosition(newCamPosition, smoothMove);
        }
        else if (GlobalData.zoomState == 2)
        {
            // Zoom 2 subtracts the full adjusted width and height without halving them.
            tomodX = (X * 64) - ((ratioWidth - 96)) - 32;
            tomodY = (Y * 64) - ((TCAM.nativeResolutionHeight + 64)) - 32;
            tomodX = Mathf.CeilToInt(tomodX / 64) * 64;
            tomodY = Mathf.CeilToInt(tomodY / 64) * 64;
            GlobalData.BasePosX = tomodX;
            GlobalData.BasePosY = tomodY;
            newCamPosition = new Vector3(tomodX, tomodY, -500f);
            MoveToPosition(newCamPosition, smoothMove);
        }
        else if (GlobalData.zoomState == -1)
        {
            // Zoom -1 uses a quarter of the adjusted view size, scaled by 1.5.
            tomodX = (X * 64) - ((ratioWidth - 32f) / 4f) * 1.5f - 32;
            tomodY = (Y * 64) - ((TCAM.nativeResolutionHeight + 64f) / 4f) * 1.5f - 32;
            tomodX = Mathf.CeilToInt(tomodX / 64) * 64;
            tomodY = Mathf.CeilToInt(tomodY / 64) * 64;
            GlobalData.BasePosX = tomodX;
            GlobalData.BasePosY = tomodY;
            newCamPosition = new Vector3(tomodX, tomodY, -500f);
            MoveToPosition(newCamPosition, smoothMove);
        }
        else if (GlobalData.zoomState == -2)
        {
            // Zoom -2 uses a quarter of the adjusted view size, unscaled.
            tomodX = (X * 64) - ((ratioWidth - 32f) / 4f) - 32;
            tomodY = (Y * 64) - ((TCAM.nativeResolutionHeight + 64f) / 4f) - 32;
            tomodX = Mathf.CeilToInt(tomodX / 64) * 64;
            tomodY = Mathf.CeilToInt(tomodY / 64) * 64;
            GlobalData.BasePosX = tomodX;
            GlobalData.BasePosY = tomodY;
            newCamPosition = new Vector3(tomodX, tomodY, -500f);
            MoveToPosition(newCamPosition, smoothMove);
        }

    }

    /// <summary>
    /// Same framing and snapping as CenterCamera, but the target is already in pixels (newDest.x,
    /// newDest.y), so it is not multiplied by 64. The tween duration comes from smoothMove.
    /// </summary>
    private void MoveCamera(Vector3 newDest, float time)
    {

        if (GlobalData.zoomState == 0)
        {
            // For example, at zoom 0 a target x of 640 gives the same 112 before snapping as tile
            // 10 does in CenterCamera.
            tomodX = (newDest.x) - ((ratioWidth - 32f) / 2f) - 32;
            tomodY = (newDest.y) - ((TCAM.nativeResolutionHeight + 64f) / 2f) - 32;
            tomodX = Mathf.CeilToInt(tomodX / 64) * 64;
            tomodY = Mathf.CeilToInt(tomodY / 64) * 64;
            GlobalData.BasePosX = tomodX;
            GlobalData.BasePosY = tomodY;
            newCamPosition = new Vector3(tomodX, tomodY, -500f);
            MoveToPosition(newCamPosition, smoothMove);
        }
        else if (GlobalData.zoomState == 1)
        {
            tomodX = (newDest.x) - ((ratioWidth - 64f) / 2f) * 1.5f - 32;
            tomodY = (newDest.y) - ((TCAM.nativeResolutionHeight + 64f) / 2f) * 1.5f - 32;
            tomodX = Mathf.CeilToInt(tomodX / 64) * 64;
            tomodY = Mathf.CeilToInt(tomodY / 64) * 64;
            GlobalData.BasePosX = tomodX;
            GlobalData.BasePosY = tomodY;
            newCamPosition = new Vector3(tomodX, tomodY, -500f);
            MoveToPosition(newCamPosition, smoothMove);
        }
        else if (GlobalData.zoomState == 2)
        {
            tomodX = (newDest.x) - ((ratioWidth - 96)) - 32;
            tomodY = (newDest.y) - ((TCAM.nativeResolutionHeight + 64)) - 32;
            tomodX = Mathf.CeilToInt(tomodX / 64) * 64;
            tomodY = Mathf.CeilToInt(tomodY / 64) * 64;
            GlobalData.BasePosX = tomodX;
            GlobalData.BasePosY = tomodY;
            newCamPosition = new Vector3(tomodX, tomodY, -500f);
            MoveToPosition(newCamPosition, smoothMove);
        }
        else if (GlobalData.zoomState == -1)
        {
            tomodX = (newDest.x) - ((ratioWidth - 32f) / 4f) * 1.5f - 32;
            tomodY = (newDest.y) - ((TCAM.nativeResolutionHeight + 64f) / 4f) * 1.5f - 32;
            tomodX = Mathf.CeilToInt(tomodX / 64) * 64;
            tomodY = Mathf.CeilToInt(tomodY / 64) * 64;
            GlobalData.BasePosX = tomodX;
            GlobalData.BasePosY = tomodY;
            newCamPosition = new Vector3(tomodX, tomodY, -500f);
            MoveToPosition(newCamPosition, smoothMove);
        }
        else if (GlobalData.zoomState == -2)
        {
            tomodX = (newDest.x) - ((ratioWidth - 32f) / 4f) - 32;
            tomodY = (newDest.y) - ((TCAM.nativeResolutionHeight + 64f) / 4f) - 32;
            tomodX = Mathf.CeilToInt(tomodX / 64) * 64;
            tomodY = Mathf.CeilToInt(tomodY / 64) * 64;
            GlobalData.BasePosX = tomodX;
            GlobalData.BasePosY = tomodY;
            newCamPosition = new Vector3(tomodX, tomodY, -500f);
            MoveToPosition(newCamPosition, smoothMove);
        }
    }

    /// <summary>
    /// Leaves the current scene for the "Editor" scene. Before the switch it resets the question
    /// and move flags, sets the ratio to 64 and shows the loading text.
    /// </summary>
    private void ToEditor()
    {
        AudioController.Play("Click");
        GlobalData.ReloadTested = true;
        // ChangeRatio(64) runs before the scene load.
        ChangeRatio(64);
        GlobalData.questionAsk = false;
        GlobalData.moveState = false;
        LoadingTXT.SetActive(true);
        // Application.LoadLevel loads the scene by its name, "Editor".
        Application.LoadLevel("Editor");
    }

    /// <summary>
    /// Draws the wall pieces for the four 2x2 windows that contain cell (valueX, valueY), one piece
    /// per window with a matching corner. Each piece is stored in fireLayer at the window's
    /// bottom-left cell. Reads cells valueX-1..valueX+1 and valueY-1..valueY+1, so the cell must
    /// not lie on the array's outer edge.
    /// </summary>
    private void DrawQuadWalls(int valueX, int valueY, int valueWall)
    {

        // Wall type 1, and any type other than 2 or 3, uses the prefab run starting at index 15
        // with no offset.
        int valueToCheck = 15;
        int extraX = 0;
        int extraY = 0;

        bool one = true;
        bool two = true;
        bool three = true;
        bool four = true;
        if (valueWall == 1)
        {
            valueToCheck = 15;
        }
        else if (valueWall == 2)
        {
            // Type 2 uses the run at 30, and type 3 the run at 45. Their pieces are nudged right
            // and down by 2 and 4 pixels.
            valueToCheck = 30;
            extraX = 2;
            extraY = -2;
        }
        else if (valueWall == 3)
        {
            valueToCheck = 45;
            extraX = 4;
            extraY = -4;
        }

        // Window origins run from valueX-1 to valueX and valueY-1 to valueY, which gives exactly
        // four windows.
        for (int X = valueX - 1; X < valueX + 1; X++)
        {
            for (int Y = valueY - 1; Y < valueY + 1; Y++)
            {
                // one, two, three and four mark whether corners (X,Y), (X+1,Y), (X,Y+1) and
                // (X+1,Y+1) hold this wall value; each is reassigned for every window.
                if (LevelData.dataSpecialTilesLayer[X, Y] == valueWall)
                {
                    one = true;
                }
                else
                {
                    one = false;
                }
                if (LevelData.dataSpecialTilesLayer[X + 1, Y] == valueWall)
                {
                    two = true;
                }
                else
                {
                    two = false;
                }
                if (LevelData.dataSpecialTilesLayer[X, Y + 1] == valueWall)
                {
                    three = true;
                }
                else
                {
                    three = false;
                }
                if (LevelData.dataSpecialTilesLayer[X + 1, Y + 1] == valueWall)
                {
                    four = true;
                }
                else
                {
                    four = false;
                }

                // The nested tests cover all 16 corner combinations; 15 of them instantiate the
                // prefab at valueToCheck plus an offset from 0 to 14. The empty window draws
                // nothing. This mapping matches the wallPieceOffset table that DrawWallPiece uses.
                if (one == true)
                {

                    if (two == false)
                    {
                        if (three == true)
                        {
                            if (four == true)
                            {
                                // Corners one, three and four match, so the offset is 4; for wall
                                // type 2 this is prefab 34.
                                fireLayer[X, Y] = Instantiate(LevelData.levelPrefabs[valueToCheck + 4], transform.position, transform.rotation) as GameObject;
                                fireLayer[X, Y].name = "wall" + valueWall + "_" + X + "_" + Y;
                                // Type 3 pieces sit at fixed depth 99; the other types take their
                                // depth from calcZ1 for the window's cell.
                                if (valueWall == 3)
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, 99);
                                }
                                else
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, GlobalData.calcZ1(X, Y));
                                }

                                fireLayer[X, Y].tag = "tile";
                            }
                            else
                            {
                                fireLayer[X, Y] = Instantiate(LevelData.levelPrefabs[valueToCheck + 8], transform.position, transform.rotation) as GameObject;
                                fireLayer[X, Y].name = "wall" + valueWall + "_" + X + "_" + Y;
                                if (valueWall == 3)
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, 99);
                                }
                                else
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, GlobalData.calcZ1(X, Y));
                                }

                                fireLayer[X, Y].tag = "tile";
                            }
                        }
                        else
                        {
                            if (four == true)
                            {


                                fireLayer[X, Y] = Instantiate(LevelData.levelPrefabs[valueToCheck + 12], transform.position, transform.rotation) as GameObject;
                                fireLayer[X, Y].name = "wall" + valueWall + "_" + X + "_" + Y;
                                if (valueWall == 3)
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, 99);
                                }
                                else
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, GlobalData.calcZ1(X, Y));
                                }

                                fireLayer[X, Y].tag = "tile";

                            }
                            else
                            {
                                fireLayer[X, Y] = Instantiate(LevelData.levelPrefabs[valueToCheck + 3], transform.position, transform.rotation) as GameObject;
                                fireLayer[X, Y].name = "wall" + valueWall + "_" + X + "_" + Y;
                                if (valueWall == 3)
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, 99);
                                }
                                else
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, GlobalData.calcZ1(X, Y));
                                }

                                fireLayer[X, Y].tag = "tile";


                            }
                        }


                    }
                    else
                    {
                        if (three == false)
                        {
                            if (four == false)
                            {

                                fireLayer[X, Y] = Instantiate(LevelData.levelPrefabs[valueToCheck + 11], transform.position, transform.rotation) as GameObject;
                                fireLayer[X, Y].name = "wall" + valueWall + "_" + X + "_" + Y;
                                if (valueWall == 3)
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, 99);
                                }
                                else
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, GlobalData.calcZ1(X, Y));
                                }

                                fireLayer[X, Y].tag = "tile";

                            }
                            else
                            {
                                fireLayer[X, Y] = Instantiate(LevelData.levelPrefabs[valueToCheck + 6], transform.position, transform.rotation) as GameObject;
                                fireLayer[X, Y].name = "wall" + valueWall + "_" + X + "_" + Y;
                                if (valueWall == 3)
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, 99);
                                }
                                else
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, GlobalData.calcZ1(X, Y));
                                }

                                fireLayer[X, Y].tag = "tile";


                            }
                        }

                        else
                        {

                            if (four == true)
                            {
                                fireLayer[X, Y] = Instantiate(LevelData.levelPrefabs[valueToCheck + 14], transform.position, transform.rotation) as GameObject;
                                fireLayer[X, Y].name = "wall" + valueWall + "_" + X + "_" + Y;
                                if (valueWall == 3)
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, 99);
                                }
                                else
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, GlobalData.calcZ1(X, Y));
                                }

                                fireLayer[X, Y].tag = "tile";

                            }
                            else
                            {
                                fireLayer[X, Y] = Instantiate(LevelData.levelPrefabs[valueToCheck + 7], transform.position, transform.rotation) as GameObject;
                                fireLayer[X, Y].name = "wall" + valueWall + "_" + X + "_" + Y;
                                if (valueWall == 3)
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, 99);
                                }
                                else
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, GlobalData.calcZ1(X, Y));
                                }

                                fireLayer[X, Y].tag = "tile";


                            }
                        }

                    }
                }
                else
                {
                    if (two == true)
                    {
                        if (three == false)
                        {
                            if (four == false)
                            {
                                // Only corner two matches, so the offset is 0, the first prefab of
                                // the run.
                                fireLayer[X, Y] = Instantiate(LevelData.levelPrefabs[valueToCheck], transform.position, transform.rotation) as GameObject;
                                fireLayer[X, Y].name = "wall" + valueWall + "_" + X + "_" + Y;
                                if (valueWall == 3)
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, 99);
                                }
                                else
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, GlobalData.calcZ1(X, Y));
                                }

                                fireLayer[X, Y].tag = "tile";

                            }
                            else
                            {
                                fireLayer[X, Y] = Instantiate(LevelData.levelPrefabs[valueToCheck + 10], transform.position, transform.rotation) as GameObject;
                                fireLayer[X, Y].name = "wall" + valueWall + "_" + X + "_" + Y;
                                if (valueWall == 3)
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, 99);
                                }
                                else
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, GlobalData.calcZ1(X, Y));
                                }

                                fireLayer[X, Y].tag = "tile";


                            }
                        }
                        else
                        {

                            if (four == true)
                            {
                                fireLayer[X, Y] = Instantiate(LevelData.levelPrefabs[valueToCheck + 5], transform.position, transform.rotation) as GameObject;
                                fireLayer[X, Y].name = "wall" + valueWall + "_" + X + "_" + Y;
                                if (valueWall == 3)
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, 99);
                                }
                                else
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, GlobalData.calcZ1(X, Y));
                                }

                                fireLayer[X, Y].tag = "tile";

                            }
                            else
                            {
                                fireLayer[X, Y] = Instantiate(LevelData.levelPrefabs[valueToCheck + 13], transform.position, transform.rotation) as GameObject;
                                fireLayer[X, Y].name = "wall" + valueWall + "_" + X + "_" + Y;
                                if (valueWall == 3)
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, 99);
                                }
                                else
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, GlobalData.calcZ1(X, Y));
                                }

                                fireLayer[X, Y].tag = "tile";


                            }
                        }
                    }
                    else
                    {

                        if (three == true)
                        {
                            if (four == false)
                            {
                                fireLayer[X, Y] = Instantiate(LevelData.levelPrefabs[valueToCheck + 2], transform.position, transform.rotation) as GameObject;
                                fireLayer[X, Y].name = "wall" + valueWall + "_" + X + "_" + Y;
                                if (valueWall == 3)
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, 99);
                                }
                                else
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, GlobalData.calcZ1(X, Y));
                                }

                                fireLayer[X, Y].tag = "tile";


                            }
                            else
                            {
                                fireLayer[X, Y] = Instantiate(LevelData.levelPrefabs[valueToCheck + 9], transform.position, transform.rotation) as GameObject;
                                fireLayer[X, Y].name = "wall" + valueWall + "_" + X + "_" + Y;
                                if (valueWall == 3)
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, 99);
                                }
                                else
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, GlobalData.calcZ1(X, Y));
                                }

                                fireLayer[X, Y].tag = "tile";


                            }
                        }
                        else
                        {

                            if (four == true)
                            {
                                // Only corner four matches, so the offset is 1; when no corner
                                // matches, nothing is created and fireLayer[X, Y] keeps its
                                // previous value.
                                fireLayer[X, Y] = Instantiate(LevelData.levelPrefabs[valueToCheck + 1], transform.position, transform.rotation) as GameObject;
                                fireLayer[X, Y].name = "wall" + valueWall + "_" + X + "_" + Y;
                                if (valueWall == 3)
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, 99);
                                }
                                else
                                {
                                    fireLayer[X, Y].transform.position = new Vector3((X * 64) + 32 + extraX, (Y * 64) + 32 + extraY, GlobalData.calcZ1(X, Y));
                                }

                                fireLayer[X, Y].tag = "tile";

                            }
                        }


                    }
                }




            }
        }
    }
















    /// <summary>
    /// Starts a camera-sprite move over the given seconds without blocking input. It is tagged
    /// "camera" so a DOTween.Complete call on that id can finish it.
    /// </summary>
    private void MoveToPosition(Vector3 newPosition, float time)
    {
        // The third DOMove argument turns on snapping, so the camera is moved in whole units.
        camSprite.transform.DOMove(newPosition, time, true).SetId("camera");
    }

    /// <summary>
    /// Blocks key input until the camera tween ends; finiMoveCam2 releases it.
    /// </summary>
    private void MoveToPosition2(Vector3 newPosition, float time)
    {
        cantHitKey = true;
        // Uses the same "camera" id as MoveToPosition, and finiMoveCam2 is registered as the
        // completion callback.
        camSprite.transform.DOMove(newPosition, time, true).SetId("camera").OnComplete(finiMoveCam2);
    }

    /// <summary>
    /// Runs when a MoveToPosition2 tween completes: it unblocks keys and finishes any other camera
    /// tweens.
    /// </summary>
    private void finiMoveCam2()
    {
        cantHitKey = false;
        // Jumps every tween tagged "camera" to its end value; false means their own callbacks are
        // not fired.
        DOTween.Complete("camera", false);
    }

    // Offsets into a wall type's run of 15 prefabs, indexed by the matching corners of the 2x2
    // window (bit 1 = (x,y), 2 = (x+1,y), 4 = (x,y+1), 8 = (x+1,y+1)), as in DrawQuadWalls.
    static readonly int[] wallPieceOffset = { -1, 3, 0, 11, 2, 8, 13, 7, 1, 12, 10, 6, 9, 4, 5, 14 };

    /// <summary>
    /// One wall piece for the 2x2 window at (x, y) of the special tiles equal to valueWall.
    /// </summary>
    private GameObject DrawWallPiece(int x, int y, int valueWall)
    {
        // Builds a 4-bit corner mask: 1 = (x,y), 2 = (x+1,y), 4 = (x,y+1), 8 = (x+1,y+1). For
        // example, corners (x,y) and (x,y+1) give 5.
        int pattern = 0;
        if (LevelData.dataSpecialTilesLayer[x, y] == valueWall) pattern |= 1;
        if (LevelData.dataSpecialTilesLayer[x + 1, y] == valueWall) pattern |= 2;
        if (LevelData.dataSpecialTilesLayer[x, y + 1] == valueWall) pattern |= 4;
        if (LevelData.dataSpecialTilesLayer[x + 1, y + 1] == valueWall) pattern |= 8;
        // No matching corner means no piece, and null is returned, so the -1 at index 0 of
        // wallPieceOffset is never used.
        if (pattern == 0) return null;

        // Start of the wall type's 15-prefab run, chosen as in DrawQuadWalls; types other than 2
        // or 3 fall back to the run at 15.
        int first = valueWall == 2 ? 30 : valueWall == 3 ? 45 : 15;
        int extra = valueWall == 2 ? 2 : valueWall == 3 ? 4 : 0;
        // For example, type 2 with mask 3 uses prefab 30 + 11 = 41.
        GameObject piece = Instantiate(LevelData.levelPrefabs[first + wallPieceOffset[pattern]], transform.position, transform.rotation) as GameObject;
        piece.name = "wall" + valueWall + "_" + x + "_" + y;
        // Same depth rule as DrawQuadWalls: 99 for type 3, otherwise calcZ1.
        float z = valueWall == 3 ? 99 : GlobalData.calcZ1(x, y);
        // Pieces are centred on the window's bottom-left cell, then shifted +extra in x and -extra
        // in y; for type 3 the shift is (+4, -4).
        piece.transform.position = new Vector3(x * 64 + 32 + extra, y * 64 + 32 - extra, z);
        piece.tag = "tile";
        return piece;
    }

    /// <summary>
    /// Draws one window's piece without storing it, so stopFire and CreateFire cannot find it in
    /// fireLayer.
    /// </summary>
    private void DrawWalls(int x, int y, int valueWall)
    {
        // The returned piece, or null, is discarded.
        DrawWallPiece(x, y, valueWall);
    }

    /// <summary>
    /// As DrawWalls, but the piece is kept in fireLayer, where stopFire destroys it.
    /// </summary>
    private void DrawFireWalls(int x, int y, int valueWall)
    {
        // The piece is built from the current special-tiles layer, so that layer must be updated
        // before this call.
        GameObject piece = DrawWallPiece(x, y, valueWall);
        // A window with no matching corner leaves the fireLayer entry as it was.
        if (piece != null) fireLayer[x, y] = piece;
    }

    /// <summary>
    /// Item 33: the floor around the cell catches fire (special tile 2, a "WALL-2-0-0" that sets
    /// the hero alight when stepped on), drawn as a reload draws it, and the hero burns.
    /// </summary>
    private void CreateFire(int x, int y)
    {
        // Converts the 3x3 block centred on (x, y) into fire cells where allowed.
        for (int i = x - 1; i <= x + 1; i++)
        {
            for (int j = y - 1; j <= y + 1; j++)
            {
                // Skips the outer ring of the map: only columns 1..COLUMNS-2 and rows 1..ROWS-2
                // can catch fire.
                if (i < 1 || j < 1 || i > GlobalData.COLUMNS - 2 || j > GlobalData.ROWS - 2) continue;
                // A cell is skipped when its dataTilesLayer entry is true or its object entry is
                // anything but "0-0-0-1".
                if (LevelData.dataTilesLayer[i, j] || LevelData.dataObjectsLayer[i, j] != "0-0-0-1") continue;
                // Each converted cell gets special value 2 and the fire object string, and is
                // marked in world with true.
                LevelData.dataSpecialTilesLayer[i, j] = 2;
                LevelData.dataObjectsLayer[i, j] = "WALL-2-0-0";
                world.MarkPosition(new Point3D(i, j, 0), true);
            }
        }
        // The centre cell always becomes special value 2, even when the checks above skipped it,
        // so its own windows still draw fire.
        LevelData.dataSpecialTilesLayer[x, y] = 2;
        // Window origins x-2..x+1 and y-2..y+1 are every window that touches the 3x3 block. They
        // are clamped to 0 and to COLUMNS-2/ROWS-2 so that (i+1, j+1) stays inside the arrays. For
        // example, x=5 redraws origins 3..6.
        for (int i = Mathf.Max(x - 2, 0); i <= Mathf.Min(x + 1, GlobalData.COLUMNS - 2); i++)
        {
            for (int j = Mathf.Max(y - 2, 0); j <= Mathf.Min(y + 1, GlobalData.ROWS - 2); j++)
            {
                // Removes the old piece before the redraw, so fire pieces do not pile up in the
                // same window.
                Destroy(fireLayer[i, j]);
                DrawFireWalls(i, j, 2);
            }
        }
        // The hero is set alight only after the data layers and wall pieces have been updated.
        putOnFirePlayer();
    }
}
