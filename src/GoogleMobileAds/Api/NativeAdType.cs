/*
 * Native ad kinds; CustomTemplate, numbered zero, is the only member and the default value.
 */
namespace GoogleMobileAds.Api
{
	public enum NativeAdType
	{
		CustomTemplate = 0
	}
}
