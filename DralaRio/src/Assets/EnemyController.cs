/*
 * Moves an enemy GameObject between two patrol endpoints, applies vertical velocity and gravity,
 * plays an optional parabolic hop and turns it to face a direction or the player.
 * InitEnemyController must run first: it fixes startPos and endPos from the current position and
 * distance, derives direction from them, snapshots the tunables into defaultEnemyControllerValues
 * and looks up the player. Each frame, ApplyEnemyController updates velocity, advances the arc if
 * one is active and then translates the object by velocity. LoadDefaultEnemyControllerValues
 * returns the enemy to its snapshot and zeroes velocity.
 */
using DralaRio;
using UnityEngine;
using DralaRio.Base;
using DralaRio.Transformation;

public class EnemyController : MonoBehaviour {

	//--- Basic
	public DralaRio.Transformation.MovementType movementType;
	public	EnemyControllerValues	defaultEnemyControllerValues		=	new	EnemyControllerValues();
	public	float	velocity = 0,
					speed = 0,
					jumpPower = 0,
					gravity = 0;
	public	bool	useGravity = false;
	
	[System.NonSerialized]
	public	Vector3	startPos			=	new	Vector3(0, 0, 0),
					endPos				=	new	Vector3(0, 0, 0);
	public	Vector3	distance			= 	new	Vector3(0, 0, 0),
					direction			= 	new	Vector3(0, 0, 0);
	
	//--- Parabolic movement
	public	bool	useParabolicCurve		=	false;
	public	float	parabolicSpeed			=	0,
					parabolicHeight			=	0;
	private	float	parabolicVelocity		=	0;
	Vector3	parabolicStartPoint		=	Vector3.zero,
					parabolicEndPoint		=	Vector3.zero;
	[System.NonSerialized]	public	bool	doJump	=	false;
	//--- Effects	
	public	Transform	player;
	
//--------------------------------------------------------
    //------- BASIC
//--------------------------------------------------------
	public void	InitEnemyController(GameObject gameobj)
	{
		// Order matters: EnemyDirection reads the endPos set here, and the snapshot should hold
		// the computed endpoints.
		InitEnemyPosition(gameobj);
		EnemyDirection(gameobj);
		SaveDefaultEnemyControllerValues();
		
		// Needed by FaceDirectionOfPlayer and DistanceCheck; Find returns null when nothing
		// matches.
		player = transform.Find("/Player");
	}
	
	public void	ApplyEnemyController(GameObject gameobj, EnemyProperties enemyProperties, EnemyAnimation enemyAnimations)
	{
		if(useGravity){	ApplyGravity();	}
		
		if(useParabolicCurve)
		{
			// The accumulator modulo 1 gives the arc fraction t in [0,1); e.g. parabolicSpeed 2 at
			// 60 fps adds about 0.033 per frame.
			parabolicVelocity	+=	parabolicSpeed *  Time.deltaTime;
			gameobj.transform.position = ParabolicCurve(parabolicStartPoint, parabolicEndPoint, parabolicHeight, parabolicVelocity % 1);
			
			// Stopping at 0.9 keeps t from wrapping to 0, which would snap the object back to the
			// start point.
			if( parabolicVelocity % 1 >= 0.90f ){useParabolicCurve = false;}
		}else{parabolicVelocity	=	0;}
		
		// Runs even during an arc, so any velocity adds on top of the arc position.
		ApplyToEnemy(gameobj);
	}
	
	private void	InitEnemyPosition(GameObject gameobj)
	{
		startPos	=	gameobj.transform.position;
		// A yaw above 90 degrees counts as facing back; e.g. startPos (5,0,0), distance (3,0,0),
		// yaw 180 gives endPos (2,0,0).
		if(transform.eulerAngles.y > 90){	endPos	=	startPos - distance;	}
		else{								endPos	=	startPos + distance;	}
	}
	
	public void	EnemyDirection(GameObject gameobj)
	{
		// Normalizing the zero vector gives zero, so direction is zero when already at endPos.
		direction	=	(endPos - gameobj.transform.position).normalized;
	}
	
