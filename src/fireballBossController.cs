/*
 * Moves a projectile left each frame and deactivates it once x reaches -8 or
 * hpController.gamestate becomes 1.
 */
using UnityEngine;

public class fireballBossController : MonoBehaviour {

    public float speed;

    void Start()
    {
        // Layer 21 is kept from colliding with itself and with layers 19, 20, 15 and 10.
        Physics2D.IgnoreLayerCollision(21, 21, true);
        Physics2D.IgnoreLayerCollision(19, 21, true);
        Physics2D.IgnoreLayerCollision(20, 21, true);
        Physics2D.IgnoreLayerCollision(15, 21, true);
        Physics2D.IgnoreLayerCollision(21, 10, true);
    }
	
    void LateUpdate(){
        transform.position -= new Vector3 (speed, 0, 0)*Time.deltaTime;
    }
	void Update () {

        if(transform.position.x <= -8)
        {
            gameObject.SetActive(false);

        }

        if (hpController.gamestate == 1)
        {
            gameObject.SetActive(false);
        }
	}
}
