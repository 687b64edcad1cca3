/*
 * Fills a fixed pool at Awake with bulletCache TargetNPC instances placed at the spawner.
 * GetNextBullet cycles an index through that pool.
 */
using UnityEngine;

[System.Serializable]
public class SpawnScript : MonoBehaviour
{
	public GameObject[] bullets;
	
	/// <summary>
	/// Starting at -1 makes the first call return 0.
	/// </summary>
	public int lastBullet = -1;
	
	public int bulletCache = 1;
	
	public virtual void Awake ()
	{
		bullets = new GameObject[bulletCache];
		for (int i = 0; i < bullets.Length; i++)
			generateUnit(i);
	}
	
	public virtual int GetNextBullet ()
	{
		lastBullet++;
		// With bulletCache 3, calls return 0, 1, 2, 0, and so on.
		if (lastBullet > bulletCache - 1)
			lastBullet = 0;
		return lastBullet;
	}
	
	public virtual void generateUnit (int i)
	{
		Debug.Log("Spawned");
	
		
		bullets[i] = Instantiate(Resources.Load("Prefabs/TargetNPC")) as GameObject;
		bullets[i].transform.position = transform.position;
	
	}
}
