// Stand-in for the Google Play services Java bindings: the API and games-statistics types the game's interfaces name.
namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>Outcome status of a Google API call.</summary>
    public class Status
    {
    }

    /// <summary>A result that is delivered later.</summary>
    public class PendingResult<R>
    {
    }

    /// <summary>Connection to Google Play services.</summary>
    public class GoogleApiClient
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>A player's statistics.</summary>
    public interface PlayerStats
    {
    }

    /// <summary>Java object carrying a load-player-stats result.</summary>
    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
