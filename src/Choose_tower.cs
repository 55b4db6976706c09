/*
 * Each frame shows either the live or the greyed-out button for two towers, depending on whether
 * the GameManager's MONEY covers 200 or 300.
 */
using UnityEngine;

public class Choose_tower : MonoBehaviour
{
    GameManagerBehavior gameManager;
     public GameObject tower1;
     public GameObject tower1_off;
     public GameObject tower2;
    public GameObject tower2_off;

    void Start(){
            gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
    }

    // Update is called once per frame
    void Update()
    {
        // With MONEY at 250, tower1 is shown live while tower2 falls to its off version below.
        if(gameManager.MONEY >= 200){
            tower1.SetActive(true);
            tower1_off.SetActive(false);
        }
        else{
            tower1.SetActive(false);
            tower1_off.SetActive(true);
        }

          if(gameManager.MONEY >= 300){
            tower2.SetActive(true);
            tower2_off.SetActive(false);
        }
        else{
            tower2.SetActive(false);
            tower2_off.SetActive(true);
        }
    }
}
