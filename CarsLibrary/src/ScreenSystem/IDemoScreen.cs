/*
 * Screens implementing this supply a title string and a details string.
 */
namespace CarsLibrary.ScreenSystem
{
    public interface IDemoScreen
    {
        string GetTitle();

        string GetDetails();
    }
}
