/*
 * Tags a GameObject with an object class and a surface type.
 */
using UnityEngine;
using DralaRio.Database.Environment;

public class ObjectType : MonoBehaviour {
	public ObjectClass objectClass;
	public SurfaceType surfaceType;
	public bool ignoreListener = false;
}
