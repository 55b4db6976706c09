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
		GameObject playerl=enemy.Spawn();
		playerl.transform.position=this.transform.position;
		MoveEnemy my1=playerl.GetComponent<MoveEnemy>();
		// Children share the parent's waypoint array and segment so they go on along the same
		// path.
		my1.waypoints=this.GetComponent<MoveEnemy>().waypoints;
		my1.currentWaypoint=this.GetComponent<MoveEnemy>().currentWaypoint;
		my1.RotateIntoMoveDirection();
		// A beginMove of 1 skips the first-frame snap to the waypoint, so the children start where
		// the parent died.
		my1.beginMove=1;

		GameObject player2=enemy.Spawn();
		player2.transform.position=this.transform.position;
		MoveEnemy my2=player2.GetComponent<MoveEnemy>();
		my2.waypoints=this.GetComponent<MoveEnemy>().waypoints;
		my2.currentWaypoint=this.GetComponent<MoveEnemy>().currentWaypoint;
		my2.RotateIntoMoveDirection();
		my2.beginMove=1;


	}
}
