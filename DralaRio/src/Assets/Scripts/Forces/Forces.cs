/*
 * Adjusts a vertical velocity: ApplyGravity lowers it by gravity's magnitude and floors it at max,
 * and AddForce adds a jump impulse.
 */
using UnityEngine;

namespace DralaRio.Forces
{
	public class Forces
	{
		public Forces (){ }
		
		public float ApplyGravity(float power, float gravity, float max)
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
		
		public float AddForce(float velocity, float jumpPower)
		{
			velocity += jumpPower;

			return velocity;
		}
		
		
	}
}
