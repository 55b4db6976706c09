using System.Collections;
using UnityEngine;

/// <summary>
/// On the main camera: a short shake, then back in place.
/// </summary>
public class CameraShake : MonoBehaviour
{
	Vector3 originalPos;

	void Start()
	{
		originalPos = transform.localPosition;
	}

	public void Shake()
	{
		StartCoroutine(ShakeCamera());
	}

	IEnumerator ShakeCamera()
	{
		for (float time = 0f; time < 0.25f; time += Time.deltaTime)
		{
			transform.localPosition = originalPos + new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), 0f);
			yield return null;
		}
		transform.localPosition = originalPos;
	}
}
