/*
 * Parses a server reply made of ret, errcode, errmsg and a data part. Error codes 60001 and 60002
 * log the player out. A ret of "-1" marks an error and, when tips are enabled, shows a localized
 * tip keyed by errcode.
 */
using UnityEngine;
using PelveVia.UI;

[System.Serializable]
public class PelveViaServiceAPI_BaseJSON {

	public string data = "";
	public string ret = "";
	public string errcode = "";
	public string errmsg = "";
	private string m_JSON = "";
	private bool m_IsTips = true;
	private bool m_IsError;

	public static PelveViaServiceAPI_BaseJSON Format(string str){
		return new PelveViaServiceAPI_BaseJSON (str, true);
	}
	public PelveViaServiceAPI_BaseJSON(string json, bool isTips = true){
		m_IsTips = isTips;
		JSON = json;
	}
	public string JSON {
		set {
			m_JSON = value;
			PelveViaServiceAPI_BaseJSON parsed = JsonUtility.FromJson<PelveViaServiceAPI_BaseJSON> (m_JSON);
			ret = parsed.ret;
			errmsg = parsed.errmsg;
			errcode = parsed.errcode;
			if (errcode == "60001" || errcode == "60002") GC.Player.Logout ();
			if (ret != "-1") {
				// data is kept as raw JSON text: +7 skips the characters "data": and -1 drops the
				// comma before "ret". For example, {"data":{"a":1},"ret":"0"} gives {"a":1}, which
				// requires data to come before ret in the reply.
				int start = m_JSON.IndexOf ("\"data\":") + 7;
				int end = m_JSON.IndexOf ("\"ret\":");
				data = m_JSON.Substring (start, end - start - 1);
			} else {
				m_IsError = true;
				if (m_IsTips)
					GC_UITips.Tips (GC.Localization.Dict.GetDictByTag ("errcode" + errcode), 3, TipsStyle.Error, TipsPos.Center);
			}
		}
	}
	public bool IsError {
		get { return m_IsError; }
	}
}
