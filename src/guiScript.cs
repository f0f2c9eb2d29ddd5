/*
 * Drives the game's menu and HUD: it restores the sound and targeted-ads settings from
 * PlayerPrefs, slides the top banner and mid-screen text in and out, opens store and social links,
 * and runs the AdMob interstitial and banner. Start must run first, because it records each
 * panel's resting position, parks it off-screen and creates both ads that the later handlers use.
 * The interstitial is rebuilt after every close or failed show, and both ad requests read the same
 * "gdpr" preference that Click_GDPR writes. Closing an ad, or failing to show one, hands control
 * back to the game through _gameCont.Click_Reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using GoogleMobileAds.Mediation;
using GoogleMobileAds.Api.Mediation.UnityAds;
using GoogleMobileAds.Api.Mediation.Chartboost;

public class guiScript : MonoBehaviour {

	/// <summary>
	/// Game controller; its Click_Reset is called whenever an interstitial finishes or cannot be
	/// shown.
	/// </summary>
	public inputScript _gameCont;

	//Move GUI
	public Transform topBanner;
	/// <summary>
	/// Resting position recorded in Start; topBannerStartPos is the same point a quarter screen
	/// height higher, where the banner waits while hidden.
	/// </summary>
	Vector3 topBannerPos;
	Vector3 topBannerStartPos;

	public Transform bottomBanner;
	Vector3 bottomBannerPos;
	Vector3 bottomBannerStartPos;

	public Transform midText;
	Vector3 midTextPos;
	Vector3 midTextStartPos;
	Vector3 midTextFinishPos;
	/// <summary>
	/// Guards MidTextMove so a new message is dropped, not queued, while one is still on screen.
	/// </summary>
	bool isMidTextMoving;


	//social things
	bool isAmazon;
	/// <summary>
	/// isLooking blocks repeated attempts while OpenFacebookPage is pending; leftApp is set by
	/// OnApplicationPause so that coroutine can tell whether the app link took the user away.
	/// </summary>
	bool isLooking;
	bool leftApp;

	public soundScript _sound;
	public Text soundText;

	//GDPR
	public Text gdprText;
	public GameObject gprdScreen_2;


	//Ad stuff
	private InterstitialAd pageAd;
	private AdRequest request;
	private AdRequest bannerRequest;
	private BannerView bannerAd;
	private string bannerUnitId = "YOUR_BANNER_AD_UNIT_ID";
	private string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	private string appId = "YOUR_ADMOB_APP_ID";

	// Use this for initialization
	void Start () 
	{
		//Ad stuff
		MobileAds.Initialize(appId);

		// GetInt returns 0 when the key was never set, so sound starts on for a fresh install;
		// "isSoundOff" is 1 only after Click_Sound turned it off.
		if (PlayerPrefs.GetInt("isSoundOff") == 0) 
		{
			soundText.text = "TURN SOUND OFF";
			_sound.isSoundOn = true;
		} 
		else 
		{
			soundText.text = "TURN SOUND ON";
			_sound.isSoundOn = false;
		}

		// Same default rule: "gdpr" 0 or unset means targeted ads are allowed, 1 means the player
		// opted out, and Unity Ads consent is set to match.
		if (PlayerPrefs.GetInt("gdpr") == 0) 
		{
			gdprText.text = "TURN TARGETED ADS OFF";
			UnityAds.SetGDPRConsentMetaData(true);
		} 
		else 
		{
			gdprText.text = "TURN TARGETED ADS ON";
			UnityAds.SetGDPRConsentMetaData(false);
		}

		//Move Gui thing
		topBannerPos = topBanner.localPosition;
		// Example: with Screen.height 1920 the banner is parked 480 units above its resting y;
		// MoveGameGUI later tweens it back down.
		topBannerStartPos = new Vector3(topBannerPos.x, topBannerPos.y + (Screen.height/4f), topBannerPos.z);
		topBanner.localPosition = topBannerStartPos;

		bottomBannerPos = bottomBanner.localPosition;
		bottomBannerStartPos = new Vector3(bottomBannerPos.x, bottomBannerPos.y - (Screen.height/4f), bottomBannerPos.z);
		bottomBanner.localPosition = bottomBannerStartPos;

		midTextPos = midText.localPosition;
		// The text starts one screen width right of its resting x and leaves one width to the
		// left; with width 1080 it enters from x+1080 and exits to x-1080.
		midTextStartPos = new Vector3(midTextPos.x + (Screen.width), midTextPos.y, midTextPos.z);
		midText.localPosition = midTextStartPos;
		midTextFinishPos = new Vector3(midTextPos.x - (Screen.width), midTextPos.y, midTextPos.z);

		isMidTextMoving = false;

		//Load Ad
		LoadPageAd();
		// ToggleBanner and Click_ShowAd assume both ad objects exist, so they must be created here
		// before any button can be pressed.
		LoadBannerAd();
	}


	//FUNCTIONS
	public void MoveGameGUI(bool isStart)
	{
		// isStart true slides the top banner into view and shows the ad banner
		// (ToggleBanner(false) means show); false reverses both.
		if(isStart)
		{
			topBanner.localPositionTo(0.25f, topBannerPos, false);
			ToggleBanner(false);
		}
		else
		{
			topBanner.localPositionTo(0.25f, topBannerStartPos, false);
			ToggleBanner(true);
		}
	}

	public void ShowMidText(string text)
	{
		if(isMidTextMoving == false)
		{
			StartCoroutine(MidTextMove(text));
		}
	}

	/// <summary>
	/// Enters with SineOut over 0.25 s, holds 1 s, exits with SineIn, then snaps back to the
	/// right-hand start so the next message enters from the same side; the flag is cleared only at
	/// the very end.
	/// </summary>
	IEnumerator MidTextMove(string midtext)
	{
		isMidTextMoving = true;
		midText.transform.GetComponent<Text>().text = midtext;

		yield return StartCoroutine(Go.to(midText, 0.25f, new GoTweenConfig().localPosition(midTextPos).setEaseType(GoEaseType.SineOut)).waitForCompletion());
		yield return new WaitForSeconds(1f);

		yield return StartCoroutine(Go.to(midText, 0.25f, new GoTweenConfig().localPosition(midTextFinishPos).setEaseType(GoEaseType.SineIn)).waitForCompletion());
		midText.localPosition = midTextStartPos;

		isMidTextMoving = false;
	}

	public void Click_Close(GameObject closeScreen)
	{
		_sound.PlaySound(2);
		closeScreen.SetActive(false);
	}

	public void Click_Rate()
	{
		_sound.PlaySound(2);
		PlayerPrefs.SetInt("hasRated", 1);

		// isAmazon picks between the two store link schemes; the same choice repeats for every
		// entry in Click_Game.
		if(isAmazon == false)
		{
			Application.OpenURL("market://details?id=com.example.arshooter");	
		}
		else
		{
			Application.OpenURL("amzn://apps/android?p=com.example.arshooter");
		}
	}		

	/// <summary>
	/// gameChoice values 0 to 6 each map to one store page; any other value only plays the click
	/// sound.
	/// </summary>
	public void Click_Game(int gameChoice)
	{
		_sound.PlaySound(2);
		
		if(gameChoice == 0)
		{
			if(isAmazon == false)
			{
				Application.OpenURL("market://details?id=com.example.rwc");
			}
			else
			{
				Application.OpenURL("amzn://apps/android?p=com.example.rwc");
			}
		}
		else if(gameChoice == 1)
		{
			if(isAmazon == false)
			{
				Application.OpenURL("market://details?id=com.example.sailing");
			}
			else
			{
				Application.OpenURL("amzn://apps/android?p=com.example.sailing");
			}
		}
		else if(gameChoice == 2)
		{
			if(isAmazon == false)
			{
				Application.OpenURL("market://details?id=com.example.vball");
			}
			else
			{
				Application.OpenURL("amzn://apps/android?p=com.example.vball");
			}
		}
		else if(gameChoice == 3)
		{
			if(isAmazon == false)
			{
				Application.OpenURL("market://details?id=com.example.football");
			}
			else
			{
				Application.OpenURL("amzn://apps/android?p=com.example.football");
			}
		}
		else if(gameChoice == 4)
		{
			if(isAmazon == false)
			{
				Application.OpenURL("market://details?id=com.example.tennischess");
			}
			else
			{
				Application.OpenURL("amzn://apps/android?p=com.example.tennischess");
			}
		}
		else if(gameChoice == 5)
		{
			if(isAmazon == false)
			{
				Application.OpenURL("market://details?id=com.example.lir");
			}
			else
			{
				Application.OpenURL("amzn://apps/android?p=com.example.lir");
			}
		}
		else if(gameChoice == 6)
		{
			if(isAmazon == false)
			{
				Application.OpenURL("market://details?id=com.example.arshooter");
			}
			else
			{
				Application.OpenURL("amzn://apps/android?p=com.example.arshooter");
			}
		}
	}

	public void Click_PrivacyPolicy()
	{
		_sound.PlaySound(2);
		Application.OpenURL("http://studio.example/privacy-policy");
	}

	public void Click_FB()
	{
		_sound.PlaySound(2);

		if(isLooking == false)
		{
			StartCoroutine(OpenFacebookPage());
		}
	}

	/// <summary>
	/// Tries the app link first and waits 1 s; if OnApplicationPause fired meanwhile the user left
	/// the app and the flag is cleared, otherwise the web page is opened as a fallback.
	/// </summary>
	IEnumerator OpenFacebookPage()
	{
		isLooking = true;
		leftApp = false;

		Application.OpenURL ("fb://page/000000000000000"); 
		yield return new WaitForSeconds(1f);

		if(leftApp == true)
		{
			leftApp = false;	
		}
		else
		{
			Application.OpenURL ("https://www.facebook.com/examplestudio"); 
		}

		isLooking = false;
	}



	void OnApplicationPause (bool pause)
	{
		// Fires on both pause and resume, so any pause during the check counts as having left the
		// app.
		leftApp = true;
	}


	/// <summary>
	/// Flips the sound setting and saves it under "isSoundOff"; the click sound plays only on the
	/// turn-on branch.
	/// </summary>
	public void Click_Sound()
	{
		if(_sound.isSoundOn == false)
		{
			soundText.text = "TURN SOUND OFF";
			_sound.isSoundOn = true;
			PlayerPrefs.SetInt("isSoundOff", 0);
			_sound.PlaySound(2);
		}
		else
		{
			soundText.text = "TURN SOUND ON";
			_sound.isSoundOn = false;
			PlayerPrefs.SetInt("isSoundOff", 1);
		}
	}

	/// <summary>
	/// Opting out takes two steps: with "gdpr" at 0, a call with isGDPRActive false only opens
	/// gprdScreen_2, and a call with true saves 1, restricts Chartboost data collection, withdraws
	/// Unity Ads consent and closes that screen. When "gdpr" is already 1, any call opts back in
	/// whatever the argument.
	/// </summary>
	public void Click_GDPR(bool isGDPRActive)
	{
		_sound.PlaySound(2);

		if(PlayerPrefs.GetInt("gdpr") == 1)
		{
			gdprText.text = "TURN TARGETED ADS OFF";
			PlayerPrefs.SetInt("gdpr", 0);

			Chartboost.RestrictDataCollection(false);
			UnityAds.SetGDPRConsentMetaData(true);
		}
		else if(isGDPRActive == false)
		{
			gprdScreen_2.SetActive(true);
		}
		else
		{
			gdprText.text = "TURN TARGETED ADS ON";
			PlayerPrefs.SetInt("gdpr", 1);

			Chartboost.RestrictDataCollection(true);
			UnityAds.SetGDPRConsentMetaData(false);
			gprdScreen_2.SetActive(false);
		}
	}


	//PAGE AD
	public void Click_ShowAd()
	{
		_sound.PlaySound(2);
		
		// With no ad ready no OnAdClosed will arrive, so this branch does the close handler's work
		// itself: drop the instance, request a new one and reset the game.
		if(pageAd.IsLoaded())
		{
			pageAd.Show();
		}
		else
		{
			Debug.Log("No ad found");
			pageAd.Destroy();
			LoadPageAd();

			_gameCont.Click_Reset();
		}
	}

	private void LoadPageAd()
	{
		Debug.Log("Attempting to load Ad"); 

		// Builds a new interstitial and wires its handlers on every call; callers destroy the
		// previous instance first.
		pageAd = new InterstitialAd(adUnitId);

		// Called when an ad request has successfully loaded.
		pageAd.OnAdLoaded += HandleOnAdLoaded;
		// Called when an ad request failed to load.
		pageAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		// Called when an ad is shown.
		pageAd.OnAdOpening += HandleOnAdOpening;
		// Called when the ad is closed.
		pageAd.OnAdClosed += HandleOnAdClosed;
		// Called when the ad click caused the user to leave the application.
		pageAd.OnAdLeavingApplication += HandleOnAdLeavingApplication;

		// The "npa" extra set to "1" asks AdMob for non-personalized ads when the player opted
		// out; the banner request repeats the same rule.
		if(PlayerPrefs.GetInt("gdpr") == 1)
		{
			request = new AdRequest.Builder()
				.AddTestDevice("YOUR_TEST_DEVICE_ID_1")
				.AddTestDevice("YOUR_TEST_DEVICE_ID_2")
				.AddExtra("npa", "1")
				.Build();
		}
		else
		{
			request = new AdRequest.Builder()
				.AddTestDevice("YOUR_TEST_DEVICE_ID_1")
				.AddTestDevice("YOUR_TEST_DEVICE_ID_2")
				.Build();
		}
		//Load Ad
		pageAd.LoadAd(request);
	}		

	//AD FUNCTIONS
	public void HandleOnAdLoaded(object sender, System.EventArgs args)
	{
		Debug.Log("Ad loaded: " + args.ToString());
	}

	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("Ad failed: " + args.Message);
	}

	public void HandleOnAdOpening(object sender, System.EventArgs args)
	{

	}

	public void HandleOnAdClosed(object sender, System.EventArgs args)
	{
		// Resets the game first, then replaces the used interstitial so the next Click_ShowAd
		// finds a fresh one loading.
		_gameCont.Click_Reset();
		pageAd.Destroy();
		LoadPageAd();
	}

	public void HandleOnAdLeavingApplication(object sender, System.EventArgs args)
	{

	}

	private void LoadBannerAd()
	{
		if(PlayerPrefs.GetInt("gdpr") == 1)
		{
			bannerRequest = new AdRequest.Builder()
				.AddTestDevice("YOUR_TEST_DEVICE_ID_1")
				.AddTestDevice("YOUR_TEST_DEVICE_ID_2")
				.AddExtra("npa", "1")
				.Build();
		}
		else
		{
			bannerRequest = new AdRequest.Builder()
				.AddTestDevice("YOUR_TEST_DEVICE_ID_1")
				.AddTestDevice("YOUR_TEST_DEVICE_ID_2")
				.Build();
		}

		// The banner is placed at the bottom and hidden right after loading; MoveGameGUI shows it
		// when the game GUI moves in.
		bannerAd = new BannerView(bannerUnitId, AdSize.Banner, AdPosition.Bottom);
		//Load Ad
		bannerAd.LoadAd(bannerRequest);
		ToggleBanner(true);
	}

	//Banner functions
	public void ToggleBanner(bool isHide)
	{
		// isHide true hides the banner; callers pass false to show it.
		if(isHide)
		{
			bannerAd.Hide();
		}
		else
		{
			bannerAd.Show();
		}
	}
}
