/*
 * Drives the settings panel and keeps four choices in PlayerPrefs under the keys Music, Sound,
 * Grid and Vibrate. Each choice has an On and an Off button, and showing the On button marks the
 * choice as enabled. OnEnable rebuilds that state from PlayerPrefs, and each click handler flips
 * the shown button and writes the new value. Music clicks also stop or restart the music source,
 * and the grid choices show or hide GridMap. Back and Reset restore timeScale in level scenes
 * before closing the panel or opening the reset dialog.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MainSetting : MonoBehaviour
{
    //Setting
    public Button btn_MusicOn;
    public Button btn_MusicOff;
    public Button btn_SoundOn;
    public Button btn_SoundOff;
    public Button btn_Back;
    public Button btn_Reset;

    public Button btn_VibrateOff;
    public Button btn_VibrateOn;

    public Button btn_GridOn;
    public Button btn_GridOff;
    public Button btn_AlwayOn;
    public Button btn_AlwayOff;

    public GameObject panel_Setting;
    public GameObject panel_Reset;
    public GameObject panel_Button;
    public GameObject GridMap;
    public GameObject GameObject_parent;

    private GameManagerBehavior gameManager;

    // Use this for initialization
    void Start()
    {
        btn_Back.onClick.AddListener(() =>
        {
            OnclickBack();
        });

        btn_MusicOn.onClick.AddListener(() =>
        {
            OnclickMusic(1);
        });
        btn_MusicOff.onClick.AddListener(() =>
        {
            OnclickMusic(0);
        });

        btn_SoundOn.onClick.AddListener(() =>
        {
            OnclickSound(1);
        });
        btn_SoundOff.onClick.AddListener(() =>
        {
            OnclickSound(0);
        });

        btn_VibrateOn.onClick.AddListener(() =>
        {
            OnclickVibrate(1);
        });
        btn_VibrateOff.onClick.AddListener(() =>
        {
            OnclickVibrate(0);
        });

        btn_GridOn.onClick.AddListener(() =>
        {
            OnclickGrid(1);
        });
        btn_GridOff.onClick.AddListener(() =>
        {
            OnclickGrid(0);
        });

        btn_AlwayOn.onClick.AddListener(() =>
        {
            OnclickAlway(1);
        });
        btn_AlwayOff.onClick.AddListener(() =>
        {
            OnclickAlway(0);
        });

        btn_Reset.onClick.AddListener(() =>
        {
            OnclickReset();
        });
    }

    /// <summary>
    /// Awake runs before OnEnable, so the GameManager lookup here is ready when OnEnable reads
    /// scenesValue. While CheckTutorial is 0, every toggle is set back to enabled on each load.
    /// </summary>
    void Awake()
    {

        if (DataManager.Instance.CheckTutorial == 0)
        {
            PlayerPrefs.SetInt("Music", 1);
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.SetInt("Grid", 1);
            PlayerPrefs.SetInt("Vibrate", 1);
        }
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
    }
    // Update is called once per frame
    void Update()
    {
    }
    void OnEnable()
    {
        // A missing key reads as 0, so an unset Music, Sound or Vibrate shows its Off state.
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            btn_MusicOn.gameObject.SetActive(true);
        }
        else
        {
            btn_MusicOn.gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            btn_SoundOn.gameObject.SetActive(true);
        }
        else
        {
            btn_SoundOn.gameObject.SetActive(false);
        }

        // Grid holds three states: 0 off, 1 on and 2 always, and only the always state makes the
        // handlers show GridMap. Any other stored value leaves both buttons as they were.
        if (PlayerPrefs.GetInt("Grid") == 1)
        {
            btn_GridOn.gameObject.SetActive(true);
            btn_AlwayOn.gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Grid") == 0)
        {
            btn_GridOn.gameObject.SetActive(false);
            btn_AlwayOn.gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Grid") == 2)
        {
            btn_GridOn.gameObject.SetActive(false);
            btn_AlwayOn.gameObject.SetActive(true);
        }

        if (PlayerPrefs.GetInt("Vibrate") == 1)
        {
            btn_VibrateOn.gameObject.SetActive(true);
        }
        else
        {
            btn_VibrateOn.gameObject.SetActive(false);
        }
        // The pop-in tween runs on scaled time, so the game is unpaused while it plays and paused
        // again when it completes, if the panel is still open. This only happens when scenesValue
        // is not 0.
        if (gameManager.scenesValue != 0)
        {
            Time.timeScale = 1;
        }
        panel_Button.gameObject.transform.DOScale(1.2f, 0f);
        panel_Button.gameObject.transform.DOScale(1f, 0.5f).OnComplete(() =>
        {
            if (gameManager.scenesValue != 0 && panel_Setting.activeInHierarchy)
            {
                Time.timeScale = 0;
            }
        });
    }
    /// <summary>
    /// index is 1 when the visible On button was pressed, so the user is turning music off; 0 turns
    /// it on. The other toggles read index the same way.
    /// </summary>
    void OnclickMusic(int index)
    {
        SoundManager.instance.ButtonOnclick();
        if (index == 1)
        {
            btn_MusicOn.gameObject.SetActive(false);
            PlayerPrefs.SetInt("Music", 0);
            SoundManager.instance.musicSource.Stop();
        }
        else
        {
            btn_MusicOn.gameObject.SetActive(true);
            // scenesValue 0 picks the map track SoundMap; any other value picks the level track
            // SoundLevel.
            if (gameManager.scenesValue == 0)
            {
                SoundManager.instance.musicSource.clip = gameManager.SoundMap;
                SoundManager.instance.musicSource.Play();
            }
            else
            {
                SoundManager.instance.musicSource.clip = gameManager.SoundLevel;
                SoundManager.instance.musicSource.Play();
            }
            PlayerPrefs.SetInt("Music", 1);
        }
    }
    void OnclickSound(int index)
    {
        
        SoundManager.instance.ButtonOnclick();
        if (index == 1)
        {
            btn_SoundOn.gameObject.SetActive(false);
            PlayerPrefs.SetInt("Sound", 0);
        }
        else
        {
            btn_SoundOn.gameObject.SetActive(true);
            PlayerPrefs.SetInt("Sound", 1);
        }

    }

    /// <summary>
    /// Choosing plain on (index 0) also clears the always state and hides GridMap, so GridMap stays
    /// visible only while Grid is 2.
    /// </summary>
    void OnclickGrid(int index)
    {
        SoundManager.instance.OnClick_btnScroll();
       
        if (index == 1)
        {
            btn_GridOn.gameObject.SetActive(false);
            PlayerPrefs.SetInt("Grid", 0);
        }
        else
        {
            btn_GridOn.gameObject.SetActive(true);
            PlayerPrefs.SetInt("Grid", 1);
            btn_AlwayOn.gameObject.SetActive(false);

            if (null != GridMap)
            {
                GridMap.SetActive(false);
            }
        }

    }

    void OnclickVibrate(int index)
    {
        
        SoundManager.instance.ButtonOnclick();
        if (index == 1)
        {
            btn_VibrateOn.gameObject.SetActive(false);
            PlayerPrefs.SetInt("Vibrate", 0);
        }
        else
        {
            btn_VibrateOn.gameObject.SetActive(true);
            PlayerPrefs.SetInt("Vibrate", 1);
            // The device vibrates once when the option is switched on.
            Handheld.Vibrate();
        }

    }
    /// <summary>
    /// Toggles the always state. Index 1 drops Grid from 2 to 0, not 1, and hides GridMap. Index 0
    /// sets Grid to 2, hides the plain On button and shows GridMap.
    /// </summary>
    void OnclickAlway(int index)
    {
        SoundManager.instance.OnClick_btnScroll();
        
        if (index == 1)
        {
            btn_AlwayOn.gameObject.SetActive(false);
            PlayerPrefs.SetInt("Grid", 0);
            if (null != GridMap)
            {
                GridMap.SetActive(false);
            }
        }
        else
        {
            btn_AlwayOn.gameObject.SetActive(true);
            btn_GridOn.gameObject.SetActive(false);
            PlayerPrefs.SetInt("Grid", 2);
            if (null != GridMap)
            {
                GridMap.SetActive(true);
            }
        }
    }
    /// <summary>
    /// In level scenes the pause that OnEnable set is lifted before the panel closes.
    /// PlayerPrefs.Save writes the changed values to disk now rather than waiting for the app to
    /// quit.
    /// </summary>
    void OnclickBack()
    {
        
        SoundManager.instance.ButtonOnclick();
        if (gameManager.scenesValue != 0)
        {
            Time.timeScale = 1;
        }
        panel_Setting.SetActive(false);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// In level scenes timeScale goes back to 1 so that the scaled-time pop-in of the reset dialog,
    /// from 1.2 to 1 over half a second, can play. The settings panel stays open underneath it.
    /// </summary>
    void OnclickReset()
    {
        
        SoundManager.instance.ButtonOnclick();
        if (gameManager.scenesValue != 0)
        {
            Time.timeScale = 1;
        }
        panel_Reset.SetActive(true);
        panel_Reset.gameObject.transform.DOScale(1.2f, 0);
        panel_Reset.gameObject.transform.DOScale(1, 0.5f);
    }
}
