using UnityEngine;

/// <summary>
/// id constant class to store all the Google Play credentials
/// If you don't have them already, get the credentials form google developer site and insert into this class.
/// </summary>
public static class GPGSIds
{
	/// <summary>
	/// Const strings are copied into callers at compile time, so changing an id means rebuilding
	/// every assembly that uses it.
	/// </summary>
	public const string achievement_3 = "YOUR_ACHIEVEMENT_3_ID";
	public const string achievement_4 = "YOUR_ACHIEVEMENT_4_ID";
	public const string achievement_5 = "YOUR_ACHIEVEMENT_5_ID";
	public const string achievement_6 = "YOUR_ACHIEVEMENT_6_ID";
	public const string achievement_7 = "YOUR_ACHIEVEMENT_7_ID";
	public const string achievement_8 = "YOUR_ACHIEVEMENT_8_ID";
	public const string achievement_9 = "YOUR_ACHIEVEMENT_9_ID";
	public const string achievement_10 = "YOUR_ACHIEVEMENT_10_ID";




	public const string leaderboard_best_score = "YOUR_LEADERBOARD_BEST_SCORE_ID";

	public const string achievement_1 = "YOUR_ACHIEVEMENT_1_ID";
	public const string achievement_2 = "YOUR_ACHIEVEMENT_2_ID";



  }
