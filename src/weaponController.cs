/*
 * Sends a projectile right at a constant speed and hides it when it passes x = 7 or touches any of
 * several layers. Each time, it hands a charge back to hpController through setManaUp.
 */
using UnityEngine;

public class weaponController : MonoBehaviour {
	
	public float speed;
	private hpController game; 
	private hpController controller;
	
	void Start () {
		controller = FindObjectOfType(typeof(hpController)) as hpController;
		game = controller.GetComponent<hpController> ();
	}
	
	void FixedUpdate () {
		// Velocity is reassigned every physics step, so a collision cannot slow or deflect the
		// projectile for more than one step.
		rigidbody2D.velocity = new Vector2(1,0) * speed;
	}
	
	void Update () {
		if (transform.position.x >= 7) {
			// Deactivated rather than destroyed; setManaUp ignores the call if the charges are
			// already at their cap.
			this.gameObject.SetActive(false);
			game.setManaUp();
		}
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if(coll.gameObject.layer == 11) {
			this.gameObject.SetActive(false);
			game.setManaUp();
		}
		if(coll.gameObject.layer == 12) {
			this.gameObject.SetActive(false);
			game.setManaUp();
		}
		if(coll.gameObject.layer == 13) {
			this.gameObject.SetActive(false);
			game.setManaUp();
		}
		if(coll.gameObject.layer == 15 ) {
			this.gameObject.SetActive(false);
			game.setManaUp();
		}
		if( coll.gameObject.layer == 16) {
			this.gameObject.SetActive(false);
			game.setManaUp();
		}
		if( coll.gameObject.layer == 19) {
			this.gameObject.SetActive(false);
			game.setManaUp();
		}
		if( coll.gameObject.layer == 20) {
			this.gameObject.SetActive(false);
			game.setManaUp();
		}
	}
}
