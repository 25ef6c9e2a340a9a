/*
 * Shows a rating popup after a countdown and stops showing it once the player picks rate.
 * LateUpdate counts timeLeft down and calls setActive(true). Update hit-tests taps or editor
 * clicks and, by the touched object's name, closes the popup or saves the rated flag and opens the
 * store page. Every hide restarts a 30-second countdown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RateAppPopup : MonoBehaviour
{
    private string appUrl = @"https://play.google.com/store/apps/details?id=com.SumKidsMath";
    private float timeLeft = 3; //will start after short time
    private bool IsDisplayPopup = false; // default DisplayPopup
    private bool isTimeLeft = false; //default

    private RuntimePlatform platform = Application.platform;
    public GameObject RateUs;
    public GameObject RateButton;
    public GameObject CloseButton;
    private int rated;

    // Use this for initialization
    void Start()
    {
        IsDisplayPopup = false;
        isTimeLeft = false;

        // Start's setActive(false) sets timeLeft to 30, so the first popup appears after 30
        // seconds, not 3.
        rated = PlayerPrefs.GetInt("RatedApp123", 0);
        setActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        // Only mobile touches and Windows editor clicks are read; other platforms get no input
        // here.
        if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    string id = checkTouch(Input.GetTouch(0).position);
                    if (id == "CloseButton")
                    {


                        setActive(false);

                    }
                    else if (id == "RateApp")
                    {
                        // PlayerPrefs persists, so after this setActive(true) skips every later
                        // showing, even after a restart.
                        PlayerPrefs.SetInt("RatedApp123", 12);
                        Application.OpenURL(appUrl);

                        setActive(false);

                    }
                }
            }
        }
        else if (platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetMouseButtonDown(0))
            {
                string id = checkTouch(Input.mousePosition);
                if (id == "CloseButton")
                {

                    setActive(false);

                }
                else if (id == "RateApp")
                {
                    PlayerPrefs.SetInt("RatedApp123", 12);
                    Application.OpenURL(appUrl);

                    setActive(false);

                }
            }
        }
    }

    void LateUpdate()
    {
        if (isTimeLeft == false)
        {
            timeLeft -= Time.deltaTime;
            // Once rated, setActive(true) returns early and isTimeLeft stays true, so the
            // countdown stops for good.
            if (timeLeft < 0)
            {
                isTimeLeft = true; // do not call this function again

                setActive(true);
            }
        }

    }
    string checkTouch(Vector3 pos)
    {

        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);
        // The name of the collider's GameObject at that point picks the action; a miss returns an
        // empty string, which matches neither button.
        Collider2D hit = Physics2D.OverlapPoint(touchPos);
        if (hit)
        {
            return hit.transform.gameObject.name;
        }
        else
            return string.Empty;
    }

    public void setActive(bool active)
    {
        // Re-read on each call, so a rating saved this session blocks the next showing.
        rated = PlayerPrefs.GetInt("RatedApp123", 0);
        if (rated == 12 &&  active)
        {
           
            return;
        }

        RateUs.SetActive(active);
        RateButton.SetActive(active);
        CloseButton.SetActive(active);
        if (!active)
        {
            timeLeft = 30;
            isTimeLeft = false;
        }
    }

}
