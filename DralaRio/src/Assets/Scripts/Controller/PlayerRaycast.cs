/*
 * Runs the player's per-physics-step collision and targeting probes with capsule casts, snapping
 * the player onto floors, under ceilings and against walls, and records the results in public
 * flags and fields that other player components read. The owning code must call InitPlayerRaycast
 * once to build the debug markers, then ApplyPlayerRaycastFixedUpdate every fixed step. Each step
 * first carries the player along with the platform it stood on, then casts down, up, right and
 * left, picks a shooting target, re-anchors to the platform, drags any grabbed block, and finally
 * updates the debug visuals. The casts share state through fields such as activePlatform,
 * activeGameobject and hitNormal, so their call order within the step matters.
 */
using UnityEngine;

public class PlayerRaycast : MonoBehaviour {

	/// <summary>
	/// Set by CapsuleCastDown: true while the downward cast found ground this step, false after a
	/// step with no hit.
	/// </summary>
	public bool raycastDown;
	/// <summary>
	/// Set by CapsuleCastUp when the upward cast touches something above the player.
	/// </summary>
	public bool raycasthitTop;
	public bool raycastLeft;
	public bool raycastRight;
	/// <summary>
	/// Written by CapsuleCastDown and then CapsuleCastUp, so when both hit, the ceiling's normal is
	/// what remains after the step.
	/// </summary>
	public Vector3 hitNormal = new Vector3(0f, 0f, 0f);
	/// <summary>
	/// Object under the player from the last downward hit; null when standing on nothing, which
	/// turns off platform following.
	/// </summary>
	public GameObject activePlatform;
	/// <summary>
	/// Player position in the platform's local space, recorded at the end of the previous step so
	/// the platform's movement since then can be measured.
	/// </summary>
	public Vector3 activeLocalPoint;
	public Vector3 activeGlobalPoint;
	/// <summary>
	/// Block currently grabbed with Fire3 by a side cast; it is repositioned beside the player each
	/// step until the button is released.
	/// </summary>
	public GameObject activeGameobject;
	/// <summary>
	/// Reach of the shooting capsule cast in world units.
	/// </summary>
	private float capsuleDistance = 40f;

	/// <summary>
	/// Layer bit mask used by all four movement casts; it lets them hit only layers 2, 9 and 15.
	/// </summary>
	private LayerMask layerMask = (1 << 2) | (1 << 9) | (1 << 15);
	private LayerMask layerMask2 = (1 << 9) | (1 << 15);
	/// <summary>
	/// Total number of hit points found by the four movement casts in the last step.
	/// </summary>
	public int hitPoints;

	public GameObject debugCollider;
	private Vector3[] raycastDownHitPoints;							// Store hit points for downward raycast
	private Vector3[] raycastRightHitPoints;						// Store hit points for right sideway raycast
	private Vector3[] raycastLeftHitPoints;							// Store hit points for left sideway raycast
	private Vector3[] raycastUpHitPoints;							// Store hit points for upwards raycast

	public GameObject[] debugTransforms;
	public bool showRaycastCollisionBoxes;
	public bool activateCollisionBoxes;
	public bool showRaycastCollisionPoints;
	public bool activateCollisionPoints;
	public bool showRaycastTargeting;
	public bool activateDebug;
	public GameObject debugSphere;
	public GameObject debugCube;

	private GameObject[] debugRaycastDown = new GameObject[5];
	private GameObject[] debugRaycastUp = new GameObject[5];
	private GameObject[] debugRaycastLeft = new GameObject[5];
	private GameObject[] debugRaycastRight = new GameObject[5];
	/// <summary>
	/// Each sphere is parked at the player's position when its cast finds nothing, which
	/// DebugActiveHitPoints uses to hide it.
	/// </summary>
	public GameObject[] debugActiveHitPoint = new GameObject[4]; // Raycast Down, Up, Right, Left
	private GameObject debugActiveTarget;

	/// <summary>
	/// Lets other code turn the floor probe off; while false, raycastDown and activePlatform keep
	/// their last values.
	/// </summary>
	public bool castRayDown = true;
	public bool castRayUp = true;
	
	public Vector3 moveDist = new Vector3(0f, 0f, 0f);
	public Vector3 contactDistance = new Vector3(0f, 0f, 0f);

	/// <summary>
	/// Rebuilt each step to the length of the shooting cast's hit list, or emptied when a single
	/// background hit is rejected.
	/// </summary>
	public RaycastHit[] projectileRaycastHits = new RaycastHit[0];
	/// <summary>
	/// Target chosen by PlayerShootCapsuleCast: the nearest visible enemy, or else a background hit
	/// near the head line; a default RaycastHit means no target.
	/// </summary>
	public RaycastHit projectileNearestHit = new RaycastHit();

