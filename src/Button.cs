/*
 * Invokes onPress on each physics step in which an object named box or tagged Player stays in
 * contact with this collider.
 */
using UnityEngine;

public class Button : MonoBehaviour 
{
	public Signal onPress;
	
	public float y;
	
	private Vector3 pos;
	
	private bool flag = true;
	
	void Start () 
	{
		
	}
	
	void OnCollisionEnter2D(Collision2D myCollision)
	{
	}

	void OnCollisionStay2D(Collision2D myCollision)
	{
		if(myCollision.gameObject.name == "box" || myCollision.gameObject.tag == "Player")
		{
			
			// Runs every contact step, so listeners fire repeatedly for as long as the contact
			// lasts.
			onPress.Invoke();
			
			flag = true;
			
		}	
		
	}
	
	void OnCollisionExit2D(Collision2D myCollision)
	{		
		if(myCollision.gameObject.name == "box" || myCollision.gameObject.tag == "Player"){
			flag = false;
		}		
	}
	
	void Update () 
	{
	}
}