	public void	EnemyRotation(Vector3 position, Vector3 target, EnemyProperties enemyProperties)
	{
		Vector3				direction	= (target - position).normalized;
		Quaternion 			lookRotation = Quaternion.LookRotation( direction, Vector3.left);
		lookRotation 		*= Quaternion.Euler( new Vector3(0, 90, 0 ));
		// Slerp by 5·deltaTime eases toward the target each frame instead of snapping.
		enemyProperties.model.transform.rotation = Quaternion.Slerp(enemyProperties.model.transform.rotation, lookRotation, 5 * Time.deltaTime);
	}
	
	public void	EnemyModelRotation(GameObject gameobj)
	{
		Vector3				direction	= this.direction;
		// Dropping y keeps the turn horizontal.
		direction.y						= 0;
		Quaternion 			lookRotation = Quaternion.LookRotation(direction, Vector3.left);
		gameobj.transform.rotation		= Quaternion.Slerp(gameobj.transform.rotation, lookRotation, 10 * Time.deltaTime);
		gameobj.transform.eulerAngles	=	new Vector3(
		gameobj.transform.eulerAngles.x,
		Mathf.Clamp(gameobj.transform.eulerAngles.y, 120, 240),
		gameobj.transform.eulerAngles.z);
	}
	
	private void	ApplyGravity()
	{
		velocity =	DralaRio.Force.Force.ApplyGravity(velocity, gravity * Time.deltaTime, -gravity);
	}
	
	public void	EnemyMove(GameObject gameobj, Vector3 to, float speed)
	{
		Move.MoveTo(gameobj, to, speed);
	}
	
	public Vector3	EnemyMove(GameObject gameobj, Vector3 To, Vector3 distance, float velocity)
	{
		Vector3				position	=	gameobj.transform.position;
		float				x, y, z = 0;

		// Only axes with a nonzero distance move, by at most velocity; e.g. position (0,0,0), To
		// (5,2,0), distance (5,0,0), velocity 1 gives (1,0,0). The caller applies the result.
		if(distance.x != 0){	x = Mathf.MoveTowards(position.x, To.x, velocity);}
		else{					x = gameobj.transform.position.x;}
		if(distance.y != 0){	y = Mathf.MoveTowards(position.y, To.y, velocity);}
		else{					y = gameobj.transform.position.y;}
		if(distance.z != 0){	z = Mathf.MoveTowards(position.z, To.z, velocity);}
		else{					z = gameobj.transform.position.z;}
	
		return new Vector3(x, y, z);
	}
	
	public	void EnemySwapEndPosition(GameObject gameobj, bool swapNow){
		if(swapNow){
			if(distance.x != 0){Base.SwapValues(ref startPos.x, ref endPos.x);}
			if(distance.y != 0){Base.SwapValues(ref startPos.y, ref endPos.y);}
		} else {
			// Exact equality holds because MoveTowards lands exactly on its target once within one
			// step.
			if(gameobj.transform.position.x == endPos.x  && distance.x != 0){Base.SwapValues(ref startPos.x, ref endPos.x);}
			if(gameobj.transform.position.y == endPos.y  && distance.y != 0){Base.SwapValues(ref startPos.y, ref endPos.y);}
		}
	}
	
	private void	ApplyToEnemy(GameObject gameobj)
	{
		// Translate uses local space by default, so this moves along the object's own up axis.
		gameobj.transform.Translate( new Vector3(0, velocity * Time.deltaTime, 0) );
	}
	
	private void LoopMove(GameObject gameobj, string axis)
	{
		axis	=	axis.ToUpper();
		switch(axis)
		{
		case	"X":
			if (gameobj.transform.position.x == endPos.x){Base.SwapValues(ref startPos, ref endPos);}
			break;
		case	"Y":
			if (gameobj.transform.position.y == distance.y){Base.SwapValues(ref startPos, ref distance);}
			break;
		case	"Z":
			if (gameobj.transform.position.z == distance.z){Base.SwapValues(ref startPos, ref distance);}
			break;
		default:
			if (gameobj.transform.position == distance){Base.SwapValues(ref startPos, ref distance);}
			break;
		}
	}
	
