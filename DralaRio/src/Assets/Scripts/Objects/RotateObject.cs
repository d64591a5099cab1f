/*
 * Spins the object about z in FixedUpdate at speed times direction per second; for example, 5 and
 * -1 turn it backwards at 5 per second, while rotx and roty stay zero.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {

	private float rotx;
	private float roty;
	private float rotz;
	public float speed = 5.0f;
	public float direction = 1.0f;

	
	void Start () 
	{
	
	}
	
	void Update () 
	{
		rotz = speed * direction;
	}
	
	void FixedUpdate () 
	{
		transform.eulerAngles = new Vector3(transform.eulerAngles.x + rotx, transform.eulerAngles.y + roty, transform.eulerAngles.z + rotz * Time.deltaTime);
		
	}
}
