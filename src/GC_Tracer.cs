/*
 * Shows an on-screen log panel with clear, close and open buttons that share one click handler.
 * Trace prepends each numbered entry, so the newest entry is at the top, with its stack trace in
 * small grey text.
 */
using UnityEngine;
using UnityEngine.UI;
using PelveVia.UI;

public class GC_Tracer : GC_Entity {
	
	public Text text;
	public GC_UIButton clearBtn;
	public GC_UIButton closeBtn;
	public GC_UIButton openBtn;

	public override void Awake () {
		base.Awake();
		clearBtn.ClickListener += Btn_ClickListener;
		closeBtn.ClickListener += Btn_ClickListener;
		openBtn.ClickListener += Btn_ClickListener;
	}
	private void Btn_ClickListener(GC_UIButton e){
		if (e == clearBtn) text.text = "";
		else if (e == closeBtn){
			openBtn.gameObject.SetActive (true);
			T.Find ("Box").gameObject.SetActive (false);
		}else {
			openBtn.gameObject.SetActive (false);
			T.Find ("Box").gameObject.SetActive (true);
		}
	}

	private int m_LogCount = 1;
	public void Trace(string condition, string stackTrace = ""){
		string s = "[ "+m_LogCount+" ]\n";
			s += condition+"\n";
			s += "<size=14><color=#666666>"+stackTrace+"</color></size>";
		text.text = s+"\n"+text.text;
		m_LogCount++;
	}
}
