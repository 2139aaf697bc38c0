/*
 * Supplies level 7's data: its number and name, fifteen terrain texture names, start coordinates,
 * sky texture folder and name, and two cars. Every value is a constant, so the level differs from
 * its siblings only in these returns.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.Collision.Shapes;

using CarsLibrary.Cars;

namespace CarsLibrary.Levels
{
	public class Level7 : Level {

        public Level7()
        {
        }

		public override int GetNumber()
		{
			return 7;
		}

        protected override void InitLand()
        {
            // Builds a new list on each call rather than appending, so a repeat call never
            // duplicates names; entries run Levels/7/level7_1 to level7_15 in order.
            textureNames = new List<string>();
            textureNames.Add("Levels/7/level7_1");
            textureNames.Add("Levels/7/level7_2");
            textureNames.Add("Levels/7/level7_3");
            textureNames.Add("Levels/7/level7_4");
            textureNames.Add("Levels/7/level7_5");
            textureNames.Add("Levels/7/level7_6");
            textureNames.Add("Levels/7/level7_7");
            textureNames.Add("Levels/7/level7_8");
            textureNames.Add("Levels/7/level7_9");
            textureNames.Add("Levels/7/level7_10");
            textureNames.Add("Levels/7/level7_11");
            textureNames.Add("Levels/7/level7_12");
            textureNames.Add("Levels/7/level7_13");
            textureNames.Add("Levels/7/level7_14");
            textureNames.Add("Levels/7/level7_15");
        }

        public override float GetCarsStartY()
        {
            return -14.5f;
        }

        public override float GetCarsStartX()
        {
            return 9f;
        }

        /// <summary>
        /// The player's start X of 7 is 2 less than GetCarsStartX().
        /// </summary>
        public override float GetPlayerStartX()
        {
            return 7f;
        }

        public override string GetName()
        {
            return "level7";
        }

        public override string GetSkyTextureName()
        {
            return "glacier";
        }

        public override string GetSkyTextureFolder()
        {
            return "Levels/7";
        }

        protected override void InitCars()
        {
            Cars = new List<BaseCar>();
			// _world, _scale and _content go straight into each car's constructor, so they must be
			// set before InitCars runs. With GetCarsStartX() = 9, the RedBike starts at (24,
			// -14.5) and the Chopper at (17, -14.5).
			Cars.Add(new RedBike(_world, _scale, _content, new Vector2(15 + GetCarsStartX(), GetCarsStartY())));
			Cars.Add(new Chopper(_world, _scale, _content, new Vector2(8 + GetCarsStartX(), GetCarsStartY())));
        }
    }
}
