using UnityEngine;

/// <summary>
/// The coin shop. isClickFreeCoins marks that it asked for the rewarded video.
/// </summary>
public class ShopCoins : MonoBehaviour
{
	public static int isClickFreeCoins; //0 is not watching, 1 is watching

	/// <summary>
	/// Reward for a finished rewarded ad: 500 coins, saved at once.
	/// </summary>
	public void onClickFreeCoinCallBack()
	{
		SoundManager.instance.SoundTakeMONEY();
		PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 500);
		PlayerPrefs.Save();
		isClickFreeCoins = 0;
	}
}
