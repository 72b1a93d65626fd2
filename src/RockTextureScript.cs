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
		float scaleY = this.transform.localScale.y / 4;
		float scaleZ = this.transform.localScale.z / 4;
	
		Transform _f = this.transform.GetChild(0);
		Transform _3 = this.transform.GetChild(1);

		Transform _000 = this.transform.GetChild(2);
		Transform _010 = this.transform.GetChild(3);
		Transform _100 = this.transform.GetChild(4);
		Transform _110 = this.transform.GetChild(5);

		float sizeX = _f.renderer.bounds.size.x / this.transform.collider.bounds.size.x;
		float sizeY = _f.renderer.bounds.size.y / this.transform.collider.bounds.size.y;
		float sizeZ = _100.renderer.bounds.size.z / this.transform.collider.bounds.size.z;

		_100.renderer.material.SetTextureScale("_MainTex",new Vector2(scaleX, scaleZ));
		_110.renderer.material.SetTextureScale("_MainTex",new Vector2(scaleX, scaleZ));
		_100.renderer.material.mainTexture = _topTexture;
		_110.renderer.material.mainTexture = _topTexture;
		//apply to the sides
		_010.renderer.material.SetTextureScale("_MainTex",new Vector2(scaleZ, scaleY));
		_000.renderer.material.SetTextureScale("_MainTex",new Vector2(scaleZ, scaleY));
		_010.renderer.material.mainTexture = _sideTexture;
		_000.renderer.material.mainTexture = _sideTexture;
		
		//apply to the front and back
		_f.renderer.material.SetTextureScale("_MainTex", new Vector2(scaleX, scaleY));
		_3.renderer.material.SetTextureScale("_MainTex",new Vector2(scaleX, scaleY));
		_f.renderer.material.mainTexture = _frontTexture;
		_3.renderer.material.mainTexture = _frontTexture;

				
		//set the correct collider size
		this.GetComponent<BoxCollider>().size = new Vector3(sizeX, sizeY, sizeZ);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
