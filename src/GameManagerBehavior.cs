/*
 * Holds a level's money, score, wave, kill and health counters behind properties whose setters
 * also write the matching UI labels, and reacts to stored PlayerPrefs settings. Awake finds the
 * SoundManager first, then OnEnable resets the time scale and starts the map or level music. In
 * scene value 0, OnEnable either seeds default settings on first launch or, after a delay, counts
 * achievements that are finished but unclaimed. In other scenes Start uses the stored Grade (1 to
 * 3) to pick starting money, health, the title text and, for four scenes, the wave total. Spawner
 * components advance Wave, and a Health value of zero or less triggers the one-time game-over
 * sequence.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class GameManagerBehavior : MonoBehaviour
{
	/// <summary>
	/// Per-grade starting values: Start reads index Grade-1 from each array, so Grade 2 picks
	/// element 1. Grade must lie between 1 and the array length or the lookup throws.
	/// </summary>
	[System.Serializable]
	public class Level
	{
		public int[] MONEYLevel;
		public int[] HeathLevel;
	}
	public string fileName = null;
	public int scenesValue;
	public Text Text_Achi;
	public GameObject RedCircle;
	
	public GameObject GridMap;
	public GameObject panel_Achi;

	public Level levels;

	public AudioClip SoundMap;
	public AudioClip SoundLevel;
	private SoundManager soundManager;

	public Text MONEYLabel;
	private int _money;
	public Text scoreIngame;
	
	private int score;
	
	public Text waveLabel;
	private int wave;

	private int killinlevel;
	public Text waveMax;
	public Text finalwave;
	private int maxwave;

	public Text Level_Infor;
	public Text KilledText;

	public bool gameOver = false;
	
	
	/// <summary>
	/// Runs before OnEnable, which relies on soundManager already being found. A scene without an
	/// object named SoundManager makes this line throw.
	/// </summary>
	private void Awake()
	{
		soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}

	void Start()
	{
		// Scene value 0 is the scene that plays SoundMap, and no level money, health or waves are
		// set there.
		if(scenesValue == 0)
		{
			
		}
		else
		{
			MONEY = levels.MONEYLevel[PlayerPrefs.GetInt("Grade")-1];

			// health starts at 0, so a positive starting value goes through the setter without a
			// camera shake.
			Health = levels.HeathLevel[PlayerPrefs.GetInt("Grade")-1];


			// Grades outside 1 to 3 leave Level_Infor's text unchanged.
			switch(PlayerPrefs.GetInt("Grade"))
			{
				case 1:
					Level_Infor.text = "LEVEL " + scenesValue + " - EASY";
					break;
				case 2:
					Level_Infor.text = "LEVEL " + scenesValue + " - MEDIUM";
					break;
				case 3:
					Level_Infor.text = "LEVEL " + scenesValue + " - HARD";
					break;
				default:
					break;
			}

			//If the grade difference, the number of wave will increase
			switch(scenesValue)
			{
				// Only scenes 4, 9, 13 and 20 set MaxWave here, and each grade step adds 10 waves;
				// for example, scene 9 on Grade 3 gives 135. Other scenes leave MaxWave to other
				// code.
				case 4:
					switch(PlayerPrefs.GetInt("Grade"))
					{
						case 1:
							MaxWave = 120;
							break;
						case 2:
							MaxWave = 130;
							break;
						case 3:
							MaxWave = 140;
							break;
						default:
							break;
					}
					break;
				case 9:
					switch(PlayerPrefs.GetInt("Grade"))
					{
						case 1:
							MaxWave = 115;
							break;
						case 2:
							MaxWave = 125;
							break;
						case 3:
							MaxWave = 135;
							break;
						default:
							break;
					}
					break;
				case 13:
					switch(PlayerPrefs.GetInt("Grade"))
					{
						case 1:
							MaxWave = 155;
							break;
						case 2:
							MaxWave = 165;
							break;
						case 3:
							MaxWave = 175;
							break;
						default:
							break;
					}
					break;
				case 20:
					switch(PlayerPrefs.GetInt("Grade"))
					{
						case 1:
							MaxWave = 130;
							break;
						case 2:
							MaxWave = 140;
							break;
						case 3:
							MaxWave = 150;
							break;
						default:
							break;
					}
					break;
				default:
					break;
			}
			
			// Set after MaxWave so the Wave setter compares against the final total. With MaxWave
			// 1, wave 0 already shows the final-wave banner.
			Wave = 0;
			Score = 0;

			// Only a Grid value of 2 shows the grid. First launch stores 1, which leaves it
			// hidden.
			if(PlayerPrefs.GetInt("Grid")==2)
			{
				if(null != GridMap)
				{
				GridMap.SetActive(true);	
				}
				
			}
			
		}
	}

	
	void Update()
	{
	}

	private void OnEnable()
	{
		
		// Sets the time scale back to normal speed on enable, whatever value it held before.
		Time.timeScale = 1;
		if(scenesValue == 0)
		{
			// Music defaults to on, as the first launch below stores it.
			if(PlayerPrefs.GetInt("Music", 1) == 1)
			{
				soundManager.musicSource.clip = SoundMap;
				soundManager.musicSource.Play();
			}
			else
				soundManager.musicSource.Stop();
			
			// A missing FirstOnApp key reads 0, so the first launch seeds default settings and 500
			// money. The achievement badge is only counted on later launches or through LoadAchi.
			if(PlayerPrefs.GetInt("FirstOnApp") == 0)
			{
				//Set Setting
				PlayerPrefs.SetInt("Music",1);
				PlayerPrefs.SetInt("Sound",1);
				PlayerPrefs.SetInt("Grid",1);
				PlayerPrefs.SetInt("Vibrate",1);
				PlayerPrefs.SetInt("FirstOnApp",1);
				PlayerPrefs.SetString("NumberGun","10000");
				//Set Money & Point
				PlayerPrefs.SetInt("Money",500);
				PlayerPrefs.Save();
			}
			else
			{
				StartCoroutine(LoadDataGame());
			}
		}
		else
		{
			// Here a missing Music key reads 0, so the music stops.
			if(PlayerPrefs.GetInt("Music") == 0)
				soundManager.musicSource.Stop();
			else
			{
				soundManager.musicSource.clip = SoundLevel;
				soundManager.musicSource.Play();
			}
		}
		
	}

	public void LoadAchi()
	{
		StartCoroutine(LoadDataGame());
	}

	/// <summary>
	/// After one second, counts achievements that are unclaimed (their Achi-plus-index key is 0)
	/// but whose progress key has reached totalProgress. With 2 such entries the red circle shows
	/// "2"; with none it hides and the text is cleared.
	/// </summary>
	IEnumerator LoadDataGame()
	{
		yield return new WaitForSeconds(1);
		//Check Achievements was complete all of them
		int count = 0;

		Achievements achievements = panel_Achi.GetComponent<Achievements>();

		for(int i = 0; i < achievements.achi.Length; i++)
		{
			if(PlayerPrefs.GetInt("Achi" + i) == 0)
			{
				int current = PlayerPrefs.GetInt(achievements.achi[i].key);
				
				if(current >= achievements.achi[i].totalProgress)
				{
					count++;
				}
				
			}
			
		}
			
		if(count > 0)
		{
			RedCircle.SetActive(true);
			Text_Achi.text = "" + count;
			
		}
		else
		{
			RedCircle.SetActive(false);
			Text_Achi.text = "";
		}
	}

	/// <summary>
	/// The setter refreshes the label, so a value of 500 shows "$ 500".
	/// </summary>
	public int MONEY
	{
		get
		{
			return _money;
		}
		set
		{
			_money = value;
			MONEYLabel.text="$ "+ _money;
		}
	}
	
	public int Score
	{
		get
		{
			return score;
		}
		set
		{
			score = value;
			scoreIngame.text = "" + score;
		}
	}

	/// <summary>
	/// Wave is zero-based and the label shows wave + 1. At MaxWave - 1 or MaxWave the counter
	/// labels hide and the final-wave banner shows. With MaxWave 10, wave 8 shows "WAVE 9 " and
	/// wave 9 shows the banner.
	/// </summary>
	public int Wave
	{
		get
		{
			return wave;
		}
		set
		{
			wave = value;
			if (wave == MaxWave - 1 || (wave == MaxWave && MaxWave > 0)) 
			{
				waveLabel.gameObject.SetActive(false);
				waveMax.gameObject.SetActive(false);
				finalwave.gameObject.SetActive(true);
				
				
			}
			else
			{
				waveLabel.text = "WAVE " + (wave + 1) + " ";
				finalwave.gameObject.SetActive(false);
			}
		}
	}

	public int KillInLevel
	{
		get
		{
			return killinlevel;
		}
		set
		{
			killinlevel = value;
			if(null != KilledText)
			{
			KilledText.text = "KILL " + killinlevel + " ";
			}
		}
	}

	public int MaxWave
	{
		get
		{
			return maxwave;
		}
		set
		{
			
			maxwave = value;
			waveMax.text = "/ " + maxwave;
			
		}
	}

	public Text healthLabel;
	public GameObject panel_GameOver;
	private int health;


	/// <summary>
	/// Setting a lower value shakes the main camera, which must carry CameraShake. The label never
	/// shows below 0. The gameOver flag makes the defeat steps run only once, even when health
	/// keeps being set to 0 or less.
	/// </summary>
	public int Health
	{
		get
		{
			return health;
		}
		set
		{
			if(value <  health)
			{
				Camera.main.GetComponent<CameraShake>().Shake();
			}
			health = value;

			if(health < 0)
			{
				healthLabel.text = "0";
			}
			else
			{
				healthLabel.text = "" + health;
			}

			if (health <= 0 && !gameOver)
			
			{
				gameOver = true;
				PlayerPrefs.SetInt("DefeatTimes",PlayerPrefs.GetInt("DefeatTimes")+1);
				RectTransform rectTransformGameOver = panel_GameOver.GetComponent<RectTransform>();
				// Slides the panel to anchored position zero over 1.5 seconds with an overshooting
				// ease, and activates it in the same frame.
				rectTransformGameOver.DOAnchorPos(Vector2.zero, 1.5f).SetEase(Ease.OutBack);
				panel_GameOver.SetActive(true);

			}
		}
	}
}
