/*
 * Deals an electric bolt's hit in a single step. Start measures the span from startPosition to
 * targetPosition and caches the game manager, the rect width and the starting x scale. Update
 * stretches the effect across that span and damages target's health bar once. If the target's
 * health drops to zero, it also pays out money, score and kill counts, then recycles the bolt.
 */
using UnityEngine;

public class BulletElectric : MonoBehaviour
{
    public int damage = 0;
    public GameObject target;
    public Vector3 startPosition;
    public Vector3 targetPosition;
    public float speed = 10;

    float distance;
    public float maxSide;
    private float originalScale;

    GameManagerBehavior gameManager;
    // Start is called before the first frame update
    void Start()
    {
        distance = Vector2.Distance(startPosition, targetPosition);

        GameObject gameManagerObj = GameObject.Find("GameManager");
        gameManager = gameManagerObj.GetComponent<GameManagerBehavior>();

    	maxSide = gameObject.transform.GetComponent<RectTransform>().rect.width;
        Debug.Log(distance + " " + maxSide);

        originalScale = gameObject.transform.localScale.x;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 effectScale = gameObject.transform.localScale;

        // Scales x by the span measured against three rect widths; for example a distance of 6,
        // maxSide 2 and originalScale 1 give 6 / 6 * 1 = 1.
        effectScale.x = distance / (3 * maxSide) * originalScale;

        Debug.Log(effectScale.x);

        gameObject.transform.localScale = effectScale;
	    if (target != null)
	    {
	        Transform healthBarTransform = target.transform.Find("HealthBar");
	        HealthBar healthBar = healthBarTransform.gameObject.GetComponent<HealthBar>();
	        // Negative damage is clamped to zero so a hit never heals.
	        healthBar.currentHealth -= Mathf.Max(damage, 0);
	    
	        if (healthBar.currentHealth <= 0)
	        {
	            SoundManager.instance.RandomEnemySound(target.GetComponent<MoveEnemy>().indexSound);
	     
	            target.Recycle();
                gameManager.MONEY += target.GetComponent<MoveEnemy>().value;
                gameManager.Score += target.GetComponent<MoveEnemy>().scoreBonus;
                
                PlayerPrefs.SetInt("CountAllEnemiesIsKilled", PlayerPrefs.GetInt("CountAllEnemiesIsKilled") + 1);
                gameManager.KillInLevel++;
	        }
	    }
	    gameObject.Recycle();
    }
}
