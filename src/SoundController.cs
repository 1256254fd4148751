/*
 * Plays one-shot game sound effects through the AudioSource of a single SoundController, reached
 * by static PlaySound calls from the other controllers.
 */
using UnityEngine;
public class SoundController : MonoBehaviour {

	public AudioClip somPulo, somDano, somBolaDeFogo,somExplosao,somMoeda,somMenu;
	public static SoundController instance;
	
	
	// Use this for initialization
	void Start () {
		// instance is set in Start, so a PlaySound call made before this object starts finds it
		// null and throws.
		instance = this;
	}
	
	public static void PlaySound(SoundGame currentSound){

        // Every case plays only when clickController.sound is 0, and the sound button stores 1 for
        // muted. PlayOneShot lets effects overlap instead of cutting each other off.
        switch (currentSound)
        {
            case SoundGame.boladefogo:
                if (clickController.sound == 0)
                {
                    instance.audio.PlayOneShot(instance.somBolaDeFogo);
                }
                break;
            case SoundGame.dano:
                if (clickController.sound == 0)
                {
                    instance.audio.PlayOneShot(instance.somDano);
                }
                break;
            case SoundGame.pulo:
                if (clickController.sound == 0)
                {
                    instance.audio.PlayOneShot(instance.somPulo);
                }
                break;
            case SoundGame.explosao:
                if (clickController.sound == 0)
                {
                    instance.audio.PlayOneShot(instance.somExplosao);
                }
                break;
            case SoundGame.moeda:
                if (clickController.sound == 0)
                {
                    instance.audio.PlayOneShot(instance.somMoeda);
                }
                break;
            case SoundGame.menu:
                if (clickController.sound == 0)
                {
                    instance.audio.PlayOneShot(instance.somMenu);
                }
                break;
        }
}
}
