/*
 * Game phases in declared order: menu, intro, play, finished.
 */
namespace CarsLibrary.State
{
	public enum GameState
	{
		Menu,
		Intro,
		Play,
        Finished
	}
}
