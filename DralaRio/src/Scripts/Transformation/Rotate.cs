/*
 * Static helpers that spin a GameObject in the given Space.
 */
using UnityEngine;

namespace DralaRio.Transformation{
	public struct Rotate{
	/// <summary>
	/// axis 1, 2 or 3 picks x, y or z, and any other value does nothing. speed is in degrees per
	/// second, scaled by Time.deltaTime.
	/// </summary>
	public static  void RotateAroundOld( GameObject gameobj, int axis, float speed, Space space ){
		switch(axis){
		//x axis
		case 1:
			gameobj.transform.Rotate(new Vector3(speed * Time.deltaTime, 
			                                     0,
			                                     0), space);
			break;
		//y axis
		case 2:
			gameobj.transform.Rotate(new Vector3(0, 
			                                     speed * Time.deltaTime, 
			                                     0), space);
			break;
		//z axis
		case 3:
			gameobj.transform.Rotate(new Vector3(0, 
			                                     0,
			                                     speed * Time.deltaTime), space);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// axis is applied as-is in Euler degrees with no deltaTime scaling, so the caller sets the
	/// per-call amount.
	/// </summary>
	public static  void RotateAround( GameObject gameobj, Vector3 axis, Space space ){
		gameobj.transform.Rotate(axis, space);
	}
	}
}
