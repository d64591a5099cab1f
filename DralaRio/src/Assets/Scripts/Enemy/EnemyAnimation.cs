/*
 * Configures and drives the legacy Animation component on an enemy's model. InitEnemyAnimations
 * picks clip settings by EnemyType, so it must run before clips are played through PlayAnimation.
 * ApplyEnemyAnimations returns early when the model or its Animation component is null.
 * AnimationTimer turns an armature clip's progress into a fraction that falls from 1 to 0.
 */
using UnityEngine;
using DralaRio.Database.Enemies;

public class EnemyAnimation : MonoBehaviour{
	public Transform armature;
	public bool takeAnimationTime = false;
	public float currentAnimationTime;
	private float animationEndTime;
	private float mul;
	
	public void ApplyEnemyAnimations(EnemyProperties enemyProperties, EnemyController enemyController){
		if(enemyProperties.model == null)
			return;
		
		if(enemyProperties.model.animation == null)
			return;
		
		if(enemyProperties.model.animation.isPlaying){
		}
	}
	
	public void PlayAnimation(string name, EnemyProperties enemyProperties){
		enemyProperties.model.animation.Play(name);
	}
	
	/// <summary>
	/// Setting takeAnimationTime arms a new countdown, and mul becomes 1 / clip length.
	/// currentAnimationTime then holds the remaining time as a fraction. Example: a 2 s clip
	/// checked 0.5 s in gives 1.5 * 0.5 = 0.75.
	/// </summary>
	private void AnimationTimer(){
		if(armature == null)
			return;
		
		if(takeAnimationTime == true){
			currentAnimationTime = armature.animation.clip.length;
			animationEndTime = Time.time + armature.animation.clip.length;
			mul = 1 / Mathf.Abs(Time.time - animationEndTime);
			takeAnimationTime = false;
		}
		
		if(Time.time < animationEndTime){
			currentAnimationTime = Mathf.Abs(Time.time - animationEndTime);
			currentAnimationTime *= mul;
		}
	}

	/// <summary>
	/// Enemy types other than Toad_Normal and Blob_Black keep the clip defaults.
	/// </summary>
	public void InitEnemyAnimations(EnemyProperties enemyproperties){
		switch(enemyproperties.enemyType){
		   case EnemyType.Toad_Normal:
			   InitEnemyToadAnimations(enemyproperties);	
			   break;
		   case EnemyType.Blob_Black:
			   InitEnemyBlobAnimations(enemyproperties);
				break;
		}
	}

	public void InitEnemyBlobAnimations(EnemyProperties enemyProperties){
		// The Animation indexer returns null for a clip name the model lacks, so each name used
		// here must exist on the model.
		enemyProperties.model.animation["ActionWalk"].wrapMode = WrapMode.Loop;
		enemyProperties.model.animation["ActionExplode"].wrapMode = WrapMode.ClampForever;
		enemyProperties.model.animation["ActionExplode"].speed =  1.25f;
	}
	public void InitEnemyToadAnimations(EnemyProperties enemyProperties){
		// Once plays the jump a single time. ClampForever clips hold their final pose until
		// another clip is played.
		enemyProperties.model.animation["ActionJumpOver"].wrapMode = WrapMode.Once;
		enemyProperties.model.animation["ActionDefend"].wrapMode = WrapMode.ClampForever;
		enemyProperties.model.animation["ActionDefendToNormal"].wrapMode = WrapMode.ClampForever;
		enemyProperties.model.animation["ActionAttack"].wrapMode = WrapMode.ClampForever;
		enemyProperties.model.animation["ActionAttack2"].wrapMode = WrapMode.ClampForever;

		enemyProperties.model.animation["ActionJumpOver"].speed =  1.0f;
		enemyProperties.model.animation["ActionDefend"].speed =  2.0f;
		enemyProperties.model.animation["ActionDefendToNormal"].speed =  2.0f;
		enemyProperties.model.animation["ActionAttack"].speed =  4.0f;
		enemyProperties.model.animation["ActionAttack2"].speed =  1.0f;
	}
}