	/// <summary>
	/// Must run before the first fixed update, because every cast writes to debugActiveHitPoint
	/// entries, and those are null until created here; a scene object named "Debug" and both debug
	/// prefabs must exist or this throws.
	/// </summary>
	public void InitPlayerRaycast(GameObject gameobj)
	{
		CreateRaycastDebug(debugRaycastDown, "Player", Color.red);
		CreateRaycastDebug(debugRaycastUp, "Player", Color.blue);
		CreateRaycastDebug(debugRaycastLeft, "Player", Color.green);
		CreateRaycastDebug(debugRaycastRight, "Player", Color.yellow);

		for(int i=0; i < debugActiveHitPoint.Length; i++)
		{
			debugActiveHitPoint[i] = Instantiate(debugSphere) as GameObject;
			debugActiveHitPoint[i].name = "debugSphere_ActiveHitPoint_" + i;
			debugActiveHitPoint[i].renderer.material.color = new Color(1f, 0f, 0.75f, 0.75f);
			debugActiveHitPoint[i].renderer.enabled = false;
			debugActiveHitPoint[i].transform.parent = GameObject.Find("Debug").transform;
		}
		debugActiveTarget = Instantiate(debugSphere) as GameObject;
		debugActiveTarget.name = "debugSphere_ActiveTarget";
		debugActiveTarget.renderer.material.color = new Color(0f, 1f, 0.33f, 0.75f);
		debugActiveTarget.renderer.enabled = false;
		debugActiveTarget.transform.parent = GameObject.Find("Debug").transform;
	}

	/// <summary>
	/// Ordering matters: the platform delta is applied before the casts, so the floor cast sees the
	/// player where the platform carried it, and the anchor is re-recorded only after the casts
	/// have snapped the player.
	/// </summary>
	public void ApplyPlayerRaycastFixedUpdate(GameObject gameobj, PlayerProperties playerProperties, PlayerController playerController, PlayerTrigger playerTrigger, PlayerGameplay playerGameplay, PlayerInventory playerInventory)
	{
		Vector3 localVelocity = Vector3.zero;
		// Example: the anchor was at x=4 last step and the platform moved right by 0.3, so
		// TransformPoint gives x=4.3 and the player is translated by 0.3. The z component is
		// zeroed to keep the player on its plane.
		if(activePlatform != null)
		{
			// The platform has moved since the last frame, replicate its movement.
			Vector3 newGlobalPoint = activePlatform.transform.TransformPoint(activeLocalPoint);
			localVelocity = newGlobalPoint - activeGlobalPoint;
			localVelocity.z = 0;

			if (localVelocity != Vector3.zero)
			{
				gameobj.transform.Translate(localVelocity);
			}
		}

		if(castRayDown)
		{
			CapsuleCastDown(gameobj, playerController);
		}
		if(castRayUp)
		{
			CapsuleCastUp(gameobj);
		}
		CapsuleCastRight(gameobj, playerController);
		CapsuleCastLeft(gameobj, playerController);
		PlayerShootCapsuleCast(gameobj, playerProperties, playerController, playerGameplay);

		// Re-anchoring after the casts keeps next step's delta from including this step's own
		// snapping or walking.
		if(activePlatform != null)
		{
			activeGlobalPoint = gameobj.transform.position;
			activeLocalPoint = activePlatform.transform.InverseTransformPoint(gameobj.transform.position);
		}

		// Object Interaction
		if(Input.GetButtonUp("Fire3"))
		{
			activeGameobject = null;
		}
		if(activeGameobject != null)
		{
			BlockController blockController = activeGameobject.GetComponent<BlockController>();
			// Pushing toward a side the block marks as disabled ends the whole step early, so the
			// hit-point tally and debug drawing are skipped for that step.
			if(playerController.direction.x == 1 && playerController.velocity.x > 0.01f && blockController.disabledRight)
			{ 
				return;
			}
			if(playerController.direction.x == -1 && playerController.velocity.x < -0.01f && blockController.disabledLeft)
			{ 
				return;
			}

			// The block is placed against whichever side of the player it sits on. The player's
			// collider edge plus half the block's width plus a 0.85 gap gives the block's x.
			// Example: the player's max x is 10 and the block is 2 wide, so a block to the right
			// ends up at x = 10 + 1 + 0.85 = 11.85.
			float objectWidth = activeGameobject.collider.bounds.size.x / 2;
			Vector3 objectPosition = (gameobj.transform.position - activeGameobject.transform.position).normalized;
			if(objectPosition.x < 0)
			{
				activeGameobject.transform.position = new Vector3(gameobj.transform.collider.bounds.max.x + objectWidth + 0.85f
				                                                  , activeGameobject.transform.position.y
				                                                  , activeGameobject.transform.position.z
				                                                  );
			}
			if(objectPosition.x > 0)
			{
				activeGameobject.transform.position = new Vector3(gameobj.transform.collider.bounds.min.x - objectWidth - 0.85f
				                                                  , activeGameobject.transform.position.y
				                                                  , activeGameobject.transform.position.z
				                                                  );
			}
		}

		// Sums the lengths of the four hit-point arrays, counting an array that has not been
		// created yet as zero.
		int debugHitPoints = 0;
		if(raycastDownHitPoints != null)
			debugHitPoints += raycastDownHitPoints.Length;
		if(raycastUpHitPoints != null)
			debugHitPoints += raycastUpHitPoints.Length;
		if(raycastLeftHitPoints != null)
			debugHitPoints += raycastLeftHitPoints.Length;
		if(raycastRightHitPoints != null)
			debugHitPoints += raycastRightHitPoints.Length;
		hitPoints = debugHitPoints;

		DebugPlayerRaycast(gameobj);
	}

