/*
 * Screen lifecycle: transitioning on, active, transitioning off, or hidden.
 */
namespace CarsLibrary.ScreenSystem
{
	public enum ScreenState
	{
		TransitionOn,
		Active,
		TransitionOff,
		Hidden
	}
}
