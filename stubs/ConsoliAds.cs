// Stand-in for the ConsoliAds ad package, which no registry serves: it prints the ads it would
// show and the screens it would log, and shows no ad once ads are removed.
using System;

public class ConsoliAds
{
	public static ConsoliAds Instance = new ConsoliAds ();
	public string bundleIdentifier;

	public string RateUsURL()
	{
		return "market://details?id=" + bundleIdentifier;
	}

	public string MoreFunURL()
	{
		return "market://search?q=pub:" + bundleIdentifier.Substring (0, bundleIdentifier.LastIndexOf ('.'));
	}
}

public static class ConsoliPELDERIXUtills
{
	public static bool adsRemoved;

	public static void showBanner()
	{
		if (!adsRemoved) {
			Console.WriteLine ("Banner ad shown");
		}
	}

	public static void showAd(int id)
	{
		if (!adsRemoved) {
			Console.WriteLine ("Ad " + id + " shown");
		}
	}

	public static void logScreen(string screen)
	{
		Console.WriteLine ("Screen logged: " + screen);
	}

	public static void removeAds()
	{
		adsRemoved = true;
	}
}
