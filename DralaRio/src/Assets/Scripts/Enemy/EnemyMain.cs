using UnityEngine;

public class EnemyMain : MonoBehaviour
{
	 //These classes store components that can be accessed by other objects:
	 EnemyController enemyController;
	 EnemyProperties enemyProperties;
	 EnemyAnimation enemyAnimation;
	 EnemyGameplay enemyGameplay;
	 EnemyRaycast enemyRaycast;
	 EnemySound enemySound;
	 EnemyAI enemyAI;
	 GameObject gameobj;//Contains this gameobject
	 public bool isActive;
	 public bool reset;

	 /*NOTES
	  * - This class is the main object handler. Objects such as Properties, AI(Enemy's gameplay),
	  *   RayCast(Collision/Projectile Collision), Trigger (Action) and animations are
	  *   handled here as well.
	  * - Only stores base components for all enemies
	  */
	 void Awake ()
	 {
			gameobj = gameObject;
			// EnemyAI and EnemySound may be absent. The other components are used without null
			// checks.
			enemyProperties 	= gameobj.GetComponent<EnemyProperties>();
			enemyController 	= gameobj.GetComponent<EnemyController>();
			enemyGameplay 		= gameobj.GetComponent<EnemyGameplay>();
			enemyAnimation 		= gameobj.GetComponent<EnemyAnimation>();
			enemyRaycast 		= gameobj.GetComponent<EnemyRaycast>();
			enemyAI 			= gameobj.GetComponent<EnemyAI>();

			if (gameobj.GetComponent<EnemySound>() != null)
				 enemySound 	= gameobj.GetComponent<EnemySound>();

			//Initialize all the data here
			enemyProperties.InitEnemyProperties(gameobj);
			enemyController.InitEnemyController(gameobj);
			enemyGameplay.EnemyGameplayInit();

	 }//end Awake

	 //Start functions
	 //-------------------------------------------------------------------------
	 void Start ()
	 {
			enemyGameplay.EnemyGameplayStart(enemyProperties);
			enemyAnimation.InitEnemyAnimations(enemyProperties);
			enemyRaycast.StartEnemyRaycast();
			// The AI is optional. Without it the enemy runs gameplay, animation and physics only.
			if (enemyAI != null)
			{
				 enemyAI.InitEnemyAI();
				 enemyAI.StartEnemyAICoroutines();
			}
	 }//end Start

	 //Update & FixedUpdate functions
	 //-------------------------------------------------------------------------

	 void Update()
	 {
		//Since FindGameObjectWithTag is being used, need some time before
		//it can properly apply the methods
		if (Time.time < .5f)
			 return;

		enemyGameplay.ApplyEnemyGameplay(gameobj, enemyProperties,
													enemyController, enemyRaycast, enemyAnimation, enemySound);
		enemyAnimation.ApplyEnemyAnimations(enemyProperties, enemyController);
		if (enemyAI != null)
			 enemyAI.ApplyEnemyAI(gameobj, enemyProperties, enemyController, enemyAnimation);
	 }//end Update

	 void FixedUpdate()
	 {
		//Since FindGameObjectWithTag is being used, need some time before
		//it can properly apply the methods
		if (Time.time < .5f)
			 return;

		// Within each physics step, the ground cast runs before the controller moves the enemy.
		enemyRaycast.ApplyEnemyRaycastFixedUpdate(gameobj);
		enemyController.ApplyEnemyController(gameobj, enemyProperties, enemyAnimation);
	 }//end FixedUpdate

	 //Event functions
	 //-------------------------------------------------------------------------
	 void OnBecameVisible()
	 {
	 }//end OnBecameVisible

	 void OnBecameInVisible()
	 {
	 }//end OnBecameInvisible


}//end EnemyMain
