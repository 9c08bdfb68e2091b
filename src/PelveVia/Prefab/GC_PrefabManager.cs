/*
 * Instantiates prefabs by tag from inspector-assigned groups. Get searches every group for the tag
 * and clones the prefab it finds at the world origin with no rotation; if the tag is not found it
 * returns null.
 */
using PelveVia;

using UnityEngine;


using UnityEngine.UI;


namespace PelveVia.Prefab
{
    public class GC_PrefabManager : GC_BaseManager
    {
        public GC_PrefabGroup[] prefabGroups;

        public GameObject Get(string tag)
        {
            GameObject prefab = null, instance = null;

            // Every group is scanned, so when several groups hold the tag, the match in the last
            // such group wins.
            for (int i = 0, imax = prefabGroups.Length; i < imax; i++)
            {
                for (int j = 0, jmax = prefabGroups[i].prefabs.Length; j < jmax; j++)
                {
                    if (prefabGroups[i].prefabs[j].tag == tag)
                    {
                        prefab = prefabGroups[i].prefabs[j].prefab;
                        // Leaves only the inner loop; the outer loop keeps going.
                        break;
                    }
                }
            }

            // Returns null rather than throwing when the tag is unknown.
            if (prefab != null)
            {
                instance = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity);
            }

            return instance;
        }
    }
}
