/*
 * Banner size options numbered from one; TABLET_BANNER is marked Obsolete, so any use of it raises
 * a warning at build time.
 */
using System;

public enum IronSourceBannerSize
{
	BANNER = 1,
	LARGE_BANNER = 2,
	RECTANGLE_BANNER = 3,
	[Obsolete]
	TABLET_BANNER = 4,
	SMART_BANNER = 5
}
