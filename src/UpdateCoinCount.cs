/*
 * Shows StaticVariables.mi_TotalCoins in a Text, checking each frame and rewriting the text only
 * when the count changes.
 */
using UnityEngine;

using UnityEngine.UI;

public class UpdateCoinCount : MonoBehaviour {

	public Text _CoinText;

	/// <summary>
	/// -1 marks that nothing is shown yet; unless the total is -1, the first Update writes the
	/// text.
	/// </summary>
	int currentCoinVal = -1;
	
	void OnAwake () {
	    _CoinText = GetComponent<Text>();
		currentCoinVal = StaticVariables.mi_TotalCoins;
		_CoinText.text = "" + currentCoinVal;
	}
	
	// Update is called once per frame
	void Update () {
		if(currentCoinVal != StaticVariables.mi_TotalCoins)
		{
			 currentCoinVal = StaticVariables.mi_TotalCoins;
			_CoinText.text = "" + currentCoinVal;
		}
	}
}
