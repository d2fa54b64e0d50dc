/*
 * Event arguments that carry a text message describing a failed ad load.
 */
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : System.EventArgs
    {
        public string Message { get; set; }
    }
}
