/*
 * Serializable tag and title pair describing one language entry.
 */
using System;
using UnityEngine;

namespace PelveVia.Localization {
    
    [Serializable]
    public class LanguageData 
    {

        public string tag;
        public string title;
    }

}
