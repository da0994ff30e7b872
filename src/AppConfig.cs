/*
 * Init must run before useAds is read; it records the version, then sets useAds by comparing
 * against lastInstalledVersionWithoutAds.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;

public class AppConfig
{
	public static bool useAds = false;
	private const string lastInstalledVersionWithoutAds = "1.20";
	
    public static void Init()
	{
		VersionChecker.StoreCurrentVersionIfNew ();
		useAds = VersionChecker.IsVersionWhenInstalledNewerThan (lastInstalledVersionWithoutAds);
	}
}
