using UnityEngine;
using UnityEngine.UI;

public class IxteVik : MonoBehaviour
{
    public GameObject bgImage;
    public GameObject logo;
    public GameObject pencile;
    public GameObject text;
    private float timeLeft = 12.0f;
    private float times;
    private bool isLoaded = false;
    // Use this for initialization
    void Start()
    {
        Invoke("OnBackground", 1f);
        Invoke("OnLogo", 2f);
        Invoke("OnPencial", 3f);
        Invoke("OnText", 4f);
    }

    void OnBackground()
    {
        bgImage.SetActive(true);
    }
    void OnLogo()
    {
        logo.SetActive(true);
    }
    void OnPencial()
    {
        pencile.SetActive(true);
    }
    void OnText()
    {
        text.SetActive(true);
    }
    void Update()
    {
        times += Time.deltaTime;
        if (times >= timeLeft && !isLoaded)
        {
            isLoaded = true;
            Application.LoadLevel("HomeDlg");
        }
        
    }
}
