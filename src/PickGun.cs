using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loadout panel opened after the difficulty. The loadout is PlayerPrefs "NumberGun": five places,
/// a tower type each ('1'..'9', 'a' for 10), '0' for an empty place.
/// </summary>
public class PickGun : MonoBehaviour
{
	public static PickGun instance;
	public GameObject[] gunWar; // the chosen guns' panels (ChooseGun), gunWar[type - 1]
	const string gunCode = "0123456789a"; // gunCode[type]

	void Awake()
	{
		instance = this;
	}

	// Shows the guns of the saved loadout.
	void OnEnable()
	{
		string numberGun = PlayerPrefs.GetString("NumberGun");
		for (int i = 0; i < gunWar.Length; i++)
		{
			gunWar[i].SetActive(numberGun.IndexOf(gunCode[i + 1]) >= 0);
		}
	}

	public int Count0()
	{
		int count = 0;
		foreach (char c in PlayerPrefs.GetString("NumberGun"))
		{
			if (c == '0')
			{
				count++;
			}
		}
		return count;
	}

	public void DelGunWar(int gun)
	{
		PlayerPrefs.SetString("NumberGun", PlayerPrefs.GetString("NumberGun").Replace(gunCode[gun], '0'));
	}

	// Puts the gun in the first empty place, unless the loadout is full or holds it already.
	public void AddGunWar(int gun)
	{
		SoundManager.instance.OnClick_btnScroll();
		string numberGun = PlayerPrefs.GetString("NumberGun");
		int place = numberGun.IndexOf('0');
		if (place >= 0 && numberGun.IndexOf(gunCode[gun]) < 0)
		{
			PlayerPrefs.SetString("NumberGun", numberGun.Substring(0, place) + gunCode[gun] + numberGun.Substring(place + 1));
			gunWar[gun - 1].SetActive(true);
		}
	}

	public void PlayGame()
	{
		SoundManager.instance.ButtonOnclick();
		SceneManager.LoadScene("Level" + (PlayerPrefs.GetInt("Level") + 1));
	}
}
