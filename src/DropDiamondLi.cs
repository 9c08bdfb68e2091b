/*
 * Plays a randomly numbered diamond sound on the first collision only, if the sound-effect setting
 * is on.
 */
using UnityEngine;
using PelveVia.Director;



public class DropDiamondLi : GameEntity
{
    private bool m_IsFirstHit = true;

    void OnCollisionEnter(Collision c)
    {
        if (m_IsFirstHit)
        {
            m_IsFirstHit = false;

            if(GC.GameSetting.Setting.soundEffect)
                    GC.Director.Sound.Play("Diamond" + Global.GetRndInt(1, 5, 1), GC_SoundType.Sound);
        }
    }
}
