/// <summary>
/// Names the easing curves, from an instant step through linear to bounce.
/// </summary>
public enum EasingType
{
	Step,
	Linear,
	Sine,
	Quadratic,
	Cubic,
	Quartic,
	Quintic,
	Back,
	Bounce
}
