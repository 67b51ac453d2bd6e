using UnityEngine;

public class MenuStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseDown()
	{
		
		// Loads by scene name, so a scene named level1 must be in the build.
		Application.LoadLevel("level1");
		
		
	}
}
