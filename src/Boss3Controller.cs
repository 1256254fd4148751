/*
 * Runs a flying boss that stays aloft through random upward pushes and shoots pooled fireballs.
 * After 20 layer-10 hits it awards 9000 points, sets hpController.gamestate to 1 and destroys
 * itself. Start fills fire with maxSpawnFire inactive fireballs, and SpawnFire reuses them instead
 * of creating new ones. Firing waits until the boss has glided left to x 4.5. Landing on layer 9
 * swaps the 5-second aerial rhythm for a quick ground volley and a small hop. The state numbers
 * here are 1 fire, 2 hit, 3 death.
 */
using System.Collections.Generic;
using UnityEngine;

public class Boss3Controller : MonoBehaviour {
	public Transform start, end;
	public GameObject mesh, fireball;
	int inAnimBoss;
	public int lifeBoss;
	Animator animatorBoss;
	float currentTime, currentTimeFire, currentTimeFireGround, currentTimeFly;
	bool passed, inGround, limitFire;
	public float forceJump, speed;
	public TextMesh textpoint;
	hpController controller;
	hpController game;
	public List<GameObject> fire;
	public int maxSpawnFire;



	// Use this for initialization
	void Start () {
		lifeBoss = 20;
		animatorBoss = mesh.GetComponent<Animator> ();
		inAnimBoss = 0;
		Physics2D.IgnoreLayerCollision (15, 16);
		Physics2D.IgnoreLayerCollision (15, 10, false);
		controller = FindObjectOfType (typeof(hpController)) as hpController;
		game = controller.GetComponent<hpController> ();
		passed = false;
		inGround = false;
		
		// Each fireball starts inactive so SpawnFire can claim it. If maxSpawnFire is 0 the boss
		// never fires.
		for (int i=0; i<maxSpawnFire; i++) {
			GameObject go = Instantiate(fireball,new Vector2(mesh.transform.position.x+0.2f,mesh.transform.position.y+0.2f),mesh.transform.rotation) as GameObject;
			fire.Add(go);
			go.SetActive(false);
		}


	}
	
	// Update is called once per frame
	void Update () {
		currentTimeFire += Time.deltaTime;
		if (inAnimBoss != 3) {
			// In the air the firing state shows from 5 seconds, the shot leaves at 5.5 seconds,
			// and then both reset.
			if (currentTimeFire >= 5f && !inGround && limitFire) {
				inAnimBoss = 1;
				if(currentTimeFire>=5.5f){
					SpawnFire ();
					currentTimeFire = 0;
					inAnimBoss = 0;
				}
			}
			else if(inGround && limitFire){
				currentTimeFireGround += Time.deltaTime;
				inAnimBoss = 1;
				// On the ground, SpawnFire runs every frame between 1 and 1.1 seconds, and each
				// call sends out another free fireball while any remain. At 1.1 seconds the boss
				// hops with force 50 and counts as airborne again.
				if(currentTimeFireGround >= 1f){
					SpawnFire ();
					if(currentTimeFireGround >= 1.1f){
						currentTimeFire = 0;
						currentTimeFireGround = 0;
						inAnimBoss = 0;
						rigidbody2D.AddForce (new Vector2 (0, 1) * 50f);
						inGround = false;
					}
				}
			}
		}

		currentTimeFly += Time.deltaTime;
		// Every half second in the air, one of three upward forces (210, 220 or 250) is applied,
		// so the boss's height changes unpredictably.
		if (currentTimeFly >= 0.5f && !inGround) {
			int f = Random.Range (0,3);
			if(f == 0){
				forceJump = 210;
			}
			else if(f == 1){
				forceJump = 220;
			}
			else{
				forceJump = 250;
			}
			rigidbody2D.AddForce (new Vector2 (0, 1) * forceJump);
			currentTimeFly = 0;
		}


		Debug.DrawLine (start.position, end.position, Color.red);
		// This jump does not need inGround. passed resets both on landing and on every hit.
		if (Physics2D.Linecast (start.position, end.position, 1 << LayerMask.NameToLayer ("Weapon")) && !passed) {
			passed = true;
			rigidbody2D.velocity = Vector2.zero;
			rigidbody2D.AddForce (new Vector2 (0, 1) * 150f);
		}


		if (transform.position.x > 4.5f) {
			transform.position -= new Vector3(speed,0,0)  * Time.deltaTime;
			limitFire = false;
		}
		else{
			limitFire = true;
		}

		// Above y 2.5 the boss is pushed down at speed+1 per second, which caps how high the
		// random pushes can carry it.
		if (transform.position.y > 2.5f) {
			transform.position -= new Vector3(0,speed+1,0)  * Time.deltaTime;
		}

		if (inAnimBoss == 2 && lifeBoss > 0) {
			currentTime += Time.deltaTime;
			if (currentTime >= 1f) {
				currentTime = 0;
				inAnimBoss = 0;
			}
		}

		if (inAnimBoss == 3) {
			currentTime += Time.deltaTime;
			textpoint.transform.position += new Vector3(0,speed,0) * Time.deltaTime;
			if(currentTime >= 0.5f){
				hpController.gamestate = 1;
				Physics2D.IgnoreLayerCollision (15, 10,false);
				Destroy(this.gameObject,0.1f);
			}
		}
		
		animatorBoss.SetInteger ("animation", inAnimBoss);
	}

	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.layer == 9) {
			passed = false;
			inGround = true;
		}
		if (coll.gameObject.layer == 10 && lifeBoss > 0) {
			lifeBoss--;
			passed = false;
			if(lifeBoss <= 0){
				inAnimBoss = 3;
				currentTime = 0;
				SoundController.PlaySound (SoundGame.explosao);
				textpoint.text = "9000";
				game.addScore(9000);
				Physics2D.IgnoreLayerCollision (15, 10);
			}
			else{
				inAnimBoss = 2;
				SoundController.PlaySound (SoundGame.dano);
			}
		}
	}

	/// <summary>
	/// Takes the first inactive fireball. If all of them are active, nothing is fired.
	/// </summary>
	void SpawnFire(){
		GameObject aux = null;
		for (int i=0;i<maxSpawnFire; i++) {
			if(!fire[i].activeSelf){
				aux = fire[i];
				break;
			}
		}

		if (aux != null) {
			aux.transform.position = new Vector2 (mesh.transform.position.x-0.4f, mesh.transform.position.y-0.15f);
			aux.SetActive(true);
			
		}
	}

}
