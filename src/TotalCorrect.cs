/*
 * Shows a two-digit counter as two sprite images. On each OnGUI pass it pads the static
 * totalCorrectCount to two characters, maps each character to one of ten digit sprites, and
 * assigns them to the Image components on lblF1 and lblF2. Start resets the count to zero. Because
 * the count is public static, any script can change it, and this component only renders it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotalCorrect : MonoBehaviour
{
    public GameObject lblF1;
    public GameObject lblF2;
    public Sprite sprite1, sprite2, sprite3, sprite4, sprite5, sprite6, sprite7, sprite8, sprite9, sprite0;
    /// <summary>
    /// Being static, the value is shared by all instances and stays as it is until a Start call
    /// resets it.
    /// </summary>
    public static int totalCorrectCount;
    // Start is called before the first frame update
    void Start()
    {
        totalCorrectCount = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI() {
        // Values below 10 get a leading zero, so 7 becomes "07" while 23 stays "23". Only the
        // first two characters are read.
        if(totalCorrectCount<10)
        showDigits("0"+totalCorrectCount.ToString());
        else
        showDigits(totalCorrectCount.ToString());
    }

    private void showDigits(string value) {
        string F1 = value.Substring(0, 1);
        string F2 = value.Substring(1, 1);
        setSprite(getStringSprite(F1), getStringSprite(F2));
    }

    private Sprite getStringSprite(string value) {
        Sprite returnValue;
        switch (value) {
            case "0":
                returnValue = sprite0;
                break;
            case "1":
                returnValue = sprite1;
                break;
            case "2":
                returnValue = sprite2;
                break;
            case "3":
                returnValue = sprite3;
                break;
            case "4":
                returnValue = sprite4;
                break;
            case "5":
                returnValue = sprite5;
                break;
            case "6":
                returnValue = sprite6;
                break;
            case "7":
                returnValue = sprite7;
                break;
            case "8":
                returnValue = sprite8;
                break;
            case "9":
                returnValue = sprite9;
                break;
            // Any character that is not a digit falls back to the zero sprite.
            default:
                returnValue=sprite0;
                break;
        }
        return returnValue;
    }
    private void setSprite(Sprite F1,Sprite F2) {
        lblF1.GetComponent<Image>().sprite = F1;
        lblF2.GetComponent<Image>().sprite = F2;
    }
}
