/*
 * On Start, sets the Text component on this object to the dictionary string looked up by langTag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PelveVia.Localization {

    /// <summary>
    /// 多语言文本，使用此脚本的物件可以直接显示某个 tag 的文本，多语言切换时文本会自动切换
    /// </summary>
    public class GC_DictText : GC_Entity {

        public string langTag = "";


	    private void Start()
	    {
			T.GetComponent<Text>().text = GC.Localization.Dict.GetDictByTag(langTag);
		}
	}

}
