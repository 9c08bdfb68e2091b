/*
 * Lets the player pick a country in a singleton form: opening it shows the loading overlay, places
 * a 3D earth in the UI cover camera and builds one button per continent. Clicking a continent
 * highlights it, turns the earth to it and rebuilds a grid of country buttons; clicking a country
 * stores it in ChoosedCountry, raises ChoosedListener and closes the form. The cover camera's
 * field of view is set to 18 while open and back to 60 on deletion, and button handlers are
 * unhooked before their buttons are cleared.
 */
using UnityEngine;
using PelveVia;
using UnityEngine.UI;
namespace PelveVia.UI
{
    public class GC_UICountrySelectors : GC_UIForm
    {
        //**************************************************
        // SETTING
        //**************************************************
        public const string TAG = "UI/Common/Country Selectors/UI Country Selectors";
        public delegate void EventHandler(GC_UICountrySelectors e);//Choosed Listener
        //**************************************************
        // INJECTION
        //**************************************************
        public GC_UIContinentLi regionLiPrefab;
        public GC_UICountryLi countryLiPrefab;
        public CountryEarth earth3DPrefab;
        public Transform earthPoint;
        public Transform regionDiv;
        public Transform countryDiv;
        //**************************************************
        // VARS
        //**************************************************
        private static GC_UICountrySelectors m_Instance;
        private CountryJSON.CountryLi m_ChoosedCountry;
        private CountryEarth m_CountryEarth;
        //**************************************************
        // EVENTS
        //**************************************************
        public event EventHandler ChoosedListener;
        //**************************************************
        // FUNCTION - STATIC
        //**************************************************
        //Open the UI
        public static GC_UICountrySelectors OpenUI() {
            // The loading overlay is shown on every call; FormOpen calls LoadingFinish once the
            // lists are built.
            GC_UILoading.Loading();
            if (m_Instance == null) {
                m_Instance = GC.UI.Open(TAG, "") as GC_UICountrySelectors;
            }
            return m_Instance;
        }
        //Close the UI
        public static void CloseUI() {
            // Goes through Instance, so calling this when no form exists first opens one.
            GC.UI.FormClose(Instance);
        }
        //**************************************************
        // PROPERTY
        //**************************************************
        //Singleton
        public static GC_UICountrySelectors Instance {
            get {
                if (m_Instance == null) {
                    OpenUI();
                }
                return m_Instance;
            }
            private set {
                m_Instance = value;
            }
        }
        //**************************************************
        // FUNCTION - EFFECT
        //**************************************************
        //Start
        private void Start() {
            Window.WindowTitle = GC.Localization.Dict.GetDictByTag("player.center.countrySelectorTitle");
            Window.ActiveCloseBtn = true;
        }
        //Open
        public override void FormOpen() {
            base.FormOpen();
            //Clean the regions
            Global.DelAllChild(regionDiv);
            //Set Cover Cam
            GC.UI.CoverCam.fieldOfView = 18;
            //Create the Earth
            m_CountryEarth = Instantiate(earth3DPrefab, Vector3.zero, new Quaternion());
            GC.UI.AddCoverPrefab(m_CountryEarth.gameObject, earthPoint,this);
            //Create each region
            int num = CountryJSON.Json.Continents.Length;
            for (int i = 0; i < num; i++) {
                //Set the terrain
                Vector2 pos = new Vector2(0, (-55) * i);
                //Create the li
                GC_UIContinentLi uiRegionLi = Instantiate(regionLiPrefab, Vector3.zero, new Quaternion());
                uiRegionLi.I = i;
                uiRegionLi.T.SetParent(regionDiv, false);
                uiRegionLi.T.localScale = new Vector3(1, 1, 1);
                uiRegionLi.RT.anchoredPosition = pos;
                uiRegionLi.ContinentTitle = CountryJSON.Json.Continents[i].continent;
                uiRegionLi.Btn.MarkInitPos();
                uiRegionLi.Btn.ClickListener += Region_ClickListener;
                // The first continent is selected by calling the handler directly, so the country
                // grid and earth rotation are ready as soon as the form opens; an empty continent
                // list leaves the grid untouched.
                if (i == 0) {
                    Region_ClickListener(uiRegionLi.Btn);
                }
            }
            GC_UILoading.LoadingFinish();
        }
        //Click the region button
        private void Region_ClickListener(GC_UIButton e) {
            //Focus the Region Btn
            for (int i = 0; i < regionDiv.childCount; i++) {
                GC_UIContinentLi uiRegionLi = regionDiv.GetChild(i).GetComponent<GC_UIContinentLi>();
                uiRegionLi.Focus = false;
            }
            //Close the child btn events
            for (int i = 0; i < countryDiv.childCount; i++) {
                GC_UICountryLi uiCountryLi = countryDiv.GetChild(i).GetComponent<GC_UICountryLi>();
                uiCountryLi.Btn.ClickListener -= Country_ClickListener;
            }
            //Clean the countrys
            Global.DelAllChild(countryDiv);
            //Create all countrys in this region
            GC_UIContinentLi focusedLi = e.GetComponent<GC_UIContinentLi>();
            focusedLi.Focus = true;
            //Rotate the earth
            m_CountryEarth.I = focusedLi.I;
            CountryJSON.Continent continent = CountryJSON.Json.Continents[focusedLi.I];
            int num = continent.countryList.Length;
            // Cells fill a 10-column grid of 60 by 60 units left to right, then downward: the 13th
            // country (n = 12) lands at x = 120, y = -60.
            int w = 60;
            int h = 60;
            int row = 10;
            int n = 0;
            for (int i = 0; i < num; i++) {
                Vector2 pos = Vector2.zero;
                pos.x = (n % row) * w;
                pos.y = -(n / row) * h;
                GC_UICountryLi countryLi = Instantiate(countryLiPrefab, Vector3.zero, new Quaternion());
                countryLi.T.SetParent(countryDiv, false);
                countryLi.RT.anchoredPosition = pos;
                countryLi.Country = continent.countryList[i];
                countryLi.Btn.ClickListener += Country_ClickListener;
                // The player's current country, matched by short name, is highlighted.
                if (countryLi.CountryId == GC.Player.Data.AccountData.countryId) {
                    countryLi.Focus = true;
                }
                n++;
            }
        }
        //Click the country Button
        private void Country_ClickListener(GC_UIButton e) {
            // Listeners read ChoosedCountry during the event, so the field is set before it is
            // raised, and the form closes only afterwards.
            m_ChoosedCountry = e.GetComponent<GC_UICountryLi>().Country;
            if (ChoosedListener != null) {
                ChoosedListener(this);
            }
            GC.UI.FormClose(this);
        }
        //Choosed Country
        public CountryJSON.CountryLi ChoosedCountry {
            get {
                return m_ChoosedCountry;
            }
        }
        //Form Delete
        public override void FormDel() {
            //Close the child btn events
            for (int i = 0; i < regionDiv.childCount; i++) {
                // Removes this form's handlers from every remaining region and country button
                // before the form is deleted.
                GC_UIContinentLi uiRegionLi = regionDiv.GetChild(i).GetComponent<GC_UIContinentLi>();
                uiRegionLi.Btn.ClickListener -= Region_ClickListener;
            }
            //Close the child btn events
            for (int i = 0; i < countryDiv.childCount; i++) {
                GC_UICountryLi uiCountryLi = countryDiv.GetChild(i).GetComponent<GC_UICountryLi>();
                uiCountryLi.Btn.ClickListener -= Country_ClickListener;
            }
            //Set the Look Cam
            GC.UI.CoverCam.fieldOfView = 60;
            // The field of view goes back to 60 before base deletion, undoing the 18 set in
            // FormOpen.
            base.FormDel();
        }
    }
}
