/*
 * Handles taps on menu and in-game buttons, with the int button choosing what a tap does: load a
 * scene, toggle sound, or pause. It also holds the static sound and paused flags that
 * SoundController, PlayerController and MoveOffset read. A press of Escape sends the game back to
 * the splashscreen scene.
 */
using UnityEngine;

public class clickController : MonoBehaviour {

	public int button;
	public Transform mesh;
	private Animator Animator;

    public static int sound;
    public static bool paused;
    public GameObject telaPaused;
	// Use this for initialization
	void Start () {

        //deixa os clicks passarem pelos inimingos
        Physics2D.IgnoreLayerCollision(22, 8, true);
        // Together with the line above, layer 22 ignores every layer from 8 to 21.
        Physics2D.IgnoreLayerCollision(22, 9, true);
        Physics2D.IgnoreLayerCollision(22, 10, true);
        Physics2D.IgnoreLayerCollision(22, 11, true);
		Physics2D.IgnoreLayerCollision(22, 12, true);
		Physics2D.IgnoreLayerCollision(22, 13, true);
		Physics2D.IgnoreLayerCollision(22, 14, true);
		Physics2D.IgnoreLayerCollision(22, 15, true);
		Physics2D.IgnoreLayerCollision(22, 16, true);
        Physics2D.IgnoreLayerCollision(22, 17, true);
        Physics2D.IgnoreLayerCollision(22, 18, true);
        Physics2D.IgnoreLayerCollision(22, 19, true);
        Physics2D.IgnoreLayerCollision(22, 20, true);
        Physics2D.IgnoreLayerCollision(22, 21, true);
        // The sound button reads the saved value. GetInt returns 0 when no value was stored, so
        // sound starts on.
        if (button == 2)
        {
            Animator = mesh.GetComponent<Animator>();
            sound = PlayerPrefs.GetInt("sound");
            if (PlayerPrefs.GetInt("sound") == 1)
            {
                Animator.SetInteger("animation", 1);
			}
			else
			{
                Animator.SetInteger("animation", 0);
			}
        }
	}
	
	// Update is called once per frame
    void Update()
    {
        //botao voltar.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // timeScale must be restored because it persists across scene loads, and a game paused
            // with button 8 would otherwise stay frozen in the next scene.
            Time.timeScale = 1;
            paused = false;
            AutoFade.LoadLevel("splashscreen", .5f, .5f, Color.black);
        }
    }

	void OnMouseDown(){

        if (button == 1)
        {
            
            SoundController.PlaySound(SoundGame.menu);
            AutoFade.LoadLevel("cenario1", .5f, .5f, Color.black);
        }
        else if (button == 2)
        {
            Animator = mesh.GetComponent<Animator>();
            // Toggles between 0 (sound on) and 1 (muted), saves the choice to PlayerPrefs, and
            // updates the static sound value that SoundController checks.
            if (PlayerPrefs.GetInt("sound") == 0)
			{
                PlayerPrefs.SetInt("sound", 1);
                Animator.SetInteger("animation", 1);
                sound = 1;
			}
			else
			{
                Animator.SetInteger("animation", 0);
                PlayerPrefs.SetInt("sound", 0);
                sound = 0;

            }
        }else if(button == 3){
            
            SoundController.PlaySound(SoundGame.menu);
            AutoFade.LoadLevel("creditos", .5f, .5f, Color.black);
        }
		else if(button == 4){

            SoundController.PlaySound(SoundGame.menu);
            AutoFade.LoadLevel("tutorial", .5f, .5f, Color.black);
        }
		else if(button == 5){

            SoundController.PlaySound(SoundGame.menu);
            AutoFade.LoadLevel("selecao", .5f, .5f, Color.black);
        }
		else if(button == 6){

            SoundController.PlaySound(SoundGame.menu);
            AutoFade.LoadLevel("opcao", .5f, .5f, Color.black);
		}
        else if(button == 7){

            SoundController.PlaySound(SoundGame.menu);
            AutoFade.LoadLevel("score", .5f, .5f, Color.black);
        }
        else if(button == 8)
        {
            SoundController.PlaySound(SoundGame.menu);
            OnPaused();
        }
	}
    private void OnPaused()
    {
        if(clickController.paused == false)
        {
            // A timeScale of 0 makes Time.deltaTime zero, which freezes all movement scaled by it.
            // The paused flag also blocks player touches and background scrolling.
            Time.timeScale = 0;
            clickController.paused = true;
            telaPaused.SetActive(true);
        }
        else
        {
            Time.timeScale = 1;
            clickController.paused = false;
            telaPaused.SetActive(false);
        }
    }
}
