/*
 * Wraps a WWWForm that always starts with the player's accessToken. It keeps a readable list of
 * the fields with the token masked, so Trace can log it.
 */
using UnityEngine;

public class PelveViaServiceAPI_BaseForm {

	private WWWForm m_Form;
	private string m_FormPs = ""; // Debug 用
	public PelveViaServiceAPI_BaseForm(){
		m_Form = new WWWForm (); 
		AddField ("accessToken", GC.Player.Data.AccountData.accessToken);
	}
	public void AddField(string key, string value){
		m_Form.AddField (key, value);
		m_FormPs += key +" : "+ (key == "accessToken" ? "***" : value)+"\n";  
	}
	public WWWForm Form {
		get { return m_Form; }
	}
	public void Trace(){
		Debug.Log (m_FormPs); 
	}
}
