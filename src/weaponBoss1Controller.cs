/*
 * Moves this object leftward at speed and plays a hit animation whenever it collides with layer
 * 10. After two such hits it awards 50 points through hpController and destroys itself. It also
 * removes itself once it passes x = -8.
 */
using UnityEngine;

public class weaponBoss1Controller : MonoBehaviour {
	
	public float speed;
	public GameObject machado;
	private hpController controller; //referência para o controller principal do jogo
	private hpController game; //referência para o componente do controller principal do jogo
	private int inAnim;
	private int hit;
	private float currentTime;
	
	private Animator animationWeapon;

	void Start () {
		
		hit = 0;
		inAnim = 0;		
		animationWeapon = machado.GetComponent<Animator>();
		controller = FindObjectOfType(typeof(hpController)) as hpController;
		game = controller.GetComponent<hpController> ();
		// These collision rules are global to Physics2D, so they apply to every object on these
		// layers, not just this one.
		Physics2D.IgnoreLayerCollision(16,14);
		Physics2D.IgnoreLayerCollision(16,16);
		Physics2D.IgnoreLayerCollision(16,15);
		Physics2D.IgnoreLayerCollision(14,12);
	}

	void FixedUpdate () {
		transform.position -= new Vector3(speed,0,0) * Time.deltaTime;
	}
	
	void Update () {
		if (transform.position.x <= -8) {
			Destroy(this.gameObject,0.1f);
		}

		// The hit animation holds for 0.6 seconds; then inAnim returns to 0, and the next
		// SetInteger sends that value to the Animator.
		if(inAnim == 1) {
			currentTime += Time.deltaTime;
			if(currentTime >= 0.6f) {
				currentTime = 0.0f;
				inAnim = 0;
			}
		}

		animationWeapon.SetInteger("animation", inAnim);
			
	}

    void OnCollisionEnter2D(Collision2D coll) {

        if (coll.gameObject.layer == 10) {
			inAnim = 1;
			// Each hit pushes the object 0.5 units right, against its leftward motion.
			transform.position += new Vector3(.5f,0,0);
			hit++;
            SoundController.PlaySound(SoundGame.dano);
            if (hit >= 2) {
                game.addScore(50);
                hit = 0;
                inAnim = 0;
                Destroy(this.gameObject, .1f);
            }
		}
	}
}
