/*
 * Deals timed area damage to every enemy inside the tower's 2D trigger. Trigger enter and exit
 * keep enemiesInRange current, and subscription to each enemy's destruction delegate removes
 * enemies that die while in range. Update derives the interval and the damage from the TowerData
 * current level and the Machine4 PlayerPrefs multipliers, then calls Shoot on each non-null entry.
 * Shoot subtracts health and, on a kill, updates counters, sound, money and score. Awake and Start
 * fetch the particle system, list, TowerData and game manager that Update depends on.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AroundShotEnemies : MonoBehaviour {

    /// <summary>
    /// Enemies currently inside the trigger; entries are removed on exit or on destruction.
    /// </summary>
    public List<GameObject> enemiesInRange;

    private ParticleSystem ParticleEF;
    private float lastShotTime;
    private TowerData towerData;

    public float damage;
    public float damageAttack;
    public float getFireRate;
    private GameManagerBehavior gameManager;

    void Start()
    {
        enemiesInRange = new List<GameObject>();
        lastShotTime = Time.time;

        towerData = gameObject.GetComponentInChildren<TowerData>();

        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
    }

    void Awake()
    {

        ParticleEF = GetComponentInChildren<ParticleSystem>();

    }


    void Update()
    {
        // Shot interval is the current level's fireRate times the saved multiplier. Example: 1.5 s
        // times 0.8 gives a shot about every 1.2 s.
        getFireRate = towerData.CurrentLevel.fireRate * PlayerPrefs.GetFloat("Machine4Rate");
        // A volley fires only once strictly more than getFireRate seconds have elapsed.
        if (Time.time - lastShotTime > getFireRate)
        {
            // Level 0 uses ×1, level 1 uses ×1.4 and level 2 uses ×1.8, each times Machine4Damage;
            // damage 10 at level 2 with a multiplier of 1 gives 18. Other indices keep the last
            // value.
            if (towerData.currentLevelIndex == 0)
            {
                damageAttack = damage * PlayerPrefs.GetFloat("Machine4Damage");
            }
            else if (towerData.currentLevelIndex == 1)
            {
                damageAttack = damage * 1.4f * PlayerPrefs.GetFloat("Machine4Damage");
            }
            else if (towerData.currentLevelIndex == 2)
            {
                damageAttack = damage * 1.8f * PlayerPrefs.GetFloat("Machine4Damage");
            }
            if (!gameManager.gameOver)
            {
                for (int i = 0; i < enemiesInRange.Count; i++)
                {
                    if (enemiesInRange[i] != null)
                    {
                        Shoot(enemiesInRange[i]);
                    }
                }
            }
            // The timer resets after every due check, even with no targets or after game over.
            lastShotTime = Time.time;
        }
        if (enemiesInRange.Count == 0)
        {
            // With loop off the current particle cycle plays out and then stops.
            ParticleEF.loop = false;
            if (towerData.CurrentLevel.visualization.GetComponent<Animator>())
            {
                Animator animator = towerData.CurrentLevel.visualization.GetComponent<Animator>();
                animator.SetBool("Shot", false);
            }
        }
        else
        {
            if (towerData.CurrentLevel.visualization.GetComponent<Animator>())
            {
                Animator animator = towerData.CurrentLevel.visualization.GetComponent<Animator>();
                animator.SetTrigger("Shot");
            }
        }
    }

    private void OnEnemyDestroy(GameObject enemy)
    {
        enemiesInRange.Remove(enemy);
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        // Entering enemies start the looping particles and are tracked. The delegate subscription
        // lets OnEnemyDestroy drop them if they are destroyed in range.
        if (other.gameObject.tag.Equals("Enemy"))
        {
            PlayParticle();
            enemiesInRange.Add(other.gameObject);
            EnemyDestructionDelegate del = other.gameObject.GetComponent<EnemyDestructionDelegate>();
            del.enemyDelegate += OnEnemyDestroy;

        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Enemy"))
        {
            enemiesInRange.Remove(other.gameObject);
            EnemyDestructionDelegate del = other.gameObject.GetComponent<EnemyDestructionDelegate>();
            // The handler is detached so a departed enemy no longer reaches this tower.
            del.enemyDelegate -= OnEnemyDestroy;

        }
    }

    private void Shoot(GameObject target)
    {
        target.GetComponent<MoveEnemy>().timeUnhideHealth = 1.11f;
        Transform healthBarTransform = target.transform.Find("HealthBar");
        HealthBar healthBar = healthBarTransform.gameObject.GetComponent<HealthBar>();
        // Negative damage is clamped to 0 so it cannot heal; a kill is any health at or below 0.
        healthBar.currentHealth -= Math.Max(damageAttack, 0);

        if (healthBar.currentHealth <= 0)
        {
            // PlayerPrefs kill counters are chosen by the enemy's clone name.
            if (target.gameObject.name.Equals("8Enemy(Clone)"))
            {
                PlayerPrefs.SetInt("KillGolem", PlayerPrefs.GetInt("KillGolem") + 1);
            }
            else if (target.gameObject.name.Equals("7Enemy(Clone)"))
            {
                PlayerPrefs.SetInt("KillMystic", PlayerPrefs.GetInt("KillMystic") + 1);
            }
            SoundManager.instance.RandomEnemySound(target.GetComponent<MoveEnemy>().indexSound);
            if (target.gameObject.name.Equals("9Enemy(Clone)"))
            {
                target.GetComponent<OnDesTroyOtoBoom>().Killed = 1;
            }
            target.Recycle();
            // Money and score are taken from MoveEnemy after the target has been passed to
            // Recycle.
            gameManager.MONEY += target.GetComponent<MoveEnemy>().value;
            gameManager.Score += target.GetComponent<MoveEnemy>().scoreBonus;
            PlayerPrefs.SetInt("CountAllEnemiesIsKilled", PlayerPrefs.GetInt("CountAllEnemiesIsKilled") + 1);
        }
    }

    private void PlayParticle()
    {
        // Update sets loop back to false once no enemy is in range.
        ParticleEF.loop = true;
        ParticleEF.Play();

    }


}
