/*
 * Runs a timed splash: Start schedules four Invoke calls that reveal the background, logo, pencil
 * and text one second apart. Update then counts frame time and loads the HomeDlg scene once 12
 * seconds have passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class IxteVik : MonoBehaviour
{
    public GameObject bgImage;
    public GameObject logo;
    public GameObject pencile;
    public GameObject text;
    private float splashDuration = 12.0f;
    private float elapsed;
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
        elapsed += Time.deltaTime;
        if (elapsed >= splashDuration && !isLoaded)
        {
            // Setting isLoaded first keeps later frames from requesting the scene load again.
            isLoaded = true;
            Application.LoadLevel("HomeDlg");
        }
        
    }
}
