using UnityEngine;

public class Press : MonoBehaviour 
{
	
	private Vector3 pos;
	
	public Vector2 force;
	
	public float y;
	
	private int returning;
	
	public bool rot;
	
	// Use this for initialization
	void Start ()
	{
		// The start height is the top limit that ends a drop.
		pos = gameObject.transform.position;
	}
	
	void OnCollisionEnter2D(Collision2D myCollision)
	{
		if(myCollision.gameObject != null)
		{
			returning = 1;
		}
		
		
	}
	// Update is called once per frame
	void Update () 
	{
		// After any contact the press moves at vertical speed y until it is back at or above its
		// start height.
		if(returning == 1)
		{
			gameObject.rigidbody2D.velocity = new Vector2(0, y);
		}
		else
		{
			gameObject.rigidbody2D.AddForce(force);
			gameObject.rigidbody2D.velocity = Vector2.zero;
		}
		
		// Checked after moving, so reaching the start height ends the return.
		if(gameObject.transform.position.y >= pos.y ) returning = 0;
		
	}
}
