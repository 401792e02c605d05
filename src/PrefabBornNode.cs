/*
 * Spawns a copy of an item prefab, found by name under the "Item/" path, at a set position and
 * rotation when the node starts. If the copy carries an StgPrefabAbs that is not a LogicRoot, the
 * node hands it the behaviour string and shows it. The node finishes in the same call either way.
 */
using UnityEngine;

[Category("Prefab")]
public class PrefabBornNode : LogicNode
{
    public string prefabName = string.Empty;
    public Vector3 prefabPosition;
    public Vector3 prefabRotation;
    public string behaviour = string.Empty;

    public override void OnCreated()
    {
    }

    public override void OnUpdateStart()
    {
        Transform t = PrefabResources.Get("Item/" + prefabName);

        if (t == null)
        {
            // When no prefab is found under that name, the node's own game object is destroyed
            // before it finishes.
            Destroy(gameObject);

            DoFinish();

            return;
        }

        Transform prefab = Instantiate(t);

        prefab.position = prefabPosition;
        prefab.eulerAngles = prefabRotation;
        prefab.gameObject.SetActive(true);

        StgPrefabAbs sp = prefab.GetComponent<StgPrefabAbs>();

        if (sp != null)
        {
            if (sp is LogicRoot)
            {
                Debug.LogError("Can not contain logic root");
            }
            else
            {
                sp.behaviour = behaviour;
                sp.Show();
            }
        }

        DoFinish();
    }

    public override void OnUpdate(float ftime, float fdeltaTime)
    {

    }
}
