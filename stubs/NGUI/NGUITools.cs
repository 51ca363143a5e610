// Stand-in for NGUI's NGUITools: the helpers the scripts call (AddChild, SetActive, FindInParents).
using UnityEngine;

public static class NGUITools
{
    /// <summary>Instantiates the prefab under the parent at local zero, scale one, with the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }

    /// <summary>The first T on the object or on one of its parents.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        Transform t = go.transform;
        while (t != null)
        {
            T comp = t.gameObject.GetComponent<T>();
            if (comp != null) return comp;
            t = t.parent;
        }
        return null;
    }
}
