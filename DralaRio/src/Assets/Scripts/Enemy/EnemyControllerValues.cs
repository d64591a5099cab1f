/*
 * A plain holder for an enemy's movement settings: path endpoints, speed, jump and gravity, and
 * parabolic arc speed and height.
 */
using UnityEngine;
using DralaRio.Base;

public class EnemyControllerValues{
	public float speed;
	public float jumpPower;
	public float gravity;
	public bool useGravity;
	public bool isLooping;
	
	public Vector3 startPos = new Vector3(0, 0, 0);
	public Vector3 endPos = new Vector3(0, 0, 0);
	public Vector3 distance = new Vector3(0, 0, 0);

	public float parabolicSpeed;
	public float parabolicHeight;

	/// <summary>
	/// Copies every field except isLooping, which keeps its previous value. Vector3 is a struct, so
	/// later changes to the caller's vectors don't reach these fields.
	/// </summary>
	public void CreateValues(Vector3 startPos, Vector3 endPos, Vector3 distance, 
							 float speed, float jumpPower, float gravity, 
	                         bool useGravity, float parabolicSpeed, float parabolicHeight){
		this.startPos = startPos;
		this.endPos = endPos;
		this.distance = distance;
		
		this.speed = speed;  
		this.jumpPower = jumpPower;
		this.gravity = gravity;
		
		this.useGravity = useGravity;
		this.parabolicSpeed = parabolicSpeed;
		this.parabolicHeight = parabolicHeight;
	}
}
