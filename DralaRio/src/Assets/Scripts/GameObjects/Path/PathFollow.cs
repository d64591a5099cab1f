/*
 * Moves the object along the points of the PathRenderer on path, which are offsets from
 * path.position. Start places the object on the first or last point, according to followStart.
 * Each Update turns the object toward the current point, instantly or by slerp. When the object is
 * within minError of that point, the index advances according to followMode. FixedUpdate pushes
 * the object forward along its facing, so travel comes from steering plus constant forward motion.
 * Clearing startEvent stops the motion, which Once mode does at the end of the path.
 */
using UnityEngine;

public class PathFollow : MonoBehaviour {
	
	public FollowMode followMode;
	public FollowStart followStart;
	
	public Transform path;
	
	Transform gameobj;
	PathRenderer pathRenderer;
	
	public float velocity = 1f;
	public bool smoothFollow;
	
	/// <summary>
	/// Unused here; points are read directly from pathRenderer.vecs.
	/// </summary>
	Vector3[] pathPoint = new Vector3[0];
	float distance;
	int currentPoint;
	
	public float minError = 0.5f;
	/// <summary>
	/// Either +1 or -1, and only PingPong changes it; it multiplies every index step.
	/// </summary>
	int direction = 1;
	bool startEvent = true;
	
	void Awake() {
		this.gameobj = transform;
		pathRenderer = path.GetComponent<PathRenderer>();
	}
	
	// Use this for initialization
	void Start () {
	
		switch(followStart) {
		
			case FollowStart.First:
				this.currentPoint = 0;			
				break;
			
			case FollowStart.Last:
				this.currentPoint = pathRenderer.vecs.Length-1;
				break;
		}
		
		gameobj.position = path.position + pathRenderer.vecs[currentPoint];
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 targetPoint = path.position + pathRenderer.vecs[currentPoint];
		Vector3 heading = targetPoint - transform.position;
		
		// Faces the target with the object's up axis toward world -x.
		Quaternion targetRotation = Quaternion.LookRotation(heading, Vector3.left);
		
		distance = Vector3.Distance(gameobj.position, targetPoint);
		
		if(!smoothFollow) {
			gameobj.rotation = targetRotation;
		} else {
			// The slerp factor is velocity × deltaTime, so the turn rate also scales with
			// velocity.
			gameobj.rotation = Quaternion.Slerp(gameobj.rotation, targetRotation, velocity*Time.deltaTime);
		}
		
		if(distance < minError) {
			
			switch(followStart) {
				
				case FollowStart.First:
				
					switch(followMode) {
						case FollowMode.Once:
						
							// Example with 4 points: arrivals advance the index 0→1→2→3, and
							// arriving at 3 stops the forward motion.
							if(currentPoint < pathRenderer.vecs.Length-1) {
								currentPoint += 1*direction;
							} else if(currentPoint == pathRenderer.vecs.Length-1) {
								startEvent = false;
							}
						
							break;
						
						case FollowMode.Repeat:
						
							if(currentPoint < pathRenderer.vecs.Length-1) {
								currentPoint += 1*direction;
							} else if(currentPoint == pathRenderer.vecs.Length-1) {
								// Repeat snaps the object back to point 0, while Loop below only
								// retargets point 0 and steers there.
								currentPoint = 0;
								gameobj.position = path.position + pathRenderer.vecs[currentPoint];
							}
						
							break;
						
						case FollowMode.PingPong:
							
							// Example with 3 points: arrivals give 0→1, then 1→2 with direction
							// set to -1, then 2→1, then 1→0 with direction set back to 1.
							if(currentPoint <= pathRenderer.vecs.Length-1) {
								currentPoint += 1*direction;
							}
							
							if(currentPoint == pathRenderer.vecs.Length-1) {
								direction = -1;
							}
							
							if(currentPoint == 0) {
								direction = 1;
							}
						
							break;
							
						case FollowMode.Loop:
							
							if(currentPoint < pathRenderer.vecs.Length-1) {
								currentPoint += 1*direction;
							} else if(currentPoint == pathRenderer.vecs.Length-1) {
								currentPoint = 0;
							}
							
							break;
					}
				
					break;
				
				case FollowStart.Last:
				
					switch(followMode) {
						case FollowMode.Once:
						
							// Starting from the last point, steps subtract direction, so direction
							// 1 walks toward index 0.
							if(currentPoint > 0) {
								currentPoint -= 1*direction;
							} else if(currentPoint == 0) {
								startEvent = false;
							}
						
							break;
						
						case FollowMode.Repeat:
						
							if(currentPoint > 0) {
								currentPoint -= 1*direction;
							} else if(currentPoint == 0) {
								currentPoint = pathRenderer.vecs.Length-1;
								gameobj.position = path.position + pathRenderer.vecs[currentPoint];
							}
						
							break;
						
						case FollowMode.PingPong:
							
							// Example with 3 points from index 2: arrivals give 2→1, then 1→0 with
							// direction set to -1, then 0→1, then 1→2 with direction set back to
							// 1.
							if(currentPoint >= 0) {
								currentPoint -= 1*direction;
							}
							
							if(currentPoint == 0) {
								direction = -1;
							}
							
							if(currentPoint == pathRenderer.vecs.Length-1) {
								direction = 1;
							}
						
							break;
							
						case FollowMode.Loop:
							
							if(currentPoint > 0) {
								currentPoint -= 1*direction;
							} else if(currentPoint == 0) {
								currentPoint = pathRenderer.vecs.Length-1;
							}
							
							break;
					}
				
					break;
			
			}
		}
	}
	
	/// <summary>
	/// Moves along the object's own forward axis; inside FixedUpdate, Time.deltaTime is the fixed
	/// step.
	/// </summary>
	void FixedUpdate() {		
		
		if(!startEvent) { return; }
		
		gameobj.Translate(Vector3.forward*velocity*Time.deltaTime);
	}
}
