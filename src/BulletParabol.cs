/*
 * Flies a cannon shell along a fixed 0.4 second arc and then damages the enemies inside its
 * trigger when it lands. Start computes the launch velocity with moveparabol and sets damage from
 * the prefab clone name, and Update applies that velocity under gravity each frame. The trigger
 * callbacks and the destruction delegate keep enemiesInRange current until KillEnemies uses it.
 * isEnemiesDie records whether the last enemy processed was killed and stops KillEnemies running
 * again for the same shell.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletParabol : MonoBehaviour
{
    public List<GameObject> enemiesInRange;
    public int damage = 0;
    public GameObject target;
    public GameObject Prefab_EF;
    public Vector3 startPosition;
    public Vector3 targetPosition;

    private float vx; //moi frame di duoc quang duong theo x la bao nhieu
    private float vy; //moi frame di duoc quang duong theo y la bao nhieu
    private float elapse_time = 0;
    private bool isEnemiesDie;
    GameManagerBehavior gameManager;
    public float speed = 10;

    void Start()
    {
	    enemiesInRange = new List<GameObject>();

        GameObject gameManagerObj = GameObject.Find("GameManager");
        gameManager = gameManagerObj.GetComponent<GameManagerBehavior>();
        
        moveparabol(startPosition, targetPosition, 0.4f);
	    
	    //update dam sat thuong
	    if (gameObject.name.Equals("Bullet7Canon_level1(Clone)"))
        {
            // Damage is a per-level base scaled by the stored multiplier and truncated; level 2
            // with a multiplier of 1.5 gives (int)97.5 = 97.
            damage = (int)(50 * PlayerPrefs.GetFloat("Machine7Damage"));
        }

        if (gameObject.name.Equals("Bullet7Canon_level2(Clone)"))
        {
            damage = (int)(65 * PlayerPrefs.GetFloat("Machine7Damage"));
        }

        if (gameObject.name.Equals("Bullet7Canon_level3(Clone)"))
        {
            damage = (int)(80 * PlayerPrefs.GetFloat("Machine7Damage"));
        }
    }

    void Update()
    {
	    // Vertical speed falls by 19.8 per second, so after time t the shell has risen vy * t -
	    // 9.9 * t * t, which matches the term solved in moveparabol.
	    transform.Translate(vx * Time.deltaTime, (vy - 19.8f * elapse_time) * Time.deltaTime, 0);
	    elapse_time += Time.deltaTime;
	    if (elapse_time > 0.4f)
	    {
	        if(!isEnemiesDie) KillEnemies();
		    gameObject.Recycle();
	        GameObject blastEffect = Prefab_EF.Spawn();
	    	blastEffect.transform.position = gameObject.transform.position;
        }
    }
    /// <summary>
    /// Solves launch velocities that land the shell on end after t seconds; with no height
    /// difference and t = 0.4, vy = 9.9 * 0.16 / 0.4 = 3.96, and 3.96 * 0.4 - 9.9 * 0.16 = 0.
    /// </summary>
    void moveparabol(Vector3 start, Vector3 end, float t)
    {
	    float x2 = end.x - start.x;
	    float y2 = end.y - start.y;
	    vx = x2 / t;
	    vy = (y2 + 9.9f * t * t) / t;
    }

    void KillEnemies()
    {
        isEnemiesDie = false;
	    if (target != null)
	    {
	        // Every enemy still in the list takes the same damage, so a single shell can kill
	        // several.
	        for (int i = 0; i < enemiesInRange.Count; i++)
	        {
                enemiesInRange[i].GetComponent<MoveEnemy>().timeUnhideHealth = 0.8f; //kich hoat lai thanh mau an
                
	            Transform healthBarTransform = enemiesInRange[i].transform.Find("HealthBar");
	            HealthBar healthBar = healthBarTransform.gameObject.GetComponent<HealthBar>();    
	            healthBar.currentHealth -= Mathf.Max(damage, 0);
                // Reset for each enemy, so after the loop the flag reflects only the last enemy
                // processed.
                isEnemiesDie = false;
	            if (healthBar.currentHealth <= 0)
	            {
                    isEnemiesDie = true;
                    if (enemiesInRange[i].gameObject.name.Equals("8Enemy(Clone)"))
                    {
                        PlayerPrefs.SetInt("KillGolem", PlayerPrefs.GetInt("KillGolem")+1);
                    }
                    else if (enemiesInRange[i].gameObject.name.Equals("7Enemy(Clone)"))
                    {
                        PlayerPrefs.SetInt("KillMystic", PlayerPrefs.GetInt("KillMystic")+1);
                    }
                    SoundManager.instance.RandomEnemySound(enemiesInRange[i].GetComponent<MoveEnemy>().indexSound);
                    if (enemiesInRange[i].gameObject.name.Equals("9Enemy(Clone)"))
                    {
                        enemiesInRange[i].GetComponent<OnDesTroyOtoBoom>().Killed = 1; //neu no bom la sword boss, set so luong enemy bi giet cung luc la 1
                    }
	                enemiesInRange[i].Recycle();
	                gameManager.MONEY += enemiesInRange[i].GetComponent<MoveEnemy>().value;
	                gameManager.Score += enemiesInRange[i].GetComponent<MoveEnemy>().scoreBonus;
	                PlayerPrefs.SetInt("CountAllEnemiesIsKilled", PlayerPrefs.GetInt("CountAllEnemiesIsKilled") + 1);
		            gameManager.KillInLevel++;
	            }
	        }
	        gameObject.Recycle();
	    }
	    else
	    {
            isEnemiesDie = false;
        }
    }
	void OnEnemyDestroy(GameObject enemy)
	{
	    // Called through EnemyDestructionDelegate when a tracked enemy is destroyed, so the list
	    // drops that enemy.
	    enemiesInRange.Remove(enemy);
	}
	void OnTriggerEnter2D(Collider2D other)
	{
	    if (other.gameObject.tag.Equals("Enemy"))
	    {
	        enemiesInRange.Add(other.gameObject);
	        EnemyDestructionDelegate del = other.gameObject.GetComponent<EnemyDestructionDelegate>();
	        // Pairs with the unsubscription in OnTriggerExit2D, so an enemy that leaves the
	        // trigger stops calling back into this shell.
	        del.enemyDelegate += OnEnemyDestroy;
		    isEnemiesDie = false;
        }
	}

	/// <summary>
	/// OnTriggerExit is called when the Collider other has stopped touching the trigger.
	/// </summary>
	/// <param name="other">The Collider that stopped touching the trigger.</param>
	void OnTriggerExit2D(Collider2D other)
	{
	    if (other.gameObject.tag.Equals("Enemy"))
	    {
	        enemiesInRange.Remove(other.gameObject);
	        EnemyDestructionDelegate del = other.gameObject.GetComponent<EnemyDestructionDelegate>();
	        del.enemyDelegate -= OnEnemyDestroy;
	        
		    isEnemiesDie = false;
	    }
	}
}
