/*
 * Scrolls the renderer's material texture sideways to animate a background, and stays frozen while
 * clickController.paused is set.
 */
using UnityEngine;

public class MoveOffset : MonoBehaviour {

	private Material currentMaterial;
	public float speed;
	private float offset;
    private bool pausa;
	
	// Use this for initialization
	void Start () {
		currentMaterial = renderer.material;
        pausa = false;
	}
	
	// Update is called once per frame
	void Update () {

        pausa = clickController.paused;

        if (!pausa)
        {
            // offset keeps growing in any game state but is only applied in state 0. With speed 2,
            // three seconds give an offset of 1.5 and a texture offset of 3.
            offset += 0.5f * Time.deltaTime;
            if (hpController.gamestate == 0)
            {
                currentMaterial.SetTextureOffset("_MainTex", new Vector2(offset * speed, 0));

            }
        }
	}
}
