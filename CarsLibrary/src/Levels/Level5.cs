using CarsLibrary.Cars;

using Microsoft.Xna.Framework;

namespace CarsLibrary.Levels
{
    /// <summary>
    /// Level Western
    /// </summary>
    public class Level5 : Level
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Level5()
        {
        }

        /// <summary>
        /// Get level number
        /// </summary>
        /// <returns></returns>
        public override int GetNumber()
        {
            return 5;
        }

        /// <summary>
        /// Initialize land
        /// </summary>
        protected override void InitLand()
        {
            // The list is rebuilt on every call, so the 15 ordered pieces are never duplicated.
            textureNames = new System.Collections.Generic.List<string>();
            textureNames.Add("Levels/5/level5_1");
            textureNames.Add("Levels/5/level5_2");
            textureNames.Add("Levels/5/level5_3");
            textureNames.Add("Levels/5/level5_4");
            textureNames.Add("Levels/5/level5_5");
            textureNames.Add("Levels/5/level5_6");
            textureNames.Add("Levels/5/level5_7");
            textureNames.Add("Levels/5/level5_8");
            textureNames.Add("Levels/5/level5_9");
            textureNames.Add("Levels/5/level5_10");
            textureNames.Add("Levels/5/level5_11");
            textureNames.Add("Levels/5/level5_12");
            textureNames.Add("Levels/5/level5_13");
            textureNames.Add("Levels/5/level5_14");
            textureNames.Add("Levels/5/level5_15");
        }

        /// <summary>
        /// Start Y coordinate of cars
        /// </summary>
        /// <returns></returns>
        public override float GetCarsStartY()
        {
            // This start Y is the same as in the desert level. Rivals spawn at this height.
            return -4.5f;
        }

        /// <summary>
        /// Start X coordinate of cars
        /// </summary>
        /// <returns></returns>
        public override float GetCarsStartX()
        {
            // With start X 9, the roadster is at 24 and the coupe at 17.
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
            return "level5";
        }

        /// <summary>
        /// Get sky texture name
        /// </summary>
        /// <returns></returns>
        public override string GetSkyTextureName()
        {
            // This is a texture name inside "Levels/5", the folder returned below.
            return "bounty";
        }

        /// <summary>
        /// Get sky texture folder
        /// </summary>
        /// <returns></returns>
        public override string GetSkyTextureFolder()
        {
            return "Levels/5";
        }

        /// <summary>
        /// Initialize Cars
        /// </summary>
        protected override void InitCars()
        {
            // A new list is made on every call, so re-initialising replaces the rivals.
            Cars = new System.Collections.Generic.List<BaseCar>();
            Cars.Add(new Roadster(_world, _scale, _content, new Vector2(15f + GetCarsStartX(), GetCarsStartY())));
            Cars.Add(new Coupe(_world, _scale, _content, new Vector2(8f + GetCarsStartX(), GetCarsStartY())));
        }
    }
}
