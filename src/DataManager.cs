/*
 * Keeps one persistent holder for three counters: tutorial, ads and free ads. Each counter is
 * loaded from a PlayerPrefs key, with an inspector default used when the key is absent. Each Add
 * or Remove method changes the value, writes it straight back to PlayerPrefs and raises a static
 * event so listeners can refresh. Other scripts, such as SelectLevel, reach it through the static
 * Instance.
 */
using UnityEngine;

public class DataManager : MonoBehaviour{
    public static DataManager Instance;

    [SerializeField]private int initialCheckTutorial;
    [SerializeField]private int _checkTut;
    [SerializeField]private int initialCheckAds;
    [SerializeField]private int _checkAds;
    [SerializeField]private int _ifFreeAds;
    /// <summary>
    /// The default of 10 applies only while the AdsNumCount key has never been written.
    /// </summary>
    [SerializeField]private int initialIsFreeAds = 10;

    public int CheckTutorial{
        get{return _checkTut;}
        private set{_checkTut = value;}
    }

    public int CheckAds{
        get{return _checkAds;}
        private set{_checkAds = value;}
    }

    public int FreeAdNumber{
        get{return _ifFreeAds;}
        private set{_ifFreeAds = value;}
    }

    /// <summary>
    /// Both events start with an empty delegate, so they can be invoked with no subscriber and no
    /// null check.
    /// </summary>
    public static event System.Action<int> CheckTutorialUpdated = delegate {};
    public static event System.Action<int> CheckAdsUpdated = delegate{};
    private void OnEnable(){
        // The first enabled copy becomes Instance and survives scene loads. A later copy destroys
        // its own GameObject, though the PlayerPrefs loads below still run for it in this call,
        // since Destroy is deferred.
        if(Instance == null){
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else if(Instance != this){
            Destroy(this.gameObject);
        }

        CheckTutorial = PlayerPrefs.GetInt("TutNum", initialCheckTutorial);
        ResetCheckTut();
        ResetCheckAds();
        ResetCheckIsFreeAds();
    }

    void Start(){
    
    }

    public void ResetCheckTut(){
        CheckTutorial = PlayerPrefs.GetInt("TutNum", initialCheckTutorial);
    }

    public void AddCheckTutorial(int amount){
        CheckTutorial += amount;
        PlayerPrefs.SetInt("TutNum", CheckTutorial);

        CheckTutorialUpdated(CheckTutorial);
    }

    public void RemoveCheckTutorial(int amount){
        CheckTutorial -= amount;
        PlayerPrefs.SetInt("TutNum", CheckTutorial);
        CheckTutorialUpdated(CheckTutorial);
    }

    public void ResetCheckAds(){
        CheckAds = PlayerPrefs.GetInt("AdsNum", initialCheckAds);
    }

    public void ResetCheckIsFreeAds(){
        FreeAdNumber = PlayerPrefs.GetInt("AdsNumCount", initialIsFreeAds);
    }

    public void AddCheckAds(int amount){
        CheckAds += amount;
        PlayerPrefs.SetInt("AdsNum", CheckAds);
        
        CheckAdsUpdated(CheckAds);
    }

    public void RemoveCheckAds(int amount){
        CheckAds -= amount;
        PlayerPrefs.SetInt("AdsNum", CheckAds);
        CheckAdsUpdated(CheckAds);
    }

    public void AddFreeAdNumber(int amount){
        FreeAdNumber += amount;
        PlayerPrefs.SetInt("AdsNumCount", FreeAdNumber);
        // Free-ad changes are announced on CheckAdsUpdated too, carrying the free-ad count rather
        // than CheckAds.
        CheckAdsUpdated(FreeAdNumber);
    }

    public void RemoveFreeAdNumber(int amount){
        FreeAdNumber -= amount;
        PlayerPrefs.SetInt("AdsNumCount", FreeAdNumber);
        CheckAdsUpdated(FreeAdNumber);
    }
}
