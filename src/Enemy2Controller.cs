/*
 * Moves a hopping foe left. Each landing on layer 9 clears its velocity and pushes it up by
 * forceJump. inAnim is 1 before the first landing, 2 while hopping and 3 while exploding, and is
 * sent to the Animator every frame. A layer-10 contact awards 250 points and removes the foe 0.3
 * seconds later. Crossing the player while alive costs the player one hit.
 */
using UnityEngine;

public class Enemy2Controller : MonoBehaviour {
	public Transform start, end;
	public GameObject mesh;
	public TextMesh textpoint;
	PlayerController player;
	Animator animatorEnemy;
	int inAnim;
	float currentTime;
	public float speed, forceJump;
	bool passed;
	hpController controller;
	hpController game;


	// Use this for initialization
	void Start () {
		controller = FindObjectOfType (typeof(hpController)) as hpController;
		game = controller.GetComponent<hpController> ();
		player = FindObjectOfType (typeof(PlayerController)) as PlayerController;
		inAnim = 1;
		animatorEnemy = mesh.GetComponent <Animator> ();
		Physics2D.IgnoreLayerCollision (12, 12, true);
		Physics2D.IgnoreLayerCollision (12, 11, true);
		Physics2D.IgnoreLayerCollision (12, 8, true);
	}
	
	// Update is called once per frame
	void Update () {
		transform.position -= new Vector3(speed,0,0)  * Time.deltaTime;


		if (inAnim == 3) {
			currentTime += Time.deltaTime;
			// While exploding, layer 12 stops colliding with layer 10, so no second contact
			// arrives. The setting is restored just before removal because it applies to every
			// layer-12 object.
			Physics2D.IgnoreLayerCollision (12, 10,true);
			textpoint.transform.position += new Vector3(0,2,0) * Time.deltaTime;
			if(currentTime >= 0.3f){
				Destroy(this.gameObject,0.01f);
				Physics2D.IgnoreLayerCollision (12, 10,false);
			}
		}
		Debug.DrawLine (start.position, end.position, Color.red);
		if (Physics2D.Linecast (start.position, end.position, 1 << LayerMask.NameToLayer ("Player")) && !passed) {
			if(inAnim==1 || inAnim==2){
				passed = true;
				player.hitLife();
			}
			
		}

		animatorEnemy.SetInteger ("animation", inAnim);
		if (transform.position.x <= -6f) {
			Destroy(this.gameObject,0.01f);
			Physics2D.IgnoreLayerCollision (12, 10,false);
		}
	}

	void LastUpdate(){
		animatorEnemy = mesh.GetComponent <Animator> ();
	}

	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.layer == 10 && inAnim != 3) {
			textpoint.text = "250";
			inAnim = 3;
			game.addScore(250);
			SoundController.PlaySound (SoundGame.explosao);
		}
		// The inAnim != 3 check stops an exploding foe from bouncing or going back to state 2.
		if(coll.gameObject.layer == 9 && inAnim != 3){
			rigidbody2D.velocity = Vector2.zero;
			rigidbody2D.AddForce (new Vector2 (0, 1) * forceJump);
			inAnim = 2;
		}
	}
}
