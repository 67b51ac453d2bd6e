using UnityEngine;

public class MoveCamera : MonoBehaviour {
	
	public float maxX;
	public float minX;

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		Vector3 pos = GameObject.FindWithTag("Player").transform.position;
		
		// The camera follows the player's x only within [minX, maxX] and keeps its own y and z.
		// Outside that range it stays where it last was.
		if(pos.x >= minX && pos.x <= maxX)
		{
			gameObject.transform.position = new Vector3(pos.x, gameObject.transform.position.y, gameObject.transform.position.z);
		}
	}
}
