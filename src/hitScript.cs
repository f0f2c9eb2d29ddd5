/*
 * Launches a pigeon target when it spawns, pushing it toward the matching end point with a random
 * force, and ends it on a trigger hit from a "Player"-tagged object or after a timeout. It reads
 * its spawn and end points and the aim pitch from the inputScript on the "GameController" object,
 * and reports the outcome through PigeonHit or PigeonFail.
 */
using UnityEngine;
using System.Collections;

public class hitScript : MonoBehaviour 
{
	public GameObject pigeonBoom;

	private Rigidbody _thisRB;
	private Transform startPoint;
	private Transform endPoint;
	private Transform startPoint_L;
	private Transform endPoint_R;
	private Vector3 hitForce;

	private inputScript _gameCont;


	// Use this for initialization
	void Start () 
	{
		_thisRB = GetComponent<Rigidbody>();
		_gameCont = GameObject.FindWithTag("GameController").GetComponent<inputScript>();

		// Copies only the x (pitch) angle of the controller's rotation transform, zeroing yaw and
		// roll.
		transform.rotation = Quaternion.Euler(_gameCont._rotTrans.rotation.eulerAngles.x, 0f, 0f);

		startPoint = _gameCont.pigeonStart;
		endPoint = _gameCont.pigeonEnd;
		startPoint_L = _gameCont.pigeonStart_L;
		endPoint_R = _gameCont.pigeonEnd_R;



		// Spawning exactly at pigeonStart fires toward pigeonEnd; any other spawn point is treated
		// as the left start and fires toward pigeonEnd_R.
		if(gameObject.transform.position == startPoint.transform.position)
		{
			FireTarget(false);
		}
		else
		{
			FireTarget(true);
		}

		StartCoroutine(GravityOn());
	}


	void FireTarget(bool isLeft)
	{
		if(isLeft == false)
		{
			// The horizontal part is the start-to-end offset and the vertical part is fixed at 10,
			// all scaled by 20 to 40; offset (5, 2) with factor 30 gives force (150, 300, 60).
			hitForce = new Vector3((endPoint.position.x - startPoint.position.x), 10f, (endPoint.position.z - startPoint.position.z)) * Random.Range(20f, 40f);
		}
		else
		{
			hitForce = new Vector3((endPoint_R.position.x - startPoint_L.position.x), 10f, (endPoint_R.position.z - startPoint_L.position.z)) * Random.Range(20f, 40f);
		}

		_thisRB.AddForce(hitForce);
	}


	/// <summary>
	/// Flies without gravity for 4 s, then falls for 4 s; if still alive at 8 s it counts as a
	/// miss. A hit destroys the object first, which stops this coroutine.
	/// </summary>
	IEnumerator GravityOn()
	{
		yield return new WaitForSeconds(4f);
		_thisRB.useGravity = true;

		yield return new WaitForSeconds(4f);
		_gameCont.PigeonFail();
		PigeonDeath();
	}


	void OnTriggerEnter(Collider other)
	{
		// Both the target and the object that hit it are destroyed, leaving an explosion at the
		// target's position.
		if(other.tag == "Player")
		{
			Instantiate(pigeonBoom, transform.position, Quaternion.identity);
			_gameCont.PigeonHit();

			Destroy(other.gameObject);
			Destroy(this.gameObject);
		}
	}


	public void PigeonDeath()
	{
		Instantiate(pigeonBoom, transform.position, Quaternion.identity);
		Destroy(this.gameObject);
	}
}
