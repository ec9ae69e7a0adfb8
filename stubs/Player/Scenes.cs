// The player's scene table: what each scene of the game holds (own code, written from the game's scripts).
using System;
using System.Collections.Generic;

namespace Player
{
    /// <summary>One scene: the game scripts on its root object, and the objects those scripts look up by name.</summary>
    public sealed class SceneDef
    {
        public readonly string Name;
        public readonly string Root;
        public readonly string[] Scripts;
        public readonly string[] Lookups;

        public SceneDef(string name, string root, string[] scripts, params string[] lookups)
        {
            Name = name;
            Root = root;
            Scripts = scripts;
            Lookups = lookups;
        }
    }

    public static class Scenes
    {
        // Scripts are named, not typed, so a class that is not (yet) in the build leaves its scene empty.
        // Board scenes name their root object GAMEMANAGER.
        public static readonly SceneDef[] Table =
        {
            new SceneDef("Splash", "SplashManager", new[] { "SplashManager" }),
            new SceneDef("Credit", "CreditsManager", new[] { "CreditsManager", "BackToCredit" }),
            new SceneDef("Intro", "IntroManager", new[] { "IntroManager", "SteamScript" }),
            new SceneDef("SelectCoop", "StartLan", new[] { "StartLan", "BackToMain" }),
            new SceneDef("DiceSelect", "DiceManager", new[] { "DiceManager" }),
            new SceneDef("SelectLevelRPG1", "IntroRPG1Manager", new[] { "IntroRPG1Manager" }),
            new SceneDef("SelectLevelRPG4", "SelectLevelManagerRPG4", new[] { "SelectLevelManagerRPG4" }),
            new SceneDef("Dialog", "Dialog", new[] { "Dialog" }),
            new SceneDef("DialogRPG", "Dialog", new[] { "Dialog" }),
            new SceneDef("CampaignEditor", "CampaignEditor", new[] { "CampaignEditor" }),
            new SceneDef("Editor", "EditorManager", new[] { "EditorManager", "EditorData" }),
            new SceneDef("DungeonBoardROGUE", "GAMEMANAGER", new[] { "GameManagerROGUE", "UIManagerROGUE" }, "PlayerLifeBar", "PlayerManaBar", "FondNoir", "AnimatedFlame", "OmbrePlayer", "WallFlame", "IceFlame", "SpellSelected", "LevelName", "LevelDescription", "PlayerFace", "PlayerLevel", "PlayerLevel2", "PlayerLevel3", "DrainLife", "PoisonEfect", "MobCurrentHP", "MobMaxHP", "MobCurrentATT", "MobCurrentDEF", "MobTotalATT", "MobTotalDEF", "MobBonusATT", "MobBonusDEF"),
            new SceneDef("DungeonBoardCAMPAIGN", "GAMEMANAGER", new[] { "GameManagerCAMPAIGN", "UIManagerCAMPAIGN" }, "PlayerLifeBar", "PlayerManaBar", "FondNoir", "AnimatedFlame", "OmbrePlayer", "WallFlame", "IceFlame", "QuestionPlace", "QuestionRate", "PlayerFace", "PlayerLevel", "PlayerLevel2", "PlayerLevel3", "DrainLife", "PoisonEfect", "MobCurrentHP", "MobMaxHP", "MobCurrentATT", "MobCurrentDEF", "MobTotalATT", "MobTotalDEF", "MobBonusATT", "MobBonusDEF"),
            new SceneDef("DungeonBoard", "GAMEMANAGER", new[] { "GameManager", "UIManager" },
                "AnimatedFlame", "FondNoir", "PlayerLifeBar", "PlayerManaBar", "PlayerLevel", "PlayerLevel2", "PlayerLevel3",
                "OmbrePlayer", "QuestionPlace"),
            new SceneDef("DungeonBoardRPG", "GAMEMANAGER", new[] { "GameManagerRPG", "UIManagerRPG" }, "OmbrePlayer", "IceFlame", "PlayerLevel", "PlayerLevel2", "PlayerLevel3", "PlayerFace"),
        };

        public static SceneDef Find(string name)
        {
            foreach (SceneDef d in Table)
                if (string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase)) return d;
            return null;
        }
    }
}
