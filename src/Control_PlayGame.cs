/*
 * Runs the in-game speed and pause controls and shows the guns picked for the match. OnEnable
 * reads the saved loadout string and turns on the matching gun objects. The buttons wired in Start
 * set the global Time.timeScale to 2, 1 or 0 and switch which of the x1 and play buttons is
 * visible. FinishGame hides the four control buttons by scaling them to 0, and Start scales them
 * back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Control_PlayGame : MonoBehaviour
{
    public Button btn_x2;// nut x2
    public Button btn_x1;// tron thanh x1
    public Button btn_pause; // nut dung tam thoi
    public Button btn_play; // nut choi tiep
    public Button btn_Setting; // nut cai dat

    public GameObject panel_Setting; // panle cai dat
    public GameObject[] Gun_play; // nhung gun se show ra khi vao trong game

    // Start is called before the first frame update
    void Start()
    {
        btn_x2.onClick.AddListener(() => { OnclickButtonX2(); });
        btn_x1.onClick.AddListener(() => { OnclickButtonX1(); });
        btn_pause.onClick.AddListener(() => { OnclickButtonPause(); });
        btn_play.onClick.AddListener(() => { OnclickButtonPlay(); });
        btn_Setting.onClick.AddListener(() => { OnclickButtonSetting(); });
        btn_x2.gameObject.transform.DOScale(1f, 0f);
        btn_x1.gameObject.transform.DOScale(1f, 0f);
        btn_pause.gameObject.transform.DOScale(1f, 0f);
        btn_play.gameObject.transform.DOScale(1f, 0f);
    }

    // Update is called once per frame
    void Update()
    {
 
    }

    public void FinishGame()
    {
        btn_x2.gameObject.transform.DOScale(0f, 0f);
        btn_x1.gameObject.transform.DOScale(0f, 0f);
        btn_pause.gameObject.transform.DOScale(0f, 0f);
        btn_play.gameObject.transform.DOScale(0f, 0f);
    }

    private void OnEnable()
    {
        // The string must hold at least five characters. Each of the first five is a slot: '0' is
        // empty, a digit picks Gun_play[digit-1], and 'a' means 10. For "3a000", Gun_play[2] and
        // Gun_play[9] are turned on.
        string numberGun = PlayerPrefs.GetString("NumberGun");

        for (int i = 0; i < 5; i++)
        {
            int x;
            if (numberGun[i].Equals('a'))
            {
                x = 10;
            }
            else
            {
                x = int.Parse(numberGun[i] + string.Empty);
            }
            if (x != 0)
            {
                Gun_play[x - 1].SetActive(true);
            }
        }
    }

    void OnclickButtonX2()
    {
        SoundManager.instance.ButtonOnclick();
        btn_x1.gameObject.SetActive(true);
        btn_play.gameObject.SetActive(false);
        Time.timeScale = 2f;
    }
    void OnclickButtonX1()
    {
        SoundManager.instance.ButtonOnclick();
        btn_x1.gameObject.SetActive(false);
        btn_play.gameObject.SetActive(false);
        Time.timeScale = 1f;
    }
    void OnclickButtonPause()
    {
        SoundManager.instance.ButtonOnclick();
        btn_play.gameObject.SetActive(true);
        btn_x1.gameObject.SetActive(false);
        // A time scale of 0 stops scaled time for the whole game until another button sets the
        // scale again.
        Time.timeScale = 0f;
    }
    void OnclickButtonPlay()
    {
        SoundManager.instance.ButtonOnclick();
        btn_play.gameObject.SetActive(false);
        btn_x1.gameObject.SetActive(false);
        Time.timeScale = 1f;
    }
    void OnclickButtonSetting()
    {
        SoundManager.instance.ButtonOnclick();
        panel_Setting.SetActive(true);
        Time.timeScale = 1f;
    }

}
