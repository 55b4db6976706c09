/*
 * Starts the attached particle system on wake, then destroys its game object in the first frame
 * the system reports stopped.
 */
using UnityEngine;

public class DesTroyParticle : MonoBehaviour
{
    private ParticleSystem p;
    void Awake()
    {
        p = gameObject.GetComponent<ParticleSystem>();
        p.Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (p.isStopped)
        {
            Destroy(gameObject);
        }
    }
    void Del()
    {
        if (p.isStopped)
        {
            Destroy(gameObject);
        }
    }
}
