using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Shows the rear camera as the UI background, fitted to its aspect ratio and rotated to match the
/// camera's reported angle.
/// </summary>
public class PhoneCamera : MonoBehaviour {

	private bool camAvailable;
	private WebCamTexture backCam;
	private float ratio;
	private float scaleY;
	private int orient;
	private float rotY;

	public RawImage background;
	public AspectRatioFitter fit;

	void Start () {
		WebCamDevice[] devices = WebCamTexture.devices;

		if (devices.Length == 0) {
			Debug.Log ("No camera detected");
			camAvailable = false;
			return;
		}

		// When several cameras are not front-facing, the last one in the list is used.
		for (int i = 0; i < devices.Length; i++) {
			if (!devices [i].isFrontFacing)
				backCam = new WebCamTexture (devices [i].name, Screen.width, Screen.height);
		}
		if (backCam == null) {
			Debug.Log ("No back camera");
			return;
		}

		background.texture = backCam;
		backCam.Play ();
		StartCoroutine (StartDelay ());
	}

	//-------- START DELAY -------
	IEnumerator StartDelay () {
		// Mirroring is read only after 5s, because camera size and flags are unreliable until
		// frames arrive.
		yield return new WaitForSeconds (5f);
		if (backCam.videoVerticallyMirrored) {
			Debug.Log ("Camera is vertically mirrored");
			// The UV rect flips the picture once; a scale of -1 in y would flip it back and a half
			// turn about y would mirror it sideways, so both stay plain.
			background.uvRect = new Rect (0, 1, 1, -1);
			background.rectTransform.localScale = Vector3.one;
			rotY = 0f;
		}

		camAvailable = true;
		yield return null;
	}
	
	void Update () {
	
		if (camAvailable) {
			ratio = (float)backCam.width / backCam.height;
			fit.aspectRatio = ratio;

			// The angle is negated so the image turns against the camera's reported rotation.
			orient = -backCam.videoRotationAngle;
			background.rectTransform.localEulerAngles = new Vector3 (0f, rotY, orient);
		}
	}

	void OnDestroy () {
		// Stops the device camera with the backdrop, so it doesn't keep running.
		if (backCam != null)
			backCam.Stop ();
	}
}
