using UnityEngine;

public class ChangeWorld : MonoBehaviour 
{	
	public float y;
	
	public float ybox;
	
	private bool canSwitch = true;
	
	private bool alive = true;
	
	private bool heldQ = false;
	
	public GameObject oppositeObject;
	
	public int world = 1;
	
	void OnCollisionStay2D(Collision2D myCollision)
	{
		if(alive == false)
		{
			return;
		}
		
		// Swaps to the opposite object placed at this position shifted by y, then deactivates this
		// one. Q counts as released once it is up after being held at or since the last contact
		// step, so a release in a frame with no contact step is not missed.
		if(heldQ && !Input.GetKey(KeyCode.Q) && canSwitch)
		{
			oppositeObject.SetActive(true);
			oppositeObject.transform.position = gameObject.transform.position;
			oppositeObject.transform.Translate(new Vector3(0, y,0));
			gameObject.SetActive(false);
		}
		heldQ = Input.GetKey(KeyCode.Q);
		
		if(myCollision.gameObject.name == "box" && canSwitch)
		{
			// Repeats on every contact step while E is held.
			if(Input.GetKey(KeyCode.E))
			{
				// World 0 moves the box down by ybox and inverts its gravity; world 1 does the
				// reverse. Velocity is cleared so earlier motion does not carry over.
				if(world == 0)
				{
					Vector2 vector = myCollision.gameObject.transform.position;
					vector.y -= ybox;
					myCollision.gameObject.rigidbody2D.gravityScale = -1;
					myCollision.gameObject.rigidbody2D.velocity = Vector2.zero;
					myCollision.gameObject.transform.position = vector;
				}
				else
				{
					Vector2 vector = myCollision.gameObject.transform.position;
					vector.y += ybox;
					myCollision.gameObject.rigidbody2D.gravityScale = 1;
					myCollision.gameObject.rigidbody2D.velocity = Vector2.zero;
					myCollision.gameObject.transform.position = vector;
				}
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKey(KeyCode.Q)) heldQ = true;
	}
	
	
	void OnTriggerEnter2D(Collider2D myCollider){
		if(myCollider.gameObject.tag == "Finish"){
		// Switching and flipping are blocked while inside a Finish trigger; leaving any trigger
		// unblocks them.
		canSwitch = false;
		}
	}
	
	
		void OnTriggerExit2D(Collider2D myCollider){		
			canSwitch = true;
	}

}
