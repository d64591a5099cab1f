/*
 * Collision hooks for an enemy. EnemyCollisionInit caches the component's own GameObject in
 * gameobj. The update and collision entry points take the object, the Unity Collision and the
 * enemy's properties, controller and gameplay scripts from their caller.
 */
using UnityEngine;
using DralaRio.Collisions;
using DralaRio.Gameplay;
using DralaRio.Base;
using DralaRio.Database.Enemies;

public class EnemyCollision : MonoBehaviour{
	GameObject gameobj;
	
	public GameObject enemyCollider;
	
	public CollisionController collisionController;
	
	/// <summary>
	/// Until this runs, gameobj stays null.
	/// </summary>
	public void EnemyCollisionInit(){
		//set local variables
		gameobj = gameObject;
	}
	
	public void ApplyEnemyCollisionUpdate(){
	}
	
	public void ApplyEnemyCollisionFixedUpdate(){
	}
	
	public void EnemyCollisionEnter(GameObject gameobj, Collision collision, EnemyProperties enemyProperties, EnemyController enemyController, EnemyGameplay enemyGameplay){
	}
	
	public void EnemyCollisionStay(GameObject gameobj, Collision collision, EnemyProperties enemyProperties, EnemyController enemyController, EnemyGameplay enemyGameplay){
	}
	
	public void EnemyOnCollisionExit(GameObject gameobj, Collision collision){
	}
	
	public void EnemyCollisionGround(EnemyController controllerScript, bool _useGravity){
	}
}
