namespace CarsLibrary.Cars
{
    // just a bucket of car TYPES
    public enum CarType
    {
        /// <summary>
        /// Cars report their value from GetCarType.
        /// </summary>
        Truck,
        Bus,
        Jeep,
        Beetle,
        Coupe,
        Sport,
        Roadster,
        Monster,
        Bike,
        RedBike,
        Chopper,
        Vintage
    }
}
