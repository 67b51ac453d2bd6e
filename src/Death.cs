using UnityEngine;
using System.Collections;

public class Death : MonoBehaviour {

	private bool dying = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Each frame K is held replays the animation; the reload coroutine starts once.
		if(Input.GetKey(KeyCode.K))
		{
			Animator anim = (Animator)gameObject.GetComponent("Animator");
			anim.Play("death");
			if(!dying)
			{
				dying = true;
				StartCoroutine(Die());
			}
		}
	}
	
	
	IEnumerator Die()
	{
		// The four-second wait lets the death animation play before the level reloads.
		yield return new WaitForSeconds(4);
		Application.LoadLevel(Application.loadedLevel);
	}
}
