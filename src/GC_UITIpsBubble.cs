/*
 * A tip bubble whose Title and Info find their Text children on first set. Success recolours the
 * bubble with the active skin, and Hide runs a damping effect.
 */
using PelveVia.UI;
using UnityEngine;
using UnityEngine.UI;

public class GC_UITIpsBubble : GC_UIWeiget {
	public const string TAG = "UI/Common/Tips/UI TipsBubble";
	private Text m_Title;
	private Text m_Info;
	public string Title {
		set {
			if (m_Title == null)
				m_Title = T.Find ("Bubble/Title").GetComponent <Text> ();
			m_Title.text = value;
		}
	}
	public string Info {
		set {
			if (m_Info == null)
				m_Info = T.Find ("Bubble/Info").GetComponent <Text> ();
			m_Info.text = value;
		}
	}
	/// <summary>
	/// Only texts already found through Title or Info are recoloured, so set them before calling
	/// Success.
	/// </summary>
	public void Success(){
		T.Find ("Bubble").GetComponent <Image> ().color = GC.UI.Skin.Active.success;
		if (m_Title != null)
		    m_Title.color = GC.UI.Skin.Active.successText;
		if (m_Info != null)
			m_Info.color = GC.UI.Skin.Active.successText;
	}
	public void Hide(){
		// Hide starts the damping run on this object's effect and does not deactivate the object
		// itself.
		GC_UIEffect effect = GC_UIEffect.Get (G);
		GC_UIEffectDamping damping = new GC_UIEffectDamping (effect);
		damping.Damping (Vector2.zero, 1, 0.02f, 0.9f);
		damping.initPos = new Vector2 (0, 350);
		effect.Run ();
	}
}
