/*
 * Snaps x and y to the nearest multiple of cell_size each frame, even in edit mode; for example, x
 * 2.6 with cell 0.5 becomes 2.5.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EditorGrid : MonoBehaviour {

	public float cell_size = 1f;
	private float x, y , z;

	// Use this for initialization
	void Start () {
		x = 0;
		y = 0;
		z = 0;
	}
	void Update () {
		x = Mathf.Round(transform.position.x / cell_size ) * cell_size;
		y = Mathf.Round(transform.position.y / cell_size ) * cell_size;
		z = transform.position.z;
		transform.position = new Vector3(x, y, z);
	}

}
