/*
 * Callback that receives a finished result; R must implement Result, so getStatus is available.
 */
namespace Com.Google.Android.Gms.Common.Api
{
	public interface ResultCallback<R> where R : Result
	{
		void onResult(R result);
	}
}
