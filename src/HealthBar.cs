using UnityEngine;
public class HealthBar : MonoBehaviour 
{
	private float originalScale; // the default scale of the health bar
	public float maxHealth = 100; // The maximum or "full" health of this enemy
	public float currentHealth = 100; // The enemy's current health
	// Use this for initialization
	void Start () 
	{
		originalScale = gameObject.transform.localScale.x;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 previousScale = gameObject.transform.localScale;
		// Scales x linearly; with originalScale 2, health 25 of 100 gives 0.5. maxHealth of zero
		// divides by zero.
		previousScale.x = currentHealth / maxHealth * originalScale;
		gameObject.transform.localScale = previousScale;
	}
}
