// Stands in for the Play services, Play Games and mobile-ads plugin types that the declarations in
// src/ name and no job calls: empty declarations.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }
	public class PendingResult<R> { }
	public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class PlayerStats { }
	public class Stats_LoadPlayerStatsResultObject { }
}

namespace GooglePlayGames.BasicApi
{
	public class PlayerStats { }
	public enum CommonStatusCodes { }
	public class PlayGamesClientConfiguration { }
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration { }
	public class TokenClient { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }
}

namespace GoogleMobileAds.Api
{
	public class AdRequest { }
	public class AdFailedToLoadEventArgs : System.EventArgs { }
	public class CustomNativeEventArgs : System.EventArgs { }
}
