/*
 * Runs the bomb support attack. ShowAnimation switches the animator to its On state and starts
 * DropBomb, which plays the drop sound and sets the static ZeusWeapon.isTapZeus flag; ZeusWeapon
 * later clears the flag after its TimeAttack. DelaySpawner waits for that flag, then takes the
 * first object tagged Enemy and registers it. OnDestroy kills every registered enemy, pays out its
 * money and score, and updates kill counters in PlayerPrefs. Each pass starts another
 * DelaySpawner, which again waits for the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class SupportAnimation : MonoBehaviour
{
    public  Animator _Animator;
    public GameObject ZeusBtn_OrDropBombBtn;
    public List<GameObject> enemiesInRange;
    private GameManagerBehavior gameManager;
    // Start is called before the first frame update
   
    

    void Start()
    {   
        enemiesInRange = new List<GameObject>();
        GameObject gameController = GameObject.Find("GameManager");
        gameManager = gameController.GetComponent<GameManagerBehavior>();
        if (_Animator == null)
        {
            _Animator = GetComponent<Animator>();
        }

        // The button is offered when the player holds at least 7 gems or a rewarded video is
        // ready.
        if (PlayerPrefs.GetInt("Gems") >= 7 || Advertisement.IsReady ("rewardedVideo")) {
            ZeusBtn_OrDropBombBtn.SetActive (true);
        }
    }

    public void ShowAnimation()
    {
        // Both toggles quietly do nothing when no Animator was assigned or found on this object.
        if (_Animator == null)
            return;
        _Animator.SetBool("On", true);
        _Animator.SetBool("Off", false);

        StartCoroutine(DropBomb());
    }

    public void HideAnimation()
    {
        if (_Animator == null)
            return;

        _Animator.SetBool("On", false);
        _Animator.SetBool("Off", true);
    }

    public IEnumerator DropBomb(){
        SoundManager.instance.DropBomSound();
        // The flag is raised half a second after the sound. ZeusWeapon.Update resets it once its
        // timer passes TimeAttack.
        yield return new WaitForSeconds(0.5f);
        ZeusWeapon.isTapZeus = true;
        yield return new WaitForSeconds(0.2f);

        StartCoroutine(DelaySpawner(0.1f));
    }

    private IEnumerator DelaySpawner(float dTime)
    {
        yield return new WaitUntil(() => ZeusWeapon.isTapZeus);
        
        if (GameObject.FindGameObjectWithTag("Enemy"))
        {
            GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
            if (enemy.tag.Equals("Enemy"))
            {
                enemiesInRange.Add(enemy);

                EnemyDestructionDelegate del = enemy.GetComponent<EnemyDestructionDelegate>();
                // The destruction delegate removes this enemy from enemiesInRange when it is
                // destroyed elsewhere.
                del.enemyDelegate += OnEnemyDestroy;
            }
            
            GameObject.FindGameObjectWithTag("Enemy").transform.GetComponent<MoveEnemy>().OnDestroyZeus();
            // OnDestroy is also the message Unity sends when this component is destroyed, so the
            // kill pass runs then as well as here.
            OnDestroy();
        }

        StartCoroutine(DelaySpawner(Random.Range(0.4f,0.7f)));
    }

    void OnDestroy()
    {
        for (int i = 0; i < enemiesInRange.Count; i++)
        {
            enemiesInRange[i].GetComponent<MoveEnemy>().timeUnhideHealth = 0.8f;
            Transform healthBarTransform = enemiesInRange[i].transform.Find("HealthBar");
            HealthBar hBar = healthBarTransform.gameObject.GetComponent<HealthBar>();
            // Health is forced to 0, so the check below succeeds for each registered enemy.
            hBar.currentHealth = 0;
            if(hBar.currentHealth <= 0)
            {
               // Golem and Mystic kills are counted by matching the instantiated clone names
               // exactly.
               if(enemiesInRange[i].gameObject.name.Equals("8Enemy(Clone)")){
                   PlayerPrefs.SetInt("KillGolem", PlayerPrefs.GetInt("KillGolem") + 1);
               }
               else if(enemiesInRange[i].gameObject.name.Equals("7Enemy(Clone)")){
                   PlayerPrefs.SetInt("KillMystic", PlayerPrefs.GetInt("KillMystic") + 1);
               }
               SoundManager.instance.RandomEnemySound(enemiesInRange[i].GetComponent<MoveEnemy>().indexSound);
               enemiesInRange[i].Recycle();
               // Reward and score are read from the MoveEnemy component after Recycle: its value
               // is added to MONEY and its scoreBonus to Score.
               gameManager.MONEY += enemiesInRange[i].GetComponent<MoveEnemy>().value;
               gameManager.Score += enemiesInRange[i].GetComponent<MoveEnemy>().scoreBonus;
               PlayerPrefs.SetInt("CountAllEnemiesIsKilled", PlayerPrefs.GetInt("CountAllEnemiesIsKilled") + 1);
               gameManager.KillInLevel++;
            }
           
        }
    }

    void OnEnemyDestroy(GameObject enemy){
        enemiesInRange.Remove(enemy);
    }

}
