using UnityEngine;

[System.Serializable]
public class PelveViaAPIData {
	public PelveViaAPIPlatform platform;
	public string tag = "";
	public string api = "";
	public PelveViaAPIType type = PelveViaAPIType.POST;
	/// <summary>
	/// Filled in by PelveViaServiceAPI.GetAPI on each lookup.
	/// </summary>
	[HideInInspector]
	public string finalURL = "";
}
