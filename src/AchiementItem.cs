/*
 * Shows one achievement row and lets the player claim its coin reward. SetValueAchi fills the
 * texts and picks one of three states from PlayerPrefs: progress still below the target, target
 * reached but not claimed, or claimed. The claim button is wired in Start. It adds the reward to
 * the "Money" key and sets "Achi" plus the id to 1, the same flag SetValueAchi reads on the next
 * call.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchiementItem : MonoBehaviour
{
    public Text text_infor;
    public Text text_Money;
    public Text text_Name;
    public Button btn_Money;
    public string KeyPlayerpref;
    public int TargetProgress;
    public int Money;
    public int Id;
    public GameObject DoneAchi;
    public GameObject Icon;
    public AudioClip PickMONEY;

    // Start is called before the first frame update
    void Start()
    {
        btn_Money.onClick.AddListener(() => { OnClickMoney(); });
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetValueAchi(int id, string infor1, string infor2, string key, int progress, int money)
    {
        KeyPlayerpref = key;
        TargetProgress = progress;
        text_Money.text = money + string.Empty;
        Money = money;
        Id = id;
        text_Name.text = infor1;

        // A key that was never saved reads as 0, so an achievement with no progress yet shows 0 of
        // its target, for example "0/10".
        int current = PlayerPrefs.GetInt(key);
        if (current < progress)
        {
            btn_Money.gameObject.SetActive(false);
            DoneAchi.SetActive(false);
            text_infor.text = infor1 + " <color=yellow>" + current + "/" + progress + "</color> " + infor2;
        }
        else
        {
            if (PlayerPrefs.GetInt("Achi" + id) == 0)
            {
                btn_Money.gameObject.SetActive(true);
                DoneAchi.SetActive(false);
            }
            else
            {
                btn_Money.gameObject.SetActive(false);
                DoneAchi.SetActive(true);
            }
            // Progress past the target is capped in the text: a saved 12 against a target of 10
            // shows 10/10.
            text_infor.text = infor1 + " <color=yellow>" + progress + "/" + progress + "</color> " + infor2;

        }
    }

    void OnClickMoney() {
        SoundManager.instance.PlaySingle(PickMONEY);
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + Money);
        DoneAchi.SetActive(true);
        btn_Money.gameObject.SetActive(false);
        PlayerPrefs.SetInt("Achi" + Id, 1);
    }
}
