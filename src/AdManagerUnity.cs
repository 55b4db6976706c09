/*
 * Keeps one persistent ad manager that initializes the ads SDK with gameID, shows an ad on request
 * and, when a shown ad finishes, hands the reward to whichever shop or weapon screen raised its
 * static flag. Every result, whether finished, skipped or failed, re-runs initialization before
 * the next show.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManagerUnity : MonoBehaviour 
{
    //PUT THE IDENTIFIER FOR ANDROID OR IPHONE HERE
    [SerializeField]
    private string gameID = "YOUR_GAME_ID";

    //BUT YOU CAN LEAVE THE IDENTIFIER FOR
    //THE CURRENT PLATFORM (i.e. NO IFDEFS OR OTHERS) 
    //ONLY ONE PLATFORM
    //THIS WILL SET THE GAME ID
    

    public static AdManagerUnity Instance { get; private set; }

    private void Awake()
    {
        // The first instance survives scene loads; any later copy destroys its own GameObject, so
        // Instance keeps pointing at the first one.
        if(Instance)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        
    }

    // Use this for initialization
    void Start()
    {
        Advertisement.Initialize(gameID);
    }

    public void ShowAd(string zone = "")
    {
    // An empty zone becomes null so the SDK falls back to its default placement.
    if (string.Equals(zone, string.Empty))
        {
            zone = null;
        }

        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;

        if (Advertisement.IsReady(zone))
        {
            Advertisement.Show(zone, options);
        }
        else
        {
            // When no ad is ready, it re-initializes and calls Show straight away without waiting.
            Advertisement.Initialize(gameID);
            Advertisement.Show(zone, options);
        }
    }

    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            // Each listener is called only if its static flag equals 1, so several can fire for
            // one ad, each found through FindObjectOfType.
            case ShowResult.Finished:
                Advertisement.Initialize(gameID);
                if(SceneShopController.isWatchVideoAds == 1){
					FindObjectOfType<SceneShopController> ().VideoAdsCallBack ();
				}
				if(ShopCoins.isClickFreeCoins == 1){
					FindObjectOfType<ShopCoins> ().onClickFreeCoinCallBack ();
				}
				if(ZeusWeapon.isClickUnityAds == 1){
					FindObjectOfType<ZeusWeapon> ().UnityAdCallBack ();
				}
				break;
            case ShowResult.Skipped:
                Advertisement.Initialize(gameID);
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                Advertisement.Initialize(gameID);
                Debug.Log("I swear this has never happened to me before");
                break;
        }
    }

    /// <summary>
    /// Freezes game time while an ad is on screen, then restores the previous time scale, for
    /// example 1 back to 1.
    /// </summary>
    IEnumerator WaitForAd()
    {
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        // Waits one frame before polling isShowing.
        yield return null;

        while (Advertisement.isShowing)
        {
            yield return null;
        }

        Time.timeScale = currentTimeScale;
    }
}
