/*
 * Holds a player's movement tuning and state flags. The empty constructor keeps the field
 * defaults, and the other overrides speed, jump power, boost and gravity only. The bool flags
 * start false.
 */
using UnityEngine;

public class PlayerControllerValues {
	
	public Vector3 playerPosition = new Vector3(0,0,0);

	public float speed = 12.5f;
	public float jumpPower = 19.0f;
	public float jumpBoost = 1.25f;
	public float additionalForce = 30.0f;
	public float additionalForceMax = 160.0f;
	public float gravity = 70.0f;
	
	public bool useGravity;
	public bool onGround;
	public bool jumpEnabled;

	public PlayerControllerValues() {
		
	}
	
	public PlayerControllerValues(float speed, float jumpPower, float jumpBoost, float gravity) {
		this.speed = speed;
		this.jumpPower = jumpPower;
		this.jumpBoost = jumpBoost;
		this.gravity = gravity;
	}
}
