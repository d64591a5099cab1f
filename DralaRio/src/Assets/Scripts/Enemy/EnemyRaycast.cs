using UnityEngine;
using DralaRio.Gameplay;

public class EnemyRaycast : MonoBehaviour
{
	 /// <summary>
	 /// This is a bitmask of the layers both casts can hit.
	 /// </summary>
	 LayerMask layerMask = 516;
	 public bool rayDown;
	 public bool rayUp;
	 public bool rayLeft;
	 public bool rayRight;

	 RaycastHit[] raycastHits = new RaycastHit[0];
	 RaycastHit raycastHitsDown;

	 public bool disableRayDown;
	 Vector3 raydownHitPoint = Vector3.zero;
	 /// <summary>
	 /// This is both the extra cast length below the collider and the gap kept above the ground.
	 /// </summary>
	 public float raycastPrecision = .02f;
	 public void StartEnemyRaycast()
	 {
	 }

	 //-------------------------------------------------------------------------
	 public void ApplyEnemyRaycastFixedUpdate(GameObject gameobj)
	 {
			if (!disableRayDown)
				 CapsuleCastDown(gameobj);
	 }
	 //-------------------------------------------------------------------------
	 public void CapsuleCastDown(GameObject gameobj)
	 {
			RaycastHit[] hit;

			//Radius
			float r = .1f;
			//Center of Collider Y position. Doesn't matter if a child has been parented.
			float centerOfCollider = (gameobj.transform.position.y - gameobj.collider.bounds.center.y) / gameobj.transform.localScale.y;
			//Fixes the the height if the child has been scaled(shortened).
			centerOfCollider *= gameobj.transform.localScale.y;
			//Half the height of the collider's height. This will determine how far down the capsule cast
			//extends to make contact with objects below
			float h = gameobj.collider.bounds.extents.y;
			//Determines the line of the capsule. Basically p0 and p1 of a Vector3Line(p0, p1);
			Vector3 p1 = new Vector3(gameobj.collider.bounds.min.x, gameobj.collider.bounds.center.y, gameobj.transform.position.z);
			Vector3 p2 = new Vector3(gameobj.collider.bounds.max.x, gameobj.collider.bounds.center.y, gameobj.transform.position.z);
			//Capsule style raycasing. It is better to use this than box raycasing since it doesn't
			//rotate when moving along slopped and slanted surfaces.
			hit = Physics.CapsuleCastAll(p1, p2, r, Vector3.down, h + raycastPrecision, layerMask.value);
			//Used for gizmo debuggin and placing a sphere on object collided
			raycastHits = new RaycastHit[hit.Length];
			//Iterates through all hit objects.
			for (var i = 0; i < hit.Length; i++)
			{
				 //Assigns current hit variable to Raycast hit.
				 RaycastHit currentHit = hit[i];
				 //Assigns current point the current hit's point.
				 Vector3 currentPoint = currentHit.point;
				 //Used for gizmo debuggin and placing a sphere on object collided
				 raycastHits[i] = hit[i];
				 //Finds the most top contact point of the hit objects.
				 //Since it assumes you're always moving downward.
				 foreach (RaycastHit rHit in hit)
				 {
						//Compares hit points with the current point
						//If higher. Assign the point.
						if (rHit.point.y > currentPoint.y)
							 currentPoint = rHit.point;
				 }

				 //Applies a ray down (character is walking on ground) to anything else. Settings like
				 //character RayDown animations will be applied this way.
				 rayDown = true;

				 //Repositions the object based on the highest object point
				 gameobj.transform.position = new Vector3(gameobj.transform.position.x,
					    currentPoint.y + gameobj.collider.bounds.extents.y + raycastPrecision + centerOfCollider,
					    gameobj.transform.position.z);
			}

			//Applies ray and allows gravity to be in effect if the hit objects
			//are 0. To easy gravity jump off ledges and platform edges.
			if (hit.Length == 0)
				 rayDown = false;
	 }//end CapsuleCastDown

	 //-------------------------------------------------------------------------
	 public Vector3 GetHitPoint(Vector3 position)
	 {
			RaycastHit rHit;
			Vector3 dir = Vector3.down;
			// The cast is limited to 100 units. A miss returns Vector3.zero, which cannot be told
			// apart from a hit at the origin.
			if (Physics.Raycast(position, dir, out rHit, 100, layerMask.value))
			{
				 raydownHitPoint = rHit.point;
				 return rHit.point;
			}
			else
			{
				 raydownHitPoint = Vector3.zero;
				 return Vector3.zero;
			}
	 }//end GetHitPoint
	 //-------------------------------------------------------------------------
	 void OnDrawGizmos()
	 {
			if (raycastHits.Length <= 0)
				 return;

			foreach (RaycastHit rHit in raycastHits)
			{
				 Gizmos.color = Color.green;
				 Gizmos.DrawSphere(rHit.point, .25f);
			}

			// Vector3.zero marks that the last GetHitPoint found nothing.
			if (raydownHitPoint != Vector3.zero)
			{
				 Gizmos.color = Color.magenta;
				 Gizmos.DrawSphere(raydownHitPoint, .25f);
			}
	 }
}//end class EnemyRaycast
