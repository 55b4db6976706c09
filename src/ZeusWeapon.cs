/*
 * Controls the Zeus button. It shows a gem price badge or a free badge. On click it either spends
 * 7 gems or requests a rewarded video, then hands off to SupportAnimation.ShowAnimation. The
 * static isTapZeus flag, which SupportAnimation raises, is cleared here once CountTime passes
 * TimeAttack.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class ZeusWeapon : MonoBehaviour
{
    public float TimeAttack=3;
    private float CountTime;
    public Button ZeusBtn;
    public GameObject Gems, Free;
    public static bool isTapZeus=false;
    public static int isClickUnityAds;

    private void OnEnable() {
        // Holding 7 gems shows the gem badge whether or not an ad is ready. With fewer gems, the
        // free badge appears only when a rewarded video is ready; otherwise neither badge is
        // changed.
        if(PlayerPrefs.GetInt("Gems") >= 7 && Advertisement.IsReady("rewardedVideo")){
            Gems.SetActive(true);
            Free.SetActive (false);
        }
        else if(PlayerPrefs.GetInt("Gems") >= 7){
            Gems.SetActive(true);
            Free.SetActive (false);
        }
        else if(Advertisement.IsReady("rewardedVideo")){
            Gems.SetActive(false);
            Free.SetActive(true);
        }
           Animator animClick = GameObject.Find("ZeusBtn").GetComponent<Animator>();
            animClick.SetTrigger("On");
    }

    void Start(){
        ZeusBtn.interactable = true;
        isTapZeus = false;
    }

    void Update(){
             if (isTapZeus)
            {
                CountTime += Time.deltaTime;
                if (CountTime > TimeAttack)
                {
                    isTapZeus = false;
                }
            }
    }

    public void ZeusWeaponClicked(){
        SoundManager.instance.OnClick_btnScroll();
        if(PlayerPrefs.GetInt("Gems") >= 7)
        {
            Animator animClick = GameObject.Find("ZeusBtn").GetComponent<Animator>();
            animClick.SetTrigger("Off");
            PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") - 7);
            // The gem charge is saved at once, before the attack starts.
            PlayerPrefs.Save();
            ZeusBtn.interactable = false;
             FindObjectOfType<SupportAnimation>().ShowAnimation();
            Gems.SetActive(false);
            Free.SetActive (false);
        }
        else{
            // isClickUnityAds marks that a rewarded ad is pending; UnityAdCallBack clears it.
            isClickUnityAds = 1;
            FindObjectOfType<AdManagerUnity>().ShowAd("rewardedVideo");
        }
    }

    /// <summary>
    /// Repeats the gem path's steps without charging gems.
    /// </summary>
    public void UnityAdCallBack(){
        Animator animClick = GameObject.Find("ZeusBtn").GetComponent<Animator>();
        animClick.SetTrigger("Off");
        ZeusBtn.interactable = false;
        FindObjectOfType<SupportAnimation>().ShowAnimation();
        isClickUnityAds = 0;
        Gems.SetActive(false);
            Free.SetActive (false);
    }

}
