/*
 * Drops a random pickup at this object's x and a random height, but only while gamestate is 0 and
 * the tutorial has been seen. A timer accumulates frame time. When it passes timeSpawnItens and
 * items remain in the round budget, one of three prefabs is chosen. The timer then resets and the
 * budget drops by one.
 */
using UnityEngine;

public class itensController : MonoBehaviour {

	public float maxHeight; //altura máxima dos itens
	public float minHeight; // altura mínima dos itens
	public GameObject sacola;
	public GameObject ouro;
	public GameObject hp;
	public GameObject mp;
	public float timeSpawnItens; //tempo em segundos para spawnar itens
	private float currentTimeSpawn;
    /// <summary>
    /// Counts down with each spawn; at zero, no more items appear in this scene.
    /// </summary>
    public int maxSpawnItensRound; //quantidade max de itens


	void Start () {
		currentTimeSpawn = 0;
	}

	void Update () {
		if (hpController.gamestate == 0 && PlayerPrefs.GetInt("tutorial") == 1) {
			currentTimeSpawn += Time.deltaTime;
			if (currentTimeSpawn >= timeSpawnItens && maxSpawnItensRound > 0 && hpController.gamestate != 1) {
				// The integer Random.Range excludes its upper bound, so this yields 1, 2 or 3,
				// each with a one-in-three chance.
				int random = Random.Range(1,4);
				switch(random) {
				case 1:
					SpawnItemSacola();
					break;
				case 2:
					SpawnItemOuro();
					break;
				case 3:
					SpawnItemHp();
					break;
				default:
					break;
				}
				// Resetting to zero discards any time past the interval, so each wait starts fresh
				// from the spawn frame.
				currentTimeSpawn = 0;
				maxSpawnItensRound--;
			}
		
		}
		
	}

	private void SpawnItemSacola() {
		// The float Random.Range includes both ends, so items can appear exactly at minHeight or
		// maxHeight.
		float y = Random.Range(minHeight, maxHeight);
		GameObject itens = null;
		itens = Instantiate(sacola) as GameObject;
		if (itens != null) {
			itens.transform.position = new Vector3(transform.position.x,y,0);
		}

	}

	private void SpawnItemOuro() {
		float y = Random.Range(minHeight, maxHeight);
		GameObject itens = null;
		itens = Instantiate(ouro) as GameObject;
		if (itens != null) {
			itens.transform.position = new Vector3(transform.position.x,y,0);
		}	
	}

	private void SpawnItemHp() {
		float y = Random.Range(minHeight, maxHeight);
		GameObject itens = null;
		itens = Instantiate(hp) as GameObject;
		if (itens != null) {
			itens.transform.position = new Vector3(transform.position.x,y,0);
		}	
	}
}
