/*
 * Supplies level 8's data as constants: number and name, fifteen terrain texture names, start
 * coordinates, sky texture folder and name, and two cars. Its cars start at Y = -7.5, unlike the
 * -14.5 used by levels 7 and 9.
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
    public class Level8 : Level
    {
        public Level8()
        {
        }

        public override int GetNumber()
        {
            return 8;
        }

        protected override void InitLand()
        {
            // A fresh list replaces any previous one, holding Levels/8/level8_1 through level8_15
            // in order, fifteen names in all.
            textureNames = new List<string>();
            textureNames.Add("Levels/8/level8_1");
            textureNames.Add("Levels/8/level8_2");
            textureNames.Add("Levels/8/level8_3");
            textureNames.Add("Levels/8/level8_4");
            textureNames.Add("Levels/8/level8_5");
            textureNames.Add("Levels/8/level8_6");
            textureNames.Add("Levels/8/level8_7");
            textureNames.Add("Levels/8/level8_8");
            textureNames.Add("Levels/8/level8_9");
            textureNames.Add("Levels/8/level8_10");
            textureNames.Add("Levels/8/level8_11");
            textureNames.Add("Levels/8/level8_12");
            textureNames.Add("Levels/8/level8_13");
            textureNames.Add("Levels/8/level8_14");
            textureNames.Add("Levels/8/level8_15");

        }

        public override float GetCarsStartY()
        {
            return -7.5f;
        }

        public override float GetCarsStartX()
        {
            return 9f;
        }

        /// <summary>
        /// 7 puts the player 2 units before GetCarsStartX() along X.
        /// </summary>
        public override float GetPlayerStartX()
        {
            return 7f;
        }

        public override string GetName()
        {
            return "level8";
        }

        public override string GetSkyTextureName()
        {
            return "track";
        }

        public override string GetSkyTextureFolder()
        {
            return "Levels/8";
        }

        protected override void InitCars()
        {
            Cars = new List<BaseCar>();
            // _world, _scale and _content must already hold values, since each car's constructor
            // receives them here. With GetCarsStartX() = 9 and GetCarsStartY() = -7.5, the RedBike
            // starts at (24, -7.5) and the Bike at (17, -7.5).
            Cars.Add(new RedBike(_world, _scale, _content, new Vector2(15 + GetCarsStartX(), GetCarsStartY())));
            Cars.Add(new Bike(_world, _scale, _content, new Vector2(8 + GetCarsStartX(), GetCarsStartY())));
        }
	}
}
