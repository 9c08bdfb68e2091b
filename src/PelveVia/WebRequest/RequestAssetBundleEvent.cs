/*
 * Request event that carries a callback taking an AssetBundle.
 */
using PelveVia.Director;
using System;
using UnityEngine;
using UnityEngine.Networking;

namespace PelveVia.WebRequest
{
    public class RequestAssetBundleEvent : BaseRequestEvent
    {
        public Action<AssetBundle> action;
    }
}
