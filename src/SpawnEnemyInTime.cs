/*
 * Plays the same per-slot wave data as SpawnEnemy but against a clock. A wave ends as soon as
 * every slot has spawned its maximum, and the next wave starts after a plain timeBetweenWaves
 * pause. The opening countdown adds 8 seconds to timeUp and opens spawning, and Update then counts
 * timeUp down on screen. When time runs out, the level is won if KillInLevel has reached the
 * GameManager's MaxWave, and lost otherwise by setting Health to 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SpawnEnemyInTime : MonoBehaviour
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
	public Text timeCount;
	private bool check_NextWave;
	public float[] lastSpawnTime;
	public float[] timeInterval;
	public float[] spawnInterval;
	/// <summary>
	/// Remaining seconds. The expiry check runs whenever this is 0 or below, including frames
	/// before the opening countdown adds its 8 seconds.
	/// </summary>
	public float timeUp;
	public int[] enemiesSpawned;

	private int i;

	void Start()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
		FinalWave.gameObject.SetActive(true);
		CurrentWave.gameObject.SetActive(false);
		LengthWave.gameObject.SetActive(false);

		StartCoroutine(WaitFirstTimeBegin(6));

		gameManager.KillInLevel = 0;
	}
	
	void OnEnable()
	{
		FinalWave.text = "ENEMIES COMING...6";
	}

	void Update()
	{
		if(timeUp > 0)
		{
			timeUp -= Time.deltaTime ;
			// Shows mm:ss digit by digit. For example, 125.7 gives 0 and 2 for the minutes, then
			// 5.7 % 60 gives 0 and 5, so the text reads "02:05".
			timeCount.text = "" + (int)timeUp/600 + "" + (int)(timeUp%600)/60 + ":" + (int)(timeUp%60)/10%10 + "" + (int)(timeUp%10);
		}
		else
		{
			// Runs every frame after expiry. With kills below MaxWave, the Health setter ends the
			// game once through its gameOver flag; otherwise the victory panel shows. Here MaxWave
			// serves as the kill target, and this component never sets it.
			if(gameManager.KillInLevel < gameManager.MaxWave)
			{
				gameManager.Health = 0;
			}
			else
			{
				panel_Victory.SetActive(true);
				gameManager.gameOver = true;
			}
		}
		int currentWave = gameManager.Wave;

		if (currentWave < waves.Length)
		{
			
			for (i = 0; i < waves[currentWave].enemyPrefab.Length; i++)
			{
				timeInterval[i] = Time.time - lastSpawnTime[i];
				// Uses each authored interval as is, with no grade scaling.
				spawnInterval[i] = waves[currentWave].spawnInterval[i];
				if (check_NextWave == true && timeInterval[i] > spawnInterval[i] && enemiesSpawned[i] < waves[currentWave].maxEnemies[i])
				{

					lastSpawnTime[i] = Time.time;
					GameObject newEnemy = waves[currentWave].enemyPrefab[i].Spawn(waves[currentWave].enemyPrefab[i].transform.position);
					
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
		

			// Unlike SpawnEnemy, this does not wait for the field to clear: a wave ends as soon as
			// every slot has reached its maximum.
			if (CheckDoneSpawnWave(currentWave) && count == 0)
				{
				gameManager.Wave++;
				check_NextWave = false;
				count  = 1;
				for ( i = 0 ; i < waves[currentWave].enemyPrefab.Length; i++)
				{
					enemiesSpawned[i] = 0;
					lastSpawnTime[i] = Time.time;
				}
				// After the last wave, count stays 1 and Wave equals waves.Length, so spawning
				// stops and only the timer decides the outcome.
				if (currentWave < waves.Length - 1)
				{
					StartCoroutine(WaitTimeBetweenWave(timeBetweenWaves));
				}
				
			}
		}
	}

	void NextWave()
	{
		check_NextWave = true;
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
	/// A single wait of index seconds, with no on-screen countdown.
	/// </summary>
	IEnumerator WaitTimeBetweenWave(int index)
	{
		yield return new WaitForSeconds(index);
		
		count = 0;
		
		check_NextWave = true;
	}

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
			// Adds 8 seconds to the time limit set in the inspector and shows the timer once
			// spawning opens.
			timeUp+=8;
			timeCount.gameObject.SetActive(true);
		}
		else
		{
			StartCoroutine(WaitFirstTimeBegin(index - 1));
		}
	}
}
