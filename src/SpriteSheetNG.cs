/*
 * Each frame applies ofset as the texture offset of the material's Tex property.
 */
using UnityEngine;

public class SpriteSheetNG : MonoBehaviour {
	
	private Renderer _myRenderer;
	
	public Vector2 ofset;
	
	void Start(){
		    _myRenderer = renderer;	
	}
	
	void Update(){
		_myRenderer.material.SetTextureOffset("Tex",ofset);
	}

}
