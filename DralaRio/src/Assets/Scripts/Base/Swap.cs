/*
 * Exchanges two int, float or Vector3 variables of the caller through ref parameters, holding the
 * first in a temporary.
 */
namespace DralaRio.Base
{
	public class Swap
	{
		public Swap()
		{
		}
		
		public void SwapValues(ref int i1, ref int i2)
		{
			int TempValue = i1;
			i1 = i2;
			i2 = TempValue;	
		}
		
		public void SwapValues(ref float i1, ref float i2)
		{
			float TempValue = i1;
			i1 = i2;
			i2 = TempValue;	
		}
		
		public void SwapValues(ref UnityEngine.Vector3 i1, ref UnityEngine.Vector3 i2)
		{
			UnityEngine.Vector3 TempValue = i1;
			i1 = i2;
			i2 = TempValue;
		}
	}
}
