/*
 * Builds Android ACTION_SEND intents through the Java bridge to share a fixed subject and text,
 * with or without an image. loadStaticValues prepares one text-only intent and the current
 * activity in static fields, and shareText later fires that intent, so loadStaticValues must run
 * first. shareImageWithText runs as a coroutine and writes MyImage as a PNG to persistent storage.
 * It then builds its own intent, which attaches the file through a content URI when the file
 * exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class ShareApp : MonoBehaviour
{
    private static string subject = "Kids Math Free Grade Games";
    private static string body = "My kids play this game and learn lots about Maths. Get it on the Playstore as https://play.google.com/store/apps/details?id=com.example.numbergame.";

    public Texture2D MyImage;
    private static AndroidJavaObject currentActivity;
    private static AndroidJavaObject intentObject;

    public static void loadStaticValues()
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        intentObject = new AndroidJavaObject("android.content.Intent");
        // Each Intent setter returns the intent itself, so these calls are typed to
        // AndroidJavaObject even though the result is discarded.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
    }
    public static void shareText()
    {
        currentActivity.Call("startActivity", intentObject);
    }

    public IEnumerator shareImageWithText()
    {
        // Encoding waits until the end of the current frame, and the body runs only when the
        // method is started with StartCoroutine.
        yield return new WaitForEndOfFrame();

        byte[] bytes = MyImage.EncodeToPNG();
        // The file name is fixed, so each share overwrites the previous image.
        string destination = Application.persistentDataPath + "/MyImage.png";

        File.WriteAllBytes(destination, bytes);

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        // These locals shadow the static fields, so this path does not depend on loadStaticValues
        // having run.
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "image/*");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        // A content URI from the app's FileProvider (Plugins/Android): Android 7 and later refuse
        // to hand a file:// URI to another app.
        AndroidJavaClass fileProvider = new AndroidJavaClass("androidx.core.content.FileProvider");
        AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", destination);
        // The authority is the app identifier plus ".fileprovider". getUriForFile resolves the
        // file only when this matches the authority declared for the provider.
        AndroidJavaObject uriObject = fileProvider.CallStatic<AndroidJavaObject>("getUriForFile", currentActivity, Application.identifier + ".fileprovider", fileObject);
        bool fileExist = fileObject.Call<bool>("exists");
        Debug.Log("File exist : " + fileExist);
        // The stream, with the right to read it, is attached only if the file exists; otherwise
        // the share carries just the subject and text.
        if (fileExist)
        {
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("addFlags", intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION"));
        }

        currentActivity.Call("startActivity", intentObject);
    }
}
