using UnityEngine;

public class Color_FX : MonoBehaviour {

	GameObject gameobj;


	Color defaultColor = new Color();

	public float speed = 1f;
	
	public Color targetColor = Color.red;
	
	
	// Use this for initialization
	void Awake () {
		
		gameobj = gameObject;
		
	}
	
	// Use this for initialization
	void Start () {

		// The material's starting colour is read once and used as one end of the blend.
		defaultColor = gameobj.renderer.material.color;
	}
	
	// Update is called once per frame
	void Update () {
	
		gameobj.renderer.material.color = LerpColor(targetColor, speed);
	
		
		
	}
	
	Color LerpColor(Color targetColor, float speed) 
	{
		// With speed 1, t goes from 0 to 1 in one second and back again in the next.
		float t = Mathf.PingPong(Time.time * speed, 1);

		Color targetCol =  Color.Lerp(defaultColor, targetColor, t);
		
		return targetCol;
	}
}
