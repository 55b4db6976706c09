// Stand-in for the ObjectPool package's ObjectPoolExtensions (not on this machine): the scripts create no pools, so
// as in the package without a pool, Spawn instantiates the prefab and Recycle destroys the object.
using UnityEngine;

public static class ObjectPoolExtensions
{
	public static GameObject Spawn(this GameObject prefab) => prefab.Spawn(prefab.transform.position);

	/// <summary>An active copy of the prefab at position (also when the prefab itself is inactive).</summary>
	public static GameObject Spawn(this GameObject prefab, Vector3 position)
	{
		var obj = Object.Instantiate(prefab, position, prefab.transform.rotation);
		obj.SetActive(true);
		return obj;
	}

	public static void Recycle(this GameObject obj) => Object.Destroy(obj);

	public static void Recycle(this Component obj) => Object.Destroy(obj.gameObject);
}
