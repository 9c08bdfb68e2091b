/*
 * Plays the new-record sound and fades the flare in on start; after 3 s it shrinks the ribbon and
 * fades the flare out, then destroys G at 3.25 s.
 */
using UnityEngine;
using UnityEngine.UI;

using PelveVia.Director;
using PelveVia.UI;

public class NewRecord : GameEntity
{
    public Damping dampingRibbon;
    public Fade fadeFlare;



    void Start ()
    {
        GC.Director.Sound.Play("New Record Bomb", GC_SoundType.Sound);

        fadeFlare.FadeIn(0.05f, 0.7f);

        Invoke("RibbonClose", 3);
        Invoke("Del", 3.25f);
    }

    private void RibbonClose()
    {
        dampingRibbon.SetScaleTo(0.01f);
        fadeFlare.FadeOut(0.05f);
    }

    private void Del()
    {
        Destroy(G);
    }

}
