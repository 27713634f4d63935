// Stand-in for the Chartboost SDK (ChartboostSDK), the ad service, which can't be had here:
// it shows no ad, it prints which call came and where.
using System;

namespace ChartboostSDK {

public class CBLocation {
	public static readonly CBLocation Default = new CBLocation ("Default");
	private readonly string name;
	private CBLocation (string name) { this.name = name; }
	public override string ToString () { return name; }
}

public class Chartboost {
	public static void showMoreApps (CBLocation location) { Console.WriteLine ("Chartboost: more apps asked at " + location); }
	public static void showInterstitial (CBLocation location) { Console.WriteLine ("Chartboost: interstitial asked at " + location); }
}
}
