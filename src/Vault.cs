/*
 * Holds a running total of earned keys on the Vault that last ran Awake. Static methods add to it,
 * read it and reset it to zero. With no instance, adds and resets do nothing and reads return 0.
 */
using UnityEngine;

public class Vault : MonoBehaviour
{
    private static Vault instance = null;
    private int m_earnedKey;
    void Awake()
    {
        instance = this;
    }

    public static void AddEarnedKey(int amount)
    {
        if (instance != null)
        {
            Debug.Log("AddEarnedKey: " + amount);
            // Negative amounts are not rejected, so they lower the total.
            instance.m_earnedKey += amount;
        }
    }

    public static int EarnedKey()
    {
        if (instance != null)
        {
            return instance.m_earnedKey;
        }

        return 0;
    }

    public static void ConsumeEarnedKey()
    {
        if (instance != null)
        {
            instance.m_earnedKey = 0;
        }
    }
}
