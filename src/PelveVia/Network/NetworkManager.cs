/*
 * Declares an empty manager type that inherits everything from GC_BaseManager.
 */
using UnityEngine;
using UnityEngine.Networking;
using LitJson;

namespace PelveVia.Network
{
    public class NetworkManager : GC_BaseManager
    {
        

        
    }
}
