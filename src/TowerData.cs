using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Check Level của người chơi Canon - Gun
/// </summary>
public class TowerData : MonoBehaviour 
{
	public List<MonsterLevel> levels; // List of levels
	private MonsterLevel currentLevel; // Current Levels
	public int currentLevelIndex { get { return levels.IndexOf(currentLevel); } }
	// Init currentLevel
	public MonsterLevel CurrentLevel 
	{
		get 
		{
			return currentLevel;
		}
		set 
		{
			currentLevel = value;
			
			// check Level Current, hide or show Canon.
			int current = levels.IndexOf(currentLevel);
			GameObject visualization=levels[current].visualization;
			for (int i=0; i<levels.Count; i++)
			{
				// Only the current level's visualization is null-checked; a null visualization on
				// another level throws inside the loop.
				if (visualization!=null)
				{
					if (i==current)
					{
						levels[i].visualization.SetActive(true);
					}
					else
					{
						levels[i].visualization.SetActive(false);
					}
				}
			}
		}
	}
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnEnable()
	{
		// Each enable resets the object to the first level.
		CurrentLevel=levels[0];
	}
	public MonsterLevel getNextLevel()
	{
        // Return the level after the current one
		int currentLevelIndex = levels.IndexOf(currentLevel);  
		int maxLevelIndex = levels.Count - 1;

		// On the last level this returns null; callers treat null as no further upgrade.
		if (currentLevelIndex < maxLevelIndex)
		{
			return levels[currentLevelIndex + 1];
		}
		return null;
	}
	public void increaseLevel()
	{
		int currentLevelIndex = levels.IndexOf(currentLevel);
		
		if (currentLevelIndex < levels.Count - 1)
		{
			CurrentLevel = levels[currentLevelIndex + 1];
		}
	}
	
}
