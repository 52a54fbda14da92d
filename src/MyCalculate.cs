using UnityEngine;

public static class MyCalculate
{
    /// <summary>
    /// The number as text, padded with zeros to at least length digits; e.g. 7 with length 3 gives "007".
    /// </summary>
    public static string IntString(int n, int length)
    {
        return n.ToString().PadLeft(length, '0');
    }

    /// <summary>
    /// A copy of Obj under Parent, at LocalPosition.
    /// </summary>
    public static GameObject SpObj(GameObject Obj, Transform Parent, Vector3 LocalPosition)
    {
        GameObject go = Object.Instantiate(Obj);
        go.transform.parent = Parent;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = LocalPosition;
        return go;
    }

    /// <summary>
    /// Angle in radians from +y toward To, as Game_06_Peole measures it (x = Sin, y = Cos).
    /// </summary>
    public static float GetR(Vector2 From, Vector2 To)
    {
        Vector2 dir = To - From;
        return Mathf.Atan2(dir.x, dir.y);
    }

    /// <summary>
    /// The unit step for an angle from GetR.
    /// </summary>
    public static Vector2 GetS(float Angle)
    {
        return new Vector2(Mathf.Sin(Angle), Mathf.Cos(Angle));
    }
}
