/*
 * Collects the player's collision handling. The enter, stay and exit hooks have empty bodies.
 * PlayerCollisionSolid writes the gravity and ground flags into the controller's current values
 * and zeroes vertical velocity. The private helpers set jump availability from the Jump button and
 * sort contact normals by direction, logging bottom contacts.
 */
using UnityEngine;
using DralaRio.Gameplay;

public class PlayerCollision : MonoBehaviour {
	
	private Gameplay gameplay;
	
	public void PlayerCollisionEnter(GameObject gameobj, Collision collision, PlayerController playerController, PlayerAnimation playerAnimation) {
	}
	
	public void PlayerCollisionStay(GameObject gameobj, Collision collision, PlayerController playerController) {
		
	}
	
	public void PlayerCollisionExit(GameObject gameobj, Collision collision) {
		
	}
	
	
	public void PlayerCollisionSolid(PlayerController playerController, bool _useGravity, bool _onGround) {
		// Stop players vertical movement when standing on an object
		playerController.playerControllerCurrentValues.useGravity = _useGravity;
		playerController.playerControllerCurrentValues.onGround = _onGround;
		// This zero vertical velocity is what moves PlayerAnimation from falling to landing.
		playerController.velocity.y = 0;
	}

	private void DisableJumpOnCollision(PlayerController playerController) {
		// Jumping stays disabled on every frame Jump is held and is re-enabled on frames it is
		// released.
		if(Input.GetButton("Jump")) {
			playerController.playerControllerCurrentValues.jumpEnabled = false;
		} else {
			playerController.playerControllerCurrentValues.jumpEnabled = true;
		}
	}
	
	// player collision between 2 boxes
	private void PlayerBoxCollision(GameObject gameobj, Collision collision) {
		
		if(collision.contacts.Length < 1) {
			return;
		}
		
		Vector3 contactNormal = Vector3.zero;
		Vector3 contactPoint = Vector3.zero;
		
		foreach(ContactPoint contact in collision.contacts) {
			contactNormal = contact.normal;
			contactPoint = contact.point;
			
			// A dot above 0.9 means the normal lies within about 26° of up. The side checks use
			// 0.5, which means within 60° of left or right.
			if(Vector3.Dot(contactNormal, Vector3.up) > 0.9f) {
				Debug.Log("Collision bottom: " + Time.time);
			}
			
			if(Vector3.Dot(contactNormal, Vector3.up) < -0.9f) {
			}
			
			if(Vector3.Dot(contactNormal, -Vector3.right) > 0.5f) {
			}
			
			if(Vector3.Dot(contactNormal, Vector3.right) > 0.5f) {
			}
		}
	}
}
