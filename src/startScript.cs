/*
 * When a collider tagged Player enters this trigger, spawns an effect, has the game controller
 * start throwing, and hides both start texts and this target's parent.
 */
using UnityEngine;

public class startScript : MonoBehaviour {

	public GameObject startText, startText2;
	public inputScript _gameCont;
	public GameObject pigeonBoom;
	//-------- START LAUNCH ----------
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			Instantiate (pigeonBoom, transform.position, Quaternion.identity);
			_gameCont.Click_Start (false);
			startText.SetActive (false);
			startText2.SetActive (false);
			transform.parent.gameObject.SetActive (false);
		}
	}
}
