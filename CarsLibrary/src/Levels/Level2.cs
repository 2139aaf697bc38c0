/*
 * Level2 supplies fixed settings for level number 2: its number, name, sky texture, ground height,
 * 15 land texture paths and two rival cars. InitLand fills textureNames and InitCars fills Cars.
 * InitCars reads `_world`, `_scale` and `_content`, so those fields must already be set when it
 * runs. Level2 overrides GetGroundY but not GetCarsStartX or GetCarsStartY, so the rivals start
 * from the inherited start values.
 */
using CarsLibrary.Cars;
using Microsoft.Xna.Framework;

namespace CarsLibrary.Levels
{
    /// <summary>
    /// Level Snow
    /// </summary>
    public class Level2 : Level
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Level2()
        {
        }

        /// <summary>
        /// Get level number
        /// </summary>
        /// <returns></returns>
        public override int GetNumber()
        {
            return 2;
        }

        /// <summary>
        /// Initialize land
        /// </summary>
        protected override void InitLand()
        {
            // A new list replaces any earlier one, so a repeated call does not add the 15 paths
            // twice. The paths go in from "level2_1" to "level2_15".
            textureNames = new System.Collections.Generic.List<string>();
            textureNames.Add("Levels/2/level2_1");
            textureNames.Add("Levels/2/level2_2");
            textureNames.Add("Levels/2/level2_3");
            textureNames.Add("Levels/2/level2_4");
            textureNames.Add("Levels/2/level2_5");
            textureNames.Add("Levels/2/level2_6");
            textureNames.Add("Levels/2/level2_7");
            textureNames.Add("Levels/2/level2_8");
            textureNames.Add("Levels/2/level2_9");
            textureNames.Add("Levels/2/level2_10");
            textureNames.Add("Levels/2/level2_11");
            textureNames.Add("Levels/2/level2_12");
            textureNames.Add("Levels/2/level2_13");
            textureNames.Add("Levels/2/level2_14");
            textureNames.Add("Levels/2/level2_15");
        }

        /// <summary>
        /// Get Y coordinate
        /// </summary>
        /// <returns></returns>
        public override int GetGroundY()
        {
            // Level2 is the only level shown here that overrides the ground height.
            return 8;
        }

        /// <summary>
        /// Get level name
        /// </summary>
        /// <returns></returns>
        public override string GetName()
        {
            return "level2";
        }

        /// <summary>
        /// Get sky texture name
        /// </summary>
        /// <returns></returns>
        public override string GetSkyTextureName()
        {
            // Together with GetSkyTextureFolder, this gives the folder "Levels/2" and the texture
            // name "ice".
            return "ice";
        }

        /// <summary>
        /// Get sky texture folder
        /// </summary>
        /// <returns></returns>
        public override string GetSkyTextureFolder()
        {
            return "Levels/2";
        }

        /// <summary>
        /// Initialize cars
        /// </summary>
        protected override void InitCars()
        {
            // A new list replaces any earlier one, so repeated initialisation does not add the
            // rivals twice.
            Cars = new System.Collections.Generic.List<BaseCar>();
            // Both rivals share the same start Y and are offset along X from GetCarsStartX: the
            // Bus at +15 and the Beetle at +8. With a start X of 9, they would sit at 24 and 17.
            Cars.Add(new Bus(_world, _scale, _content, new Vector2(15f + GetCarsStartX(), GetCarsStartY())));
            Cars.Add(new Beetle(_world, _scale, _content, new Vector2(8f + GetCarsStartX(), GetCarsStartY())));
        }
    }
}
