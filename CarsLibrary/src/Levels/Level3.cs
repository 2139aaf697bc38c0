using CarsLibrary.Cars;
using Microsoft.Xna.Framework;

namespace CarsLibrary.Levels
{
    /// <summary>
    /// Level Grass
    /// </summary>
    public class Level3 : Level
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Level3()
        {
        }

        /// <summary>
        /// Get level number
        /// </summary>
        /// <returns></returns>
        public override int GetNumber()
        {
            return 3;
        }

        /// <summary>
        /// Initialize land
        /// </summary>
        protected override void InitLand()
        {
            // The list is rebuilt on every call, so InitLand can run again without duplicating the
            // 15 terrain pieces.
            textureNames = new System.Collections.Generic.List<string>();
            textureNames.Add("Levels/3/level3_1");
            textureNames.Add("Levels/3/level3_2");
            textureNames.Add("Levels/3/level3_3");
            textureNames.Add("Levels/3/level3_4");
            textureNames.Add("Levels/3/level3_5");
            textureNames.Add("Levels/3/level3_6");
            textureNames.Add("Levels/3/level3_7");
            textureNames.Add("Levels/3/level3_8");
            textureNames.Add("Levels/3/level3_9");
            textureNames.Add("Levels/3/level3_10");
            textureNames.Add("Levels/3/level3_11");
            textureNames.Add("Levels/3/level3_12");
            textureNames.Add("Levels/3/level3_13");
            textureNames.Add("Levels/3/level3_14");
            textureNames.Add("Levels/3/level3_15");
        }

        /// <summary>
        /// Start Y coordinate of cars
        /// </summary>
        /// <returns></returns>
        public override float GetCarsStartY()
        {
            // The start Y is negative, which places the cars above the ground line at spawn.
            return -6.5f;
        }

        /// <summary>
        /// Start X coordinate of cars
        /// </summary>
        /// <returns></returns>
        public override float GetCarsStartX()
        {
            // Rival offsets are added to this value. With 9, the rivals start at X = 17 and X =
            // 24.
            return 9f;
        }

        /// <summary>
        /// Start X coordinate of players car
        /// </summary>
        /// <returns></returns>
        public override float GetPlayerStartX()
        {
            // The player starts at 7, behind both rivals at 17 and 24.
            return 7f;
        }

        /// <summary>
        /// Get level name
        /// </summary>
        /// <returns></returns>
        public override string GetName()
        {
            return "level3";
        }

        /// <summary>
        /// Get sky texture name
        /// </summary>
        /// <returns></returns>
        public override string GetSkyTextureName()
        {
            // This names a texture inside the "Levels/3" folder below, so the two must agree.
            return "country";
        }

        /// <summary>
        /// Get sky texture folder
        /// </summary>
        /// <returns></returns>
        public override string GetSkyTextureFolder()
        {
            return "Levels/3";
        }

        /// <summary>
        /// Initialize cars
        /// </summary>
        protected override void InitCars()
        {
            // A new list is made on every call, so re-initialising the level replaces the rivals
            // instead of adding more.
            Cars = new System.Collections.Generic.List<BaseCar>();
            // The jeep is at 9 + 15 = 24 and the monster at 9 + 8 = 17, both at Y = -6.5.
            Cars.Add(new Jeep(_world, _scale, _content, new Vector2(15f + GetCarsStartX(), GetCarsStartY())));
            Cars.Add(new Monster(_world, _scale, _content, new Vector2(8f + GetCarsStartX(), GetCarsStartY())));
        }
    }
}
