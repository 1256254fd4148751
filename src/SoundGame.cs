/*
 * Sound effect identifiers that other scripts pass to SoundController.PlaySound.
 */
using UnityEngine;

public enum SoundGame {
	pulo,
	dano,
	boladefogo,
	explosao,
	moeda,
	menu
}
