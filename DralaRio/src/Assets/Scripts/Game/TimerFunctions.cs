/*
 * A real-time gate unaffected by timeScale: timerEvent clears waitfor once realtimeSinceStartup
 * reaches nextTime, and timerEventNextEvent re-arms it.
 */
using UnityEngine;

public class TimerFunctions : MonoBehaviour{
	public float nextTime;
	public float waitTime;
	public bool waitfor = true;
	
	
	/// <summary>
	/// time is an absolute reading, not a delay: initTimer(5) opens the gate 5 s after startup.
	/// </summary>
	public void initTimer(float time){
		if(time > 0)
			waitfor = true;
		else
			waitfor = false;
		
		nextTime = time;
	}
	
	public void timerEvent(){
		if( Time.realtimeSinceStartup >= nextTime )
			waitfor = false;
	}
	
	public void timerEventNextEvent(float time){
		if(waitfor == false){
			nextTime = Time.realtimeSinceStartup + time;
			waitfor = true;
		}
	}
}
