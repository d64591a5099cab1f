/*
 * Picks random-behaviour settings for an enemy by its EnemyAIType and routes each per-frame AI
 * call to a handler for that type. InitEnemyAI fills an EnemyAIProperties with jump and move
 * thresholds and re-roll intervals. StartEnemyAICoroutines then starts two coroutines that restart
 * themselves and redraw jumpRandom and moveRandom from 0 to 99 at those intervals. ApplyEnemyAI is
 * the per-frame entry point; for EnemyAIType.None it moves the object back and forth between the
 * controller's start and end positions.
 */
using UnityEngine;
using System.Collections;
using DralaRio.Base;
using DralaRio.Database.Enemies;

public class EnemyAIController{
	public bool enemySeePlayer = false;
}

public class EnemyAIProperties{
	public int jumpRandom;
	public int moveRandom;
	
	/// <summary>
	/// These are the intervals in seconds between re-rolls, and they are passed straight to
	/// WaitForSeconds.
	/// </summary>
	public float jumpRandomFrequency;
	public float moveRandomFrequency;
	
	public void CreateEnemyAIProperties(int jumpRandom, int moveRandom, float jumpRandomFrequency, float moveRandomFrequency){
		this.jumpRandom = jumpRandom;
		this.moveRandom = moveRandom;
		
		this.jumpRandomFrequency = jumpRandomFrequency;
		this.moveRandomFrequency = moveRandomFrequency;
		Debug.Log("EnemyAIProperties():  Jump Random: " + this.jumpRandom + 
				  " Move Random: " + this.moveRandom + 
				  " Jump Frequency: " + this.jumpRandomFrequency + 
				  " Move Frequency: " + this.moveRandomFrequency);
	}
}

public class EnemyAI : MonoBehaviour {
	private EnemyAIProperties enemyAIProperties = new EnemyAIProperties();
	public EnemyAIController enemyAI = new EnemyAIController();
	public EnemyAIType enemyAIType;

	private int jumpRandom;
	private int moveRandom;
	
	private bool activated = false;
	private bool jumpedLastTime;
	public bool enemySeePlayer = false;
	
	/// <summary>
	/// This must run before StartEnemyAICoroutines. Types other than Spider and Spider2 leave every
	/// value at zero on a fresh instance.
	/// </summary>
	public void InitEnemyAI(){
		switch(enemyAIType){
		case EnemyAIType.Spider:
			enemyAIProperties.CreateEnemyAIProperties(75, 50, 2, 1);
			break;	
		case EnemyAIType.Spider2:
			enemyAIProperties.CreateEnemyAIProperties(50, 50, 1, 1);
			break;
		}
	}
	
	public void ApplyEnemyAI(GameObject gameobj, EnemyProperties enemyProperties, EnemyController enemyController, EnemyAnimation enemyAnimations){
		switch(enemyAIType){
		case EnemyAIType.Spider:
			EnemySpiderAI(gameobj, enemyProperties, enemyController, enemyAnimations);
			break;			
		case EnemyAIType.Spider2:
			EnemySpiderAI(gameobj, enemyProperties, enemyController, enemyAnimations);
			break;
		case EnemyAIType.None:
			// Ping-pong movement: once the object sits exactly on endPos.x (or .y), that axis's
			// start and end values are passed by ref to Base.SwapValues. Each axis turns around on
			// its own.
			enemyController.EnemyMove(gameobj, enemyController.endPos, enemyController.speed * Time.deltaTime);
			
			if(gameobj.transform.position.x == enemyController.endPos.x){
				Base.SwapValues(ref enemyController.startPos.x, ref enemyController.endPos.x);
			}
			if(gameobj.transform.position.y == enemyController.endPos.y){
				Base.SwapValues(ref enemyController.startPos.y, ref enemyController.endPos.y);
			}
			break;
		case EnemyAIType.Boss:
			EnemyBossAI();
			break;
		}
	}
	
	public void EnemySpiderAI(GameObject gameobj, EnemyProperties enemyProperties, EnemyController enemyController, EnemyAnimation enemyAnimations){

	}
	
	private void EnemyBossAI(){

	}
		
	/// <summary>
	/// Random.Range with ints excludes max, so Randomize(0, 100) yields 0 to 99.
	/// </summary>
	private int Randomize(int min, int max){
		return Random.Range(min, max);
	}
	
	public IEnumerator StartJumpCoroutine(){
	    yield return new WaitForSeconds(enemyAIProperties.jumpRandomFrequency);
		jumpRandom = Randomize(0, 100);
	    // Starting itself again by name keeps the roll repeating every interval. The string form
	    // lets StopCoroutine("StartJumpCoroutine") end the chain.
	    StartCoroutine("StartJumpCoroutine");
	}
	
	 public IEnumerator StartMoveCoroutine(){
	    yield return new WaitForSeconds(enemyAIProperties.moveRandomFrequency);
		moveRandom = Randomize(0, 100);
	    StartCoroutine("StartMoveCoroutine");
	}
	
	public void StartEnemyAICoroutines(){
	    StartCoroutine(StartJumpCoroutine());
		StartCoroutine(StartMoveCoroutine());
	}
}
