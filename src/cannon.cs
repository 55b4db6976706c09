/*
 * Flies a projectile along a parabola from startPosition to targetPosition in 0.6 seconds, then
 * destroys it and subtracts damage from enemies tagged "nonfly" within range. Start solves the
 * launch speeds once, Update advances along the arc each frame, and OnDestroy applies the hit.
 */
using UnityEngine;

public class cannon : MonoBehaviour
{ 
    public float speed =10f;
    public int damage;
    public float range;
    public GameObject target;
    public Vector3 startPosition;
    public Vector3 targetPosition;

    GameObject[] enemiesrange;
    float elapse_time;
    float vx, vy;
    public GameObject explore;
    void Start()
    {
        elapse_time = 0;
        moveparabol(startPosition, targetPosition, 0.6f);

    }
    void moveparabol(Vector3 start, Vector3 end, float t)
    {
        float f_x = (end.x - start.x) + 0.8f;
        float f_y = (end.y - start.y);
        vx = f_x / t;
        // Solves y(t) = vy*t - 9.9t² = f_y at time t; for example f_y = 0 and t = 0.6 gives vy =
        // 5.94.
        vy = (f_y + 9.9f * t * t )/ t;
    }
    // Update is called once per frame
    void Update()
    {
        GetComponent<Renderer>().enabled = true;
        // 19.8*elapse_time is the derivative of 9.9t², so frame steps follow the arc moveparabol
        // solved.
        transform.Translate(vx * Time.deltaTime, (vy - 19.8f * elapse_time) * Time.deltaTime, 0);
        elapse_time = elapse_time + Time.deltaTime;
        if (elapse_time > 0.6f)
        {
            Destroy(gameObject);
        }

    }

    void OnDestroy()
    {
        // Only a projectile that ended its flight hits; one torn down in flight (a scene unload) doesn't.
        if (elapse_time <= 0.6f) return;
        enemiesrange= GameObject.FindGameObjectsWithTag("nonfly");
        foreach (GameObject enemy in enemiesrange)
        {
            // Vector2 drops z, so range is measured in the x-y plane only.
            float distance = Vector2.Distance(enemy.transform.position, transform.position);
            if(distance<range)
            {
                // Each "nonfly" enemy in range must have a child named HealthBar carrying a
                // HealthBar component.
                Transform healthbar = enemy.transform.Find("HealthBar");
                HealthBar enemy_healthbar = healthbar.gameObject.GetComponent<HealthBar>();
                enemy_healthbar.currentHealth -= damage;
            }
        }

    }
}
