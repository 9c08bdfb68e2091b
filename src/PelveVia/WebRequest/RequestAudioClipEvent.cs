/*
 * Request event that carries a callback taking an AudioClip.
 */
using System;
using UnityEngine;

namespace PelveVia.WebRequest
{
    public class RequestAudioClipEvent : BaseRequestEvent
    {
        public Action<AudioClip> action;
    }
}