	public	void	EnemyJump(GameObject gameobj, float power)
	{
		// Gravity then pulls this impulse back down through ApplyGravity.
		velocity			+=	power;
	}
	
	public void	SetParabolicCurveParameters(Vector3 startPoint, Vector3 endPoint){
		parabolicStartPoint	=	startPoint;
		parabolicEndPoint		=	endPoint;
	}
	
	public Vector3 ParabolicCurve( Vector3 startPoint, Vector3 endPoint, float height, float t)
	{
		// For nearly level endpoints the bump is straight up; e.g. (0,0,0) to (4,0,0), height 2, t
		// 0.5 gives (2,2,0).
		if(Mathf.Abs(startPoint.y - endPoint.y) < 0.1f)
		{
			Vector3 travelDirection = endPoint - startPoint;
		    Vector3 result = startPoint + t * travelDirection;
		    result.y += Mathf.Sin(t * Mathf.PI) * height;
		    return result;	
		}else
		{
			Vector3 travelDirection = endPoint - startPoint;
		    Vector3 levelDirection = endPoint - new Vector3(startPoint.x, endPoint.y, startPoint.z);
		    Vector3 right = Vector3.Cross(travelDirection, levelDirection);
		    // Produces a vector perpendicular to the travel line within the vertical plane.
		    Vector3 up = Vector3.Cross(right, travelDirection);
		    if(endPoint.y > startPoint.y)
		    {
		    	// Flipping keeps the bump upward; e.g. (0,0,0) to (4,2,0) otherwise gives up
		    	// (16,-32,0).
		    	up = -up;	
		    }
		    Vector3 result = startPoint + t * travelDirection; 
		    result += (Mathf.Sin(t * Mathf.PI) * height * up.normalized); 
		    return result;	
		}
	}
	
	//------- Effect
	
	private	bool	DistanceCheck()
	{
		float 	distanceLeft	= 	transform.position.x - player.transform.position.x;
	
		if(distanceLeft < 10){	return true;}
		return false;
	}
	
	public	void	FaceDirectionOfPlayer(GameObject gameobj)
	{
		float 	distanceLeft	= 	gameobj.transform.position.x - player.transform.position.x;
		
		// At equal x, neither branch runs, so the rotation and direction stay as they were.
		if(distanceLeft > 0 )
		{
			gameObject.transform.eulerAngles = new Vector3(gameobj.transform.eulerAngles.x, 180, gameobj.transform.eulerAngles.z);
			direction	=	Vector3.left;
		}else if(distanceLeft < 0)
		{
			gameObject.transform.eulerAngles = new Vector3(gameobj.transform.eulerAngles.x, 0, gameobj.transform.eulerAngles.z);
			direction	=	Vector3.right;
		}
	}
		
	//------- Save & Load
	public	void	SaveDefaultEnemyControllerValues()
	{
		defaultEnemyControllerValues.CreateValues(startPos,  endPos,  distance,  speed,  jumpPower,  gravity,  useGravity, parabolicSpeed, parabolicHeight);
	}
	
	public	void	LoadDefaultEnemyControllerValues(GameObject gameobj)
	{
		// The chained assignment puts the object back at the saved start and resets startPos to
		// match.
		startPos	=	gameobj.transform.position			=	defaultEnemyControllerValues.startPos;
		endPos									=	defaultEnemyControllerValues.endPos;
		distance								=	defaultEnemyControllerValues.distance;
		// Zeroing stops a jump or fall from carrying over into the restored state.
		velocity		=	0;
		speed								=	defaultEnemyControllerValues.speed;
		jumpPower								=	defaultEnemyControllerValues.jumpPower;
		gravity			=	defaultEnemyControllerValues.gravity;
		useGravity							=	defaultEnemyControllerValues.useGravity;
		
	}

}
