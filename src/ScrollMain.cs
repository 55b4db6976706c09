using UnityEngine;
using UnityEngine.UI;

public class ScrollMain : MonoBehaviour
{
    ScrollRect scroll;
    bool LerpH = true;

    // Start is called before the first frame update
    void Start()
    {
        scroll = gameObject.GetComponent<ScrollRect>();
        scroll.inertia = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs only on the first Update, after which the player scrolls freely.
        if (LerpH == true)
        {
            if (PlayerPrefs.GetInt("CountLevelPass") > 10)
            {
                // 30 levels passed gives 0.5, the middle of the map; 60 or more gives 1, the far
                // right end.
                scroll.horizontalNormalizedPosition = PlayerPrefs.GetInt("CountLevelPass") / 60f;
            }
            LerpH = false;
            scroll.inertia = true;
        }
    }
}
