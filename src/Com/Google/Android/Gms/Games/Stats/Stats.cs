namespace Com.Google.Android.Gms.Games.Stats {

  /// <summary>
  /// loadPlayerStats returns a pending result. Its result type exposes the PlayerStats.
  /// </summary>
  public interface Stats {

    /// <summary>
    /// Gets the stats for the currently signed in player.
    /// </summary>
    Com.Google.Android.Gms.Common.Api.PendingResult<Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(
      Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1,
      bool arg_bool_2);
  }

  public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {

    Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
  }
}
