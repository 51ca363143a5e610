// The scenes and Resources the scripts load, registered with the engine stand-in; each built in code, art left blank.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterScene("Menu", MenuScene.Build);
        EngineHost.RegisterScene("MountainScene", () => LevelScene.Build(LevelArea.Mountain));
        EngineHost.RegisterScene("RiverScene", () => LevelScene.Build(LevelArea.River));
        EngineHost.RegisterScene("JungleScene", () => LevelScene.Build(LevelArea.Jungle));
        using (EngineHost.Assets())
        {
            MenuScene.RegisterResources();
            LevelScene.RegisterResources();
            MountainScene.RegisterResources();
            RiverScene.RegisterResources();
            JungleScene.RegisterResources();
        }
    }
}
