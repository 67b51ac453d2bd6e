using UnityEngine;

public class MenuExit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseDown()
	{
		
		// Quit has no effect in the editor, only in a built player.
		Application.Quit();
		
		
	}
}
