/*
 * Classifies a collider by passing it to Collisions.GetObjectType and returning the resulting
 * ObjectClass.
 */
using UnityEngine;
using DralaRio.Collisions;
public class EnemyTrigger : MonoBehaviour
{
	 private ObjectClass GetColliderType(Collider collider)
	 {
			ObjectClass objectClass = Collisions.GetObjectType(collider);
			return objectClass;
	 }//end GetColliderType
}//end class EnemyTrigger
