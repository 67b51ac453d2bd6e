/*
 * Attaches a spring joint from this object to a touching box when left shift goes down during
 * contact, and destroys it when shift is released.
 */
using UnityEngine;

public class Porter : MonoBehaviour {

	void OnCollisionStay2D(Collision2D myCollision)
	{
		if(myCollision.gameObject.name == "box" && Input.GetKeyDown(KeyCode.LeftShift) && gameObject.GetComponent("SpringJoint2D") == null)
		{
			gameObject.AddComponent<SpringJoint2D>();
			((SpringJoint2D)gameObject.GetComponent("SpringJoint2D")).connectedBody = myCollision.gameObject.rigidbody2D;
		}
	}
	
	void Update () {
	
		if(Input.GetKeyUp(KeyCode.LeftShift))
		{
			Debug.Log("destroy joint");
			Destroy(gameObject.GetComponent("SpringJoint2D"));
		}
	}
}
