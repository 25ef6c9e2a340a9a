/*
 * Keeps the settings sliders locked until the player has rated the app: a "Rated" pref of 15
 * unlocks them in Start. Taps on the collider named "Rate" are counted. The third tap opens the
 * store page and stores 15. Counting continues, and a sixth tap resets the count to 0, so the next
 * opening comes on the ninth tap. The sliders are only re-enabled on a later Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class MakeRateAndReview : MonoBehaviour {

	public GameObject displayRateLabel;

	public UnityEngine.UI.Slider MinSlider;
	public UnityEngine.UI.Slider MaxSlider;
	public UnityEngine.UI.Slider TDSlider;
	private int count;
	RuntimePlatform platform = Application.platform;
	void Start () {
		count = 0;
		if (PlayerPrefs.GetInt ("Rated", 0) == 15) {
			displayRateLabel.SetActive (false);
			MinSlider.enabled = true;
			MaxSlider.enabled = true;
			TDSlider.enabled = true;
			return;
		}
		displayRateLabel.SetActive (true);
		MinSlider.enabled = false;
		MaxSlider.enabled = false;
		TDSlider.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (platform == RuntimePlatform.WindowsEditor) {
			if (Input.GetMouseButtonDown (0)) {
				if (checkTouch (Input.mousePosition) == "Rate") {
					count++;
					if (count == 3) {
						Application.OpenURL ("https://play.google.com/store/apps/details?id=com.ixtevik.SumKidsMath");
						PlayerPrefs.SetInt ("Rated", 15);
					} else if (count > 5)
						count = 0;
				} 
			}
		} else {
			if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began && checkTouch (Input.GetTouch (0).position) == "Rate") {
				count++;
				if (count == 3) {
					Application.OpenURL ("market://details?id=com.ixtevik.SumKidsMath");
					PlayerPrefs.SetInt ("Rated", 15);
				} else if (count > 5)
					count = 0;
			}
		}
	}
	
	/// <summary>
	/// Returns the name of the 2D collider under the screen point, or an empty string when there is
	/// none.
	/// </summary>
	private string checkTouch(Vector3 pos)
	{
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		Vector2 touchPos = new Vector2(wp.x, wp.y);
		Collider2D hit = Physics2D.OverlapPoint(touchPos);
		if(hit)
		{
			return hit.transform.gameObject.name;
		}
		return string.Empty;
	}

}
