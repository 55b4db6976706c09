/*
 * Builds and animates the achievement list. On the first enable it spawns one pooled item for each
 * entry of achi, in three passes: claimable rewards first, then unfinished ones, then claimed
 * ones. Later enables skip the build and only replay the pop-in scale of both panels. The Back
 * button makes the game manager reload its achievement data before the panel is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Achievements : MonoBehaviour
{
    public Button btn_Back;
    public GameObject panel_Achievements;
    public GameObject panel_Scroll;
    public GameObject panel_AchiScroll;
    public GameObject AchievementItem;
    public GameObject GameObject_parent;
    public Achievement[] achi;

    /// <summary>
    /// Guards the one-time build in OnEnable; it only ever goes up, so each instance builds its
    /// list once.
    /// </summary>
    private int count = 0;

    GameManagerBehavior gameManager;

    // Start is called before the first frame update
    void Start()
    {
        btn_Back.onClick.AddListener(() => { OnClickBack(); });
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
    }

    private void OnEnable()
    {
        if(count == 0)
        {
            UpdateAchi();
            count++;
        }
        // The scale jumps to 1.2 at once, then the nested tween shrinks it back to 1 over half a
        // second.
        panel_Achievements.gameObject.transform.DOScale(1.2f, 0f).OnComplete(() => { panel_Achievements.gameObject.transform.DOScale(1f, 0.5f); });
        panel_Scroll.gameObject.transform.DOScale(1.2f, 0f).OnComplete(() => { panel_Scroll.gameObject.transform.DOScale(1f, 0.5f); });
    }

    public void OnClickBack()
    {
        gameManager.LoadAchi();
        SoundManager.instance.ButtonOnclick();
        panel_Achievements.SetActive(false);
    }

    void UpdateAchi()
    {
        // tạo các achievement mà đã đủ điều kiện nhận thưởng
        for(int i =0; i < achi.Length; i ++)
        {
            // The array index doubles as the item id, so "Achi"+i here is the same flag
            // AchiementItem sets on claim. A flag other than 0 or 1 fits none of the three passes,
            // and that achievement is not shown.
            if(PlayerPrefs.GetInt("Achi" + i) == 0)
            {
                int current = PlayerPrefs.GetInt(achi[i].key);
                if(current >= achi[i].totalProgress)
                {
                    Instantiate_itemAchi(i);
                }
            }
        }

        // tạo các achievement chưa đủ điều kiện
        for (int i = 0; i < achi.Length; i++)
        {
            if (PlayerPrefs.GetInt("Achi" + i) == 0)
            {
                int current = PlayerPrefs.GetInt(achi[i].key);
                if (current < achi[i].totalProgress)
                {
                    Instantiate_itemAchi(i);
                }
            }
        }

        // tạo các achievement đã nhận thưởng
        for (int i = 0; i < achi.Length; i++)
        {
            if (PlayerPrefs.GetInt("Achi" + i) == 1)
            {
                Instantiate_itemAchi(i);
            }
        }
    }

    public void Instantiate_itemAchi(int i)
    {
        GameObject itemObject = ObjectPoolExtensions.Spawn(AchievementItem);
        AchiementItem item= itemObject.GetComponent<AchiementItem>();
        item.SetValueAchi(i, achi[i].infor1, achi[i].infor2, achi[i].key, achi[i].totalProgress, achi[i].money);
        itemObject.transform.SetParent(panel_AchiScroll.transform);
        // SetParent keeps the world scale by default, which can change the local scale under the
        // scroll content, so it is reset to the prefab's value.
        itemObject.transform.localScale = AchievementItem.transform.localScale;
    }
}
