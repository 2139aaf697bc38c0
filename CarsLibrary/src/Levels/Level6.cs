using CarsLibrary.Cars;

using Microsoft.Xna.Framework;

namespace CarsLibrary.Levels
{
    /// <summary>
    /// Level City
    /// </summary>
    public class Level6 : Level
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Level6()
        {
        }

        /// <summary>
        /// Get level number
        /// </summary>
        /// <returns></returns>
        public override int GetNumber()
        {
            return 6;
        }

        /// <summary>
        /// Initialize land
        /// </summary>
        protected override void InitLand()
        {
            // The list is rebuilt on every call, so the 15 ordered city pieces are never
            // duplicated.
            textureNames = new System.Collections.Generic.List<string>();
            textureNames.Add("Levels/6/level6_1");
            textureNames.Add("Levels/6/level6_2");
            textureNames.Add("Levels/6/level6_3");
            textureNames.Add("Levels/6/level6_4");
            textureNames.Add("Levels/6/level6_5");
            textureNames.Add("Levels/6/level6_6");
            textureNames.Add("Levels/6/level6_7");
            textureNames.Add("Levels/6/level6_8");
            textureNames.Add("Levels/6/level6_9");
            textureNames.Add("Levels/6/level6_10");
            textureNames.Add("Levels/6/level6_11");
            textureNames.Add("Levels/6/level6_12");
            textureNames.Add("Levels/6/level6_13");
            textureNames.Add("Levels/6/level6_14");
            textureNames.Add("Levels/6/level6_15");
        }

        /// <summary>
        /// Start Y coordinate of cars
        /// </summary>
        /// <returns></returns>
        public override float GetCarsStartY()
        {
            return -8.5f;
        }

        /// <summary>
        /// Start X coordinate of cars
        /// </summary>
        /// <returns></returns>
        public override float GetCarsStartX()
        {
            // With start X 9, the roadster is at 24 and the sport car at 17.
            return 9f;
        }

        /// <summary>
        /// Start X coordinate of players car
        /// </summary>
        /// <returns></returns>
        public override float GetPlayerStartX()
        {
            // The player starts at 7, behind both rivals.
            return 7f;
        }

        /// <summary>
        /// Get level name
        /// </summary>
        /// <returns></returns>
        public override string GetName()
        {
            return "level6";
        }

        /// <summary>
        /// Get sky texture name
        /// </summary>
        /// <returns></returns>
        public override string GetSkyTextureName()
        {
            // This is a texture name inside "Levels/6", the folder returned below.
            return "city";
        }

        /// <summary>
        /// Get sky texture folder
        /// </summary>
        /// <returns></returns>
        public override string GetSkyTextureFolder()
        {
            return "Levels/6";
        }

        /// <summary>
        /// Initialize Cars
        /// </summary>
        protected override void InitCars()
        {
            // A new list is made on every call, so re-initialising replaces the rivals.
            Cars = new System.Collections.Generic.List<BaseCar>();
            Cars.Add(new Roadster(_world, _scale, _content, new Vector2(15f + GetCarsStartX(), GetCarsStartY())));
            Cars.Add(new Sport(_world, _scale, _content, new Vector2(8f + GetCarsStartX(), GetCarsStartY())));
        }
    }
}
