// Stands in for the Google Mobile Ads types that src/'s interfaces name: declarations only, no ad network behind them.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdFailedToLoadEventArgs : EventArgs { public string Message; }
    public class CustomNativeEventArgs : EventArgs { }
}
