/*
 * Animates a ball by scrolling _BlendTex diagonally, with equal x and y offsets ping-ponging
 * between 0 and 1. With the default speed of 0.1, each sweep takes 100 seconds. It also pulses the
 * uniform scale between 1.25 and 2 every two thirds of a second.
 */
using UnityEngine;

public class Elemental_Ball : MonoBehaviour 
{
	Vector2 offset;
	GameObject gameobj;
	public float speed = 0.1f;
	
	Vector3 startPosition = Vector3.zero;
	
	private void Awake()
	{
		gameobj = gameObject;
	}
	
	void Start() 
	{
		startPosition = gameObject.transform.position;
	}
	
	void Update() 
	{
		offset.x = Mathf.PingPong( Time.time * ( speed / 10 ), 1 );
		offset.y = offset.x;
		
		gameobj.transform.renderer.material.SetTextureOffset( "_BlendTex", new Vector2( offset.x, offset.y ) );	
		
		float blend = Mathf.Lerp( 1.25f,2,Mathf.PingPong( Time.time * 1.5f,1 ) );
		
		gameobj.transform.localScale = new Vector3( blend, blend, blend );
	}
}
