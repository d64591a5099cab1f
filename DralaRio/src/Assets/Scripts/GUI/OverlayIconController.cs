/*
 * Fades and pulses an icon according to how close the camera target is in the XY plane, and swaps
 * it once for a spawned icon when the target's TriggerController becomes active. Awake caches this
 * transform and the "Camera_Target" object. Start takes the material's starting alpha as the fade
 * ceiling and reads the target collider's bounds. Each Update then runs in order: the swap check,
 * an alpha from distance, a scale pulse and the material color. Last comes repositioning, which
 * happens only while the icon is inactive and almost invisible.
 */
using System;

using UnityEngine;

public class OverlayIconController : MonoBehaviour
{
    public Transform target;
    public GameObject targetIcon;
    Transform gameobj;
    Transform cameraTarget;

    public Vector2 offsetX;
    public Vector2 offsetY;
    public Vector3 localPosition;
    Vector3 minPos;
    Vector3 maxPos;

    public bool isStatic;
    public bool isActivated;

    bool changeIcon = true;

    public string ColorProperty = string.Empty;
    public Color col;
    float maxValue;
    public float distance = 500f;

    float scale = 1.0f;
    public float iconSize = 3.50f;

    void Awake ()
    {
        gameobj = transform;
        cameraTarget = GameObject.Find("Camera_Target").transform;
    }

	void Start ()
    {
        // Set Icon color and maxValue
        col = transform.transform.renderer.material.GetColor( ColorProperty );
        maxValue = col.a ;

        if(target == null)
            return;

        // Set min & max boundary limits
        minPos = target.collider.bounds.min;
        maxPos = target.collider.bounds.max;
    }
	
	void Update ()
    {
        // The swap runs once, because changeIcon is cleared afterwards; this object is only
        // hidden, so the rest of Update keeps running.
        if(target != null && changeIcon && target.GetComponent<TriggerController>() != null && target.GetComponent<TriggerController>().isActive)
        {
            Instantiate(targetIcon, gameobj.transform.position, gameobj.transform.rotation);
            gameobj.transform.renderer.enabled = false;
            changeIcon = false;
        }

            // Set Alpha
            float alpha = 0.0f;

            // Check player distance
            if ( cameraTarget != null )
            {
                // Get distance
                Vector3 pos1 = new Vector3( gameobj.position.x, gameobj.position.y, 0 );
                Vector3 pos2 = new Vector3( cameraTarget.position.x, cameraTarget.position.y, 0 );
                // SqrMagnitude gives the squared distance, so the distance field is in squared
                // units: the default 500 is about 22.4 world units.
                float dist = Vector3.SqrMagnitude(pos1 - pos2);

                // Alpha falls linearly from maxValue at zero distance to 0 at the limit: distance
                // 500, dist 125 and maxValue 0.6 give (500 - 125) * 0.002 * 0.6 = 0.45.
                if( dist <= distance )
                {
                    // Set Alpha
                    dist = Mathf.Clamp( dist, 0.0f, distance );
                    float opac = 1.0f / distance;
                    alpha = (distance - dist) * opac;
                    alpha = alpha * maxValue;
                    if(!isActivated)
                    {
                        isActivated = true;
                    }
                }
                else if ( dist > distance && alpha <= 0.01f )
                {
                    isActivated = false;
                }
            }

            // PingPong of Time.time * 2.5 runs 0 to 1 and back every 0.8 s, so the size swings
            // between iconSize and iconSize + 0.5; the default 3.5 becomes a localScale of 0.35 to
            // 0.4.
            scale = Mathf.Lerp(iconSize, iconSize+0.5f,  Mathf.PingPong(Time.time * 2.50f, 1.0f));
            gameobj.localScale = new Vector3(scale / 10.0f, scale / 10.0f, scale / 10.0f);

            // The shown alpha moves toward the target alpha by at most 0.25 per second and is
            // capped at 0.6, so a full fade-in from 0 takes 2.4 s.
            col = new Color(col.r, col.g, col.b, Mathf.Clamp(Mathf.MoveTowards( col.a, alpha, 0.25f * Time.deltaTime ), 0.0f, 0.6f));
            if ( transform.transform.renderer.material != null )
            {
                transform.transform.renderer.material.SetColor( ColorProperty, new Color( col.r, col.g, col.b, col.a ) );
            }

            // Repositioning only happens while the icon is deactivated and has faded to 0.01 or
            // less, so any jump in position is not visible.
            if ( isActivated || col.a > 0.01f  )
                return;
 
            if( target == null || cameraTarget == null )
                return;

            // Set local Object position relative to target position
            if(!isStatic)
            {
                // x and z follow the target, while y follows the camera target's height minus 6;
                // localPosition is added on every axis.
                Vector3 l_myPos = new Vector3(target.position.x + localPosition.x, cameraTarget.position.y + localPosition.y - 6.0f, target.position.z + localPosition.z);
                // Keeps the icon inside the target collider's bounds, widened or narrowed by the
                // offsets: offsetX.x and offsetY.x are added to the minimum, and offsetX.y and
                // offsetY.y to the maximum.
                l_myPos = new Vector3(Mathf.Clamp(l_myPos.x, minPos.x+offsetX.x, maxPos.x+offsetX.y), Mathf.Clamp(l_myPos.y, minPos.y+offsetY.x, maxPos.y+offsetY.y ), l_myPos.z);
                gameobj.position = l_myPos;
            }
	}
}
