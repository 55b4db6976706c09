/*
 * Runs the defeat screen. Enabling it unpauses time, hides the victory panel, swaps the music for
 * the defeat sound and tells Control_PlayGame the game is finished. The finish button sets the
 * static quit flag and stores 0 under IDSceneIsLoaded. A coroutine then plays the NextSceneCanvas
 * transition, loads GameMenu and may show an ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GameOver : MonoBehaviour
{
    public Button btn_Finish;
    public GameObject panel_GameOver;
    public GameObject panel_Image;
    public GameObject panel_victory;
    public Animator LoseAnimator;
    private ParticleSystem FireParticle;
    /// <summary>
    /// Public static so other scripts can read it; Start resets it to false and OnclickFinish sets
    /// it true.
    /// </summary>
    public static bool isQuitGameOver;
    // Start is called before the first frame update
    void Start()
    {
        btn_Finish.onClick.AddListener(() => OnclickFinish());
        isQuitGameOver = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnEnable()
    {
        Time.timeScale = 1;
        panel_victory.SetActive(false);
        SoundManager.instance.musicSource.Stop();
        SoundManager.instance.Defeat_Sound();
        ShowLoseAnimaton();
    }
    public void OnclickFinish()
    {
        isQuitGameOver = true;
        SoundManager.instance.ButtonOnclick();
        SoundManager.instance.musicSource.Stop();
        PlayerPrefs.SetInt("IDSceneIsLoaded", 0);
        StartCoroutine(LoadHome());
    }
    public void ShowLoseAnimaton()
    {
        FindObjectOfType<Control_PlayGame>().FinishGame();
        LoseAnimator.SetTrigger("Running");
    }
    IEnumerator LoadHome()
    {
        Animator animConvert = GameObject.Find("NextSceneCanvas").GetComponentInChildren<Animator>();
        yield return new WaitForSeconds(1f);
        animConvert.SetTrigger("In");
        SoundManager.instance.GateClose();
        yield return new WaitForSeconds(1f);
        animConvert.SetTrigger("Out");
        SceneManager.LoadScene("GameMenu");


        // The integer upper bound is exclusive, so the roll is 1, 2 or 3. A 1 shows the rewarded
        // video if ready and an AdMob interstitial otherwise, a 2 shows the video, and a 3 shows
        // nothing.
        int randomAds = Random.Range(1, 4);
        if (randomAds == 1)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                FindObjectOfType<AdManagerUnity>().ShowAd("video");
            }
            else
            {
                AdmobBannerController.Instance.ShowInterstitial();
            }
        }
        else if (randomAds == 2)
        {
            FindObjectOfType<AdManagerUnity>().ShowAd("video");
        }
    }
}