	/// <summary>
	/// Sweeps a thin horizontal capsule, spanning the collider's width at its vertical centre, 2.5
	/// units downward.
	/// </summary>
	public void CapsuleCastDown(GameObject gameobj, PlayerController playerController)
	{
		float capsuleRadius = 0.1f;
		Vector3 capsuleBottom = new Vector3(gameobj.collider.bounds.min.x, gameobj.collider.bounds.center.y, 0);
		Vector3 capsuleTop = new Vector3(gameobj.collider.bounds.max.x, gameobj.collider.bounds.center.y, 0);

		{
			RaycastHit[] hits = Physics.CapsuleCastAll(capsuleBottom, capsuleTop, capsuleRadius, -Vector3.up, 2.5f, layerMask.value);
			raycastDownHitPoints = new Vector3[hits.Length];

			// Each pass rescans all hits for the highest point, so every pass lands on the same
			// topmost surface. The player's y is set 2.55 above it. Example: a top hit at y=3.0
			// puts the player at y=5.55.
			for(int i=0; i < hits.Length; i++)
			{
				RaycastHit hit = hits[i];

				raycastDownHitPoints[i] = hits[i].point;
				foreach(RaycastHit t in hits)
				{
					if(t.point.y > hit.point.y)
						hit = t;
				}
				Vector3 hitPoint = hit.point;
				debugActiveHitPoint[0].transform.position = hitPoint;

				hitNormal = hit.normal;
				activePlatform = hit.transform.gameObject;

				// Calls the jump-delay hook only on the step the player goes from airborne to
				// grounded, because raycastDown is still false from the previous step at that
				// moment.
				if(playerController.useGravity && !raycastDown)
				{
					playerController.AddNextJumpDelay();
				}

				raycastDown = true;
				gameobj.transform.position = new Vector3(gameobj.transform.position.x, hitPoint.y + 2.55f, gameobj.transform.position.z);
			}
				
			
			// Player hit no target with raycastDown
			if(hits.Length == 0)
			{
				raycastDown = false;
				hitNormal = Vector3.zero;
				activePlatform = null;
				debugActiveHitPoint[0].transform.position = gameobj.transform.position;
			}
		}
	}


