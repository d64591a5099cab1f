/*
 * Moves a single fist on its own. It follows the player's x within 25 units either side of where
 * it started, rolls a chance every waitTime seconds, and on success drops to startPos.y + distance
 * and climbs back. Update sets the flags and FixedUpdate moves the fist by them. The arrival
 * checks compare y exactly, which works because Mathf.MoveTowards stops exactly on its target.
 */
using UnityEngine;

using DralaRio.TimerEvents;


public class FistController : MonoBehaviour {

	GameObject gameobj;
	GameObject target;
	public GameObject spawnPoint;
	
	float max;
	float min;
	float start;
	
	public bool hit = false;
	public bool rewind = false;
	
	public bool waitFor = false;
	public float nextTime;
	public float waitTime = 2;
	public bool moveHorizontal = true;
	
	int random;
	
	public float distance;
	
	Vector3 startPos = new Vector3(0,0,0);
	Vector3 endPos = new Vector3(0,0,0);
	// Use this for initialization
	void Awake () {
		gameobj = gameObject;
		
		target = GameObject.Find("Player");
	
	
	}
	
	// Use this for initialization
	void Start () {
	
		
		startPos = gameobj.transform.position;
		
		endPos = new Vector3(gameobj.transform.position.x, gameobj.transform.position.y + distance, gameobj.transform.position.z);
		
		// The follow range is fixed at Start. Example: with a start x of 100, the player must be
		// strictly between 75 and 125.
		max = gameobj.transform.position.x + 25;
		
		min = gameobj.transform.position.x - 25;
		
		start = gameobj.transform.position.x;
		
		nextTime = TimerEvents.InitTimer(waitTime);

	}
	
	// Update is called once per frame
	void Update () {
	
		if(target.transform.position.x > min)
		{
			if(target.transform.position.x < max && !hit && !rewind)
			moveHorizontal = true;
			else
			moveHorizontal = false;
		}
		else
		moveHorizontal = false;
		
		
		
		waitFor = TimerEvents.ApplyTimer(waitFor, Time.time, nextTime);

		
		if(!waitFor)
		{
			CalculateHit();
			TimerEvents.ApplyTimerNext(ref waitFor, ref nextTime, waitTime, Time.time);
		}
		// Range(0, 100) gives 0 to 99, so a roll above 50 (51 to 99) starts a slam 49 times in
		// 100, unless the fist is already slamming or rising.
		if(random > 50 && !hit && !rewind)
		{
			hit = true;
		
		}
		
		
		
		
		
		
		if(gameobj.transform.position.y == endPos.y && hit)
		{
			rewind = true;
			hit = false;
		}
		// Back at the start height, the timer is re-armed and random cleared, so the next slam
		// needs a fresh roll.
		if(gameobj.transform.position.y == startPos.y && rewind)
		{
			
			TimerEvents.ApplyTimerNext(ref waitFor, ref nextTime, waitTime, Time.time);
			random = 0;
			moveHorizontal = true;
			rewind = false;
		}
		
	}
	
	void FixedUpdate () {
		
		if(moveHorizontal)
			MoveToPos();

		// When the player is out of range and the fist isn't slamming, it drifts back toward its
		// start x at 5 units per second.
		if((target.transform.position.x < min || target.transform.position.x > max) && !hit)
			MoveToStart();

		if(hit)
			HitGround();
		
		if(rewind)
			RewindUp();
		
		
	}
	
	void MoveToStart()
	{
		float x = Mathf.MoveTowards(gameobj.transform.position.x, start, 5 * Time.deltaTime);
		
		gameobj.transform.position = new Vector3(x, gameobj.transform.position.y, gameobj.transform.position.z);
	}
	void MoveToPos()
	{
		float x = Mathf.MoveTowards(gameobj.transform.position.x, target.transform.position.x, 5 * Time.deltaTime);
		
		gameobj.transform.position = new Vector3(x, gameobj.transform.position.y, gameobj.transform.position.z);
	}
	void HitGround()
	{
		float y = Mathf.MoveTowards(gameobj.transform.position.y, endPos.y, 25 * Time.deltaTime);
		
		gameobj.transform.position = new Vector3(gameobj.transform.position.x, y, gameobj.transform.position.z);
		
		
	}
	
	void RewindUp()
	{
		float y = Mathf.MoveTowards(gameobj.transform.position.y, startPos.y, 15 * Time.deltaTime);
		
		gameobj.transform.position = new Vector3(gameobj.transform.position.x, y, gameobj.transform.position.z);
	}
	
	//other methods
	void CalculateHit()
	{
		random = Random.Range(0, 100);
	}
}
