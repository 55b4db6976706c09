/*
 * Turret that locks onto the enemy in its trigger range nearest to itself and keeps that target
 * until it is cleared, firing the current level's bullet each time more than the fire delay has
 * passed. The trigger callbacks keep enemiesInRange up to date and subscribe to each enemy's
 * destruction delegate, so enemies that are destroyed drop out of the list. Each frame the
 * direction to the target is turned into one of 24 gun frames, which Rotation_gun shows from one
 * of three frame sets chosen by level.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Xu ly rotation guns 360 degree
/// </summary>
public class ShootEnemies : MonoBehaviour 
{
	/// <summary>
	/// Frame sets for the three levels; Rotation_gun indexes each one from 0 to 23, so each needs
	/// 24 entries.
	/// </summary>
	public GameObject[] stype1; 
	public GameObject[] stype2;
	public GameObject[] stype3;
	public List<GameObject> enemiesInRange; // List of enemies in radius
	private float lastShotTime; // Time fired last shoot
	private float getFireRate; // Fire Rate
	private TowerData towerData;
	// lưu giữ laststype
	private int lastStype1=0;
	private int lastStype2=0;
	private int lastStype3=0;
	private GameManagerBehavior gameManager;
	public AudioClip shotSound1;
	public AudioClip shotSound2;
	/// <summary>
	/// Kept across frames and only chosen again when it is null.
	/// </summary>
	private GameObject target;

	// Use this for initialization
	void Start () 
	{
		enemiesInRange = new List<GameObject>();
		// Starting the timer here makes the first shot wait one fire delay after Start.
		lastShotTime = Time.time;
		towerData = gameObject.GetComponentInChildren<TowerData>();

		gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
		target = null;




	}
	
	// Update is called once per frame
	void Update () 
	{
		// The current level's fire rate, scaled by a saved multiplier per machine type; a missing
		// key reads as 0, giving no delay. Types not listed keep 0.
		if (towerData.CurrentLevel.isMachineType==1)
		{
			getFireRate = towerData.CurrentLevel.fireRate * PlayerPrefs.GetFloat("Machine1Rate");
		}
		else if (towerData.CurrentLevel.isMachineType==3)
		{
			getFireRate = towerData.CurrentLevel.fireRate * PlayerPrefs.GetFloat("Machine3Rate");
		}
		else if (towerData.CurrentLevel.isMachineType==5)
		{
			getFireRate = towerData.CurrentLevel.fireRate * PlayerPrefs.GetFloat("Machine5Rate");
		}
		else if (towerData.CurrentLevel.isMachineType==7)
		{
			getFireRate = towerData.CurrentLevel.fireRate * PlayerPrefs.GetFloat("Machine7Rate");
		}
		else if (towerData.CurrentLevel.isMachineType==8)
		{
			getFireRate = towerData.CurrentLevel.fireRate * PlayerPrefs.GetFloat("Machine8Rate");
		}
		else if (towerData.CurrentLevel.isMachineType==10)
		{
			getFireRate = towerData.CurrentLevel.fireRate * PlayerPrefs.GetFloat("Machine10Rate");
		}
		// lock on target
		float distanceToEnemy = float.MaxValue;
		// Nearness is measured only in XY, because MoveEnemy changes an enemy's z for layering.
		if (target==null)
		{
			for( int i=0;i<enemiesInRange.Count;i++)
			{
				float distance = Vector2.Distance(new Vector2(enemiesInRange[i].transform.position.x,enemiesInRange[i].transform.position.y),new Vector2(transform.position.x,transform.position.y));
				if (distance < distanceToEnemy)
				{
					target = enemiesInRange[i];
					distanceToEnemy = distance;
					
				}
			}

		}

		if (target!=null)
		{
			// The comparison is strict: with a delay of 0.5 and a last shot at t=10, the next shot
			// fires on the first frame after t=10.5. The timer also resets during game over.
			if (Time.time-lastShotTime>getFireRate)
			{
				
				if (!gameManager.gameOver)
				{
					Shoot(target.GetComponent<Collider2D>());
				}
				
				lastShotTime = Time.time;
			}

			// Rotation
			Vector3 startPosition = gameObject.transform.position;
			Vector3 endPosition = target.transform.position;
	
			
			// This vector points from the target to the tower, the reverse of the one in Shoot.
			Vector3 route = startPosition - endPosition;
			//------Xoay-----
			
			float dx = route.x;
			float dy = route.y;
			
			// The angle folds into a clockwise angle in (0, 360]: a target to the left gives 0, so
			// 360; above gives -90, so 90; to the right gives 180; below gives 90, so 270.
			float rotateWay = Mathf.Atan2(dy, dx) * 180 / Mathf.PI;
			
			// Wayup
			if (rotateWay<0)
			{
				rotateWay=-rotateWay;
			}
			else
			{
				rotateWay=360-rotateWay;
			}
			// Adding 7.5, half of a 15° step, rounds to the nearest frame: 90 gives 97.5*24/360 =
			// 6.5, so frame 6; 360 gives 24, which Rotation_gun wraps to 0.
			Rotation_gun((int)((rotateWay+7.5)*24/360));

		}





	}
	/// <summary>
	/// Destroy
	/// </summary>
	/// <param name="enemy">Enemy.</param>
	void OnEnemyDestroy(GameObject enemy)
	{
		// Invoked with the dying enemy by EnemyDestructionDelegate.OnDestroy; removing an entry
		// that is absent leaves the list unchanged.
		enemiesInRange.Remove(enemy);
	}
	/// <summary>
	/// Khi vao khu vuc ban
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerEnter2D(Collider2D other)
	{
		// Objects tagged Enemy must carry EnemyDestructionDelegate, or the subscription below
		// throws.
		if (other.gameObject.tag.Equals("Enemy"))
		{
			enemiesInRange.Add(other.gameObject);
			
			// Xu ly neu Enemy chet
			EnemyDestructionDelegate del = other.gameObject.GetComponent<EnemyDestructionDelegate>();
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
			// Clearing the target makes Update pick the nearest remaining enemy on the next frame.
			if (other.gameObject==target)
			{
				target=null;
			}
			enemiesInRange.Remove(other.gameObject);
			
			EnemyDestructionDelegate del = other.gameObject.GetComponent<EnemyDestructionDelegate>();
			// Unsubscribing stops a later destruction from calling this tower.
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
		// Both points take the prefab's z, so the bullet moves at the prefab's depth.
		startPosition.z = bulletPrefab.transform.position.z;
		targetPosition.z = bulletPrefab.transform.position.z;
		
		// Bullet
		GameObject newBullet = bulletPrefab.Spawn();
		// Xoay
		if (!gameObject.name.Equals("Tower7_Canon(Clone)"))
		{
			Vector3 route = targetPosition - startPosition;
			float dx = route.x;
			float dy = route.y;
			float rotateWay = Mathf.Atan2(dy, dx) * 180 / Mathf.PI;
			
			newBullet.transform.rotation = Quaternion.AngleAxis(rotateWay, Vector3.forward);
		}

		
		
		newBullet.transform.position = startPosition;
		if (gameObject.name.Equals("Tower7_Canon(Clone)"))
		{
			BulletParabol bulletComp = newBullet.GetComponent<BulletParabol>();
			bulletComp.target = target.gameObject;
			bulletComp.startPosition = startPosition;
			bulletComp.targetPosition = targetPosition;
			
		}
		else
		{
			BulletBehavior bulletComp = newBullet.GetComponent<BulletBehavior>();
			// A prefab without BulletBehavior must carry BulletArea.
			if (null == bulletComp)
			{
				BulletArea bulletAreaComp = newBullet.GetComponent<BulletArea>();
				bulletAreaComp.target = target.gameObject;
				bulletAreaComp.startPosition = startPosition;
				bulletAreaComp.targetPosition = targetPosition;
			}
			else
			{
				bulletComp.target = target.gameObject;
				bulletComp.startPosition = startPosition;
				bulletComp.targetPosition = targetPosition;
				
			}

		}
		// A sound plays only when both clips are assigned.
		if (shotSound1 && shotSound2)
		{
			SoundManager.instance.RandomizeSfx(shotSound1,shotSound2);
		}
		
	}

	// Rotation Gun
	public void Rotation_gun(int number)
	{
		// The first set is chosen by levelCurrent being 0, the other two by list index 1 or 2.
		// Each branch hides the last frame shown in all three sets, and a number of -1 then leaves
		// that set hidden.
		if (towerData.CurrentLevel.levelCurrent==0)
		{
			stype2[lastStype2].SetActive(false);
			stype3[lastStype3].SetActive(false);
			stype1[lastStype1].SetActive(false);
			if (number!=-1)
			{
				stype1[number%24].SetActive(true);
				lastStype1=number%24;
			}
		}
		if (towerData.currentLevelIndex==1)
		{
			stype1[lastStype1].SetActive(false);
			stype3[lastStype3].SetActive(false);
			stype2[lastStype2].SetActive(false);
			if (number!=-1)
			{
				stype2[number%24].SetActive(true);
				lastStype2=number%24;
			}
		}
		if (towerData.currentLevelIndex==2)
		{
			stype1[lastStype1].SetActive(false);
			stype2[lastStype2].SetActive(false);
			stype3[lastStype3].SetActive(false);
			if (number!=-1)
			{
				stype3[number%24].SetActive(true);
				lastStype3=number%24;
			}
		}
		
	}



}
