/*
 * Runs a ground enemy worth 700 points. It walks left and fires pooled projectiles every two
 * seconds while walking. It survives one hit with a knockback and dies on the second hit or when
 * hpController.gamestate becomes 1. The int anim holds the state (0 walking, 1 knockback, 2 dying)
 * and is sent to the mesh Animator each frame. Start fills the weapons pool, Update fires from it
 * through SpawnWeapon, and DestroyWeapon removes the pool whenever the enemy itself is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
public class Enemy5Controller : MonoBehaviour {

    public Transform start, end;
    public GameObject mesh;

    public GameObject weapon;
    public int maxSpawnWeapon;
    public List<GameObject> weapons = new List<GameObject>();
    private float currentTimeWeapon;

    private Animator animatorEnemy;
    public TextMesh textpoint;
    public float speed;
    
	private hpController controller;
	private hpController game;
	private PlayerController player;

    private int anim;
    private int hit;
    private float currentTime;

    //evita um bug
    private bool passed;

	// Use this for initialization
	void Start () {
		controller = FindObjectOfType(typeof(hpController)) as hpController;
		game = controller.GetComponent<hpController>();
		player = FindObjectOfType(typeof(PlayerController)) as PlayerController; 
        anim = 0;
        animatorEnemy = mesh.GetComponent<Animator>();

        passed = false;

        Physics2D.IgnoreLayerCollision(20, 8, true);
        Physics2D.IgnoreLayerCollision(20, 10, false);

        // Copies are created without a parent, so they outlive this enemy unless DestroyWeapon
        // removes them. Each starts inactive, and an inactive copy is one that is free to fire.
        for (int i = 0; i < maxSpawnWeapon; i++)
        {
            GameObject copyWeapon = Instantiate(weapon, new Vector2(mesh.transform.position.x, mesh.transform.position.y), mesh.transform.rotation) as GameObject;
            weapons.Add(copyWeapon);
            copyWeapon.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {

        // The fire timer only runs while walking, and during knockback it pauses without
        // resetting. It resets after each attempt, even when no free copy was found.
        if (anim == 0)
        {
            currentTimeWeapon += Time.deltaTime;
            if (currentTimeWeapon > 2f)
            {
                SpawnWeapon();
                currentTimeWeapon = 0;
            }
        }

        if (anim == 1)
        {
            // Knockback moves the enemy right at 0.5 units per second for 0.3 seconds, roughly
            // 0.15 units.
            currentTime += Time.deltaTime;
            transform.position += new Vector3(0.5f, 0, 0) * Time.deltaTime;
            if (currentTime >= 0.3f)
            {
                anim = 0;
                currentTime = 0;
            }
        }
        else if (anim == 2)
        {
            currentTime += Time.deltaTime;
            textpoint.transform.position += new Vector3(0, 2f, 0) *
            Time.deltaTime;
            if (currentTime >= 0.4f)
            {
                // Pooled weapons go first, since they are separate objects that would otherwise be
                // left behind.
                DestroyWeapon();
                Destroy(gameObject, 0.01f);
                Physics2D.IgnoreLayerCollision(20, 10, false);
            }
        }else{
			transform.position -= new Vector3 (speed, 0, 0) * Time.deltaTime;			
		}

        Debug.DrawLine(start.position, end.position, Color.red);
        // passed limits contact damage to one hit on the player per enemy.
        if (Physics2D.Linecast(start.position, end.position,
        1 << LayerMask.NameToLayer("Player")) && !passed && anim != 2)
        {
            passed = true;
            player.hitLife();
        }
        if (transform.position.x <= -6)
        {
            DestroyWeapon();
            Destroy(gameObject, 0.01f);
            Physics2D.IgnoreLayerCollision(20, 10, false);
        }

		if (hpController.gamestate == 1 && anim == 0) {
			textpoint.text = "700";
			anim = 2;
			game.addScore (700);
			SoundController.PlaySound(SoundGame.explosao);
			Physics2D.IgnoreLayerCollision(10, 20, true);
		}

        animatorEnemy.SetInteger("animation", anim);

	}
    void OnCollisionEnter2D(Collision2D coll)
    {
        // With hit starting at 0, the first layer 10 collision only knocks back, and the second
        // one while walking kills and scores 700.
        if (coll.gameObject.layer == 10 && anim == 0)
        {
            if (hit < 1)
            {
                anim = 1;
                hit++;
                SoundController.PlaySound(SoundGame.dano);
            }
            else
            {
                textpoint.text = "700";
                anim = 2;
                game.addScore(700);
                SoundController.PlaySound(SoundGame.explosao);
                Physics2D.IgnoreLayerCollision(10, 20, true);

            }
        }  
    }
    /// <summary>
    /// Takes the first inactive copy among the first maxSpawnWeapon entries of weapons, and if
    /// every copy is in flight nothing is fired. The copy is placed 0.18 left of and 0.24 above the
    /// mesh.
    /// </summary>
    private void SpawnWeapon()
    {
        GameObject targetWeapon = null;
        for (int i = 0; i < maxSpawnWeapon; i++)
        {
            if (weapons[i].activeSelf == false)
            {
                targetWeapon = weapons[i];
                targetWeapon.SetActive(true);
                break;
            }
        }
        if (targetWeapon != null)
        {
            targetWeapon.transform.position = new Vector2(mesh.transform.position.x-0.18f, mesh.transform.position.y + 0.24f);
            targetWeapon.SetActive(true);
        }
    }
    private void DestroyWeapon()
    {
        // Every copy is destroyed after one second whether it is active or not, so a projectile
        // already fired stays in flight briefly.
        for (int i = 0; i < maxSpawnWeapon; i++)
        {
            if (weapons[i].activeSelf == true || weapons[i].activeSelf == false)
            {
                Destroy(weapons[i], 1f);
            }
        }
    }
}
