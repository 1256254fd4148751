/*
 * Moves an enemy projectile left and removes it at x = -8. Start sets collision rules for both
 * layer 14 and layer 16, so the settings hold whichever of the two layers the projectile uses.
 */
using UnityEngine;

public class fireballEnemyController : MonoBehaviour {
    public float speed;
    void Start()
    {
        Physics2D.IgnoreLayerCollision(14, 14, true);
        Physics2D.IgnoreLayerCollision(19, 14, true);
        Physics2D.IgnoreLayerCollision(20, 14, true);
        Physics2D.IgnoreLayerCollision(14, 10, true);

        Physics2D.IgnoreLayerCollision(16, 16, true);
        Physics2D.IgnoreLayerCollision(19, 16, true);
        Physics2D.IgnoreLayerCollision(20, 16, true);
        Physics2D.IgnoreLayerCollision(15, 16, true);
        Physics2D.IgnoreLayerCollision(16, 10, true);
        
    }
	
    void LateUpdate(){
        transform.position -= new Vector3 (speed, 0, 0)*Time.deltaTime;
    }
	// Update is called once per frame
	void Update () {

        if(transform.position.x <= -8)
        {
            gameObject.SetActive(false);
            // PlayerController deactivates layer 14 projectiles and destroys layer 16 ones on
            // contact, while here both are deactivated and destroyed.
            Destroy(gameObject, 0.01f);
            
        }
	}
}
