/*
 * Controls the player in two modes chosen by hpController.gamestate. In state 0 the player is
 * pinned at x = -2: touches on the right half of the screen fire a pooled weapon, and touches on
 * the left half jump. In state 1 the player walks right past enemies and, at x = 6, asks
 * hpController to load the next stage by scene name. inAnim is sent to the Animator: 1 allows a
 * jump, 2 is set by a jump, and 3 is set by hitLife. hitLife and hitMana forward damage and mana
 * cost to the hpController on the game object.
 */
using UnityEngine;
using System.Collections.Generic;
public class PlayerController : MonoBehaviour {

	public Transform mesh;
	public float forceJump;
	private Animator AnimatorPlayer;
	private int inAnim;
    public GameObject weapon;
    public int maxSpawnWeapon;
    public GameObject game;
    public List<GameObject> weapons = new List<GameObject>();
    public int life;
    private float currentTime;
    private float speed;

	// Use this for initialization
	void Start () {
		// These overwrite any inspector values for forceJump and life each time the player starts.
		forceJump = 320;
        currentTime = 0;
        speed = 2.5f;
        life = 2;
		AnimatorPlayer = mesh.GetComponent<Animator>();
		inAnim = 1;

        

        for (int i = 0; i < maxSpawnWeapon; i++)
        {
            GameObject copyWeapon = Instantiate(weapon, new Vector2(mesh.position.x+0.2f,mesh.position.y+0.2f),mesh.rotation)as GameObject;
            weapons.Add(copyWeapon);
            copyWeapon.SetActive(false);
        }

        Physics2D.IgnoreLayerCollision(8, 16, false);
	}
	
	// Update is called once per frame
	void Update () {
        if (hpController.gamestate == 0)
        {
		transform.position = new Vector2( -2, transform.position.y);

        if (!clickController.paused)
        {

            // Each touch that began this frame is handled, so two fingers can jump and fire in the
            // same frame. Screen points become world points, and world x = 0 splits the two
            // actions.
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                    if (worldPoint.x > 0)
                    {
                        SpawnWeapon();
                        // With no third argument this ignores collisions between layers 8 and 10.
                        Physics2D.IgnoreLayerCollision(8, 10);
                    }

                    if (worldPoint.x < 0 && inAnim == 1)
                    {
                        inAnim = 2;
                        // Clearing velocity first makes every jump the same height, whatever the
                        // current fall speed.
                        rigidbody2D.velocity = Vector2.zero;
                        rigidbody2D.AddForce(new Vector2(0, 1) * forceJump);
                        SoundController.PlaySound(SoundGame.pulo);
                    }

                }
            }
        }


					
		// The hurt state blocks jumping. It ends after 2 seconds, or sooner when a layer 9
		// collision sets inAnim back to 1.
		if (inAnim == 3) {

            currentTime += Time.deltaTime;
            if (currentTime >= 2)
            {
                currentTime = 0;
				inAnim = 1;
            }
		}
        }
        else if (hpController.gamestate == 1)
        {
            transform.position += new Vector3(speed, 0, 0) * Time.deltaTime;
            inAnim = 1;

            //deixa o player passar por cima dos inimigos para n ter hit count.
            Physics2D.IgnoreLayerCollision(8, 16, true);
            Physics2D.IgnoreLayerCollision(8, 19, true);
            Physics2D.IgnoreLayerCollision(8, 20, true);
            Physics2D.IgnoreLayerCollision(8, 21, true);

            // At 2.5 units per second, the walk from x = -2 to x = 6 takes 3.2 seconds. Collisions
            // are restored before the stage change.
            if (transform.position.x >= 6)
            {

                Physics2D.IgnoreLayerCollision(8, 16, false);
                Physics2D.IgnoreLayerCollision(8, 19, false);
                Physics2D.IgnoreLayerCollision(8, 20, false);
                Physics2D.IgnoreLayerCollision(8, 21, false);

                if (Application.loadedLevelName == "cenario1")
                {
                    hpController.newStage("stagecomplete1");

                }
                else if (Application.loadedLevelName == "cenario2")
                {
                    hpController.newStage("stagecomplete2");
                }
                else if (Application.loadedLevelName == "cenario3")
                {
                    hpController.newStage("finaldojogo");
                }
            }
        }
		AnimatorPlayer.SetInteger ("animation", inAnim);
	}
	void OnCollisionEnter2D(Collision2D coll) {
		
		if(coll.gameObject.layer == 9){
			inAnim = 1;
		}

        // Hits from layers 14, 16 and 21 only count outside state 1. Layer 14 and 21 objects are
        // deactivated, and layer 16 objects are destroyed.
        if (hpController.gamestate != 1)
        {
            if (coll.gameObject.layer == 14)
            {
                coll.gameObject.SetActive(false);
                hitLife();
            }
            if (coll.gameObject.layer == 16)
            {
                hitLife();
                Destroy(coll.gameObject, 0.01f);
            }
            if (coll.gameObject.layer == 21)
            {
                hitLife();
                coll.gameObject.SetActive(false);
            }
        }
	}
        private void SpawnWeapon()
        {
            GameObject targetWeapon = null;
            for (int i = 0; i < maxSpawnWeapon; i++)
            {
                if (weapons[i].activeSelf == false)
                {
                    targetWeapon = weapons[i];
                    break;
                }
            }
            // Mana is spent and the sound is played only when a free copy was found.
            if (targetWeapon != null)
            {
                targetWeapon.transform.position = new Vector2(mesh.position.x + 0.2f, mesh.position.y + 0.2f);
                targetWeapon.SetActive(true);
                SoundController.PlaySound(SoundGame.boladefogo);
                hitMana();
            }
        }
        public void hitLife()
        {
            if (hpController.gamestate != 1)
            {
                hpController hp = game.GetComponent<hpController>();
                hp.setHp();
                SoundController.PlaySound(SoundGame.dano);
                inAnim = 3;
            }
        }
        public void hitMana()
        {
            hpController hp = game.GetComponent<hpController>();
            hp.setManaDown();
        }
}
