/*
 * Shows up to three star objects for one level, reading the stored rating from the StarLevel_ key
 * built from the level field each time it is enabled.
 */
using UnityEngine;

public class StarLevel : MonoBehaviour
{
    public  int level;
    public int value; 
    public GameObject obj1, obj2, obj3; 
    // Start is called before the first frame update
    void Start()
    {
        updateStar();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnEnable() {
        value = PlayerPrefs.GetInt("StarLevel_" + level);
        updateStar();
    }

    public void updateStar(){

        // Stars are only switched on, never off. A value of 2 lights obj1 and obj2, while 0 or
        // anything above 3 changes nothing.
        if(value == 1)
        {
            obj1.gameObject.SetActive(true);

        }
        if(value == 2)
        {
            obj1.gameObject.SetActive(true);
            obj2.gameObject.SetActive(true);
        }
        if(value == 3)
        {
            obj1.gameObject.SetActive(true);
            obj2.gameObject.SetActive(true);
            obj3.gameObject.SetActive(true);
        }
    }
}
