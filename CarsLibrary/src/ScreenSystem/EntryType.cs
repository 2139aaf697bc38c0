/*
 * Three entry kinds: screen, separator and exit item.
 */
namespace CarsLibrary.ScreenSystem
{
    public enum EntryType
    {
        Screen,
        Separator,
        ExitItem,
    }
}
