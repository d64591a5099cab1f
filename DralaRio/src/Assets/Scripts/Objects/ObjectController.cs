/*
 * Moves a level object each physics step in one of several patterns: a straight move to an offset
 * point (once or back and forth), a square path stepped by a leg index, a turn to a target angle,
 * or a fall under gravity started by a trigger. ObjectMain calls InitObjectController from Awake,
 * ApplyObjectControllerUpdate from Update to run the fall and reset timers, and
 * ApplyObjectControllerFixedUpdate from FixedUpdate. In FixedUpdate the chosen MoveType branch
 * runs first and the vertical velocity is applied last. A wait gate made of wait, waitTime and
 * waitFor pauses motion between legs. The first state is copied into defaultValues so that reset
 * paths can restore it and check it.
 */
using UnityEngine;
using DralaRio.Transformation;
using DralaRio.Force;
using DralaRio.Database;
using DralaRio.Base;
using DralaRio.TimerEvents;

public class ObjectController : MonoBehaviour {
	
	public MoveType moveType;
	public MoveMode moveMode;
	/// <summary>
	/// Filled by the first InitObjectController, and overwritten on arrival when saveData is set;
	/// the reload and reset paths restore from it.
	/// </summary>
	public ObjectControllerClass defaultValues = new ObjectControllerClass();
	public ObjectControllerClass savedValues = new ObjectControllerClass();
	public bool saveData;
	/// <summary>
	/// Offset from the start position to the end position. RotateTo also uses it to pick the
	/// rotation axis.
	/// </summary>
	public Vector3 distance = new Vector3(0, 0, 0);
	/// <summary>
	/// Added to the start angles to give endRot. RotateTo uses it as the absolute target angles,
	/// and Constant mode uses it as a rate multiplier.
	/// </summary>
	public Vector3 rotate = new Vector3(0, 0, 0);
	public float speed;
	public float gravity;
	public float velocity;
	public bool useGravity;
	public bool onGround;
	/// <summary>
	/// wait is the pause length and waitTime is the Time.time at which the pause ends. MoveSquare
	/// and Rotate skip the step while waitFor is true.
	/// </summary>
	public float wait;
	public float waitTime;
	public float fallDelay;
	public bool waitFor = true;
	private float fallTime;
	private bool fallTrue;
	private float resetTimer;
	public bool resetTrue;
	
	private Vector3 startPos = new Vector3(0, 0, 0);
	private Vector3 endPos = new Vector3(0, 0, 0);
	public Vector3 startRot = new Vector3(0, 0, 0);
	public Vector3 endRot = new Vector3(0, 0, 0);
	public Vector3 currentRotation = new Vector3(0, 0, 0);
	/// <summary>
	/// Leg index passed by reference to Move.MoveSquare. It starts at 1, ObjectControllerToStatic
	/// sets it to 0, and Loop mode turns 0 back into 1.
	/// </summary>
	private int i = 1;
	public bool moveForward = false;
	public bool moveUp = false;
	public bool isMovingHorizontal = false;
	public bool isMovingVertical = false;
	public bool returnStartPosition = false;
	public bool startValuesStored = false;
	
	/// <summary>
	/// Must run before the first FixedUpdate. It fixes the start and end points from the current
	/// transform and starts the first wait. Only the first call copies the state into
	/// defaultValues, so a later re-init keeps the original defaults.
	/// </summary>
	public void InitObjectController(GameObject gameobj)
	{
		InitObjectPosition(gameobj);
		waitTime = Time.time + wait;
		if (!startValuesStored)
		{
			SaveObjectControllerValues(defaultValues);
			startValuesStored = true;
		}
	}

	private void InitObjectPosition(GameObject gameobj)
	{
		startPos = gameobj.transform.position;
		endPos = gameobj.transform.position + distance;
		startRot = gameobj.transform.eulerAngles;
		// For example, a start y of 30 plus a rotate y of 90 gives an endRot y of 120.
		endRot = new Vector3(gameobj.transform.eulerAngles.x + rotate.x, gameobj.transform.eulerAngles.y + rotate.y, gameobj.transform.eulerAngles.z + rotate.z);
	}
	
