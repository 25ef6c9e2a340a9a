/*
 * Swaps a scene's UI sprites to match the current operator. Start maps Plus.strOperator to a
 * folder name, then loads each named sprite from Resources into the Image on the matching object.
 */
using UnityEngine;
using UnityEngine.UI;
public class UpdatePlusDGResources : MonoBehaviour
{

    public GameObject Background, Home, Pensil, Square, Title, Number0, Number1, Number2, Number3, Number4, Number5, Number6, Number7, Number8, Number9;
    private string type;
    // Start is called before the first frame update
    void Start()
    {
        // Only "/", "*", "-" and "+" set type. Any other value leaves it null, and the paths then
        // read "Textures//Background" and so on.
        switch (Plus.strOperator)
        {
            case "/":
                type = "Division";
                break;
            case "*":
                type = "Multiplication";
                break;
            case "-":
                type = "Substraction";
                break;
            case "+":
                type = "Addition";
                break;
        }

        setResourceByName(Background, "Background", false);
        setResourceByName(Home, "Home", false);
        setResourceByName(Pensil, "Pensil", false);
        setResourceByName(Square, "Sqaure", false);
        setResourceByName(Title, "Title", false);
        // Digit images come from a Number subfolder, so operator "+" with name "7" loads
        // "Textures/Addition/Number/7".
        setResourceByName(Number0, "0", true);
        setResourceByName(Number1, "1", true);
        setResourceByName(Number2, "2", true);
        setResourceByName(Number3, "3", true);
        setResourceByName(Number4, "4", true);
        setResourceByName(Number5, "5", true);
        setResourceByName(Number6, "6", true);
        setResourceByName(Number7, "7", true);
        setResourceByName(Number8, "8", true);
        setResourceByName(Number9, "9", true);
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void setResourceByName(GameObject displayObject, string name, bool isNumber)
    {
        if (isNumber)
        {
            // Resources.Load returns null when no sprite exists at the path, so a missing asset
            // leaves the Image with no sprite.
            displayObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/" + type + "/Number/" + name);
        }
        else
        {
            displayObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/" + type + "/" + name);
        }
    }
}
