using UnityEngine;
/// <summary>
/// Check Enemy
/// </summary>
public class EnemyDestructionDelegate : MonoBehaviour 
{
	// Define method, no return value, input value
	public delegate void EnemyDelegate(GameObject enemy);
	//Tao bien delegation
	public EnemyDelegate enemyDelegate;
	// Khi enemy bi phá hoại (=> hết máu)
	void OnDestroy()
	{
		// Null when no tower ever subscribed; Invoke on a null delegate would throw.
		if (enemyDelegate != null)
		{
			enemyDelegate.Invoke(gameObject);
		}
	}
}
