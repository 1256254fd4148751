/*
 * Runs a single-phase boss that summons one of three prefabs every 4 seconds and glides left until
 * x reaches 4.5. It jumps when a Weapon-layer object crosses its start–end line. After 30 layer-10
 * hits it awards 7000 points, sets hpController.gamestate to 1 and destroys itself. Collisions
 * change lifeBoss and inAnimBoss, and Update times each state and sends the number to the
 * Animator.
 */
using UnityEngine;

public class Boss2Controller : MonoBehaviour {
	public Transform start, end;
	public GameObject mesh;
	int inAnimBoss;
	public int lifeBoss;
	Animator animatorBoss;
	public GameObject zumbi1, zumbi2, zumbi3;
	float currentTime, currentTimeSummoner;
	bool passed;
	bool inGround;
	public float forceJump, speed;
	public TextMesh textpoint;
	hpController controller;
	hpController game;


	// Use this for initialization
	void Start () {
		lifeBoss = 30;
		animatorBoss = mesh.GetComponent<Animator> ();
		inAnimBoss = 0;
		Physics2D.IgnoreLayerCollision (15, 16);
		Physics2D.IgnoreLayerCollision (15, 10, false);
		controller = FindObjectOfType (typeof(hpController)) as hpController;
		game = controller.GetComponent<hpController> ();
		inGround = true;
		passed = false;
	}
	
	// Update is called once per frame
	void Update () {
		currentTimeSummoner += Time.deltaTime;
		// From 3.5 seconds the summon state 3 shows for half a second. At 4 seconds the prefab
		// spawns and the timer and state reset. None of it happens during death state 2.
		if (currentTimeSummoner >= 3.5f && inAnimBoss != 2) {
			inAnimBoss = 3;
			if(currentTimeSummoner >= 4f){
				SpawnZumbi();
				currentTimeSummoner = 0;
				inAnimBoss = 0;
			}
		}

		Debug.DrawLine (start.position, end.position, Color.red);
		if (Physics2D.Linecast (start.position, end.position, 1 << LayerMask.NameToLayer ("Weapon")) && !passed && inGround) {
			passed = true;
			inGround = false;
			rigidbody2D.velocity = Vector2.zero;
			rigidbody2D.AddForce (new Vector2 (0, 1) * forceJump);
		}


		if (transform.position.x > 4.5f) {
			transform.position -= new Vector3(speed,0,0)  * Time.deltaTime;
		}

		if (inAnimBoss == 1 && lifeBoss > 0) {
			currentTime += Time.deltaTime;
			if (currentTime >= 1f) {
				currentTime = 0;
				inAnimBoss = 0;
			}
		}
		
		if (inAnimBoss == 2) {
			currentTime += Time.deltaTime;
			textpoint.transform.position += new Vector3(0,speed,0) * Time.deltaTime;
			if(currentTime >= 0.5f){
				Destroy(this.gameObject,0.01f);
				hpController.gamestate = 1;
				Physics2D.IgnoreLayerCollision (15, 10,false);
			}
		}

		
		animatorBoss.SetInteger ("animation", inAnimBoss);
	}

	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.layer == 9) {
			inGround = true;
			passed = false;
		}
		// Each layer-10 contact costs one life point. A hit shows state 1 for one second. The
		// final hit switches to state 2 and awards points only once, because lifeBoss > 0 fails
		// after that.
		if (coll.gameObject.layer == 10 && lifeBoss > 0) {
			lifeBoss--;
			if(lifeBoss <= 0){
				inAnimBoss = 2;
				currentTime = 0;
				SoundController.PlaySound (SoundGame.explosao);
				textpoint.text = "7000";
				game.addScore(7000);
				Physics2D.IgnoreLayerCollision (15, 10);
			}
			else{
				inAnimBoss = 1;
				SoundController.PlaySound (SoundGame.dano);
			}
		}
	}

	void SpawnZumbi(){
		GameObject aux = null;
		GameObject zum = null;

		// Range(0,3) gives 0, 1 or 2, so each of the three prefabs is equally likely.
		int zumb = Random.Range (0,3);

		if (zumb == 0) {
			zum = zumbi1;
		} else if(zumb == 1) {
			zum = zumbi2;
		} else {
			zum = zumbi3;
		}

		aux = Instantiate (zum) as GameObject;
		
		if (aux != null) {
			float y = 0.7f;
			// The summoned prefab appears 0.45 left of the mesh and 0.7 above it.
			aux.transform.position = new Vector2 (mesh.transform.position.x-0.45f, mesh.transform.position.y+y);
		}

	}
}
