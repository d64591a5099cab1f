/*
 * Drives a two-fisted boss each frame. While the boss is stunned, EnemyBossScriptedEvent only
 * pulls both fists back. Otherwise it refreshes the timers, slides each fist beside the player,
 * rolls a random attack and steps each fist through a slam or a sweep. Both fists share the
 * controller's flags (fistOnPlayerPosition, leftFistSweep, rightFistSweep, random), so no new roll
 * happens while either fist is attacking, and no fist follows the player while either one sweeps.
 * Targets are offsets from each part's startPos, and each attack state advances only when its move
 * reports arrival. InitEnemyBossController must run before the first scripted event, since it
 * builds rockBoss and finds the player.
 */
using UnityEngine;

using DralaRio.Transformation;
using DralaRio.TimerEvents;



public class EnemyBossController : MonoBehaviour {

	

	/// <summary>
	/// The object named "Player", looked up once in InitEnemyBossController; the fists and the
	/// follower object track its x.
	/// </summary>
	GameObject target;
	/// <summary>
	/// Indexed by the EnemyBossParts values for the body and both hands, and slot 3 is the object
	/// kept under the player's x, so the array must be filled before init.
	/// </summary>
	public GameObject[] attachedObjects = new GameObject[0];

	EnemyBossActions enemybossActions;

	/// <summary>
	/// A fist's timer gates its slam. It is armed for 1 s when a slam is chosen, re-armed with the
	/// constructed 2f wait on landing, and re-armed on every frame of a sweep.
	/// </summary>
	TimerClass rightFistTimer = new TimerClass (2f);
	TimerClass leftFistTimer = new TimerClass (2f);
	/// <summary>
	/// Spaces the random rolls using the constructed 0.5f. After each attack its nextTime is set to
	/// Time.time + 2, so the next roll waits on that time.
	/// </summary>
	TimerClass hitTimer = new TimerClass (0.5f);
	/// <summary>
	/// The pause between choosing a sweep and the fist starting to drop.
	/// </summary>
	TimerClass animationDelay = new TimerClass (1f);

	/// <summary>
	/// The last roll, 0 to 999, kept between rolls. It is reset to 0 when an attack ends, and 0
	/// matches no attack range.
	/// </summary>
	int random;

	
	/// <summary>
	/// Shared by both fists. It is set only when a following fist gets within 2 units of its spot
	/// beside the player, and cleared on each slam landing and on every sweep frame. Attacks are
	/// rolled only while it is set.
	/// </summary>
	public bool fistOnPlayerPosition = false;
	public bool fistOnGround = false;
	public bool leftFistSweep = false;
	/// <summary>
	/// Sweep step for each fist, 0 to 5, put back to 0 when that sweep ends.
	/// </summary>
	public int leftFistAction = 0;
	public bool rightFistSweep = false;
	public int rightFistAction = 0;

	public EnemyBoss.RockBoss rockBoss;
	

	public void InitEnemyBossController()
	{
		// Needs the Boss, LeftHand and RightHand slots filled; the body's current position is
		// passed in as well.
		rockBoss = new EnemyBoss.RockBoss(attachedObjects[(int)EnemyBossParts.Boss], attachedObjects[(int)EnemyBossParts.Boss].transform.position, attachedObjects[(int)EnemyBossParts.LeftHand], attachedObjects[(int)EnemyBossParts.RightHand]);
		target = GameObject.Find("Player");
		
	}
	
	
	
	/// <summary>
	/// Per-frame entry point, and the order of calls matters. Timers are refreshed before anything
	/// reads waitFor, and EnemyBossMoveFists sets each fist's moveHorizontal before EnemyBossHit
	/// reads it. EnemyBossFistsBehaviour then acts on the flags just chosen. While the boss is
	/// stunned only the retreat runs, and the timers are not refreshed.
	/// </summary>
	public void EnemyBossScriptedEvent(EnemyBossProperties enemybossProperties, EnemyBossTrigger enemybossTrigger, EnemyBossAnimation enemybossAnimation)
	{


		EnemyBossStunned(enemybossProperties);
		
		if(!enemybossProperties.bossIsStunned)
		{
		
		ApplyTimers();
		
		EnemyBossMoveFists();
		EnemyBossHit();
		
		EnemyBossFistsBehaviour(enemybossProperties, enemybossTrigger);
		
		// Slot 3 tracks the player's x only on frames the boss isn't stunned.
		EnemyBossFollowerPosition(attachedObjects[3]);
		}

	}



	#region SETUP METHODS

