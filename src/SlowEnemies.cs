/*
 * Tracks enemies inside the tower's 2D trigger. Once per fire-rate period it sets each one's
 * MoveEnemy speed to its default minus the current level's SlowSpeed, scaled by the Machine2Damage
 * setting. Entering enemies start the looping particles and are subscribed to their destruction
 * delegate, so destroyed ones leave the list; leaving enemies are unsubscribed and get their
 * default speed back. While the list is non-empty the level's Animator gets the Shot trigger each
 * frame; otherwise the Shot flag is cleared and the particles stop looping.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlowEnemies : MonoBehaviour
{

	public List<GameObject> enemiesInRange;

	ParticleSystem slowParticle;

	float lastShotTime;
	float getFireRate;

	TowerData towerData;

	public bool shot;

	void Awake()
	{
		slowParticle = this.GetComponentInChildren<ParticleSystem>();
	}

	void Start()
	{
		
		lastShotTime = Time.time;
		enemiesInRange = new List<GameObject>();
		towerData = this.gameObject.GetComponentInChildren<TowerData>();
		

	}

	void Update()
	{
		// The current level's rate; a missing Machine2Rate key reads as 0, which reapplies the
		// slow every frame.
		getFireRate = towerData.CurrentLevel.fireRate * PlayerPrefs.GetFloat("Machine2Rate");
	if (Time.time - lastShotTime > getFireRate)
		{
			for (int i = 0; i < enemiesInRange.Count; i++)
			{
				// Speed is recomputed from speedDefault each time, so repeated slows don't stack.
				// For example, speedDefault 3, SlowSpeed 2 and Machine2Damage 0.5 give a speed of
				// 2.
				enemiesInRange[i].GetComponent<MoveEnemy>().speed = enemiesInRange[i].GetComponent<MoveEnemy>().speedDefault - towerData.CurrentLevel.SlowSpeed * PlayerPrefs.GetFloat("Machine2Damage");
			}
			lastShotTime = Time.time;

		}

		if (enemiesInRange.Count == 0)
		{
			// Turning looping off lets the current particle cycle finish instead of cutting it at
			// once.
			slowParticle.loop = false;
			if (towerData.CurrentLevel.visualization.GetComponent<Animator>())
			{
				Animator anim = towerData.CurrentLevel.visualization.GetComponent<Animator>();
				anim.SetBool("Shot", false);

			}

		}
		else
		{
			if (towerData.CurrentLevel.visualization.GetComponent<Animator>())
			{
				Animator anim = towerData.CurrentLevel.visualization.GetComponent<Animator>();
				anim.SetTrigger("Shot");
			}
		}
	}

	void OnEnemyDestroy(GameObject enemy)
	{
		enemiesInRange.Remove(enemy);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag.Equals("Enemy"))
		{
			PlayParticle();
			enemiesInRange.Add(other.gameObject);

			EnemyDestructionDelegate del = other.gameObject.GetComponent<EnemyDestructionDelegate>();
			// Every Enemy-tagged object must carry EnemyDestructionDelegate. The handler is
			// removed again on exit.
			del.enemyDelegate += OnEnemyDestroy;

		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.tag.Equals("Enemy"))
		{

			enemiesInRange.Remove(other.gameObject);

			EnemyDestructionDelegate del = other.gameObject.GetComponent<EnemyDestructionDelegate>();
			del.enemyDelegate -= OnEnemyDestroy;
			// Out of range the enemy walks at its default speed again.
			other.GetComponent<MoveEnemy>().speed = other.GetComponent<MoveEnemy>().speedDefault;
		}
	}

	void PlayParticle()
	{
	
		slowParticle.loop = true; 
		 slowParticle.Play();
	}
}