	/// <summary>
	/// Mirrors CapsuleCastDown with an upward sweep, but keeps the lowest ceiling point and pushes
	/// the player below it.
	/// </summary>
	public void CapsuleCastUp(GameObject gameobj)
	{
		float capsuleRadius = 0.1f;
		Vector3 capsuleBottom = new Vector3(gameobj.collider.bounds.min.x, gameobj.collider.bounds.center.y, 0);
		Vector3 capsuleTop = new Vector3(gameobj.collider.bounds.max.x, gameobj.collider.bounds.center.y, 0);

		{
			RaycastHit[] hits = Physics.CapsuleCastAll(capsuleBottom, capsuleTop, capsuleRadius, Vector3.up, 2.5f, layerMask.value);
			raycastUpHitPoints = new Vector3[hits.Length];

			for(int i=0; i < hits.Length; i++)
			{
				RaycastHit hit = hits[i];

				Vector3 hitPoint = Vector3.zero;
				raycastUpHitPoints[i] = hits[i].point;
				// Picks the lowest hit point. A y of exactly zero is taken as "not yet set", so
				// the first hit seeds the minimum. The player is then placed 2.55 below it.
				foreach(RaycastHit t in hits)
				{
					if(hitPoint.y == 0 || hitPoint.y > t.point.y)
						hitPoint = t.point;
				}
				debugActiveHitPoint[1].transform.position = hitPoint;

				// The normal comes from the current loop entry, not from the chosen lowest point,
				// so after the loop it belongs to the last hit in the array.
				hitNormal = hit.normal;
		
				raycasthitTop = true;
				gameobj.transform.position = new Vector3(gameobj.transform.position.x, hitPoint.y - 2.55f, gameobj.transform.position.z);
			}

			if(hits.Length == 0)
			{
				raycasthitTop = false;
				debugActiveHitPoint[1].transform.position = gameobj.transform.position;
			}
		}
	}
	
	
	/// <summary>
	/// Sweeps a vertical capsule 1 unit right from the collider's centre. Its ends are inset by the
	/// radius plus 0.1 from the top and bottom, so floor and ceiling contacts are less likely to
	/// register as walls.
	/// </summary>
	public void CapsuleCastRight(GameObject gameobj, PlayerController playerController)
	{
		float capsuleRadius = 0.1f;
		Vector3 capsuleBottom = new Vector3(gameobj.collider.bounds.center.x, gameobj.collider.bounds.min.y + capsuleRadius + 0.1f, 0);
		Vector3 capsuleTop = new Vector3(gameobj.collider.bounds.center.x, gameobj.collider.bounds.max.y - capsuleRadius - 0.1f, 0);

		RaycastHit[] hits = Physics.CapsuleCastAll(capsuleBottom, capsuleTop, capsuleRadius, Vector3.right, 1f, layerMask.value);
		raycastRightHitPoints = new Vector3[hits.Length];
		
		for(int i=0; i < hits.Length; i++)
		{
			RaycastHit hit = hits[i];
			// The search starts 1 unit right of the player; the 0.2 slack below lets hits up to
			// 1.2 units right of the player count as a wall.
			Vector3 hitPoint = gameobj.transform.position + Vector3.right;
			Vector3 hitNormal = Vector3.zero;

			raycastRightHitPoints[i] = hits[i].point;
			
			raycastRight = true;

			ObjectClass objectClass = ObjectClass.None;
			if(hit.transform.GetComponent<ObjectType>() != null)
			{
				objectClass = hit.transform.GetComponent<ObjectType>().objectClass;
			}

			{
				foreach(RaycastHit t in hits)
				{	
					// Any right-side hit stops horizontal velocity, even if the player is not
					// snapped.
					playerController.velocity.x = 0f;
					if(t.point.x <= hitPoint.x + 0.2f)
					{
						// A wall counts only when its normal points mostly left (x below -0.5).
						// The player is then moved 1.2 left of the contact, and only while moving
						// or facing right, so walking away from a wall is not blocked.
						if(t.normal.x < -0.5f)
						{
							hitPoint = t.point;
							hitNormal = hit.normal;
							if(hitNormal.x < -0.5f)
							{
								if(playerController.globalVelocity.x > 0 || playerController.direction.x == 1)
								{
									debugActiveHitPoint[2].transform.position = hitPoint;
									gameobj.transform.position = new Vector3(hitPoint.x - 1.2f, gameobj.transform.position.y, gameobj.transform.position.z);
								}
							}
						}
					}

					// A block that is not grounded cancels any grab and ends the method
					// immediately, skipping the remaining hits.
					if(objectClass == ObjectClass.Block)
					{
						BlockController blockController = hit.transform.GetComponent<BlockController>();
						if(!blockController.onGround)
						{
							activeGameobject = null;
							return;
						}
						// Grabbing needs the block face within 0.3 past the current contact, a
						// left-facing normal and Fire3 held this step.
						if(t.point.x <= hitPoint.x + 0.3f)
						{
							if(t.normal.x < -0.5f && Input.GetButton("Fire3"))
							{
								activeGameobject = hit.transform.gameObject;
							}
						}
					}
				}
			}
		}
		
		// Player hit no target with raycastRight
		if(hits.Length == 0)
		{
			debugActiveHitPoint[2].transform.position = gameobj.transform.position;
			raycastRight = false;
		}
	}
	
