using UnityEngine;

namespace PelveVia.Localization
{
    /// <summary>
    /// Keeps its object through scene loads.
    /// </summary>
    public class DontDestroy : MonoBehaviour
    {
        void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
