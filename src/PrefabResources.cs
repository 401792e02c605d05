using UnityEngine;

public static class PrefabResources
{
    /// <summary>
    /// The Transform of the prefab at path under Resources, or null when there is none.
    /// </summary>
    public static Transform Get(string path)
    {
        GameObject prefab = Resources.Load(path) as GameObject;

        if (prefab == null)
        {
            return null;
        }

        return prefab.transform;
    }
}
