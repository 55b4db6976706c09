/*
 * Animates the title panel: it slides into place when the scene starts. The Start button plays its
 * click sound and slides the panel away before opening the map panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class StartGame : MonoBehaviour
{
    public GameObject panelStart;
    public GameObject panelMap;
    public bool tmp;
    Vector2 posIn = Vector2.zero;
    Vector2 posOut = new Vector2 (0, 350);
    float duration = 1;
    public Button btn_Start;
    public Button btn_More;
    public Button btn_Setting;

    // Start is called before the first frame update
    void Start()
    {
        LoadButton();
        btn_Start.onClick.AddListener( () => {OnclickButtonStart();});
        btn_More.onClick.AddListener( () => {OnclickButtonMore();});
        btn_Setting.onClick.AddListener( () => {OnclickButtonSetting();});
       
     }

    // Update is called once per frame
    void Update()
    {

    }

    public void LoadButton()
    {
        // OutBack overshoots slightly before settling on the anchored position (0, 0) over one
        // second.
        panelStart.GetComponent <RectTransform>().DOAnchorPos (posIn, duration).SetEase (Ease.OutBack);
    }

    private void OnclickButtonStart(){
        AudioSource audio = btn_Start.GetComponent<AudioSource>();
        audio.PlayOneShot(audio.clip);
       // panelMap is activated only in OnComplete, so the map appears once the panel has finished
       // moving up by 350.
       panelStart.GetComponent <RectTransform>().DOAnchorPos (posOut, duration).SetEase (Ease.OutBack).OnComplete (() =>{panelMap.SetActive (true);});
    }

    private void OnclickButtonMore(){
         AudioSource audio = btn_More.GetComponent<AudioSource>();
         // This button only plays the clip from its own AudioSource.
         audio.PlayOneShot(audio.clip);
    }

    private void OnclickButtonSetting()
    {
    }
}