	public void ApplyObjectControllerUpdate(GameObject gameobj)
	{
		// The timers are polled here in Update, while all movement runs in FixedUpdate.
		if (fallTrue) ApplyFallTimerEvent();
		if (resetTrue) ApplyResetTimerEvent(gameobj);
	}
	
	public void ApplyObjectControllerFixedUpdate(GameObject gameobj, ObjectProperties objectProperties, ObjectTrigger objectTrigger)
	{
		if (useGravity)
		{
			// Gravity builds up only while the object is in the air; ObjectCollisionOnGround sets
			// onGround and zeroes velocity when it lands.
			if (!onGround) velocity = Force.ApplyGravity(velocity, gravity * Time.deltaTime, -(gravity));
		}
		
		switch (moveType)
		{
		case MoveType.None:
			waitFor = TimerEvents.ApplyTimer(waitFor, Time.time, waitTime);
			// The !fallTrue guard arms the fall only while fallTrue is clear. With a delay, the
			// fall timer starts and ApplyFallTimerEvent turns gravity on later; with zero delay,
			// gravity starts at once.
			if (objectProperties.objectActivator == ObjectActivator.Trigger && objectTrigger.triggerTrue && !fallTrue)
			{
				if (fallDelay != 0) InitFallTimerOnCollision();
				else useGravity = true;
				fallTrue = true;
			}
			break;
		case MoveType.MoveTo:
			waitFor = TimerEvents.ApplyTimer(waitFor, Time.time, waitTime);
			switch (moveMode)
			{
			case MoveMode.None:
				break;
			case MoveMode.Once:
				// Default and Player objects move by themselves once the wait is over. At endPos
				// the object is frozen and, with saveData, its end state becomes the new default.
				if (objectProperties.objectActivator == ObjectActivator.Default || objectProperties.objectActivator == ObjectActivator.Player)
				{
					if (TimerEvents.ApplyNextTime(waitTime, Time.time))
					{
						ObjectMoveTo(gameobj, endPos, speed * Time.deltaTime);
						ObjectControllerMovementDirection(gameobj);
					}
					// Unity's Vector3 == compares within a small tolerance.
					if (gameobj.transform.position == endPos)
					{
						ObjectControllerToStatic();
						if (saveData == true) SaveObjectControllerValues(defaultValues);
					}
				}
				else if (objectProperties.objectActivator == ObjectActivator.Trigger)
				{
					if (objectTrigger.triggerTrue)
					{
						if (TimerEvents.ApplyNextTime(waitTime, Time.time))
						{
							ObjectMoveTo(gameobj, endPos, speed * Time.deltaTime);
							ObjectControllerMovementDirection(gameobj);
						}
						if (gameobj.transform.position == endPos)
						{
							// With returnStartPosition the wait restarts, and if wait is nonzero
							// the first trigger controller is switched off. ObjectTrigger then
							// clears triggerTrue unless triggerOnce is set, which sends the object
							// back through the branch below. This needs at least one entry in
							// triggerController.
							if (returnStartPosition)
							{
								if (TimerEvents.ApplyNextTime(waitTime, Time.time))
								{
									waitTime = Time.time + wait;
								}
								if (wait != 0) objectTrigger.triggerController[0].isActive = false;
							}
							else if (!returnStartPosition)
							{
								ObjectControllerToStatic();
							}
							
							if (saveData == true) SaveObjectControllerValues(defaultValues);
						}
					}
					else if (!waitFor && !objectTrigger.triggerOnce)
					{
						// The object heads to the saved start position, not the startPos field.
						// moveForward is set opposite to the outbound direction: a start x of 0
						// and an end x of 5 give false.
						ObjectMoveTo(gameobj, defaultValues.startPos, speed * Time.deltaTime);
						if (startPos.x < endPos.x) moveForward = false; 
						else moveForward = true;
						
						if (gameobj.transform.position.x != startPos.x) isMovingHorizontal = true;
						else isMovingHorizontal = false;
					}
				}
				break;
			case MoveMode.Loop:
				if (objectProperties.objectActivator == ObjectActivator.Default || objectProperties.objectActivator == ObjectActivator.Player)
				{
					if (TimerEvents.ApplyNextTime(waitTime, Time.time))
					{
						ObjectMoveTo(gameobj, endPos, speed * Time.deltaTime);
						ObjectControllerMovementDirection(gameobj);
					}
					// Ping-pong: after arriving and waiting, start and end swap. For example, a
					// start of (0,0,0) and a distance of (4,0,0) give an end of (4,0,0); on
					// arrival the target becomes (0,0,0) and the wait restarts.
					if (gameobj.transform.position == endPos && TimerEvents.ApplyNextTime(waitTime, Time.time))
					{
						waitTime = Time.time + wait;
						Base.SwapValues(ref startPos, ref endPos);
					}
				}
				else if (objectProperties.objectActivator == ObjectActivator.Trigger)
				{
					if (objectTrigger.triggerTrue)
					{
						if (TimerEvents.ApplyNextTime(waitTime, Time.time))
						{
							ObjectMoveTo(gameobj, endPos, speed * Time.deltaTime);
							ObjectControllerMovementDirection(gameobj);
						}
						if (gameobj.transform.position == endPos)
						{
							waitTime = Time.time + wait;
							Base.SwapValues(ref startPos, ref endPos);
						}
					}
					else
					{
						// While the object is not triggered, the wait deadline is pushed forward
						// each time it expires. The object also returns toward its saved start
						// unless triggerOnce is set.
						if (TimerEvents.ApplyNextTime(waitTime, Time.time))
						{
							waitTime = Time.time + wait;
						}
						
						if (!objectTrigger.triggerOnce)
						{
							ObjectMoveTo(gameobj, defaultValues.startPos, speed * Time.deltaTime);
							moveForward = false;
							isMovingHorizontal = true;
						}
					}
					
				}
				break;
			}
			
			break;
		case MoveType.MoveSquare:
			waitFor = TimerEvents.ApplyTimer(waitFor, Time.time, waitTime);
			// This early return also skips ApplyToObject, so velocity is not applied during a
			// square-path or rotation pause.
			if (waitFor) return;
			ObjectMoveSquare(gameobj);
			break;
		case MoveType.Rotate2:
			break;
		case MoveType.Rotate:
			waitFor = TimerEvents.ApplyTimer(waitFor, Time.time, waitTime);
			if (waitFor) return;
			// RotateTo returns false once the target angle is reached. Loop mode then starts a
			// wait and swaps the target with startRot: with startRot y 0 and rotate y 90, the
			// object turns to 90 and then back to 0.
			switch (objectProperties.objectActivator)
			{
			case ObjectActivator.Default:
				switch (moveMode)
				{
				case MoveMode.Once:
					RotateTo(gameobj, rotate, speed);
					break;
				case MoveMode.Loop:
					if (!RotateTo(gameobj, rotate, speed))
					{
						ApplyNextWaitTimerEvent();
						Base.SwapValues(ref rotate, ref startRot);
					}
					break;
				}
				break;
			case ObjectActivator.Player:
				break;
			case ObjectActivator.Trigger:
				if (objectTrigger.triggerTrue)
				{
					switch (moveMode)
					{
					case MoveMode.Once:
						if (!RotateTo(gameobj, rotate, speed))
						{
							ApplyNextWaitTimerEvent();
						}
						break;
					case MoveMode.Loop:
						if (!RotateTo(gameobj, rotate, speed))
						{
							ApplyNextWaitTimerEvent();
							Base.SwapValues(ref rotate, ref startRot);
						}
						break;
					// Constant mode does not aim at an angle. It adds rotate times speed per
					// second for as long as the trigger holds.
					case MoveMode.Constant:
						gameobj.transform.eulerAngles = new Vector3(gameobj.transform.eulerAngles.x + rotate.x * speed * Time.deltaTime, 
						                                                 gameobj.transform.eulerAngles.y + rotate.y * speed * Time.deltaTime, 
						                                                 gameobj.transform.eulerAngles.z + rotate.z * speed * Time.deltaTime);
						break;
					}
				}
				else
				{
				}
				break;
			}
			break;
		default: 
			break;
		}
		// Called without a Space argument, Translate moves the object along its own up axis.
		ApplyToObject(gameobj);
	}
	
