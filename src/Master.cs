using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The app's start. It sits on the first scene's object beside Poster, Sparrow and Vault, stays
/// across scene loads, and switches scenes through their SceneDirectors.
/// </summary>
public class Master : MonoBehaviour
{
    public const string AES_KEY = "q3Vt8ZkP1wLx6NcR9sHa2JdE5mYb7GfU";
    public const string IV = "T4nW8cXe1RzK6pQa";
    public const string UNITY_APP_URL = "chestgame";
    public const string NATIVE_APP_URL = "appweb";
    public const string ANDROID_NATIVE_PACKAGE_NAME = "com.galroren.appweb";

    private SceneDirector m_director;

    public static bool HasAccessToken()
    {
        return Poster.HasAccessToken();
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        Sparrow.onOpen = OnReceiveAccessToken;
        Sparrow.onReceiveAccessToken = OnReceiveAccessToken;
        Sparrow.onUpdateChestKeyDisplay = UpdateChestKeyDisplay;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void Start()
    {
        // The scene loads on the next frame, after Sparrow has read the launch intent in its Start.
        StartSwitchScene("Lobby");
    }

    void OnReceiveAccessToken(string accessToken)
    {
        Poster.SetAccessToken(accessToken);
        UpdateChestKeyDisplay();
    }

    void UpdateChestKeyDisplay()
    {
        if (m_director != null) m_director.UpdateChestKeyDisplay();
    }

    public void StartSwitchScene(string sceneName)
    {
        if (m_director != null) m_director.CleanUpScene();
        m_director = null;

        SceneManager.LoadScene(sceneName);
    }

    public void StartSwitchScene(string sceneName, ScreenOrientation orientation)
    {
        Screen.orientation = orientation;
        StartSwitchScene(sceneName);
    }

    // Whoever loaded the scene, its director (a menu has none) starts here, after the scene's Awake.
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        SceneDirector director = FindObjectOfType<SceneDirector>();
        if (director == null) return;
        director.onReady = () => { m_director = director; };
        director.StartCoroutine(director.InitialSceneAsync(this));
    }
}
