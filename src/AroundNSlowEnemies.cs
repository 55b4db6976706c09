/*
 * Deals area damage on a timer to every enemy inside the tower's 2D trigger and briefly slows the
 * ones that survive. The trigger callbacks keep enemiesInRange up to date and subscribe to each
 * enemy's destruction delegate. On each fire interval, Update works out the damage from the
 * TowerData level and PlayerPrefs multipliers and then calls Shoot for each listed enemy. Shoot
 * reports a kill through checkEnemyDie, so Update slows only enemies that survive and starts a
 * coroutine that restores speed. Unity runs Awake and Start before the first Update, and they
 * fetch the particle system, the list, TowerData and the game manager that Update uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AroundNSlowEnemies : MonoBehaviour {

    /// <summary>
    /// Holds the enemies currently overlapping the trigger. Entries are added on enter and removed
    /// on exit or on destruction, and Update skips any slot that reads as null.
    /// </summary>
    public List<GameObject> enemiesInRange;

    private ParticleSystem ParticleEF;
    private float lastShotTime;
    private TowerData towerData;

    public float damage;
    public float damageAttack;
    private GameManagerBehavior gameManager;
    private float getFireRate;
    /// <summary>
    /// Kill flag shared by Update and Shoot: Update resets it to 0 before each shot, and Shoot sets
    /// it to 1 when that shot kills.
    /// </summary>
    private int checkEnemyDie;

    void Start()
    {
        enemiesInRange = new List<GameObject>();
        lastShotTime = Time.time;

        towerData = gameObject.GetComponentInChildren<TowerData>();

        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
    }

    void Awake()
    {

        // Takes the first ParticleSystem found on this object or its children; the trigger and
        // PlayParticle switch on its looping, and Update switches it off.
        ParticleEF = GetComponentInChildren<ParticleSystem>();

    }


    void Update()
    {
        // Seconds between shots at the current level, scaled by the saved rate multiplier.
        getFireRate = towerData.CurrentLevel.fireRate * PlayerPrefs.GetFloat("Machine6Rate");
        // The comparison is strict, so a volley fires only once more than getFireRate seconds have
        // passed since lastShotTime.
        if (Time.time - lastShotTime > getFireRate)
        {
            // Damage scales with level: index 0 is ×1, index 1 is ×1.35 and index 2 is ×1.7, each
            // times the saved Machine6Damage. Example: damage 10 at level 1 with a multiplier of 1
            // gives 13.5. Any other index keeps the previous damageAttack.
            if (towerData.currentLevelIndex == 0)
            {
                damageAttack = damage * PlayerPrefs.GetFloat("Machine6Damage");
            }
            else if (towerData.currentLevelIndex == 1)
            {
                damageAttack = damage * 1.35f * PlayerPrefs.GetFloat("Machine6Damage");
            }
            else if (towerData.currentLevelIndex == 2)
            {
                damageAttack = damage * 1.7f * PlayerPrefs.GetFloat("Machine6Damage");
            }
            if (!gameManager.gameOver)
            {
                for (int i = 0; i < enemiesInRange.Count; i++)
                {
                    if (enemiesInRange[i] != null)
                    {
                        checkEnemyDie = 0;
                        Shoot(enemiesInRange[i]);
                        // checkEnemyDie is set by Shoot when this hit kills, so a killed enemy is
                        // not slowed.
                        if (enemiesInRange.Count != 0 && checkEnemyDie != 1)
                        {
                            // Taking the minimum means the slow never raises speed and never
                            // stacks. With speedDefault 3, SlowSpeed 1 and speed 3 the result is
                            // 2, and a second hit still leaves it at 2.
                            enemiesInRange[i].GetComponent<MoveEnemy>().speed = Mathf.Min(enemiesInRange[i].GetComponent<MoveEnemy>().speedDefault - towerData.CurrentLevel.SlowSpeed, enemiesInRange[i].GetComponent<MoveEnemy>().speed);
                        }
                        // Every hit enemy gets its speed back 0.3 s later, also once it has left.
                        StartCoroutine(SlowSecEnemies(enemiesInRange[i]));
                    }
                }
            }
            // The timer resets even when the game is over or nothing was hit, so the next check
            // waits a full interval.
            lastShotTime = Time.time;
        }
        if (enemiesInRange.Count == 0)
        {
            // Turning loop off lets the running particle cycle finish rather than cutting it off.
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
                // This trigger is set on every frame while at least one enemy is in range.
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
        // Only objects tagged Enemy count. Subscribing OnEnemyDestroy removes an enemy from the
        // list if it is destroyed while still inside the range.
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
            // Unsubscribing on exit means a departed enemy's later destruction no longer calls
            // this tower.
            del.enemyDelegate -= OnEnemyDestroy;

        }
    }

    private void Shoot(GameObject target)
    {
        target.GetComponent<MoveEnemy>().timeUnhideHealth = 1.11f;
        Transform healthBarTransform = target.transform.Find("HealthBar");
        HealthBar healthBar = healthBarTransform.gameObject.GetComponent<HealthBar>();
        // Damage is clamped at 0, so a negative damageAttack can never add health. The health bar
        // is found as the child named HealthBar.
        healthBar.currentHealth -= Math.Max(damageAttack, 0);

        if (healthBar.currentHealth <= 0)
        {
            checkEnemyDie = 1;
            // The kill counters are keyed by the instantiated clone names of particular enemy
            // prefabs.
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
                // Killed is set before the target is passed to Recycle.
                target.GetComponent<OnDesTroyOtoBoom>().Killed = 1;
            }
            target.Recycle();
            // The reward and score are read from the target's MoveEnemy after Recycle.
            gameManager.MONEY += target.GetComponent<MoveEnemy>().value;
            gameManager.Score += target.GetComponent<MoveEnemy>().scoreBonus;
            PlayerPrefs.SetInt("CountAllEnemiesIsKilled", PlayerPrefs.GetInt("CountAllEnemiesIsKilled") + 1);
        }
    }

        
    IEnumerator SlowSecEnemies(GameObject enemy)
    {
        yield return new WaitForSeconds(.3f);
        // Unity's null comparison skips an enemy destroyed during the wait; any other enemy goes
        // back to speedDefault.
        if (null != enemy)
        {
            enemy.GetComponent<MoveEnemy>().speed = enemy.GetComponent<MoveEnemy>().speedDefault;
        }
    }

    private void PlayParticle()
    {
        // Looping stays on until Update finds the range empty.
        ParticleEF.loop = true;
        ParticleEF.Play();

    }


}
