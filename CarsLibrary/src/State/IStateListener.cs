/*
 * Callback receiving the name of the screen switched to.
 */
using CarsLibrary.ScreenSystem;

namespace CarsLibrary.State
{
	public interface IStateListener
	{
		void OnScreenChanged(string name);
	}
}