	void MoveObject(EnemyBoss enemyObject, Vector3 position, float speed) 
	{
		
		// position arrives as an offset, and adding startPos turns it into world space. Callers
		// pass speed already multiplied by Time.deltaTime.
		position = enemyObject.startPos + position;
		
		Move.MoveTo(enemyObject.gameobj, position, speed );
	}
	
	void MoveObject(EnemyBoss.Fist enemyObject, Vector3 position, float speed) 
	{
		
		position = enemyObject.startPos + position;
		
		Move.MoveTo(enemyObject.gameobj, position, speed );
	}



	public bool MoveEnemyPart(EnemyBoss obj, Vector3 to, float speed )
	{
		// Steps the part one frame toward startPos + to and returns true once it is there; Unity's
		// Vector3 == allows a tiny tolerance. Example: startPos (0, 10, 0) and to (0, 15, -40)
		// give the target (0, 25, -40).
		bool moveComplete = false;

		Vector3 moveTo = to;
		
		Vector3 moveToPos = new Vector3 (obj.startPos.x + moveTo.x, obj.startPos.y  + moveTo.y,
		                                   obj.startPos.z + moveTo.z);
		
		MoveObject(obj, moveTo, speed * Time.deltaTime);
		
		if (obj.gameobj.transform.position == moveToPos) {
			moveComplete = true;
		}
		
		return moveComplete;
		
	}

	/// <summary>
	/// Same as the EnemyBoss overload above, but for a fist.
	/// </summary>
	public bool MoveEnemyPart(EnemyBoss.Fist obj, Vector3 to, float speed )
	{
		bool moveComplete = false;
		
		Vector3 moveTo = to;
		
		Vector3 moveToPos = new Vector3 (obj.startPos.x + moveTo.x, obj.startPos.y  + moveTo.y,
		                                 obj.startPos.z + moveTo.z);
		
		MoveObject(obj, moveTo, speed * Time.deltaTime);
		
		if (obj.gameobj.transform.position == moveToPos) {
			moveComplete = true;
		}
		
		return moveComplete;
		
	}






/// <summary>
/// Moves only y, toward startPos.y + to.y, and leaves x and z where following left them, so a fist
/// slams or rises in place. Mathf.MoveTowards stops exactly on its target, so the exact float
/// comparison becomes true on arrival. Example: startPos.y 10, to.y -8 and speed 50 give a target y
/// of 2, reached at up to 50 × deltaTime per frame.
/// </summary>
bool MoveEnemyPartVertical(EnemyBoss.Fist obj, Vector3 to, float speed )
	{
		bool moveComplete = false;
		
		
		
		
		
		Vector3 moveTo = to;
		
		Vector3 moveToPos = new Vector3 (obj.startPos.x + moveTo.x, obj.startPos.y  + moveTo.y,
		                                 obj.startPos.z + moveTo.z);
		
		float y = Mathf.MoveTowards(obj.gameobj.transform.position.y, moveToPos.y, speed * Time.deltaTime);
		
		obj.gameobj.transform.position = new Vector3(obj.gameobj.transform.position.x, y, obj.gameobj.transform.position.z);


		if(obj.gameobj.transform.position.y == moveToPos.y)
		{
			moveComplete = true;
		}

		return moveComplete;
		
	}

	public void FollowPlayerHorizontal(EnemyBoss.Fist enemy, float offset)
	{
		
		// Moves toward the player's x plus offset at 20 units per second; only x changes.
		float x = Mathf.MoveTowards(enemy.gameobj.transform.position.x, target.transform.position.x + offset, 20 * Time.deltaTime);
		
		enemy.gameobj.transform.position = new Vector3(x, enemy.gameobj.transform.position.y, enemy.gameobj.transform.position.z);
		
		
		// Example: player x 10, offset -5 and the fist at 8 give a distance of 3, so the flag
		// stays unset until the fist is within 2 of x 5.
		float distance = Mathf.Abs((target.transform.position.x + offset) - enemy.gameobj.transform.position.x);
		
		if(distance < 2)
		{
			fistOnPlayerPosition = true;
		}
		
	}


	#endregion

	#region BOSS BEHAVIOUR METHODS

	void HitGround(EnemyBoss.Fist enemy, Vector3 to, float speed)
	{
		

		
		Vector3 moveTo = to;
		
		Vector3 moveToPos = new Vector3 (enemy.startPos.x + moveTo.x, enemy.startPos.y  + moveTo.y,
		                                 enemy.startPos.z + moveTo.z);


		float y = Mathf.MoveTowards(enemy.gameobj.transform.position.y, moveToPos.y, speed * Time.deltaTime);
		
		enemy.gameobj.transform.position = new Vector3(enemy.gameobj.transform.position.x, y, enemy.gameobj.transform.position.z);


	}

