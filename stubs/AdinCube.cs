// Stand-in for the AdinCube ads SDK: prints what it is asked to show. A rewarded video must be fetched
// before it shows; showing it raises the completed event, as a watched video does.
using System;

public static class AdinCube
{
	public static void SetAndroidAppKey(string key) => Console.WriteLine("[ads] app key set");

	public static class Interstitial
	{
		public static void Init() => Console.WriteLine("[ads] interstitial set up");

		public static void Show()
		{
			Console.WriteLine("[ads] interstitial shown");
			AdinCubeInterstitialEventManager.OnAdHidden?.Invoke();
		}
	}

	public static class Banner
	{
		public enum Size { Banner, Banner3 }
		public enum Position { Top, Bot }
		public static void Show(Size size, Position position) => Console.WriteLine($"[ads] banner {size} shown at {position}");
		public static void Load(Size size, Position position) => Console.WriteLine($"[ads] banner {size} loaded at {position}");
		public static void SetVisible(bool visible) => Console.WriteLine("[ads] banner visible: " + visible);
	}

	public static class Rewarded
	{
		static bool ready;
		public static bool IsReady() => ready;

		public static void Fetch()
		{
			ready = true;
			Console.WriteLine("[ads] rewarded video fetched");
		}

		public static void Show()
		{
			if (!ready) return;
			ready = false;
			Console.WriteLine("[ads] rewarded video watched");
			AdinCubeRewardedEventManager.OnAdCompleted?.Invoke();
		}
	}
}

public static class AdinCubeInterstitialEventManager
{
	public static Action OnAdHidden;
}

public static class AdinCubeRewardedEventManager
{
	public static Action OnAdCompleted;
}
