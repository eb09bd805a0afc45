namespace Com.Google.Android.Gms.Common.Api {

  /// <summary>
  /// Implemented by API call results and exposes the call's Status.
  /// </summary>
  public interface Result {

    /// <summary>Returns the <see cref="Com.Google.Android.Gms.Common.Api.Status"/> result object</summary>

    Com.Google.Android.Gms.Common.Api.Status getStatus();
  }
}
