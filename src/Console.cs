using UnityEngine;

/// <summary>
/// The project's log, over Debug.
/// </summary>
public static class Console
{
    public static void Out(string str)
    {
        Debug.Log(str);
    }

    public static void OutWarning(string str)
    {
        Debug.LogWarning(str);
    }

    public static void OutError(string str)
    {
        Debug.LogError(str);
    }
}
