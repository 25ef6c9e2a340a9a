/*
 * Shows the round's correct and wrong counts as two-digit sprite numbers, then zeroes both
 * counters. On the first OnGUI pass it pads each count to two characters and maps each character
 * to a digit sprite. It assigns those sprites to the label objects' SpriteRenderers. Start also
 * stores 1 under the PlayerPrefs key "go".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class GameoverScript : MonoBehaviour
{
    public GameObject lblC1;
    public GameObject lblC2;
    public GameObject lblW1;
    public GameObject lblW2;
    public Sprite sprite1;
    public Sprite sprite2;
    public Sprite sprite3;
    public Sprite sprite4;
    public Sprite sprite5;
    public Sprite sprite6;
    public Sprite sprite7;
    public Sprite sprite8;
    public Sprite sprite9;
    public Sprite sprite0;
    bool isSet = false;
    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt("go", 1);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// OnGUI can run several times per frame. isSet makes the counters be read once before they are
    /// reset; otherwise a later pass would redraw them as 00.
    /// </summary>
    void OnGUI()
    {
        if (isSet == false)
        {
            // Example: 7 becomes "07", giving sprite0 then sprite7, while 12 stays "12". Only the
            // first two characters are shown, so 123 displays as 12.
            if (TotalCorrect.totalCorrectCount < 10)
                showDigits(lblC1, lblC2, "0" + TotalCorrect.totalCorrectCount.ToString());
            else
                showDigits(lblC1, lblC2, TotalCorrect.totalCorrectCount.ToString());

            if (TotalWrong.totalWrongCount < 10)
                showDigits(lblW1, lblW2, "0" + TotalWrong.totalWrongCount.ToString());
            else
                showDigits(lblW1, lblW2, TotalWrong.totalWrongCount.ToString());

            isSet = true;
            TotalCorrect.totalCorrectCount =0;
            TotalWrong.totalWrongCount=0;
        }
    }

    void showDigits(GameObject lblF1, GameObject lblF2, string value)
    {
        string F1 = value.Substring(0, 1);
        string F2 = value.Substring(1, 1);

        setSprite(lblF1, lblF2, getStringSprite(F1), getStringSprite(F2));
    }

    Sprite getStringSprite(string value)
    {
        Sprite s;
        switch (value)
        {
            case "0":
                s = sprite0;
                break;
            case "1":
                s = sprite1;
                break;
            case "2":
                s = sprite2;
                break;
            case "3":
                s = sprite3;
                break;
            case "4":
                s = sprite4;
                break;
            case "5":
                s = sprite5;
                break;
            case "6":
                s = sprite6;
                break;
            case "7":
                s = sprite7;
                break;
            case "8":
                s = sprite8;
                break;
            case "9":
                s = sprite9;
                break;
            // Any character that is not a digit shows as sprite0.
            default:
                s = sprite0;
                break;
        }
        return s;
    }

    /// <summary>
    /// Both label objects must have a SpriteRenderer.
    /// </summary>
    void setSprite(GameObject lblF1, GameObject lblF2, Sprite F1, Sprite F2)
    {
        lblF1.GetComponent<SpriteRenderer>().sprite = F1;
        lblF2.GetComponent<SpriteRenderer>().sprite = F2;
    }
}
