/*
 * Plays an eight-step countdown by sliding the texture's x offset 1/16 per step over countdownTime
 * seconds, then hides the renderer. The countdown starts when startCountdown is set from outside.
 * Update arms a countdown timer and a step timer, steps whenever the step timer is due, and
 * finishes once the time is used up and eight steps have been counted. The scale pulse and the
 * texture offset are applied every frame whether a countdown runs or not.
 */
using UnityEngine;
using DralaRio;
using TimerEvents = DralaRio.TimerEvents;

public class OverlayTimerAnimation : MonoBehaviour
{
    Transform gameobj;

    float scale = 1.0f;
    public Vector2 scaleMinMax = Vector2.zero;

    int count;

    bool countdownActive;
    public bool startCountdown;
    public float countdownTime;
    TimerEvents.TimerClass frequencyTimer = new TimerEvents.TimerClass();
    TimerEvents.TimerClass countdownTimer = new TimerEvents.TimerClass();
    float frequency = 1.0f;

    Vector2 textureOffset = new Vector2(0.0f, 0.0f);
    public bool inverse;

    void Awake ()
    {
        gameobj = transform;
    }

	void Start ()
    {
        // Eight steps spread over the countdown: a countdownTime of 4 gives one step every 0.5 s.
        frequency = countdownTime / 8.0f;
	}
	
	void Update ()
    {
        if(startCountdown)
        {
            frequency = countdownTime / 8.0f;
                
            // Inverse mode starts at 0.5 and moves left, normal mode starts at 0 and moves right;
            // eight steps of 1/16 cover 0.5 either way.
            if(inverse) { textureOffset.x = 0.5f; }
            else { textureOffset.x = 0.0f; }

            countdownTimer.waitTime = Time.time + countdownTime;
            frequencyTimer.waitTime = Time.time + frequency;
            startCountdown = false;
            countdownActive = true;
            gameobj.renderer.enabled = true;
        }

        if(countdownActive)
        {
            float l_count = 0.0f;
            l_count = countdownTimer.waitTime - Time.time;
            frequencyTimer.waitFor = TimerEvents.TimerEvents.ApplyTimer(frequencyTimer.waitFor, Time.time, frequencyTimer.waitTime);
            
            // A false waitFor is treated here as a step being due; the offset moves only for the
            // first eight steps.
            if(!frequencyTimer.waitFor)
            {
                if(inverse)
                {
                    if(count < 8)
                        textureOffset.x -= 1.0f / 16.0f;

                }
                else
                {
                    if( count < 8)
                        textureOffset.x += 1.0f / 16.0f;
                }

                count++;
                frequencyTimer.waitFor = TimerEvents.TimerEvents.ApplyTimerNext(ref frequencyTimer.waitFor, ref frequencyTimer.waitTime, Time.time, frequency);
            }

            // The countdown ends only when the time has run out and exactly eight steps were
            // taken; count is reset so the next start begins from step zero.
            if( l_count <= 0.0f && count == 8)
            {
              countdownActive = false;
              countdownTimer.waitTime = 0.0f;
              count = 0;
              gameobj.renderer.enabled = false;
            }
        }

        // Applied every frame, so the last offset is kept while no countdown is running.
        renderer.material.SetTextureOffset("_MainTex", textureOffset);

        // Scale effect
        scale = Mathf.Lerp(scaleMinMax.x, scaleMinMax.y,  Mathf.PingPong(Time.time, 1.0f));
        gameobj.localScale = new Vector3(scale / 10.0f, scale / 10.0f, scale / 10.0f);
	}
}
