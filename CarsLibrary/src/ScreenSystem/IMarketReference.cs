/*
 * Two parameterless actions, OpenApp1 and OpenApp2, left to implementers.
 */
namespace CarsLibrary.ScreenSystem
{
	public interface IMarketReference
	{
		void OpenApp1();
		void OpenApp2();
	}
}