	/// <summary>
	/// Mirror of CapsuleCastRight. Here the wall normal must exceed 0.7 instead of -0.5 in
	/// magnitude, and the player is snapped 1.25 right of the contact instead of 1.2.
	/// </summary>
	public void CapsuleCastLeft(GameObject gameobj, PlayerController playerController)
	{
		float capsuleRadius = 0.1f;
		Vector3 capsuleBottom = new Vector3(gameobj.collider.bounds.center.x, gameobj.collider.bounds.min.y + capsuleRadius + 0.1f, 0);
		Vector3 capsuleTop = new Vector3(gameobj.collider.bounds.center.x, gameobj.collider.bounds.max.y - capsuleRadius - 0.1f, 0);

		RaycastHit[] hits = Physics.CapsuleCastAll(capsuleBottom, capsuleTop, capsuleRadius, Vector3.left, 1f, layerMask.value);
		raycastLeftHitPoints = new Vector3[hits.Length];
		
		for(int i=0; i < hits.Length; i++)
		{
			RaycastHit hit = hits[i];
			Vector3 hitPoint = gameobj.transform.position + Vector3.left;
			Vector3 hitNormal = Vector3.zero;

			raycastLeftHitPoints[i] = hits[i].point;
			
			raycastLeft = true;

			ObjectClass objectClass = ObjectClass.None;
			if(hit.transform.GetComponent<ObjectType>() != null)
			{
				objectClass = hit.transform.GetComponent<ObjectType>().objectClass;
			}
			
			{
				foreach(RaycastHit t in hits)
				{
					playerController.velocity.x = 0f;
					// Hits within 1.2 units left of the player count, because the search starts 1
					// unit left and allows 0.2 slack.
					if(t.point.x >= hitPoint.x - 0.2f)
					{
						if(t.normal.x > 0.7f)
						{
							hitPoint = t.point;
							hitNormal = hit.normal;
							if(hitNormal.x > 0.7f)
							{
								if(playerController.globalVelocity.x < 0 || playerController.direction.x == -1)
								{
									debugActiveHitPoint[3].transform.position = hitPoint;
									gameobj.transform.position = new Vector3(hitPoint.x + 1.25f, gameobj.transform.position.y, gameobj.transform.position.z);
								}
							}
						}
					}

					if(objectClass == ObjectClass.Block)
					{
						BlockController blockController = hit.transform.GetComponent<BlockController>();
						if(!blockController.onGround)
						{
							activeGameobject = null;
							return;
						}
						if(t.point.x >= hitPoint.x - 0.3f)
						{
							if(t.normal.x > 0.7f && Input.GetButton("Fire3"))
							{
								activeGameobject = hit.transform.gameObject;
							}
						}
					}
				}
			}
		}
		
		// Player hit no target with raycastLeft
		if(hits.Length == 0)
		{	
			debugActiveHitPoint[3].transform.position = gameobj.transform.position;
			raycastLeft = false;
		}
	}



