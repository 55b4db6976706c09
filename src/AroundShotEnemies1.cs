/*
 * Damages, on a timer, every enemy inside the tower's 2D trigger at once. Trigger enter and exit
 * add and remove enemies and attach or detach OnEnemyDestroy on each enemy's destruction delegate.
 * Update computes the interval and damage from the TowerData current level and the Machine9
 * PlayerPrefs multipliers, and iterates the list with foreach, calling Shoot on each entry. Shoot
 * lowers health and handles kill bookkeeping. Awake and Start fetch the particle system and the
 * list, TowerData and game manager that Update needs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AroundShotEnemies1 : MonoBehaviour {

    /// <summary>
    /// Tracks enemies now inside the trigger; entries leave on exit or destruction.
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

        // Awake runs before Start; this is the first ParticleSystem on the tower or its children.
        ParticleEF = GetComponentInChildren<ParticleSystem>();

    }


    void Update()
    {
        // Fire interval is the current level's fireRate times the saved Machine9Rate.
        getFireRate = towerData.CurrentLevel.fireRate * PlayerPrefs.GetFloat("Machine9Rate");
        // Fires only after strictly more than getFireRate seconds since the last check.
        if (Time.time - lastShotTime > getFireRate)
        {
            // Damage multipliers: ×1 at index 0, ×1.4 at 1 and ×1.8 at 2, times Machine9Damage;
            // for example, 20 at level 1 with a multiplier of 0.5 gives 14. Other indices reuse
            // the previous damage.
            if (towerData.currentLevelIndex == 0)
            {
                damageAttack = damage * PlayerPrefs.GetFloat("Machine9Damage");
            }
            else if (towerData.currentLevelIndex == 1)
            {
                damageAttack = damage * 1.4f * PlayerPrefs.GetFloat("Machine9Damage");
            }
            else if (towerData.currentLevelIndex == 2)
            {
                damageAttack = damage * 1.8f * PlayerPrefs.GetFloat("Machine9Damage");
            }
            if (!gameManager.gameOver)
            {
                foreach (GameObject gameObjectIn in enemiesInRange)
                {
                    if (gameObjectIn != null)
                    {
                        Shoot(gameObjectIn);
                    }
                }
            }
            // The reset happens even if nothing was shot, so intervals stay evenly spaced.
            lastShotTime = Time.time;
        }
        if (enemiesInRange.Count == 0)
        {
            // Stopping the loop lets the active particles finish naturally.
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
        // Only Enemy-tagged colliders are tracked, and each subscribes OnEnemyDestroy for removal
        // on destruction.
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
            // Detaching here stops a departed enemy's destruction from calling this tower.
            del.enemyDelegate -= OnEnemyDestroy;

        }
    }

    private void Shoot(GameObject target)
    {
        target.GetComponent<MoveEnemy>().timeUnhideHealth = 1.11f;
        Transform healthBarTransform = target.transform.Find("HealthBar");
        HealthBar healthBar = healthBarTransform.gameObject.GetComponent<HealthBar>();
        // Math.Max keeps a negative damageAttack from raising health.
        healthBar.currentHealth -= Math.Max(damageAttack, 0);

        if (healthBar.currentHealth <= 0)
        {
            // Named clones of two enemy prefabs bump their own PlayerPrefs kill counters.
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
            // Reward and score values are read after Recycle has been called.
            gameManager.MONEY += target.GetComponent<MoveEnemy>().value;
            gameManager.Score += target.GetComponent<MoveEnemy>().scoreBonus;
            PlayerPrefs.SetInt("CountAllEnemiesIsKilled", PlayerPrefs.GetInt("CountAllEnemiesIsKilled") + 1);
        }
    }

    private void PlayParticle()
    {
        // Looping continues until Update sees an empty range.
        ParticleEF.loop = true;
        ParticleEF.Play();

    }


}
