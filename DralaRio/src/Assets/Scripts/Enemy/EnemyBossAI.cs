/*
 * Steps the rock boss through its phases, using currentAction as the phase index. Each call to
 * ApplyEnemyBossAI runs only the current phase: Normal waits on eyeTimer, Angry and Ground move
 * parts through the controller's MoveEnemyPart until every part reports true, and Scripted hands
 * control to the controller and animation components with no further advance. EyeTimerEvent arms
 * the delay that ends Normal.
 */
using UnityEngine;
using System.Collections;
using DralaRio.Gameplay;
using DralaRio.Database.Enemies;
using DralaRio.TimerEvents;

public class Timer
{
	 public bool waitFor = false;

	 public float nextTime = 0f;
	 public float waitTime = 0f;
}
public class EnemyBossAI : MonoBehaviour
{
	 public EnemyBossActions[] actions = new EnemyBossActions[0];
	 public int currentAction = 0;
	 public Timer eyeTimer = new Timer();
	 public bool waitFor = false;
	 public float nextTime = 0f;
	 public float waitTime = 0f;
	 
	 public void ApplyEnemyBossAI(EnemyBossController enemybossController, EnemyBossProperties enemybossProperties, 
	 										EnemyBossTrigger enemybossTrigger, EnemyBossAnimation enemybossAnimation)
	 {
			// Phases advance by currentAction++, so this relies on each next phase having the next
			// integer value in EnemyBossActions; a value that matches no case does nothing.
			switch (currentAction)
			{
				 case (int)EnemyBossActions.Normal:
						enemybossProperties.eyeMaterial.color = Color.white;
						// Until EyeTimerEvent has run, nextTime stays 0, so this passes on the
						// first call once Time.time is above 0.
						if (Time.time > eyeTimer.nextTime)
							 currentAction++;
						break;
				 case (int)EnemyBossActions.Angry:
						 // These flags are locals reset on every call, so all three parts must
						 // report true in the same call for the phase to advance.
						 bool isLeftFistDone = false;
						 bool isRightFistDone = false;
						 bool isBossDone = false;
						 if (enemybossController.MoveEnemyPart(enemybossController.rockBoss.rightFist, new Vector3(0, 0, -40f), 50))
							 isRightFistDone = true;

						 if (enemybossController.MoveEnemyPart(enemybossController.rockBoss, new Vector3(0, 0, -15), 50))
							 isBossDone = true;

						 enemybossAnimation.PlayAnimation("Angry", enemybossProperties);

						 if (enemybossController.MoveEnemyPart(enemybossController.rockBoss.leftFist, new Vector3(0, 0, -40f), 50))
							 isLeftFistDone = true;

						 if (isRightFistDone && isLeftFistDone && isBossDone)
							 currentAction++;

						break;
				 case (int)EnemyBossActions.Ground:
						bool isLeftFistGrounded = false;
						bool isRightFistGrounded = false;
						if (enemybossController.MoveEnemyPart(enemybossController.rockBoss.leftFist, new Vector3(-5f, 15f, -40), 10))
							 isLeftFistGrounded = true;

						if (enemybossController.MoveEnemyPart(enemybossController.rockBoss.rightFist, new Vector3(5f, 15, -40), 12.5f))
							 isRightFistGrounded = true;

						if (isLeftFistGrounded && isRightFistGrounded)
							 currentAction++;
						break;

				case (int)EnemyBossActions.Scripted:
						 enemybossController.EnemyBossScriptedEvent(enemybossProperties, enemybossTrigger, enemybossAnimation);
						 enemybossAnimation.ApplyAnimation(enemybossController, enemybossProperties);
						break;
			}
	 }//end ApplyEnmeyBossAI

	 public void EyeTimerEvent()
	 {
			// The delay is armed only once; later calls do nothing while waitFor stays true, and
			// nothing here sets it back to false.
			if (!eyeTimer.waitFor)
			{
				 eyeTimer.nextTime = Time.time + .25f;
				 eyeTimer.waitFor = true;
			}
	 }//end EyeTimerEvent

	 IEnumerator Test()
	 {
			yield return new WaitForSeconds(2f);
	 }//end Test
}//end enemybossAI
