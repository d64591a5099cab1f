/*
 * Plays the rock boss's animations by crossfading named clips on the boss and hand objects taken
 * from the controller's attachedObjects. ApplyAnimation is the per-frame entry: it reacts to fist
 * hits and a grounded fist, then runs the left-hand pose, sweep and stun helpers, and falls back
 * to Normal only when none of those states hold. animationTimer is shared by the PlayAnimation
 * overloads and AnimationRandomizer, so a timer armed by one gates the re-rolls in the other.
 */
using UnityEngine;
using DralaRio.Gameplay;
using DralaRio.Database.Enemies;
using DralaRio.TimerEvents;
public class EnemyBossAnimation : MonoBehaviour
{
	 /// <summary>
	 /// Constructed with 5f; its waitFor flag decides whether AnimationRandomizer may roll a new
	 /// value.
	 /// </summary>
	 public TimerClass animationTimer = new TimerClass(5f);
	 /// <summary>
	 /// Last rolled value, returned unchanged while animationTimer is waiting.
	 /// </summary>
	 int random;

	 public void PlayAnimation(string name, EnemyBossProperties enemybossProperties)
	 {
			// Uses CrossFade's default fade length, unlike the GameObject overloads below.
			enemybossProperties.model.animation.CrossFade(name);
	 }//end PlayAnimation

	 public void PlayAnimation(string name, GameObject gameobj)
	 {
			// A fade time of 0 switches to the clip without blending. If the object's animation is
			// not playing after the crossfade, the shared timer is re-armed through
			// TimerEvents.ApplyTimerNext.
			gameobj.animation.CrossFade(name, 0);
			if (!gameobj.animation.isPlaying)
			{
				 TimerEvents.ApplyTimerNext(ref animationTimer.waitFor, ref animationTimer.nextTime, animationTimer.waitTime, Time.time);
			}
	 }//end PlayAnimation

	 public void PlayAnimation(string name, float fadeTime, GameObject gameobj)
	 {
			gameobj.animation.CrossFade(name, fadeTime);
			if (!gameobj.animation.isPlaying)
			{
				 TimerEvents.ApplyTimerNext(ref animationTimer.waitFor, ref animationTimer.nextTime, animationTimer.waitTime, Time.time);
			}
	 }//end PlayAnimation
	 public void RewindAnimation(string name, GameObject gameobj)
	 {
			gameobj.animation.Rewind(name);
	 }//end RewindAnimation

	 public void ApplyAnimation(EnemyBossController enemybossController, EnemyBossProperties enemybossProperties)
	 {
			// A hit on either fist sets the boss to Angry and plays that fist's punch; if both
			// fists are hit, both branches run in the same call.
			if (enemybossController.rockBoss.leftFist.hit)
			{
				 PlayAnimation("Angry", enemybossController.attachedObjects[(int)EnemyBossParts.Boss]);
				 PlayAnimation("Left_Hand_Fist", .25f, enemybossController.attachedObjects[(int)EnemyBossParts.LeftHand]);
			}
			if (enemybossController.rockBoss.rightFist.hit)
			{
				 PlayAnimation("Angry", enemybossController.attachedObjects[(int)EnemyBossParts.Boss]);
				 PlayAnimation("Right_Hand_Fist", .25f, enemybossController.attachedObjects[(int)EnemyBossParts.RightHand]);
			}

			if (enemybossController.fistOnGround)
				 PlayAnimation("Left_Hand_Fist_Shake", .25f, enemybossController.attachedObjects[(int)EnemyBossParts.LeftHand]);

			LeftHandMoveAnimation(enemybossController);
			EnemyBossSweepAnimation(enemybossController);
			EnemyBossStunAnimation(enemybossProperties, enemybossController);

			// Normal is the fallback, played only when the boss is not stunned, neither fist is
			// sweeping and neither fist is hit.
			if (!enemybossProperties.bossIsStunned && !enemybossController.leftFistSweep
				 && !enemybossController.rightFistSweep && !enemybossController.rockBoss.leftFist.hit 
				 && !enemybossController.rockBoss.rightFist.hit)
				 PlayAnimation("Normal", enemybossController.attachedObjects[(int)EnemyBossParts.Boss]);
	 }//end ApplyAnimation

	 public int AnimationRandomizer()
	 {
			if (!animationTimer.waitFor)
			{
				 // Random.Range with ints excludes the upper bound, so this yields 0 to 99. With
				 // the > 50 test in LeftHandMoveAnimation, 51 to 99 (49 values) picks
				 // Left_Hand_Fist_Pose and 0 to 50 (51 values) picks Left_Hand_Fist_Pose_2.
				 random = Random.Range(0, 100);
				 TimerEvents.ApplyTimerNext(ref animationTimer.waitFor, ref animationTimer.nextTime, animationTimer.waitTime, Time.time);
			}
			return random;
	 }//end AnimationRandomizer

	 private void LeftHandMoveAnimation(EnemyBossController enemybossController)
	 {
			if (enemybossController.rockBoss.leftFist.moveHorizontal)
			{
				 //Activates the bool statement so it doesn't renter the animationRandomizer
				 //before the animation timer has run out
				 animationTimer.waitFor = TimerEvents.ApplyTimer(animationTimer.waitFor, Time.time, animationTimer.nextTime);

				 //Play random animation from animationRandomizer()
				 if (AnimationRandomizer() > 50)
						PlayAnimation("Left_Hand_Fist_Pose", enemybossController.attachedObjects[(int)EnemyBossParts.LeftHand]);
				 else
						PlayAnimation("Left_Hand_Fist_Pose_2", enemybossController.attachedObjects[(int)EnemyBossParts.LeftHand]);
			}
	 }//end LeftHandMoveAnimation

	 private void EnemyBossSweepAnimation(EnemyBossController enemybossController)
	 {
			// The left sweep takes precedence: the right fist's sweep is only animated when the
			// left is not sweeping. Rewind plays Sweep on the boss, FastForward plays the punch on
			// the sweeping hand, and any other action plays nothing.
			if (enemybossController.leftFistSweep)
			{
				 switch (enemybossController.leftFistAction) 
				 {
						case (int)SweepEvents.Rewind:
							PlayAnimation("Sweep", enemybossController.attachedObjects[(int)EnemyBossParts.Boss]);
						break;
						case (int)SweepEvents.FastForward:
							PlayAnimation("Left_Hand_Fist", enemybossController.attachedObjects[(int)EnemyBossParts.LeftHand]);
						break;
				 }
			}
			else if (enemybossController.rightFistSweep)
			{
				 switch (enemybossController.rightFistAction) 
				 {
						case (int)SweepEvents.Rewind:
							PlayAnimation("Sweep", enemybossController.attachedObjects[(int)EnemyBossParts.Boss]);
						break;
						case (int)SweepEvents.FastForward:
							PlayAnimation("Right_Hand_Fist", enemybossController.attachedObjects[(int)EnemyBossParts.RightHand]);
						break;
				 }
			}
	 }//end EnemyBossSweepAnimation

	 private void EnemyBossStunAnimation(EnemyBossProperties enemybossProperties, EnemyBossController enemybossController)
	 {
			// While stunned, the left hand is also put into its first pose alongside the boss's
			// Stunned clip.
			if (enemybossProperties.bossIsStunned)
			{
				 PlayAnimation("Stunned", enemybossController.attachedObjects[(int)EnemyBossParts.Boss]);
				 PlayAnimation("Left_Hand_Fist_Pose", enemybossController.attachedObjects[(int)EnemyBossParts.LeftHand]);
			}
	 }//end EnemyBossStunAnimation

	 
}//end enemybossObject
