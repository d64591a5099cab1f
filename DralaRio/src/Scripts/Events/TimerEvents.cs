/*
 * Stateless timer helpers; the callers hold the timer values.
 */
using UnityEngine;

namespace DralaRio.TimerEvents
{
	public struct TimerEvents
	{
		public static float InitTimer(float waitTime)
		{
			return waitTime;
		}
		
		/// <summary>
		/// Returns true while t is still below waitTime.
		/// </summary>
		public static bool ApplyTimer(bool waitFor, float t, float waitTime)
		{
			if(t >= waitTime)
			{
				waitFor = false;
			}
			else
			{
				waitFor = true;
			}
			
			return waitFor;
		}
		
		public static bool ApplyNextTime(float waitTime, float time)
		{
			if(time >= waitTime)
				return true;
			
			return false;
		}
		
		/// <summary>
		/// Arms the timer once: with waitFor false, time 10 and nextTime 2, it sets waitTime to 12
		/// and returns true. Later calls keep returning true until the caller clears waitFor.
		/// </summary>
		public static bool ApplyTimerNext(ref bool waitFor, ref float waitTime, float time, float nextTime)
		{
			if(!waitFor)
			{
				waitTime = time + nextTime;
				waitFor = true;
				
			}
			
			return waitFor;
		}
		
	}
}
