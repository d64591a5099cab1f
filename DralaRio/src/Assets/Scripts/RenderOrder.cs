/*
 * Writes renderQueue into this object's material every frame; a value of 0 leaves the material's
 * own queue unchanged.
 */
using UnityEngine;

public class RenderOrder : MonoBehaviour
{
    GameObject gameobj;

    public int renderQueue;
    
	void Awake ()
    {
        gameobj = gameObject;
	}

	void Start ()
    {
	}

	void Update ()
    {
        if(renderQueue == 0)
            return;

        gameobj.renderer.material.renderQueue = renderQueue;
	}
}
