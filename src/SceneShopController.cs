/*
 * Runs the shop scene: three switchable pages, a star-upgrade panel for each of ten towers, gems
 * earned from rewarded ads or bought in-app, and the way back to the menu scene. All progress
 * lives in PlayerPrefs. Tower levels are floats under per-tower keys, gems are an int under
 * "Gems", and stat values go under "Machine{n}Damage" and "Machine{n}Rate". Start shows the
 * remembered page and builds every tower panel from stored levels, and Update keeps the ad buttons
 * and gem label current each frame. Each upgrade method rewrites storage and its own panel
 * together, so both stay in step without reloading. BackClick starts a coroutine that animates,
 * loads the menu scene and may show an ad.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class SceneShopController : MonoBehaviour {
    //////////////////////////////////////// BUTTON CHOOSE PAGE STUFF - PUBLUIC ////////////////////////////////////////
    public GameObject[] pagesUpgrade; //array containing tower/archive/shop
    /// <summary>
    /// Parallel to pagesUpgrade: entry i is greyed when page i is hidden and brightened when it is
    /// shown, so it needs the same three entries.
    /// </summary>
    public Text[] textButtonChoose; //Button page choose
    /// <summary>
    /// Rewritten every frame in Update from the stored gem count, and straight after each upgrade
    /// so the new total shows in the same frame.
    /// </summary>
    public Text yourgems;
    /// <summary>
    /// Set on the first BackClick and never cleared in this class, so later presses cannot start a
    /// second scene-load coroutine while the transition runs.
    /// </summary>
    bool                isBackClick;
    /// <summary>
    /// Static, so it is shared by every instance and can be read without a reference to this
    /// component. VideoAds sets it to 1 and VideoAdsCallBack sets it back to 0.
    /// </summary>
    public static int    isWatchVideoAds; //0 is not watching == false, 1 is watching == true

    //////////////////////////////////////// ARRAY STUFF - PUBLIC ////////////////////////////////////////
    public GameObject[] starMachineTower;
    public GameObject[] starIceTower;
    public GameObject[] starLaserTower;
    public GameObject[] starVoltageTower;
    public GameObject[] starReaperTower;

    public GameObject[] starToxicTower;
    public GameObject[] starCanonTower;
    public GameObject[] starToberTower;
    public GameObject[] starTeslaTower;
    public GameObject[] starMissionTower; //archive
    //upgrade Tower
    public GameObject[] upgradeMachineTower;
    public GameObject[] upgradeIceTower;
    public GameObject[] upgradeLaserTower;
    public GameObject[] upgradeVoltageTower;
    public GameObject[] upgradeReaperTower;

    public GameObject[] upgradeToxicTower;
    public GameObject[] upgradeCanonTower;
    public GameObject[] upgradeToberTower;
    public GameObject[] upgradeTeslaTower;
    public GameObject[] upgradeMissionTower; //archive
    //full Tower
    public GameObject fullMachineTower;
    public GameObject fullIceTower;
    public GameObject fullLaserTower;
    public GameObject fullVoltageTower;
    public GameObject fullReaperTower;

    public GameObject fullToxicTower;
    public GameObject fullCanonTower;
    public GameObject fullToberTower;
    public GameObject fullTeslaTower;
    public GameObject fullMissionTower; //archive

    /// <summary>
    /// Each label shows the next level's price, (level + 1) * 100 gems, so level 0 shows 100 and
    /// level 4 shows 500. SetUpWeponsUI leaves the label unwritten at level 5.
    /// </summary>
    public Text coinPaysMachineTower;
    public Text coinPaysIceTower;
    public Text coinPaysLaserTower;
    public Text coinPaysVoltageTower;
    public Text coinPaysReaperTower;

    public Text coinPaysToxicTower;
    public Text coinPaysCanonTower;
    public Text coinPaysToberTower;
    public Text coinPaysTeslaTower;
    public Text coinPaysMissionTower; //archive

    /// <summary>
    /// The three reward-ad buttons are always enabled or disabled together, following the
    /// rewardedVideo placement's readiness.
    /// </summary>
    public Button FreeGemBtn1;
    public Button FreeGemBtn2;
    public Button FreeGemsBtn3;

    private void Awake()
    {
        // Resets the remembered page to 0 on every scene load. Unity calls Awake before Start, and
        // Start reads this key back to choose the first page, so the tower page opens unless
        // something rewrites the key in between.
        PlayerPrefs.SetInt("ChooseStore",0);
    }

    void Start () {
        //assign page shop/upgrade = 0
        for (int i = 0; i <= 2; i++)
        {
            // Every page is hidden and every label greyed first, so exactly one page is visible
            // after the chosen one is turned back on.
            pagesUpgrade[i].SetActive(false);
            textButtonChoose[i].color = Color.gray;
        }
        //assign choose at start scene
        pagesUpgrade[PlayerPrefs.GetInt("ChooseStore")].SetActive(true);
        // The stored index must be 0, 1 or 2, or both array lookups throw.
        textButtonChoose[PlayerPrefs.GetInt("ChooseStore")].color = Color.white;
        //-------------------------------END-------------------------------
        SetUpWeponsUI();
    }

    void Update()
    {
        // Polled every frame, so the buttons follow ad availability as it changes without needing
        // an event.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            FreeGemBtn1.interactable = true;
            FreeGemBtn2.interactable = true;
            FreeGemsBtn3.interactable = true;
        }
        else
        {
            FreeGemBtn1.interactable = false;
            FreeGemBtn2.interactable = false;
            FreeGemsBtn3.interactable = false;
        }
        // Reading PlayerPrefs every frame picks up gem changes made anywhere, including the ad
        // reward below, without this class being notified.
        yourgems.text = "" + PlayerPrefs.GetInt("Gems");
    }

    //////////////////////////////////////// STUFF OF CLICK TOWER - ARCHIVE - SHOP PAGE ////////////////////////////////////////
    public void ClickTower()
    {
        // ClickTower, ClickArchive and ClickShop differ only in the index they reveal and the
        // label colour. None of them writes ChooseStore.
        SoundManager.instance.ButtonOnclick();
        //assign page shop/upgrade = 0
        for (int i = 0; i <= 2; i++)
        {
            pagesUpgrade[i].SetActive(false);
            textButtonChoose[i].color = Color.grey;
        }
        //-------------------------------END-------------------------------

        //check click chọn trang
        pagesUpgrade[0].SetActive(true);
        // The tower and archive labels turn white when selected.
        textButtonChoose[0].color = Color.white;
    }
    public void ClickArchive()
    {
        SoundManager.instance.ButtonOnclick();
        //assign page shop/upgrade = 0
        for (int i = 0; i <= 2; i++)
        {
            pagesUpgrade[i].SetActive(false);
            textButtonChoose[i].color = Color.grey;
        }
        //-------------------------------END-------------------------------

        //check click chọn trang
        pagesUpgrade[1].SetActive(true);
        textButtonChoose[1].color = Color.white;
    }
    public void ClickShop()
    {
        SoundManager.instance.ButtonOnclick();
        //assign page shop/upgrade = 0
        for (int i = 0; i <= 2; i++)
        {
            pagesUpgrade[i].SetActive(false);
            textButtonChoose[i].color = Color.grey;
        }
        //-------------------------------END-------------------------------

        //check click chọn trang
        pagesUpgrade[2].SetActive(true);
        // The shop label turns green rather than white when selected.
        textButtonChoose[2].color = Color.green;
    }

    //////////////////////////////////////// WEAPON UI  ////////////////////////////////////////
    void SetUpWeponsUI()
    {
        // The same steps repeat for all ten towers, each under its own PlayerPrefs key. Each key
        // string here must match the one in the matching upgrade method exactly, because both
        // sides read the same entry. A missing key reads as 0, so a new save shows every tower at
        // level 0 with a price of 100. The loop compares the int counter with the float level
        // directly.
        for (int i = 0; i < PlayerPrefs.GetFloat("StarMachineTower"); i++)
        {
            starMachineTower[i].SetActive(false);
        }
        // Level 5 shows only the full marker; any other level sets the price and the level's
        // upgrade object. Example: a stored 2 hides stars 0 and 1, shows (2 + 1) * 100 = 300 and
        // activates upgradeMachineTower[2].
        if (PlayerPrefs.GetFloat("StarMachineTower") == 5)
        {
            fullMachineTower.SetActive(true);
        }
        else
        {
            coinPaysMachineTower.text = ((PlayerPrefs.GetFloat("StarMachineTower") + 1) * 100).ToString();

            // The float level is truncated to an int index, and only levels 0 to 4 reach this
            // line.
            upgradeMachineTower[(int)PlayerPrefs.GetFloat("StarMachineTower")].SetActive(true);
        }
        // The ice tower is stored under StarIce, the key ClickButtonUpgradeIceTower also uses.
        for (int i = 0; i < PlayerPrefs.GetFloat("StarIce"); i++)
        {
            starIceTower[i].SetActive(false);
        }
        if (PlayerPrefs.GetFloat("StarIce") == 5)
        {
            fullIceTower.SetActive(true);
        }
        else
        {
            coinPaysIceTower.text = ((PlayerPrefs.GetFloat("StarIce") + 1) * 100).ToString();

            upgradeIceTower[(int)PlayerPrefs.GetFloat("StarIce")].SetActive(true);
        }
        // The laser tower's key is spelled StarLase here and in ClickButtonUpgradeLaserTower
        // alike, so the two must change together.
        for (int i = 0; i < PlayerPrefs.GetFloat("StarLase"); i++)
        {
            starLaserTower[i].SetActive(false);
        }
        if (PlayerPrefs.GetFloat("StarLase") == 5)
        {
            fullLaserTower.SetActive(true);
        }
        else
        {
            coinPaysLaserTower.text = ((PlayerPrefs.GetFloat("StarLase") + 1) * 100).ToString();

            upgradeLaserTower[(int)PlayerPrefs.GetFloat("StarLase")].SetActive(true);
        }

        // StarVoltage drives the voltage panel the same way.
        for (int i = 0; i < PlayerPrefs.GetFloat("StarVoltage"); i++)
        {
            starVoltageTower[i].SetActive(false);
        }
        if (PlayerPrefs.GetFloat("StarVoltage") == 5)
        {
            fullVoltageTower.SetActive(true);
        }
        else
        {
            coinPaysVoltageTower.text = ((PlayerPrefs.GetFloat("StarVoltage") + 1) * 100).ToString();

            upgradeVoltageTower[(int)PlayerPrefs.GetFloat("StarVoltage")].SetActive(true);
        }

        // StarReaper drives the reaper panel the same way.
        for (int i = 0; i < PlayerPrefs.GetFloat("StarReaper"); i++)
        {
            starReaperTower[i].SetActive(false);
        }
        if (PlayerPrefs.GetFloat("StarReaper") == 5)
        {
            fullReaperTower.SetActive(true);
        }
        else
        {
            coinPaysReaperTower.text = ((PlayerPrefs.GetFloat("StarReaper") + 1) * 100).ToString();

            upgradeReaperTower[(int)PlayerPrefs.GetFloat("StarReaper")].SetActive(true);
        }

        // StarToxic drives the toxic panel the same way.
        for (int i = 0; i < PlayerPrefs.GetFloat("StarToxic"); i++)
        {
            starToxicTower[i].SetActive(false);
        }
        if (PlayerPrefs.GetFloat("StarToxic") == 5)
        {
            fullToxicTower.SetActive(true);
        }
        else
        {
            coinPaysToxicTower.text = ((PlayerPrefs.GetFloat("StarToxic") + 1) * 100).ToString();

            upgradeToxicTower[(int)PlayerPrefs.GetFloat("StarToxic")].SetActive(true);
        }
        // StarCanon drives the canon panel the same way.
        for (int i = 0; i < PlayerPrefs.GetFloat("StarCanon"); i++)
        {
            starCanonTower[i].SetActive(false);
        }
        if (PlayerPrefs.GetFloat("StarCanon") == 5)
        {
            fullCanonTower.SetActive(true);
        }
        else
        {
            coinPaysCanonTower.text = ((PlayerPrefs.GetFloat("StarCanon") + 1) * 100).ToString();

            upgradeCanonTower[(int)PlayerPrefs.GetFloat("StarCanon")].SetActive(true);
        }
        // This tower's key is StarTobber while its fields are spelled Tober. The key must stay as
        // written to match ClickButtonUpgradeTobberTower.
        for (int i = 0; i < PlayerPrefs.GetFloat("StarTobber"); i++)
        {
            starToberTower[i].SetActive(false);
        }
        if (PlayerPrefs.GetFloat("StarTobber") == 5)
        {
            fullToberTower.SetActive(true);
        }
        else
        {
            coinPaysToberTower.text = ((PlayerPrefs.GetFloat("StarTobber") + 1) * 100).ToString();

            upgradeToberTower[(int)PlayerPrefs.GetFloat("StarTobber")].SetActive(true);
        }
        // StarTesla drives the tesla panel the same way.
        for (int i = 0; i < PlayerPrefs.GetFloat("StarTesla"); i++)
        {
            starTeslaTower[i].SetActive(false);
        }
        if (PlayerPrefs.GetFloat("StarTesla") == 5)
        {
            fullTeslaTower.SetActive(true);
        }
        else
        {
            coinPaysTeslaTower.text = ((PlayerPrefs.GetFloat("StarTesla") + 1) * 100).ToString();

            upgradeTeslaTower[(int)PlayerPrefs.GetFloat("StarTesla")].SetActive(true);
        }

        // The tenth tower, marked archive in the field comments, follows the same pattern under
        // StarMission.
        for (int i = 0; i < PlayerPrefs.GetFloat("StarMission"); i++)
        {
            starMissionTower[i].SetActive(false);
        }
        if (PlayerPrefs.GetFloat("StarMission") == 5)
        {
            fullMissionTower.SetActive(true);
        }
        else
        {
            coinPaysMissionTower.text = ((PlayerPrefs.GetFloat("StarMission") + 1) * 100).ToString();

            upgradeMissionTower[(int)PlayerPrefs.GetFloat("StarMission")].SetActive(true);
        }

    }
    //////////////////////////////////////// WEAPON UPGRADE  ////////////////////////////////////////
    public void ClickButtonUpgradeMachineTower()
    {
        // Reads the current level; a missing key counts as 0.
        float starUpgrade = PlayerPrefs.GetFloat("StarMachineTower");

        // The next level costs (current + 1) * 100 gems, and the int gem total is compared against
        // that float product. Example: at level 2 at least 300 gems are needed. Without enough
        // gems only the disabled-button sound plays and nothing is stored.
        if (PlayerPrefs.GetInt("Gems") >= (starUpgrade + 1) * 100)
        {
            //play sound click
            SoundManager.instance.ButtonOnclick();
            // The level is incremented in storage and then re-read, so from here on starUpgrade
            // holds the new level rather than the old one.
            PlayerPrefs.SetFloat("StarMachineTower", PlayerPrefs.GetFloat("StarMachineTower") + 1);

            starUpgrade = PlayerPrefs.GetFloat("StarMachineTower");

            // Charging new level * 100 equals the (old + 1) * 100 price checked above. Moving from
            // level 2 to 3 with 350 gems leaves 350 - 300 = 50.
            int gemsLeft = PlayerPrefs.GetInt("Gems") - (int)starUpgrade * 100;

            PlayerPrefs.SetInt("Gems", gemsLeft);
            // The label is updated at once instead of waiting for Update's next refresh.
            yourgems.text = gemsLeft.ToString();

            // All five upgrade objects are hidden first and one is shown again below, so the
            // previous level's object never stays active.
            for (int i = 0; i < 5; i++)
            {
                upgradeMachineTower[i].SetActive(false);
            }

            // Hides the stars up to the new level. Stars already hidden at earlier levels are just
            // deactivated again, which has no further effect.
            for (int i = 0; i < starUpgrade; i++)
            {
                starMachineTower[i].SetActive(false);
            }
            // The price label moves on to the next level, for example 400 after reaching level 3.
            coinPaysMachineTower.text = ((starUpgrade + 1) * 100).ToString();
            // Each level writes exactly one stat. Levels 1, 3 and 5 set damage to 1.25, 1.5 and
            // 1.6, and levels 2 and 4 set rate to 0.75 and 0.5. The values replace, not add to,
            // what is stored, so each key holds the latest level's value. The Machine1 keys belong
            // to this tower, and the later towers use Machine2 to Machine10 in panel order.
            if (starUpgrade == 1)
            {
                PlayerPrefs.SetFloat("Machine1Damage", 1.25f);
            }
            else if (starUpgrade == 2)
            {
                PlayerPrefs.SetFloat("Machine1Rate", 0.75f);
            }
            else if (starUpgrade == 3)
            {
                PlayerPrefs.SetFloat("Machine1Damage", 1.5f);
            }
            else if (starUpgrade == 4)
            {
                PlayerPrefs.SetFloat("Machine1Rate", 0.5f);
            }
            else if (starUpgrade == 5)
            {
                PlayerPrefs.SetFloat("Machine1Damage", 1.6f);
            }
            // At level 5 the full marker replaces the upgrade objects. Below 5, the object at the
            // new level is shown, for example upgradeMachineTower[3] after reaching level 3.
            if (starUpgrade == 5)
            {
                fullMachineTower.SetActive(true);
                for (int i = 0; i < 5; i++)
                {
                    upgradeMachineTower[i].SetActive(false);
                }
            }
            else
            {
                upgradeMachineTower[(int)starUpgrade].SetActive(true);
            }
            // Writes the level, gem total and stat to disk together, so they are kept even if the
            // app closes before PlayerPrefs would otherwise save.
            PlayerPrefs.Save();
        }
        else
        {
            // sound disable btn
            SoundManager.instance.DisableBtn();
        }
    }
    /// <summary>
    /// Same flow as the machine tower upgrade, reading and writing StarIce and setting the Machine2
    /// stat keys.
    /// </summary>
    public void ClickButtonUpgradeIceTower()
    {
        float starUpgrade = PlayerPrefs.GetFloat("StarIce");

        if (PlayerPrefs.GetInt("Gems") >= (starUpgrade + 1) * 100)
        {
            //play sound click
            SoundManager.instance.ButtonOnclick();
            PlayerPrefs.SetFloat("StarIce", PlayerPrefs.GetFloat("StarIce") + 1);

            starUpgrade = PlayerPrefs.GetFloat("StarIce");

            // As above, the charge equals the price checked before the increment.
            int gemsLeft = PlayerPrefs.GetInt("Gems") - (int)starUpgrade * 100;

            PlayerPrefs.SetInt("Gems", gemsLeft);
            yourgems.text = gemsLeft.ToString();

            for (int i = 0; i < 5; i++)
            {
                upgradeIceTower[i].SetActive(false);
            }

            for (int i = 0; i < starUpgrade; i++)
            {
                starIceTower[i].SetActive(false);
            }
            coinPaysIceTower.text = ((starUpgrade + 1) * 100).ToString();
            if (starUpgrade == 1)
            {
                PlayerPrefs.SetFloat("Machine2Damage", 1.25f);
            }
            else if (starUpgrade == 2)
            {
                PlayerPrefs.SetFloat("Machine2Rate", 0.75f);
            }
            else if (starUpgrade == 3)
            {
                PlayerPrefs.SetFloat("Machine2Damage", 1.5f);
            }
            else if (starUpgrade == 4)
            {
                PlayerPrefs.SetFloat("Machine2Rate", 0.5f);
            }
            else if (starUpgrade == 5)
            {
                PlayerPrefs.SetFloat("Machine2Damage", 1.6f);
            }
            if (starUpgrade == 5)
            {
                fullIceTower.SetActive(true);
                for (int i = 0; i < 5; i++)
                {
                    upgradeIceTower[i].SetActive(false);
                }
            }
            else
            {
                upgradeIceTower[(int)starUpgrade].SetActive(true);
            }
            PlayerPrefs.Save();
        }
        else
        {
            // sound disable btn
            SoundManager.instance.DisableBtn();
        }
    }
    /// <summary>
    /// Same flow under the StarLase level key, with the Machine3 stat keys.
    /// </summary>
    public void ClickButtonUpgradeLaserTower()
    {
        float starUpgrade = PlayerPrefs.GetFloat("StarLase");

        if (PlayerPrefs.GetInt("Gems") >= (starUpgrade + 1) * 100)
        {
            //play sound click
            SoundManager.instance.ButtonOnclick();
            PlayerPrefs.SetFloat("StarLase", PlayerPrefs.GetFloat("StarLase") + 1);

            starUpgrade = PlayerPrefs.GetFloat("StarLase");

            int gemsLeft = PlayerPrefs.GetInt("Gems") - (int)starUpgrade * 100;

            PlayerPrefs.SetInt("Gems", gemsLeft);
            yourgems.text = gemsLeft.ToString();

            for (int i = 0; i < 5; i++)
            {
                upgradeLaserTower[i].SetActive(false);
            }

            for (int i = 0; i < starUpgrade; i++)
            {
                starLaserTower[i].SetActive(false);
            }
            coinPaysLaserTower.text = ((starUpgrade + 1) * 100).ToString();
            if (starUpgrade == 1)
            {
                PlayerPrefs.SetFloat("Machine3Damage", 1.25f);
            }
            else if (starUpgrade == 2)
            {
                PlayerPrefs.SetFloat("Machine3Rate", 0.75f);
            }
            else if (starUpgrade == 3)
            {
                PlayerPrefs.SetFloat("Machine3Damage", 1.5f);
            }
            else if (starUpgrade == 4)
            {
                PlayerPrefs.SetFloat("Machine3Rate", 0.5f);
            }
            else if (starUpgrade == 5)
            {
                PlayerPrefs.SetFloat("Machine3Damage", 1.6f);
            }
            if (starUpgrade == 5)
            {
                fullLaserTower.SetActive(true);
                for (int i = 0; i < 5; i++)
                {
                    upgradeLaserTower[i].SetActive(false);
                }
            }
            else
            {
                upgradeLaserTower[(int)starUpgrade].SetActive(true);
            }
            PlayerPrefs.Save();
        }
        else
        {
            // sound disable btn
            SoundManager.instance.DisableBtn();
        }
    }
    /// <summary>
    /// Same flow under StarVoltage, with the Machine4 stat keys.
    /// </summary>
    public void ClickButtonUpgradeVoltageTower()
    {
        float starUpgrade = PlayerPrefs.GetFloat("StarVoltage");

        if (PlayerPrefs.GetInt("Gems") >= (starUpgrade + 1) * 100)
        {
            //play sound click
            SoundManager.instance.ButtonOnclick();
            PlayerPrefs.SetFloat("StarVoltage", PlayerPrefs.GetFloat("StarVoltage") + 1);

            starUpgrade = PlayerPrefs.GetFloat("StarVoltage");

            int gemsLeft = PlayerPrefs.GetInt("Gems") - (int)starUpgrade * 100;

            PlayerPrefs.SetInt("Gems", gemsLeft);
            yourgems.text = gemsLeft.ToString();

            for (int i = 0; i < 5; i++)
            {
                upgradeVoltageTower[i].SetActive(false);
            }

            for (int i = 0; i < starUpgrade; i++)
            {
                starVoltageTower[i].SetActive(false);
            }
            coinPaysVoltageTower.text = ((starUpgrade + 1) * 100).ToString();
            if (starUpgrade == 1)
            {
                PlayerPrefs.SetFloat("Machine4Damage", 1.25f);
            }
            else if (starUpgrade == 2)
            {
                PlayerPrefs.SetFloat("Machine4Rate", 0.75f);
            }
            else if (starUpgrade == 3)
            {
                PlayerPrefs.SetFloat("Machine4Damage", 1.5f);
            }
            else if (starUpgrade == 4)
            {
                PlayerPrefs.SetFloat("Machine4Rate", 0.5f);
            }
            else if (starUpgrade == 5)
            {
                PlayerPrefs.SetFloat("Machine4Damage", 1.6f);
            }
            if (starUpgrade == 5)
            {
                fullVoltageTower.SetActive(true);
                for (int i = 0; i < 5; i++)
                {
                    upgradeVoltageTower[i].SetActive(false);
                }
            }
            else
            {
                upgradeVoltageTower[(int)starUpgrade].SetActive(true);
            }
            PlayerPrefs.Save();
        }
        else
        {
            // sound disable btn
            SoundManager.instance.DisableBtn();
        }
    }
    /// <summary>
    /// Same flow under StarReaper, with the Machine5 stat keys.
    /// </summary>
    public void ClickButtonUpgradeReaperTower()
    {
        float starUpgrade = PlayerPrefs.GetFloat("StarReaper");

        if (PlayerPrefs.GetInt("Gems") >= (starUpgrade + 1) * 100)
        {
            //play sound click
            SoundManager.instance.ButtonOnclick();
            PlayerPrefs.SetFloat("StarReaper", PlayerPrefs.GetFloat("StarReaper") + 1);

            starUpgrade = PlayerPrefs.GetFloat("StarReaper");

            int gemsLeft = PlayerPrefs.GetInt("Gems") - (int)starUpgrade * 100;

            PlayerPrefs.SetInt("Gems", gemsLeft);
            yourgems.text = gemsLeft.ToString();

            for (int i = 0; i < 5; i++)
            {
                upgradeReaperTower[i].SetActive(false);
            }

            for (int i = 0; i < starUpgrade; i++)
            {
                starReaperTower[i].SetActive(false);
            }
            coinPaysReaperTower.text = ((starUpgrade + 1) * 100).ToString();
            if (starUpgrade == 1)
            {
                PlayerPrefs.SetFloat("Machine5Damage", 1.25f);
            }
            else if (starUpgrade == 2)
            {
                PlayerPrefs.SetFloat("Machine5Rate", 0.75f);
            }
            else if (starUpgrade == 3)
            {
                PlayerPrefs.SetFloat("Machine5Damage", 1.5f);
            }
            else if (starUpgrade == 4)
            {
                PlayerPrefs.SetFloat("Machine5Rate", 0.5f);
            }
            else if (starUpgrade == 5)
            {
                PlayerPrefs.SetFloat("Machine5Damage", 1.6f);
            }
            if (starUpgrade == 5)
            {
                fullReaperTower.SetActive(true);
                for (int i = 0; i < 5; i++)
                {
                    upgradeReaperTower[i].SetActive(false);
                }
            }
            else
            {
                upgradeReaperTower[(int)starUpgrade].SetActive(true);
            }
            PlayerPrefs.Save();
        }
        else
        {
            // sound disable btn
            SoundManager.instance.DisableBtn();
        }
    }
    /// <summary>
    /// Same flow under StarToxic, with the Machine6 stat keys.
    /// </summary>
    public void ClickButtonUpgradeToxicTower()
    {
        float starUpgrade = PlayerPrefs.GetFloat("StarToxic");

        if (PlayerPrefs.GetInt("Gems") >= (starUpgrade + 1) * 100)
        {
            //play sound click
            SoundManager.instance.ButtonOnclick();
            PlayerPrefs.SetFloat("StarToxic", PlayerPrefs.GetFloat("StarToxic") + 1);

            starUpgrade = PlayerPrefs.GetFloat("StarToxic");

            int gemsLeft = PlayerPrefs.GetInt("Gems") - (int)starUpgrade * 100;

            PlayerPrefs.SetInt("Gems", gemsLeft);
            yourgems.text = gemsLeft.ToString();

            for (int i = 0; i < 5; i++)
            {
                upgradeToxicTower[i].SetActive(false);
            }

            for (int i = 0; i < starUpgrade; i++)
            {
                starToxicTower[i].SetActive(false);
            }
            coinPaysToxicTower.text = ((starUpgrade + 1) * 100).ToString();
            if (starUpgrade == 1)
            {
                PlayerPrefs.SetFloat("Machine6Damage", 1.25f);
            }
            else if (starUpgrade == 2)
            {
                PlayerPrefs.SetFloat("Machine6Rate", 0.75f);
            }
            else if (starUpgrade == 3)
            {
                PlayerPrefs.SetFloat("Machine6Damage", 1.5f);
            }
            else if (starUpgrade == 4)
            {
                PlayerPrefs.SetFloat("Machine6Rate", 0.5f);
            }
            else if (starUpgrade == 5)
            {
                PlayerPrefs.SetFloat("Machine6Damage", 1.6f);
            }
            if (starUpgrade == 5)
            {
                fullToxicTower.SetActive(true);
                for (int i = 0; i < 5; i++)
                {
                    upgradeToxicTower[i].SetActive(false);
                }
            }
            else
            {
                upgradeToxicTower[(int)starUpgrade].SetActive(true);
            }
            PlayerPrefs.Save();
        }
        else
        {
            // sound disable btn
            SoundManager.instance.DisableBtn();
        }
    }
    /// <summary>
    /// Same flow under StarCanon, with the Machine7 stat keys.
    /// </summary>
    public void ClickButtonUpgradeCanonTower()
    {
        float starUpgrade = PlayerPrefs.GetFloat("StarCanon");

        if (PlayerPrefs.GetInt("Gems") >= (starUpgrade + 1) * 100)
        {
            //play sound click
            SoundManager.instance.ButtonOnclick();
            PlayerPrefs.SetFloat("StarCanon", PlayerPrefs.GetFloat("StarCanon") + 1);

            starUpgrade = PlayerPrefs.GetFloat("StarCanon");

            int gemsLeft = PlayerPrefs.GetInt("Gems") - (int)starUpgrade * 100;

            PlayerPrefs.SetInt("Gems", gemsLeft);
            yourgems.text = gemsLeft.ToString();

            for (int i = 0; i < 5; i++)
            {
                upgradeCanonTower[i].SetActive(false);
            }

            for (int i = 0; i < starUpgrade; i++)
            {
                starCanonTower[i].SetActive(false);
            }
            coinPaysCanonTower.text = ((starUpgrade + 1) * 100).ToString();
            if (starUpgrade == 1)
            {
                PlayerPrefs.SetFloat("Machine7Damage", 1.25f);
            }
            else if (starUpgrade == 2)
            {
                PlayerPrefs.SetFloat("Machine7Rate", 0.75f);
            }
            else if (starUpgrade == 3)
            {
                PlayerPrefs.SetFloat("Machine7Damage", 1.5f);
            }
            else if (starUpgrade == 4)
            {
                PlayerPrefs.SetFloat("Machine7Rate", 0.5f);
            }
            else if (starUpgrade == 5)
            {
                PlayerPrefs.SetFloat("Machine7Damage", 1.6f);
            }
            if (starUpgrade == 5)
            {
                fullCanonTower.SetActive(true);
                for (int i = 0; i < 5; i++)
                {
                    upgradeCanonTower[i].SetActive(false);
                }
            }
            else
            {
                upgradeCanonTower[(int)starUpgrade].SetActive(true);
            }
            PlayerPrefs.Save();
        }
        else
        {
            // sound disable btn
            SoundManager.instance.DisableBtn();
        }
    }
    /// <summary>
    /// Same flow under StarTobber, which must match the spelling SetUpWeponsUI reads, with the
    /// Machine8 stat keys.
    /// </summary>
    public void ClickButtonUpgradeTobberTower()
    {
        float starUpgrade = PlayerPrefs.GetFloat("StarTobber");

        if (PlayerPrefs.GetInt("Gems") >= (starUpgrade + 1) * 100)
        {
            //play sound click
            SoundManager.instance.ButtonOnclick();
            PlayerPrefs.SetFloat("StarTobber", PlayerPrefs.GetFloat("StarTobber") + 1);

            starUpgrade = PlayerPrefs.GetFloat("StarTobber");

            int gemsLeft = PlayerPrefs.GetInt("Gems") - (int)starUpgrade * 100;

            PlayerPrefs.SetInt("Gems", gemsLeft);
            yourgems.text = gemsLeft.ToString();

            for (int i = 0; i < 5; i++)
            {
                upgradeToberTower[i].SetActive(false);
            }

            for (int i = 0; i < starUpgrade; i++)
            {
                starToberTower[i].SetActive(false);
            }
            coinPaysToberTower.text = ((starUpgrade + 1) * 100).ToString();
            if (starUpgrade == 1)
            {
                PlayerPrefs.SetFloat("Machine8Damage", 1.25f);
            }
            else if (starUpgrade == 2)
            {
                PlayerPrefs.SetFloat("Machine8Rate", 0.75f);
            }
            else if (starUpgrade == 3)
            {
                PlayerPrefs.SetFloat("Machine8Damage", 1.5f);
            }
            else if (starUpgrade == 4)
            {
                PlayerPrefs.SetFloat("Machine8Rate", 0.5f);
            }
            else if (starUpgrade == 5)
            {
                PlayerPrefs.SetFloat("Machine8Damage", 1.6f);
            }
            if (starUpgrade == 5)
            {
                fullToberTower.SetActive(true);
                for (int i = 0; i < 5; i++)
                {
                    upgradeToberTower[i].SetActive(false);
                }
            }
            else
            {
                upgradeToberTower[(int)starUpgrade].SetActive(true);
            }
            PlayerPrefs.Save();
        }
        else
        {
            // sound disable btn
            SoundManager.instance.DisableBtn();
        }
    }
    /// <summary>
    /// Same flow under StarTesla, with the Machine9 stat keys.
    /// </summary>
    public void ClickButtonUpgradeTeslaTower()
    {
        float starUpgrade = PlayerPrefs.GetFloat("StarTesla");

        if (PlayerPrefs.GetInt("Gems") >= (starUpgrade + 1) * 100)
        {
            //play sound click
            SoundManager.instance.ButtonOnclick();
            PlayerPrefs.SetFloat("StarTesla", PlayerPrefs.GetFloat("StarTesla") + 1);

            starUpgrade = PlayerPrefs.GetFloat("StarTesla");

            int gemsLeft = PlayerPrefs.GetInt("Gems") - (int)starUpgrade * 100;

            PlayerPrefs.SetInt("Gems", gemsLeft);
            yourgems.text = gemsLeft.ToString();

            for (int i = 0; i < 5; i++)
            {
                upgradeTeslaTower[i].SetActive(false);
            }

            for (int i = 0; i < starUpgrade; i++)
            {
                starTeslaTower[i].SetActive(false);
            }
            coinPaysTeslaTower.text = ((starUpgrade + 1) * 100).ToString();
            if (starUpgrade == 1)
            {
                PlayerPrefs.SetFloat("Machine9Damage", 1.25f);
            }
            else if (starUpgrade == 2)
            {
                PlayerPrefs.SetFloat("Machine9Rate", 0.75f);
            }
            else if (starUpgrade == 3)
            {
                PlayerPrefs.SetFloat("Machine9Damage", 1.5f);
            }
            else if (starUpgrade == 4)
            {
                PlayerPrefs.SetFloat("Machine9Rate", 0.5f);
            }
            else if (starUpgrade == 5)
            {
                PlayerPrefs.SetFloat("Machine9Damage", 1.6f);
            }
            if (starUpgrade == 5)
            {
                fullTeslaTower.SetActive(true);
                for (int i = 0; i < 5; i++)
                {
                    upgradeTeslaTower[i].SetActive(false);
                }
            }
            else
            {
                upgradeTeslaTower[(int)starUpgrade].SetActive(true);
            }
            PlayerPrefs.Save();
        }
        else
        {
            // sound disable btn
            SoundManager.instance.DisableBtn();
        }
    }
    /// <summary>
    /// Same flow under StarMission for the archive-page tower, with the Machine10 stat keys.
    /// </summary>
    public void ClickButtonUpgradeMissionTower()
    {
        float starUpgrade = PlayerPrefs.GetFloat("StarMission");

        if (PlayerPrefs.GetInt("Gems") >= (starUpgrade + 1) * 100)
        {
            //play sound click
            SoundManager.instance.ButtonOnclick();
            PlayerPrefs.SetFloat("StarMission", PlayerPrefs.GetFloat("StarMission") + 1);

            starUpgrade = PlayerPrefs.GetFloat("StarMission");

            int gemsLeft = PlayerPrefs.GetInt("Gems") - (int)starUpgrade * 100;

            PlayerPrefs.SetInt("Gems", gemsLeft);
            yourgems.text = gemsLeft.ToString();

            for (int i = 0; i < 5; i++)
            {
                upgradeMissionTower[i].SetActive(false);
            }

            for (int i = 0; i < starUpgrade; i++)
            {
                starMissionTower[i].SetActive(false);
            }
            coinPaysMissionTower.text = ((starUpgrade + 1) * 100).ToString();
            if (starUpgrade == 1)
            {
                PlayerPrefs.SetFloat("Machine10Damage", 1.25f);
            }
            else if (starUpgrade == 2)
            {
                PlayerPrefs.SetFloat("Machine10Rate", 0.75f);
            }
            else if (starUpgrade == 3)
            {
                PlayerPrefs.SetFloat("Machine10Damage", 1.5f);
            }
            else if (starUpgrade == 4)
            {
                PlayerPrefs.SetFloat("Machine10Rate", 0.5f);
            }
            else if (starUpgrade == 5)
            {
                PlayerPrefs.SetFloat("Machine10Damage", 1.6f);
            }
            if (starUpgrade == 5)
            {
                fullMissionTower.SetActive(true);
                for (int i = 0; i < 5; i++)
                {
                    upgradeMissionTower[i].SetActive(false);
                }
            }
            else
            {
                upgradeMissionTower[(int)starUpgrade].SetActive(true);
            }
            PlayerPrefs.Save();
        }
        else
        {
            // sound disable btn
            SoundManager.instance.DisableBtn();
        }
    }
    //////////////////////////////////////// CLICK BUTTON BACK - BACK TO MAIN GAME ////////////////////////////////////////
    public void BackClick()
    {
        // The flag lets the back action run once, so later clicks during the transition do
        // nothing.
        if (isBackClick == false)
        {
            SoundManager.instance.ButtonOnclick();
            isBackClick = true;

            // The scene change runs as a coroutine so the close animation and sound can play
            // before the menu scene loads.
            StartCoroutine(LoadMainScene());
        }
    }
    //// watch video ads
    public void VideoAds()
    {
        // Readiness is checked again on click, so a press with no ad ready plays only the
        // disabled-button sound and sets no flag.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            //play sound click
            SoundManager.instance.ButtonOnclick();
            // The ad manager is looked up in the loaded scenes at call time, so one must exist
            // there when this runs.
            var videoAds = FindObjectOfType<AdManagerUnity>();
            videoAds.ShowAd("rewardedVideo");
            // Marks a reward ad as in progress; VideoAdsCallBack clears the mark after granting
            // the reward.
            isWatchVideoAds = 1;
        }
        else
        {
            // sound disable btn
            SoundManager.instance.DisableBtn();
        }
    }
    public void VideoAdsCallBack()
    {
        // Grants a flat 5 gems and saves at once. The gem label shows the new total on the next
        // Update.
        SoundManager.instance.SoundTakeMONEY();
        PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 5);
        PlayerPrefs.Save();
        isWatchVideoAds = 0;
    }

    ////// == load scene
    IEnumerator LoadMainScene()
    {
        // The transition animator is found by object name on each call, so an object named
        // NextSceneCanvas with an Animator on it or a child must exist in the scene.
        Animator animConvert = GameObject.Find("NextSceneCanvas").GetComponentInChildren<Animator>();
        // A short pause before the close trigger. The one-second wait below gives the animation
        // and the gate sound time to play before the scene switches.
        yield return new WaitForSeconds(0.1f);
        animConvert.SetTrigger("In");
        
        SoundManager.instance.GateClose();
        yield return new WaitForSeconds(1f);
        // Unity applies LoadScene at the end of the frame, so the trigger and ad code below still
        // run in this same coroutine step.
        SceneManager.LoadScene("GameMenu");
        animConvert.SetTrigger("Out");

        //Ads random in/ videoAds == unity ads video
        int randomAds = Random.Range(1, 4);

        // Random.Range with int bounds excludes the maximum, so randomAds is 1, 2 or 3 with equal
        // odds. Case 1 asks the ad manager for the video placement if rewardedVideo is ready and
        // otherwise shows an AdMob interstitial. Case 2 always asks for video, and case 3 shows no
        // ad.
        if (randomAds == 1)
        {
            // Readiness is checked on the rewardedVideo placement, although the ad requested is
            // the video placement.
            if (Advertisement.IsReady("rewardedVideo"))
            {
                var videoAds = FindObjectOfType<AdManagerUnity>();
                videoAds.ShowAd("video"); //unity ads
            }
            else
            {
                // Falls back to the AdMob controller's singleton interstitial when the Unity
                // rewarded placement isn't ready.
                var bannerAds = AdmobBannerController.Instance;
                bannerAds.ShowInterstitial();  //admod inter
            }
        }
        else if (randomAds == 2)
        {
            var videoAds = FindObjectOfType<AdManagerUnity>();
            videoAds.ShowAd("video");  //unity ads
        }
    }
    //IAP
    public void IAP_Gems1()
    {
        // Each IAP handler only plays the click sound and calls one pack method on the Purchaser
        // found in the scene. This class does not credit any gems for these purchases itself.
        SoundManager.instance.ButtonOnclick();
        var iAP = FindObjectOfType<Purchaser>();
        iAP.IAP_Buy50Gems();
    }
    public void IAP_Gems2()
    {
        // Same as IAP_Gems1, calling IAP_Buy150Gems.
        SoundManager.instance.ButtonOnclick();
        var iAP = FindObjectOfType<Purchaser>();
        iAP.IAP_Buy150Gems();
    }
    public void IAP_Gems3()
    {
        // Same as IAP_Gems1, calling IAP_Buy400Gems.
        SoundManager.instance.ButtonOnclick();
        var iAP = FindObjectOfType<Purchaser>();
        iAP.IAP_Buy400Gems();
    }
    public void IAP_Gems4()
    {
        // Same as IAP_Gems1, calling IAP_Buy1000Gems.
        SoundManager.instance.ButtonOnclick();
        var iAP = FindObjectOfType<Purchaser>();
        iAP.IAP_Buy1000Gems();
    }
    public void IAP_Gems5()
    {
        // Same as IAP_Gems1, calling IAP_Buy2200Gems.
        SoundManager.instance.ButtonOnclick();
        var iAP = FindObjectOfType<Purchaser>();
        iAP.IAP_Buy2200Gems();
    }
    public void IAP_Gems6()
    {
        // Same as IAP_Gems1, calling IAP_Buy5500Gems.
        SoundManager.instance.ButtonOnclick();
        var iAP = FindObjectOfType<Purchaser>();
        iAP.IAP_Buy5500Gems();
    }
}
