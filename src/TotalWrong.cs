/*
 * Renders the static totalWrongCount as a pair of digit sprites. OnGUI pads the count to two
 * characters, looks up a sprite for each character, and sets the Image components on lblF1 and
 * lblF2. Start sets the count back to zero. Any script can change the public static counter, and
 * this component only draws its current value on each GUI pass.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotalWrong : MonoBehaviour
{
    public GameObject lblF1;
    public GameObject lblF2;
    public Sprite sprite1, sprite2, sprite3, sprite4, sprite5, sprite6, sprite7, sprite8, sprite9, sprite0;
    /// <summary>
    /// Static, so all instances share one value until a Start call zeroes it.
    /// </summary>
    public static int totalWrongCount;
    // Start is called before the first frame update
    void Start()
    {
        totalWrongCount = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI() {
        // A single digit gets a "0" prefix, so 4 shows as "04" and 15 as "15". showDigits reads
        // only the first two characters.
        if(totalWrongCount<10)
        showDigits("0"+totalWrongCount.ToString());
        else
        showDigits(totalWrongCount.ToString());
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
            // Anything outside "0" to "9" is shown with the zero sprite.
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
