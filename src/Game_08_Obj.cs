/*
 * Handles physics contacts for a dropped object. Landing on a "table"-tagged collider makes the
 * object a child of it. Touching a "Did"-tagged collider fires ToDidEvent and destroys the object.
 * Entering the trigger named "EndColl" fires ToEndEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class Game_08_Obj : MonoBehaviour 
{
    public UnityEvent ToDidEvent;
    public UnityEvent ToEndEvent;
    public Collider GCollider;
	void OnCollisionEnter(Collision other) 
	{
		if (other.collider.tag == "table") 
		{
			// Once parented, the object moves along with the table.
			transform.parent = other.transform;
		}
		if(other.collider.tag == "Did")
		{
            ToDidEvent.Invoke();
            // Listeners run before the destroy request, and Unity removes the object at the end of
            // the frame.
            Destroy(gameObject);
		}
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.name=="EndColl")
        {
            ToEndEvent.Invoke();
        }
    }

    public void Test(string Text)
    {
        print(Text);
    }
}
