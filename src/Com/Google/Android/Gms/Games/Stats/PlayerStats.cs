namespace Com.Google.Android.Gms.Games.Stats {

  /// <summary>
  /// Stats for the signed-in player. Most float getters return NaN when no prediction exists. NaN
  /// never equals anything, itself included, so test with float.IsNaN. A comparison such as &gt;
  /// 0.5 is simply false for NaN. The percentile values run from 0 to 1.
  /// </summary>
  public interface PlayerStats {

    /// <summary>
    /// The average session length from the last 14-day period for the player in seconds, as
    /// predicted by server side analytics. Returns float.NaN if no prediction could be made.
    /// </summary>
    float getAverageSessionLength();

    /// <summary>
    /// The probability that this player will become inactive in the 7-day period following this
    /// call, as predicted by server side analytics. Returns float.NaN if no prediction could be
    /// made.
    /// </summary>
    float getChurnProbability();

    /// <summary>
    /// The number of days since the player was last seen playing this game. Returns 0 if the
    /// player is currently playing this game, or unknown if the player has never played. *
    /// </summary>
    int getDaysSinceLastPlayed();

    /// <summary>
    /// The number of in-app purchases the player has made. For automatically renewing
    /// subscriptions, every renewal is counted as a new purchase.
    /// </summary>
    int getNumberOfPurchases();

    /// <summary>
    /// The number of sessions the player has had in the last 30 days. Closely associated with
    /// session_percentile -- a higher value should coincide with a higher percentile.
    /// </summary>
    int getNumberOfSessions();

    /// <summary>
    /// Day 1 retention predicted by server side analytics. Range of 0 to 1. Value will be
    /// Float.NaN if not enough information to predict is available. Value is only valid for 24
    /// hours, after which it will be NaN.
    /// </summary>
    float getSessionPercentile();

    /// <summary>
    /// How much the player spend on in-app purchases compared to other app users for the past
    /// month, within the range of 0.00 to 1.00. Returns float.NaN if no prediction could be
    /// made.
    /// </summary>
    float getSpendPercentile();

    /// <summary>
    /// The probability that this player will spend money in the 7-day period following this call,
    /// as predicted by server side analytics. Returns float.NaN if no prediction could be made.
    /// </summary>
    float getSpendProbability();

    /// <summary>
    /// The probability that this player will be among the top spenders in the 7-day period
    /// following this call, as predicted by server side analytics. Returns float.NaN if no
    /// prediction could be made.
    /// </summary>
    float getHighSpenderProbability();

    /// <summary>
    /// The predicted total in-app spend of this player in the 28-day period following this call,
    /// as predicted by server side analytics. Returns float.NaN if no prediction could be made.
    /// </summary>
    float getTotalSpendNext28Days();
  }
}
