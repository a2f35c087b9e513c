/*
 * Event data that carries one settable CustomNativeTemplateAd reference, with no other fields or
 * logic.
 */
using System;
using UnityEngine;
using GoogleMobileAds;

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : EventArgs
    {
        public CustomNativeEventArgs() { }

        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
