/*
 * Moves an enemy projectile left at speed, starts its throw animation, and hides it past x = -8.
 */
using UnityEngine;

public class weaponEnemyController : MonoBehaviour {
	
	public float speed;
	private Animator AnimatorWeapon;
	
	void Start () {		
		AnimatorWeapon = gameObject.GetComponent<Animator>();
		AnimatorWeapon.SetBool ("arremesso", true);
		// These are global layer settings: layer 14 stops colliding with itself and with layers
		// 10, 11 and 12.
		Physics2D.IgnoreLayerCollision(14,14);
		Physics2D.IgnoreLayerCollision(14,11);
		Physics2D.IgnoreLayerCollision(14,12);
		Physics2D.IgnoreLayerCollision(14,10);		
	}
	
	void LateUpdate () {
		transform.position -= new Vector3(speed,0,0) * Time.deltaTime;
	}
	
	void Update () {
		if (transform.position.x <= -8) {
			this.gameObject.SetActive(false);
		}
	}
}