	/// <summary>
	/// Casts a 4-unit-tall vertical capsule, centred on the player, up to capsuleDistance in the
	/// facing direction, on all layers. Any vertical input overrides the facing direction, so shots
	/// go straight up or down.
	/// </summary>
	public void PlayerShootCapsuleCast(GameObject gameobj, PlayerProperties playerProperties, PlayerController playerController, PlayerGameplay playerGameplay)
	{
		float capsuleRadius = 0.1f;
		float verticalInput = Input.GetAxisRaw("Vertical");
		// Set Vector3 to point at which where raycast 
		Vector3 raycastDirection = new Vector3(playerController.direction.x, verticalInput, 0f);
		Vector3 capsuleBottom = gameobj.transform.position + new Vector3(0, -2f, 0f);
		Vector3 capsuleTop = gameobj.transform.position + new Vector3(0, 2f, 0f);

		if(Input.GetAxisRaw("Vertical") != 0)
		{
			raycastDirection.x = 0;
		}

		RaycastHit[] capsuleRaycastHits = Physics.CapsuleCastAll(capsuleBottom, capsuleTop, capsuleRadius, raycastDirection, capsuleDistance);

		// Divide hits to array of background and enemy layer
		// Loop through capsuleRaycastHits and copy each RaycastHit to the corresponding array. Use counter to increment correct index when values were added. Tag determines the filter, whether the hit belongs to enemy or rest.
		int enemyRaycastHitsLength = 0;
		int backgroundRaycastHitsLength = 0;
		for(int i=0; i < capsuleRaycastHits.Length; i++)
		{
			if(capsuleRaycastHits[i].transform.tag != "Enemy")
			{
				backgroundRaycastHitsLength++;
				continue;
			}
			enemyRaycastHitsLength++;
		}
		projectileRaycastHits = new RaycastHit[capsuleRaycastHits.Length];
		RaycastHit[] projectileEnemyRaycastHits = new RaycastHit[enemyRaycastHitsLength];
		RaycastHit[] projectileBackgroundRaycastHits = new RaycastHit[backgroundRaycastHitsLength];

		int enemyCounter = 0;
		int backgroundCounter = 0;
		for(int i=0; i < capsuleRaycastHits.Length; i++)
		{
			// Add hit to enemy array if tag is Enemy
			if(capsuleRaycastHits[i].transform.tag == "Enemy")
			{
				projectileEnemyRaycastHits[enemyCounter] = capsuleRaycastHits[i];
				enemyCounter++;
				continue; 
			}

			// Else, add hit to background array and increment
			projectileBackgroundRaycastHits[backgroundCounter] = capsuleRaycastHits[i];
			backgroundCounter++;
		}

		// Get head position, added slight upward position
		Vector3 physicalPlayerPosition = new Vector3(gameobj.transform.position.x, gameobj.transform.position.y + 2, gameobj.transform.position.z);
		// On first run, set first target otherwise check it the newest array element is closer then the last one
		RaycastHit hitLine;
		enemyCounter = 0;
		// enemyCounter here counts accepted enemies. The first enemy with a clear line from the
		// head is taken, and later ones replace it only if closer and also visible.
		for(int b=0; b < projectileEnemyRaycastHits.Length; b++)
		{
			// Set values if no enemy in sight was found yet or the checked range is smaller 

			if(enemyCounter == 0 || projectileEnemyRaycastHits[b].distance < projectileNearestHit.distance)
			{
				if( !Physics.Linecast(physicalPlayerPosition, projectileEnemyRaycastHits[b].point, out hitLine) )
				{
					projectileNearestHit = projectileEnemyRaycastHits[b];
					enemyCounter++;
				}
			}
		}

		// If no projectile targets were found
		if(enemyCounter == 0)
		{
			// Check if there are background hits
			for(int c=0; c < projectileBackgroundRaycastHits.Length; c++)
			{
				if(c == 0 || projectileBackgroundRaycastHits[c].distance <= projectileNearestHit.distance)
				{
					if(c == 0) { projectileNearestHit = projectileBackgroundRaycastHits[0]; }
					// Set value based on direction
					float projectileHitLimiter = 0;
					if(raycastDirection.y == 0)
					{
						projectileHitLimiter = Mathf.Abs(projectileBackgroundRaycastHits[c].point.y - physicalPlayerPosition.y);
					}
					else
					{
						projectileHitLimiter = Mathf.Abs(projectileBackgroundRaycastHits[c].point.x - physicalPlayerPosition.x);
					}
					
					// With exactly one background hit that is off the head line, the target and
					// the hit list are cleared. With several hits, the first one stays the target
					// unless a closer-or-equal one is on the line.
					if(projectileBackgroundRaycastHits.Length == 1)
					{
						if(projectileHitLimiter < 0.1f)
						{
							projectileNearestHit = projectileBackgroundRaycastHits[c];
							
						}	
						else 
						{ 
							projectileNearestHit = new RaycastHit();
							projectileRaycastHits = new RaycastHit[0];
						}
						
					}
					else
					{
						if(projectileHitLimiter < 0.1f)
						{
							projectileNearestHit = projectileBackgroundRaycastHits[c];
						}
					}
				}
			}
		}
		// NO projectile hits along path
		if(capsuleRaycastHits.Length == 0) { projectileNearestHit = new RaycastHit(); }
	}

	/// <summary>
	/// Each activate flag is a one-shot request: the matching show flag gives the wanted
	/// visibility, and the activate flag applies it once and is then cleared. The markers still
	/// follow the casts every step.
	/// </summary>
	private void DebugPlayerRaycast(GameObject gameobj)
	{
		// Targeting
		if(showRaycastTargeting)
		{
			debugActiveTarget.renderer.enabled = true;
			DebugActiveTarget(gameobj);
		}
		else
		{
			debugActiveTarget.renderer.enabled = false;
		}

		// Collision points
		if(showRaycastCollisionPoints)
		{
			if(activateCollisionPoints)
			{
				// After the one-shot enable, DebugActiveHitPoints below hides any sphere still
				// parked on the player, so only real contacts show.
				foreach(GameObject activePoint in debugActiveHitPoint)
				{
                    activePoint.renderer.enabled = true;
                }
				activateCollisionPoints = false;
			}
			DebugActiveHitPoints(gameobj);
		}
		else if(activateCollisionPoints)
		{
			// disable debug
			foreach(GameObject activePoint in debugActiveHitPoint)
			{
                activePoint.renderer.enabled = false;
            }
			activateCollisionPoints = false;
		}

		// Collision boxes
		if(showRaycastCollisionBoxes)
		{
			if(activateCollisionBoxes)
			{
				DebugRendererEnabled(true);
				activateCollisionBoxes = false;
			}
		}
		else if(activateCollisionBoxes)
		{
			DebugRendererEnabled(false);
			activateCollisionBoxes = false;
		}

		DebugRaycastDown(gameobj);
		DebugRaycastUp(gameobj);
		DebugRaycastLeft(gameobj);
		DebugRaycastRight(gameobj);
	}

