/*
 * Runs an info screen with two tabs, enemies and towers. When it is enabled, the main panel pops
 * down from 1.5x scale to 1x over 0.7 seconds. Once that finishes, the button strip slides in from
 * the left and the scroll area slides down from above. Tab clicks swap which content panel and
 * which highlighted tab button is shown. Back hides the screen and reactivates the parent object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Infor : MonoBehaviour
{
    public Button btn_Back;
    public Button btn_EnemyOff;
    public Button btn_EnemyOn;
    public Button btn_TowerOff;
    public Button btn_TowerOn;
    public GameObject panel_Enemy;
    public GameObject panel_Tower;
    public GameObject panel_infor;
    public GameObject GameObject_parent;
    public GameObject panel_Button;
    public GameObject panel_Scroll;
    /// <summary>
    /// Anchored positions for the tab strip and the scroll area: posIn is where both rest, while
    /// OnEnable starts the strip 125 units to the left and the scroll area 800 units above.
    /// </summary>
    private Vector2 posIn = Vector2.zero;
    private Vector2 posOutButton = new Vector2(-125, 0);
    private Vector2 posOutScroll = new Vector2(0, 800);



    void Start()
    {
        btn_Back.onClick.AddListener(() =>
        {
            OnClickBack();
        });
        // Only the Off tab buttons get listeners; the matching On button is just the highlighted
        // look of the tab currently shown.
        btn_EnemyOff.onClick.AddListener(() =>
        {
            OnClickEnemy();
        });
        btn_TowerOff.onClick.AddListener(() =>
        {
            OnClickTower();
        });
    }

    void Update()
    {
    }
    void OnEnable()
    {
        panel_infor.gameObject.transform.DOScale(1.5f, 0f);
        panel_Scroll.GetComponent<RectTransform>().DOAnchorPos(posOutScroll, 0f);
        panel_Button.GetComponent<RectTransform>().DOAnchorPos(posOutButton, 0f);
        panel_infor.gameObject.transform.DOScale(1f, 0.7f).OnComplete(() =>
        {
            panel_Button.GetComponent<RectTransform>().DOAnchorPos(posIn, 0.3f).SetEase(Ease.InOutBack);
            panel_Scroll.GetComponent<RectTransform>().DOAnchorPos(posIn, 0.6f).SetEase(Ease.InOutBack);
        });
    }
    public void OnClickBack()
    {
        panel_infor.SetActive(false);
        SoundManager.instance.ButtonOnclick();
        GameObject_parent.SetActive(true);
        
       
    }

    public void OnClickEnemy()
    {
        
        SoundManager.instance.ButtonOnclick();
        btn_EnemyOn.gameObject.SetActive(true);
        btn_TowerOn.gameObject.SetActive(false);
        panel_Enemy.SetActive(true);
        panel_Tower.SetActive(false);
    }

    public void OnClickTower()
    {
        
        SoundManager.instance.ButtonOnclick();
        
        btn_EnemyOn.gameObject.SetActive(false);
        btn_TowerOn.gameObject.SetActive(true);
        panel_Enemy.SetActive(false);
        panel_Tower.SetActive(true);
        
    }
}
