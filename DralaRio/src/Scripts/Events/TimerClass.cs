/*
 * Holds one timer's state: a waiting flag, a wait length, and nextTime, which both constructors
 * set equal to waitTime.
 */
using UnityEngine;

namespace DralaRio.TimerEvents
{
	public class TimerClass
	{
		public bool waitFor;
		public float waitTime;
		public float nextTime;
	
		public TimerClass()
		{
			waitFor = false;
			waitTime = 0f;
			nextTime = waitTime;
		}
	
		public TimerClass(float waitTime)
		{
			waitFor = false;
			this.waitTime = waitTime;
			nextTime = this.waitTime;	
		}
	}
}
