using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Electric tower: fires at the enemy in range that is nearest its goal.
/// </summary>
public class ElecGunShot : MonoBehaviour 
{

	public List<GameObject> enemiesInRange; // List of enemies in radius
	private float lastShotTime; // Time fired last shoot
	private float getFireRate; // Fire Rate
	private TowerData towerData;
	private GameManagerBehavior gameManager;
	
	// Use this for initialization
	void Start () 
	{
		enemiesInRange = new List<GameObject>();
		lastShotTime = Time.time;
		towerData = gameObject.GetComponentInChildren<TowerData>();
		gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Read each frame, so a level change on towerData changes this tower's rate too.
		getFireRate = towerData.CurrentLevel.fireRate;
		//get Enemy closest to the goal
		GameObject target = null;
		// Starts at float.MaxValue so the first enemy in range always becomes the target; with an
		// empty list target stays null and nothing fires.
		float minimalEnemyDistance = float.MaxValue;
		foreach (GameObject enemy in enemiesInRange)
		{
			// Targets the enemy with the least path left to walk, not the one nearest the tower.
			float distanceToGoal=enemy.GetComponent<MoveEnemy>().distanceToGoal();
			if (distanceToGoal < minimalEnemyDistance)
			{
				target = enemy;
				minimalEnemyDistance = distanceToGoal;

			}
		}

		// The fire-rate check is nested under this if, so the timer only advances while a target
		// exists.
		if(target!=null)
		if (Time.time-lastShotTime>getFireRate)
		{
			if (!gameManager.gameOver)
			{
				Shoot(target.GetComponent<Collider2D>());
			}

			// Reset even when the game is over and no shot fired, so the wait restarts rather than
			// firing at once when play resumes.
			lastShotTime = Time.time;
		}


	}
	/// <summary>
	/// Destroy
	/// </summary>
	/// <param name="enemy">Enemy.</param>
	void OnEnemyDestroy(GameObject enemy)
	{
		enemiesInRange.Remove(enemy);
	}
	/// <summary>
	/// Khi vao khu vuc ban
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag.Equals("Enemy"))
		{
			enemiesInRange.Add(other.gameObject);

			// Xu ly neu Enemy chet
			EnemyDestructionDelegate del = other.gameObject.GetComponent<EnemyDestructionDelegate>();
			// Subscribed so a destroyed enemy leaves the list; OnTriggerExit2D may not run when
			// the object is destroyed inside the trigger.
			del.enemyDelegate += OnEnemyDestroy;
		}
	}
	/// <summary>
	/// Khi ra khoi khu vuc ban
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.tag.Equals("Enemy"))
		{
			enemiesInRange.Remove(other.gameObject);
			
			EnemyDestructionDelegate del = other.gameObject.GetComponent<EnemyDestructionDelegate>();
			// Unsubscribed on exit so a later destruction does not call back into a tower that no
			// longer tracks it.
			del.enemyDelegate -= OnEnemyDestroy; 
		}

	}
	/// <summary>
	/// Chotay Tower_01
	/// </summary>
	/// <param name="target">Target.</param>
	void Shoot(Collider2D target)
	{
		GameObject bulletPrefab = towerData.CurrentLevel.bullet;
		// Draw bullet on gun
		Vector3 startPosition = gameObject.transform.position;
		Vector3 targetPosition = target.transform.position;
		// Both points take the bullet prefab's z so the direction and the positions handed to the
		// bullet lie in its drawing plane.
		startPosition.z = bulletPrefab.transform.position.z;
		targetPosition.z = bulletPrefab.transform.position.z;

		// Bullet
		GameObject newBullet = bulletPrefab.Spawn();
		// Xoay
		Vector3 route = targetPosition - startPosition;
		float dx = route.x;
		float dy = route.y;
		// Angle in degrees from +x, counter-clockwise; a target straight above gives 90.
		float rotateWay = Mathf.Atan2(dy, dx) * 180 / Mathf.PI;
		
		newBullet.transform.rotation = Quaternion.AngleAxis(rotateWay, Vector3.forward);
		
		
		newBullet.transform.position = startPosition;
		
		BulletElectric bulletComp = newBullet.GetComponent<BulletElectric>();
		bulletComp.target = target.gameObject;
		bulletComp.startPosition = startPosition;
		bulletComp.targetPosition = targetPosition;

		AudioSource audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.PlayOneShot(audioSource.clip);
		
	}
}
