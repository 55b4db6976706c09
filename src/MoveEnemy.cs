using UnityEngine;
using System;

/// <summary>
/// Moves an enemy along its waypoints to the goal.
/// </summary>
public class MoveEnemy : MonoBehaviour 
{

	[HideInInspector]
	public GameObject [] waypoints; // the route, start to goal
	[HideInInspector]
	public GameObject [] stypeEnemy;
	public int currentWaypoint;
	public float speed;
	public float speedDefault;
	public float timeUnhideHealth=0.0f;
	public float positionZ;
	public int beginMove=0;
	public int current;
	public int value;
	public int lastStype=0;
	public int scoreBonus;
	public int indexSound;

	private GameManagerBehavior gameManager;

	private Vector3 startPosition; // Init position
	public GameObject Prefab_EnemyDestroy;

	public GameObject MONEYBonus;
	public GameObject ZeusEffect;


	private bool isQuitting;

	void OnApplicationQuit() {
		isQuitting = true;
	}
	
	// Use this for initialization
	void Start () 
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
	}

	void OnEnable()
	{
	}

   // Update is called once per frame
   void Update () 
	{
		if (timeUnhideHealth>0.0f)
		{
			timeUnhideHealth-=Time.deltaTime;
			transform.Find("HealthBar").gameObject.SetActive(true);
			transform.Find("HealthBarBackground").gameObject.SetActive(true);
		}
		else
		{
			transform.Find("HealthBar").gameObject.SetActive(false);
			transform.Find("HealthBarBackground").gameObject.SetActive(false);
		}
		current = currentWaypoint;
		// Cai dat diem xuat phat
		if (gameObject!=null)
		{
			if (beginMove==0)
			{
				// On the first frame the enemy snaps to its starting waypoint; later frames move
				// on from wherever it is.
				startPosition=new Vector3(waypoints[currentWaypoint].transform.position.x,waypoints[currentWaypoint].transform.position.y,0);
				beginMove++;

			}
			else
			{
				startPosition=new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,0);
			}

		}
		// Cai dat diem ket thuc
		Vector3 endPosition = new Vector3(waypoints[currentWaypoint + 1].transform.position.x, 
		                                  waypoints[currentWaypoint + 1].transform.position.y , 0);


		// Di chuyen
		if (!gameManager.gameOver)
		{
			// Positions are rebuilt with z 0 before moving; the depth is set again at the end of
			// Update.
			gameObject.transform.position = 
				Vector3.MoveTowards(startPosition,endPosition,speed*Time.deltaTime);

		}
		// Check chay xong chua
		Vector2 currentPosition=new Vector2(gameObject.transform.position.x,gameObject.transform.position.y);
		Vector2 targetPosition=new Vector2(endPosition.x,endPosition.y);
		// Exact Vector2 equality works because MoveTowards returns the end point exactly once
		// within one step of it.
		if(currentPosition == targetPosition) // Xac dinh toa do, chay xong
		{
			// The last index used is currentWaypoint + 1, so stopping at Length - 2 keeps it in
			// bounds; with 5 waypoints the last segment is 3 to 4.
			if (currentWaypoint < waypoints.Length - 2) // Check con diem tiep theo ko?
			{
				
				currentWaypoint++;			
				RotateIntoMoveDirection();
			}
			else // Het huy
			{
			
				// sound
				AudioSource audioSource = gameObject.GetComponent<AudioSource>();
				audioSource.PlayOneShot(audioSource.clip);

				// Recycled before the health loss; the name test and gameManager use still work on
				// the same object afterwards.
				gameObject.Recycle();

				// Matches by exact instance name, so only clones of that prefab take 3 lives.
				if (gameObject.name.Equals("9Enemy(Clone)"))
				{
					gameManager.Health-=3;
				}
				else
				{
					gameManager.Health-=1;
				}


				// Vibrate
				if(PlayerPrefs.GetInt("Vibrate")==1)
				{
					Handheld.Vibrate();
				}
				
				
				
			}   


		}


		// Kich hoat viec di chuyen 2-5: di tren then hay duoi then
		if (gameObject.transform.position.y < waypoints[current].transform.position.y)
		{
			// quay đng
			gameObject.transform.position=new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, waypoints[current].transform.position.z-2);
		}
		else
		{
			// mac dinh hien thi
			gameObject.transform.position=new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 2);

		}

	}
	// Rotation
	public void RotateIntoMoveDirection()
	{
		Vector3 startPosition = waypoints[currentWaypoint].transform.position;
		Vector3 endPosition = waypoints[currentWaypoint + 1].transform.position;


		Vector3 route = endPosition - startPosition;
		//------Xoay-----
		
		float dx = route.x;
		float dy = route.y;
		
		// Angle in degrees of the next segment, from -180 to 180.
		float rotateWay = Mathf.Atan2(dy, dx) * 180 / Mathf.PI;

		// Wayup
		if (rotateWay<0)
		{
			rotateWay=-rotateWay;
		}
		else
		{
			// Maps the angle to 0 to 360 measured clockwise from +x; 90 becomes 270 and -90
			// becomes 90.
			rotateWay=(180-rotateWay)+180;
		}
		gameObject.transform.GetChild(lastStype).gameObject.SetActive(false);
		// Picks one of 8 child sprites, each 45 degrees wide and centred on its direction; 350
		// degrees gives (372.5*8/360)%8 = 0.
		gameObject.transform.GetChild(((int)((rotateWay+22.5)*8/360)%8)).gameObject.SetActive(true);
		lastStype = ((int)((rotateWay+22.5)*8/360)%8);


	}
	// Tính toán khoảng cách giữa Enemy và Čslich
	public float distanceToGoal()
	{
		float distance = 0;
		/// <summary>
		/// Dung vector tinh khoang cach giua cac waypoints
		/// </summary>
		distance += Vector3.Distance(gameObject.transform.position, waypoints[currentWaypoint + 1].transform.position);
		// Adds the remaining segments after the next waypoint up to the goal.
		for (int i = currentWaypoint + 1; i < waypoints.Length - 1; i++)
		{
			
			// Writes the shared startPosition field, which Update overwrites each frame before
			// use.
			startPosition = waypoints[i].transform.position;
			Vector3 endPosition = waypoints[i + 1].transform.position;
			distance += Vector3.Distance(startPosition, endPosition);
		}
		return distance;
	}
	public int Return_Value()
	{
		return value;
	}
	/// <summary>
	/// tạo hiệu ứng khi bi phá hủy
	/// </summary>
	void OnDestroy()
	{
		// Skipped when the application quits; a scene unload still runs it.
		if (isQuitting) return;
		GameObject effect=Prefab_EnemyDestroy.Spawn();
		effect.transform.position=this.transform.position;

		// MONAY BONUS
		GameObject textMoney=MONEYBonus.Spawn();
		textMoney.transform.position=this.transform.position;
	}

	public void OnDestroyZeus()
	{
		// zeus effect
		GameObject effect=ZeusEffect.Spawn();
		effect.transform.position=this.transform.position;
		
		// MONAY BONUS
		GameObject textMoney=MONEYBonus.Spawn();
		textMoney.transform.position=this.transform.position;


	}
}
