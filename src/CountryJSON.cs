/*
 * Loads the country list from Country.json on first access to Json and caches it. It puts a built
 * "Hot" continent at index 0, so the file's own continents move up by one index. GetCountryById
 * searches that cached list, including Hot, by shortName.
 */
using UnityEngine;

[System.Serializable]
public class CountryJSON {

	[System.Serializable]
	public class Continent {
		public string continent = "";
		public CountryLi[] countryList;
	}
	[System.Serializable]
	public class CountryLi {
		public string cnName = "";
		public string enName = "";
		public string shortName = "";
		public int hot = -1;
	}

	[SerializeField]
	private Continent[] continentList;
	//
	private static CountryJSON m_JSON;
	/// <summary>
	/// The fallback has hot -1 and "Unknown" names and is returned when no shortName matches. The
	/// break leaves only the inner loop, so a match in a later continent replaces an earlier one.
	/// </summary>
	public static CountryLi GetCountryById(string id){
		CountryLi li = new CountryLi ();
		li.cnName = "Unknown";
		li.enName = "Unknown";
		li.shortName = "Unknown";
		for (int i = 0; i < Json.continentList.Length; i++){
			int cNum = Json.continentList [i].countryList.Length;
			for (int j = 0; j < cNum; j++){
			    if (Json.continentList [i].countryList [j].shortName == id){
				    li = Json.continentList [i].countryList [j]; 
					break;
				}
			}
		}
		return li;
	}
	public static CountryJSON Json{
		get {
			if (m_JSON == null){ 
				CountryJSON json = JsonUtility.FromJson<CountryJSON> (Global.LoadTxt ("Country.json"));
				//热門列表提取
				Continent con = new Continent ();
				con.continent = "Hot";
				// The Hot list always has 20 slots and is filled in rank order 0 to 19; slots past
				// the matches found stay null. For example, if only ranks 0 and 1 are used, slots
				// 2 to 19 remain null.
				con.countryList = new CountryLi[20];
				int slot = 0;
				for (int i = 0; i < 20; i++){
					for (int j = 0; j < json.continentList.Length; j++) {
						int cNum = json.continentList [j].countryList.Length;
						for (int k = 0; k < cNum; k++) {
							if (json.continentList [j].countryList [k].hot == i) {
								con.countryList [slot] = json.continentList [j].countryList [k];
								// Once slot 19 is filled the index stays at 19, so any later matches
								// overwrite that last slot.
								if (slot >= 19) break;
							    slot++;
							}
						}
					}
				} 
				m_JSON = new CountryJSON ();
				m_JSON.continentList = new Continent[json.continentList.Length + 1];
				m_JSON.continentList [0] = con;
				for (int i = 0; i < json.continentList.Length; i++){
					m_JSON.continentList [i + 1] = json.continentList [i];
				}
			}
			return m_JSON;
		}
	}

	public Continent[] Continents {
		get { return continentList; }
	}
}
