// Stand-in for Cartoon FX's CFX_SpawnSystem (effect pooling): no pool, each call instantiates a new
// copy of the prefab.
using UnityEngine;

public static class CFX_SpawnSystem
{
    public static GameObject GetNextObject(GameObject sourceObj, bool activateObject)
    {
        GameObject copy = (GameObject)Object.Instantiate(sourceObj);
        if (!activateObject)
            copy.SetActive(false);
        return copy;
    }
}
