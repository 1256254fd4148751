/*
 * Spawns enemies at this object's x and a random height once the tutorial flag is set, then a
 * single boss after the enemy budget is spent. Each time currentTimeSpawn reaches timeSpawnEnemy,
 * one of three enemy prefabs appears and the budget drops by one. After the budget reaches zero,
 * the next expired interval spawns the boss once. A second clock, timeTheGame, shortens the
 * interval as play goes on.
 */
using UnityEngine;

public class spawnEnemy : MonoBehaviour {

	public float maxHeight; //altura máxima das bombas
	public float minHeight; // altura mínima das bombas
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject boss;
	public float timeSpawnEnemy; //tempo em segundos para spawnar inimigos
	private float currentTimeSpawn;
	private float timeTheGame;
	public int maxSpawnEnemyRound;
	/// <summary>
	/// Set when the boss spawns so that later frames with an empty budget do nothing.
	/// </summary>
	private bool bossActive;

	void Start () {
		currentTimeSpawn = 0;
		timeTheGame = 0;
		bossActive = false;
	}

	void Update () {
		// Nothing advances, not even the clocks, until hpController has written the tutorial flag
		// as seen.
		if (PlayerPrefs.GetInt("tutorial") == 1) {
			currentTimeSpawn += Time.deltaTime;
			timeTheGame += Time.deltaTime;
			if (currentTimeSpawn >= timeSpawnEnemy && maxSpawnEnemyRound > 0) {
				// Values 1 to 3, one per enemy prefab, each equally likely.
				int random = Random.Range (1,4);
				if (timeTheGame >= 30 && timeSpawnEnemy > 1) {
					timeSpawnEnemy -= 0.5f;
					timeTheGame = 0;
				}
				switch (random) {
				case 1:
					SpawnEnemy1 ();
					break;
				case 2:
					SpawnEnemy2 ();
					break;
				case 3:
					SpawnEnemy3 ();
					break;
				default:
					break;
				}
				currentTimeSpawn = 0;
				maxSpawnEnemyRound -= 1;
			} else if (maxSpawnEnemyRound <= 0 && bossActive == false && currentTimeSpawn >= timeSpawnEnemy) {
				bossActive = true;
				SpawnBoss ();
			}
			// Checked every frame, not only on spawn frames. Every 20 seconds the interval loses
			// 0.1 while it is above 1. For example, starting at 2, ten cuts over about 200 seconds
			// bring it to about 1, and the shrinking stops.
			if (timeTheGame >= 20 && timeSpawnEnemy > 1) {
				timeSpawnEnemy -= 0.1f;
				timeTheGame = 0;
			}
		}
	}

	private void SpawnEnemy1() {
		// Height is uniform between minHeight and maxHeight; z is fixed at 0 to keep the enemy in
		// the 2D plane.
		float y = Random.Range (minHeight, maxHeight);
		GameObject enemies = null;
		enemies = Instantiate (enemy1) as GameObject;
		if (enemies != null) {
			enemies.transform.position = new Vector3(transform.position.x,y,0);
		}
	}

	private void SpawnEnemy2() {
		float y = Random.Range (minHeight, maxHeight);
		GameObject enemies = null;
		enemies = Instantiate (enemy2) as GameObject;
		if (enemies != null) {
			enemies.transform.position = new Vector3(transform.position.x,y,0);
		}
	}

	private void SpawnEnemy3() {
		float y = Random.Range (minHeight, maxHeight);
		GameObject enemies = null;
		enemies = Instantiate (enemy3) as GameObject;
		if (enemies != null) {
			enemies.transform.position = new Vector3(transform.position.x,y,0);
		}
	}

	private void SpawnBoss() {
		float y = Random.Range (minHeight, maxHeight);
		GameObject enemies = null;
		enemies = Instantiate (boss) as GameObject;
		if (enemies != null) {
			enemies.transform.position = new Vector3(transform.position.x,y,0);
		}
	}
}
