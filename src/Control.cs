using UnityEngine;

/// <summary>
/// The battle's build controller: a tower icon dropped on a map slot builds that tower there.
/// </summary>
public class Control : MonoBehaviour
{
	public static Control instance;
	public GameObject panel_control; // tower choose panel
	public GameObject[] towerUI; // map slots; towerUI[i] holds Slot.value i, its collider PlaceTower.index i
	public GameObject[] towerPrefabs; // one a tower type: type 1..10 is towerPrefabs[type - 1]
	public int index; // slot to build on
	public int countTower; // tower type to build
	GameManagerBehavior gameManager;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
	}

	// The first level's cost of the tower type countTower.
	int Cost()
	{
		return towerPrefabs[countTower - 1].GetComponentInChildren<TowerData>(true).levels[0].cost;
	}

	public bool canPlaceTower()
	{
		return gameManager.MONEY >= Cost();
	}

	public void UpLevel()
	{
		GameObject tower = towerPrefabs[countTower - 1].Spawn(towerUI[index].transform.position);
		tower.transform.SetParent(towerUI[index].transform);
		gameManager.MONEY -= Cost();
		SoundManager.instance.BuildGunSound();
	}

	public void RemovePre_Choose()
	{
		panel_control.SetActive(false);
	}
}
