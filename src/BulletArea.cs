using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

/// <summary>
/// Straight-line area shot. On arrival it damages every enemy its trigger has collected, then goes
/// back to the pool whether or not anything was hit.
/// </summary>
public class BulletArea : MonoBehaviour
{
	public List<GameObject> enemiesInRange; //danh sách kẻ thù trong phạm vi
	public int damage;
	public GameObject target; //point đến
	public Vector3 startPosition; //point bắt đầu
	public Vector3 targetPosition;

	private float distance;//khoảng cách origin và dest
	private float startTime;

	public float speed = 10f; //tốc độ viên đạn
    
    
    private GameManagerBehavior gameManager;
    
	// Use this for initialization
	void Start () {
		//khi viên đạn xuất hiện, cho giá trị enemiesInRange về 0 để quái vật mới đi vào không được đưa vào, những quái vật ra khỏi phạm vi cũng bị xóa bỏ
		enemiesInRange = new List<GameObject>();

		startTime = Time.time;
		distance = Vector3.Distance(startPosition, targetPosition);

        GameObject gameManagerObject = GameObject.Find("GameManager");
        gameManager = gameManagerObject.GetComponent<GameManagerBehavior>();
	}
	
	// Update is called once per frame
	void Update () {
		float timeInterval = Time.time - startTime;
		// Lerp clamps t at 1, so the bullet lands on targetPosition (to within float rounding, which
		// == allows) once timeInterval * speed reaches distance; e.g. distance 5 at speed 10
		// arrives after 0.5 s.
		gameObject.transform.position = Vector3.Lerp (startPosition, targetPosition, timeInterval * speed / distance);

		// kiểm tra đến đúng vị trí đến chưa
		if (gameObject.transform.position == targetPosition)
		{
			// Damage is only applied while the target object still exists; otherwise the bullet
			// just recycles.
			if (target!=null)
			{
				// This bullet's damage by its level: the base times the saved upgrade multiplier,
				// truncated to int: 150 * 1.25 = 187. An unset key reads as 0 and gives 0 damage.
				if(gameObject.name.Equals("Bullet10_level1(Clone)")){damage = (int) (120 * PlayerPrefs.GetFloat("Machine10Damage"));}
				if(gameObject.name.Equals("Bullet10_level2(Clone)")){damage = (int) (150 * PlayerPrefs.GetFloat("Machine10Damage"));}
				if(gameObject.name.Equals("Bullet10_level3(Clone)")){damage = (int) (180 * PlayerPrefs.GetFloat("Machine10Damage"));}

				for (int i = 0; i < enemiesInRange.Count; i++)
				{
					enemiesInRange[i].GetComponent<MoveEnemy>().timeUnhideHealth = 0.8f;
					var healthBarTransform = enemiesInRange[i].transform.Find("HealthBar");
					var healthBar =healthBarTransform.gameObject.GetComponent<HealthBar>();
					// Negative damage is clamped to 0 so a hit never heals.
					healthBar.currentHealth = healthBar.currentHealth - Mathf.Max(damage, 0);
					//nếu trúng đạn hồi máu = 0 thì quái vật đó bị xô độ
					if (healthBar.currentHealth <= 0f)
					{
						if (enemiesInRange[i].gameObject.name.Equals("8Enemy(Clone)"))
						{
							// Kill counters live in PlayerPrefs, so they persist between sessions.
							PlayerPrefs.SetInt("KillGolem", PlayerPrefs.GetInt("KillGolem") + 1);
						}else if (enemiesInRange[i].gameObject.name.Equals("7Enemy(Clone)"))
						{
							PlayerPrefs.SetInt("KillMystic", PlayerPrefs.GetInt("KillMystic") + 1);
						}
						// tiếng phá hủy của con quái
						SoundManager.instance.RandomEnemySound( enemiesInRange[i].GetComponent<MoveEnemy>().indexSound);
						if (enemiesInRange[i].gameObject.name.Equals("9Enemy(Clone)"))
						{
							enemiesInRange[i].GetComponent<OnDesTroyOtoBoom>().Killed = 1;
						}
						gameManager.MONEY += enemiesInRange[i].GetComponent<MoveEnemy>().value;
						gameManager.Score += enemiesInRange[i].GetComponent<MoveEnemy>().scoreBonus;
						enemiesInRange[i].Recycle();
						PlayerPrefs.SetInt("CountAllEnemiesIsKilled", PlayerPrefs.GetInt("CountAllEnemiesIsKilled") + 1);
						gameManager.KillInLevel++;
					}
				}
			}

			gameObject.Recycle();
		}
	}

	//loại bỏ enemy
	private void OnEnemyDestroy(GameObject enemy)
	{
		// Runs from the enemy's destruction delegate, so destroyed enemies drop out of the list.
		enemiesInRange.Remove(enemy);
	}

	// thêm phạm vi bắn
	void OnTriggerEnter2D (Collider2D other) 
	{

		if (other.gameObject.tag.Equals("Enemy"))
		{
			enemiesInRange.Add(other.gameObject);
			EnemyDestructionDelegate del = other.gameObject.GetComponent<EnemyDestructionDelegate>();
			// Subscribing here lets an enemy destroyed while inside the range remove itself from
			// the list.
			del.enemyDelegate += OnEnemyDestroy;
		}
	}
	
	// xóa đi ở phạm vị bắn
	void OnTriggerExit2D (Collider2D other) 
	{
		if (other.gameObject.tag.Equals("Enemy"))
		{
			enemiesInRange.Remove(other.gameObject);
            EnemyDestructionDelegate del = other.gameObject.GetComponent<EnemyDestructionDelegate>();
            // Unsubscribe on exit so a departed enemy's later destruction no longer calls this
            // bullet.
            del.enemyDelegate -= OnEnemyDestroy;
		}
	}
	private IEnumerator BulletEFDestroy()
	{
		yield return new WaitForSeconds(0.1f);
		Destroy(gameObject);
	}
}
