/*
 * Handles a won level when its panel is enabled. It restores normal time, plays the victory sound,
 * records stars, unlocks the next level, shows the score and turns it into a money reward saved in
 * PlayerPrefs. The Finish button bumps counters and fades back to the GameMenu scene, where an ad
 * may follow. The static isQuitGameOver flag is false from Start until Finish is pressed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Victory : MonoBehaviour
{
    public Button btn_Finish;
    public GameObject panel_Victory;
    public GameObject panel_Image, panel_Defeat;
    GameManagerBehavior gameManager;
    public Animator WinAnimator;
    public Text money;
    public Text score;
    float takeMoney;
    public static bool isQuitGameOver;

    // Start is called before the first frame update
    void Start()
    {
        btn_Finish.onClick.AddListener(() => { OnclickFinish(); });
        isQuitGameOver = false;
    }
    private void Awake() {
       // Awake runs before OnEnable, so gameManager is ready when the win handling reads Score.
       gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnEnable() {
        // Time.timeScale is set to 1 so scaled time runs, which the WaitForSeconds delays in
        // LoadHome depend on.
        Time.timeScale = 1;

        panel_Defeat.SetActive(false);
        SoundManager.instance.musicSource.Stop();
        SoundManager.instance.Victory_Sound();
        // Stars only move upward. With StarLevel_3 at 1 and Grade 3, StarCount rises by 2 (minus
        // 1, plus 3) and StarLevel_3 becomes 3. A lower or equal grade leaves both unchanged.
        if(PlayerPrefs.GetInt("Grade") > PlayerPrefs.GetInt("StarLevel_" + PlayerPrefs.GetInt("Level"))){
            PlayerPrefs.SetInt("StarCount", PlayerPrefs.GetInt("StarCount") - PlayerPrefs.GetInt("StarLevel_" + PlayerPrefs.GetInt("Level")) + PlayerPrefs.GetInt("Grade"));
            PlayerPrefs.SetInt("StarLevel_" + PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Grade"));
        }
        // Winning the highest unlocked level raises CountLevelPass by one, which makes SelectLevel
        // show the next panel. Replaying an older level changes nothing.
        if (PlayerPrefs.GetInt("Level") == PlayerPrefs.GetInt("CountLevelPass"))
        {
            PlayerPrefs.SetInt("CountLevelPass", PlayerPrefs.GetInt("Level") + 1);
        }
        ShowWinAnimaton();
        score.text = "SCORE : " + gameManager.Score;
        takeMoney = 0;
       // Harder grades divide by less. A Score of 720 gives 20 on Grade 1, 25 after truncation on
       // Grade 2, and 36 on Grade 3. With no Grade set, no case matches and the reward stays 0.
       switch(PlayerPrefs.GetInt("Grade")){
            case 1:
            takeMoney = gameManager.Score/36;
            PlayerPrefs.SetInt("WinEasy", PlayerPrefs.GetInt("WinEasy") + 1);
            break;
            case 2:
            takeMoney = gameManager.Score/28;
            PlayerPrefs.SetInt("WinMedium", PlayerPrefs.GetInt("WinMedium") + 1);
            break;
            case 3:
            takeMoney = gameManager.Score/20;
            PlayerPrefs.SetInt("WinHard", PlayerPrefs.GetInt("WinHard") + 1);
            break;
        }
        money.text = "" + (int) takeMoney;
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + (int) takeMoney);

    }

    public void OnclickFinish()
    {
        isQuitGameOver = true;
        SoundManager.instance.ButtonOnclick();
        SoundManager.instance.musicSource.Stop();
        PlayerPrefs.SetInt("VictoryTimes", PlayerPrefs.GetInt("VictoryTimes") + 1);
        PlayerPrefs.SetInt("IDSceneIsLoaded", 0); 
        StartCoroutine(LoadHome());
    }

    IEnumerator LoadHome()
    {
        Animator animConvert = GameObject.Find("NextSceneCanvas").GetComponentInChildren<Animator>();

        yield return new WaitForSeconds(1);

        animConvert.SetTrigger("In");
        SoundManager.instance.GateClose();
        yield return new WaitForSeconds(1f);

        animConvert.SetTrigger("Out");
        SceneManager.LoadScene("GameMenu");
        // LoadScene takes effect at the next frame, so this roll still runs. A roll of 1 shows a
        // video ad if a rewarded video is ready, or an interstitial otherwise; 2 shows a video ad;
        // 3 shows none.
        int randomAds = Random.Range(1,4);
        if(randomAds == 1){
            if(Advertisement.IsReady("rewardedVideo")){
                FindObjectOfType<AdManagerUnity>().ShowAd("video");
            }
            else{
                AdmobBannerController.Instance.ShowInterstitial();
            }
        }
        else if(randomAds == 2){
            FindObjectOfType<AdManagerUnity>().ShowAd("video");
        }
    }

    public void ShowWinAnimaton()
    {
        FindObjectOfType<Control_PlayGame>().FinishGame();
        WinAnimator.SetTrigger("Running");
    }
}
