// Stand-in for the Google Mobile Ads plug-in's API types that the interfaces in
// src/GoogleMobileAds/Common name: empty, so those interfaces compile.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest { }

	public class AdSize { }

	public class AdPosition { }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }
}
