/*
 * Drives the level-select menu. On enable it hides the start popup, reveals a level panel for each
 * passed level plus the next one, and shows the star total. A level button pops the start popup up
 * and stores the chosen index under the Level key. A difficulty button then stores Grade 1 to 3
 * and opens the gun picker, so both keys are set before play. Other buttons play the click sound
 * and open settings, achievements, the exit panel or the leaderboard, with settings and exit also
 * showing ads. Upgrade fades through a transition canvas into the Upgrade scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class SelectLevel : MonoBehaviour
{
    public Button btn_Setting;
    public Button btn_Easy, btn_Medium, btn_Hard;

    public Button btn_Achievement, btn_Exit,btn_Upgrade,btn_Ranking;

    public Button[] btn_Level;

    public GameObject[] panel_Level;
    public GameObject panelStart, panelMap;
    public GameObject panel_PickGun;
    public GameObject panel_Setting;

    public GameObject panel_Achievement;

    public GameObject Panel_Exit;
    private int level;
    public Text text_TotalStar;
    bool isClick=false;


    // Start is called before the first frame update
    void Start()
    {
        // A tutorial counter of 0 is bumped to 1 on the first visit. DataManager.Instance must
        // already exist here; its own OnEnable sets it up.
        if (DataManager.Instance.CheckTutorial == 0)
        {
            DataManager.Instance.AddCheckTutorial(1);
        }
        
        btn_Easy.onClick.AddListener(() => { OnclickButtonEasy(); });
        btn_Medium.onClick.AddListener(() => { OnclickButtonMedium(); });
        btn_Hard.onClick.AddListener(() => { OnclickButtonHard(); });

        btn_Setting.onClick.AddListener(() => { OnclickButtonSetting(); });
        
        btn_Exit.onClick.AddListener(() =>{OnClickExit();});
      
        // Each level button passes its fixed index, so btn_Level needs at least 20 entries or this
        // Start throws.
        btn_Level[0].onClick.AddListener(() => { OnclickButtonLevel(0); });
        btn_Level[1].onClick.AddListener(() => { OnclickButtonLevel(1); });
        btn_Level[2].onClick.AddListener(() => { OnclickButtonLevel(2); });
        btn_Level[3].onClick.AddListener(() => { OnclickButtonLevel(3); });
        btn_Level[4].onClick.AddListener(() => { OnclickButtonLevel(4); });
        btn_Level[5].onClick.AddListener(() => { OnclickButtonLevel(5); });
        btn_Level[6].onClick.AddListener(() => { OnclickButtonLevel(6); });
        btn_Level[7].onClick.AddListener(() => { OnclickButtonLevel(7); });
        btn_Level[8].onClick.AddListener(() => { OnclickButtonLevel(8); });
        btn_Level[9].onClick.AddListener(() => { OnclickButtonLevel(9); });
        btn_Level[10].onClick.AddListener(() => { OnclickButtonLevel(10); });
        btn_Level[11].onClick.AddListener(() => { OnclickButtonLevel(11); });
        btn_Level[12].onClick.AddListener(() => { OnclickButtonLevel(12); });
        btn_Level[13].onClick.AddListener(() => { OnclickButtonLevel(13); });
        btn_Level[14].onClick.AddListener(() => { OnclickButtonLevel(14); });
        btn_Level[15].onClick.AddListener(() => { OnclickButtonLevel(15); });
        btn_Level[16].onClick.AddListener(() => { OnclickButtonLevel(16); });
        btn_Level[17].onClick.AddListener(() => { OnclickButtonLevel(17); });
        btn_Level[18].onClick.AddListener(() => { OnclickButtonLevel(18); });
        btn_Level[19].onClick.AddListener(() => { OnclickButtonLevel(19); });

        btn_Achievement.onClick.AddListener(() =>{OnclickButtonAchievement();});
         btn_Upgrade.onClick.AddListener(() => {OnclickButtonUpgrade(); });
        btn_Ranking.onClick.AddListener(() => {OnclickButtonRanking(); });
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnEnable() {
        // A zero-duration tween collapses the start popup at once, so it stays hidden until a
        // level is chosen.
        panelStart.gameObject.transform.DOScale(0, 0);
        // Panels 0 through CountLevelPass are shown, capped at the array length. With
        // CountLevelPass at 2 the first three panels appear; with no key yet, only panel 0 does.
        for (int i = 0; i <= PlayerPrefs.GetInt("CountLevelPass") && i < panel_Level.Length; i++)
            panel_Level[i].gameObject.SetActive(true);

        text_TotalStar.text = "X " + PlayerPrefs.GetInt("StarCount");
    }

    private void OnclickButtonSetting()
    {
        SoundManager.instance.ButtonOnclick();
        panel_Setting.SetActive(true);
        // Random.Range with ints excludes the upper bound, so the roll is 1 to 4: 1 plays a video
        // ad, 2 an interstitial, and 3 or 4 no ad.
        int randomAds = Random.Range(1,5);
        if(randomAds == 1){
            FindObjectOfType<AdManagerUnity>().ShowAd("video");
        }
        else if(randomAds == 2){
            AdmobBannerController.Instance.ShowInterstitial();
        }
    }

    private void OnclickButtonLevel(int index)
    {
        SoundManager.instance.ButtonOnclick();
        // Snapping to 1.1 and easing back to 1 over half a second gives the popup a small bounce
        // as it appears.
        panelStart.gameObject.transform.DOScale(1.1f, 0);
        panelStart.gameObject.transform.DOScale(1f, 0.5f);
        // Victory later reads this key to update StarLevel_ for this index and the unlock count.
        PlayerPrefs.SetInt("Level", index); 
    }

    private void OnclickButtonEasy(){
        
        SoundManager.instance.ButtonOnclick();
        panel_PickGun.SetActive(true);
        panelStart.gameObject.transform.DOScale(0f,0);
        // The Grade value of 1 to 3 becomes the star rating and reward divisor that Victory
        // applies on a win.
        PlayerPrefs.SetInt("Grade", 1);
    }

    private void OnclickButtonMedium(){
       
        SoundManager.instance.ButtonOnclick();
        panel_PickGun.SetActive(true);
        panelStart.gameObject.transform.DOScale(0f,0);
        PlayerPrefs.SetInt("Grade", 2);
    }

    private void OnclickButtonHard(){
       
        SoundManager.instance.ButtonOnclick();
        panel_PickGun.SetActive(true);
        panelStart.gameObject.transform.DOScale(0f,0);
        PlayerPrefs.SetInt("Grade", 3);
    }    

    private void OnclickButtonAchievement(){
        SoundManager.instance.ButtonOnclick();
        panel_Achievement.SetActive(true);
    }

    private void OnclickButtonUpgrade()
    {
        // isClick stops a second press from starting another transition coroutine. It is not
        // cleared here, as the scene is left afterwards.
        if (isClick == false)
        {
            isClick = true;
            SoundManager.instance.ButtonOnclick();
            StartCoroutine(LoadUpgrade());
        }
    }
    private void OnclickButtonRanking()
    {
        SoundManager.instance.ButtonOnclick();
        FindObjectOfType<LeaderboardController>().ShowLeaderBoard();
        Debug.Log("Clicked Ranking");
    }
    
    void Back_Escape()
    {
        Panel_Exit.SetActive(true);
    }

    void OnClickExit()
    {
        int randomAds = Random.Range(1,4);
        if(randomAds == 1){
            FindObjectOfType<AdManagerUnity>().ShowAd("video");

        }
        else{
            FindObjectOfType<AdManagerUnity>().ShowAd("video");

        }
        SoundManager.instance.ButtonOnclick();
        Panel_Exit.SetActive(true);
    }
    void OnclickFreeMONEY(){
        SoundManager.instance.ButtonOnclick();
    }
    IEnumerator LoadUpgrade()
    {
        // The transition animator is found through an object named NextSceneCanvas, which must
        // exist in the scene.
        Animator animConvert = GameObject.Find("NextSceneCanvas").GetComponentInChildren<Animator>();

        yield return new WaitForSeconds(1);

        // About one second after the click, the In trigger plays with the gate sound. A second
        // later Out fires, just before the Upgrade scene loads.
        animConvert.SetTrigger("In");
        SoundManager.instance.GateClose();
        yield return new WaitForSeconds(1f);

        animConvert.SetTrigger("Out");
        SceneManager.LoadScene("Upgrade");
    }
}
