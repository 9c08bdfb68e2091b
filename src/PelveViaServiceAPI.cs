/*
 * A scene singleton set in Awake. GetAPI looks up an API tag across the groups, builds its full
 * URL, and stores that URL on the returned data.
 */
using UnityEngine;
using PelveVia.WebRequest;

public class PelveViaServiceAPI : GC_Entity {

	public string baseURL = "http://203.0.113.10";
	public string port = "40011";
	private static PelveViaServiceAPI m_Instance;
	public PelveViaAPIGroup[] apiGroup;
	public static PelveViaServiceAPI Instance {
		get { return m_Instance;}
	}

	public override void Awake () {
		base.Awake ();
		m_Instance = this;
	}

	public PelveViaAPIData GetAPI(string apiTag){
		// The URL is base:port/ followed by the API path, with the game ID segment added for
		// ServiceAPI entries.
		string finalURL = baseURL + ":" + port + "/";
		PelveViaAPIData data = null;
		for (int i = apiGroup.Length, j = 0; j < i; j++){
			data = apiGroup [j].GetAPI (apiTag); 
			if(data != null) break;
		}
		if (data != null && data.platform == PelveViaAPIPlatform.ServiceAPI) {
			finalURL += GC.Config.gameID + "/";
		}
		if (data != null) {
			finalURL += data.api; 
			// The URL is written onto the shared data entry, so each lookup overwrites the
			// finalURL seen by earlier callers.
			data.finalURL = finalURL; 
		}else {
			Debug.LogError ("ERROR: " + apiTag + " Not Find!!!"); 
		}
		return data;		
	}
}
