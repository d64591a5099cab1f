/*
 * Cycles the projector material's _ShadowTex through textures on a timer, wrapping back to the
 * first texture after the last, and applies the current texture every frame.
 */
using UnityEngine;
using DralaRio;
using TimerEvents = DralaRio.TimerEvents;

public class WaterCausticsProjection : MonoBehaviour
{
    public Material material;
    public Texture2D[] textures;
    Projector proj;

    int i;
    public float textureAnimationSpeed = 0.16f;
    TimerEvents.TimerClass nextTextureTimer = new TimerEvents.TimerClass(1.0f);

    void Awake ()
    {
        proj = GetComponent<Projector>();
    }
    
	void Start ()
    {
        proj.material = material;
	}

	void Update ()
    {
        nextTextureTimer.waitFor = TimerEvents.TimerEvents.ApplyTimer((nextTextureTimer.waitFor), Time.time, nextTextureTimer.nextTime);

        if(!nextTextureTimer.waitFor)
        {
            i++;
            // Wraps the index back to 0 after the last texture.
            if(i == textures.Length) { i = 0; }
            
            nextTextureTimer.waitFor = TimerEvents.TimerEvents.ApplyTimerNext(ref nextTextureTimer.waitFor, ref nextTextureTimer.nextTime, textureAnimationSpeed, Time.time);
        }

        material.SetTexture("_ShadowTex", textures[i]);
	}
}
