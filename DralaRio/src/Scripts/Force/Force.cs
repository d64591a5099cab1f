/*
 * Static gravity and jump helpers: power loses gravity's magnitude and is floored at max, and jump
 * power is added to velocity.
 */
using UnityEngine;

namespace DralaRio.Force
{
	public struct Force
	{
		public static float ApplyGravity(float power, float gravity, float max)
		{
			if(gravity > 0)
			{
				power -= gravity;
			}
			else
			{
				power += gravity;
			}
			
			if(power <= max)
			{
				power = max;
			}
			
			return power;
		}
		
		public static float AddForce(float velocity, float jumpPower)
		{
			velocity += jumpPower;

			return velocity;
		}
	}
}
