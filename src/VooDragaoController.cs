/*
 * Makes an object bob up and down with random upward impulses every half second, held inside a
 * band of y between -2.5 and 2.5.
 */
using UnityEngine;

public class VooDragaoController : MonoBehaviour {

    public GameObject mesh;
    private int inAnimDragon;
    private Animator animatorDragon;
    private float currentTime;
    private float currentTimeFire;
    private float currentTimeFireGround;
    private float currentTimeFly;
    public float forceJump;
    public float speed;
	// Use this for initialization
	void Start () {
        animatorDragon = mesh.GetComponent<Animator>();
        inAnimDragon = 0;
        // Starting the timer at 0.5 gives the first impulse on the first frame.
        currentTimeFly = 0.5f;	
	}
	
	// Update is called once per frame
    void Update()
    {

        currentTimeFly += Time.deltaTime;
        if (currentTimeFly >= 0.5f)
        {
            // Random.Range with ints excludes the upper bound, so aleatorie is 0, 1 or 2, and each
            // value picks one of the three forces.
            int aleatorie = Random.Range(0,3);
            if(aleatorie == 0){
                forceJump = 210;
            }else if(aleatorie == 1){
                forceJump = 220;
            }else{
                forceJump = 250;
            }
            rigidbody2D.AddForce(new Vector2(0, 1) * forceJump);
            currentTimeFly = 0;
        }

        // Outside the band the object is moved back by speed + 1 units per second and pushed
        // toward the center.
        if (transform.position.y > 2.5f)
        {
            transform.position -= new Vector3(0, speed+ 1, 0) * Time.deltaTime;
            rigidbody2D.AddForce(new Vector2(0, -1) * 100f);
        }
        else if(transform.position.y < -2.5f)
        {
            transform.position += new Vector3(0, speed + 1, 0) * Time.deltaTime;
            rigidbody2D.AddForce(new Vector2(0, 1)*150f);
        }

        animatorDragon.SetInteger("animation", inAnimDragon);
    }
}
