using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

public class FB_Manager  : MonoBehaviour
{
    void Awake()
    {
       
    }

    //facebook
    #region Facebook
    public void loginTOFb()
    {
        // When the SDK is not yet initialized, initialization runs and InitCallback carries on to
        // the login request. The early return keeps ActivateApp from running before Init finishes.
        // When the SDK is already initialized, InitCallback runs at once: activation, then login.
        if (!FB.IsLoggedIn)
        {
            if (!FB.IsInitialized)
            {
                // Initialize the Facebook SDK
                FB.Init(InitCallback, OnHideUnity);
                Debug.Log("initialize called!");
                return;
            }
            InitCallback();
        }
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
            List<string> permissions = new List<string>();
            permissions.Add("public_profile");
            FB.LogInWithReadPermissions(permissions, AuthCallback);
            Debug.Log("loginPermission called!");
            
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }
    /// <summary>
    /// The SDK calls this while its own view covers the game. Time.timeScale is set to 0 to pause
    /// and back to 1 to resume, so any earlier non-default scale is not restored.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        Debug.Log("OnHideUnity called!");
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }
    private void Start()
    {      
        
    }

    private void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            AccessToken aToken = AccessToken.CurrentAccessToken;
            Debug.Log(aToken.UserId);
            foreach (string perm in aToken.Permissions)
            {
                Debug.Log(perm);
            }
            Debug.Log("AuthCallback called!");
            // After a successful login the share dialog opens at once, so one tap can both log in
            // and share.
            shareonFB();
        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }

    public void shareonFB()
    {
        Debug.Log("FB CALL");
        // When logged out, the login path is started instead of sharing. Sharing resumes from
        // AuthCallback once the login succeeds.
        if (!FB.IsLoggedIn)
        {
            loginTOFb();
            return;
        }

        string APP_URL = string.Empty;

        // Only iPhone builds get the App Store link. Every other platform, the editor included,
        // gets the Play Store link.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            APP_URL = "https://itunes.apple.com/app/com.example.numbersgame/id0000000000";
        }
        else
        {
            APP_URL = "https://play.google.com/store/apps/details?id=com.example.mathgame&hl=en";
        }

        FB.ShareLink(new System.Uri(APP_URL), "", "", null, ShareCallback);
        Debug.Log("shareonFB called!");

    }


    private void ShareCallback(IShareResult result)
    {       
        if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink Error: " + result.Error);
        }
        else if (!string.IsNullOrEmpty(result.PostId))
        {
            // Print post identifier of the shared content
            Debug.Log(result.PostId);
        }
        else
        {
            // Share succeeded without postID
            Debug.Log("ShareLink success!");
            // This preference is written only on a success that carries no post id. A cancel, an
            // error or a result with a post id leaves it unchanged.
            PlayerPrefs.SetString("ProPurchaseFVSL", "SomSuccessPri");
            PlayerPrefs.Save();
        }
    }
    #endregion
}
