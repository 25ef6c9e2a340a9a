/*
 * Counts down the static timeLeft each frame and loads GameOverDlg once it drops below zero.
 * Before that, OnGUI shows the remaining time as four digit sprites (MM:SS) and plays a warning
 * clip at 3, 2 and 1 seconds. timeLeft is static so MinMaxValueScript can set it before this scene
 * starts.
 */
using UnityEngine;
using UnityEngine.UI;


public class LeftTimer : MonoBehaviour
{
    public GameObject lblLtM1;
    public GameObject lblLtM2;
    public GameObject lblLtS1;
    public GameObject lblLtS2;

    public Sprite sprite1, sprite2, sprite3, sprite4, sprite5, sprite6, sprite7, sprite8, sprite9, sprite0;

    /// <summary>
    /// The starting duration in seconds is written by MinMaxValueScript.setDefaultSettings and
    /// setTimeDurationValue.
    /// </summary>
    public static float timeLeft = 60.0f;
    private bool isTimeLeft;
    private bool thirdAudioPlayed = false;
    private bool secondAudioPlayed = false;
    private bool firstAudioPlayed = false;
    public AudioClip TimeLeft;
    void Start()
    {
        isTimeLeft = false;
    }

    void Update()
    {
        timeLeft -= Time.deltaTime;
        if (timeLeft < 0)
        {
            isTimeLeft = true;
            Application.LoadLevel("GameOverDlg");
        }
    }

    void OnGUI()
    {
        if (isTimeLeft)
            return;

        // Example: 125.4 rounds to 125, which gives minutes 2 and seconds 5 by integer division
        // and remainder, so the strings are "02" and "05".
        int roundedTimeLeft = Mathf.RoundToInt(timeLeft);
        float minutes = roundedTimeLeft / 60;
        float seconds = roundedTimeLeft % 60;

        var minutesVal = minutes.ToString();
        var secondsVal = seconds.ToString();

        // Zero padding keeps both strings at least two characters long, which getLeftTime needs
        // for its Substring calls.
        if (minutes < 10)
            minutesVal = "0" + minutes.ToString();
        if (seconds < 10)
            secondsVal = "0" + Mathf.RoundToInt(seconds).ToString();

        // OnGUI can run several times per frame, so each flag lets its second play once. Setting
        // one flag clears the other two, so the next second can play.
        if ((minutesVal == "00") && (secondsVal == "03") && !thirdAudioPlayed)
        {
            thirdAudioPlayed = true;
            secondAudioPlayed = false;
            firstAudioPlayed = false;
            GetComponent<AudioSource>().PlayOneShot(TimeLeft);
        }
        else if ((minutesVal == "00") && (secondsVal == "02") && !secondAudioPlayed)
        {
            thirdAudioPlayed = false;
            secondAudioPlayed = true;
            firstAudioPlayed = false;
            GetComponent<AudioSource>().PlayOneShot(TimeLeft);
        }
        else if ((minutesVal == "00") && (secondsVal == "01") && !firstAudioPlayed)
        {
            thirdAudioPlayed = false;
            secondAudioPlayed = false;
            firstAudioPlayed = true;
            GetComponent<AudioSource>().PlayOneShot(TimeLeft);
        }
        getLeftTime(minutesVal, secondsVal);

    }

    void getLeftTime(string minuteValue, string secondValue)
    {
        // Splits each two-character string into tens and units digits, e.g. "02" gives "0" and
        // "2".
        var M1 = minuteValue.Substring(0, 1);
        var M2 = minuteValue.Substring(1, 1);
        var S1 = secondValue.Substring(0, 1);
        var S2 = secondValue.Substring(1, 1);

        setSprite(getStringSprite(M1), getStringSprite(M2), getStringSprite(S1), getStringSprite(S2));
    }

    Sprite getStringSprite(string value)
    {
        switch (value)
        {
            case "0":
                return sprite0;
            case "1":
                return sprite1;
            case "2":
                return sprite2;
            case "3":
                return sprite3;
            case "4":
                return sprite4;
            case "5":
                return sprite5;
            case "6":
                return sprite6;
            case "7":
                return sprite7;
            case "8":
                return sprite8;
            case "9":
                return sprite9;
        }
        // Any character that is not a digit falls back to the zero sprite.
        return sprite0;
    }
    void setSprite(Sprite M1, Sprite M2, Sprite S1, Sprite S2)
    {
        lblLtM1.GetComponent<Image>().sprite = M1;
        lblLtM2.GetComponent<Image>().sprite = M2;
        lblLtS1.GetComponent<Image>().sprite = S1;
        lblLtS2.GetComponent<Image>().sprite = S2;
    }
}
