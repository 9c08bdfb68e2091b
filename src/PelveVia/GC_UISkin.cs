/*
 * Reads button-state colours in Awake from the fixed child objects under "Normal" into one Skin,
 * then hides its own GameObject. Active returns that Skin and is null until Awake has run. Skin
 * resolves colours by name through reflection.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PelveVia {
	namespace UI {
		public class GC_UISkin : GC_Entity {
			private static GC_UISkin m_UISkin;
			private Skin m_Normal;
			 
			public override void Awake (){
				base.Awake ();
				// Each looked-up path must exist, because Find returns null and the next
				// GetComponent call would throw.
				Transform skin = T.Find ("Normal"); 
				m_Normal = new Skin ();
				m_Normal.normal = skin.Find ("Normal").GetComponent <Image> ().color;
				m_Normal.normalText = skin.Find ("Normal/Text").GetComponent <Text> ().color;
				m_Normal.focus = skin.Find ("Focus").GetComponent <Image> ().color;
				m_Normal.focusText = skin.Find ("Focus/Text").GetComponent <Text> ().color;
				m_Normal.hover = skin.Find ("Hover").GetComponent <Image> ().color;
				m_Normal.hoverText = skin.Find ("Hover/Text").GetComponent <Text> ().color;
				m_Normal.disabled = skin.Find ("Disabled").GetComponent <Image> ().color;
				m_Normal.disabledText = skin.Find ("Disabled/Text").GetComponent <Text> ().color; 
				m_Normal.error = skin.Find ("Error").GetComponent <Image> ().color;
				m_Normal.errorText = skin.Find ("Error/Text").GetComponent <Text> ().color;
				m_Normal.danger = skin.Find ("Danger").GetComponent <Image> ().color;
				m_Normal.dangerText = skin.Find ("Danger/Text").GetComponent <Text> ().color;
				m_Normal.success = skin.Find ("Success").GetComponent <Image> ().color;
				m_Normal.successText = skin.Find ("Success/Text").GetComponent <Text> ().color; 
				// The children serve only as colour sources, so the whole template is hidden once
				// it has been read.
				G.SetActive (false);
			}
			public Skin Active {
				get { return m_Normal; }
			}
		}
		public class Skin {
			public Color normal;
			public Color normalText;
			public Color focus;
			public Color focusText;
			public Color hover;
			public Color hoverText;
			public Color disabled;
			public Color disabledText;
			public Color error;
			public Color errorText;
			public Color danger;
			public Color dangerText;
			public Color success;
			public Color successText;
			/// <summary>
			/// The key is lowercased to find the field, so "Error" gives the field error. An
			/// unknown name makes GetField return null and GetValue throw.
			/// </summary>
			public Color GetColor(string key){
				return (Color)typeof (Skin).GetField (key.ToLower ()).GetValue (this);
			}
			/// <summary>
			/// The lowercased key gets "Text" appended, so "Hover" gives the field hoverText. The
			/// base name must therefore be passed, not "hoverText".
			/// </summary>
			public Color GetTextColor(string key){
				return (Color)typeof (Skin).GetField (key.ToLower ()+"Text").GetValue (this);
			}
		}
	}
}
