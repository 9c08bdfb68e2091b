/*
 * Spins the object by speed degrees per second around each axis.
 */
using UnityEngine;

public class Rotate : GC_Entity
{
    public Vector3 speed;

    public override void OnUpdate()
    {
        T.Rotate(speed * Time.deltaTime);
    }
}
