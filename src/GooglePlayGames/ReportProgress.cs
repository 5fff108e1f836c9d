/*
 * Reports a double progress value for a string id and takes an Action<bool> callback.
 */
using System;

namespace GooglePlayGames
{
	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
