/*
 * Runs a two-phase boss. While the shield still has lifeShield, layer-10 hits wear it down; once
 * it breaks, the same hits go to lifeBoss. Update keeps the timers, moves the boss and jumps it,
 * and turns the state numbers set by OnCollisionEnter2D back to idle after one second. The last
 * hit awards 5000 points, sets hpController.gamestate to 1 and destroys the boss.
 */
using UnityEngine;

public class Boss1Controller : MonoBehaviour {
	public Transform start, end;
	public GameObject mesh, shield, doubleAxe, weapon;
	int inAnimShield;
	int inAnimBoss;
	public int lifeBoss, lifeShield;
	Animator animatorBoss, animatorShield;
	/// <summary>
	/// currentTime is one timer shared by the shield-hit, shield-break, boss-hit and death states,
	/// and each of them resets it. currentTimeMachado paces the throws.
	/// </summary>
	float currentTime, currentTimeMachado;
	bool brokenShield;
	bool passed;
	bool inGround;
	public float forceJump, speed;
	public TextMesh textpoint;
	hpController controller;
	hpController game;

	// Use this for initialization
	void Start () {
		lifeBoss = 20;
		lifeShield = 10;
		animatorBoss = mesh.GetComponent<Animator>();
		animatorShield = shield.GetComponent<Animator>();
		inAnimBoss = 0;
		inAnimShield = 0;
		brokenShield = false;
		Physics2D.IgnoreLayerCollision (15, 16);
		Physics2D.IgnoreLayerCollision (15, 10, false);
		Physics2D.IgnoreLayerCollision (16, 10, false);
		controller = FindObjectOfType (typeof(hpController)) as hpController;
		game = controller.GetComponent<hpController> ();

	}
	
	// Update is called once per frame
	void Update () {
		currentTimeMachado += Time.deltaTime;
		// With the shield up a throw comes every 5 seconds. After it breaks the gap drops to 3
		// seconds, except during death state 2. At a deltaTime of 0.02 that is 150 frames.
		if (currentTimeMachado >= 3f && brokenShield && inAnimBoss != 2) {
			SpawnWeapon ();
			currentTimeMachado = 0;
		}
		if (currentTimeMachado >= 5f && !brokenShield) {
			SpawnWeapon ();
			currentTimeMachado = 0;
		}
		Debug.DrawLine (start.position, end.position, Color.red);
		// passed and inGround allow one jump per landing, and only a layer-9 contact resets them.
		if (Physics2D.Linecast (start.position, end.position, 1 << LayerMask.NameToLayer ("Weapon")) && !passed && inGround) {
			passed = true;
			inGround = false;
			rigidbody2D.velocity = Vector2.zero;
			rigidbody2D.AddForce (new Vector2 (0, 1) * forceJump);
		}

		if (inAnimShield == 1 && lifeShield > 0) {
			currentTime += Time.deltaTime;
			if(currentTime>=1f){
				currentTime = 0;
				inAnimShield = 0;
			}
		} 
		
		if (lifeShield <= 0 && !brokenShield) {
			inAnimShield = 2;
			brokenShield = true;
			currentTime = 0;
		}
		if (brokenShield && inAnimShield == 2) {
			currentTime += Time.deltaTime;
			if(currentTime>=1f){
				currentTime = 0;
				inAnimShield = 0;
				shield.SetActive(false);
				lifeShield = 0;
			}
		}
		if (shield.activeSelf) {
			animatorShield.SetInteger ("animation", inAnimShield);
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

		// On the hit that takes lifeShield to 0, brokenShield is still false until the next
		// Update, so that hit never reaches lifeBoss.
		if (coll.gameObject.layer == 10 && lifeShield > 0) {
			inAnimShield = 1;
			lifeShield--;
			SoundController.PlaySound (SoundGame.dano);
		}

		if (coll.gameObject.layer == 10 && lifeBoss > 0 && brokenShield) {
			lifeBoss --;
			if(lifeBoss <= 0){
				doubleAxe.SetActive(false);
				inAnimBoss = 2;
				currentTime = 0;
				SoundController.PlaySound (SoundGame.explosao);
				textpoint.text = "5000";
				game.addScore(5000);
				// Turning off collisions between layers 15 and 10 stops further hits during the
				// death state. Update turns them back on before the boss is destroyed.
				Physics2D.IgnoreLayerCollision (15, 10);

			}
			else{
				inAnimBoss = 1;
				SoundController.PlaySound (SoundGame.dano);
			}
		}

	}

	void SpawnWeapon(){
		GameObject aux = null;

		aux = Instantiate (weapon) as GameObject;

		if (aux != null) {
			// Integer Random.Range leaves out the max, so y is 0 or 1. The weapon appears 0.45
			// left of the mesh, either level with it or one unit higher.
			int y = Random.Range(0,2);
			aux.transform.position = new Vector2 (mesh.transform.position.x-0.45f, mesh.transform.position.y+y);

		}
	}

}