	public void ActivateObjectController()
	{
		waitTime = Time.time + wait;
	}
	
	private void ObjectMoveTo(GameObject gameobj, Vector3 to, float speed)
	{
		Move.MoveTo(gameobj, to, speed);
	}
	
	/// <summary>
	/// Advances the square path, then sets the flags from the position. An axis counts as moving
	/// while its coordinate lies strictly between start and end. The step at which that coordinate
	/// reaches either end starts the next wait.
	/// </summary>
	private void ObjectMoveSquare(GameObject gameobj)
	{
		Move.MoveSquare(gameobj, startPos, endPos, speed, ref i);
		
		if (moveMode == MoveMode.Loop && i == 0) i = 1;
		
		if (gameobj.transform.position.x != startPos.x && gameobj.transform.position.x != endPos.x)
		{
			isMovingHorizontal = true;
		}
		else
		{
			if (isMovingHorizontal) ApplyNextWaitTimerEvent();
			isMovingHorizontal = false;
		}
		
		if (isMovingHorizontal)
		{
			// moveForward and moveUp are set only when the leg index matches the direction, for
			// example i 1 with the start x below the end x. They are cleared when that axis stops.
			if (startPos.x < endPos.x && i == 1) moveForward = true;
			if (startPos.x > endPos.x && i == 3) moveForward = true;
		}
		else
		{
			moveForward = false;
		}
		
		if (gameobj.transform.position.y != startPos.y && gameobj.transform.position.y != endPos.y)
		{
			isMovingVertical = true;
		}
		else
		{
			if (isMovingVertical) ApplyNextWaitTimerEvent();
			isMovingVertical = false;
		}
		
		if (isMovingVertical)
		{
			if (startPos.y < endPos.y && i == 2) moveUp = true;
			if (startPos.y > endPos.y && i == 4) moveUp = true;
		}
		else
		{
			moveUp = false;
		}
	}
	
