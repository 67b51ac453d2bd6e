/*
 * Moves and animates the player through a string state shared by the contact callback and Update.
 * Contact steps detect death, the finish and grounded input, while Update handles death, air
 * steering, facing and animation. Death reloads the level and a win loads the menu, each after
 * four seconds.
 */
using UnityEngine;
using System.Collections;

public class go : MonoBehaviour {

	public Vector2 velocity;
	
	public Vector2 onAirVelocity;
	
	public Vector2 jump;
	
	
	/// <summary>
	/// 0 counts contacts at or below the centre as ground, and any other value those at or above
	/// it; facing flips only for 0 and 1.
	/// </summary>
	public int world;
	
	private bool alive = true;
	
	private string state = "stay";
	
	void Start () {
		
	}
	
	IEnumerator Win()
	{
		yield return new WaitForSeconds(4);
		Application.LoadLevel("menu");
	}
	
	void OnCollisionStay2D(Collision2D myCollision)
	{
	 	float f_velocity = 0;
		float force = 0;
		bool grounded = false;
		
		// Press or Spike contact sets death before any other check in this method.
		if(myCollision.gameObject.name == "Press" || myCollision.gameObject.name == "Spike")
		{
			state = "death";
		}
		
		if(state == "death" || state == "dead")
		{
			return;
		}
		
		if(myCollision.gameObject.name == "Finish" && state != "win")
		{
			GameObject.Find("END").transform.position = new Vector3(27, 0, -1);
			state = "win";
			
			StartCoroutine(Win());
		}
		
		if(state == "win")
		{
			return;
		}
			

			if(world == 0)
			{
				foreach(ContactPoint2D contact in myCollision.contacts)
				{
					// Example: with the centre at y 2, a contact at y 1.5 counts as ground in
					// world 0.
					if(contact.point.y <= gameObject.transform.position.y)
					{
						grounded = true;
					}
				}
			}
			else
			{
				foreach(ContactPoint2D contact in myCollision.contacts)
				{
					if(contact.point.y >= gameObject.transform.position.y)
					{
						grounded = true;
					}
				}
			}
		
		if(grounded)
		{
			
			
			if(Input.GetKey(KeyCode.D))
			{
				state = "walk_r";
				f_velocity = velocity.x;
			}
			
			if(Input.GetKey(KeyCode.A))
			{
				state = "walk_l";
				f_velocity = -velocity.x;
				
			}
			
			if(Input.GetKey(KeyCode.Space))
			{
				state = "jump";
				force = jump.y;
			}
														
			// Both axes are overwritten, so a grounded body with no key held stops; state then
			// returns to stay for Update.
			gameObject.rigidbody2D.velocity = new Vector2(f_velocity, force);
			
			f_velocity = 0;
			force = 0;
			
			state = "stay";
		}
		
	}
	
	IEnumerator Die()
	{
		yield return new WaitForSeconds(4);
		Application.LoadLevel(Application.loadedLevel);
	}
	
	void Update () 
	{
		Animator anim = (Animator)gameObject.GetComponent("Animator");
		
		if(state == "death")
		{
			// Switching to dead makes this branch, the animation start and the reload coroutine
			// run only once.
			state = "dead";
			
			Debug.Log ("death");
				
			anim.Play("death");
		
			StartCoroutine(Die());
			
			return;
		}
		
		if(state == "dead" || state == "win")
		{
			return;
		}

		
		float f_velocity;
		
		float yvel;
		
		// In the air, vertical speed is kept and horizontal speed becomes onAirVelocity, or zero
		// when neither key is held.
		if(state == "jump")
		{	
			f_velocity = 0;
			yvel = gameObject.rigidbody2D.velocity.y;
			if(Input.GetKey(KeyCode.D))
			{
				state = "walk_r";
				f_velocity = onAirVelocity.x;
			}
				
			if(Input.GetKey(KeyCode.A))
			{
				state = "walk_l";
				f_velocity = -onAirVelocity.x;
			}

			gameObject.rigidbody2D.velocity = new Vector2(f_velocity, yvel);
		}
		
		if(Input.GetKey(KeyCode.Space))
		{
			state = "jump";
			anim.Play("jump");
						
		}
		
		else if (Input.GetKey(KeyCode.D))
		{				
			Vector3 scale = gameObject.transform.localScale;
			
			// In world 0 moving right wants a positive x scale, in world 1 a negative one; the A
			// branch mirrors this.
			if(scale.x < 0 && world == 0)
			{
				scale.x *= -1;
				gameObject.transform.localScale = scale;				
			}
			
			 if(scale.x > 0 && world == 1)
			{
				scale.x *= -1;
				gameObject.transform.localScale = scale;				
			}
			
			
			if(state != "jump")
			{
			anim.Play("walk");
				
			state = "walk_r";
			}
		}

		else if (Input.GetKey(KeyCode.A))
		{
			
			Vector3 scale = gameObject.transform.localScale;
			
			if(scale.x > 0 && world == 0)
			{
				scale.x *= -1;
				gameObject.transform.localScale = scale;				
			}
			
			if(scale.x < 0 && world == 1)
			{
				scale.x *= -1;
				gameObject.transform.localScale = scale;				
			}
			
			
			if(state != "jump")
			{
			anim.Play("walk");
			state = "walk_l";
			}
		}
		
		else
		{
			anim.Play("stay");
		}
	}		
	
}
