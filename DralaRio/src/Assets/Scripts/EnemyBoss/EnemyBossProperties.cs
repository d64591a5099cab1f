/*
 * Tracks the boss's stun window and enables its first damage collider only while the boss is
 * stunned. Destroys the boss once every damage collider's durability is used up. Health is the sum
 * of the colliders' durabilities, drawn as a red bar whose width in pixels equals that sum.
 */
using UnityEngine;

using DralaRio.TimerEvents;

public class EnemyBossProperties : MonoBehaviour {

	public GameObject model;
	public Collider[] damageColliders = new Collider[0];
	
	public bool bossIsStunned = false;
	
	public Material eyeMaterial;
	public bool startEye = false;
	
	
	TimerClass stunTimer = new TimerClass(5f);
	Texture2D healthBar;

	public void InitEnemyBossProperties(){

	}
	public void StartEnemyBossProperties()
	{
		EyeMaterial();
	
		healthBar = CreateHealthBar();
	}

	public void ApplyEnemyBossProperties(EnemyBossController enemybossController, EnemyBossTrigger enemybossTrigger)
	{
		// When stunTimer runs out, the stun trigger is cleared and the stun ends.
		stunTimer.waitFor = TimerEvents.ApplyTimer(stunTimer.waitFor, Time.time, stunTimer.nextTime);  
		if(bossIsStunned)
		{
			damageColliders[0].gameObject.active = true;
			
			if(!stunTimer.waitFor)
			{
			enemybossTrigger.StunTrigger(enemybossTrigger.testBoss);
			bossIsStunned = false;
			}
		
		}
		else
		{
			damageColliders[0].gameObject.active = false;

		}
		TakeDamage(enemybossTrigger);
	}
	
	void TakeDamage(EnemyBossTrigger enemybossTrigger)
	{
		int i = 0;
		int cd = 0;
		
		for(; i < damageColliders.Length; i++)
			
		{
			// Destroys only when cd reaches Length, meaning every slot is non-null and at zero or
			// below. Example: durabilities 0, 0 and 5 give cd 2, so no destroy. SetTrigger also
			// clears the start trigger.
			if(damageColliders[i] != null && damageColliders[i].GetComponent<EnemyCollider>().durability <= 0)
			{
				cd ++;
				
				
				if(cd == damageColliders.Length && enemybossTrigger.SetTrigger())
				{
					Destroy(gameObject);
				}
			}
		}
	}
	
	void EyeMaterial()
	{
		eyeMaterial.color = Color.black;
	}
	
	int EnemyBossHealth()
	{
		int health = 0;
		
		foreach(Collider collider in damageColliders)
		{
			health += collider.GetComponent<EnemyCollider>().durability;
		}
		return health;
	}
	
	
	public void ShowEnemyBossHealth()
	{
		
		int health = EnemyBossHealth();
		
		GUI.BeginGroup(new Rect(Screen.width / 2 - 50, 20, 350, 20));
		
		// The group is 350 px wide, so a health value over 350 is clipped.
		GUI.DrawTexture(new Rect(0, 0, health, 20), healthBar);
		
		GUILayout.Label("ENEMYBOSS" + health);
		
		
		GUI.EndGroup();
		
		
	}


	public Texture2D CreateHealthBar()
	{
		
		
		Texture2D healthBar = new Texture2D(32, 32);
		
		for(int y = 0; y < 128; y ++)
		{
			for(int x = 0; x < 128; x ++)
			{
				healthBar.SetPixel(x, y, Color.red);
			}
		}
		healthBar.Apply();
		
		return healthBar;
		
	}

	public void StunEnemyBoss()
	{
	
		// The timer is armed only when the stun begins; calls while already stunned leave it
		// alone.
		if(!bossIsStunned)
		{


		   TimerEvents.ApplyTimerNext ( ref stunTimer.waitFor,ref stunTimer.nextTime, stunTimer.waitTime, Time.time);

		}

		bossIsStunned = true;

	}
}
