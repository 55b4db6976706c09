using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;
using Random = System.Random;

/// <summary>
/// Single-target shot. On arrival it damages only target, spawns an impact effect and returns to
/// the pool.
/// </summary>
public class BulletBehavior : MonoBehaviour
{
	public int damage; //sát thương viên đạng
	public GameObject target; // đến
	public Vector3 startPosition; // bắt đầu
	public Vector3 targetPosition; // đăch
	public GameObject Prefab_BulletDestroy; // prefab viên đạn khi quái vật bị phá hủy
	public GameObject Prefab_EnemyDestroy; // prefab viên đạn khi quái vật bị phá hủy

	private float distance; //khoảng cách đường của viên đạn
	private float startTime; // thời gian viên đạn tồn tại
    public float speed = 10f; // tốc độ viên đạn
    
    private GameManagerBehavior gameManager;
    
    private int hit;

	private void Start()
	{
		startTime = Time.time;
		distance = Vector3.Distance(startPosition, targetPosition);
		
		GameObject gameManagerObject = GameObject.Find("GameManager");
		gameManager = gameManagerObject.GetComponent<GameManagerBehavior>();
		
		// Damage is applied only while hit is 0.
		hit = 0;
	}

	// Update is called once per frame
	void Update()
	{
		//làm cho viên đạn di chuyển tới target
		float timeInterval = Time.time - startTime;
		gameObject.transform.position = Vector3.Lerp(startPosition, targetPosition, timeInterval * speed / distance);
		
		// kiểm tra đến đúng vị trí đến chưa
		if (gameObject.transform.position == targetPosition && hit == 0)
		{
			
			if (target != null)
			{
				// This bullet's damage by its level: the base times the saved upgrade multiplier,
				// truncated to int: 11 * 1.5 = 16.5 becomes 16. An unset key reads as 0 and gives 0
				// damage.
				if(gameObject.name.Equals("Bullet1_Level1(Clone)")){damage = (int) (8 * PlayerPrefs.GetFloat("Machine1Damage"));}
				if(gameObject.name.Equals("Bullet1_level2(Clone)")){damage = (int) (11 * PlayerPrefs.GetFloat("Machine1Damage"));}
				if(gameObject.name.Equals("Bullet1_level3(Clone)")){damage = (int) (14 * PlayerPrefs.GetFloat("Machine1Damage"));}
				if(gameObject.name.Equals("Bullet3_level1(Clone)")){damage = (int) (24 * PlayerPrefs.GetFloat("Machine3Damage"));}
				if(gameObject.name.Equals("Bullet3_level2(Clone)")){damage = (int) (35 * PlayerPrefs.GetFloat("Machine3Damage"));}
				if(gameObject.name.Equals("Bullet3_level3(Clone)")){damage = (int) (45 * PlayerPrefs.GetFloat("Machine3Damage"));}
				if(gameObject.name.Equals("Bullet5_level1(Clone)")){damage = (int) (60 * PlayerPrefs.GetFloat("Machine5Damage"));}
				if(gameObject.name.Equals("Bullet5_level2(Clone)")){damage = (int) (84 * PlayerPrefs.GetFloat("Machine5Damage"));}
				if(gameObject.name.Equals("Bullet5_level3(Clone)")){damage = (int) (90 * PlayerPrefs.GetFloat("Machine5Damage"));}
				if(gameObject.name.Equals("Bullet8_level1(Clone)")){damage = (int) (20 * PlayerPrefs.GetFloat("Machine8Damage"));}
				if(gameObject.name.Equals("Bullet8_level2(Clone)")){damage = (int) (27 * PlayerPrefs.GetFloat("Machine8Damage"));}
				if(gameObject.name.Equals("Bullet8_level3(Clone)")){damage = (int) (35 * PlayerPrefs.GetFloat("Machine8Damage"));}
				
				target.GetComponent<MoveEnemy>().timeUnhideHealth = 0.8f;
				var healthBarTransform = target.transform.Find("HealthBar");
				var healthBar =healthBarTransform.gameObject.GetComponent<HealthBar>();
				// Negative damage is clamped to 0 so a hit never heals.
				healthBar.currentHealth = healthBar.currentHealth - Mathf.Max(damage, 0);
				//nếu trúng đạn hồi máu = 0 thì quái vật đó bị xô độ
				if (healthBar.currentHealth <= 0f)
				{
					if (target.gameObject.name.Equals("8Enemy(Clone)"))
					{
						PlayerPrefs.SetInt("KillGolem", PlayerPrefs.GetInt("KillGolem") + 1);
					}else if (target.gameObject.name.Equals("7Enemy(Clone)"))
					{
						PlayerPrefs.SetInt("KillMystic", PlayerPrefs.GetInt("KillMystic") + 1);
					}
					// tiếng phá hủy của con quái
					SoundManager.instance.RandomEnemySound( target.GetComponent<MoveEnemy>().indexSound);
					if (target.gameObject.name.Equals("9Enemy(Clone)"))
					{
						target.GetComponent<OnDesTroyOtoBoom>().Killed = 1;
					}
					target.Recycle();
					gameManager.MONEY += target.GetComponent<MoveEnemy>().value;
					gameManager.Score += target.GetComponent<MoveEnemy>().scoreBonus;
					PlayerPrefs.SetInt("CountAllEnemiesIsKilled", PlayerPrefs.GetInt("CountAllEnemiesIsKilled") + 1);
					gameManager.KillInLevel++;
				}
			}

			// Blocks a second damage pass if the bullet is still at targetPosition on a later
			// frame.
			hit++;

			// Tạo hiệu ứng cho việc viên đạn bị hủy khi bắn trúng quái vật hoặc mặt đất
			
			var bulletEffect = Prefab_BulletDestroy.Spawn();
			// The effect goes on the enemy if it still exists, otherwise on the landing point.
			if (target != null)
			{
				bulletEffect.transform.position = target.transform.position;
			}
			else
			{
				bulletEffect.transform.position = targetPosition;
			}
			// Recycle only an active object, so the same bullet is not returned to the pool twice.
			if (gameObject.activeInHierarchy)
			{
				gameObject.Recycle();
			}
		}

		// Once landed it draws behind other sprites (-20); in flight it draws in front (9).
		if (gameObject.transform.position == targetPosition)
		{
			gameObject.GetComponent<SpriteRenderer>().sortingOrder = -20;
		}
		else
		{
			gameObject.GetComponent<SpriteRenderer>().sortingOrder = 9;
		}
		
		// Scheduled every frame, so a call is always pending 0.1 s past the end of the flight, and
		// a bullet that has not landed by then is recycled.
		Invoke("TurnOffBullet", distance / speed + 0.1f);
	}
	
	// đưa bullet vào pool
	public void TurnOffBullet()
	{
		// Pending calls can fire after the bullet is already pooled; this check skips them while
		// it is inactive.
		if (gameObject.activeInHierarchy)
		{
			gameObject.Recycle();
			gameObject.GetComponent<SpriteRenderer>().sortingOrder = -20;
		}
	}
	
	private IEnumerator BulletEFDestroy()
	{
		yield return  new WaitForEndOfFrame();
		
		if (gameObject.transform.position == targetPosition)
		{
			ObjectPoolExtensions.Recycle(gameObject);
		}
	}

	private void PlayParticle()
	{
		ParticleSystem ps;
		var bulletDestroy = Prefab_BulletDestroy.Spawn();
		bulletDestroy.transform.position = targetPosition;
		ps = bulletDestroy.GetComponent<ParticleSystem>();
		if (ps.isStopped)
		{
			ps.Recycle();
		}
	}

	

}
