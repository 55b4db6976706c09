/*
 * Shows a warning panel whose dialog shrinks from 1.2 to normal scale each time the panel is
 * enabled. Each button plays the click sound, hides the warning and reactivates the parent object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Warning : MonoBehaviour
{
    public Button Reset;
    public Button Back;
    public GameObject Panel_DialogWarning;
    public GameObject Panel_Warning;
    public GameObject GameObject_parent;

    void Start()
    {
        Reset.onClick.AddListener(() => Onclick_Reset());
        Back.onClick.AddListener(() => Onclick_Back());
    }
    void Update()
    {

    }
    void OnEnable()
    {
        // A zero-duration DOTween scale snaps the dialog to 1.2 before the half-second tween down
        // to 1.
        Panel_DialogWarning.gameObject.transform.DOScale(1.2f, 0f);
        Panel_DialogWarning.gameObject.transform.DOScale(1f, 0.5f);
    }
    public void Onclick_Back()
    {
        SoundManager.instance.ButtonOnclick();
        Panel_Warning.SetActive(false);
        GameObject_parent.SetActive(true);
    }
    public void Onclick_Reset()
    {
        SoundManager.instance.ButtonOnclick();
        Panel_Warning.SetActive(false);
        GameObject_parent.SetActive(true);
    }
}
