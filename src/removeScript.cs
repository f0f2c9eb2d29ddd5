/*
 * Destroys its own game object destoryTime seconds after its Start runs, through a single waiting
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class removeScript : MonoBehaviour {

	public float destoryTime;

	//------------------- START DESTROY --------------
	void Start () {
		StartCoroutine (RemoveObject ());
	}
	IEnumerator RemoveObject () {
		yield return new WaitForSeconds (destoryTime);
		Destroy (gameObject);
	}
}
