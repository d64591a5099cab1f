/*
 * Connects the boss components on one GameObject. Awake fetches them and builds the controller,
 * and Start sets up properties and triggers. Update polls the start trigger, then runs properties
 * and AI. Once the start trigger has been active, isActive stays set, so the fight and the health
 * display keep running even if the trigger later turns off.
 */
using UnityEngine;

public class EnemyBossMain : MonoBehaviour {


	public bool isActive = false;


	GameObject gameobj;
	EnemyBossProperties enemybossProperties;
	EnemyBossController enemybossController;
	EnemyBossTrigger enemybossTrigger;
	EnemyBossAI enemybossAI;
	EnemyBossAnimation enemybossAnimation;


	// Use this for initialization
	void Awake () {
	
		gameobj = gameObject;
		
		enemybossProperties = gameobj.GetComponent<EnemyBossProperties>();
		enemybossController = gameobj.GetComponent<EnemyBossController>();
		enemybossTrigger = gameobj.GetComponent<EnemyBossTrigger>();
		enemybossAI = gameobj.GetComponent<EnemyBossAI>();
		enemybossAnimation = gameobj.GetComponent<EnemyBossAnimation>();
		
		
		enemybossController.InitEnemyBossController();
		

		
		
	}
	
	// Use this for initialization
	void Start () {
	
		enemybossProperties.StartEnemyBossProperties();
		enemybossTrigger.InitEnemyBossTrigger(gameobj);
	
	}
	
	// Update is called once per frame
	void Update () {



	enemybossTrigger.ApplyEnemyBossTrigger(enemybossProperties);

	if(enemybossTrigger.eventTriggerActive)
		{
		isActive = true;

		// The eye event runs only on frames the start trigger is active.
		enemybossAI.EyeTimerEvent();
		}
	
	if(!isActive)
		{
		return;
		}

	enemybossProperties.ApplyEnemyBossProperties(enemybossController, enemybossTrigger);
		
	enemybossAI.ApplyEnemyBossAI(enemybossController, enemybossProperties, enemybossTrigger, enemybossAnimation);
	
	}
	
	void FixedUpdate () {
	
	
	
	}
	
	void OnGUI()
	{ 
	if(!isActive)
		{
		
		return;
		}
	
	enemybossProperties.ShowEnemyBossHealth();
	
	}
	
	
	
}
