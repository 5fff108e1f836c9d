/*
 * Declares the contract for an operation result that exposes its outcome as a Status.
 */
namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result
	{
		Status getStatus();
	}
}
