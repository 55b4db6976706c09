using UnityEngine;
using UnityEngine.UI;

public class CheckLeaderboardAvailable : MonoBehaviour {

    public GameObject LeaderboardBtn;
 
    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
        // Checked every frame so the button appears as soon as the sign-in callback sets the flag.
        if (LeaderboardController.isSignInLB == true)
        {
            LeaderboardBtn.SetActive(true);
        }
        else
        {
            LeaderboardBtn.SetActive(false);
        }
    
    }
}
