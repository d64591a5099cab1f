/*
 * Bundles movement and timing helpers that keep state between calls. defaultPower is the vertical
 * power that both ApplyGravity and ApplyJump change. The frame counter and clock fields are
 * refreshed only by calling FPSCounter and GameTime.
 */
using UnityEngine;

public class BaseFunctions : MonoBehaviour {

    [System.NonSerialized] public GameObject gameobj = null;
    [System.NonSerialized] public float defaultPower = 0.0f;

    private double nextTime;
    public int lastFrame = 0;
    private int frames = 0;

    [System.NonSerialized] public int minutes = 0;
    [System.NonSerialized] public int hours = 0;
    [System.NonSerialized] public int seconds = 0;

    [System.NonSerialized] public float additionalForce = 1;

    public void SwapInt(ref int i1, ref int i2) {
        int temp = i1;
        i1 = i2;
        i2 = temp;
    }

    public void SwapFloat(ref float i1, ref float i2) {
        float temp = i1;
        i1 = i2;
        i2 = temp;
    }

    public void SwapVec3(ref Vector3 v1, ref Vector3 v2) {
        Vector3 v = v1;
        v1 = v2;
        v2 = v;
    }

    public GameObject GetGameObject() {
        gameobj = gameObject;

        if (gameobj == null) {
            Debug.LogError("GameObject is null");
            return null;
        }

        return gameobj;
    }

    /// <summary>
    /// Either branch lowers defaultPower by the size of gravity per second. With gravity 20 and a
    /// 0.02 s frame, it drops 0.4 per call until it is held at -20.
    /// </summary>
    public float ApplyGravity(float gravity) {
        if (gravity > 0) {
            defaultPower -= gravity * Time.deltaTime;
        } else {
            defaultPower += gravity * Time.deltaTime;
        }
        if (defaultPower <= -gravity) {
            defaultPower = -gravity;
        }
        return defaultPower;
    }

    /// <summary>
    /// additionalForce grows by 25 per second. While it is still below MaxForceVal, the power
    /// becomes force + additionalForce, so force 10 and additionalForce 1.5 give 11.5. Once capped,
    /// defaultPower is left as is, and additionalForce is never reset here.
    /// </summary>
    public float ApplyJump(float force, bool useAdditionalForce, float MaxForceVal) {
        if (useAdditionalForce) {
            additionalForce += 25 * Time.deltaTime;
            if (additionalForce < MaxForceVal) {
                defaultPower = force + additionalForce;
            } else {
                additionalForce = MaxForceVal;
            }
        }
        return defaultPower;
    }

    /// <summary>
    /// Call once per frame: frames are counted until a one-second window closes, then the count is
    /// published in lastFrame. The very first call publishes 1.
    /// </summary>
    public int FPSCounter() {
        frames++;

        double time = Time.realtimeSinceStartup;

        if (time > nextTime) {
            nextTime = time + 1;
            lastFrame = frames;
            frames = 0;
        }

        return lastFrame;
    }

    /// <summary>
    /// Splits real time since startup; 3725.4 s gives 1 hour, 2 minutes and 5 seconds.
    /// </summary>
    public void GameTime() {
        double currentTime = Time.realtimeSinceStartup;
        seconds = System.Convert.ToInt32(System.Math.Floor(currentTime % 60));
        minutes = System.Convert.ToInt32(System.Math.Floor(currentTime)) / 60;
        hours = minutes / 60;
        minutes = minutes % 60;
    }

    /// <summary>
    /// Areas are 100-unit cells, so position (250, -30) floors to area (2, -1).
    /// </summary>
    public Vector2 CurrentGameArea(GameObject gameobj) {
		
        float x = gameobj.transform.position.x / 100;
		x = Mathf.FloorToInt(x);
        float y = gameobj.transform.position.y / 100;
		y = Mathf.FloorToInt(y);
		
        Vector2 currentArea = new Vector2(x, y);
		
        return currentArea;
    }

    public Vector3 GetPosition(GameObject gameobj) {
        Vector3 position = gameobj.transform.position;
        return position;
    }

    public Vector3 SetPosition(GameObject gameobj, Vector3 position) {
        gameobj.transform.position = position;
        print("GetPosition" + position);
        return position;
    }


    public void DestroyObject(GameObject gameobj, float delay) {
        Destroy(gameobj, delay);
    }
	
	public void DeActiveObject(GameObject gameobj) {
		gameobj.active = false;
	}
}
