/*
 * Serializable per-level tower settings: cost, visuals, bullet prefab, fire delay, and type flags.
 */
using System;

[Serializable]
public class MonsterLevel 
{
	public int cost;
	public UnityEngine.GameObject visualization;
	public UnityEngine.GameObject bullet;
	public float fireRate;
	public float SlowSpeed;
	public int isMachineType;
	public int levelCurrent;
}
