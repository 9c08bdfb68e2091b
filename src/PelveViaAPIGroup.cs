/*
 * GetAPI scans apiList in order and returns the first entry whose tag matches, or null.
 */
using UnityEngine;

[System.Serializable]
public class PelveViaAPIGroup {
	public string title = "";
	public PelveViaAPIData[] apiList;

	public PelveViaAPIData GetAPI(string apiTag){
		PelveViaAPIData data = null;
		for (int i = apiList.Length, j = 0; j < i; j++){
			if (apiList [j].tag == apiTag) {
				data = apiList [j];
				break;
			}
		}
		return data;
	}
}
