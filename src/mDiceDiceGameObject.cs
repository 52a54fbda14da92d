using UnityEngine;

/// <summary>
/// Weighted picker whose items are mDiceGameObject components.
/// </summary>
public class mDiceDiceGameObject : mDice<mDiceGameObject>
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
