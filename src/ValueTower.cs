using UnityEngine;

/// <summary>
/// On the dragged copy of a tower icon: its green and red markers, and the tower type (1..10).
/// </summary>
public class ValueTower : MonoBehaviour
{
	public GameObject sideBlue;
	public GameObject sideRed;
	public int valueTower;
}
