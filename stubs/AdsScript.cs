// Stand-in for the game's ads (ad services are not rebuilt): each call only prints its own name.
using System;
using System.Runtime.CompilerServices;

public static class AdsScript {
	public static void ShowTopRightBanner() => Print();
	public static void RemoveTopRightBanner() => Print();
	public static void ShowTopRightNativeAd() => Print();
	public static void RemoveTopRightNativeAd() => Print();
	public static void ShowBottomRightNativeAd() => Print();
	public static void RemoveBottomRightNativeAd() => Print();
	public static void ShowCenterNativeAd() => Print();
	public static void RemoveCenterNativeAd() => Print();
	public static void ShowAdmob() => Print();
	public static void ShowStartApp() => Print();
	public static void ShowAdOnLevelCompleteOrPause() => Print();
	public static void ShowAdOnLevelFail() => Print();

	static void Print([CallerMemberName] string call = "") => Console.WriteLine("AdsScript." + call);
}

namespace UnityEngine.Advertisements {
	// ZombieAI's using needs this namespace; nothing in it is called.
	class Advertisement { }
}