    void EnemyBossStunned(EnemyBossProperties enemybossProperties)
    {
        if (enemybossProperties.bossIsStunned)
        {

            // While stunned, both fists head to the same offset from their starts at 25 units per
            // second, on every frame the stun lasts.
            MoveEnemyPart(rockBoss.leftFist, new Vector3(0, 15, -40), 25f);
            MoveEnemyPart(rockBoss.rightFist, new Vector3(0, 15, -40), 25f);


        }
    }

	void EnemyBossFollowerPosition(GameObject gameobj)
	{
	gameobj.transform.position = new Vector3(target.transform.position.x, gameobj.transform.position.y, gameobj.transform.position.z);
	
	}
	
	bool FollowPlayer(EnemyBoss.Fist enemyBoss)
	{
		
		// A fist follows only when all of these hold: the player's x is strictly inside that
		// fist's (min, max), the fist is neither slamming nor rising, and neither fist is
		// sweeping.
		if(	target.transform.position.x > enemyBoss.min	&& target.transform.position.x < enemyBoss.max && !enemyBoss.hit && !enemyBoss.rewind &&
			!leftFistSweep && !rightFistSweep)
		{
		return true;
		}
		
	return false;	
	}
	
	
	
	void EnemyBossMoveFists()
	{

		rockBoss.leftFist.moveHorizontal = FollowPlayer(rockBoss.leftFist);
		rockBoss.rightFist.moveHorizontal = FollowPlayer(rockBoss.rightFist);

		// The left fist holds 5 units left of the player and the right fist 5 units right.
		if (rockBoss.leftFist.moveHorizontal) {
			FollowPlayerHorizontal (rockBoss.leftFist, -5);
		}

		if (rockBoss.rightFist.moveHorizontal) {
			FollowPlayerHorizontal (rockBoss.rightFist, 5);
		}

		

	}

	#endregion

	#region BOSS BEHAVIOR
	
	/// <summary>
	/// Starts at most one attack from the current roll. The early returns block rolls while any
	/// attack is under way and until a fist has reached the player.
	/// </summary>
	void EnemyBossHit()
	{



		if(rockBoss.leftFist.hit ||rockBoss.rightFist.hit)
		{
			return;
		}
		if(rockBoss.leftFist.rewind ||rockBoss.rightFist.rewind)
		{
			return;
		}

		if(leftFistSweep || rightFistSweep)
		{
			return;
		}
		if(!fistOnPlayerPosition)
		{
		   return;
		}

		// A new value is drawn only once hitTimer is no longer waiting, and the timer is then
		// re-armed. Between draws, the previous value of random is checked again each frame.
		if(!hitTimer.waitFor)
			

		{
			
			CalculateHit();
			hitTimer.waitFor = TimerEvents.ApplyTimerNext(ref hitTimer.waitFor, ref hitTimer.nextTime, hitTimer.waitTime, Time.time);
			
			
		}

		


		
		// Every range excludes its ends, over 0–999: 101–349 starts a left sweep, 351–599 a right
		// sweep, 601–799 a right slam and 801–999 a left slam. Values 0–100 and exactly 350, 600
		// or 800 start nothing. Example: 420 starts the right sweep.
		if(random > 100 && random < 350)
		{

			leftFistSweep = true;
		}
		if(random > 350 && random < 600)
		{
			
			rightFistSweep = true;
		}

		// A slam also needs its fist to be following. Its timer is armed for 1 s, and the fist
		// waits for that timer before dropping.
		if(random > 600 && random < 800 && rockBoss.rightFist.moveHorizontal && !rockBoss.rightFist.hit && !rockBoss.rightFist.rewind)
		{

			rightFistTimer.waitFor = TimerEvents.ApplyTimerNext ( 
			                                                     ref rightFistTimer.waitFor,
			                                                     ref rightFistTimer.nextTime,
			                                                     1f, 
			                                                     Time.time);
			rockBoss.rightFist.hit = true;

		}

		if(random > 800 && rockBoss.leftFist.moveHorizontal && !rockBoss.leftFist.hit && !rockBoss.leftFist.rewind)
		{
			
			leftFistTimer.waitFor = TimerEvents.ApplyTimerNext ( ref leftFistTimer.waitFor, 
			                                                    ref leftFistTimer.nextTime, 
			                                                    1f, 
			                                                    Time.time);
			rockBoss.leftFist.hit = true;

			
		}



	}
	
	#endregion

