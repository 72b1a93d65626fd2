/*
 * Textures a six-sided rock block. The block's scale sets how often each texture repeats, and the
 * collider is resized to match the child face renderers. Children must be ordered front, back,
 * side A, side B, top A, top B.
 */
using UnityEngine;

public class RockTextureScript : MonoBehaviour {

	public Shader _shader;
	public Texture _topTexture;
	public Texture _sideTexture;
	public Texture _frontTexture;

	// Use this for initialization
	void Start () {
		// setting texture scales
		float scaleX = this.transform.localScale.x / 4;
		// One texture repeat per four units: a local scale of (8, 2, 4) gives (2, 0.5, 1).
		float scaleY = this.transform.localScale.y / 4;
		float scaleZ = this.transform.localScale.z / 4;
	
		Transform front = this.transform.GetChild(0);
		Transform back = this.transform.GetChild(1);

		Transform sideA = this.transform.GetChild(2);
		Transform sideB = this.transform.GetChild(3);
		Transform topA = this.transform.GetChild(4);
		Transform topB = this.transform.GetChild(5);

		// Each ratio is measured before any changes. It divides a face's world-space extent by the
		// collider's, so a front face 8 units wide inside a collider 8 wide gives sizeX 1.
		float sizeX = front.renderer.bounds.size.x / this.transform.collider.bounds.size.x;
		float sizeY = front.renderer.bounds.size.y / this.transform.collider.bounds.size.y;
		float sizeZ = topA.renderer.bounds.size.z / this.transform.collider.bounds.size.z;

		// Top faces span X and Z, so with scale (8, 2, 4) they repeat 2 × 1. Reading .material
		// gives each renderer its own material copy.
		topA.renderer.material.SetTextureScale("_MainTex",new Vector2(scaleX, scaleZ));
		topB.renderer.material.SetTextureScale("_MainTex",new Vector2(scaleX, scaleZ));
		topA.renderer.material.mainTexture = _topTexture;
		topB.renderer.material.mainTexture = _topTexture;
		//apply to the sides
		sideB.renderer.material.SetTextureScale("_MainTex",new Vector2(scaleZ, scaleY));
		// Sides span Z and Y: 1 × 0.5 for the example scale.
		sideA.renderer.material.SetTextureScale("_MainTex",new Vector2(scaleZ, scaleY));
		sideB.renderer.material.mainTexture = _sideTexture;
		sideA.renderer.material.mainTexture = _sideTexture;
		
		//apply to the front and back
		front.renderer.material.SetTextureScale("_MainTex", new Vector2(scaleX, scaleY));
		// Front and back span X and Y: 2 × 0.5 for the example scale.
		back.renderer.material.SetTextureScale("_MainTex",new Vector2(scaleX, scaleY));
		front.renderer.material.mainTexture = _frontTexture;
		back.renderer.material.mainTexture = _frontTexture;

				
		//set the correct collider size
		this.GetComponent<BoxCollider>().size = new Vector3(sizeX, sizeY, sizeZ);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
