// Stands in for the AdManager service object (ads, store, sharing, leaderboards, achievements),
// which is not rebuilt: videos always play to their end, the store always answers unpaid, and the
// other services only log what they would show.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public enum PageType { Menu, LvlSelection, Upgrade, InGame, LC, LF }
	public enum RewardType { Coins }

	public static AdManager instance;

	public static int LevelsUnlocked;
	public static int UpgradeUnlocked;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void RunActions(PageType page, int adFreq, int coins = 0)
	{
		Debug.Log("---- AdManager RunActions :::: " + page + " adFreq " + adFreq + " coins " + coins);
	}

	public void ShowMoreGames()
	{
		Debug.Log("---- AdManager :::: would show More Games");
	}

	public void ShowLeaderBoards()
	{
		Debug.Log("---- AdManager :::: would show Leaderboards");
	}

	public void ShowAchievements()
	{
		Debug.Log("---- AdManager :::: would show Achievements");
	}

	public void FacebookShare(int id)
	{
		Debug.Log("---- AdManager :::: would share on Facebook " + id);
	}

	// The video plays to its end, so the reward is given.
	public void ShowRewardVideo(int amount, RewardType type)
	{
		if (type == RewardType.Coins)
			StaticVariables.mi_TotalCoins += amount;
		Debug.Log("---- AdManager Reward Video watched :::: +" + amount + " " + type);
	}

	public void ShowRewardVideoWithCallback(System.Action<bool> callback)
	{
		Debug.Log("---- AdManager Reward Video watched :::: callback true");
		if (callback != null)
			callback(true);
	}

	// The store answers unpaid: nothing is unlocked, the callback gets false.
	public void BuyItem(int item, bool consumable, System.Action<bool> callback)
	{
		Debug.Log("---- AdManager BuyItem :::: item " + item + " not paid, nothing unlocked");
		if (callback != null)
			callback(false);
	}
}
