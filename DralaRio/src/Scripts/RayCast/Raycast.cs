using UnityEngine;

namespace DralaRio.RayCast{
	public struct Raycast{
		public static  Transform RayDown(GameObject gameobj, float distance, int layerMask){
			RaycastHit hit;
			Vector3 west = new Vector3(gameobj.collider.bounds.min.x, gameobj.collider.bounds.min.y + 0.1f, gameobj.transform.position.z);
			Vector3 east = new Vector3(gameobj.collider.bounds.max.x, gameobj.collider.bounds.min.y + 0.1f, gameobj.transform.position.z);
			
			Vector3 down = gameobj.transform.TransformDirection(new Vector3(-distance, -distance, 0));
			Vector3 up = gameobj.transform.TransformDirection(new Vector3(distance, -distance, 0));
			
			if((Physics.Raycast(west, up, out hit, distance, layerMask))
			   || Physics.Raycast(east, down, out hit, distance, layerMask)){
				Debug.DrawRay(west, up, Color.green);
				Debug.DrawRay(east, down, Color.green);
				
				if(hit.transform != null){
					return hit.transform;
				}else{
					return null;
				}
			}
			return null;
		}
		
		public static  Transform RayTop(GameObject gameobj, float distance, int layerMask){
			RaycastHit hit;
			Vector3 west = new Vector3(gameobj.collider.bounds.min.x, gameobj.collider.bounds.max.y - 0.1f, gameobj.transform.position.z);
			Vector3 east = new Vector3(gameobj.collider.bounds.max.x, gameobj.collider.bounds.max.y - 0.1f, gameobj.transform.position.z);
			
			Vector3 down = gameobj.transform.TransformDirection(new Vector3(-distance, distance, 0));
			Vector3 up = gameobj.transform.TransformDirection(new Vector3(distance, distance, 0));
			
			if((Physics.Raycast(west, up, out hit, distance, layerMask)) 
			   || Physics.Raycast(east, down, out hit, distance, layerMask)){
				Debug.DrawRay(west, up, Color.yellow);
				Debug.DrawRay(east, down, Color.yellow);
				
				if(hit.transform != null){
					return hit.transform;
				}else{
					return null;
				}
			}
			return null;
		}
		
		public static  Transform RayLeft(GameObject gameobj, float distance, int layerMask){
			RaycastHit hit;
			Vector3 up = new Vector3(gameobj.collider.bounds.min.x, gameobj.collider.bounds.max.y - 0.1f, gameobj.transform.position.z);
			Vector3 down = new Vector3(gameobj.collider.bounds.min.x, gameobj.collider.bounds.min.y + 0.1f, gameobj.transform.position.z);
			
			Vector3 right = gameobj.transform.TransformDirection(new Vector3(-0.5f, distance, 0));
			Vector3 left = gameobj.transform.TransformDirection(new Vector3(-0.5f, -distance, 0));
			
			if((Physics.Raycast(up, left, out hit, distance, layerMask)) 
			   || Physics.Raycast(down, right, out hit, distance, layerMask)){
				Debug.DrawRay(up, left, Color.red);
				Debug.DrawRay(down, right, Color.red);
				
				if(hit.transform != null){
					return hit.transform;
				}else{
					return null;
				}
			}
			return null;
		}
		
		public static  Transform RayRight(GameObject gameobj, float distance, int layerMask){
			RaycastHit hit;
			Vector3 up = new Vector3(gameobj.collider.bounds.max.x, gameobj.collider.bounds.max.y - 0.1f, gameobj.transform.position.z);
			Vector3 down = new Vector3(gameobj.collider.bounds.max.x, gameobj.collider.bounds.min.y + 0.1f,  gameobj.transform.position.z);
			
			Vector3 right = gameobj.transform.TransformDirection(new Vector3(0.5f, distance, 0));
			Vector3 left = gameobj.transform.TransformDirection(new Vector3(0.5f, -distance, 0));
			
			if((Physics.Raycast(up, left, out hit, distance, layerMask)) 
			   || Physics.Raycast(down, right, out hit , distance, layerMask)){
				Debug.DrawRay(up, left, Color.blue);
				Debug.DrawRay(down, right, Color.blue);
				
				if(hit.transform != null){
					return hit.transform;
				}else{
					return null;
				}
			}
			return null;
		}
		
		public static  Transform CastRay(GameObject gameobj, Vector3 rayPosition, Vector3 rayDirection, float distance){
			RaycastHit hit;
			
			if(Physics.Raycast(rayPosition, rayDirection, out hit, distance)){
				Debug.DrawRay(rayPosition, rayDirection, Color.red);
				if(hit.transform != null){
					return hit.transform;
				}else{
					return null;
				}
			}
			return null;
		}
		
		public static  Transform CastRay(GameObject gameobj, Vector3 rayPosition, Vector3 rayDirection, float distance, int layerMask){
			RaycastHit hit;
			
			if(Physics.Raycast(rayPosition, rayDirection, out hit, distance, layerMask)){
				Debug.DrawRay(rayPosition, rayDirection, Color.red);
				if(hit.transform != null){
					return hit.transform;
				}else{
					return null;
				}
			}
			return null;
		}
	}
}
