/*
 * Static helpers that swap values of several types and measure squared planar distance between
 * transforms, ignoring z.
 */
using UnityEngine;

namespace DralaRio.Base
{
	public struct Base
	{
		public static void SwapValues(ref int i1, ref int i2)
		{
			int TempValue = i1;
			i1 = i2;
			i2 = TempValue;	
		}
		
		public static void SwapValues(ref float i1, ref float i2)
		{
			float TempValue = i1;
			i1 = i2;
			i2 = TempValue;	
		}
		
		public static void SwapValues(ref Vector3 i1, ref Vector3 i2)
		{
			Vector3 TempValue = i1;
			i1 = i2;
			i2 = TempValue;
		}
		
		public static void SwapValues(ref string i1, ref string i2)
		{
			string TempValue = i1;
			i1 = i2;
			i2 = TempValue;
		}
		
		public static void SwapValues(ref Item i1, ref Item i2)
		{
			Item TempValue = i1;
			i1 = i2;
			i2 = TempValue;
		}
		
		public static bool CheckDistance(Transform gameobj, Transform target, float maxDistance)
		{
			 Vector3  movementVector = new Vector3(gameobj.transform.position.x - target.position.x,
				gameobj.transform.position.y - target.position.y, 0.0f);
			
			// sqrMagnitude is squared, so maxDistance is in squared units. Points 3 and 4 apart
			// give 25, which is true for max 25 and false for max 24.
			float curDist = movementVector.sqrMagnitude;
			
			if(curDist > maxDistance)
				return false;
			
			return true;
		}
		
		public static float GetDistance(Transform gameobj, Transform target)
		{
			 Vector3  movementVector = new Vector3(gameobj.transform.position.x - target.position.x,
				gameobj.transform.position.y - target.position.y, 0.0f);
			
			float curDist = movementVector.sqrMagnitude;
			
			// Squared, like CheckDistance.
			return curDist;
		}
		
		
		/// <summary>
		/// Gives |current/max - 1|. With max 100, current 25 gives 0.75, 0 gives 1, 100 gives 0,
		/// and 200 gives 1 again.
		/// </summary>
		public static float NormalizeDistance(float maxDistance, float currentDistance)
		{
			//return an absolute value normalized so it can be used as a value for a property
			return Mathf.Abs(-1.0f + currentDistance/maxDistance);
		}
	}
}
