using UnityEngine;

/// <summary>
/// On each map slot's collider: index is the slot's place in Control.towerUI.
/// </summary>
public class PlaceTower : MonoBehaviour
{
	public int index;
}
