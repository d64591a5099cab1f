/*
 * Scrolls the _BlendTex offset every frame: vertically at speed units per second, resetting to
 * zero once it passes ±1, and horizontally as a ping-pong between 0 and speed with 10-second legs.
 */
using UnityEngine;

public class ElementalCrystal : MonoBehaviour 
{
	GameObject gameobj;
	public float speed = 0.05f;
	
	float offset_x;
	float offset = 0.0f;
		
	private void Awake()
	{
		gameobj = gameObject;
	}
	
	private void Start() 	
	{
	}
	
	private void Update() 
	{
		if( Mathf.Abs( offset ) > 1 )
			offset = 0;
		
		offset -= speed * Time.deltaTime;
		
		offset_x = Mathf.PingPong( Time.time / 10, 1 );
		
		offset_x *= speed;
		
		gameobj.transform.renderer.material.SetTextureOffset( "_BlendTex", new Vector2( offset_x, offset ) );	
	}
}
