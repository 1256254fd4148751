/*
 * Moves an axe-throwing foe left. Start fills weapons with maxSpawnWeapon inactive copies of the
 * weapon prefab. While inAnim is 1, SpawnWeapon shows the held axe whenever a copy is free and
 * throws that copy 0.95 seconds later. A layer-10 contact switches to state 2, awards 500 points,
 * hides the axe and removes the foe 0.4 seconds later. Walking past x -6 removes it without
 * points. DestroyWeapon is called on both paths.
 */
using System.Collections.Generic;
using UnityEngine;

public class Enemy3Controller : MonoBehaviour {
	public Transform mesh;
	public Transform start, end;
	public TextMesh textpoint;
	Animator AnimatorEnemy;
	int inAnim;
	public GameObject weapon, axe;
	public int maxSpawnWeapon;
	public float speed;
	public List<GameObject> weapons;
	float currentTime, currentTimeMachado;
	PlayerController player;
	bool passed;
	hpController controller;
	hpController game;

	// Use this for initialization
	void Start () {
		controller = FindObjectOfType (typeof(hpController)) as hpController;
		game = controller.GetComponent<hpController> ();
		player = FindObjectOfType (typeof(PlayerController)) as PlayerController;
		currentTime = 0;
		AnimatorEnemy = mesh.GetComponent <Animator> ();
		inAnim = 1;
		for (int i=0; i<maxSpawnWeapon; i++) {
			GameObject go = Instantiate(weapon,new Vector2(mesh.position.x,mesh.position.y),mesh.rotation) as GameObject;
			weapons.Add(go);
			go.SetActive(false);
		}
		// Layer 13 ignores itself, foe layers 11 and 12, layer 8 and layer 14.
		Physics2D.IgnoreLayerCollision (13, 14);
		Physics2D.IgnoreLayerCollision (13, 13, true);
		Physics2D.IgnoreLayerCollision (13, 11, true);
		Physics2D.IgnoreLayerCollision (13, 12, true);
		Physics2D.IgnoreLayerCollision (13, 8, true);
	}
	
	// Update is called once per frame
	void Update () {
		transform.position -= new Vector3(speed,0,0)  * Time.deltaTime;

		if (transform.position.x <= -6f) {
			Physics2D.IgnoreLayerCollision (10, 13,false);
			DestroyWeapon ();
			Destroy(this.gameObject,0.01f);
		}

		if (inAnim == 1) {
			SpawnWeapon();
		}

		if (inAnim == 2) {
			currentTime += Time.deltaTime;
			textpoint.transform.position += new Vector3(0,2,0) * Time.deltaTime;
			if(currentTime >= 0.4f){
				DestroyWeapon ();
				Destroy(this.gameObject,0.01f);
				currentTime = 0;
				Physics2D.IgnoreLayerCollision (13, 10,false);
				
			}
		}

		Debug.DrawLine (start.position, end.position, Color.red);
		if (Physics2D.Linecast (start.position, end.position, 1 << LayerMask.NameToLayer ("Player")) && !passed && inAnim == 1) {
			passed = true;
			player.hitLife();
		}
		AnimatorEnemy.SetInteger ("animation", inAnim);
	}

	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.layer == 10  && inAnim!=2) {
			textpoint.text = "500";
			inAnim = 2;
			axe.SetActive(false);
			game.addScore(500);
			SoundController.PlaySound (SoundGame.explosao);
			// Ignoring collisions between layers 13 and 10 stops more contacts during the
			// explosion. Update restores the setting before removal because it applies to the
			// whole layer.
			Physics2D.IgnoreLayerCollision (13, 10,true);
		}
	}

	void SpawnWeapon(){
		GameObject aux = null;
		for (int i=0; i<maxSpawnWeapon; i++) {
			if(!weapons[i].activeSelf){
				aux = weapons[i];
				axe.SetActive(true);
				break;
			}
		}
		if (axe.activeSelf) { 
			// The timer only runs while the held axe is visible. At 60 frames per second it
			// reaches 0.95 after about 57 frames. If no copy is free, the axe stays up and the
			// timer keeps growing, so the throw happens as soon as a copy frees.
			currentTimeMachado += Time.deltaTime;
			if (aux != null && currentTimeMachado >= 0.95f) {
				aux.transform.position = new Vector2 (mesh.position.x - 0.45f, mesh.position.y + 0.2f);
				aux.SetActive(true);
				aux.GetComponent<Animator>().SetBool ("arremesso", true);
				axe.SetActive(false);
				currentTimeMachado = 0;
			}
		}
	}

	void DestroyWeapon(){
		for (int i=0; i<maxSpawnWeapon; i++) {
			if(!weapons[i].activeSelf || weapons[i].activeSelf){
				Destroy(weapons[i],3f);
			}
		}
	}
}
