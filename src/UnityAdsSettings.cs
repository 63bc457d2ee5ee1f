/*
 * Holds Unity Ads configuration as an asset: per-platform game ids, test mode and which log levels
 * to show.
 */
using UnityEngine;


/// <summary>
/// Unity Ads settings.
/// </summary>
public class UnityAdsSettings : ScriptableObject {
	public const string defaultIosGameId = "YOUR_IOS_GAME_ID";
	public const string defaultAndroidGameId = "YOUR_ANDROID_GAME_ID";
	public string iosGameId;
	public string androidGameId;
	public bool enableTestMode = true;
	public bool showInfoLogs;
	public bool showDebugLogs;
	public bool showWarningLogs = true;
	public bool showErrorLogs = true;

	/// <summary>
	/// New instances carry the placeholder ids until real ones are entered.
	/// </summary>
	public UnityAdsSettings ()
	{
	iosGameId = defaultIosGameId;
	androidGameId = defaultAndroidGameId;
	}
	
}
