// Job 15, the level editor (EditorManager), the level text of LevelData over the shipped levels, and
// the Thumbnail preview (job 16).
using System.Collections.Generic;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LevelTests : PlayTest
    {
        /// <summary>
        /// Throws when no object of that name is found.
        /// </summary>
        static int Sprite(string name) { return GameObject.Find(name).GetComponent<tk2dSprite>().spriteId; }

        /// <summary>
        /// Scans Engine.Objects() by name and returns false instead of throwing when the object is
        /// absent.
        /// </summary>
        static bool Has(string name) { return Engine.Objects().Any(g => g.name == name); }

        /// <summary>
        /// Writes the four LevelData layers back to level text. Comparing this with loaded text
        /// checks that Parse and ConvertLevelToText are inverses.
        /// </summary>
        static string ArraysText()
        {
            return LevelData.ConvertLevelToText(LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
        }

        /// <summary>
        /// Fills the same four layer arrays, and the header globals, from a level text.
        /// </summary>
        static void Parse(string text)
        {
            LevelData.ConvertStringToLevelArrays(text, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
        }

        // ---- Job 15: the editor ----

        [Fact]
        public void EditorPicksBrushesAndGoReloadSavesTheLevelAsTestAndReloadsIt()
        {
            // Without a data path, the session gets a fresh empty folder.
            Session s = Play.Start();
            s.RunScript("wait 2.2", "send GoEditor", "wait 0.2");
            Assert.Equal("Editor", s.Scene);
            // A new level, the camera centred on its middle cell (8, 6) in 64-pixel steps.
            Assert.Equal(16, GlobalData.COLUMNS);
            Assert.Equal(new Vector3(-128, 128, -10), GameObject.Find("TCAM").transform.position);

            // Brush 2 of the 1x1 row lights with sprite 72, every other brush shows 97, and a
            // PaperWall preview clone appears.
            s.Run("send DrawTile1 2");
            Assert.Equal(new[] { 97, 72, 97, 97, 97, 97, 97, 97 },
                new[] { "tile1", "tile2", "tile3", "tile4", "bigtile1", "bigtile2", "bigtile3", "bigtile4" }.Select(Sprite));
            Assert.True(Has("tileselected1PaperWall(Clone)"));

            // The 4x4 brush takes over: the 1x1 row goes dark and the preview is the 4x4 fire wall.
            s.Run("send DrawTile4 3");
            Assert.Equal(new[] { 97, 97, 97, 97, 97, 97, 72, 97 },
                new[] { "tile1", "tile2", "tile3", "tile4", "bigtile1", "bigtile2", "bigtile3", "bigtile4" }.Select(Sprite));
            Assert.False(Has("tileselected1PaperWall(Clone)"));
            Assert.True(Has("tileselected4PaperFireWall(Clone)"));

            // What painting would put in the arrays: a wall and a level-5 mob.
            LevelData.dataTilesLayer[0, 0] = true;
            // Writing the arrays directly stands in for painting. GoReload must save exactly these
            // two cells.
            LevelData.dataObjectsLayer[3, 4] = "MOB-2-5-1";
            // Split gives one more piece than there are matches. A count one higher after the
            // reload means exactly one new Editor load.
            int loads = s.Output.Split("Scene: Editor").Length;
            s.Run("send GoReload");
            s.Run("wait 0.1");
            Assert.Equal("Editor", s.Scene);
            Assert.Equal(loads + 1, s.Output.Split("Scene: Editor").Length);

            // Reads the saved TEST level back as '$' text. The first nine fields are the header in
            // the order compared against the globals in the shipped-levels test.
            LoadLevelo.LoadGameLevelToPrefs("TEST");
            string[] f = GlobalData.dungeonLayersTXT.Split('$');
            Assert.Equal(18, f.Length);
            Assert.Equal(new[] { "TEST", "0", "1", "1", "TEST LEVEL", "1", "5", "0", "1" }, f.Take(9));
            // The first tiles value is 1 because cell [0,0] was set to a wall.
            Assert.StartsWith("1,0,", f[14]);
            // The objects field groups cells by ';' on the second index and by ',' on the first.
            // Element [4] then [3] is therefore cell [3,4].
            Assert.Equal("MOB-2-5-1", f[17].Split(';')[4].Split(',')[3]);
            // The reloaded editor holds that level, and the camera is back where it was.
            Assert.True(LevelData.dataTilesLayer[0, 0]);
            Assert.Equal("MOB-2-5-1", LevelData.dataObjectsLayer[3, 4]);
            // The reloaded arrays write back exactly the saved text.
            Assert.Equal(GlobalData.dungeonLayersTXT, ArraysText());
            Assert.Equal(new Vector3(-128, 128, -10), GameObject.Find("TCAM").transform.position);

            // Leaving for the main menu must not leave a question pending.
            s.Run("send ToMain");
            s.Run("wait 0.1");
            Assert.Equal("Intro", s.Scene);
            Assert.False(GlobalData.questionAsk);
        }

        [Fact]
        public void TheEditorOpensCentredAfterAPuzzleLevel()
        {
            string data = Play.NewData();
            Play.Start(data);
            // Progress that lets GoPuzzle start, so a puzzle board runs before the editor opens.
            ES2.Save(new[] { 1, 4, 1, 1, 0 }, "Guest.txt?savelocation=file&tag=levelreached");
            Session s = Play.Start(data);
            s.RunScript("wait 2.2", "send GoPuzzle", "wait 1.2", "send ToMainMenu", "wait 0.5", "send GoEditor", "wait 0.2");
            Assert.Equal("Editor", s.Scene);
            // The puzzle board's camera must not carry over: the editor still opens at the same
            // centred position.
            Assert.Equal(new Vector3(-128, 128, -10), GameObject.Find("TCAM").transform.position);
        }

        // ---- The level text over the shipped levels ----

        static List<KeyValuePair<string, string>> ShippedLevels()
        {
            List<KeyValuePair<string, string>> levels = new List<KeyValuePair<string, string>>();
            foreach (int mode in new[] { 1, 2 })
                foreach (string name in new[] { "Level 1", "Level 2" })
                {
                    // DUNGEON_MODE chooses which folder LoadGameLevelToTxtAsset reads (1: Levels,
                    // 2: LevelsRPG), and the key records that folder.
                    GlobalData.DUNGEON_MODE = mode;
                    LoadLevelo.LoadGameLevelToTxtAsset(name);
                    levels.Add(new KeyValuePair<string, string>((mode == 1 ? "Levels/" : "LevelsRPG/") + name, GlobalData.dungeonLayersTXT));
                }
            // Campaign texts: title~count~intro~end~level1~dialog1~level2~..., the levels at 4, 6, ...
            LoadLevelo.LoadOfficialCampaignToTxtAsset("Campaign1");
            // Saved before LoadBoardToTxtAsset, which overwrites CampaignTXT with board 1's dialog
            // text.
            string campaign = GlobalData.CampaignTXT;
            LoadLevelo.LoadBoardToTxtAsset(1);
            foreach (KeyValuePair<string, string> c in new[] { new KeyValuePair<string, string>("Campaign1", campaign), new KeyValuePair<string, string>("Dialog1", GlobalData.CampaignTXT) })
            {
                string[] parts = c.Value.Split('~');
                // Maps sit at even indices from 4 onward. Key number i/2 - 1 turns index 4 into
                // map 1 and 6 into map 2.
                for (int i = 4; i < parts.Length; i += 2)
                    levels.Add(new KeyValuePair<string, string>(c.Key + " map " + (i / 2 - 1), parts[i]));
            }
            return levels;
        }

        [Fact]
        public void EachShippedLevelParsesIntoItsHeaderAndWritesBackTheSameText()
        {
            Play.Start();
            List<KeyValuePair<string, string>> levels = ShippedLevels();
            // Four level files plus the maps taken from the two campaign texts.
            Assert.Equal(8, levels.Count);
            foreach (KeyValuePair<string, string> level in levels)
            {
                string[] f = level.Value.Split('$');
                // The level key is the failure message, so a failing assertion names the level.
                Assert.True(f.Length == 18, level.Key);
                Parse(level.Value);

                Assert.Equal(f[0], GlobalData.DUNGEON_NAME);
                Assert.Equal(f[4], GlobalData.DUNGEON_COMMENT);
                // Header fields 1-3 and 5-8 are compared as text, so numeric globals are
                // stringified with "" + v.
                Assert.Equal(new[] { f[1], f[2], f[3], f[5], f[6], f[7], f[8] },
                    new[] { GlobalData.MAP_TYPE, GlobalData.DUNGEON_SIZE, GlobalData.DUNGEON_TYPE, GlobalData.DUNGEON_STARTLEVEL,
                        GlobalData.BOSSLEVEL, GlobalData.DRAGON, GlobalData.DUNGEON_ZONE }.Select(v => "" + v));
                // Field 9 is the NPC content joined by '@'.
                Assert.Equal(f[9], string.Join("@", GlobalData.npc1Content));
                Assert.Equal(16, GlobalData.COLUMNS);
                Assert.Equal(12, GlobalData.ROWS);
                // A byte-exact write-back, which also proves the layer fields survive parsing.
                Assert.True(level.Value == ArraysText(), level.Key);
            }
            // The puzzle levels are MAP_TYPE 0, the board-game ones 1.
            Assert.Equal(new[] { "0", "0", "1", "1" }, levels.Take(4).Select(l => l.Value.Split('$')[1]));
        }

        // ---- Job 16: Thumbnail ----

        [Fact]
        public void ThumbnailDrawsOnePixelPerCellOfTheLevel()
        {
            Session s = Play.Start();
            s.Run("wait 2.2");
            // Loads and parses puzzle Level 1, so the layers the Thumbnail reads are filled.
            GlobalData.DUNGEON_MODE = 1;
            LoadLevelo.LoadGameLevelToTxtAsset("Level 1");
            Parse(GlobalData.dungeonLayersTXT);

            GameObject card = new GameObject("Card");
            Renderer renderer = card.AddComponent<MeshRenderer>();
            // Added at run time. The one-second wait lets it draw and assign its texture.
            card.AddComponent<Thumbnail>();
            s.Run("wait 1");

            Texture2D shot = (Texture2D)renderer.material.mainTexture;
            // The texture is 64x48, but the loop reads only the lower-left 16x12 pixels, one per
            // cell.
            Assert.Equal(64, shot.width);
            Assert.Equal(48, shot.height);
            int mobs = 0, items = 0;
            for (int x = 0; x < 16; x++)
                for (int y = 0; y < 12; y++)
                {
                    // The object kind is the text before the first '-', such as "MOB" from
                    // "MOB-2-5-1".
                    string kind = LevelData.dataObjectsLayer[x, y].Split('-')[0];
                    // The priority is wall (grey) over mob (red) over item (blue), with white
                    // otherwise. A wall hides any object under it.
                    Color want = LevelData.dataTilesLayer[x, y] ? Color.grey : kind == "MOB" ? Color.red : kind == "ITEM" ? Color.blue : Color.white;
                    if (!LevelData.dataTilesLayer[x, y] && kind == "MOB") mobs++;
                    if (!LevelData.dataTilesLayer[x, y] && kind == "ITEM") items++;
                    Assert.Equal(want, shot.GetPixel(x, y));
                }
            // Proves the level has at least one uncovered mob and item, so the red and blue cases
            // were exercised.
            Assert.True(mobs > 0 && items > 0);
            Assert.Equal(Color.grey, shot.GetPixel(0, 0));
        }
    }
}
