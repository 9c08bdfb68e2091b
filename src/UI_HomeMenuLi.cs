/*
 * Menu list widget whose Title setter writes straight into its Text.
 */
using UnityEngine.UI;
using PelveVia.UI;

public class UI_HomeMenuLi : GC_UIWeiget
{
    public Text text;

    public string Title
    {
        set
        {
            text.text = value;
        }
    }

}
