using UnityEngine;

public class MONEYBonus : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The target stays 10.5 units above the current position, so the object keeps rising at
        // 3.5 units per second and never arrives.
        gameObject.transform.position = Vector3.MoveTowards(
                                        gameObject.transform.position, new Vector3(
                                        gameObject.transform.position.x,
                                        gameObject.transform.position.y + 10.5f,
                                        gameObject.transform.position.z), 3.5f * Time.deltaTime);
    }
    void OnEnable()
    {
        // Lives 0.3 s, so it rises about 1.05 units before removal.
        Destroy(gameObject, 0.3f);
    }
}
