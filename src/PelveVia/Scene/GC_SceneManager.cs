/*
 * Loads scenes asynchronously by name through a coroutine and raises LoadSuccessListener with the
 * scene name once loading finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PelveVia.Scene{
    public class GC_SceneManager : GC_BaseManager
    {
        public delegate void EventHandler(string loadedSceneName);
        public event EventHandler LoadSuccessListener;


        private string m_LoadSceneName = "";
        private AsyncOperation m_Async;

        public void Load(string name)
        {
            // Compares against the last requested name, so asking again for the same scene, even
            // after it has loaded, does nothing.
            if (m_LoadSceneName == name)
            {
                return;
            }

            m_LoadSceneName = name;
            StartCoroutine(LoadScene(name));
        }

        private IEnumerator LoadScene(string n)
        {
            m_Async = SceneManager.LoadSceneAsync(n);
            yield return m_Async;

            if(LoadSuccessListener != null)
            {
                LoadSuccessListener(n);
            }
        }



    }
}
