using UnityEngine;

public class test_uv : MonoBehaviour {
	
	public float x1speed;
	public float y1speed;
	
	Vector2 v1;

	// Use this for initialization
	void Start () {
		v1 = Vector2.zero;
	}
	
	// Update is called once per frame
	void Update () {
	// Each frame adds fixedDeltaTime times the speed. The offset keeps growing, and the texture
	// wrap repeats it.
	v1.x += Time.fixedDeltaTime*x1speed;
	v1.y += Time.fixedDeltaTime*y1speed;
	renderer.materials[0].mainTextureOffset = v1;
	}
}
