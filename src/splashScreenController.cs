/*
 * Drives the scenes outside gameplay. It logs each scene to analytics, fills in score texts on the
 * end screens, and moves to the next scene on a tap, on the escape key, or after a timer on the
 * logo scene. Every branch compares Application.loadedLevelName, so one component serves many
 * scenes and only the branches that match the current scene run. Scores come from the PlayerPrefs
 * keys that hpController writes during play. Transitions use AutoFade with half-second fades,
 * apart from the quit on the title scene.
 */
using UnityEngine;

public class splashScreenController : MonoBehaviour {

    public TextMesh bestscore;
    public TextMesh totalscore;

    private int best;
    private int total;
	/// <summary>
	/// Seconds spent on the logo scene; it only advances there.
	/// </summary>
	private float currentTime;

	void Start () {
		currentTime = 0;

       // Analytics is skipped when no GoogleAnalytics instance exists; scenes not listed below log
       // nothing.
       if(GoogleAnalytics.instance) {
	
			if(Application.loadedLevelName == "logo"){
			  
				GoogleAnalytics.instance.LogScreen("logo");
			}
			else if(Application.loadedLevelName == "splashscreen"){
			
				GoogleAnalytics.instance.LogScreen("tela inicial");
			}
            else if (Application.loadedLevelName == "finaldojogo"){

                GoogleAnalytics.instance.LogScreen("Final do Jogo");
            }
            else if (Application.loadedLevelName == "score"){

                GoogleAnalytics.instance.LogScreen("Pontuacao");
            }
            else if (Application.loadedLevelName == "gameover"){

                GoogleAnalytics.instance.LogScreen("o Jogo acabou");
            }
            else if (Application.loadedLevelName == "selecao"){

                GoogleAnalytics.instance.LogScreen("menu principal");
            }
            else if (Application.loadedLevelName == "opcao"){

                GoogleAnalytics.instance.LogScreen("menu opcao");
            }
            else if (Application.loadedLevelName == "stagecomplete1"){

                GoogleAnalytics.instance.LogScreen("Fase 1 completa");
            }
            else if (Application.loadedLevelName == "stagecomplete2"){

                GoogleAnalytics.instance.LogScreen("Fase 2 completa");
            }
            else if (Application.loadedLevelName == "creditos"){

                GoogleAnalytics.instance.LogScreen("Creditos");
            }
            else if (Application.loadedLevelName == "tutorial"){

                GoogleAnalytics.instance.LogScreen("Tutorial");
            }
		
		}

        // Both end screens show the best score, but only finaldojogo shows the round total, so
        // totalscore is left untouched on the score scene.
        if (Application.loadedLevelName == "finaldojogo" || Application.loadedLevelName == "score") {
            hpController.gamestate = 0; //inicia a partida

            total = PlayerPrefs.GetInt("scoreRound");
            best = PlayerPrefs.GetInt("bestScore");

            if (Application.loadedLevelName == "finaldojogo") {
                totalscore.text = total.ToString();
            }
            bestscore.text = best.ToString();
        }
    }
	
	void Update () {

        // Escape quits from the title scene and returns to it from anywhere else, including the
        // logo scene before its timer ends.
        if (Input.GetKeyDown(KeyCode.Escape) && Application.loadedLevelName == "splashscreen") {
            Application.Quit();
        } else if (Input.GetKeyDown(KeyCode.Escape) && Application.loadedLevelName != "splashscreen") {
            AutoFade.LoadLevel("splashscreen", .5f, .5f, Color.black);
        }

		if (Application.loadedLevelName == "logo") {
			currentTime += Time.deltaTime;
			if (currentTime >= 3) {
                // Loads the saved sound setting into the static clickController.sound before
                // leaving the logo.
                clickController.sound = PlayerPrefs.GetInt("sound");                
                AutoFade.LoadLevel("splashscreen", 0.5f, 0.5f, Color.black);
				// Resetting the timer stops this check from requesting the load again for another
				// three seconds while the fade runs.
				currentTime = 0;
			}
		}
		
		// These four scenes all lead to the selecao menu on any click or new touch, with the menu
		// sound played first.
		if (Application.loadedLevelName == "splashscreen" || Application.loadedLevelName == "gameover" ||
            Application.loadedLevelName == "finaldojogo" || Application.loadedLevelName == "score")  {
			if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)) {
                SoundController.PlaySound(SoundGame.menu);
				AutoFade.LoadLevel("selecao", .5f, .5f, Color.black);
			}
		}

        // The stage-complete screens chain the levels: stagecomplete1 opens cenario2 and
        // stagecomplete2 opens cenario3, where hpController resumes the carried score.
        if (Application.loadedLevelName == "stagecomplete1") {
            if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)) {
                SoundController.PlaySound(SoundGame.menu);
                AutoFade.LoadLevel("cenario2", 0.5f, 0.5f, Color.black);
            }
        }

        if (Application.loadedLevelName == "stagecomplete2") {
            if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)) {
                SoundController.PlaySound(SoundGame.menu);
                AutoFade.LoadLevel("cenario3", 0.5f, 0.5f, Color.black);
            }
        }

        // Both the credits and the tutorial scenes return to selecao on a tap.
        if (Application.loadedLevelName == "creditos") {
            if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)) {
                SoundController.PlaySound(SoundGame.menu);
                AutoFade.LoadLevel("selecao", 0.5f, 0.5f, Color.black);
            }
        }

        if (Application.loadedLevelName == "tutorial") {
            if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)) {
                SoundController.PlaySound(SoundGame.menu);
                AutoFade.LoadLevel("selecao", 0.5f, 0.5f, Color.black);
            }
        }
	}
}
