/*
 * Plays one of four audio sources by index, 0 shot, 1 smash, 2 click, 3 thump; other indexes, or
 * isSoundOn false, play nothing.
 */
using UnityEngine;

public class soundScript : MonoBehaviour {

	public AudioSource soundShot;
	public AudioSource soundSmash, soundClick, soundThump;
	public bool isSoundOn;
	void Start () {
		isSoundOn = true;
	}

	public void PlaySound (int whichSound) {
		if (isSoundOn) {
			if (whichSound == 0)
				soundShot.Play ();
			else if (whichSound == 1)
				soundSmash.Play ();
			else if (whichSound == 2)
				soundClick.Play ();
			else if (whichSound == 3)
				soundThump.Play ();
		}
	}
}
