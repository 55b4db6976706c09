/*
 * Each frame shows the tower only while the GameManager's MONEY is at least valueGun; with
 * valueGun 150 and MONEY 149 it stays hidden.
 */
using UnityEngine;

public class UpdateGun : MonoBehaviour
{
    GameManagerBehavior gameManager;
    public GameObject tower;
    public int valueGun;

    void Start(){
            gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
    }

    // Update is called once per frame
    void Update()
    {
        if(gameManager.MONEY >= valueGun){
            tower.SetActive(true);
        }
        else{
            tower.SetActive(false);
        }
    }
}
