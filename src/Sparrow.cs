/*
 * Bridges the game and a native Android app through intents. On start and on a new intent it reads
 * an encrypted string extra, decrypts it with Master's AES key and IV, parses a NativeMessage and
 * dispatches on its event through static callbacks. Outgoing messages are serialized, encrypted
 * and passed to the current activity's SendActionIntent, along with the extra key, action string
 * and a URI built from Master.NATIVE_APP_URL. The same extra key is used in both directions.
 */
using UnityEngine;
using System;

using Newtonsoft.Json;
using com.pakhee.common;

public class Sparrow : MonoBehaviour
{
    public static Action<string> onOpen;
    public static Action<string> onReceiveAccessToken;
    public static Action onUpdateChestKeyDisplay;

    private static string ANDROID_EXTRA_KEY = "scorpio";
    private static string ANDROID_ACTION_STR = "com.galroren.appweb.action.OPEN";

    void Start()
    {
        // An app launched by the native app carries its message in the launch intent.
        AndroidTryCheckOutIntent();
    }

    void OnNewIntent()
    {
        // Rereads through getIntent, so a new intent is seen only once the activity has stored it
        // as its current intent.
        AndroidTryCheckOutIntent();
    }

    private void AndroidTryCheckOutIntent()
    {
        string encryptedContent = string.Empty;
        // There are three outcomes. No extra is logged. An extra that is null or empty is warned
        // about. Non-empty content goes on to decryption.
        if (AndroidCheckOutIntentContent(ANDROID_EXTRA_KEY, ref encryptedContent))
        {
            if (!string.IsNullOrEmpty(encryptedContent))
            {
                CheckOutEncryptedNativeMessage(encryptedContent);
            }
            else
            {
                Console.OutWarning("Oops! accesstoken is empty!?");
            }
        }
        else
        {
            Console.Out("No intent detected.");
        }
    }

    private void CheckOutEncryptedNativeMessage(string encryptedContent)
    {
        CryptLib cryptLib = new CryptLib();
        string decrypted = string.Empty;

        // A decryption failure logs the error and the raw content, then ends handling with nothing
        // dispatched.
        try
        {
            decrypted = cryptLib.decrypt(encryptedContent, Master.AES_KEY, Master.IV);
        }
        catch (System.Exception e)
        {
            Console.OutError(e.Message);
            Console.OutError("Oops! Decrypt failed for :" + encryptedContent);
            return;
        }

        Console.Out("Got content decrypted.");

        // Only decryption is inside the try, so a JSON parse error here is not caught by this
        // method.
        NativeMessage nativeMsg = JsonConvert.DeserializeObject<NativeMessage>(decrypted);

        switch (nativeMsg.eventType)
        {
            case "open":
                // With no token yet in Master, open forwards the message's token. When a token
                // exists, open only asks for a chest and key display refresh.
                if (!Master.HasAccessToken())
                {
                    // Every dispatch checks its callback and logs a warning when none is
                    // subscribed.
                    if (onOpen != null) { onOpen(nativeMsg.data.accesstoken); }
                    else { Console.OutWarning("Oops! onOpen is null!?"); }
                }
                else
                {
                    if (onUpdateChestKeyDisplay != null) { onUpdateChestKeyDisplay(); }
                    else { Console.OutWarning("Oops! onUpdateChestKeyDisplay is null!?"); }
                }
                break;
            case "sendAccessToken":
                // sendAccessToken forwards the token whether or not Master already holds one.
                if (onReceiveAccessToken != null) { onReceiveAccessToken(nativeMsg.data.accesstoken); }
                else { Console.OutWarning("Oops! onReceiveAccessToken is null!?"); }
                break;
            default:
                // Any event other than open or sendAccessToken is logged as an error and ignored.
                Console.OutError("Oops! Got an undefine event: " + nativeMsg.eventType);
                break;
        }
    }



    private void RuntimeConsoleOut(string str)
    {
        Console.Out(str);
    }




    public static void RequestToken()
    {
        // The enum name becomes the event string, so this sends getAccessToken with this app's
        // URL.
        SendNativeMessageJsonStr(JsonConvert.SerializeObject(new NativeMessage(NativeMessage.EventType.getAccessToken, Master.UNITY_APP_URL)));
    }

    public static void ExitToNative()
    {
        // Sends an open event carrying this app's URL.
        SendNativeMessageJsonStr(JsonConvert.SerializeObject(new NativeMessage(NativeMessage.EventType.open, Master.UNITY_APP_URL)));
    }

    public static bool IsNativeAppInstalled()
    {
        // Reaches the current activity through UnityPlayer's static currentActivity field, as the
        // other Android calls here do.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject launchIntent = null;
        try
        {
            // An exception from this call is logged and leaves launchIntent null, which counts as
            // not installed.
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", Master.ANDROID_NATIVE_PACKAGE_NAME);
        }
        catch (System.Exception e)
        {
            Debug.Log("exception" + e.Message);
        }

        // The app counts as installed only when the package manager returns a launch intent for
        // Master.ANDROID_NATIVE_PACKAGE_NAME.
        if (launchIntent == null)
        {
            return false;
        }

        return true;
    }

    public static bool AndroidCheckOutIntentContent(string extraKey, ref string intentContent)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject intent = currentActivity.Call<AndroidJavaObject>("getIntent");
        // Returns true only when the current intent has the extra. intentContent is then set to
        // its string value, which may be null or empty, and is left untouched otherwise.
        bool has_action = intent.Call<bool>("hasExtra", extraKey);
        if (has_action)
        {
            string encryptedContent = intent.Call<AndroidJavaObject>("getExtras").Call<string>("getString", extraKey);
            intentContent = encryptedContent;
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void SendNativeMessageJsonStr(string jsonStr)
    {
        Console.Out("Sending Native Message: " + jsonStr);
        CryptLib cryptLib = new CryptLib();
        // Messages are always encrypted on this path, unlike Poster's switchable encryption.
        string encryptedContent = cryptLib.encrypt(jsonStr, Master.AES_KEY, Master.IV);

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // SendActionIntent is called by name on the activity with the extra key, encrypted
        // content, action and URI in that order, so the activity must define a method matching
        // that signature.
        currentActivity.Call("SendActionIntent", new object[] { ANDROID_EXTRA_KEY, encryptedContent, ANDROID_ACTION_STR, AndroidUri() });
    }

    private static string AndroidUri()
    {
        return "app://" + Master.NATIVE_APP_URL + "/";
    }
}
