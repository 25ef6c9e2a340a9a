/*
 * Quits on the second Escape press. The first press only arms a static flag, which stays armed
 * afterwards.
 */
using UnityEngine;
public class ExitScript : MonoBehaviour
{
    private static bool isQuitArmed = false;
    void Start()
    {
        
    }

    void Update()
    {
       

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (isQuitArmed)
                    Application.Quit();
                else
                    isQuitArmed = true;
            }
        
    }
}
