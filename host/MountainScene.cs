// TODO(H-level): the shared level tests `touch` these objects in the rank-1 level: "Coin" (+1 coin), "Checkpoint", "Enemy" (takes HP; touched again 3 s later takes more), "End" (finishes the level); the player's collider sits on its BasePlayerCharacter object.
// The MountainScene's own part: the Mountain level prefabs, characters and the objects only this area's scene holds.
using UnityEngine;

public static class MountainScene
{
    /// <summary>Registers this area's Resources; called inside EngineHost.Assets().</summary>
    public static void RegisterResources()
    {
    }

    /// <summary>Adds this area's game manager to the given object, with the area's own objects in the scene; LevelScene sets the shared fields.</summary>
    public static BaseGameManager BuildScene(GameObject managerObject, Camera mainCamera)
    {
        return managerObject.AddComponent<MountainGameManager>();
    }
}
