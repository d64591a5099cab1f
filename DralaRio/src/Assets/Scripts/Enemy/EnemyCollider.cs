/*
 * Applies hits to an enemy's durability and tracks whether the player is in range, with behaviour
 * chosen by enemyColliderType. Area colliders set seePlayer on player trigger enter and exit.
 * Damage colliders lose durability to trigger hits from player-fired projectiles, and any collider
 * loses it to a player collision that passes the top check or to game assets. Each hit sets
 * takeDamage and stamps waitTime a tenth of a second past the hit; Update clears both whenever
 * waitFor is false.
 */
using UnityEngine;
using DralaRio.Gameplay;
using DralaRio.Collisions;
using DralaRio.Database;

public class EnemyColliderProperties{
	public int durability;
}

public class EnemyCollider : MonoBehaviour{
	public EnemyColliderType enemyColliderType;
	public DamageType damageType;
	
	public int durability;
	
	public bool seePlayer = false;
	public bool takeDamage = false;

	private Gameplay gameplay = new Gameplay();
	private EnemyColliderProperties enemyColliderProperties = new EnemyColliderProperties();
	
	public bool waitFor = true;
	public float waitTime = 0.1f;
	
	void Awake(){
		// Snapshots the starting durability so LoadValues can restore it later.
		if(enemyColliderType == EnemyColliderType.Damage){
			StoreValues();
		}
	}

	// Use this for initialization
	void Start(){
		
	}
	
	// Update is called once per frame
	void Update(){
		if(waitFor == false){
			takeDamage = false;
			waitTime = 0;
		}
	}
	
	void OnCollisionEnter(Collision collision){
		if(Collisions.GetObjectType(collision) == ObjectClass.Player){
			// A player deals its own current damage value, while a game asset always deals 1.
			CollidePlayer(collision, collision.gameObject.GetComponent<PlayerProperties>().currentValues.damage);
		}
		if(Collisions.GetObjectType(collision) == ObjectClass.GameAsset){
			CollidePlayer(collision, 1);
		}
	}
	
	void OnTriggerEnter(Collider collider){
		if(enemyColliderType == EnemyColliderType.Area){
			AreaColliderEnter(collider);
		}else if(enemyColliderType == EnemyColliderType.Damage){
			CollideProjectile(collider);
		}
	}
	
	void OnTriggerExit(Collider collider){
		if(enemyColliderType == EnemyColliderType.Area){
			AreaColliderExit(collider);
		}
	}
	
	public void CollideProjectile(Collider collider){
		//If the enemy health/durabilty is zero then just return and leave all the values.
		if(durability <= 0){
			durability = 0;
			return;
		}
		
		if(Collisions.GetObjectType(collider) == ObjectClass.Projectile){
			ProjectileProperties projectileProperties = collider.GetComponent<ProjectileProperties>();
				
			// Only player-fired projectiles hurt the enemy. For example, durability 3 hit for 5
			// drops to 0, not -2.
			if(projectileProperties.projectileParent == ProjectileClass.ProjectileParent.Player){
				durability = Gameplay.CalculateDamage(durability, projectileProperties.damage);
				waitTime = 0; 
				waitTime += Time.time + 0.1f;
				takeDamage = true;
			}
		}
	}
	
	private void CollidePlayer(Collision collision, int damage){
		//If the enemy health/durability is zero then just return and leave all the values.
		if(durability <= 0){
			durability = 0;
			return;
		}
		
		// Damage applies only when Collisions.CollisionTop returns true for this object and the
		// collision.
		if(Collisions.CollisionTop(gameObject, collision, false)){
			durability = Gameplay.CalculateDamage(durability, damage);
			//Colliding with the player will then make us wait a little bit for the next player hit
			waitTime = 0; 
			waitTime += Time.time + 0.1f;
			takeDamage = true;
		}
	}

	private void AreaColliderEnter(Collider collider){
		if(Collisions.GetObjectType(collider) == ObjectClass.Player){
			seePlayer = true;
		}
	}
	
	private void AreaColliderExit(Collider collider){
		if(Collisions.GetObjectType(collider) == ObjectClass.Player){
			seePlayer = false;
		}
	}

	private void StoreValues(){
		enemyColliderProperties.durability = durability;
	}

	private void LoadValues(EnemyColliderProperties enemyColliderProperties){
		durability = enemyColliderProperties.durability;
	}
}
