/*
 * Turns digit presses into a two-digit answer. Each press puts that digit's sprite into the first
 * of the two answer slots that still shows the placeholder sprite, and builds the answer text in
 * Plus.QAnsware. Presses reach setAnsware in two ways: through OnNumberClick with an int, or
 * through Update. Update hit-tests the pointer against 2D colliders named N0 to N9 and also plays
 * the pressed key's animator. Once both slots are filled, further presses change nothing until a
 * slot shows lblPRS again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Answare : MonoBehaviour
{
    public GameObject lblA1;
    public GameObject lblA2;
    /// <summary>
    /// Placeholder sprite; a slot counts as empty only while its Image shows exactly this sprite
    /// reference.
    /// </summary>
    public Sprite lblPRS;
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
    public GameObject goN1;
    public GameObject goN2;
    public GameObject goN3;
    public GameObject goN4;
    public GameObject goN5;
    public GameObject goN6;
    public GameObject goN7;
    public GameObject goN8;
    public GameObject goN9;
    public GameObject goN0;
    public AudioClip ButtonPressed;
    /// <summary>
    /// Set by the field initializer when the component is created, so Update chooses mouse or touch
    /// input from that value and never reads it again.
    /// </summary>
    RuntimePlatform platform = Application.platform;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Accepts 0 to 9; any other value matches no case and does nothing. Unlike the Update path,
    /// this plays no key animation.
    /// </summary>
    public void OnNumberClick(int num)
    {
        switch (num)
        {
            case 0:
                setAnsware(sprite0, "0");
                break;
            case 1:
                setAnsware(sprite1, "1");
                break;
            case 2:
                setAnsware(sprite2, "2");
                break;
            case 3:
                setAnsware(sprite3, "3");
                break;
            case 4:
                setAnsware(sprite4, "4");
                break;
            case 5:
                setAnsware(sprite5, "5");
                break;
            case 6:
                setAnsware(sprite6, "6");
                break;
            case 7:
                setAnsware(sprite7, "7");
                break;
            case 8:
                setAnsware(sprite8, "8");
                break;
            case 9:
                setAnsware(sprite9, "9");
                break;
        }
    }
    /// <summary>
    /// The editor reads the left mouse button; every other platform reads only the first touch, and
    /// only in the frame it begins.
    /// </summary>
    void Update()
    {
        if (platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // checkTouch runs again for every else-if with the same position, so a press on N9
                // performs ten overlap tests. A miss returns an empty string, which matches no key
                // and is ignored.
                if (checkTouch(Input.mousePosition) == "N0")
                {
                    goN0.GetComponentInChildren<Animator>().Play(0);
                    setAnsware(sprite0, "0");
                }
                else if (checkTouch(Input.mousePosition) == "N1")
                {
                    goN1.GetComponentInChildren<Animator>().Play(0);
                    setAnsware(sprite1, "1");
                }
                else if (checkTouch(Input.mousePosition) == "N2")
                {
                    goN2.GetComponentInChildren<Animator>().Play(0);
                    setAnsware(sprite2, "2");
                }
                else if (checkTouch(Input.mousePosition) == "N3")
                {
                    goN3.GetComponentInChildren<Animator>().Play(0);
                    setAnsware(sprite3, "3");
                }
                else if (checkTouch(Input.mousePosition) == "N4")
                {
                    goN4.GetComponentInChildren<Animator>().Play(0);
                    setAnsware(sprite4, "4");
                }
                else if (checkTouch(Input.mousePosition) == "N5")
                {
                    goN5.GetComponentInChildren<Animator>().Play(0);
                    setAnsware(sprite5, "5");
                }
                else if (checkTouch(Input.mousePosition) == "N6")
                {
                    goN6.GetComponentInChildren<Animator>().Play(0);
                    setAnsware(sprite6, "6");
                }
                else if (checkTouch(Input.mousePosition) == "N7")
                {
                    goN7.GetComponentInChildren<Animator>().Play(0);
                    setAnsware(sprite7, "7");
                }
                else if (checkTouch(Input.mousePosition) == "N8")
                {
                    goN8.GetComponentInChildren<Animator>().Play(0);
                    setAnsware(sprite8, "8");
                }
                else if (checkTouch(Input.mousePosition) == "N9")
                {
                    goN9.GetComponentInChildren<Animator>().Play(0);
                    setAnsware(sprite9, "9");
                }
            }

        }
        else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            // Only touch index 0 is checked, so a second finger landing while the first is held
            // does nothing.
            if (checkTouch(Input.GetTouch(0).position) == "N0")
            {
                goN0.GetComponentInChildren<Animator>().Play(0);
                setAnsware(sprite0, "0");
            }
            else if (checkTouch(Input.GetTouch(0).position) == "N1")
            {
                goN1.GetComponentInChildren<Animator>().Play(0);
                setAnsware(sprite1, "1");
            }
            else if (checkTouch(Input.GetTouch(0).position) == "N2")
            {
                goN2.GetComponentInChildren<Animator>().Play(0);
                setAnsware(sprite2, "2");
            }
            else if (checkTouch(Input.GetTouch(0).position) == "N3")
            {
                goN3.GetComponentInChildren<Animator>().Play(0);
                setAnsware(sprite3, "3");
            }
            else if (checkTouch(Input.GetTouch(0).position) == "N4")
            {
                goN4.GetComponentInChildren<Animator>().Play(0);
                setAnsware(sprite4, "4");
            }
            else if (checkTouch(Input.GetTouch(0).position) == "N5")
            {
                goN5.GetComponentInChildren<Animator>().Play(0);
                setAnsware(sprite5, "5");
            }
            else if (checkTouch(Input.GetTouch(0).position) == "N6")
            {
                goN6.GetComponentInChildren<Animator>().Play(0);
                setAnsware(sprite6, "6");
            }
            else if (checkTouch(Input.GetTouch(0).position) == "N7")
            {
                goN7.GetComponentInChildren<Animator>().Play(0);
                setAnsware(sprite7, "7");
            }
            else if (checkTouch(Input.GetTouch(0).position) == "N8")
            {
                goN8.GetComponentInChildren<Animator>().Play(0);
                setAnsware(sprite8, "8");
            }
            else if (checkTouch(Input.GetTouch(0).position) == "N9")
            {
                goN9.GetComponentInChildren<Animator>().Play(0);
                setAnsware(sprite9, "9");
            }
        }
    }

    /// <summary>
    /// Converts a screen position to world space with the main camera and drops z. It returns the
    /// name of a 2D collider at that point, or an empty string when there is none. If colliders
    /// overlap, OverlapPoint reports just one of them.
    /// </summary>
    string checkTouch(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);
        Collider2D hit = Physics2D.OverlapPoint(touchPos);
        if (hit)
        {
            return hit.transform.gameObject.name;
        }
        return string.Empty;
    }

    /// <summary>
    /// Example: pressing 4 then 7 turns slot 1 from lblPRS to sprite4 and sets QAnsware to "4".
    /// Slot 2 then takes sprite7 and QAnsware becomes "47". A third press finds neither slot
    /// showing lblPRS and is ignored. Filling slot 1 replaces QAnsware rather than appending, so
    /// earlier text is dropped.
    /// </summary>
    void setAnsware(Sprite ans, string strAns)
    {
        // Both answer objects must carry an Image component, or the sprite reads that follow fail.
        Image slot1 = lblA1.GetComponent<Image>();
        Image slot2 = lblA2.GetComponent<Image>();
        if (slot1.sprite == lblPRS)
        {
            slot1.sprite = ans;
            Plus.QAnsware = strAns;
        }
        else if (slot2.sprite == lblPRS)
        {
            slot2.sprite = ans;
            Plus.QAnsware = Plus.QAnsware + strAns;
        }
    }
}
