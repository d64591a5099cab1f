/*
 * Holds movement settings (start and end positions, move type and mode, speed, gravity, wait and
 * fall timing, and rotation) with no behavior of its own.
 */
using UnityEngine;

public class ObjectControllerClass {
	
	public Vector3 startPos		= new Vector3(0, 0, 0);
	public Vector3 endPos		= new Vector3(0, 0, 0);
	public Vector3 distance		= new Vector3(0, 0, 0);
	
	public MoveType moveType;
	public MoveMode moveMode;
	
	public float speed;
	public float gravity;
	public float wait;
	public float fallDelay;
	
	public bool useGravity;
	public bool onGround;
	public bool fallTrue;
	public bool waitFor;
	
	public Vector3 rotate		= new Vector3(0, 0, 0);
	public Vector3 startRot		= new Vector3(0, 0, 0);
}