	private void ObjectRotateAround(GameObject gameobj, float speed)
	{
		Rotate.RotateAround(gameobj, rotate * speed * Time.deltaTime, Space.World);
	}
	
	/// <summary>
	/// Uses the first of x, y, z whose distance component, clamped to 0..1, equals exactly 1. It
	/// turns the object in world space toward To on that axis and returns true while turning. If no
	/// component equals 1, it always returns true.
	/// </summary>
	private bool RotateTo(GameObject gameobj, Vector3 To, float speed)
	{
		bool rotating = true;
		Vector3 axis = new Vector3(Mathf.Clamp01(distance.x), Mathf.Clamp01(distance.y), Mathf.Clamp01(distance.z));
		
		if (axis.x == 1)
		{
			float diff = Mathf.Abs(gameobj.transform.eulerAngles.x - To.x);
			// Finished when the rounded difference is 0 or 360, and the angle then snaps to To.
			// The 360 case covers wrap-around: 359.7 against a target of 0 rounds to 360.
			if (Mathf.Round(diff) == 0 || Mathf.Round(diff) == 360) 
			{
				rotating = false;
			}

			if (!rotating)
			{
				gameobj.transform.eulerAngles = new Vector3(To.x, gameobj.transform.eulerAngles.y, gameobj.transform.eulerAngles.z);
				return false;
			}
			
			// The direction comes from a plain comparison of the reported angle with the target.
			if (gameobj.transform.eulerAngles.x < To.x) Rotate.RotateAround(gameobj, axis * speed * Time.deltaTime, Space.World);
			else if (gameobj.transform.eulerAngles.x > To.x) Rotate.RotateAround(gameobj, axis * -(speed) * Time.deltaTime, Space.World);
			return true;
		}
		else if (axis.y == 1)
		{
			float diff = Mathf.Abs(gameobj.transform.eulerAngles.y - To.y);
			if (Mathf.Round(diff) == 0 || Mathf.Round(diff) == 360)
			{
				rotating = false;
			}
				
			if (!rotating)
			{
				gameobj.transform.eulerAngles = new Vector3(gameobj.transform.eulerAngles.x, To.y, gameobj.transform.eulerAngles.z);
				return false;
			}
			
			if (gameobj.transform.eulerAngles.y < To.y) Rotate.RotateAround(gameobj, axis * speed * Time.deltaTime, Space.World);
			else if (gameobj.transform.eulerAngles.y > To.y) Rotate.RotateAround(gameobj, axis * -(speed) * Time.deltaTime, Space.World);
			return true;
		}
		else if (axis.z == 1)
		{
			float diff = Mathf.Abs(gameobj.transform.eulerAngles.z - To.z);
			if (Mathf.Round(diff) == 0 || Mathf.Round(diff) == 360)
			{
				rotating = false;
			}
			
			if (!rotating)
			{
				gameobj.transform.eulerAngles = new Vector3(gameobj.transform.eulerAngles.x, gameobj.transform.eulerAngles.y, To.z);
				return false;
			}
				
			if (gameobj.transform.eulerAngles.z < To.z) Rotate.RotateAround(gameobj, axis * speed * Time.deltaTime, Space.World);
			else if (gameobj.transform.eulerAngles.z > To.z) Rotate.RotateAround(gameobj, axis * -(speed) * Time.deltaTime, Space.World);
			return true;
		}
		
		return true;
	}
	
