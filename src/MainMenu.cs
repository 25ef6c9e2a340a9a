/*
 * Drives the home and settings menus. Start plays the menu animation, loads the saved number and
 * time settings, and reads the purchase flags "Purchsed" and "Purchsed123", where 11 means
 * unlocked. If either flag is set it marks ads as off; otherwise it shows one interstitial when
 * the "go" pref is 1. Buttons (OnButtonClick) and taps on named 2D colliders (Update) store an
 * operator in Plus.strOperator before loading PlusDlg, or open other scenes and store pages. OnGUI
 * re-applies the purchase state to the settings controls, and shareImageWithText sends an image
 * and text through Android's share sheet.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class MainMenu : MonoBehaviour {

	public static int requireToShowRateApp = 0;
	private RuntimePlatform platform = Application.platform;
	public Texture2D MyImage;
	public UnityEngine.UI.Slider MinSlider;
	public UnityEngine.UI.Slider MaxSlider;
	public UnityEngine.UI.Slider TDSlider;
	public UnityEngine.GameObject UpgradeBtn;
	private int purchsed;
	private int purchsed123;
    static string subject = "Kids Math Free Grade Games";
    static string body = "My kids play this game and learn lots about Maths. Get it on the Playstore as https://play.google.com/store/apps/details?id=com.SumKidsMath.";
    public GameObject text;

	void Start ()
	{
		SetAnimation.instance.MainOptionAnimation ();

		MinMaxValueScript.setDefaultSettings ();
		purchsed = PlayerPrefs.GetInt ("Purchsed",0);
		enabledSettings ();
        purchsed123 = PlayerPrefs.GetInt("Purchsed123", 0);
        // Either purchase flag at 11 sets "ShowAddsFalse" to 11, which showAds checks before
        // showing ads.
        if ( purchsed == 11 || purchsed123 == 11){
			PlayerPrefs.SetInt("ShowAddsFalse",11);
		}
        if (Ad_Manager._instance != null)
        {
            if (purchsed != 11 && purchsed123 != 11)
            {
                // "go" works as a one-shot request: it is cleared right after the interstitial is
                // shown, so the ad appears once per request.
                if (PlayerPrefs.GetInt("go", 0) == 1)
                {
                    Ad_Manager._instance.Show_Interstial();
                    PlayerPrefs.SetInt("go", 0);
                }
            }
        }
    }

	public void OnButtonClick(int btnNum)
	{
		// The button index picks the action: 0 to 3 set the operator for PlusDlg, 4 shows ads then
		// opens Settings, 5 and 7 return home, and 6 does nothing.
		switch (btnNum) {
			case 0:
				Plus.strOperator = "+";
				Application.LoadLevel ("PlusDlg");
				break;
			case 1:
				Plus.strOperator = "-";
				Application.LoadLevel ("PlusDlg");
				break;
			case 2:
				Plus.strOperator = "*";
				Application.LoadLevel ("PlusDlg");
				break;
			case 3:
				Plus.strOperator = "/";
				Application.LoadLevel ("PlusDlg");
				break;
			case 4:
				showAds ();
				Application.LoadLevel ("Settings");
                break;
			case 5:
				Application.LoadLevel ("HomeDlg");
				break;
			case 6:
				break;
			case 7:
				Application.LoadLevel ("HomeDlg");
				break;
		}
	}

	void Update(){
		// In the Windows editor the left mouse click stands in for touch, and elsewhere only the
		// first touch in its Began phase counts. Each else-if calls checkTouch again, so every
		// comparison repeats the raycast. In the touch branch, Menu and Settings call showAds
		// first, while the editor branch does not.
		if (platform == RuntimePlatform.WindowsEditor) {
			if (Input.GetMouseButtonDown (0)) {
				if (checkTouch (Input.mousePosition) == "PlusUp") {
					Plus.strOperator = "+";
					Application.LoadLevel ("PlusDlg");
				} else if (checkTouch (Input.mousePosition) == "MinusUp") {
					Plus.strOperator = "-";
					Application.LoadLevel ("PlusDlg");
				} else if (checkTouch (Input.mousePosition) == "MulUp") {
					Plus.strOperator = "*";
					Application.LoadLevel ("PlusDlg");
				} else if (checkTouch (Input.mousePosition) == "DivUp") {
					Plus.strOperator = "/";
					Application.LoadLevel ("PlusDlg");
				} else if (checkTouch (Input.mousePosition) == "Menu") {
					Application.LoadLevel ("HomeDlg");
				} else if (checkTouch (Input.mousePosition) == "MoreGames") {
					Application.OpenURL ("http://play.google.com/store/apps/dev?id=0000000000000000000");
				}else if (checkTouch (Input.mousePosition) == "ShareIcon") {
                    shareImageWithText();
				}else if (checkTouch (Input.mousePosition) == "Settings") {
					Application.LoadLevel ("Settings");
				} else if (checkTouch (Input.mousePosition) == "RateApp") {
					Application.OpenURL ("https://play.google.com/store/apps/details?id=com.SumKidsMath");
				} else if (checkTouch (Input.mousePosition) == "RateButton") {
					Application.OpenURL ("https://play.google.com/store/apps/details?id=com.SumKidsMath");
				}
			}
		} else {
			if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) {
				if (checkTouch (Input.GetTouch (0).position) == "PlusUp") {
					Plus.strOperator = "+";
					Application.LoadLevel ("PlusDlg");
				} else if (checkTouch (Input.GetTouch (0).position) == "MinusUp") {
					Plus.strOperator = "-";
					Application.LoadLevel ("PlusDlg");
				} else if (checkTouch (Input.GetTouch (0).position) == "MulUp") {
					Plus.strOperator = "*";
					Application.LoadLevel ("PlusDlg");
				} else if (checkTouch (Input.GetTouch (0).position) == "DivUp") {
					Plus.strOperator = "/";
					Application.LoadLevel ("PlusDlg");
				} else if (checkTouch (Input.GetTouch (0).position) == "Menu") {
					showAds ();
					Application.LoadLevel ("HomeDlg");
				} else if (checkTouch (Input.GetTouch (0).position) == "MoreGames") {
					Application.OpenURL ("http://play.google.com/store/apps/dev?id=0000000000000000000");
				}else if (checkTouch (Input.GetTouch (0).position) == "ShareIcon") {
                        shareImageWithText();
				}else if (checkTouch (Input.GetTouch (0).position) == "Settings") {
					showAds ();
					Application.LoadLevel ("Settings");
				} else if (checkTouch (Input.GetTouch (0).position) == "RateApp") {
					Application.OpenURL ("https://play.google.com/store/apps/details?id=com.SumKidsMath");
				} else if (checkTouch (Input.mousePosition) == "RateButton") {
					Application.OpenURL ("https://play.google.com/store/apps/details?id=com.SumKidsMath");
				}
			}
		}
	}

	void OnGUI(){
		enabledSettings ();
	}

	private string checkTouch(Vector3 pos)
	{
		// Converts the screen point to world space through the main camera and tests 2D colliders
		// at that point. It returns the hit object's name, or an empty string when nothing is hit,
		// which matches none of the branches.
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		Vector2 touchPos = new Vector2(wp.x, wp.y);
		Collider2D hit = Physics2D.OverlapPoint(touchPos);
		if(hit)
		{
			return hit.transform.gameObject.name;
		}
		return string.Empty;
	}
	
	private void enabledSettings(){
		// Re-reading the prefs on every call lets a purchase saved by IAP_Manager during this
		// scene show up on the next OnGUI pass.
		purchsed = PlayerPrefs.GetInt("Purchsed",0);
		purchsed123 = PlayerPrefs.GetInt("Purchsed123",0);
		if (UpgradeBtn != null) {
			if (purchsed == 11 || purchsed123 == 11) {
				UpgradeBtn.SetActive (false);
			}
		}
		// Sliders and text are toggled only when all four control references are set, and text is
		// then used without a null check, so it must also be assigned.
		if (MinSlider != null && MaxSlider != null && TDSlider != null && UpgradeBtn != null) {
			if (purchsed == 11 || purchsed123 == 11) {
				MinSlider.enabled = true;
				MaxSlider.enabled = true;
				UpgradeBtn.SetActive (false);
                text.SetActive(false);
            } else {
				MinSlider.enabled = false;
				MaxSlider.enabled = false;
                text.SetActive(true);
            }
		}
	}

	void showAds(){
		// Ads are skipped once a purchase has set "ShowAddsFalse" to 11.
		if (PlayerPrefs.GetInt("ShowAddsFalse", 0) != 11) {
			solvatiaAdsSDK.ShowAds();
		}
	}

    public void shareImageWithText()
    {
        // EncodeToPNG needs MyImage to be a readable texture, and each share overwrites the same
        // file in persistentDataPath.
        byte[] fileBytes = MyImage.EncodeToPNG();
        string filePath = Application.persistentDataPath + "/MyImage.png";
        File.WriteAllBytes(filePath, fileBytes);

        var intentClass = new AndroidJavaClass("android.content.Intent");
        var intent = new AndroidJavaObject("android.content.Intent");

        intent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intent.Call<AndroidJavaObject>("setType", "image/*");
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), subject);
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);

        var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        // A content URI from the app's FileProvider: Android 7 and later refuse a file:// URI.
        var fileProvider = new AndroidJavaClass("androidx.core.content.FileProvider");
        var fileObject = new AndroidJavaObject("java.io.File", filePath);
        // The authority is the app identifier plus ".fileprovider", and it must match a
        // FileProvider declared in the Android manifest.
        var uriObject = fileProvider.CallStatic<AndroidJavaObject>("getUriForFile", currentActivity, Application.identifier + ".fileprovider", fileObject);
        bool fileExist = fileObject.Call<bool>("exists");
        Debug.Log("File exist : " + fileExist.ToString());
        if (fileExist)
        {
            // The image stream and its read-permission flag are attached only when the file
            // exists, so otherwise the text is shared alone.
            intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intent.Call<AndroidJavaObject>("addFlags", intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION"));
        }

        currentActivity.Call("startActivity", intent);
    }
}
