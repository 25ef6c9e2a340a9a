/*
 * Binds three settings sliders to saved prefs. Start loads the saved values into the sliders, with
 * defaults of 1, 11 and 60 seconds. Each frame Update copies the slider values into
 * Plus.MinNumber, Plus.MaxNumber and LeftTimer.timeLeft, and saves any value that changed. The
 * cached statics let setDefaultSettings apply the saved values without an instance, as
 * MainMenu.Start does.
 */
using UnityEngine;
using UnityEngine.UI;

public class MinMaxValueScript : MonoBehaviour {

	public Text minValue;
	public Slider sliderMin;

	public Text maxValue;
	public Slider sliderMax;

	public Text timeDurationValue;
	public Slider sliderTimeDuration;

	private static string MinValueKey="MinValueKey";
	private static string MaxValueKey="MaxValueKey";
	private static string TimeDurationKey="TimeDurationKey";

	private static int minVal;
	private static int maxVal;
	private static float timeDurationVal;
	// Use this for initialization
	void Start () {
		minVal = PlayerPrefs.GetInt (MinValueKey, 1);
		maxVal = PlayerPrefs.GetInt (MaxValueKey, 11);
		timeDurationVal = PlayerPrefs.GetFloat (TimeDurationKey, 60f);

		sliderMin.value = minVal;
		sliderMax.value = maxVal;
		// The slider is in minutes while the pref stores seconds, and anything up to 60 s shows as
		// 1: 180 s shows 3, and 30 s shows 1.
		sliderTimeDuration.value = ((timeDurationVal / 60f) <= 1f) ? 1f : (timeDurationVal / 60f);
	}
	
	// Update is called once per frame
	void Update () {
		// setMinValue runs before setMaxValue, so a maximum it pushes up is read in the same
		// frame.
		int minValue = setMinValue ();
		int maxValue = setMaxValue ();
		float timeDurationSeconds = setTimeDurationValue ();

		// Writes happen only when a slider differs from the cache, so prefs are not saved every
		// frame.
		if (minVal != minValue) {
			PlayerPrefs.SetInt(MinValueKey,minValue);
			PlayerPrefs.Save();
			minVal = PlayerPrefs.GetInt (MinValueKey, 1);
		}

		if (maxVal != maxValue) {
			PlayerPrefs.SetInt(MaxValueKey,maxValue);
			PlayerPrefs.Save();
			maxVal = PlayerPrefs.GetInt (MaxValueKey, 10);
		}

		if (timeDurationVal != timeDurationSeconds) {
			PlayerPrefs.SetFloat(TimeDurationKey,timeDurationSeconds);
			PlayerPrefs.Save();
			timeDurationVal = PlayerPrefs.GetFloat (TimeDurationKey, 60f);
		}
	}

	int setMinValue(){
		minValue.text = "Minimum Value : " + sliderMin.value.ToString ();

		// Keeps the maximum at least 10 above the minimum. Example: min 15 and max 20 move the max
		// to 25, within whatever range the slider clamps to.
		if (sliderMax.value - sliderMin.value < 10) {
			sliderMax.value = sliderMin.value + 10;
		}

		Plus.MinNumber = (int)sliderMin.value;
		return (int)sliderMin.value;
	}

	int setMaxValue(){
		maxValue.text = "Maximum Value : " + sliderMax.value.ToString ();
		Plus.MaxNumber = (int)sliderMax.value;
		return (int)sliderMax.value;
	}


	float setTimeDurationValue(){
		timeDurationValue.text = "Time Duration : " + sliderTimeDuration.value.ToString () + " min.";
		// Overwrites the shared countdown every frame while this script runs, converting minutes
		// to seconds (2 gives 120).
		LeftTimer.timeLeft = sliderTimeDuration.value * 60f;
		return sliderTimeDuration.value * 60f;
	}

	public static void setDefaultSettings(){
		minVal = PlayerPrefs.GetInt (MinValueKey, 1);
		maxVal = PlayerPrefs.GetInt (MaxValueKey, 11);
		timeDurationVal = PlayerPrefs.GetFloat (TimeDurationKey, 60f);
		Plus.MinNumber = minVal;
		Plus.MaxNumber = maxVal;
		// Durations up to 60 s become 60, so the countdown starts at one minute or more.
		LeftTimer.timeLeft = (timeDurationVal <= 60f) ? 60f : timeDurationVal;
	}
}
