/*
 * Data shapes for the native-message bridge and the server API, written and read with
 * Newtonsoft.Json. Requests wrap a PostData subclass in a PostStruct envelope. Replies carry a
 * string code and a typed data object.
 */
using System.Collections.Generic;

public class NativeMessage
{
    public enum EventType {open, getAccessToken};

	/// <summary>
	/// The JSON key is "event", mapped onto eventType.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("event")]
	public string eventType = string.Empty;
    /// <summary>
    /// Only the access token is carried in incoming messages.
    /// </summary>
    public Data data;

    public string url = string.Empty;

    public NativeMessage() { }

    public NativeMessage(EventType eventTypeInput, string urlInput)
    {
        // Stores the enum name, so EventType.getAccessToken becomes "getAccessToken".
        eventType = eventTypeInput.ToString();
        url = urlInput;
    }

    public class Data
    {
        public string accesstoken = string.Empty;
    }
}

public class ReceiveAddChestKeys
{
    /// <summary>
    /// Only the code is read from this reply.
    /// </summary>
    public string code = string.Empty;
}

public class ReceiveGameParam
{
    public class Data
    {
        /// <summary>
        /// Each value keeps its default of 1 when the reply omits that field.
        /// </summary>
        public int GameStarCatcher = 1;

        public int GameDollGrabbing = 1;

        public int GameCardMemory = 1;

        public int GameParkour = 1;

        public int GameBirdHunt = 1;

        public int GameTableHocky = 1;

        public int GamePushCoin = 1;
    }

    public Data data;
    public string code = string.Empty;

    /// <summary>
    /// Reads data, so this needs a reply that included data. Keys are the field names.
    /// </summary>
    public Dictionary<string, int> ToDictionary()
    {
        Dictionary<string, int> paramDic = new Dictionary<string, int>();
        paramDic.Add("GameStarCatcher", data.GameStarCatcher);
        paramDic.Add("GameDollGrabbing", data.GameDollGrabbing);
        paramDic.Add("GameCardMemory", data.GameCardMemory);
        paramDic.Add("GameParkour", data.GameParkour);
        paramDic.Add("GameBirdHunt", data.GameBirdHunt);
        paramDic.Add("GameTableHocky", data.GameTableHocky);
        paramDic.Add("GamePushCoin", data.GamePushCoin);
        return paramDic;
    }
}

public class ReceiveInquireChestAndKey
{
    public class Data
    {
        /// <summary>
        /// Poster reports total minus opened as the chest count, along with chest_key.
        /// </summary>
        public int total;
        public int legalized;
        public int notLegalized;
        public int opened;
        public int notOpened;
        public int chest_key;
    }

    public Data data;
    public string code = string.Empty;
}

/// <summary>
/// Empty base so the envelope's data field can hold any request payload. Json.NET writes the
/// runtime subclass's fields, such as addkey and source.
/// </summary>
public class PostData
{

}

public class PostDataAddChestKeys : PostData
{
    public int addkey;
    /// <summary>
    /// Every add-keys request sends source "unity" unless it is changed after construction.
    /// </summary>
    public string source = "unity";

    public PostDataAddChestKeys(int addkeyInput)
    {
        addkey = addkeyInput;
    }
}

public class PostDataGameParam : PostData
{
}

public class PostDataInquireChestAndKey : PostData
{

}

public class PostStruct
{
    public enum Platform {UnityEditor, Android, iOS };

    /// <summary>
    /// The request-specific payload is nested under data, next to the shared envelope fields.
    /// </summary>
    public PostData data;
    public string device = string.Empty;
    public string apikey = string.Empty;
    public string apiver = string.Empty;
    public string accesstoken = string.Empty;

    public PostStruct(Platform platform, string apiKeyInput, string apiVerInput, string accessTokenInput, PostData dataInput)
    {
        // device carries the platform name, for example "Android".
        device = platform.ToString();
        apikey = apiKeyInput;
        apiver = apiVerInput;
        accesstoken = accessTokenInput;
        data = dataInput;
    }
}
