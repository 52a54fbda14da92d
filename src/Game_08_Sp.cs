/*
 * Spawns a coin, star or key prefab. The two-argument SpObj moves this spawner and picks the type.
 * The no-argument SpObj instantiates that prefab beside SpTransform, in the same parent, and gives
 * it an extra downward push.
 */
using UnityEngine;
public class Game_08_Sp : MonoBehaviour 
{
	public Transform SpTransform;
	public enum SpNames{Coin,Star,Key}
	public SpNames NowSpObjName;
	/// <summary>
	/// For an int-backed enum, GetHashCode returns the value itself (Coin 0, Star 1, Key 2), so
	/// AllSpObj must be in that order.
	/// </summary>
	public GameObject NowSpObj{get{return AllSpObj[NowSpObjName.GetHashCode()];}}
	public GameObject[] AllSpObj;
	public void SpObj(Vector3 v3,SpNames ObjName)
	{
		NowSpObjName = ObjName;
		transform.localPosition = v3;
		SpObj();
	}
    public void SpObj()
    {
        GameObject GO = Instantiate(NowSpObj);
        GO.transform.parent = SpTransform.parent;
        GO.transform.localPosition = SpTransform.localPosition;
        // Every spawnable prefab needs a Rigidbody. The object keeps its existing velocity plus 5
        // units per second downward.
        GO.GetComponent<Rigidbody>().velocity += new Vector3(0,-5,0);
        if (NowSpObjName == SpNames.Coin)
        {
            // Coins created here have their sound turned off.
            GO.GetComponent<Game_08_Coin>().PlaySo = false;
        }
    }
}
