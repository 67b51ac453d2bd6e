/*
 * Open, a signal target, sets the body's velocity to 5 upward.
 */
using UnityEngine;

public class Door : MonoBehaviour 
{
	
	
	[Signal]
	void Open()
	{
		gameObject.rigidbody2D.velocity = new Vector2(0,5);
	
	}
	
	[Signal]
	void Close()
	{
		
	}
	
				
}
