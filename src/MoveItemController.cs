/*
 * Moves a pickup left. When the linecast between start and end meets the Player layer, it restores
 * life if itemPoint is 0 and otherwise adds itemPoint to the score through hpController.
 */
using UnityEngine;

public class MoveItemController : MonoBehaviour {

	public float speed;
	private hpController controller;
	private hpController game;
	public int itemPoint;
	public Transform start, end;


	// Use this for initialization
	void Start () {
		controller = FindObjectOfType(typeof(hpController)) as hpController;
		game = controller.GetComponent<hpController>();
	}
		
		// Update is called once per frame
	void Update () {



		transform.position -= new Vector3 (speed, 0, 0) * Time.deltaTime;
		if (transform.position.x <= -6) {
			Destroy (gameObject, 0.01f);
		}
		Debug.DrawLine(start.position, end.position, Color.red);
		if(Physics2D.Linecast(start.position, end.position,
		                      1 << LayerMask.NameToLayer("Player"))){
			if(itemPoint == 0){
				lifeUp();
			}else{
				hitItem(itemPoint);
			}
			SoundController.PlaySound(SoundGame.moeda);
			// Deactivating first stops Update from running again, so the pickup cannot be
			// collected twice before Destroy takes effect.
			gameObject.SetActive(false);
			Destroy (gameObject, 0.01f);
		}	

	}
	public void hitItem(int valor){
		game.addScore(valor);
	}
	public void lifeUp(){
		game.setHpUp();
	}





}
