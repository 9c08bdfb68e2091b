/*
 * Init installs a text request event whose success stores the body in text, then Finish notifies
 * listeners and destroys the helper.
 */
using UnityEngine;

namespace PelveVia {
	namespace WebRequest {
		public class GC_TextWebRequestHelper : WebRequestHelper {
			//Success Back
			public string text = "";

			public override void Init (){
				Action = new RequestTextEvent ();
				(Action as RequestTextEvent).action = Success;
			}
			public void Success(string txt){
				text = txt;
				Finish ();
			}
		}
	}
}
