using UnityEngine;
using ChartboostSDK;

namespace ChartboostSDK
{
	/// <summary>
	/// Values come from order, so inserting a member shifts every value after it.
	/// </summary>
	public enum CBImpressionError
	{
		Internal,                       // An error occured during cache or show
		InternetUnavailable,            // During cache: a connection is not available
		TooManyConnections,             // During cache: too many simultaneous connections (limit 100)
		WrongOrientation,               // During show: an interstitial was delivered in landscape but can only displayed in portrait, or vice versa
		FirstSessionInterstitialsDisabled, // Interstitials are disabled during the first user session
		NetworkFailure,                 // During cache: a network error occured
		NoAdFound,                      // No impression was available from the server
		/// <summary>
		/// Pinned at 8, so 7 is unused: Internal to NoAdFound are 0 to 6, and the members after run
		/// 9 to 18.
		/// </summary>
		ImpressionAlreadyVisible = 8,   // During show: the interstitial or more-apps is already showing
		NoHostActivity,                 // During show: No host activity (iOS)
		UserCancellation,				// During CBNative or CBMoreApps impressions: user closed the impression
		InvalidLocation,  				// During show: an invalid or blank CBLocation was passed in
		VideoUnAvailable,  				// During video impression: there is no video file available to show
		VideoIdMissing,  				// During video impression: cache was called with no video name for CBFramework.Video impression
		ErrorPlayingVideo,				//During video impression: This typically means that the video file was corrupt or incompatible for that play back device.
		InvalidResponse, 				// During cache/show, There was an error in API call response
		AssetsDownloadFailure,
		ErrorCreatingView,				// During cache: Error in creating the view for ad
		ErrorDisplayingView,			//During cache: Error displaying view
	}
	
	public enum CBLevelType
	{
		/// <summary>
		/// Starts at 1, so 0 is not a member and OTHER_NONSEQUENTIAL is 5.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA,
		CHARACTER_LEVEL,
		OTHER_SEQUENTIAL,
		OTHER_NONSEQUENTIAL
	}

	/// <summary>
	/// Implicit values 0 to 2; Ignore is the default.
	/// </summary>
	public enum CBStatusBarBehavior {
		Ignore,
		RespectButtons,
		Respect
	}

}
