/*
 * Casts short rays to the left and right of a given object and stores whether each found something
 * in two public flags. ApplyBlockRaycast must run before raycastLeft and raycastRight are read,
 * since both keep the previous call's result until then.
 */
using UnityEngine;
using DralaRio.RayCast;

public class BlockRaycast : MonoBehaviour {
	
	private Transform rayLeft = null;
	private Transform rayRight = null;
		
	[System.NonSerialized] public bool raycastLeft = false;
	[System.NonSerialized] public bool raycastRight = false;
	
	private Raycast raycast = new Raycast();
	

    public void ApplyBlockRaycast(GameObject gameobj) {
		// Inverting the single bit gives a mask with every layer except layer 9, so the rays pass
		// through objects on that layer.
		int layerMask = 1 << 9;
		layerMask = ~layerMask;
		
		RayLeft(gameobj, layerMask);
		RayRight(gameobj, layerMask);
    }
	
	private void RayLeft(GameObject gameobj, int layerMask) {
		rayLeft = Raycast.RayLeft(gameobj, 1.4f, layerMask);
		RayLeftBools();
	}
	
	private void RayLeftBools() {
		if (rayLeft == null) {
			raycastLeft = false;
		} else {
			raycastLeft = true;
		}
	}
	
	private void RayRight(GameObject gameobj, int layerMask) {
		rayRight = Raycast.RayRight(gameobj, 1.4f, layerMask);
		RayRightBools();
	}
	
	private void RayRightBools() {
		if (rayRight == null) {
			raycastRight = false;
		} else {
			raycastRight = true;
		}
	}
}
