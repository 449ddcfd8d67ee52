/*
 * Chartboost option sets: how native interstitials treat the status bar, why a campaign click
 * failed, and which kind of level a progress report names. CBClickError values are set explicitly
 * and listed out of order, so match them by value, not by position.
 */
namespace ChartboostSDK {

	/// <summary>The behavior of the status bar during native interstitial and native more apps</summary>
	public enum CBStatusBarBehavior
	{
	    /// <summary>Ignore status bar visibility</summary>
	    Ignore,
	    
	    /// <summary>Respect status bar visibility for buttons only</summary>
	    RespectButtons,
	    
	    /// <summary>Respect status bar visibility</summary>
	    Respect
	}
	
	/// <summary>Reasons a chartboost campaign click might error</summary>
	public enum CBClickError
	{
	    /// <summary>Used in OnClickError as a catch-all for all other errors</summary>
	    Internal = 3,
	    
	    /// <summary>Used in OnClickError when the URI is invalid</summary>
	    UriInvalid = 0,
	    
	    /// <summary>Used in OnClickError when there is no handler set for the url</summary>
	    UriUnrecognized = 1, 
	    
	    /// <summary>Used in OnClickError when the age gate fails</summary>
	    AgeGateFailure = 2
	}
	
	/// <summary>
	/// Level kinds are numbered from 1, so a default value of zero matches no member.
	/// </summary>
	public enum CBLevelType
	{
		HIGHEST_LEVEL_REACHED				= 1,
		CURRENT_AREA						= 2,
		CHARACTER_LEVEL                     = 3, 
		OTHER_SEQUENTIAL                    = 4,
		OTHER_NONSEQUENTIAL                 = 5
	}
}
