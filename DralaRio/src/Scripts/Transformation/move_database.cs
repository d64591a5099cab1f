/*
 * Movement kinds, implicitly numbered 0 to 3, so None is the default.
 */
namespace DralaRio.Transformation {
	
	public enum MovementType 
	{
		None,
		MoveTo,
		MoveForward,
		MoveSquare
	}
}
