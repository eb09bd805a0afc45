/*
 * Callback contract that hands a finished Result-typed value to onResult.
 */
namespace Com.Google.Android.Gms.Common.Api {

  public interface ResultCallback<R>
       where R : Com.Google.Android.Gms.Common.Api.Result {

    void onResult(R arg_Result_1);
  }
}
