// Stand-in of the Spline path plug-in's EasingType: how a move along a path speeds up and slows down.
public enum EasingType
{
	CubicInOut,
}
