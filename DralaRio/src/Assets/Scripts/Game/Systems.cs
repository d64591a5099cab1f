/*
 * Frame-rate and elapsed-time helpers driven by real time since startup.
 */
using System;
using UnityEngine;
namespace DralaRio.Game
{
	public class Systems
	{
		public Systems()
		{
		}
		
		/// <summary>
		/// Call this once per frame with state the caller keeps. Each time a second passes, the
		/// count is published to lastFrame and restarted, so the result lags by up to a second.
		/// </summary>
		public int FPSCounter(ref int frames, ref int lastFrame, ref double nextTime)
		{
			frames += 1;
			double currentTime = Time.realtimeSinceStartup;
			
			if (currentTime > nextTime)
			{
				nextTime = currentTime + 1;
				lastFrame = frames;
				frames = 0;
			}
			
			return lastFrame;
		
		}
		
		public string GameTimer()
		{
			double currentTime = Time.realtimeSinceStartup;
			//Convert on minutes
			
			int InSeconds = Convert.ToInt32(Math.Floor(currentTime % 60));
			int InMinutes = (Convert.ToInt32(Math.Floor(currentTime))/ 60);
			int InHours = (InMinutes / 60);
			
			
			// No zero padding is added: 3725.4 seconds gives "1:2:5".
			string result = InHours.ToString() + ":" + (InMinutes % 60).ToString() + ":" + InSeconds.ToString();
			
			return result;
		}
		
	}

}
