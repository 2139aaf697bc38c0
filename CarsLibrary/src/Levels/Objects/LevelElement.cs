namespace CarsLibrary.Levels.Objects
{
    /// <summary>
    /// Level element data read from XML file
    /// </summary>
    public class LevelElement
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="n">Element name</param>
        /// <param name="x">X coordinate</param>
        /// <param name="y">Y coordinate</param>
        /// <param name="r">Rotation</param>
        public LevelElement(string n, string x, string y, string r)
        {
            // All values are kept as raw strings. ReadFromXml parses X, Y and R with the invariant
            // culture, so a null or malformed value throws there.
            Name = n;
            X = x;
            Y = y;
            R = r;
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// X coordinate
        /// </summary>
        public string X
        {
            get;
            private set;
        }

        /// <summary>
        /// Y coordinate
        /// </summary>
        public string Y
        {
            get;
            private set;
        }

        /// <summary>
        /// Rotation
        /// </summary>
        public string R
        {
            get;
            private set;
        }
    }
}
