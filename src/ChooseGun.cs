using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChooseGun : MonoBehaviour
{
    public Button Gun;
    public GameObject panel_Gun;
    public int valueGun;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnEnable()
    {
        // The gun snaps to 0.1 scale at once, then grows to full size over 0.3s on every enable.
        Gun.gameObject.transform.DOScale(0.1f, 0f);
        Gun.gameObject.transform.DOScale(1f, 0.3f);
    }

    public void OnclickGun()
    {
        SoundManager.instance.OnClick_btnScroll();
        // When Count0() returns 4 the tap only plays the sound. The gun stays in the loadout and
        // the panel stays open.
        if (PickGun.instance.Count0() != 4)
        {
            // Removed at once (not when the shrink ends), so a second gun tapped meanwhile can't empty the loadout.
            PickGun.instance.DelGunWar(valueGun);
            Gun.gameObject.transform.DOScale(0.1f, 0.2f).OnComplete(() => {
                panel_Gun.SetActive(false);
            });
        }
    }
}
