/*
 * Runs the in-game pause menu: when enabled it pops the dialog in and then pauses time. Its four
 * buttons resume, open settings, reload the current scene, or return to the GameMenu scene through
 * a gate transition. Each of these paths sets timeScale back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu_Ingame : MonoBehaviour
{
    /// <summary>
    /// Replay and Exit set this to true so the still-pending pop-in callback does not pause the
    /// game while the scene changes. Start clears it, and because it is static every instance
    /// shares it.
    /// </summary>
    public static bool isClickMenu;
	public Button btn_Exit;
	public Button btn_Setting;
	public Button btn_Resume;
	public Button btn_Replay;
	public GameObject panel_menu;
	public GameObject panel_Setting;
    public GameObject panel_Dialog;

    static TweenCallback sn;


	void Start()
	{
		btn_Exit.onClick.AddListener(() =>
		{
			OnclickButtonExit();
		});

		btn_Setting.onClick.AddListener(() =>
		{
			OnclickButtonSetting();
		});

		btn_Replay.onClick.AddListener(() =>
		{
			OnclickButtonReplay();
		});

		btn_Resume.onClick.AddListener(() =>
		{
			OnclickButtonResume();
		});
        isClickMenu = false;
	}

	void Update()
	{
		
	}
    void OnEnable()
    {
        panel_Dialog.gameObject.transform.DOScale(1.2f, 0f);
        // The game is paused only after the pop-in completes, because a scaled-time tween would
        // freeze at timeScale 0, and only if the menu is still open then: Resume, Setting and Exit
        // may come first.
        panel_Dialog.gameObject.transform.DOScale(1f, 0.5f).OnComplete(() =>
        {
            if (panel_menu.activeInHierarchy && !isClickMenu)
            {
                Time.timeScale = 0;
            }
        });
    }

	void OnclickButtonResume()
	{
        SoundManager.instance.ButtonOnclick();
        panel_Dialog.gameObject.transform.DOScale(0f, 0f);
        Time.timeScale = 1;
		panel_menu.SetActive(false);
	}

	void OnclickButtonSetting()
	{
        SoundManager.instance.ButtonOnclick();
        Time.timeScale = 1;
        panel_Dialog.gameObject.transform.DOScale(0f, 0f);
        panel_menu.SetActive(false);
        panel_Setting.SetActive(true);
	}


	void OnclickButtonReplay()
	{
        isClickMenu = true;
        SoundManager.instance.ButtonOnclick();
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        Time.timeScale = 1;
        panel_Dialog.gameObject.transform.DOScale(0f, 0f);
		panel_menu.SetActive(false);
	}

	/// <summary>
	/// timeScale must be 1 before the coroutine starts, because WaitForSeconds counts scaled time
	/// and would never finish while the game is paused.
	/// </summary>
	void OnclickButtonExit()
	{
        isClickMenu = true;
        Time.timeScale = 1;
        SoundManager.instance.ButtonOnclick();
        SoundManager.instance.musicSource.Stop();
        panel_Dialog.gameObject.transform.DOScale(0f, 0f);

        PlayerPrefs.SetInt("IDSceneIsLoaded", 0);
        StartCoroutine(LoadHome());
	}
    /// <summary>
    /// Plays the scene transition. After 1 second it fires In on the first Animator under
    /// NextSceneCanvas and plays the gate sound; after another second it fires Out and loads
    /// GameMenu. If NextSceneCanvas is absent, the lookup in the first line throws.
    /// </summary>
    IEnumerator LoadHome()
    {
        var animConvert = GameObject.Find("NextSceneCanvas").GetComponentInChildren<Animator>();
        yield return new WaitForSeconds(1);
        animConvert.SetTrigger("In");
        SoundManager.instance.GateClose();
        yield return new WaitForSeconds(1);
        animConvert.SetTrigger("Out");
        SceneManager.LoadScene("GameMenu");
    }

}
