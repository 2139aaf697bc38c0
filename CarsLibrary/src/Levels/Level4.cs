using CarsLibrary.Cars;

using Microsoft.Xna.Framework;

namespace CarsLibrary.Levels
{
    /// <summary>
    /// Level Desert
    /// </summary>
    public class Level4 : Level
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Level4()
        {
        }

        /// <summary>
        /// Get level number
        /// </summary>
        /// <returns></returns>
        public override int GetNumber()
        {
            return 4;
        }

        /// <summary>
        /// Initialize land
        /// </summary>
        protected override void InitLand()
        {
            // The list is rebuilt on every call, so the 15 ordered desert pieces are never
            // duplicated.
            textureNames = new System.Collections.Generic.List<string>();
            textureNames.Add("Levels/4/level4_1");
            textureNames.Add("Levels/4/level4_2");
            textureNames.Add("Levels/4/level4_3");
            textureNames.Add("Levels/4/level4_4");
            textureNames.Add("Levels/4/level4_5");
            textureNames.Add("Levels/4/level4_6");
            textureNames.Add("Levels/4/level4_7");
            textureNames.Add("Levels/4/level4_8");
            textureNames.Add("Levels/4/level4_9");
            textureNames.Add("Levels/4/level4_10");
            textureNames.Add("Levels/4/level4_11");
            textureNames.Add("Levels/4/level4_12");
            textureNames.Add("Levels/4/level4_13");
            textureNames.Add("Levels/4/level4_14");
            textureNames.Add("Levels/4/level4_15");
        }

        /// <summary>
        /// Start Y coordinate of cars
        /// </summary>
        /// <returns></returns>
        public override float GetCarsStartY()
        {
            // This start Y is shared by the rivals.
            return -4.5f;
        }

        /// <summary>
        /// Start X coordinate of cars
        /// </summary>
        /// <returns></returns>
        public override float GetCarsStartX()
        {
            // With start X 9, the rivals spawn at 24 (coupe) and 17 (jeep).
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
            return "level4";
        }

        /// <summary>
        /// Get sky texture name
        /// </summary>
        /// <returns></returns>
        public override string GetSkyTextureName()
        {
            // This is a texture name inside "Levels/4", returned by GetSkyTextureFolder.
            return "desert_level";
        }

        /// <summary>
        /// Get sky texture folder
        /// </summary>
        /// <returns></returns>
        public override string GetSkyTextureFolder()
        {
            return "Levels/4";
        }

        /// <summary>
        /// Initialize Cars
        /// </summary>
        protected override void InitCars()
        {
            // A new list is made on every call, so re-initialising replaces the rivals rather than
            // appending to them.
            Cars = new System.Collections.Generic.List<BaseCar>();
            Cars.Add(new Coupe(_world, _scale, _content, new Vector2(15f + GetCarsStartX(), GetCarsStartY())));
            Cars.Add(new Jeep(_world, _scale, _content, new Vector2(8f + GetCarsStartX(), GetCarsStartY())));
        }
    }
}