	public void ObjectFlipRotationDirection()
	{
		rotate = new Vector3(rotate.x * -1, rotate.y * -1, rotate.z * -1);
	}
	
	private void ApplyToObject(GameObject gameobj)
	{
		gameobj.transform.Translate(new Vector3(0, velocity * Time.deltaTime, 0));
	}
	
	private void InitWaitTimerEvent()
	{
		waitTime = TimerEvents.InitTimer(wait);
	}
	
	private void ApplyWaitTimerEvent()
	{
		waitFor = TimerEvents.ApplyTimer(waitFor, Time.time, waitTime);
	}
	
	public void ApplyNextWaitTimerEvent() 
	{
		waitFor = TimerEvents.ApplyTimerNext(ref waitFor, ref waitTime, wait, Time.time);
	}
	
	public void InitFallTimerOnCollision() 
	{
		fallTrue = TimerEvents.ApplyTimerNext(ref fallTrue, ref fallTime, fallDelay, Time.time);
	}
	
	/// <summary>
	/// When the fall timer ends, gravity turns on unless the object is already grounded, and its
	/// move pattern is dropped.
	/// </summary>
	private void ApplyFallTimerEvent()
	{
		fallTrue = TimerEvents.ApplyTimer(fallTrue, Time.time, fallTime);
		if (!fallTrue) 
		{
			if (!onGround) useGravity = true;
			moveType = MoveType.None;
		}
	}
	
	public void ObjectCollisionOnGround()
	{
		// Only a downward velocity counts as landing, so contact while rising does not stop the
		// object.
		if (velocity < 0)
		{
			onGround = true;
			velocity = 0.0f;
		}
	}
	
	/// <summary>
	/// Freezes the object: MoveType.None, zero speed and gravity, cleared timers and leg index 0
	/// leave every movement branch idle.
	/// </summary>
	private void ObjectControllerToStatic()
	{
		moveType = MoveType.None;
		velocity = 0;
		useGravity = false;
		onGround = true;
		speed = 0;
		gravity = 0;
		i = 0;
		wait = 0;
		waitTime = 0;
		waitFor = false;
		fallDelay = 0;
		fallTime = 0;
		fallTrue = false;
	}
	
	/// <summary>
	/// Starts a reset countdown of 5, which Update polls through ApplyResetTimerEvent.
	/// </summary>
	public void ResetTimerNextEvent()
	{
		resetTrue = TimerEvents.ApplyTimerNext(ref resetTrue, ref resetTimer, 5, Time.time);
	}
	
