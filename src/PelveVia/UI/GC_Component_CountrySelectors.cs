/*
 * Two list-item widgets for the country selector: a continent row that switches its title and
 * background between the skin's focus and normal colours, and a country cell that shows a flag
 * icon looked up by the country's short name. Both find their GC_UIButton on first use and cache
 * it, so Btn can be read before any other setup.
 */
using UnityEngine;
using UnityEngine.UI;



namespace PelveVia.UI
{
    public class GC_UIContinentLi : GC_UIWeiget
    {
        //**************************************************
        // SETTING
        //**************************************************
        private int m_I;
        private GC_UIButton m_Btn;
        //**************************************************
        // PROPERTY
        //**************************************************
        //Index
        public int I {
            get {
                return m_I;
            }
            set {
                m_I = value;
            }
        }
        //Region Title
        public string ContinentTitle {
            set {
                Btn.Title = value;
            }
        }
        //Button Comp
        public GC_UIButton Btn {
            get {
                if (m_Btn == null) {
                    m_Btn = T.GetComponent<GC_UIButton>();
                }
                return m_Btn;
            }
        }
        //If Focus
        public bool Focus {
            // Both true and false recolour the child named Title and the row's own Image, so the
            // row must have a child called Title.
            set {
                if (value) {
                    T.Find("Title").GetComponent<Text>().color = GC.UI.Skin.Active.focusText;
                    T.GetComponent<Image>().color = GC.UI.Skin.Active.focus;
                } else {
                    T.Find("Title").GetComponent<Text>().color = GC.UI.Skin.Active.normalText;
                    T.GetComponent<Image>().color = GC.UI.Skin.Active.normal;
                }
            }
        }
        //**************************************************
        // FUNCTION
        //**************************************************
        //Check Country
        public bool Check(int cid) {
            bool isActive = false;
            if (cid / 100 == I) {
                isActive = true;
            }
            return isActive;
        }
    }
    public class GC_UICountryLi : GC_UIWeiget
    {
        //**************************************************
        // SETTING
        //**************************************************
        private CountryJSON.CountryLi m_Country;//Country info
        private GC_UIButton m_Btn; //button component
        //**************************************************
        // PROPERTY
        //**************************************************
        //Country Info
        public CountryJSON.CountryLi Country {
            get {
                return m_Country;
            }
            set {
                m_Country = value;
                // Setting the country also sets the icon, so the value must not be null; the flag
                // sprite is fetched from the PelveVia atlas by shortName.
                Btn.Icon = GC_Atlas.GetSprite("PelveVia", m_Country.shortName);
            }
        }
        //Country id
        public string CountryId {
            get {
                return Country.shortName;
            }
        }
        //Button Comp
        public GC_UIButton Btn {
            get {
                if (m_Btn == null) {
                    m_Btn = T.GetComponent<GC_UIButton>();
                }
                return m_Btn;
            }
        }
        //If Focus
        public bool Focus {
            // Only true applies the skin's focus colour; false leaves the current colour as it is.
            set {
                if (value) {
                    var col = GC.UI.Skin.Active.focus;
                    T.GetComponent<Image>().color = col;
                }
            }
        }
    }
}