	/// <summary>
	/// Draws the downward probe as a box, the collider's width wide and 2.55 tall, hanging below
	/// the centre, with spheres at its four corners. Entry 0 is the box, and entries 1 to 4 are the
	/// spheres made by CreateRaycastDebug.
	/// </summary>
	private void DebugRaycastDown(GameObject gameobj)
	{
		Vector3 pointRightDown = new Vector3(gameobj.collider.bounds.min.x, gameobj.collider.bounds.center.y, 0);
		Vector3 pointLeftDown = new Vector3(gameobj.collider.bounds.max.x, gameobj.collider.bounds.center.y, 0);
		Vector3 pointRightDown2 = new Vector3(gameobj.collider.bounds.min.x, gameobj.collider.bounds.center.y - 2.55f, 0);
		Vector3 pointLeftDown2 = new Vector3(gameobj.collider.bounds.max.x, gameobj.collider.bounds.center.y - 2.55f, 0);
		float capsuleWidth = Mathf.Abs(pointLeftDown.x - pointRightDown.x);
		float capsuleHeight = Mathf.Abs(pointRightDown.y - pointRightDown2.y);
		float boxDepth = Mathf.Abs(gameobj.collider.bounds.max.z - gameobj.collider.bounds.min.z);
		
		debugRaycastDown[0].transform.position = new Vector3(gameobj.transform.position.x, gameobj.transform.position.y - (capsuleHeight / 2), gameobj.transform.position.z);
		debugRaycastDown[0].transform.localScale = new Vector3(capsuleWidth, capsuleHeight, boxDepth);
		debugRaycastDown[1].transform.position = pointRightDown;
		debugRaycastDown[2].transform.position = pointLeftDown;
		debugRaycastDown[3].transform.position = pointRightDown2;
		debugRaycastDown[4].transform.position = pointLeftDown2;
	}

	/// <summary>
	/// Same layout as DebugRaycastDown, drawn upward with a height of 2.5.
	/// </summary>
	private void DebugRaycastUp(GameObject gameobj)
	{
		Vector3 pointRightUp = new Vector3(gameobj.collider.bounds.min.x, gameobj.collider.bounds.center.y, 0);
		Vector3 pointLeftUp = new Vector3(gameobj.collider.bounds.max.x, gameobj.collider.bounds.center.y, 0);
		Vector3 pointRightUp2 = new Vector3(gameobj.collider.bounds.min.x, gameobj.collider.bounds.center.y + 2.5f, 0);
		Vector3 pointLeftUp2 = new Vector3(gameobj.collider.bounds.max.x, gameobj.collider.bounds.center.y + 2.5f, 0);
		float capsuleWidth = Mathf.Abs(pointLeftUp.x - pointRightUp.x);
		float capsuleHeight = Mathf.Abs(pointRightUp.y - pointRightUp2.y);
		float boxDepth = Mathf.Abs(gameobj.collider.bounds.max.z - gameobj.collider.bounds.min.z);
		
		debugRaycastUp[0].transform.position = new Vector3(gameobj.transform.position.x, gameobj.transform.position.y + (capsuleHeight / 2), gameobj.transform.position.z);
		debugRaycastUp[0].transform.localScale = new Vector3(capsuleWidth, capsuleHeight, boxDepth);
		debugRaycastUp[1].transform.position = pointRightUp;
		debugRaycastUp[2].transform.position = pointLeftUp;
		debugRaycastUp[3].transform.position = pointRightUp2;
		debugRaycastUp[4].transform.position = pointLeftUp2;
	}

	/// <summary>
	/// The box is 1 unit wide, matching the cast distance, and as tall as the inset capsule.
	/// Example: a 5-unit-tall collider gives 5 - 2 × 0.2 = 4.6. It is centred 0.5 right of the
	/// player.
	/// </summary>
	private void DebugRaycastRight(GameObject gameobj)
	{
		float capsuleRadius = 0.1f;
		Vector3 capsuleBottom = new Vector3(gameobj.collider.bounds.center.x, gameobj.collider.bounds.min.y + capsuleRadius + 0.1f, 0);
		Vector3 capsuleTop = new Vector3(gameobj.collider.bounds.center.x, gameobj.collider.bounds.max.y - capsuleRadius - 0.1f, 0);
		Vector3 capsuleBottom2 = new Vector3(capsuleBottom.x + 1f, capsuleBottom.y, 0);;
		Vector3 capsuleTop2 = new Vector3(capsuleTop.x + 1f, capsuleTop.y, 0);
		float capsuleWidth = Mathf.Abs(capsuleBottom2.x - capsuleBottom.x);
		float capsuleHeight = Mathf.Abs(capsuleBottom.y - capsuleTop.y);
		float boxDepth = Mathf.Abs(gameobj.collider.bounds.max.z - gameobj.collider.bounds.min.z);
		
		debugRaycastRight[0].transform.position = new Vector3(gameobj.transform.position.x + 0.5f, gameobj.transform.position.y, gameobj.transform.position.z);
		debugRaycastRight[0].transform.localScale = new Vector3(capsuleWidth, capsuleHeight, boxDepth);
		debugRaycastRight[1].transform.position = capsuleBottom;
		debugRaycastRight[2].transform.position = capsuleTop;
		debugRaycastRight[3].transform.position = capsuleBottom2;
		debugRaycastRight[4].transform.position = capsuleTop2;
	}

