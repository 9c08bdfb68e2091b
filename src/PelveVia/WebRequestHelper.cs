/*
 * Base component for one web request. The Action setter binds the error callbacks of the request
 * event. Each success or error path ends in Finish, which raises RequestFinishListener and then
 * destroys the helper's GameObject.
 */
using UnityEngine;

namespace PelveVia {
	namespace WebRequest {
		public class WebRequestHelper : GC_Entity {
			public int timeout;
			public delegate void EventHandler(WebRequestHelper e);
			public event EventHandler RequestFinishListener;		

			private BaseRequestEvent m_RequestEvent;
			private string m_Error;
			private bool m_IsError;

			public virtual void Init (){}
			public BaseRequestEvent Action {
				get { return m_RequestEvent; }
				// Setting Action replaces the event's error, error404, error500 and
				// downloadProgress delegates with this helper's handlers.
				set { 
					m_RequestEvent = value; 
					m_RequestEvent.error = Error;
					m_RequestEvent.error404 = Error404;
					m_RequestEvent.error500 = Error500;
					m_RequestEvent.downloadProgress = DownloadProgress;
				}
			}
			/// <summary>
			/// Listeners should read text, ErrorLog and IsError inside the handler, because the
			/// GameObject is destroyed right after.
			/// </summary>
			public virtual void Finish(){
				if (RequestFinishListener != null)
					RequestFinishListener (this);
				Destroy (G); 
			}
			public string ErrorLog {
				get { return m_Error;}
			}
			public bool IsError {
				get { return m_IsError; }
			}
			private void DownloadProgress(float p){

			}
			private void Error(string txt){
				m_Error = txt;
				m_IsError = true;
				Finish ();
			}
			/// <summary>
			/// HTTP failures keep their status code as text in ErrorLog, either "404" or "500".
			/// </summary>
			private void Error404(){
				m_Error = "404";
				m_IsError = true;
				Finish ();
			}
			private void Error500(){
				m_Error = "500";
				m_IsError = true;
				Finish ();
			}
		}
	}
}
