/*
 * Wave describes one wave as parallel per-slot arrays, and SpawnEnemy plays the waves in order,
 * using the GameManager's Wave counter as the index. Each frame, while spawning is unlocked, each
 * slot whose grade-scaled interval has passed and whose count is below its maximum spawns an enemy
 * and gives it a path. A wave ends when all slots are full and no Enemy-tagged object is left; the
 * counter then advances, spawning locks, and a per-second countdown unlocks it again. An opening
 * countdown starts the first wave, and once the counter passes the last wave the victory panel
 * shows.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class Wave
{
	/// <summary>
	/// Parallel arrays indexed by enemy slot: slot i spawns enemyPrefab[i] every spawnInterval[i]
	/// seconds, up to maxEnemies[i] times, on the path chosen by numberWave[i].
	/// </summary>
	public GameObject[] enemyPrefab;
	public float[] spawnInterval;
	public int[] maxEnemies;
	public int[] numberWave;
}

public class SpawnEnemy : MonoBehaviour
{
	
	public GameObject[] waypoints;
	public GameObject[] waypoints2;
	public GameObject[] waypoints3;
	public GameObject[] waypoints4;
	public GameObject[] waypoints5;
	public GameObject panel_Victory;
	public Text FinalWave;
	public Text CurrentWave;
	public Text LengthWave;
	public Text timeBetween2Turn;
	
	public Wave[] waves;
	public int timeBetweenWaves = 5;
	public int count;
	private GameManagerBehavior gameManager;
	

	public Button btn_NextWave;
	private bool check_NextWave;
	/// <summary>
	/// Per-slot runtime arrays, sized in the inspector. Each must be at least as long as the
	/// longest enemyPrefab array in waves.
	/// </summary>
	public float[] lastSpawnTime;
	public float[] timeInterval;
	public float[] spawnInterval;
	public int[] enemiesSpawned;

	/// <summary>
	/// Loop index shared by Update and CheckDoneSpawnWave. The latter is only called after Update's
	/// spawn loop finishes, so the shared value does not collide.
	/// </summary>
	private int i;

	void Start()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
		// Lets the Wave setter show the final-wave banner on the last wave index.
		gameManager.MaxWave = waves.Length;
		FinalWave.gameObject.SetActive(true);
		CurrentWave.gameObject.SetActive(false);
		LengthWave.gameObject.SetActive(false);

		StartCoroutine(WaitFirstTimeBegin(6));
	}

	void OnEnable()
	{
		FinalWave.text = "ENEMIES COMING...6";
	}

	void Update()
	{
		int currentWave = gameManager.Wave;

		if (currentWave < waves.Length)
		{

			for (i = 0; i < waves[currentWave].enemyPrefab.Length; i++)
			{
				timeInterval[i] = Time.time - lastSpawnTime[i];
				// Higher grades shorten intervals: a 2-second interval becomes 1.76 on Grade 2 and
				// 1.5 on Grade 3. Any other grade keeps the slot's previous value.
				switch(PlayerPrefs.GetInt("Grade"))
				{
					case 1:
						spawnInterval[i] = waves[currentWave].spawnInterval[i];
						break;
					case 2:
						spawnInterval[i] = waves[currentWave].spawnInterval[i]*0.88f;
						break;
					case 3:
						spawnInterval[i] = waves[currentWave].spawnInterval[i]*0.75f;
						break;
					default:
						break;
				}
				if (check_NextWave == true && timeInterval[i] > spawnInterval[i] && enemiesSpawned[i] < waves[currentWave].maxEnemies[i])
				{

					lastSpawnTime[i] = Time.time;
					GameObject newEnemy = waves[currentWave].enemyPrefab[i].Spawn(waves[currentWave].enemyPrefab[i].transform.position);
					// Path codes 1 to 4 pick waypoints through waypoints4, and 6 picks waypoints5.
					// Code 5 picks waypoints3 or waypoints4 at random, and 7 picks waypoints or
					// waypoints2, since Random.Range's integer maximum is exclusive. Any other
					// code leaves the prefab's own waypoints.
					if (waves[currentWave].numberWave[i]==1)
					{
						newEnemy.GetComponent<MoveEnemy>().waypoints = waypoints;
					}
					else if (waves[currentWave].numberWave[i]==2)
					{
						newEnemy.GetComponent<MoveEnemy>().waypoints = waypoints2;
					}
					else if (waves[currentWave].numberWave[i]==3)
					{
						newEnemy.GetComponent<MoveEnemy>().waypoints = waypoints3;
					}
					else if (waves[currentWave].numberWave[i]==4)
					{
						newEnemy.GetComponent<MoveEnemy>().waypoints = waypoints4;
					}
					else if (waves[currentWave].numberWave[i]==5)
					{
						int random = Random.Range(3,5);
						if(random == 3)
						{
							newEnemy.GetComponent<MoveEnemy>().waypoints = waypoints3;
						}
						else
						{
							newEnemy.GetComponent<MoveEnemy>().waypoints = waypoints4;
						}
					}
					else if (waves[currentWave].numberWave[i]==6)
					{
						newEnemy.GetComponent<MoveEnemy>().waypoints = waypoints5;
					}
					else if (waves[currentWave].numberWave[i]==7)
					{
						int randomWay = Random.Range(1,3);
						if(randomWay == 1)
						{
							newEnemy.GetComponent<MoveEnemy>().waypoints = waypoints;
						}
						else
						{
							newEnemy.GetComponent<MoveEnemy>().waypoints = waypoints2;
						}
					}

					enemiesSpawned[i]++;
				}
			}
		

			// A wave ends once every slot has hit its maximum and no Enemy-tagged object is
			// active. Setting count to 1 makes this block run only once, until the countdown
			// resets it.
			if (CheckDoneSpawnWave(currentWave) && GameObject.FindGameObjectWithTag("Enemy") == null && count == 0)
				{
				gameManager.Wave++;
				check_NextWave = false;
				count  = 1;
				// lastSpawnTime restarts now, so when the 5-second countdown ends, any slot with a
				// shorter interval spawns at once.
				for ( i = 0 ; i < waves[currentWave].enemyPrefab.Length; i++)
				{
					enemiesSpawned[i] = 0;
					lastSpawnTime[i] = Time.time;
				}
				// After the last wave no countdown runs. The next frame sees Wave equal to
				// waves.Length and takes the victory branch, which repeats each frame.
				if (currentWave < waves.Length - 1)
				{
					timeBetween2Turn.gameObject.SetActive(true);
					SoundManager.instance.Before_EnemySound();
					timeBetween2Turn.text = "" + timeBetweenWaves;
					StartCoroutine(WaitTimeBetweenWave(timeBetweenWaves));
				}
				
			}
		}
		else
		{
			gameManager.gameOver = true;
			panel_Victory.SetActive(true);
		}
	}

	void NextWave()
	{
		check_NextWave = true;
		PlayerPrefs.SetInt("WavesPass",PlayerPrefs.GetInt("WavesPass")+1);
		btn_NextWave.gameObject.SetActive(false);
	}

	bool CheckDoneSpawnWave(int index)
	{
		for (i = 0; i < waves[index].enemyPrefab.Length; i++)
		{
			if (enemiesSpawned[i] < waves[index].maxEnemies[i])
			{
				return false;
			}

		}

		return true;
	}

	/// <summary>
	/// Counts down one second per call, recursing with index - 1. Starting at 5, it shows 4, 3, 2,
	/// 1, 0 and unlocks spawning after 5 seconds.
	/// </summary>
	IEnumerator WaitTimeBetweenWave(int index)
	{
		yield return new WaitForSeconds(1);
		timeBetween2Turn.text = "" + (index - 1);

		if(index == 1)
		{
			
			count = 0;
			
			check_NextWave = true;
			PlayerPrefs.SetInt("WavesPass",PlayerPrefs.GetInt("WavesPass")+1);
			timeBetween2Turn.gameObject.SetActive(false);
		}
		else
		{
			StartCoroutine(WaitTimeBetweenWave(index-1));
		}
	}

	/// <summary>
	/// Unlike the between-wave countdown, this recurses down to 0. Starting at 6, it shows 5 to 0
	/// and opens spawning after 7 seconds. The -1 written on the last call is replaced by FINAL
	/// WAVE! just before the label hides.
	/// </summary>
	IEnumerator WaitFirstTimeBegin(int index)
	{
		yield return new WaitForSeconds(1);
		FinalWave.text = "ENEMIES COMING..." + (index-1);

		if(index == 0)
		{
			FinalWave.text = "FINAL WAVE!";
			CurrentWave.gameObject.SetActive(true);
			LengthWave.gameObject.SetActive(true);
			FinalWave.gameObject.SetActive(false);
			count = 0;
			check_NextWave = true;
			PlayerPrefs.SetInt("WavesPass",PlayerPrefs.GetInt("WavesPass")+1);
		}
		else
		{
			StartCoroutine(WaitFirstTimeBegin(index - 1));
		}
	}
}
