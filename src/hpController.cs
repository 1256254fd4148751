/*
 * Keeps the in-level HUD state: three heart icons, a weapon charge counter and the round score. It
 * also switches scenes on escape or when the hearts run out. Start logs the level to analytics,
 * resets or reloads the round score from PlayerPrefs, places the hearts and weapon icon relative
 * to this object, and shows the tutorial on a first play of cenario1. Other scripts call setHp,
 * setHpUp, addScore and the mana methods, and Update reads the resulting counters each frame. The
 * static gamestate is shared with the spawners and the end screens.
 */
using UnityEngine;

public class hpController : MonoBehaviour {
	public GameObject hp;
	public GameObject weaponSelected;
    public GameObject tutorial;
	private GameObject life1;
	private GameObject life2;
	private GameObject life3;
	private GameObject mana;
	private int hpTotal;
	private int hpFixo;
	private int manaTotal;
	private int manaFixo;
	private int score;
	public TextMesh textscore;
	public TextMesh textWeaponUse;

    /// <summary>
    /// Static so other scripts read and reset it without a reference; Start sets it to 0 on every
    /// level load.
    /// </summary>
    public static int gamestate; //0 nao disparou e 1 disparou e 2 pause




    void Start () {
	
       if(GoogleAnalytics.instance) {
	
			if(Application.loadedLevelName == "cenario1"){
			  
				GoogleAnalytics.instance.LogScreen("Cenario 1");
			}
			else if(Application.loadedLevelName == "cenario2"){
			
				GoogleAnalytics.instance.LogScreen("Cenario 2");
			}
            else if (Application.loadedLevelName == "cenario3"){

                GoogleAnalytics.instance.LogScreen("Cenario 3");
            }   
		
		}
        

        gamestate = 0;

		// Only the first stage clears the carried score; later stages resume from the saved value,
		// so points add up from cenario1 to cenario3.
		if(Application.loadedLevelName == "cenario1") {
									
			        PlayerPrefs.SetInt("scoreRound",0);
									    
		}
		else{
			score = PlayerPrefs.GetInt("scoreRound");
			textscore.text = score.ToString();
		}	


		hpTotal = 3;
		manaTotal = 3;
		// manaFixo stores the starting charge count and is the ceiling that setManaUp will not
		// pass.
		manaFixo = manaTotal;
		
		life1 = Instantiate(hp) as GameObject;
		life2 = Instantiate(hp) as GameObject;
		life3 = Instantiate(hp) as GameObject;

		// Hearts sit in a row 0.5 units apart and 0.3 below this object; the weapon icon and its
		// counter go further down.
		life1.transform.position = new Vector2(transform.position.x, transform.position.y - 0.3f);
		life2.transform.position = new Vector2(transform.position.x+0.5f, transform.position.y - 0.3f);
		life3.transform.position = new Vector2(transform.position.x+1f, transform.position.y - 0.3f);
		
		mana = Instantiate(weaponSelected) as GameObject;
		mana.transform.position = new Vector2(transform.position.x, transform.position.y - 0.80f);
		textWeaponUse.transform.position = new Vector2(transform.position.x+0.5f, transform.position.y - 0.65f);

        if (Application.loadedLevelName == "cenario1") {
            if (PlayerPrefs.GetInt("tutorial") == 0) {
                tutorial.SetActive(true);
            }
        } else {
            // Reaching a later stage marks the tutorial as seen, which also lets the spawners
            // start, since they wait for tutorial == 1.
            PlayerPrefs.SetInt("tutorial", 1);
        }
    
	}
	
	
	void Update () {

        if (Input.GetKeyDown(KeyCode.Escape) && Application.loadedLevelName == "splashscreen") {
            Application.Quit();
        } else if (Input.GetKeyDown(KeyCode.Escape) && Application.loadedLevelName != "splashscreen") {
            AutoFade.LoadLevel("splashscreen", .5f, .5f, Color.black);
        }

        //remove tutorial
        if (Application.loadedLevelName == "cenario1" && PlayerPrefs.GetInt("tutorial") == 0) {
            // Any click or new touch dismisses the tutorial and sets the flag the spawners wait
            // for.
            if (Input.GetMouseButtonDown(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
                PlayerPrefs.SetInt("tutorial", 1);
                tutorial.SetActive(false);
            }
        }

		// Runs every frame once setHp has brought the count to zero or below.
		if (hpTotal <= 0) {
			Application.LoadLevel("gameover");
		}
		textWeaponUse.text = "X " + manaTotal.ToString();
	
	}

	/// <summary>
	/// Each hit removes one heart from the right: at 2 life3 hides, at 1 life2 hides, at 0 life1
	/// hides. Further calls keep decrementing, and any value at or below zero sends Update to
	/// gameover.
	/// </summary>
	public void setHp() {
		hpTotal--;

		if (hpTotal < 3) {
			life3.SetActive(false);
		}
		if(hpTotal < 2) {
			life2.SetActive(false);
		}
		if(hpTotal < 1) {
			life1.SetActive(false);
		}


	}	

	/// <summary>
	/// A pickup at full health turns into points: 3 becomes 4, 1000 is scored, and the count
	/// returns to 3. Only life3 and life2 are re-shown here.
	/// </summary>
	public void setHpUp() {
		hpTotal++;
        if (hpTotal > 3) {
            addScore(1000);
            hpTotal = 3;
        }
		if (hpTotal > 2) {
			life3.SetActive(true);
		}
		if(hpTotal > 1) {
			life2.SetActive(true);
		}
	}

	/// <summary>
	/// The score is saved on every change so the next stage and the score screens read the same
	/// value; bestScore only ever rises.
	/// </summary>
	public void addScore(int valor){

		score += valor;
        PlayerPrefs.SetInt("scoreRound", score);

        if(PlayerPrefs.GetInt("bestScore") < score) {
            PlayerPrefs.SetInt("bestScore", score);
        }
		textscore.text = score.ToString();
	}

	/// <summary>
	/// Charges stay between 0 and manaFixo; weaponController calls setManaUp when a projectile
	/// leaves play.
	/// </summary>
	public void setManaDown(){
		if(manaTotal > 0){
			manaTotal--;
		}
	}
	public void setManaUp(){
		if( manaFixo > manaTotal ) {
			manaTotal++;
		}
	}
	
	/// <summary>
	/// Static, so any script can change scenes by name without an instance; it loads without the
	/// AutoFade used elsewhere.
	/// </summary>
	public static void newStage(string stage) {
		Application.LoadLevel(stage);
	}

}
