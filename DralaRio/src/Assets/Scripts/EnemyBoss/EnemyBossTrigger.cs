/*
 * Links the boss to scene trigger objects through their TriggerController isActive flags.
 * InitEnemyBossTrigger finds the start trigger by name and builds testBoss from enemyBossTriggers
 * 0 to 2, which must all be set. Each frame, ApplyEnemyBossTrigger copies the start flag into
 * eventTriggerActive and stuns the boss while the stun trigger is on. The stun trigger stays on
 * until StunTrigger clears it at the end of a stun. The controller drives the debris trigger
 * directly.
 */
using UnityEngine;

using DralaRio.Transformation;

public class BossTriggers
{
	
	/// <summary>
	/// Pairs the stun and debris transforms with their TriggerControllers. The parameterless form
	/// leaves all four null until init replaces testBoss.
	/// </summary>
	public class BossA: BossTriggers
	{
		public Transform stunTrigger;
		public Transform spawndebrisTrigger;
		public TriggerController stuntriggerController;
		public TriggerController spawnTriggerController;
	
		public BossA()
		{
			this.stunTrigger = null;
			this.spawndebrisTrigger = null;
			
			this.stuntriggerController = null;
			this.spawnTriggerController = null;
		}
		
		public BossA(Transform stunTrigger,Transform bumpTrigger,Transform spawndebrisTrigger)
		{
	
			this.stunTrigger = stunTrigger;
			this.spawndebrisTrigger = spawndebrisTrigger;
			
			this.stuntriggerController = stunTrigger.GetComponent<TriggerController>();
			this.spawnTriggerController = spawndebrisTrigger.GetComponent<TriggerController>();
		}



	}
	
}




public class EnemyBossTrigger : MonoBehaviour {
	
	public Transform eventTrigger;
	public bool eventTriggerActive = false;
	
	private TriggerController triggerController;
	
	public Transform[] enemyBossTriggers = new Transform[0];
	public BossTriggers.BossA testBoss = new BossTriggers.BossA();
	
	
	
	public void InitEnemyBossTrigger(GameObject gameobj)
	{
		eventTrigger = GameObject.Find("TriggerStartBossEvent").transform;
		
		if(eventTrigger != null)
			
		{
			
			
			triggerController = eventTrigger.GetComponent<TriggerController>();
			
			
		}
		
		InitEnemyBossTriggers();
		
	}
	
	
	public void ApplyEnemyBossTrigger(EnemyBossProperties enemybossProperties)
	{
		
		eventTriggerActive = BossEventStarted();
		

		EnemyBossStunTrigger(testBoss, enemybossProperties);
		
	}
	
	public bool BossEventStarted()
	{
		bool startEvent = triggerController.isActive;
		return startEvent;
	}
	
	/// <summary>
	/// test is false when checked, so this clears the start trigger and returns true.
	/// </summary>
	public bool SetTrigger()
	{
		
		bool test = false;
		
		if(!test)
		{
			triggerController.isActive = false;
			test = true;
		}
		else
		{
			test = false;
		}
		
		
		return test;
	}



	void InitEnemyBossTriggers()
	{
		testBoss = new BossTriggers.BossA(enemyBossTriggers[0], enemyBossTriggers[1], enemyBossTriggers[2]);
	}
	
	void EnemyBossStunTrigger(BossTriggers.BossA enemybossTrigger, EnemyBossProperties enemybossProperties)
	{
		// Fires on every frame the stun trigger is on; StunEnemyBoss ignores the repeats, so the
		// stun timer is not extended.
		if(enemybossTrigger.stuntriggerController.isActive == true)
		{
			enemybossProperties.StunEnemyBoss();
		}
	}
	public void StunTrigger(BossTriggers.BossA enemybossTrigger)
	{
		
		enemybossTrigger.stuntriggerController.isActive = false;
		
		Debug.Log("StunTrigger(): " + enemybossTrigger.stuntriggerController.isActive);
	}
	
	public void EnemyBossSpawnDesbris(BossTriggers.BossA enemybossTrigger, bool isTrue)
	{
		
		enemybossTrigger.spawnTriggerController.isActive = isTrue;
	}
}
