/*
 * Sends the game's three server requests (chest and key inquiry, adding keys, game parameters) and
 * reports results through static callbacks. Each public static method starts a coroutine on the
 * Poster that last ran Awake. The coroutine wraps a payload in a PostStruct with platform, API
 * key, version and the stored access token, serializes it to JSON, optionally AES-encrypts it, and
 * posts it as form field "data". An empty reply raises onConnectionKaboom. Otherwise the reply is
 * optionally decrypted, deserialized, and its code mapped to a Status.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using com.pakhee.common;

public class Poster : MonoBehaviour
{
    /// <summary>
    /// Server codes map as 200 to Success, 802 to APIOutdated, 102 to TokenExpired, and any other
    /// code to UnknowenError.
    /// </summary>
    public enum Status {Success, APIOutdated, TokenExpired, UnknowenError }

    /// <summary>
    /// Raised by any request whose reply text is empty. The request's own result callback is then
    /// not raised.
    /// </summary>
    public static Action onConnectionKaboom;
    /// <summary>
    /// Arguments are the status, the unopened chest count (total minus opened) and the key count.
    /// Both counts are 0 for every non-success status.
    /// </summary>
    public static Action<Status, int, int> onReceiveInquireChestAndKey;
    public static Action<Status> onReceiveAddChestKeys;
    /// <summary>
    /// The dictionary is null for every non-success status.
    /// </summary>
    public static Action<Status, Dictionary<string, int> > onReceiveGameParam;

    /// <summary>
    /// Request encryption and reply decryption are switched separately, so both ends must agree on
    /// each. Both use Master.AES_KEY and Master.IV.
    /// </summary>
    public bool AESEncrypt = true;
    public bool AESDecrypt = true;

    // Scheme and host of the game's server; the scene may point it elsewhere.
    public string serverAddress = "https://api.chestgame.example";

    /// <summary>
    /// These are defaults that Awake replaces with paths under serverAddress.
    /// </summary>
    private static string API_URL_INQUIRECHESTANDKEY = "https://api.chestgame.example/api/unity/inquireChestAndKey";
    private static string API_URL_ADDCHESTKEYS = "https://api.chestgame.example/api/unity/addChestKeys";
    private static string API_URL_GAMEPARAM = "https://api.chestgame.example/api/unity/UnityGameParame";

    private static string API_KEY = "YOUR_API_KEY";
    private static string API_VER = "0.2.0";
    private static PostStruct.Platform API_PLATFORM = PostStruct.Platform.Android;

    /// <summary>
    /// Set in Awake. The static request methods go through it, so they need a Poster to have awoken
    /// first.
    /// </summary>
    private static Poster instance;
    /// <summary>
    /// Empty until SetAccessToken is called, and sent as-is in every request.
    /// </summary>
    private static string accessToken = string.Empty;

    void Awake()
    {
        instance = this;
        // Each path begins with a slash, so serverAddress is joined without a trailing one.
        API_URL_INQUIRECHESTANDKEY = serverAddress + "/api/unity/inquireChestAndKey";
        API_URL_ADDCHESTKEYS = serverAddress + "/api/unity/addChestKeys";
        API_URL_GAMEPARAM = serverAddress + "/api/unity/UnityGameParame";
        API_PLATFORM = PostStruct.Platform.Android;
    }

    public static void SetAccessToken(string accessTokenInput)
    {
        accessToken = accessTokenInput;
    }

    public static bool HasAccessToken()
    {
        // Null and empty both count as no token.
        return !string.IsNullOrEmpty(accessToken);
    }

    public static void InquireChestAndKey()
    {
        // A static method cannot start a coroutine itself, so the instance runs it. The coroutine
        // stops if that object is disabled or destroyed.
        instance.StartCoroutine(instance._InquireChestAndKey());
    }

    private IEnumerator _InquireChestAndKey()
    {
        // The empty payload class still serializes as an empty object under data.
        PostStruct postStruct = new PostStruct(API_PLATFORM, API_KEY, API_VER, accessToken, new PostDataInquireChestAndKey());
        string dataStr = string.Empty;
        if (AESEncrypt)
        {
            string jsonStr = JsonConvert.SerializeObject(postStruct);
            CryptLib cryptLib = new CryptLib();
            // The encrypted string, not the JSON, becomes the form value when AESEncrypt is on.
            dataStr = cryptLib.encrypt(jsonStr, Master.AES_KEY, Master.IV);
        }
        else
        {
            dataStr = JsonConvert.SerializeObject(postStruct);
        }

        WWWForm form = new WWWForm();
        form.AddField("data", dataStr);

        // A WWW built with a form sends a POST.
        WWW www = new WWW(API_URL_INQUIRECHESTANDKEY, form);

        // Yielding the WWW resumes this coroutine once the request has completed.
        yield return www;

        // Empty text is the only connection check made, and it ends the coroutine before any
        // decryption.
        if (string.IsNullOrEmpty(www.text))
        {
            Console.OutWarning("Oops! Connection problem!");
            if (onConnectionKaboom != null) { onConnectionKaboom(); }
            yield break;
        }

        string resultStr = string.Empty;
        if (AESDecrypt)
        {
            CryptLib cryptLib = new CryptLib();
            resultStr = cryptLib.decrypt(www.text, Master.AES_KEY, Master.IV);
        }
        else
        {
            resultStr = www.text;
        }

        ReceiveInquireChestAndKey result = JsonConvert.DeserializeObject<ReceiveInquireChestAndKey>(resultStr);
        // If deserialization yields null, no callback is raised at all.
        if (result != null)
        {
            switch(result.code)
            {
                case "200":
                    Console.Out("[InquireChestAndKey] Chest: " + result.data.total + " | key: " + result.data.chest_key);
                    // The log shows raw total, while the callback gets total minus opened. For
                    // example, total 5, opened 2 and chest_key 3 reports 3 chests and 3 keys.
                    if (onReceiveInquireChestAndKey != null) { onReceiveInquireChestAndKey(Status.Success, result.data.total - result.data.opened, result.data.chest_key); }
                    break;
                case "802":
                    Console.OutWarning("[InquireChestAndKey] API Version Unmatch with server.");
                    if (onReceiveInquireChestAndKey != null) { onReceiveInquireChestAndKey(Status.APIOutdated, 0, 0); }
                    break;
                case "102":
                    Console.OutWarning("[InquireChestAndKey] Access token expire.");
                    if (onReceiveInquireChestAndKey != null) { onReceiveInquireChestAndKey(Status.TokenExpired, 0, 0); }
                    break;
                default:
                    Console.OutError("[InquireChestAndKey] Unknowen error...");
                    if (onReceiveInquireChestAndKey != null) { onReceiveInquireChestAndKey(Status.UnknowenError, 0, 0); }
                    break;
            }
        }
    }

    public static void AddChestKeys(int addkey)
    {
        instance.StartCoroutine(instance._AddChestKeys(addkey));
    }

    /// <summary>
    /// Same flow as _InquireChestAndKey, differing only in payload, URL and callback.
    /// </summary>
    private IEnumerator _AddChestKeys(int addkey)
    {
        // addkey travels inside data together with the payload's source field.
        PostStruct postStruct = new PostStruct(API_PLATFORM, API_KEY, API_VER, accessToken, new PostDataAddChestKeys(addkey));
        string dataStr = string.Empty;
        if (AESEncrypt)
        {
            string jsonStr = JsonConvert.SerializeObject(postStruct);
            CryptLib cryptLib = new CryptLib();
            dataStr = cryptLib.encrypt(jsonStr, Master.AES_KEY, Master.IV);
        }
        else
        {
            dataStr = JsonConvert.SerializeObject(postStruct);
        }

        WWWForm form = new WWWForm();
        form.AddField("data", dataStr);

        WWW www = new WWW(API_URL_ADDCHESTKEYS, form);

        yield return www;

        if (string.IsNullOrEmpty(www.text))
        {
            Console.OutWarning("Oops! Connection problem!");
            if (onConnectionKaboom != null) { onConnectionKaboom(); }
            yield break;
        }

        string resultStr = string.Empty;
        if (AESDecrypt)
        {
            CryptLib cryptLib = new CryptLib();
            resultStr = cryptLib.decrypt(www.text, Master.AES_KEY, Master.IV);
        }
        else
        {
            resultStr = www.text;
        }

        ReceiveAddChestKeys result = JsonConvert.DeserializeObject<ReceiveAddChestKeys>(resultStr);
        if (result != null)
        {
            switch (result.code)
            {
                case "200":
                    Console.Out("[AddChestKeys] Success.");
                    if (onReceiveAddChestKeys != null) { onReceiveAddChestKeys(Status.Success); }
                    break;
                case "802":
                    Console.OutWarning("[AddChestKeys] API Version Unmatch with server.");
                    if (onReceiveAddChestKeys != null) { onReceiveAddChestKeys(Status.APIOutdated); }
                    break;
                case "102":
                    Console.OutWarning("[AddChestKeys] Access token expire.");
                    if (onReceiveAddChestKeys != null) { onReceiveAddChestKeys(Status.TokenExpired); }
                    break;
                default:
                    Console.OutError("[AddChestKeys] Unknowen error...");
                    if (onReceiveAddChestKeys != null) { onReceiveAddChestKeys(Status.UnknowenError); }
                    break;
            }
        }
    }


    public static void GameParam()
    {
        instance.StartCoroutine(instance._GameParam());
    }

    /// <summary>
    /// Same flow again, with an empty payload and a dictionary result.
    /// </summary>
    private IEnumerator _GameParam()
    {
        PostStruct postStruct = new PostStruct(API_PLATFORM, API_KEY, API_VER, accessToken, new PostDataGameParam());
        string dataStr = string.Empty;
        if (AESEncrypt)
        {
            string jsonStr = JsonConvert.SerializeObject(postStruct);
            CryptLib cryptLib = new CryptLib();
            dataStr = cryptLib.encrypt(jsonStr, Master.AES_KEY, Master.IV);
        }
        else
        {
            dataStr = JsonConvert.SerializeObject(postStruct);
        }

        WWWForm form = new WWWForm();
        form.AddField("data", dataStr);

        WWW www = new WWW(API_URL_GAMEPARAM, form);

        yield return www;

        if (string.IsNullOrEmpty(www.text))
        {
            Console.OutWarning("Oops! Connection problem!");
            if (onConnectionKaboom != null) { onConnectionKaboom(); }
            yield break;
        }

        string resultStr = string.Empty;
        if (AESDecrypt)
        {
            CryptLib cryptLib = new CryptLib();
            resultStr = cryptLib.decrypt(www.text, Master.AES_KEY, Master.IV);
        }
        else
        {
            resultStr = www.text;
        }

        ReceiveGameParam result = JsonConvert.DeserializeObject<ReceiveGameParam>(resultStr);
        if (result != null)
        {
            switch (result.code)
            {
                case "200":
                    Console.Out("[GameParam] Success. GameBirdHunt = " + result.data.GameBirdHunt);
                    // ToDictionary flattens result.data into seven name-keyed entries.
                    if (onReceiveGameParam != null) { onReceiveGameParam(Status.Success, result.ToDictionary()); }
                    break;
                case "802":
                    Console.OutWarning("[GameParam] API Version Unmatch with server.");
                    if (onReceiveGameParam != null) { onReceiveGameParam(Status.APIOutdated, null); }
                    break;
                case "102":
                    Console.OutWarning("[GameParam] Access token expire.");
                    if (onReceiveGameParam != null) { onReceiveGameParam(Status.TokenExpired, null); }
                    break;
                default:
                    Console.OutError("[GameParam] Unknowen error...");
                    if (onReceiveGameParam != null) { onReceiveGameParam(Status.UnknowenError, null); }
                    break;
            }
        }
    }
}
