/*
 * Progress callback taking a total count and single-step increments toward it.
 */
namespace CarsLibrary.Levels
{
    public interface ILevelLoadMonitor
    {
        void SetTotalNumber(int number);
        void IncreaseProgress();
    }
}
