/*
 * Event data that carries one settable text message and nothing else.
 */
using System;
using UnityEngine;
using GoogleMobileAds;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs() { }
        public String Message { get; set; }
    }
}
