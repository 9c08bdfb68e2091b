using UnityEngine;

namespace PelveVia.Localization
{
    /// <summary>
    /// Marks an object that is kept through scene loads.
    /// </summary>
    public class DontDestroy : MonoBehaviour
    {
    }
}