	public void ApplyResetTimerEvent(GameObject gameobj)
	{
		resetTrue = TimerEvents.ApplyTimer(resetTrue, Time.time, resetTimer);
		// When the countdown ends, the defaults are reloaded. If the check fails, resetTrue is set
		// again so the reload is tried on a later Update.
		if (resetTrue == false)
		{
			LoadObjectControllerValues(defaultValues);
			if (!TestControllerValues())
			{
				resetTrue = true;
			}
		}
	}
	
	/// <summary>
	/// Horizontal movement holds while x lies strictly between the ends, and vertical movement
	/// holds until y equals the end y. If the two ends are equal on an axis, moveForward or moveUp
	/// keeps its old value.
	/// </summary>
	private void ObjectControllerMovementDirection(GameObject gameobj)
	{
		if (gameobj.transform.position.x != endPos.x && gameobj.transform.position.x != startPos.x) isMovingHorizontal = true;
		else isMovingHorizontal = false;
		
		if (gameobj.transform.position.y != endPos.y) isMovingVertical = true;
		else isMovingVertical = false;
		
		if (startPos.x < endPos.x) moveForward = true;
		else if (startPos.x > endPos.x) moveForward = false;
		
		if (startPos.y < endPos.y) moveUp = true;
		else if (startPos.y > endPos.y) moveUp = false;
	}
	
	/// <summary>
	/// startPos is taken from the live transform, so saving on arrival makes the end point the new
	/// start. startRot is copied from the field.
	/// </summary>
	public void SaveObjectControllerValues(ObjectControllerClass values)
	{
		values.moveType = moveType;
		values.moveMode = moveMode;
		values.startPos = gameObject.transform.position;
		values.endPos = endPos;
		values.distance = distance;
		values.rotate = rotate;
		values.startRot = new Vector3(startRot.x, startRot.y, startRot.z);
		values.speed = speed;
		values.gravity = gravity;
		values.wait = wait;
		values.fallDelay = fallDelay;
		values.useGravity = useGravity;
		values.onGround = onGround;
		values.waitFor = waitFor;
		values.fallTrue = fallTrue;
	}
	
	/// <summary>
	/// Puts the object back at the saved position and angles, restores the settings and zeroes
	/// velocity. waitTime, the leg index and the startRot field are left unchanged.
	/// </summary>
	public void LoadObjectControllerValues(ObjectControllerClass values)
	{
		moveType = values.moveType;
		moveMode = values.moveMode;
		gameObject.transform.position = values.startPos;
		startPos = values.startPos;
		endPos = values.endPos;
		distance = values.distance;
		rotate = values.rotate;
		gameObject.transform.eulerAngles = new Vector3(values.startRot.x, values.startRot.y, values.startRot.z);
		speed = values.speed;
		gravity = values.gravity;
		wait = values.wait;
		fallDelay = values.fallDelay;
		useGravity = values.useGravity;
		onGround = values.onGround;
		waitFor = values.waitFor;
		fallTrue = values.fallTrue;
		velocity = 0;
	}
	
	/// <summary>
	/// Checks a reload by comparing exactly with defaultValues, leaving out wait, fallDelay and
	/// startRot. Logs an error and returns false on any mismatch.
	/// </summary>
	public bool TestControllerValues()
	{
		if (moveType == defaultValues.moveType && moveMode == defaultValues.moveMode && gameObject.transform.position == defaultValues.startPos && endPos == defaultValues.endPos && distance == defaultValues.distance && rotate == defaultValues.rotate && speed == defaultValues.speed && gravity == defaultValues.gravity && useGravity == defaultValues.useGravity && onGround == defaultValues.onGround && waitFor == defaultValues.waitFor && fallTrue == defaultValues.fallTrue) 
		{
			return true;
		}
		else
		{
			Debug.LogError("TestControllerValues(): Check Failed!");
			return false;
		}
	}
	
	/// <summary>
	/// A lighter restore: only the position, the two ends and startRot are reset, and the wait
	/// restarts. Move type, speed and flags keep their current values.
	/// </summary>
	public void LoadDefaultProperties(GameObject gameobj)
	{
		gameobj.transform.position = defaultValues.startPos;
		startPos = defaultValues.startPos;
		endPos = defaultValues.endPos;
		startRot = defaultValues.startRot;
		waitTime = Time.time + wait;
	}
}
