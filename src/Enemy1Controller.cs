/*
 * Moves a foe left at a constant speed. It hurts the player once when the Player layer crosses its
 * start–end line. A layer-10 contact makes it explode, award 100 points and show a rising score
 * text, and it is removed 0.4 seconds later. Passing x -6 removes it with no points.
 */
using UnityEngine;

public class Enemy1Controller : MonoBehaviour {
	public Transform start, end;
	public GameObject mesh;
	public TextMesh textpoint;
	hpController controller;
	hpController game;
	PlayerController player;
	Animator animatorEnemy;
	bool inCabum;
	float currentTime;
	public float speed;
	bool passed;



	// Use this for initialization
	void Start () {
		controller = FindObjectOfType (typeof(hpController)) as hpController;
		game = controller.GetComponent<hpController> ();
		player = FindObjectOfType (typeof(PlayerController)) as PlayerController;
		inCabum = false;
		animatorEnemy = mesh.GetComponent <Animator> ();
		// Layer-11 foes pass through each other and through layer 8, but still collide with layer
		// 10 so they can be destroyed.
		Physics2D.IgnoreLayerCollision (11, 11, true);
		Physics2D.IgnoreLayerCollision (11, 8, true);
		Physics2D.IgnoreLayerCollision (11, 10, false);
	}
	
	// Update is called once per frame
	void Update () {
		transform.position -= new Vector3(speed,0,0)  * Time.deltaTime;

		if (inCabum) {
			currentTime += Time.deltaTime;
			Physics2D.IgnoreLayerCollision (10, 11,true);
			textpoint.transform.position += new Vector3(0,2,0) * Time.deltaTime;
			if(currentTime >= 0.4f){
				Destroy(this.gameObject,0.01f);
				Physics2D.IgnoreLayerCollision (11, 10,false);
			}
		}


		Debug.DrawLine (start.position, end.position, Color.red);
		// passed limits the damage to one hit per foe, and a foe that is exploding never hurts the
		// player.
		if (Physics2D.Linecast (start.position, end.position, 1 << LayerMask.NameToLayer ("Player")) && !passed && !inCabum) {
			passed = true;
			player.hitLife();

		}

		if (transform.position.x <= -6f) {
			Destroy(this.gameObject,0.01f);
			Physics2D.IgnoreLayerCollision (10, 11,false);
		}

		animatorEnemy.SetBool ("explosao", inCabum);
	}

	void LastUpdate(){
		animatorEnemy = mesh.GetComponent <Animator> ();
	}

	void OnCollisionEnter2D(Collision2D coll){
		// inCabum makes sure the points are awarded only once, even if more layer-10 contacts
		// follow.
		if (coll.gameObject.layer == 10 && !inCabum) {
			textpoint.text = "100";
			inCabum = true;
			game.addScore(100);
			SoundController.PlaySound (SoundGame.explosao);
		}
	}
}
