using UnityEngine;

/// The platform this build runs on: the desktop Linux build.
public static class Platform {
	public static readonly bool amazon = false;
	public static readonly bool android = false;
	public static readonly bool webGL = false;
	public static readonly bool winStore = false;
	public static readonly bool winStandalone = false;
	public static readonly bool macOsStandalone = false;
	public static readonly bool linuxStandalone = true;
	/// Builds without ads.
	public static readonly bool noAds = true;
}
