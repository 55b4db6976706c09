/*
 * When DataManager reports CheckTutorial as 0, Start resets saved progress in PlayerPrefs: ten
 * star values go to 0, the damage and rate levels of machines 1 to 10 go to 1, and gems go to 0,
 * and then all of it is written out. Any other CheckTutorial value leaves the stored data alone,
 * and Update does nothing.
 */
using UnityEngine;

public class InitMachineInfo : MonoBehaviour
{
    void Start()
    {
        // Only an exact 0 triggers the reset, so this runs each time the scene starts while the
        // flag stays 0.
        if (DataManager.Instance.CheckTutorial == 0)
        {
            PlayerPrefs.SetFloat("StarMachineTower", 0f);
            PlayerPrefs.SetFloat("StarIce", 0f);
            PlayerPrefs.SetFloat("StarLase", 0f);
            PlayerPrefs.SetFloat("StarVoltage", 0f);
            PlayerPrefs.SetFloat("StarReaper", 0f);
            PlayerPrefs.SetFloat("StarToxic", 0f);
            PlayerPrefs.SetFloat("StarCanon", 0f);
            PlayerPrefs.SetFloat("StarTobber", 0f);
            PlayerPrefs.SetFloat("StarTesla", 0f);
            PlayerPrefs.SetFloat("StarMission", 0f);

            //Damage
            PlayerPrefs.SetFloat("Machine1Damage", 1);
            PlayerPrefs.SetFloat("Machine2Damage", 1);
            PlayerPrefs.SetFloat("Machine3Damage", 1);
            PlayerPrefs.SetFloat("Machine4Damage", 1);
            PlayerPrefs.SetFloat("Machine5Damage", 1);
            PlayerPrefs.SetFloat("Machine6Damage", 1);
            PlayerPrefs.SetFloat("Machine7Damage", 1);
            PlayerPrefs.SetFloat("Machine8Damage", 1);
            PlayerPrefs.SetFloat("Machine9Damage", 1);
            PlayerPrefs.SetFloat("Machine10Damage", 1);
            //Damage

            //Rate
            PlayerPrefs.SetFloat("Machine1Rate", 1);
            PlayerPrefs.SetFloat("Machine2Rate", 1);
            PlayerPrefs.SetFloat("Machine3Rate", 1);
            PlayerPrefs.SetFloat("Machine4Rate", 1);
            PlayerPrefs.SetFloat("Machine5Rate", 1);
            PlayerPrefs.SetFloat("Machine6Rate", 1);
            PlayerPrefs.SetFloat("Machine7Rate", 1);
            PlayerPrefs.SetFloat("Machine8Rate", 1);
            PlayerPrefs.SetFloat("Machine9Rate", 1);
            PlayerPrefs.SetFloat("Machine10Rate", 1);
            //Rate

            PlayerPrefs.SetInt("Gems", 0);
            // Save writes the reset to disk right away instead of waiting for the application to
            // quit.
            PlayerPrefs.Save();
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
