/*
 * When its object is destroyed with Killed set to 1, spawns two copies of the enemy prefab at its
 * position that continue along its waypoint route from its current waypoint.
 */
using UnityEngine;

public class OnDesTroyOtoBoom : MonoBehaviour 
{
	public GameObject enemy;
	public int Killed=0;
	void OnDestroy()
	{
		// Khi bị kill= > sinh enemy
		if (Killed==1)
		{
			installEnemy();
		}
	}
	void installEnemy()
	{
		GameObject child1=enemy.Spawn();
		child1.transform.position=this.transform.position;
		MoveEnemy move1=child1.GetComponent<MoveEnemy>();
		move1.waypoints=this.GetComponent<MoveEnemy>().waypoints;
		move1.currentWaypoint=this.GetComponent<MoveEnemy>().currentWaypoint;
		move1.RotateIntoMoveDirection();
		// A nonzero beginMove makes MoveEnemy start each frame from the child's spawn position
		// instead of snapping it onto the current waypoint.
		move1.beginMove=1;

		GameObject child2=enemy.Spawn();
		child2.transform.position=this.transform.position;
		MoveEnemy move2=child2.GetComponent<MoveEnemy>();
		move2.waypoints=this.GetComponent<MoveEnemy>().waypoints;
		move2.currentWaypoint=this.GetComponent<MoveEnemy>().currentWaypoint;
		move2.RotateIntoMoveDirection();
		move2.beginMove=1;


	}
}