	/// <summary>
	/// Mirror of DebugRaycastRight, with the box centred 0.5 to the left.
	/// </summary>
	private void DebugRaycastLeft(GameObject gameobj)
	{
		float capsuleRadius = 0.1f;
		Vector3 capsuleBottom = new Vector3(gameobj.collider.bounds.center.x, gameobj.collider.bounds.min.y + capsuleRadius + 0.1f, 0);
		Vector3 capsuleTop = new Vector3(gameobj.collider.bounds.center.x, gameobj.collider.bounds.max.y - capsuleRadius - 0.1f, 0);
		Vector3 capsuleBottom2 = new Vector3(capsuleBottom.x - 1f, capsuleBottom.y, 0);;
		Vector3 capsuleTop2 = new Vector3(capsuleTop.x - 1f, capsuleTop.y, 0);
		float capsuleWidth = Mathf.Abs(capsuleBottom2.x - capsuleBottom.x);
		float capsuleHeight = Mathf.Abs(capsuleBottom.y - capsuleTop.y);
		float boxDepth = Mathf.Abs(gameobj.collider.bounds.max.z - gameobj.collider.bounds.min.z);
		
		debugRaycastLeft[0].transform.position = new Vector3(gameobj.transform.position.x - 0.5f, gameobj.transform.position.y, gameobj.transform.position.z);
		debugRaycastLeft[0].transform.localScale = new Vector3(capsuleWidth, capsuleHeight, boxDepth);
		debugRaycastLeft[1].transform.position = capsuleBottom;
		debugRaycastLeft[2].transform.position = capsuleTop;
		debugRaycastLeft[3].transform.position = capsuleBottom2;
		debugRaycastLeft[4].transform.position = capsuleTop2;
	}

	private void DebugActiveHitPoints(GameObject gameobj)
	{
		for(int i=0; i < debugActiveHitPoint.Length; i++)
		{
			// An exact match with the player's position is the "no hit" marker set by the casts,
			// so the sphere is hidden.
			if(debugActiveHitPoint[i].transform.position == gameobj.transform.position)
				debugActiveHitPoint[i].renderer.enabled = false;
			else
				debugActiveHitPoint[i].renderer.enabled = true;
		}

	}

	private void DebugActiveTarget(GameObject gameobj)
	{
		debugActiveTarget.transform.position = projectileNearestHit.point;
	}

	/// <summary>
	/// Index 0 becomes a translucent cube showing the cast volume, and every other index becomes a
	/// small sphere for a corner. All are parented under the scene's "Debug" object and start
	/// hidden.
	/// </summary>
	private void CreateRaycastDebug(GameObject[] obj, string name, Color color)
	{
		for(int i=0; i < obj.Length; i++)
		{
			if(i == 0)
			{
				obj[i] = Instantiate(debugCube) as GameObject;
				obj[i].transform.name = "debugCube_" + name;
				obj[i].renderer.material.color = new Color(color.r, color.g, color.b, 0.25f);
			}
			else
			{
                obj[i] = Instantiate(debugSphere) as GameObject;
                obj[i].transform.name = "debugSphere_" + name;
                obj[i].transform.localScale = new Vector3(0.33f, 0.33f, 0.33f);
                obj[i].renderer.material.color = new Color(color.r, color.g, color.b, 0.5f);
            }
			
			obj[i].transform.parent = GameObject.Find("Debug").transform;
			obj[i].renderer.enabled = false;
		}
	}

	/// <summary>
	/// Toggles all 20 probe markers: four arrays of five. It does not touch the hit-point spheres
	/// or the target sphere.
	/// </summary>
	public void DebugRendererEnabled(bool enable)
	{
		{
			Debug.Log("DebugRendererEnabled() " + Time.time);
            foreach(GameObject debug in debugRaycastDown)
			{
				debug.renderer.enabled = enable;
			}
			
			foreach(GameObject debug in debugRaycastUp)
			{
				debug.renderer.enabled = enable;
			}
			
			foreach(GameObject debug in debugRaycastLeft)
			{
				debug.renderer.enabled = enable;
			}
			
			foreach(GameObject debug in debugRaycastRight)
			{
				debug.renderer.enabled = enable;
			}
		}
	}

}
