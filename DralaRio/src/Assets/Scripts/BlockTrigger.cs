/*
 * Reacts to a trigger hit on a block: when the collider is a projectile, the block controller
 * reloads its stored initial values.
 */
using UnityEngine;
using DralaRio.Collisions;

public class BlockTrigger : MonoBehaviour {

    public void BlockTriggerEnter(Collider collider, BlockController blockController) {
		
		if (Collisions.GetObjectType(collider) == ObjectClass.Projectile) {
			
			blockController.LoadBlockControllerValues(blockController.initValues);
			
		} else if (Collisions.GetObjectType(collider) == ObjectClass.Water) {
		}
		
    }
}