	/// <summary>
	/// Runs the left fist, then the right, through the same three paths: slam down, rise back, or
	/// the stepped sweep.
	/// </summary>
	void EnemyBossFistsBehaviour(EnemyBossProperties enemybossProperties, EnemyBossTrigger enemybossTrigger)
	{
	if(rockBoss.leftFist.hit)
		{
		rockBoss.leftFist.moveHorizontal = false;

		// Once the timer frees it, the fist drops to 8 below its start at 50 units per second. On
		// the landing frame it switches from hit to rewind, re-arms its timer for the time spent
		// on the ground, clears the shared on-player flag and switches the debris trigger on.
		if(!leftFistTimer.waitFor && MoveEnemyPartVertical(rockBoss.leftFist, new Vector3(0, -8, 0), 50f))
		{

		leftFistTimer.waitFor = TimerEvents.ApplyTimerNext ( ref leftFistTimer.waitFor,
			                                                    ref leftFistTimer.nextTime, 
			                                   					 leftFistTimer.waitTime, 
			                                                    Time.time);
				
		rockBoss.leftFist.rewind = true;
		rockBoss.leftFist.hit = false;
				
		fistOnGround = true;
				
		fistOnPlayerPosition = false;
				
		enemybossTrigger.EnemyBossSpawnDesbris(enemybossTrigger.testBoss, true);
				
		}
			

		}

	// After the ground wait, the debris trigger is switched off and the fist climbs to 15 above
	// its start at 25 units per second. The debris trigger is switched off again on every frame of
	// the climb.
	if(rockBoss.leftFist.rewind && !leftFistTimer.waitFor)
		{
		
		fistOnGround = false;
		
		enemybossTrigger.EnemyBossSpawnDesbris(enemybossTrigger.testBoss, false);
		
		

		if(MoveEnemyPartVertical(rockBoss.leftFist, new Vector3(0, 15, 0), 25f))
		{
			// At the top, the next roll is pushed 2 s out and random is cleared, so the old roll
			// matches no attack.
			hitTimer.nextTime = Time.time + 2;
			
			random = 0;
			
			rockBoss.leftFist.moveHorizontal = true;
			
			rockBoss.leftFist.rewind = false;
		}


		}
		
		if(leftFistSweep)
		{

		   rockBoss.leftFist.moveHorizontal = false;
		   fistOnPlayerPosition = false;
		   
		   
			        // Re-armed on every sweep frame, which keeps this fist's timer in use for as
			        // long as the sweep runs.
			        leftFistTimer.waitFor = TimerEvents.ApplyTimerNext 
					                                                  ( ref leftFistTimer.waitFor,
			                                                    ref leftFistTimer.nextTime, 
			                                   					leftFistTimer.waitTime, 
			                                                    Time.time);
		   
			// Each step advances once its move completes: 0 starts the 1 s delay, 1 waits for it,
			// 2 drops to 6 below the start, 3 slides to startPos + (40, -6, -40), 4 rises to 15
			// above the start, and 5 returns to startPos + (0, 15, -40) and hands control back.
			switch(leftFistAction)
			{
			
		  	  case 0:
			
			    
			    animationDelay.waitFor = TimerEvents.ApplyTimerNext 
					                                                  ( ref animationDelay.waitFor,
			                                                    ref animationDelay.nextTime, 
			                                   					animationDelay.waitTime, 
			                                                    Time.time);
			    
				leftFistAction ++;
				
				break;
				
				
			
				
				case 1:
				
				
				if(!animationDelay.waitFor)
				{
				
					leftFistAction ++;
				
				}

				
			break;
				
			case 2:
			
			   if( MoveEnemyPartVertical(rockBoss.leftFist, new Vector3(0, -6, 0), 50f))
			   {

					leftFistAction ++;
					
				}
					
			break;
				
			case 3:
			
			   if(MoveEnemyPart(rockBoss.leftFist, new Vector3(40, -6, -40), 25f))
			   {
					
					
					leftFistAction ++;

				}

			break;
				
			case 4:
			
			   // Only y changes here, so the fist rises where the slide left it, and step 5 then
			   // brings it back.
			   if(MoveEnemyPartVertical(rockBoss.leftFist, new Vector3(0, 15, 0), 25f))
			   {

					leftFistAction ++;
					
				}

			break;
				
			case 5:
			
			   // Ends with the same reset as after a slam: the roll is delayed 2 s, random is
			   // cleared and the step counter goes back to 0.
			   if(MoveEnemyPart(rockBoss.leftFist, new Vector3(0, 15, -40), 25f))
			   {
				
					rockBoss.leftFist.moveHorizontal = true;
					
					random = 0;

					hitTimer.nextTime = Time.time + 2;
					
					leftFistAction = 0;
					
					leftFistSweep = false;
					

				}
					
					
			break;
				
				
				
				
			}
		
		}
		
		
		
		
		// The right fist mirrors the left-fist paths above, with its own timer, flags and step
		// counter.
		if(rockBoss.rightFist.hit)
		{
			rockBoss.rightFist.moveHorizontal = false;
			
			if(!rightFistTimer.waitFor && MoveEnemyPartVertical(rockBoss.rightFist, new Vector3(0, -8, 0), 50f))
		{
				
				rightFistTimer.waitFor = TimerEvents.ApplyTimerNext 
					                                                  ( ref rightFistTimer.waitFor,
			                                                    ref rightFistTimer.nextTime, 
			                                   					rightFistTimer.waitTime, 
			                                                    Time.time);

				rockBoss.rightFist.rewind = true;
				rockBoss.rightFist.hit = false;
				
				fistOnGround = true;

				fistOnPlayerPosition = false;

				enemybossTrigger.EnemyBossSpawnDesbris(enemybossTrigger.testBoss, true);

		}
			
		}

		if(rockBoss.rightFist.rewind && !rightFistTimer.waitFor)
		{

			fistOnGround = false;
		
			enemybossTrigger.EnemyBossSpawnDesbris(enemybossTrigger.testBoss, false);
			


			  if(MoveEnemyPartVertical(rockBoss.rightFist, new Vector3(0, 15, 0), 25f))
			  {
					hitTimer.nextTime = Time.time + 2;

					random = 0;
					
					rockBoss.rightFist.moveHorizontal = true;

					rockBoss.rightFist.rewind = false;
				}

			}

		if(rightFistSweep)
		{
			
			rockBoss.rightFist.moveHorizontal = false;

				fistOnPlayerPosition = false;
			
			rightFistTimer.waitFor = TimerEvents.ApplyTimerNext 
					                                                  ( ref rightFistTimer.waitFor,
			                                                    ref rightFistTimer.nextTime, 
			                                   					rightFistTimer.waitTime, 
			                                                    Time.time);
			
			switch(rightFistAction)
			{
				
				case 0:
					
					
					animationDelay.waitFor = TimerEvents.ApplyTimerNext 
					                                                  ( ref animationDelay.waitFor,
			                                                    ref animationDelay.nextTime, 
			                                   					animationDelay.waitTime, 
			                                                    Time.time);

					rightFistAction ++;
					
					break;
				
				
				
				case 1:
					
					
					if(!animationDelay.waitFor)
					{
						
						rightFistAction ++;
						
					}
					

					break;
				
				case 2:
					
					if( MoveEnemyPartVertical(rockBoss.rightFist, new Vector3(0, -6, 0), 50f))
					{
						
						rightFistAction ++;
						
						
					}
					
					break;
				
				case 3:
					
					// The right sweep slides the opposite way, to x -40 from its start.
					if(MoveEnemyPart(rockBoss.rightFist, new Vector3(-40, -6, -40), 25f))
					{						
						rightFistAction ++;
						
						
					}
					
					break;
				
				case 4:
					
					if(MoveEnemyPartVertical(rockBoss.rightFist, new Vector3(0, 15, 0), 25f))
					{
						
						rightFistAction ++;
						
						
					}
					
					break;
				
				case 5:
					
					if(MoveEnemyPart(rockBoss.rightFist, new Vector3(0, 15, -40), 25f))
					{
						
						rockBoss.rightFist.moveHorizontal = true;
						
						random = 0;
						
						hitTimer.nextTime = Time.time + 2;
						
						rightFistAction = 0;
						
						rightFistSweep = false;
						
						
					}
					
					
					break;
				
				
				
				
			}
			
		}


	}

	/// <summary>
	/// Refreshes every waitFor flag against its nextTime at the current Time.time. It runs first in
	/// each unstunned frame so the later checks see current flags.
	/// </summary>
	void ApplyTimers()
	{
		rightFistTimer.waitFor = TimerEvents.ApplyTimer(rightFistTimer.waitFor, Time.time, rightFistTimer.nextTime);
		leftFistTimer.waitFor = TimerEvents.ApplyTimer(leftFistTimer.waitFor, Time.time, leftFistTimer.nextTime);
		hitTimer.waitFor = TimerEvents.ApplyTimer(hitTimer.waitFor, Time.time, hitTimer.nextTime);

		animationDelay.waitFor = TimerEvents.ApplyTimer(animationDelay.waitFor, Time.time, animationDelay.nextTime);
	}
	
	//other methods
	void CalculateHit()
	{
		// Random.Range with ints excludes the upper bound, so random is 0 to 999.
		random = Random.Range(0, 1000);
	}
	
}
