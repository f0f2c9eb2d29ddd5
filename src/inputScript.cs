/*
 * Runs a tilt-aimed shooting game. Start sizes the UI to the screen height, loads saved counters
 * and enables the gyroscope, and Update turns the view from gyro readings and fires the chosen
 * weapon on a tap. Firing is gated by isReloading, which each fire routine sets and a coroutine
 * clears after its cooldown. Click_Start(true) arms play, and Click_Start(false) begins
 * LaunchTarget, which throws pigeons while isAlive holds and speeds up by count. PigeonHit and
 * PigeonFail score a hit or cost a life, the last life runs FinalScores, and Click_Reset restores
 * the round's state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class inputScript : MonoBehaviour {

	//------------------ GUI ---------------------
	public Image[] logoIm;
	public guiScript _gui;
	public GameObject startTargets;

	//------------------ MOVEMENT ---------------
	private Transform _thisTrans;
	/// <summary>
	/// Multiplier on Time.deltaTime for the rotation lerp in Update; at 60 fps it gives 15/60 =
	/// 0.25, so the view closes a quarter of the gap each frame.
	/// </summary>
	private float moveSens = 15f;
	private float turnRate = 1.5f;
	private float tiltAngleY, tiltAngleX, tiltAngleZ;
	private bool isGyro;
	private Gyroscope gyro;
	private Quaternion rot, offset;

	//--------------- GAME ---------------
	private int score;
	public Text _scoreText;
	public Transform _rotTrans;
	/// <summary>
	/// Blocks firing while true; it starts true and is first cleared by Click_Start(true) or
	/// Click_Reset, after which each shot sets it and its cooldown clears it.
	/// </summary>
	private bool isReloading;
	private float bulletSpeed = 200f;
	public Transform bulletAim;

	//-------- BULLETS --------
	public GameObject bullet;
	private GameObject bulletOb;
	//--- SHOTGUN ---
	public Transform shotgunStart;
	public Animator shotgunAnim;
	public ParticleSystem shotgunSys;
	//--- PISTOL ---
	private int whichPistol;
	public Transform[] pistolStart;
	public ParticleSystem[] pistolSys;
	public Animator pistolAnim;
	//--- RIFLE ---
	public Transform rifleStart;
	public Animator rifleAnim;
	public ParticleSystem rifleSys;
	//--- AK ---
	public Transform akStart;
	public Animator akAnim;
	public ParticleSystem akSys;
	//--- MG ---
	private int whichMG;
	public Transform[] mgStart;
	public ParticleSystem[] mgSys;
	public Animator mgAnim;
	public Animator centreAnim;

	//-------- PIGEON ----------
	public GameObject pigeon;
	public Transform pigeonStart, pigeonStart_L;
	public Transform pigeonEnd, pigeonEnd_R;
	public GameObject startScreen;
	private int pigeonCount;
	private int gunChoice;
	public GameObject[] gunSelection;
	private float scrH;
	public Text[] titleTexts;
	public Text[] optionTexts;
	public Text[] gameTexts;
	public Text[] finalTexts;
	public Text[] extraTexts;
	public RectTransform centreDot;

	//---------- LIVES ------
	public int liveCount;
	public GameObject[] lives;
	public GameObject[] brokenLives;
	private bool isAlive;
	/// <summary>
	/// Seconds LaunchTarget waits between throws; it starts at 5 and is lowered in steps to 0.5 as
	/// pigeonCount grows.
	/// </summary>
	private float timeToPull;
	private int shotCount;
	public GameObject endScreen;
	private int hitPercentage;
	private int finalScore;
	private int finalScoreCounter;
	private int scoreCounterInterval;
	private int highScore;
	public Image pigeonFill;
	private bool isGo;
	public GameObject gameScreen;

	//----------- ELSE ----------
	private int startLifecount = 5;
	private int playCount;
	public GameObject rateScreen, gpdrScreen_1, gdprScreen_2;
	private soundScript _sound;
	public GameObject optionScreen;
	public GameObject tiltUp, tiltDown;

	//--------------------- START ------------------
	void Start () {
		//-------- INIT ---------
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		_sound = transform.GetComponent<soundScript> ();
		score = 0;
		_scoreText.text = score.ToString ();
		liveCount = startLifecount;
		pigeonCount = 0;
		shotCount = 0;
		timeToPull = 5f;
		isAlive = false;
		isGo = false;
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run shows a highscore of 0.
		highScore = PlayerPrefs.GetInt ("playerscore");
		titleTexts [4].text = "HIGHSCORE\n" + highScore.ToString ("n0");

		_thisTrans = transform;
		isReloading = true;

		//--------- SCREEN SIZES ------
		scrH = Screen.height;
		// Font sizes are fixed fractions of the screen height, truncated to int; on a
		// 1920-pixel-tall screen scrH/9 gives 213 and scrH/24 gives 80.
		titleTexts[0].fontSize = (int)(scrH / 9f);
		titleTexts[1].fontSize = (int)(scrH / 17f);
		titleTexts[2].fontSize = (int)(scrH / 24f);
		titleTexts[3].fontSize = (int)(scrH / 24f);
		titleTexts[4].fontSize = (int)(scrH / 24f);
		titleTexts[5].fontSize = (int)(scrH / 12f);
		titleTexts[6].fontSize = (int)(scrH / 12f);
		optionTexts[0].fontSize = (int)(scrH / 26f);
		optionTexts[1].fontSize = (int)(scrH / 30f);
		optionTexts[2].fontSize = (int)(scrH / 28f);
		optionTexts[3].fontSize = (int)(scrH / 22f);
		optionTexts[4].fontSize = (int)(scrH / 22f);
		optionTexts[5].fontSize = (int)(scrH / 22f);
		optionTexts[6].fontSize = (int)(scrH / 22f);
		gameTexts[0].fontSize = (int)(scrH / 14f);
		gameTexts[1].fontSize = (int)(scrH / 26f);
		gameTexts[2].fontSize = (int)(scrH / 32f);
		gameTexts[3].fontSize = (int)(scrH / 32f);
		gameTexts[4].fontSize = (int)(scrH / 32f);
		gameTexts[5].fontSize = (int)(scrH / 32f);
		gameTexts[6].fontSize = (int)(scrH / 32f);
		gameTexts[7].fontSize = (int)(scrH / 32f);
		gameTexts[8].fontSize = (int)(scrH / 28f);
		gameTexts[9].fontSize = (int)(scrH / 10f);
		gameTexts[10].fontSize = (int)(scrH / 10f);
		gameTexts[11].fontSize = (int)(scrH / 10f);
		extraTexts [0].fontSize = (int)(scrH / 20f);
		extraTexts [1].fontSize = (int)(scrH / 22f);
		extraTexts [2].fontSize = (int)(scrH / 28f);
		extraTexts [3].fontSize = (int)(scrH / 25f);
		extraTexts [4].fontSize = (int)(scrH / 22f);
		extraTexts [5].fontSize = (int)(scrH / 22f);
		extraTexts [6].fontSize = (int)(scrH / 22f);
		extraTexts [7].fontSize = (int)(scrH / 22f);
		finalTexts[10].fontSize = (int)(scrH / 11f);
		finalTexts [0].fontSize = finalTexts [1].fontSize = finalTexts [2].fontSize = (int)(scrH / 11f);
		finalTexts [3].fontSize = finalTexts [4].fontSize = finalTexts [5].fontSize = (int)(scrH / 11f);
		finalTexts [6].fontSize = finalTexts [7].fontSize = (int)(scrH / 11f);
		finalTexts [8].fontSize = (int)(scrH / 10f);
		finalTexts[9].fontSize = (int)(scrH / 16f);
		_scoreText.fontSize = (int)(scrH / 14f);
		centreDot.sizeDelta = Vector2.one * (int)(scrH / 14f);

		//--------- BULLETS ---------
		gunChoice = 6;
		if (gunChoice < gunSelection.Length)
			gunSelection [gunChoice].SetActive (true);
	
		//-------- GYRO ---------
		if (SystemInfo.supportsGyroscope) {
			isGyro = true;
			gyro = Input.gyro;
			gyro.enabled = true;
		}

		//--------- CHECK PLAY COUNT -------
		playCount = PlayerPrefs.GetInt ("playCount");
		if (playCount == 0)
			gpdrScreen_1.SetActive (true);
		if (playCount > 0 && playCount % 3 == 0)
			gameScreen.SetActive (true);
		playCount++;
		PlayerPrefs.SetInt ("playCount", playCount);

		//------- FADE IN ---------
		StartCoroutine (LogoFade ());
	}

	//------------ ON CLICK OPTIONS ----------
	public void Click_Options () {
		_sound.PlaySound (2);
		if (!optionScreen.activeSelf)
			optionScreen.SetActive (true);
		else
			optionScreen.SetActive (false);
	}

	//---------------- LOGO FADE -------------
	IEnumerator LogoFade () {
		// Timeline from Start: the second logo is hidden, fades in at 1 s and out at 3 s, then the
		// first logo fades from 6 s over 2 s and is switched off at 8 s.
		logoIm [1].gameObject.GetComponent<CanvasRenderer> ().SetAlpha (0.0f);
		yield return new WaitForSeconds (1.0f);
		logoIm [1].CrossFadeAlpha (1.0f, 1.0f, false);
		yield return new WaitForSeconds (2.0f);
		logoIm [1].CrossFadeAlpha (0.0f, 1.0f, false);
		yield return new WaitForSeconds (3.0f);
		logoIm [0].CrossFadeAlpha (0.0f, 2.0f, false);
		yield return new WaitForSeconds (2.0f);
		logoIm [0].gameObject.SetActive (false);
		yield return null;
	}
	
	//------------------------- DURING PLAY ---------------------
	void Update () {
		//-------- ROTATE VIEW --------
		if (isGyro) {
			// Pitch is the gravity vector's z part times -90, e.g. a z of 0.25 gives -22.5, past
			// the -19 threshold that shows tiltDown.
			tiltAngleY = gyro.gravity.z * -90f; //UP/DOWN
			// Yaw is a running sum of the scaled rotation rate, added once per frame, not an
			// absolute heading.
			tiltAngleX -=  Input.gyro.rotationRateUnbiased.y * turnRate; //LEFT/RIGHT
			_thisTrans.rotation = Quaternion.Lerp (_thisTrans.rotation, Quaternion.Euler (tiltAngleY, tiltAngleX, 0), Time.deltaTime * moveSens);
			if (isAlive) {
				// While a round runs, a prompt appears when pitch leaves the band from -19 to 19,
				// and both are hidden once it is back inside.
				if (tiltAngleY < -19f) {
					if (!tiltDown.activeSelf)
						tiltDown.SetActive (true);
				} else if (tiltAngleY > 19f) {
					if (!tiltUp.activeSelf)
						tiltUp.SetActive (true);
				} else {
					if (tiltDown.activeSelf) 
						tiltDown.SetActive (false);
					if (tiltUp.activeSelf)
						tiltUp.SetActive (false);
				} 
			}
		}

		//--------- LEFT MOUSE CLICK FIRE -------
		if (!isReloading && Input.GetMouseButtonDown (0) && !optionScreen.activeSelf) {
			shotCount++;
			if (gunChoice == 0)
				FireShotgun ();
			else if (gunChoice == 1)
				FirePistol ();
			else if (gunChoice == 2)
				StartCoroutine (FireRifle ());
			else if (gunChoice == 3)
				FireAK ();
			else if (gunChoice == 4)
				StartCoroutine (FireMG ());
			else 
				Fire();
		}

		// At 0.125 per second the fill goes from empty to full in 8 seconds.
		if(isAlive && isGo)
			pigeonFill.fillAmount += 0.125f*Time.deltaTime;
	}

	//-------------------- FIRE THE BULLET --------------------
	void Fire () {
		isReloading = true;
		centreAnim.SetTrigger ("fire");

		//--------- INSTANTIATE BULLET -------
		bulletOb = Instantiate (bullet, Vector3.zero, Quaternion.identity);
		// The plain shot starts at the world origin, and its force is the vector to bulletAim
		// times bulletSpeed, so a farther aim point gives a harder push.
		bulletOb.GetComponent<Rigidbody> ().AddForce ((bulletAim.position - Vector3.zero) * bulletSpeed);
		_sound.PlaySound (0);
		StartCoroutine (ShotFired (0.1f));
	}

	//-------------------- FIRE THE SHOTGUN --------------------
	void FireShotgun () {
		isReloading = true;
		shotgunAnim.SetTrigger ("fire");
		shotgunSys.Play ();

		//--------- INSTANTIATE BULLET -------
		bulletOb = Instantiate (bullet, shotgunStart.position, Quaternion.identity);
		bulletOb.GetComponent<Rigidbody> ().AddForce ((bulletAim.position - shotgunStart.position) * bulletSpeed);
		//--- ADD SOME PELLETS -----
		for (int i = 0; i < 4; i++) {
			// Four extra pellets aim at points up to 0.75 units off the aim point in x and y, so
			// one shotgun shot spawns five bullets.
			float _randX = Random.Range (-0.75f, 0.75f);
			float _randY = Random.Range (-0.75f, 0.75f);
			Vector3 _newPos = new Vector3 (bulletAim.position.x + _randX, bulletAim.position.y + _randY, bulletAim.position.z);
			bulletOb = Instantiate (bullet, shotgunStart.position, Quaternion.identity);
			bulletOb.GetComponent<Rigidbody> ().AddForce ((_newPos - shotgunStart.position) * bulletSpeed);
		}
		// Cooldowns before the next shot: plain 0.1 s, pistol 0.25 s, AK 0.15 s, shotgun 0.5 s.
		StartCoroutine (ShotFired (0.5f));
	}

	//-------------------- FIRE THE PISTOL --------------------
	void FirePistol () {
		isReloading = true;
		// whichPistol starts at 0, so the first shot uses index 1 with fire_L, the second index 0
		// with fire_R, and so on.
		whichPistol = whichPistol == 1 ? 0 : 1;
		pistolSys [whichPistol].Play ();
		if (whichPistol == 1)
			pistolAnim.SetTrigger ("fire_L");
		else
			pistolAnim.SetTrigger ("fire_R");

		//--------- INSTANTIATE BULLET -------
		bulletOb = Instantiate (bullet, pistolStart[whichPistol].position, Quaternion.identity);
		bulletOb.GetComponent<Rigidbody> ().AddForce ((bulletAim.position - pistolStart[whichPistol].position) * bulletSpeed);
		StartCoroutine (ShotFired (0.25f));
	}

	//-------------------- FIRE THE RIFLE --------------------
	IEnumerator FireRifle () {
		// isReloading stays true through three rounds 0.1 s apart and a further 0.5 s, about 0.8 s
		// in all, so Update cannot start a second burst.
		isReloading = true;
		rifleAnim.SetTrigger ("fire");
		rifleSys.Play ();

		//--------- INSTANTIATE BULLET -------
		for (int i = 0; i < 3; i++) {
			bulletOb = Instantiate (bullet, rifleStart.position, Quaternion.identity);
			bulletOb.GetComponent<Rigidbody> ().AddForce ((bulletAim.position - rifleStart.position) * bulletSpeed);
			yield return new WaitForSeconds (0.1f);
		}
		yield return new WaitForSeconds (0.5f);
		isReloading = false;
	}

	//-------------------- FIRE THE AK --------------------
	void FireAK () {
		isReloading = true;
		akSys.Play ();
		akAnim.SetTrigger ("fire");

		//--------- INSTANTIATE BULLET -------
		bulletOb = Instantiate (bullet, akStart.position, Quaternion.identity);
		bulletOb.GetComponent<Rigidbody> ().AddForce ((bulletAim.position - akStart.position) * bulletSpeed);
		StartCoroutine (ShotFired (0.15f));
	}

	//-------------------- FIRE THE MG --------------------
	IEnumerator FireMG () {
		isReloading = true;
		// The barrel switches once per three-round burst, and index 1 plays fire_R here, the
		// reverse of the pistol.
		whichMG = whichMG == 1 ? 0 : 1;
		if (whichMG == 1)
			mgAnim.SetTrigger ("fire_R");
		else
			mgAnim.SetTrigger ("fire_L");
		
		//--------- INSTANTIATE BULLET -------
		for (int i = 0; i < 3; i++) {
			mgSys[whichMG].Play();
			bulletOb = Instantiate (bullet, mgStart[whichMG].position, Quaternion.identity);
			bulletOb.GetComponent<Rigidbody> ().AddForce ((bulletAim.position - mgStart[whichMG].position) * bulletSpeed);
			yield return new WaitForSeconds (0.1f);
		}
		isReloading = false;
	}

	IEnumerator ShotFired (float shotTime) {
		yield return new WaitForSeconds (shotTime);
		isReloading = false;
	}

	//------------------------------- ON CLICK START ----------------------------
	public void Click_Start (bool isClick) {
		// The true path reveals the game interface and arms firing and isAlive; the false path,
		// which startScript takes when the start target is hit, starts the throw loop, which needs
		// isAlive already true.
		if (isClick) {
			_sound.PlaySound (2);
			_gui.MoveGameGUI (true);
			startScreen.SetActive (false);
			titleTexts [5].gameObject.SetActive (true);
			titleTexts [6].gameObject.SetActive (true);
			isReloading = false;
			isAlive = true;
		} else {
			_gui.ShowMidText ("READY...");
			StartCoroutine (LaunchTarget ());
		}
	}

	IEnumerator LaunchTarget () {
		// Throws the first pigeon after 1.5 s, then one per timeToPull seconds while isAlive
		// holds; isAlive is checked again after each wait because the round can end during it.
		yield return new WaitForSeconds (1.5f);
		Instantiate (pigeon, pigeonStart.position, Quaternion.identity);
		isGo = true;

		while (isAlive) {
			yield return new WaitForSeconds (timeToPull);
			isGo = true;
			if (isAlive) {
				int _rand = Random.Range (0, 2);
				if (_rand == 0)
					Instantiate (pigeon, pigeonStart.position, Quaternion.identity);
				else 
					Instantiate (pigeon, pigeonStart_L.position, Quaternion.identity);
				pigeonFill.fillAmount = 0;
				// pigeonCount counts only throws from this loop, so the speed-up at 10 comes with
				// the eleventh pigeon; steps at 10, 20, 30, 40, 50, 65, 80 and 100 cut the wait
				// from 5 s to 0.5 s.
				pigeonCount++;
				if (pigeonCount == 10) {
					_gui.ShowMidText ("GETTING\nFASTER!");
					timeToPull = 4f;
				} else if (pigeonCount == 20) {
					_gui.ShowMidText ("GETTING\nFASTER!");
					timeToPull = 3.5f;
				} else if (pigeonCount == 30) {
					_gui.ShowMidText ("GETTING\nFASTER!");
					timeToPull = 3f;
				} else if (pigeonCount == 40) {
					_gui.ShowMidText ("GETTING\nFASTER!");
					timeToPull = 2.5f;
				} else if (pigeonCount == 50) {
					_gui.ShowMidText ("GETTING\nFASTER!");
					timeToPull = 2f;
				} else if (pigeonCount == 65) {
					_gui.ShowMidText ("GETTING\nFASTER!");
					timeToPull = 1.5f;
				} else if (pigeonCount == 80) {
					_gui.ShowMidText ("GETTING\nFASTER!");
					timeToPull = 1f;
				} else if (pigeonCount == 100) {
					_gui.ShowMidText ("GETTING\nFASTER!");
					timeToPull = 0.5f;
				}
			}
		}
	}

	//-------------------- PIGEON WAS HIT --------------------
	public void PigeonHit () {
		// Adds a point, then stops and empties the fill until the next throw sets isGo again.
		_sound.PlaySound (1);
		score++;
		_scoreText.text = score.ToString (); 
		isGo = false;
		pigeonFill.fillAmount = 0;
	}

	//-------------------- PIGEON WAS MISSED --------------------
	public void PigeonFail () {
		// Decrements before indexing, so with 5 lives the first miss breaks icon 4 and the fifth
		// breaks icon 0 and ends the round; the check skips icons once the count goes negative.
		liveCount--;
		if (liveCount >= 0) {
			brokenLives [liveCount].SetActive (true);
			lives [liveCount].SetActive (false);
			brokenLives[liveCount].transform.scaleTo(1f, 1.05f, true);
			brokenLives [liveCount].GetComponent<Image> ().CrossFadeAlpha (0f, 1.5f, false);
		}
	
		if (liveCount == 1)
			_gui.ShowMidText ("LAST\nLIFE");

		//-------- GAME OVER-------
		if (liveCount <= 0) {
			// Clearing isAlive stops the fill and the throw loop, and setting isReloading blocks
			// firing behind the end screen.
			isAlive = false;
			isGo = false;
			isReloading = true;
			pigeonFill.fillAmount = 0;
			_gui.MoveGameGUI (false);
			// Ends the throw loop now, so a reset during its wait can't revive it next to the new
			// round's loop.
			StopAllCoroutines ();
			// FinalScores starts after StopAllCoroutines, so it is not cancelled with the others.
			StartCoroutine (FinalScores ());
			endScreen.SetActive (true);

			//------ GET RID OF PIGEONS ------
			GameObject[] pigeons = GameObject.FindGameObjectsWithTag ("Pigeon");
			foreach (GameObject pig in pigeons) {
				pig.GetComponent<hitScript> ().PigeonDeath ();
			}
		}
	}

	//-------------------- FINAL SCORES SEQUENCE --------------------
	IEnumerator FinalScores () {
		_sound.PlaySound (3);
		float _tempDelay = 0.5f;
		// A round with no shots gets a divisor of score + 1, so the hit rate below divides by a
		// non-zero count.
		if (shotCount == 0)
			shotCount = score + 1;

		for (int i = 0; i < 8; i++)
			finalTexts [i].gameObject.SetActive (false);
		finalTexts [8].transform.parent.gameObject.SetActive (false);

		// E.g. 12 hits from 16 shots gives (12/16)*100 = 75 percent and a final score of 75*12 =
		// 900.
		hitPercentage = (int)(((float)score / shotCount) * 100);
		finalTexts [0].text = score.ToString ();
		finalTexts [1].text = shotCount.ToString ();
		finalTexts [2].text = hitPercentage.ToString () + "%";
		finalScoreCounter = 0;
		finalTexts [3].text = finalScoreCounter.ToString ("n0");
		finalScore = hitPercentage * score;

		//------ CHECK FOR HIGH SCORE ---------
		if (finalScore > highScore) {
			highScore = finalScore;
			PlayerPrefs.SetInt ("playerscore", highScore);
			titleTexts [4].text = "HIGHSCORE\n" + highScore.ToString ();
			finalTexts [8].text = "NEW HIGHSCORE!";
		} else {
			int _rand = Random.Range (0, 6);
			if (_rand == 0)
				finalTexts [8].text = "NICE ONE";
			else if (_rand == 1)
				finalTexts [8].text = "WELL DONE";
			else if (_rand == 2)
				finalTexts [8].text = "WELL PLAYED";
			else if (_rand == 3)
				finalTexts [8].text = "SHARPSHOOTER";
			else if (_rand == 4)
				finalTexts [8].text = "SNIPER";
			else if (_rand == 5)
				finalTexts [8].text = "DEAD EYE";
		}

		//------ SEQUENCE THE COUNT -------
		yield return new WaitForSeconds (_tempDelay * 1.5f);
		// Rows appear in pairs, 0 with 4, 1 with 5, 2 with 6, 3 with 7, after 0.75 s and then
		// every 0.5 s, each with a thump.
		_sound.PlaySound (3);
		finalTexts [0].gameObject.SetActive (true);
		finalTexts [4].gameObject.SetActive (true);

		yield return new WaitForSeconds (_tempDelay);
		_sound.PlaySound (3);
		finalTexts [1].gameObject.SetActive (true);
		finalTexts [5].gameObject.SetActive (true);

		yield return new WaitForSeconds (_tempDelay);
		_sound.PlaySound (3);
		finalTexts [2].gameObject.SetActive (true);
		finalTexts [6].gameObject.SetActive (true);

		yield return new WaitForSeconds (_tempDelay);
		_sound.PlaySound (3);
		finalTexts [3].gameObject.SetActive (true);
		finalTexts [7].gameObject.SetActive (true);

		while (finalScoreCounter < finalScore) {
			// Each step adds a tenth of what remains plus 1, so the count eases in and lands
			// exactly: for 900 it goes 91, 172, 245, and steps of 1 finish the last few.
			finalScoreCounter += ((finalScore - finalScoreCounter) / 10) + 1;
			finalTexts [3].text = finalScoreCounter.ToString ("n0");
			yield return new WaitForSeconds (0.025f);
		}

		// playCount was already bumped in Start, so launches 4, 8, 12 offer the rate screen until
		// hasRated holds a non-zero value.
		if (playCount > 0 && playCount % 4 == 0 && PlayerPrefs.GetInt ("hasRated") == 0) 
			rateScreen.SetActive (true);

		_sound.PlaySound (3);
		finalTexts [8].transform.parent.gameObject.SetActive (true);
	}

	//----------------- ON CLICK LOAD AD ------------------
	public void Click_LoadAd () {
		_sound.PlaySound (2);
	}

	//-------------------- ON CLICK RESET --------------------
	public void Click_Reset () {
		pigeonCount = 0;
		shotCount = 0;
		timeToPull = 5f;
		liveCount = startLifecount;
		score = 0;
		isGo = false;
		pigeonFill.fillAmount = 0;
		_scoreText.text = score.ToString ();

		//------- LIVES ------
		foreach (GameObject live in lives) {
			live.SetActive (true);
		}
		// Undoes PigeonFail's changes to each broken icon by restoring full alpha and unit scale
		// before hiding it.
		foreach (GameObject brk in brokenLives) {
			brk.GetComponent<CanvasRenderer> ().SetAlpha (1f);
			brk.GetComponent<RectTransform> ().localScale = Vector3.one;
			brk.SetActive (false);
		}

		// Arms the round and shows the start targets again; throws resume only once a target is
		// hit and startScript calls Click_Start(false).
		isAlive = true;
		_gui.MoveGameGUI (true);
		endScreen.SetActive (false);
		titleTexts [5].gameObject.SetActive (true);
		startTargets.SetActive (true);
		isReloading = false;
	}
}
