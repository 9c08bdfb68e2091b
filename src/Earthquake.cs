using UnityEngine;

/// <summary>
/// Shakes an object, such as the camera man.
/// </summary>
public class Earthquake : GC_Entity
{
    public static Earthquake Get(GameObject go)
    {
        return null;
    }

    public void Quake(float range, float damping, int times)
    {
    }
}
